// The controls of userControls/account_tree2.ascx that its code-behind uses.
public partial class userControls_account_tree2
{
    protected DevExpress.Web.ASPxComboBox ASPxComboBox1;
    protected DevExpress.Web.ASPxComboBox ASPxComboBox2;
    protected DevExpress.Web.ASPxTreeView treeView;
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
}
