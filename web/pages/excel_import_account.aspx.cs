/*
 * Account import page that checks the account tree permission on first load. Unlike the view
 * pages, it redirects to login when pageAdd is false, and it has no mobile master page switch.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Web.Security;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraWaitForm;
using System.Web.Configuration;


public partial class pages_excel_import_account : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
            VerifyPermission((int)Master_Permissions.Account_Tree_Permission);

            if (pageAdd == false)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));

        }
        return;
    }


}
