<%@ Control Language="C#" Inherits="userControls_excel_import_account" %>
<p><dx:ASPxButton ID="ASPxButton1" runat="server" Text="Sample file" OnCommand="ASPxButton1_Command" /></p>
<p><dx:ASPxUploadControl ID="ASPxUploadControl2" runat="server" OnFileUploadComplete="ASPxUploadControl2_FileUploadComplete" /></p>
<p><input type="button" value="Validate and add" onclick="ASPxGridView1.PerformCallback('1')" /></p>
<dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="excel_log" KeyFieldName="id"
    SettingsDataSecurity-AllowInsert="false" SettingsDataSecurity-AllowEdit="false" OnCustomCallback="ASPxGridView1_CustomCallback">
    <ClientSideEvents EndCallback="function(s, e) { if (s.cpFailure) s.SetVisible(true); }" />
    <Columns>
        <dx:GridViewDataTextColumn FieldName="f1" Caption="acc_name" />
        <dx:GridViewDataTextColumn FieldName="f2" Caption="phone" />
        <dx:GridViewDataTextColumn FieldName="f3" Caption="email" />
        <dx:GridViewDataTextColumn FieldName="f4" Caption="acc_type" />
        <dx:GridViewDataTextColumn FieldName="f5" Caption="parent_id" />
        <dx:GridViewDataTextColumn FieldName="f6" Caption="vat_no" />
        <dx:GridViewDataTextColumn FieldName="error" Caption="Error" />
    </Columns>
</dx:ASPxGridView>
<asp:SqlDataSource ID="excel_log" runat="server" ConnectionString="<%$ ConnectionStrings:db %>" ProviderName="Npgsql"
    SelectCommand="select id, f1, f2, f3, f4, f5, f6, error from excel_log where user_id = @user_id order by id">
    <SelectParameters><asp:SessionParameter Name="user_id" SessionField="user_id" Type="Int32" /></SelectParameters>
</asp:SqlDataSource>
