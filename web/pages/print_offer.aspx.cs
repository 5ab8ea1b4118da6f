/*
 * Offer print page: on the first, non-postback request it checks the offer print permission and
 * redirects to login when pageView is false.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Web.Security;

public partial class pages_print_offer : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
            VerifyPermission((int)Master_Permissions.Print_Offer_Permission);

            if (pageView == false)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }

    }
}
