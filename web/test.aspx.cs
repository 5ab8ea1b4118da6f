/*
 * Code-behind whose first GET needs the tr_doc_in view right; unlike the other pages, a failed
 * check also signs the user out before sending them to login.
 */
using System;
using System.Web;
using DevExpress.Web;
using mohaseb;
using mohaseb.rep_code;
using Microsoft.Owin.Builder;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;

public partial class _Test : PageBase
{
    protected void Page_Load(Object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            VerifyPermission((int)per_enum.tr_doc_in);
            if (!pageView)
            {
                // The application cookie is removed first, so the login page starts without the
                // current sign-in.
                Context.GetOwinContext().Authentication.SignOut(DefaultAuthenticationTypes.ApplicationCookie);
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
            }
        }
    }

    protected void ASPxButton1_Click(object sender, EventArgs e)
    {
      
    }
}
