/*
 * Daily print page, gated on its first, non-postback request by the daily permission. Users are
 * redirected to login, with the current URL encoded, when pageView is false.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Web.Security;
using mohaseb;
using DevExpress.XtraCharts;

public partial class pages_print_daily : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
            VerifyPermission((int)Master_Permissions.Daily_Permission);

            if (pageView == false)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }
}
