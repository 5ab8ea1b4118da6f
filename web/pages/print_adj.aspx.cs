/*
 * Code-behind for the adjustment print page: the first GET needs the tr_doc_in view right, not
 * tr_adj.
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

public partial class pages_print_adj : PageBase
{
    protected void Page_Load(Object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            VerifyPermission((int)per_enum.tr_doc_in);
            // A false pageView sends the user to login, carrying the current URL for the return.
            if (!pageView)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }

}
