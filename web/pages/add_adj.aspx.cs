/*
 * Code-behind for the adjustment entry page. The first GET needs the tr_adj view right, mobile
 * browsers get the Main2 master page, and three static page methods answer client script.
 * ProcessRequest_qty returns an item's cost and its stock in the chosen unit, taken from the
 * session's item_balance table. ProcessRequest_item_id looks up an item by name within the
 * session's company, and ProcessRequest_units returns the item's units.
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
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Data;

public partial class pages_add_adj : PageBase
{
    protected void Page_Load(Object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Checked only on the first GET; ProcessRequest_qty below checks the view right itself.
            VerifyPermission((int)per_enum.tr_adj);
            // Sends the user to login with the current address, URL-encoded, as the return target.
            if (!pageView)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        // Cleared on each request and set to "1" only for mobile devices, which also switch to
        // Main2.Master here, since the master page can be changed only this early.
        Session["mobile"] = null;
        if (Request.Browser.IsMobileDevice)
        {
            MasterPageFile = "~/Main2.Master";
            Session["mobile"] = "1";
        }

    }

    [System.Web.Services.WebMethod]
    public static string[] ProcessRequest_qty(string item_id_, string unit_name_,string curr_name_,string tr_type_, bool is_back_,string branch_id_)
    {
        // Page methods don't run Page_Load, so the right is checked here; without it the client
        // gets null.
        if (!can_view((int)per_enum.tr_adj)) return null;



        DB.fun db = ControlBase.define_db2();

        // This page prices the item at cost, whatever currency, transaction type or return flag is
        // passed.
        double itemPrice = db.get_item_cost(item_id_);
        double qty = 0.0;
        // The chosen unit's factor, used below as the divisor; the item id is parsed as long
        // before it goes into the SQL.
        double u_val_ = double.Parse(db.excute_query("select a.u_val from unit_item a,units b where a.unit_id=b.id  and a.item_id=" + long.Parse(item_id_) + " and b.name='" + (unit_name_ ?? "").Replace("'", "''") + "' "));
        DataTable item_balance = HttpContext.Current.Session["item_balance"] as DataTable;
        if (item_balance != null)
        {


            DataRow[] foundRows = item_balance.Select(string.Format("item_id={0} and br_id={1}", long.Parse(item_id_), long.Parse(branch_id_)));
            if (foundRows.Length > 0)
            {
                // The stored quantity is divided by the unit factor, so 24 with u_val 12 gives 2.
                // With no session table, or no row for this item and branch, qty stays 0.
                qty = double.Parse(foundRows[0]["item_qty"].ToString()) / u_val_;
            }
        }
        // Returns price and quantity, in that order, as strings formatted with the current
        // culture.
        return new string[]
        {

            itemPrice.ToString(), qty.ToString()
        };
    }

    [System.Web.Services.WebMethod]
    public static string[] ProcessRequest_item_id(string item_name_)
    {
        // A null or empty name returns null without a database call.
        if (item_name_ == null || item_name_.Length == 0)
            return null;
       
        DB.fun db = ControlBase.define_db2();
        return db.get_item_id(item_name_, HttpContext.Current.Session["comp_id"].ToString());
    }

    [System.Web.Services.WebMethod]
    public static IEnumerable ProcessRequest_units(int item_id_)
    {
        return DataProvider.GetUnits(item_id_);
    }

}
