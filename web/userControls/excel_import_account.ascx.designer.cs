// The controls of userControls/excel_import_account.ascx that its code-behind uses.
public partial class userControls_excel_import_account
{
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
}
