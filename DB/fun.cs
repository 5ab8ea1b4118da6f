using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Xml;
using Npgsql;

namespace DB
{
    /// <summary>
    /// The database layer on PostgreSQL. Each call opens its own connection. A failed call is written
    /// to the error output and answers null (or false), as the callers expect: some run on a
    /// background thread, where an exception would end the process.
    /// Values passed after the SQL text are its parameters @p0, @p1, ...
    /// </summary>
    public class fun
    {
        public static string app_ver = ConfigurationManager.AppSettings["app_ver"];
        public static string imei;
        public static bool block_done = false;
        public static bool update_done = false;

        readonly string con_str;

        public fun(string con_str)
        {
            this.con_str = con_str;
        }

        NpgsqlCommand command(NpgsqlConnection con, string sql, object[] args)
        {
            con.Open();
            NpgsqlCommand cmd = new NpgsqlCommand(sql, con);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        static void log(Exception ex, string sql)
        {
            Console.Error.WriteLine(ex.Message + " [" + sql + "]");
        }

        public DataTable Get_Data(string sql, params object[] args)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(con_str))
                using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(command(con, sql, args)))
                {
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
            }
            catch (Exception ex) { log(ex, sql); return null; }
        }

        /// <summary>The first cell of the first row as text, or null when there is none.</summary>
        public string excute_query(string sql, params object[] args)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(con_str))
                using (NpgsqlCommand cmd = command(con, sql, args))
                {
                    object value = cmd.ExecuteScalar();
                    return (value == null || value is DBNull) ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex) { log(ex, sql); return null; }
        }

        public bool excute_query_update_del(string sql, params object[] args)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(con_str))
                using (NpgsqlCommand cmd = command(con, sql, args))
                    cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex) { log(ex, sql); return false; }
        }

        /// <summary>Runs the statements in one transaction: all of them, or none.</summary>
        public bool ExecuteTransaction(string[] sqls)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(con_str))
                {
                    con.Open();
                    using (NpgsqlTransaction tr = con.BeginTransaction())
                    {
                        foreach (string sql in sqls)
                            new NpgsqlCommand(sql, con, tr).ExecuteNonQuery();
                        tr.Commit();
                    }
                }
                return true;
            }
            catch (Exception ex) { log(ex, string.Join(";", sqls)); return false; }
        }

        /// <summary>Runs each element of an sql script (sql/*.xml) in its order.</summary>
        public void read_xml_file(string path)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                    if (node.NodeType == XmlNodeType.Element)
                        excute_query_update_del(node.InnerText);
            }
            catch (Exception ex) { log(ex, path); }
        }

        public string get_sys_conf(string id)
        {
            return excute_query("select value_ from sys_conf where id=@p0", int.Parse(id));
        }

        /// <summary>The default tax rate.</summary>
        public string def_tax
        {
            get { return get_sys_conf("19"); }
        }

        /// <summary>This machine's id: the hardware address of its first network interface.</summary>
        public void read_imei()
        {
            try
            {
                imei = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Select(n => n.GetPhysicalAddress().ToString())
                    .FirstOrDefault() ?? "";
            }
            catch (Exception ex) { log(ex, "imei"); }
        }

        /// <summary>Asks the blacklist server about this machine; done once it answers.</summary>
        public void check_black_list_mac(string mac)
        {
            try
            {
                using (WebClient client = new WebClient())
                    client.DownloadString(ConfigurationManager.AppSettings["black_list_url"] + "?mac=" + Uri.EscapeDataString(mac ?? ""));
                block_done = true;
            }
            catch (Exception ex) { log(ex, "black list"); }
        }

        /// <summary>Keeps the latest version that the update server names in app_notif (app_id 3).</summary>
        public void check_app_notify()
        {
            try
            {
                string ver;
                using (WebClient client = new WebClient())
                    ver = client.DownloadString(ConfigurationManager.AppSettings["update_url"]).Trim();
                update_done = excute_query_update_del("insert into app_notif(app_id,ver) values(3,@p0) on conflict (app_id) do update set ver=excluded.ver", ver);
            }
            catch (Exception ex) { log(ex, "app notify"); }
        }

        /// <summary>The company's item of that name: its id, name and smallest unit; null when there is none.</summary>
        public string[] get_item_id(string name, string comp_id)
        {
            DataTable dt = Get_Data(@"select i.id, i.name, (select b.name from unit_item a, units b where a.unit_id=b.id and a.item_id=i.id order by a.u_val limit 1)
                from items i where i.name=@p0 and i.comp_id=@p1", name, long.Parse(comp_id));
            if (dt == null || dt.Rows.Count == 0) return null;
            return dt.Rows[0].ItemArray.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>
        /// The item's price in that unit and currency, the sale price for price_type 1 and the
        /// purchase price for 2; for a return, the price on the original bill b_tr_id.
        /// </summary>
        public double get_item_price(string item_id, string curr_name, int tr_type, bool is_back, string b_tr_id, int price_type, string unit_name)
        {
            string price = is_back
                ? excute_query(@"select l.price from bill_items l, bills b, units u where l.bill_id=b.id and l.unit_id=u.id
                    and b.id=@p0 and b.tr_type=@p1 and l.item_id=@p2 and u.name=@p3 limit 1", long.Parse(b_tr_id), tr_type, long.Parse(item_id), unit_name)
                : excute_query(@"select (case when @p0=1 then a.price_s else a.price_p end) / coalesce((select rate from currencies where name=@p1), 1)
                    from unit_item a, units b where a.unit_id=b.id and a.item_id=@p2 and b.name=@p3", price_type, curr_name ?? "", long.Parse(item_id), unit_name);
            return double.Parse(price ?? "0", CultureInfo.InvariantCulture);
        }

        public double get_item_cost(string item_id)
        {
            return double.Parse(excute_query("select cost from items where id=@p0", long.Parse(item_id)) ?? "0", CultureInfo.InvariantCulture);
        }
    }
}
