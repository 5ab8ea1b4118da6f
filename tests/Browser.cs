using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A browser of the running site (start.sh): its cookies, the last page, its forms and postbacks.</summary>
public class Browser
{
    public static readonly DB.fun Db = new DB.fun("Host=127.0.0.1;Database=mohaseb;Username=mohaseb;Password=mohaseb");
    public const string Mobile = "Mozilla/4.0 (iPhone; U; CPU like Mac OS X; en)";
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    public string Url, Html;
    public HttpResponseMessage Response;

    string send(HttpRequestMessage message)
    {
        Response = client.SendAsync(message).Result;
        Url = Response.RequestMessage.RequestUri.ToString();
        return Html = Response.Content.ReadAsStringAsync().Result;
    }

    public string Get(string path, string agent = null)
    {
        HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Get, path);
        if (agent != null) message.Headers.TryAddWithoutValidation("User-Agent", agent);
        return send(message);
    }

    Dictionary<string, string> form(params string[] fields)
    {
        Dictionary<string, string> values = Regex.Matches(Html, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>()
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        for (int i = 0; i < fields.Length; i += 2) values[fields[i]] = fields[i + 1];
        return values;
    }

    /// <summary>Posts the last page's form with these names and values.</summary>
    public string Post(params string[] fields)
    {
        return send(new HttpRequestMessage(HttpMethod.Post, Url) { Content = new FormUrlEncodedContent(form(fields)) });
    }

    /// <summary>A postback of that control (its UniqueID's end) with that argument.</summary>
    public string Event(string target, string argument, params string[] fields)
    {
        string id = Regex.Match(Html, "[\\w$]*\\$" + Regex.Escape(target) + "\\b").Value;
        return Post(new[] { "__EVENTTARGET", id, "__EVENTARGUMENT", argument }.Concat(fields).ToArray());
    }

    public string Upload(string control, byte[] file)
    {
        MultipartFormDataContent content = new MultipartFormDataContent();
        foreach (KeyValuePair<string, string> f in form()) content.Add(new StringContent(f.Value), f.Key);
        content.Add(new ByteArrayContent(file), Regex.Match(Html, "[\\w$]*\\$" + control).Value, "rows.xlsx");
        return send(new HttpRequestMessage(HttpMethod.Post, Url) { Content = content });
    }

    public string SignIn(string user, string password = "pw", string url = null)
    {
        Get("Account/Login.aspx" + (url == null ? "" : "?url=" + Uri.EscapeDataString(url)));
        return Post("ctl00$MainContent$user_name", user, "ctl00$MainContent$password", password, "ctl00$MainContent$sign_in_button", "Sign in");
    }

    public string PageMethod(string page, string method, string json)
    {
        return send(new HttpRequestMessage(HttpMethod.Post, "pages/" + page + "/" + method) { Content = new StringContent(json, Encoding.UTF8, "application/json") });
    }

    /// <summary>The texts of the last page's table cells.</summary>
    public List<string> Cells()
    {
        return Regex.Matches(Html, "<td>([^<]*)</td>").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();
    }

    public static string Unique(string name)
    {
        return name + Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    /// <summary>A new user of company 1 and branch 1 (password pw) with view, and add where asked, on each permission.</summary>
    public static string NewUser(bool add, params int[] per_ids)
    {
        string name = Unique("user");
        Db.excute_query_update_del("insert into users(name, password, comp_id, br_id) values (@p0, md5('pw'), 1, 1)", name);
        foreach (int id in per_ids)
            Db.excute_query_update_del("insert into user_rights select id, @p1, true, @p2, false from users where name=@p0", name, id, add);
        return name;
    }

    /// <summary>
    /// A new item of company 1 with the units piece (1) and box (12), piece prices 2 (sale) and 1
    /// (purchase), box prices 20 and 10, cost 0.5, and a purchase bill of 120 pieces at 1 in branch 1.
    /// </summary>
    public static string NewItem(string name)
    {
        Db.excute_query_update_del("insert into units(name) values ('piece'), ('box') on conflict do nothing");
        string id = Db.excute_query("insert into items(name, comp_id, cost) values (@p0, 1, 0.5) returning id", name);
        Db.excute_query_update_del(@"insert into unit_item select @p0, id, case name when 'box' then 12 else 1 end, case name when 'box' then 20 else 2 end,
            case name when 'box' then 10 else 1 end from units where name in ('piece', 'box')", int.Parse(id));
        NewBill(2, id, "piece", 120, 1);
        return id;
    }

    /// <summary>A bill of that type in branch 1 (a move goes to branch 2) with one line; its id.</summary>
    public static string NewBill(int tr_type, string item_id, string unit, double qty, double price)
    {
        string bill = Db.excute_query("insert into bills(tr_type, comp_id, br_id, to_br_id) values (@p0, 1, 1, 2) returning id", tr_type);
        Db.excute_query_update_del("insert into bill_items(bill_id, item_id, unit_id, qty, price) select @p0, @p1, id, @p2, @p3 from units where name=@p4",
            int.Parse(bill), int.Parse(item_id), qty, price, unit);
        return bill;
    }
}
