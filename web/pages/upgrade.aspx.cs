/*
 * Code-behind with an empty Page_Load, so this page checks no permission on the server.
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

public partial class pages_upgrade : PageBase
{
    protected void Page_Load(Object sender, EventArgs e)
    {
        
    }

}
