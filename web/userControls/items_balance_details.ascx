<%@ Control Language="C#" Inherits="userControls_items_balance_details" %>
<dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="moves" KeyFieldName="bill_id" SettingsBehavior-AllowFocusedRow="true"
    SettingsDataSecurity-AllowInsert="false" SettingsDataSecurity-AllowEdit="false" OnToolbarItemClick="ASPxGridView1_ToolbarItemClick"
    OnCustomCallback="ASPxGridView1_CustomCallback" OnCustomColumnDisplayText="ASPxGridView1_CustomColumnDisplayText" OnSummaryDisplayText="ASPxGridView1_SummaryDisplayText">
    <Toolbars>
        <dx:GridViewToolbar>
            <Items>
                <dx:GridViewToolbarItem Name="New" Text="New" />
                <dx:GridViewToolbarItem Name="Edit" Text="Edit" />
                <dx:GridViewToolbarItem Name="Import" Text="Import" />
                <dx:GridViewToolbarItem Name="ExportToPDF" Text="PDF" />
                <dx:GridViewToolbarItem Name="ExportToXLS" Text="XLS" />
                <dx:GridViewToolbarItem Name="ExportToXLSX" Text="XLSX" />
            </Items>
        </dx:GridViewToolbar>
    </Toolbars>
    <Columns>
        <dx:GridViewBandColumn Name="title">
            <Columns>
                <dx:GridViewDataTextColumn FieldName="date_" Caption="Date" />
                <dx:GridViewDataTextColumn FieldName="bill_id" Caption="Number" />
                <dx:GridViewDataTextColumn FieldName="tr_type" Caption="Type" />
                <dx:GridViewDataTextColumn FieldName="f4" Caption="In" />
                <dx:GridViewDataTextColumn FieldName="f5" Caption="Out" />
                <dx:GridViewDataTextColumn FieldName="f6" Caption="Balance" />
                <dx:GridViewDataTextColumn FieldName="f8" Caption="Price" />
                <dx:GridViewDataTextColumn FieldName="f9" Caption="Value" />
            </Columns>
        </dx:GridViewBandColumn>
    </Columns>
    <TotalSummary>
        <dx:ASPxSummaryItem FieldName="f4" SummaryType="Sum" />
        <dx:ASPxSummaryItem FieldName="f5" SummaryType="Sum" />
        <dx:ASPxSummaryItem FieldName="f9" SummaryType="Sum" />
    </TotalSummary>
</dx:ASPxGridView>
<p><input type="button" value="Open the transaction" onclick="ASPxGridView1.PerformCallback('1')" /></p>
<dx:ASPxGridViewExporter ID="Exporter" runat="server" GridViewID="ASPxGridView1" />
<%-- The chosen item's movements in the chosen branch (report_items_balance.aspx sets them), in base units. --%>
<asp:SqlDataSource ID="moves" runat="server" ConnectionString="<%$ ConnectionStrings:db %>" ProviderName="Npgsql"
    SelectCommand="select to_char(date_, 'yyyy-mm-dd') date_, bill_id, tr_type, greatest(qty, 0) f4, greatest(-qty, 0) f5,
        sum(qty) over (order by date_, bill_id) f6, price f8, value_ f9 from item_moves where item_id = @item_id and br_id = @br_id order by date_, bill_id">
    <SelectParameters>
        <asp:SessionParameter Name="item_id" SessionField="item_details_id" Type="Int32" />
        <asp:SessionParameter Name="br_id" SessionField="item_details_br_id" Type="Int32" />
    </SelectParameters>
</asp:SqlDataSource>
