/*
 * Code-behind for the document entry page: the first GET needs the tr_doc_in view right, and
 * mobile browsers are switched to the Main2 master page.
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

public partial class pages_add_doc : PageBase
{
    protected void Page_Load(Object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            VerifyPermission((int)per_enum.tr_doc_in);
            // Without the view right, the user goes to login, and the encoded current URL brings
            // them back afterwards.
            if (!pageView)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        // The key is reset first, so it holds "1" only while the current request comes from a
        // mobile device.
        Session["mobile"] = null;
        if (Request.Browser.IsMobileDevice)
        {
            MasterPageFile = "~/Main2.Master";
            Session["mobile"] = "1";
        }

    }
}
