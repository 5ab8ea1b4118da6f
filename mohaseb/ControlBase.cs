using System;
using System.Configuration;
using System.Globalization;
using System.Web.UI;

namespace mohaseb
{
    /// <summary>The base of the user controls: the same database, session values and rights as their page.</summary>
    public class ControlBase : UserControl
    {
        public bool pageView = false;
        public bool pageAdd = false;
        public bool pageEdit = false;

        public static DB.fun define_db2()
        {
            return new DB.fun(ConfigurationManager.ConnectionStrings["db"].ConnectionString);
        }

        public DB.fun define_db()
        {
            return define_db2();
        }

        public void reset_sessions_info()
        {
            ((PageBase)Page).reset_sessions_info();
        }

        public void VerifyPermission(int per_id)
        {
            PageBase page = (PageBase)Page;
            page.VerifyPermission(per_id);
            pageView = page.pageView;
            pageAdd = page.pageAdd;
            pageEdit = page.pageEdit;
        }

        /// <summary>A number with thousands separators and two decimals; empty for no value.</summary>
        public string format_number(object value)
        {
            return (value == null || value is DBNull) ? "" : Convert.ToDouble(value).ToString("#,0.00", CultureInfo.InvariantCulture);
        }
    }
}
