// The controls of Default.aspx that its code-behind uses.
public partial class _Default
{
    protected DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList2;
    protected System.Web.UI.WebControls.Label last_backup_date;
    protected System.Web.UI.WebControls.Label last_backup;
    protected System.Web.UI.WebControls.Label app_ver;
    protected System.Web.UI.WebControls.Label app_support;
    protected System.Web.UI.WebControls.LinkButton update_link;
}
