// The controls of userControls/items_balance_details.ascx that its code-behind uses.
public partial class userControls_items_balance_details
{
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected DevExpress.Web.ASPxGridViewExporter Exporter;
}
