/*
 * Tests of page access. An anonymous visit redirects to the login page with the return url, and a
 * page opens only for a user who holds the right matching it, while contact_us, upgrade and logs
 * open for anyone. The tests also check that backup_db admits one of two users holding the same
 * right, that a mobile request gets a different body class, and that visiting test.aspx without
 * its right ends the session.
 */
using mohaseb.rep_code;
using Xunit;

public class GateTests
{
    [Fact]
    public void A_page_asks_for_sign_in_and_opens_for_a_user_with_its_view_right()
    {
        // The later sign-in for this user uses the password "pw".
        string user = Browser.NewUser(false, (int)Master_Permissions.Trail_Balance_Permission);
        Browser b = new Browser();
        b.Get("pages/report_trail_balance.aspx");
        // The return url is escaped in the query string, so it is unescaped before the comparison.
        Assert.Contains("/Account/Login.aspx?url=http://127.0.0.1:8080/pages/report_trail_balance.aspx", System.Uri.UnescapeDataString(b.Url));
        // The login form's fields are posted under their full control names.
        b.Post("ctl00$MainContent$user_name", user, "ctl00$MainContent$password", "wrong", "ctl00$MainContent$sign_in_button", "Sign in");
        Assert.Contains("Wrong user name or password.", b.Html);
        b.Post("ctl00$MainContent$user_name", user, "ctl00$MainContent$password", "pw", "ctl00$MainContent$sign_in_button", "Sign in");
        // A successful sign-in sends the browser back to the page named in the return url.
        Assert.EndsWith("/pages/report_trail_balance.aspx", b.Url);
        Assert.Contains("<body class=\"desktop\">", b.Html);
        // The same user is refused items.aspx, since the right it holds is for the trial balance
        // only.
        b.Get("pages/items.aspx");
        Assert.Contains("/Account/Login.aspx", b.Url);
        foreach (string open in new[] { "contact_us", "upgrade", "logs" })
        {
            Browser anyone = new Browser();
            anyone.Get("pages/" + open + ".aspx");
            Assert.EndsWith("/pages/" + open + ".aspx", anyone.Url);
        }
    }

    [Fact]
    public void Backup_needs_the_add_right_where_other_pages_need_view()
    {
        Browser b = new Browser();
        b.SignIn(Browser.NewUser(false, (int)per_enum.reset_database));
        b.Get("pages/backup_db.aspx");
        Assert.Contains("/Account/Login.aspx", b.Url);
        // The second user holds the same right, and only NewUser's first argument differs.
        b.SignIn(Browser.NewUser(true, (int)per_enum.reset_database));
        b.Get("pages/backup_db.aspx");
        Assert.EndsWith("/pages/backup_db.aspx", b.Url);
    }

    [Fact]
    public void The_total_accounts_report_needs_the_accounts_reports_right()
    {
        Browser b = new Browser();
        b.SignIn(Browser.NewUser(false, (int)per_enum.reports_accounts));
        b.Get("pages/report_total_account.aspx");
        Assert.EndsWith("/pages/report_total_account.aspx", b.Url);
    }

    [Fact]
    public void A_phone_gets_the_mobile_master_page()
    {
        Browser b = new Browser();
        b.SignIn(Browser.NewUser(false, (int)Master_Permissions.Trail_Balance_Permission));
        // Mobile is chosen per request: the same session gets the desktop body when Browser.Mobile
        // is not passed.
        Assert.Contains("<body class=\"mobile\">", b.Get("pages/report_trail_balance.aspx", Browser.Mobile));
        Assert.Contains("<body class=\"desktop\">", b.Get("pages/report_trail_balance.aspx"));
    }

    [Fact]
    public void The_test_page_signs_out_a_user_without_its_right()
    {
        Browser b = new Browser();
        b.SignIn(Browser.NewUser(false, (int)Master_Permissions.Trail_Balance_Permission));
        b.Get("test.aspx");
        Assert.Contains("/Account/Login.aspx", b.Url);
        // After test.aspx, even the page the user holds a right for sends it to the login page, so
        // the sign-in was dropped.
        b.Get("pages/report_trail_balance.aspx");
        Assert.Contains("/Account/Login.aspx", b.Url);
    }
}
