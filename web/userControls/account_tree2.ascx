<%@ Control Language="C#" Inherits="userControls_account_tree2" %>
<script>
    // Enter in a cell editor does not send the form; the grid's Save button does.
    function editor_KeyDown(s, e) { if (e.htmlEvent.keyCode == 13) e.htmlEvent.preventDefault(); }
</script>
<p>Company <dx:ASPxComboBox ID="ASPxComboBox1" runat="server" DataSourceID="companies" TextField="name" ValueField="id" /></p>
<asp:SqlDataSource ID="companies" runat="server" ConnectionString="<%$ ConnectionStrings:db %>" ProviderName="Npgsql"
    SelectCommand="select id, name from companies order by id" />
<dx:ASPxCallbackPanel ID="ASPxCallbackPanel1" runat="server" OnCallback="ASPxCallbackPanel1_Callback">
    <dx:ASPxTreeView ID="treeView" runat="server" OnVirtualModeCreateChildren="treeView_VirtualModeCreateChildren" OnExpandedChanging="treeView_ExpandedChanging" />
</dx:ASPxCallbackPanel>
<input type="button" value="Refresh" onclick="ASPxCallbackPanel1.PerformCallback('1')" />
<p>Search (from <dx:ASPxSpinEdit ID="FilterMinLengthSpinEdit" runat="server" AutoPostBack="true" OnValueChanged="FilterMinLengthSpinEdit_ValueChanged" /> letters)
    <dx:ASPxComboBox ID="ASPxComboBox2" runat="server" TextField="acc_name" ValueField="acc_id"
        OnItemsRequestedByFilterCondition="ASPxComboBox_OnItemsRequestedByFilterCondition_SQL" OnItemRequestedByValue="ASPxComboBox_OnItemRequestedByValue_SQL">
        <ClientSideEvents SelectedIndexChanged="function(s, e) { ASPxGridView1.PerformCallback(s.GetText()); }" />
    </dx:ASPxComboBox></p>
<dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="SqlDataSource1" KeyFieldName="id" SettingsDetail-ShowDetailRow="true"
    OnRowInserting="ASPxGridView1_RowInserting" OnRowUpdating="ASPxGridView1_RowUpdating" OnInitNewRow="ASPxGridView1_InitNewRow"
    OnCellEditorInitialize="ASPxGridView1_CellEditorInitialize" OnDetailRowGetButtonVisibility="ASPxGridView1_DetailRowGetButtonVisibility"
    OnDataBinding="ASPxGridView1_DataBinding" OnCustomCallback="ASPxGridView1_CustomCallback">
    <ClientSideEvents EndCallback="function(s, e) { if (s.cpParentValue) ASPxCallbackPanel1.PerformCallback('1'); }" />
    <Columns>
        <dx:GridViewDataTextColumn FieldName="acc_name" Caption="Name" />
        <dx:GridViewDataTextColumn FieldName="acc_no" Caption="Number" ReadOnly="true" />
        <dx:GridViewDataTextColumn FieldName="acc_type" Caption="Type (0 account, 1 customer)" />
        <dx:GridViewDataTextColumn FieldName="parent_id" Caption="Parent" />
        <dx:GridViewDataTextColumn FieldName="phone" Caption="Phone" />
        <dx:GridViewDataTextColumn FieldName="email" Caption="E-mail" />
        <dx:GridViewDataTextColumn FieldName="address" Caption="Address" />
        <dx:GridViewDataTextColumn FieldName="vat_no" Caption="VAT number" />
    </Columns>
</dx:ASPxGridView>
<%-- The children of an account: accounts (type 0, key their id) and the company's customers (type 1, key id_no). --%>
<asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:db %>" ProviderName="Npgsql"
    SelectCommand="select a.id, a.id acc_no, a.name acc_name, 0 acc_type, a.parent_id, '' phone, '' email, '' address, '' vat_no from account_tree a where a.parent_id = @parent_id
        union all select c.id_no, c.acc_no, c.name, 1, c.acc_p_id, c.gsm, c.email, c.address, c.vat_no from customers c where c.acc_p_id = @acc_p_id and c.comp_id = @comp_id
        order by 5, 4, 2">
    <SelectParameters>
        <asp:Parameter Name="acc_p_id" DefaultValue="0" Type="Int32" />
        <asp:Parameter Name="parent_id" DefaultValue="0" Type="Int32" />
        <asp:ControlParameter Name="comp_id" ControlID="ASPxComboBox1" PropertyName="Value" Type="Int32" />
    </SelectParameters>
</asp:SqlDataSource>
