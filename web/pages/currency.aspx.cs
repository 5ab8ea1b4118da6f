/*
 * Code-behind for the currency page: the first GET needs the currencies_menu view right, and no
 * mobile master page is chosen.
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

public partial class pages_currency : PageBase
{
    protected void Page_Load(Object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            VerifyPermission((int)per_enum.currencies_menu);
            // Without that right, the user is redirected to login with this page's encoded URL as
            // the return address.
            if (!pageView)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }
}
