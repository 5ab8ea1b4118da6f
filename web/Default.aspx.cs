/*
 * On the first request, runs database upkeep and update checks on a worker thread that the request
 * waits for, then fills in the theme choice, the last backup date, the version, the support text
 * and the update link. update_db creates and trims a logs table, and reads the SQL script files
 * again when the day changes or the stored app_ver row doesn't match the build. It also runs a
 * block-list check and compares the local and published versions. The day each step last ran is
 * kept in the Application keys db_date, block_date and update_date, which all sessions share,
 * together with the static flags DB.fun.block_done and DB.fun.update_done. Choosing a theme saves
 * it to sys_conf id 23, sets the global theme and reloads the page.
 */
using System;
using System.Web.UI.WebControls;
using System.Net.Http;
using DevExpress.Web;
using System.Web;
using mohaseb;
using Microsoft.Owin.Builder;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;
using mohaseb.rep_code;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Management;
using System.Drawing.Printing;
using System.Threading;
using System.Security.Cryptography;
using System.Configuration;

public partial class _Default : PageBase
{
    protected void Page_Load(Object sender, EventArgs e)
    {
        // Postbacks, such as the theme change below, skip both the upkeep and the label setup.
        if (!IsPostBack)
        {
            // Runs on a background thread that the page waits for, so the update link it may show
            // is rendered.
            update_db_thread();
            reset_sessions_info();
            
            DB.fun db = define_db();

            // Shows the theme stored under sys_conf key 23, the same key that
            // ASPxRadioButtonList2_ValueChanged writes.
            ASPxRadioButtonList2.Value = db.get_sys_conf("23");

            string last_backup_date_str = db.get_sys_conf("22");
            // With no stored date, the backup labels keep their markup text and color.
            if (last_backup_date_str != null && last_backup_date_str.Length > 0)
            {
                last_backup_date.Text = last_backup_date_str;
                // Compares the stored text with the database server's current date as yyyy-mm-dd,
                // so any other stored text marks both labels red, including a same-day date in
                // another format.
                if (!last_backup_date_str.Equals(db.excute_query("select to_char(now(),'yyyy-mm-dd')")))
                {
                    last_backup_date.ForeColor = Color.Red;
                    last_backup.ForeColor = Color.DarkRed;
                }
            }


            // Queried after update_db returns. Only update_db makes update_link visible; here only
            // its text is set, with the app_update format taking {0} as the version and {1} as
            // app_name.
            string last_ver = db.excute_query("select ver from app_notif where app_id=3");
            app_ver.Text = "Ver " + ConfigurationManager.AppSettings["app_ver"];
            app_support.Text = ConfigurationManager.AppSettings["app_support"];
            update_link.Text = string.Format(ConfigurationManager.AppSettings["app_update"], last_ver, ConfigurationManager.AppSettings["app_name"]);

        }
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        // Cleared on every request so that an earlier mobile flag doesn't stay in the session;
        // PreInit is the last stage where MasterPageFile may be changed.
        Session["mobile"] = null;
        if (Request.Browser.IsMobileDevice)
        {
            MasterPageFile = "~/Main2.Master";
            Session["mobile"] = "1";
        }

    }

   
    /// <summary>
    /// Writes every drive returned by the WMI Win32_DiskDrive query into the response, with ***
    /// after each field and ### after each drive's serial number.
    /// </summary>
    private void read_hard_disk_SR()
    {
        ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");


        foreach (ManagementObject wmi_HD in searcher.Get())
        {
            Response.Write("Model : " + wmi_HD["Model"].ToString() + "***");
           
            Response.Write("Type : " + wmi_HD["InterfaceType"].ToString() + "***");
            Response.Write("Media Type : " + wmi_HD["MediaType"].ToString() + "***");
            Response.Write(" Serial Number : " + wmi_HD["SerialNumber"].ToString() + "###");
        }


    }
    /// <summary>
    /// The page waits for this thread; an exception in update_db is written to the error output
    /// instead of ending the process.
    /// </summary>
    private void update_db_thread()
    {
        ThreadStart ths = new ThreadStart(() => { try { update_db(); } catch (Exception ex) { Console.Error.WriteLine(ex); } });
        Thread th = new Thread(ths);
        th.Start();
        th.Join();
    }

    // Keeps the requests that open the page at the same time from applying the scripts together.
    static readonly object db_lock = new object();

