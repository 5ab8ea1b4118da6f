/*
 * Tests of pages/download.aspx, driven through the Browser helper. The first two tests seed rows,
 * check that an anonymous request is sent to the login page, then sign in as admin and check the
 * response body. One covers the print parameter against thr_bills rows, and the other covers a
 * bill's xml file in the web UploadFiles folder. The third calls send_data directly and captures
 * its request with a local HttpListener.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xunit;

public class DownloadTests
{
    [Fact]
    public void Print_gives_a_signed_in_user_the_stored_data_of_a_bill_for_two_minutes()
    {
        // A random number keeps the file_name values of this run apart from rows left by earlier
        // runs.
        int n = new Random().Next(1000000, 9000000);
        // Row n is stamped now and row n+1 three minutes ago, so the two rows fall on either side
        // of the two-minute window the test expects.
        Browser.Db.excute_query_update_del("insert into thr_bills(file_name, json_, date_) values (@p0, '{\"new\":1}', now()), (@p1, '{\"old\":1}', now() - interval '3 minutes')", n, n + 1);
        Browser b = new Browser();
        b.Get("pages/download.aspx?print=" + n);
        Assert.Contains("/Account/Login.aspx", b.Url);
        b.SignIn("admin", "admin");
        Assert.Equal("{\"new\":1}", b.Get("pages/download.aspx?print=" + n).Trim());
        // The older row exists, yet its print request is expected to give an empty body.
        Assert.Equal("", b.Get("pages/download.aspx?print=" + (n + 1)).Trim());
    }

    [Fact]
    public void A_bills_xml_file_is_sent_to_a_user_with_the_sales_bill_right()
    {
        string file = Browser.Unique("bill") + ".xml", folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../web/UploadFiles/");
        string bill = Browser.Db.excute_query("insert into bills(tr_type, comp_id, br_id, xml_file) values (1, 1, 1, @p0) returning id", file);
        string url = "pages/download.aspx?id=" + bill + "&fid=" + file + "&name=xml";
        Browser b = new Browser();
        b.Get(url);
        Assert.Contains("/Account/Login.aspx", b.Url);
        b.SignIn("admin", "admin");
        // Before the file is on disk, the page is expected to answer with this message.
        Assert.Equal("No file is found", b.Get(url).Trim());
        File.WriteAllText(folder + file, "<Invoice/>");
        // There is no Trim here, so the body must equal the file's contents exactly.
        Assert.Equal("<Invoice/>", b.Get(url));
        Assert.Equal("attachment; filename=" + file, b.Response.Content.Headers.ContentDisposition.ToString());
        // A fid that differs from the bill's xml_file is expected to give an empty body.
        Assert.Equal("", b.Get(url.Replace("&fid=", "&fid=x")).Trim());
        File.Delete(folder + file);
    }

    [Fact]
    public void Send_data_posts_the_json_to_the_end_points_api()
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:8099/");
        listener.Start();
        Task<HttpListenerContext> request = listener.GetContextAsync();
        // send_data runs on a pool thread so that this thread can read the request; request.Result
        // blocks until the request arrives.
        Task send = Task.Run(() => new pages_download_().send_data("{\"a\":1}", "http://127.0.0.1:8099", "bills"));
        HttpListenerContext context = request.Result;
        // The "bills" argument becomes the path /api/bills under the given base address.
        Assert.Equal("/api/bills", context.Request.Url.AbsolutePath);
        Assert.Equal("application/json", context.Request.ContentType);
        Assert.Equal("{\"a\":1}", new StreamReader(context.Request.InputStream).ReadToEnd());
        // Closing the response ends the exchange, which lets send.Wait return.
        context.Response.Close();
        send.Wait();
        listener.Stop();
    }
}
