/*
 * Log page whose Page_Load performs no permission check or other work in the shown code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Web.Security;
using System.Web.Configuration;
using DevExpress.XtraCharts;

public partial class pages_logs : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
        }
        return;
    }

}