    private void update_db()
    {
        DB.fun db = define_db();

        // Rows carry today's date by default, and the delete keeps only rows dated today, so a
        // name held unique in logs can be inserted again on a later day.
        db.excute_query_update_del("create table if not exists logs(id serial,name text unique,date_ date default date (now()));");
        db.excute_query_update_del("delete from logs where date_<=date(now())-1;");


        // Null when the build's DB.fun.app_ver has no row in app_ver; that forces the scripts
        // below to run and keeps the update link test further down from passing.
        string app_ver_ID_local = db.excute_query("select name from app_ver where name='" + DB.fun.app_ver + "'");

        lock (db_lock)
        {
            // For example, after an application restart db_date is null, so the scripts run. A
            // second request on the same day with a matching app_ver skips them, and the first
            // request of the next day runs them again.
            if (Application["db_date"] == null || app_ver_ID_local == null || app_ver_ID_local != DB.fun.app_ver || Application["db_date"].ToString() != DateTime.Now.ToShortDateString())
            {
                // Stamped before the files are read, so if one of them throws, later requests that
                // day retry only through the app_ver test.
                Application["db_date"] = DateTime.Now.ToShortDateString();

                db.read_xml_file(Server.MapPath("sql\\sql.xml"));
                db.read_xml_file(Server.MapPath("sql\\fn.xml"));
                db.read_xml_file(Server.MapPath("sql\\all.xml"));
                db.read_xml_file(Server.MapPath("sql\\tree.xml"));

            }
        }


        // Runs when no block_date is stored, when block_done is false, or when the day has
        // changed. block_date is stamped only when block_done is true after check_black_list_mac,
        // so an unfinished check is tried again on the next first load.
        if (Application["block_date"] == null || DB.fun.block_done == false || Application["block_date"].ToString() != DateTime.Now.ToShortDateString())
        {
            // A stamp from an earlier day clears the flag, so the stamp below depends only on
            // today's check.
            if (Application["block_date"] != null)
                if (Application["block_date"].ToString() != DateTime.Now.ToShortDateString())
                    DB.fun.block_done = false;

            db.read_imei();
            db.check_black_list_mac(DB.fun.imei);
            if (DB.fun.block_done)
                Application["block_date"] = DateTime.Now.ToShortDateString();
        }

        // Skips the version check once it has been done today; for example, an update_date equal
        // to today's short date with update_done true returns here.
        if ((Application["update_date"] != null && DB.fun.update_done == true && Application["update_date"].ToString() == DateTime.Now.ToShortDateString()))
        {
            return;
        }

        // Clearing the flag on a new day means the stamp below is written only if update_done is
        // true again after check_app_notify.
        if (Application["update_date"] != null)
            if (Application["update_date"].ToString() != DateTime.Now.ToShortDateString())
                DB.fun.update_done = false;

        db.check_app_notify();

        string app_ver_ID = db.excute_query("select ver from app_notif where app_id=3");

        if (DB.fun.update_done == true)
            Application["update_date"] = DateTime.Now.ToShortDateString();

        // The link appears only when both versions are non-empty and differ, for example a
        // published "5" and a local "4"; equal or missing values leave its visibility unchanged.
        if ((app_ver_ID != null && app_ver_ID.Length > 0 && app_ver_ID_local != null && app_ver_ID_local.Length > 0 && !app_ver_ID.Equals(app_ver_ID_local)))
        {
            // Set from the background thread, before the page renders.
            update_link.Visible = true;
            update_link.Text = string.Format(System.Configuration.ConfigurationManager.AppSettings["app_update"], app_ver_ID, System.Configuration.ConfigurationManager.AppSettings["app_name"]);
        }

    }

    protected void ASPxRadioButtonList2_ValueChanged(object sender, EventArgs e)
    {
        DB.fun db = define_db();


        // Single quotes are doubled so that the value stays inside the SQL string literal.
        db.excute_query_update_del("update sys_conf set value_='" + Convert.ToString(ASPxRadioButtonList2.Value).Replace("'", "''") + "' where id=23");

        // GlobalTheme is a static DevExpress setting, so the theme applies to the whole
        // application, not just this session.
        ASPxWebControl.GlobalTheme = ASPxRadioButtonList2.Value.ToString();

        // The redirect is a fresh GET, so Page_Load's first-load path runs again and reloads the
        // radio list from sys_conf.
        Response.Redirect("~/Default.aspx");
    }

    protected void update_link_Click(object sender, EventArgs e)
    {

    }
}
