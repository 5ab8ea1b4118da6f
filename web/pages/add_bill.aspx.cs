/*
 * Backs the sales and purchase bill page with a permission check on first load, a mobile master
 * page switch and three page methods that client script calls while a bill line is filled in.
 * ProcessRequest_item_id resolves an item name within the session's company. ProcessRequest_units
 * lists units for an item id. ProcessRequest_qty returns the selling price, the stock converted
 * into the chosen unit, the purchase price and a tax rate. Stock is read from the item_balance
 * table held in session, not from the database.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Web.Security;
using System.Data;
using mohaseb;
using System.Web.Services;
using System.Collections;

public partial class pages_add_bill : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false && IsCallback == false)
        {
            // t="1" selects the sales permission and any other value the purchase permission. A
            // missing t defaults to sales. Callbacks are skipped as well as postbacks.
            if (Request.QueryString["t"] != null)
            {
                if (Request.QueryString["t"] == "1")
                    VerifyPermission((int)Master_Permissions.Showing_Sales_Bill);
                else
                    VerifyPermission((int)Master_Permissions.Showing_Buy_Bill);
            }
            else
                VerifyPermission((int)Master_Permissions.Showing_Sales_Bill);

            if (pageView == false)
                Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));
        }
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        Session["mobile"] = null;

        if (Request.Browser.IsMobileDevice)
        {
            this.MasterPageFile = "~/Main2.Master";
            Session["mobile"] = "1";
        }
    }

    [WebMethod]
    public static string[] ProcessRequest_qty(string item_id_, string unit_name_, string curr_name_, string tr_type_, bool is_back_, string branch_id_,string b_tr_id)
    {
        // Permission follows tr_type_ the same way: "1" means sales and anything else means
        // purchase. Without it the method returns null before touching the database.
        if (!can_view(tr_type_ == "1" ? (int)Master_Permissions.Showing_Sales_Bill : (int)Master_Permissions.Showing_Buy_Bill)) return null;
        DB.fun db = mohaseb.ControlBase.define_db2();
        // tr_type_ is parsed for both type arguments, and int.Parse throws on non-numeric text.
        // b_tr_id is only passed for returns (is_back_); otherwise "0" is sent.
        double price = db.get_item_price(item_id_, curr_name_, int.Parse(tr_type_), is_back_, is_back_ ? b_tr_id : "0", int.Parse(tr_type_), unit_name_);
        double qty = 0;

        long item_id_num;
        // A non-numeric item id leaves item_id_num at 0 instead of throwing.
        long.TryParse(item_id_, out item_id_num);
        // u_val is the factor the stored stock is divided by for the chosen unit. Single quotes in
        // the unit name are doubled so it stays one SQL string literal. double.Parse throws if the
        // query text is not a number.
        double u_val_ = double.Parse(db.excute_query(@"select a.u_val from unit_item a,units b where a.unit_id=b.id  and a.item_id=" + item_id_num + " and b.name='" + (unit_name_ ?? "").Replace("'", "''") + "' "));

        DataTable item_balance = HttpContext.Current.Session["item_balance"] as DataTable;
        if (item_balance != null)
        {
            DataRow[] foundRows = item_balance.Select(string.Format("item_id='{0}' and br_id='{1}'", (item_id_ ?? "").Replace("'", "''"), (branch_id_ ?? "").Replace("'", "''")));
            // Only the first matching row is used. Example: item_qty 24 with u_val 12 gives 2. A
            // u_val of 0 yields Infinity or NaN rather than an exception.
            if (foundRows.Length > 0) qty = double.Parse(foundRows[0]["item_qty"].ToString()) / u_val_;
        }

        // Looked up with 2 for both type arguments whatever tr_type_ is, with the same unit and
        // return settings as the selling price.
        double purchase_price = db.get_item_price(item_id_, curr_name_, 2, is_back_, is_back_ ? b_tr_id : "0", 2, unit_name_);

        // The result is -1 when system setting "18" is not "1". When it is "1" but def_tax does
        // not parse, TryParse leaves 0.
        double tax = -1;
        if (db.get_sys_conf("18") == "1") double.TryParse(db.def_tax, out tax);
        
        // Numbers are formatted with the server's current culture, in the order price, qty,
        // purchase price, tax.
        return new string[] { price.ToString(), qty.ToString(), purchase_price.ToString() ,tax.ToString()}; 
    }
    [WebMethod]
    public static string[] ProcessRequest_item_id(string item_name_)
    {
        if (item_name_ == null || item_name_.Length == 0) return null;

        DB.fun db = mohaseb.ControlBase.define_db2();

        return db.get_item_id(item_name_, HttpContext.Current.Session["comp_id"].ToString());

    }
    [WebMethod]
    public static IEnumerable ProcessRequest_units(int item_id_)
    {
        return DataProvider.GetUnits(item_id_);
    }
}
