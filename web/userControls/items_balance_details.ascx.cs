/*
 * Lists the movements of one item at one branch, both named in session. The grid's toolbar exports
 * that list or redirects to import, new entry or edit pages. For editing, get_tr_url reads the
 * focused row, stores the document id in session and chooses the page that matches its transaction
 * type. Money and quantity columns and totals are formatted by the base class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using System.Data.SqlClient;


public partial class userControls_items_balance_details : mohaseb.ControlBase
{
    string comp_id = "0";
    string user_id = "1";
    string br_id = "0";

    protected void Page_Load(object sender, EventArgs e)
    {
       
        // Session ids are refreshed on every request, since fields do not survive between
        // requests.
        get_user_info();
      
        if ( !IsPostBack)
        {
            get_user_info();
            // The column caption combines the item and branch names from session.
            ASPxGridView1.Columns["title"].Caption= "حركة الصنف :" + Session[ "item_details_name"].ToString() + "    (  " + Session["item_details_br_name"].ToString() + "   )";
            ASPxGridView1.DataBind();
        }

    }

    void get_user_info()
    {

        reset_sessions_info();
        comp_id = Session["comp_id"].ToString();
        user_id = Session["user_id"].ToString();
        br_id = Session["br_id"].ToString();

    }
    protected void ASPxGridView1_ToolbarItemClick(object source, DevExpress.Web.Data.ASPxGridViewToolbarItemClickEventArgs e)
    {

        switch (e.Item.Name)
        {
            case "ExportToPDF":
                // Export files are named after the item.
                Exporter.WritePdfToResponse(Session[ "item_details_name"].ToString());
                break;
            case "ExportToXLS":
                Exporter.WriteXlsToResponse(Session["item_details_name"].ToString());
                break;
            case "ExportToXLSX":
                Exporter.WriteXlsxToResponse(Session["item_details_name"].ToString());
                break;

            case "Import":
                Response.Redirect("excel_import_account.aspx");
                break;
            case "New":
                // Clears the stored id so add_daily.aspx starts a new entry.
                Session[ "daily_tr_id"] = "";
                Response.Redirect("add_daily.aspx");
                break;
            case "Edit":


                Response.Redirect(get_tr_url());
                break;
            default:
                break;
        }


    }
    protected void ASPxGridView1_CustomCallback(object sender, DevExpress.Web.ASPxGridViewCustomCallbackEventArgs e)
    {

        if (e.Parameters.Length>0)
        {
            if (e.Parameters == "1")
            {
                // Parameter "1" opens the focused row's document during a callback.
                DevExpress.Web.ASPxWebControl.RedirectOnCallback(get_tr_url());

            }
        }
    }
    /// <summary>
    /// Reads bill_id and tr_type from the focused row; TryParse leaves 0 on failure, so a missing
    /// bill_id gives an empty URL. Types 1 and 2 open add_bill, 3 add_move and 4 add_adj, each with
    /// the id stored under its own session key. Example: bill_id 57, tr_type 3 sets move_tr_id to
    /// 57 and returns "add_move.aspx?t=3". Other types return an empty string.
    /// </summary>
    string get_tr_url()
    {
        string url = "";


        int bill_id, tr_type;
        Int32.TryParse(Convert.ToString(ASPxGridView1.GetRowValues(ASPxGridView1.FocusedRowIndex, "bill_id")), out bill_id);
        Int32.TryParse(Convert.ToString(ASPxGridView1.GetRowValues(ASPxGridView1.FocusedRowIndex, "tr_type")), out tr_type);
        if (bill_id > 0)
            if ((tr_type == 1) || (tr_type == 2))
            {
                Session[ "tr_type"] = tr_type;
                Session["bill_tr_id"] = bill_id;
                url = "add_bill.aspx?t=" + Session["tr_type"];
            }
            else{
        if ((bill_id > 0)&&( tr_type==3))
        {
            Session[ "tr_type"] = tr_type;
            Session["move_tr_id"] = bill_id;
            url = "add_move.aspx?t=" + Session["tr_type"];
        }
        else if ((bill_id > 0) && (tr_type == 4))
        {
            Session[ "tr_type"] = tr_type;
            Session["adj_tr_id"] = bill_id;
            url = "add_adj.aspx?t=" + Session["tr_type"];
        }

            }
        return url;
    }
    protected void ASPxGridView1_CustomColumnDisplayText(object sender, ASPxGridViewColumnDisplayTextEventArgs e)
    {
       

        // Only columns f4 to f6 and f8 to f11 are formatted; the rest show their raw text.
        if (( e.Column.FieldName == "f4" )|| ( e.Column.FieldName == "f8" )
            || (   e.Column.FieldName == "f5" )|| ( e.Column.FieldName == "f9" )
            || ( e.Column.FieldName == "f6" )|| ( e.Column.FieldName == "f10" )
            ||  (e.Column.FieldName == "f11" ))
            e.DisplayText = base.format_number(e.Value);
    }

    protected void ASPxGridView1_SummaryDisplayText(object sender, ASPxGridViewSummaryDisplayTextEventArgs e)
    {
        // Only total summaries are reformatted; group summaries keep their default text.
        if (e.IsTotalSummary)
            e.Text = base.format_number(e.Value);
    }
}
