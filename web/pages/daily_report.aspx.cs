/*
 * Code-behind for the daily report page: the first GET needs the same tr_daily view right as daily
 * entry, and mobile browsers get the Main2 master page.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;
using mohaseb;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;
using mohaseb.rep_code;

public partial class pages_report_daily : PageBase
{
    protected void Page_Load(Object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            VerifyPermission((int)per_enum.tr_daily);
            // A failed check sends the user to login, carrying the encoded current URL for the
            // return.
            if (!pageView)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        // Reset on every request; set to "1" only alongside the switch to Main2.Master for mobile
        // devices.
        Session["mobile"] = null;
        if (Request.Browser.IsMobileDevice)
        {
            MasterPageFile = "~/Main2.Master";
            Session["mobile"] = "1";
        }

    }
}
