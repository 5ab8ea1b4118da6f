<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_items_balance" Title="Items balance" %>
<script runat="server">
    // Opens the chosen item's movements in its branch.
    protected void open_details(object sender, EventArgs e)
    {
        DataKey key = balance.SelectedDataKey;
        Session["item_details_id"] = key["item_id"];
        Session["item_details_br_id"] = key["br_id"];
        Session["item_details_name"] = key["item"];
        Session["item_details_br_name"] = key["branch"];
        Response.Redirect("report_items_details.aspx");
    }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:GridView ID="balance" runat="server" DataSourceID="balance_data" DataKeyNames="item_id,br_id,item,branch"
        AutoGenerateSelectButton="true" OnSelectedIndexChanged="open_details" />
    <asp:SqlDataSource ID="balance_data" runat="server" ConnectionString="<%$ ConnectionStrings:db %>" ProviderName="Npgsql"
        SelectCommand="select i.id item_id, b.id br_id, i.name item, b.name branch, sum(m.qty) balance from item_moves m, items i, branches b
            where i.id = m.item_id and b.id = m.br_id and m.comp_id = @comp_id group by i.id, b.id order by i.name, b.name">
        <SelectParameters><asp:SessionParameter Name="comp_id" SessionField="comp_id" Type="Int32" /></SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
