/*
 * Code-behind for the bills report: the query value t picks which report right the first GET
 * needs, and mobile browsers get the Main2 master page.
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

public partial class pages_report_bills : PageBase
{
    protected void Page_Load(Object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // t=1 checks reports_stock_out, any other value checks reports_stock_in, and a missing
            // t falls back to reports_stock_out.
            if(Request.QueryString["t"] !=null)
            {
                if(Request.QueryString["t"]=="1")
                    VerifyPermission((int)per_enum.reports_stock_out);
                else
                    VerifyPermission((int)per_enum.reports_stock_in);
            }
            else
            VerifyPermission((int)per_enum.reports_stock_out);
            // The same pageView test follows whichever right was checked above.
            if (!pageView)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        // Reset on each request; mobile devices get Main2.Master and the flag "1".
        Session["mobile"] = null;
        if (Request.Browser.IsMobileDevice)
        {
            MasterPageFile = "~/Main2.Master";
            Session["mobile"] = "1";
        }

    }
}
