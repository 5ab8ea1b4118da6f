/*
 * Code-behind for the Excel import page: the first GET needs the tr_doc_in view right, the same
 * right as document entry, and the master page is left unchanged.
 */
using System;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Web;
using mohaseb;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;
using mohaseb.rep_code;

public partial class pages_excel_import : PageBase
{
    protected void Page_Load(Object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            VerifyPermission((int)per_enum.tr_doc_in);
            // Without that right, the user is sent to login with this page's address for the
            // return.
            if (!pageView)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }

}
