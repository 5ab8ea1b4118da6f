/*
 * Imports accounts from an uploaded spreadsheet into the excel_log table, then validates them in
 * the database. Page_Load makes sure the table exists and clears the current user's rows. The
 * upload handler saves the file and copies its first sheet into excel_log, one row per line after
 * the header. A grid callback with parameter "1" runs validate_excel_account and either redirects
 * or shows the logged rows with a failure flag.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.IO;
using System.Drawing.Imaging;
using System.Reflection;
using System.Data.SqlClient;
using System.Web.Security;

using Excel = Microsoft.Office.Interop.Excel;

public partial class userControls_excel_import_account : mohaseb.ControlBase
{

    string comp_id = "0";
    string user_id = "1";
    const string UploadDirectory = "~/UploadFiles/";
    protected void Page_Load(object sender, EventArgs e)
    {

        reset_sessions_info();
        comp_id = Session["comp_id"].ToString();
        user_id = Session["user_id"].ToString();
    
        if ( !IsPostBack)
        {
            reset_sessions_info();
            comp_id = Session["comp_id"].ToString();
            user_id = Session["user_id"].ToString();
            // Runs the create and the delete as one transaction, so the table exists before this
            // user's old rows are removed.
            create_table();
            ASPxGridView1.DataBind();
            ASPxGridView1.ClientVisible = false;
        }
    }

    void create_table()
    {
        DB.fun db_fun
                 = define_db();
        string stm = @"create table if not exists excel_log(id serial,f1 text,f2 text,f3 text,f4 text,f5 text,f6 text,f7 text,f8 text,user_id integer,error text)";
        string stm2 = "delete from excel_log where user_id=" + user_id;
        db_fun.ExecuteTransaction(new string[] { stm, stm2 });
    }
    protected void ASPxUploadControl2_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
    {
        string extension = Path.GetExtension(e.UploadedFile.FileName);
        // The stored name is random with the original extension, so uploads with the same name do
        // not overwrite each other.
        string resultFileName = Path.ChangeExtension(Path.GetRandomFileName(), extension);
        string resultFileUrl = UploadDirectory + resultFileName;
        string resultFilePath = MapPath(resultFileUrl);
        e.UploadedFile.SaveAs(resultFilePath);

        string fileName = e.UploadedFile.FileName;
        string fileUrl = ResolveClientUrl(resultFileUrl);

        // Integer division truncates: 1500 bytes reports as 1 KB.
        long fileSize = e.UploadedFile.ContentLength / 1024;
        string fileSizeInKilobytes = fileSize.ToString() + " KB";
        // Pipe-separated name, URL and size returned to the client.
        e.CallbackData = fileName + "|" + fileUrl + "|" + fileSizeInKilobytes;
        process_data(resultFilePath);
    }
    void process_data(string file_name)
    {
        reset_sessions_info();
        comp_id = Session["comp_id"].ToString();
        user_id = Session["user_id"].ToString();
        // Opens the workbook read-only through Excel automation and reads its first sheet.
        Excel.Application objExcel = new Excel.ApplicationClass();
        if (objExcel != null)
        {
            Excel.Workbook objWorkbook = null;
            try
            {
                objWorkbook = objExcel.Workbooks.Open(file_name, 0, true, 5, "", "", true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
                Excel.Worksheet objWorksheet = (Excel.Worksheet)objWorkbook.Sheets[1];
                Excel.Range usedRange = objWorksheet.UsedRange;
                int rows_count = usedRange.Rows.Count;
                int cols_count = usedRange.Columns.Count;
                DB.fun db_fun
          = define_db();
                db_fun.excute_query_update_del("delete from excel_log where user_id=" + user_id);
                // Row 1 is skipped as a header; only the first six columns are read.
                for (Int32 rCnt = 2; rCnt <= rows_count; rCnt++)
                {
                    // Defaults per row: f1 to f3 and f6 empty, f4 and f5 "0", user id last.
                    // Example: a row with only two cells keeps f4 and f5 at "0".
                    string[] row_values = { "", "", "", "0", "0", "", user_id };
                    for (Int32 cCnt = 1; cCnt <= cols_count && cCnt <= 6; cCnt++)
                    {
                        Excel.Range range = (Excel.Range)objWorksheet.Cells[rCnt, cCnt];
                        string data = (range.Value2 == null) ? "" : range.Value2.ToString().Trim();
                        row_values[cCnt - 1] = data.Replace("'", "''");
                    }
                    string str = @"insert into excel_log(f1,f2,f3,f4,f5,f6,user_id) values('{0}',
            '{1}','{2}','{3}','{4}','{5}',{6})";
                    str = string.Format(str, row_values);
                    db_fun.excute_query_update_del(str);
                }
            }
            finally
            {
                // Runs even when reading fails, so the workbook is closed and the Excel process
                // told to quit.
                if (objWorkbook != null)
                    objWorkbook.Close(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                objExcel.Quit();
            }
        }
    }
    protected void ASPxGridView1_CustomCallback(object sender, DevExpress.Web.ASPxGridViewCustomCallbackEventArgs e)
    {
        DB.fun db_fun
      = define_db();
        if (e.Parameters.Length > 0 && e.Parameters.Equals("1"))
        {
            // A result of "0" means validation passed; the page redirects only when the user has
            // logged rows, and otherwise the callback does nothing.
            if (db_fun.excute_query("select validate_excel_account(" + comp_id + "," + user_id + ")").Equals("0"))
            {
                if (db_fun.excute_query(" select count(*) from excel_log where user_id=" + Session["user_id"].ToString()) !="0"  )
                DevExpress.Web.ASPxWebControl.RedirectOnCallback("add_account_tree.aspx");

            }else
            {
                // Any other result rebinds the grid and sets cpFailure for the client script.
                ASPxGridView1.DataBind();
                ASPxGridView1.JSProperties["cpFailure"] = true;
            }
        }




    }
    protected void ASPxButton1_Command(object sender, CommandEventArgs e)
    {
        Response.Redirect("~/UploadFiles/Account_Sample.xlsx");
    }
}
