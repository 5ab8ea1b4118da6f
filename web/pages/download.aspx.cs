/*
 * Serves two kinds of download on the first request, both behind the sales bill permission. With a
 * print parameter it writes out JSON from thr_bills, but only for rows written in the last two
 * minutes. Otherwise it needs id, fid and name, confirms the matching bill row and streams its XML
 * file from UploadFiles as an attachment. The class also has an API-style method that always
 * refuses and a helper that posts JSON to a remote endpoint.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Web.Security;
using System.Data;
using System.Web.Configuration;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Web.SessionState;

public partial class pages_download_ : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
            if (Request.QueryString["print"] != null)
            {
                VerifyPermission((int)Master_Permissions.Showing_Sales_Bill);

                if (pageView == false)
                    Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));

                // print is parsed as a long, so non-numeric text becomes 0 and only a number
                // reaches the SQL text.
                DB.fun db = define_db();
                long print_id;
                long.TryParse(Request.QueryString["print"], out print_id);
                // The EXTRACT(EPOCH ...)/60 expression is the row's age in minutes. Example: a row
                // written 90 seconds ago is 1.5 and is returned, while one written 3 minutes ago
                // is filtered out.
                string data_pdf = db.excute_query("select json_ from thr_bills where file_name=" + print_id + " and EXTRACT(EPOCH FROM (current_timestamp - date_))/60 <=2");

                // The stored text is written raw into the response body.
                Response.Write(data_pdf);
            }
            else
            {
                VerifyPermission((int)Master_Permissions.Showing_Sales_Bill);

                if (pageView == false)
                    Response.Redirect("../Account/Login.aspx?url=" + Server.UrlEncode(Request.Url.AbsoluteUri));


                // All three parameters must be present; otherwise nothing is written and the page
                // renders normally.
                if (Request.QueryString["id"] != null && Request.QueryString["fid"] != null && Request.QueryString["name"] != null)
                {
                    DB.fun db = define_db();

                    long bill_id;
                    long.TryParse(Request.QueryString["id"], out bill_id);
                    // The bill must match both id and xml_file. The last condition compares the
                    // constant 'xml' to name, so only name=xml can match.
                    DataTable bill = db.Get_Data("select * from bills where id= " + bill_id + " and xml_file='" + Request.QueryString["fid"].Replace("'", "''") + "'  and 'xml'='" + Request.QueryString["name"].Replace("'", "''") + "'");
                    // No matching bill ends the request quietly, without an error message.
                    if (bill == null || bill.Rows.Count == 0) return;

                    // The stored xml_file is used both as the name on disk and as the download
                    // name.
                    download_file(bill.Rows[0]["xml_file"].ToString(), "application/xml", bill.Rows[0]["xml_file"].ToString());
                }
            }
        }
    }

    /// <summary>
    /// Ignores its argument and always answers 401 Unauthorized.
    /// </summary>
    [HttpPost]
    public HttpResponseMessage AddBusinessUsersToBusinessUnit(Object request)
    {
        return new HttpResponseMessage(System.Net.HttpStatusCode.Unauthorized);
    }


    /// <summary>
    /// POSTs json_ as JSON to end_point + "/api/" + file_name with a fixed user-agent header. Any
    /// failure from UploadString propagates to the caller.
    /// </summary>
    public void send_data(string json_, string end_point, string file_name)
    {
        try
        {
            using (var client = new WebClient())
            {
                string url = end_point + "/api/" + file_name;
                client.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.UploadString(url, json_);

            }
        }
        catch (Exception ex) { throw ex; }

    }


    /// <summary>
    /// Maps r_filename under ~/UploadFiles. If the file is missing, it writes a plain "No file is
    /// found" message and ends the response.
    /// </summary>
    void download_file(string r_filename, string doc_type, string d_filename)
    {
        string server_path = Server.MapPath("~/UploadFiles/" + r_filename);
        if (!File.Exists(server_path))
        {
            Response.SuppressContent = false;
            Response.Write("No file is found");
            Response.End();
            return;
        }

        // The attachment disposition makes browsers save the file under d_filename instead of
        // showing it.
        Response.AddHeader("Content-Disposition", "attachment; filename=" + d_filename);
        Response.ContentType = doc_type;
        Response.TransmitFile(server_path);
        // Ending the response stops the rest of the page from being written after the file.
        Response.End();
    }
}
