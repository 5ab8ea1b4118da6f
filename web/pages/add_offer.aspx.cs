/*
 * Code-behind for the offer entry page, gated on the offers_menu view right for the first GET and
 * for ProcessRequest_qty. The page methods return an item's price and its stock in the chosen
 * unit, look up an item id by name within the session's company, and list the item's units. Unlike
 * the adjustment page, the price depends on the currency, the transaction type, the return flag
 * and the unit.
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
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

public partial class pages_add_offer : PageBase
{
    protected void Page_Load(Object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Checked only on the first GET; ProcessRequest_qty below checks the view right itself.
            VerifyPermission((int)per_enum.offers_menu);
            // Without the view right the user goes to login, with this page's encoded address as
            // the return URL.
            if (!pageView)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        // Mobile devices get Main2.Master and Session["mobile"] = "1"; for all others the key is
        // left null.
        Session["mobile"] = null;
        if (Request.Browser.IsMobileDevice)
        {
            MasterPageFile = "~/Main2.Master";
            Session["mobile"] = "1";
        }

    }

    [System.Web.Services.WebMethod]
    public static string[] ProcessRequest_qty(string item_id_, string unit_name_, string curr_name_, string tr_type_, bool is_back_, string branch_id_, string b_tr_id)
    {
        // Page methods bypass Page_Load, so the right is checked here, and the client gets null
        // without it.
        if (!can_view((int)per_enum.offers_menu)) return null;



        DB.fun db = ControlBase.define_db2();
       
        // The price comes from get_item_price with the currency, the parsed transaction type
        // (passed twice), the return flag and the unit name; a non-numeric tr_type_ throws a
        // FormatException here.
        double itemPrice = db.get_item_price(item_id_, curr_name_, int.Parse(tr_type_), is_back_, "0", int.Parse(tr_type_), unit_name_);
        double qty = 0.0;
        // The chosen unit's factor, the divisor for the stock below; the item id is parsed as long
        // before it is placed in the SQL.
        double u_val_ = double.Parse(db.excute_query("select a.u_val from unit_item a,units b where a.unit_id=b.id  and a.item_id=" + long.Parse(item_id_) + " and b.name='" + (unit_name_ ?? "").Replace("'", "''") + "' "));
        DataTable item_balance = HttpContext.Current.Session["item_balance"] as DataTable;
        if (item_balance != null)
        {


            DataRow[] foundRows = item_balance.Select(string.Format("item_id={0} and br_id={1}", long.Parse(item_id_), long.Parse(branch_id_)));
            if (foundRows.Length > 0)
            {
                // For example, a stored 30 with u_val 6 returns 5. Without the session table or a
                // row for this item and branch, 0 is returned.
                qty = double.Parse(foundRows[0]["item_qty"].ToString()) / u_val_;
            }
        }
        return new string[]
        {

            itemPrice.ToString(), qty.ToString()
        };
    }

    [System.Web.Services.WebMethod]
    public static string[] ProcessRequest_item_id(string item_name_)
    {
        // An empty or null name returns null at once, with no query.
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
