/*
 * Tests of Default.aspx against sys_conf and the update check. Row 23 holds the theme that is
 * shown checked and saved by posting the radio list. Row 22 holds the last backup date, shown red
 * unless it is today. A version file served by the update-server stub makes a visit after a site
 * restart show an update link.
 */
using System;
using System.IO;
using Xunit;

public class HomeTests
{
    /// <summary>
    /// This is the full posted name of the theme radio list.
    /// </summary>
    const string Themes = "ctl00$MainContent$ASPxRadioButtonList2";

    [Fact]
    public void Home_shows_the_version_and_the_saved_theme_and_saves_another()
    {
        // The theme is set first so the test does not depend on what earlier runs saved.
        Browser.Db.excute_query_update_del("update sys_conf set value_='Moderno' where id=23");
        Browser b = new Browser();
        b.Get("Default.aspx");
        Assert.Contains(">Ver 1.0<", b.Html);
        Assert.Contains("value=\"Moderno\" checked", b.Html);
        // Only the list's field is posted, and the choice is expected to be saved and shown
        // checked on the returned page.
        b.Post(Themes, "Aqua");
        Assert.EndsWith("/Default.aspx", b.Url);
        Assert.Contains("value=\"Aqua\" checked", b.Html);
        Assert.Equal("Aqua", Browser.Db.get_sys_conf("23"));
    }

    [Fact]
    public void The_last_backup_date_is_red_unless_it_is_today()
    {
        Browser.Db.excute_query_update_del("update sys_conf set value_='2001-02-03' where id=22");
        Browser b = new Browser();
        Assert.Matches("last_backup_date\" style=\"color:Red;\">2001-02-03<", b.Get("Default.aspx"));
        // The date is today's in the database's clock, and this time no style attribute is
        // expected.
        Browser.Db.excute_query_update_del("update sys_conf set value_=to_char(now(),'yyyy-mm-dd') where id=22");
        Assert.Matches("last_backup_date\">\\d{4}-\\d\\d-\\d\\d<", b.Get("Default.aspx"));
    }

    [Fact]
    public void The_first_visit_shows_the_update_link_when_the_update_server_names_a_newer_version()
    {
        string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../");
        File.WriteAllText(root + "stubs/update_server/app_ver.txt", "9.9");
        try
        {
            // Touching a dll in bin makes ASP.NET restart the site, so the first-visit update
            // check runs again.
            File.SetLastWriteTime(root + "web/bin/site.dll", DateTime.Now);
            // The site restarts once it sees the change; a request that it is serving then is lost.
            string link = ">Version 9.9 of mohaseb is out</a>", html = "";
            // The loop makes up to ten tries, one second apart, with a fresh Browser each time.
            for (int i = 0; i < 10 && !html.Contains(link); i++)
            {
                System.Threading.Thread.Sleep(1000);
                html = new Browser().Get("Default.aspx");
            }
            Assert.Contains(link, html);
        }
        finally
        {
            // The version file and the version recorded in app_notif for app_id 3 are reset, so
            // later runs start from 1.0.
            File.WriteAllText(root + "stubs/update_server/app_ver.txt", "1.0\n");
            Browser.Db.excute_query_update_del("update app_notif set ver='1.0' where app_id=3");
        }
    }
}
