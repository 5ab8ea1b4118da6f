/*
 * Units page that checks the items permission on the first, non-postback request and redirects to
 * login when pageView is false. Mobile browsers get the Main2 master page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Web.Security;
using mohaseb;
using System.Web.Services;

public partial class pages_units : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
            VerifyPermission((int)Master_Permissions.Items_Permission);

            if (pageView == false)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }

    /// <summary>
    /// The master page has to be set in PreInit, and resetting the flag first keeps it accurate for
    /// the current browser.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        Session["mobile"] = null;

        if (Request.Browser.IsMobileDevice)
        {
            this.MasterPageFile = "~/Main2.Master";
            Session["mobile"] = "1";
        }
    }
}
