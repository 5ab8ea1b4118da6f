using System;
using System.Data;
using System.Web;
using System.Web.UI;

/// <summary>
/// The base of every page: its database, the signed-in user's session values, and that user's
/// rights on a permission (pageView, pageAdd, pageEdit).
/// </summary>
public class PageBase : Page
{
    public bool pageView = false;
    public bool pageAdd = false;
    public bool pageEdit = false;

    public DB.fun define_db()
    {
        return mohaseb.ControlBase.define_db2();
    }

    /// <summary>
    /// Fills Session["user_id"], ["comp_id"] and ["br_id"] for the signed-in user (null when nobody
    /// is signed in), and Session["item_balance"]: each item's quantity in base units per branch.
    /// </summary>
    public void reset_sessions_info()
    {
        DB.fun db = define_db();
        DataTable user = Request.IsAuthenticated ? db.Get_Data("select id, comp_id, br_id from users where name=@p0", User.Identity.Name) : null;
        DataRow row = (user != null && user.Rows.Count > 0) ? user.Rows[0] : null;
        Session["user_id"] = row == null ? null : row["id"];
        Session["comp_id"] = row == null ? null : row["comp_id"];
        Session["br_id"] = row == null ? null : row["br_id"];
        Session["item_balance"] = row == null ? null : db.Get_Data(
            "select item_id, br_id, sum(qty) item_qty from item_moves where comp_id=@p0 group by item_id, br_id", row["comp_id"]);
    }

    /// <summary>Sets pageView, pageAdd and pageEdit to the signed-in user's rights on that permission.</summary>
    public void VerifyPermission(int per_id)
    {
        reset_sessions_info();
        DataTable dt = Session["user_id"] == null ? null : define_db().Get_Data(
            "select view_, add_, edit_ from user_rights where user_id=@p0 and per_id=@p1", Session["user_id"], per_id);
        bool found = dt != null && dt.Rows.Count > 0;
        pageView = found && (bool)dt.Rows[0]["view_"];
        pageAdd = found && (bool)dt.Rows[0]["add_"];
        pageEdit = found && (bool)dt.Rows[0]["edit_"];
    }

    /// <summary>
    /// Whether the signed-in user has the view right on that permission: the check of the page
    /// methods, which run without their page's Page_Load.
    /// </summary>
    public static bool can_view(int per_id)
    {
        HttpContext context = HttpContext.Current;
        return context.Request.IsAuthenticated && mohaseb.ControlBase.define_db2().excute_query(
            "select 1 from users u, user_rights r where r.user_id=u.id and u.name=@p0 and r.per_id=@p1 and r.view_", context.User.Identity.Name, per_id) != null;
    }
}
