/*
 * Inventory check report page, gated on first load by the inventory check permission. Mobile
 * devices are switched to the Main2 master page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Web.Security;
using System.Web.Configuration;

public partial class pages_report_inv : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
            VerifyPermission((int)Master_Permissions.Show_Inventory_Check);

            if (pageView == false)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }
    /// <summary>
    /// Runs before controls are built, which is when MasterPageFile may still change. Session
    /// "mobile" is "1" only for mobile browsers.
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
