/*
 * Code-behind for the database backup page: the first GET needs the add right of reset_database,
 * not just its view right, and the master page is never switched for mobile browsers.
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

public partial class pages_backup_db : PageBase
{
    protected void Page_Load(Object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            VerifyPermission((int)per_enum.reset_database);
            // pageAdd, not pageView, decides whether the user is sent to login.
            if (!pageAdd)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }

}
