/*
 * Numbered 20 to 30, after Master_Permissions' 1 to 19; either enum's value is passed as per_id to
 * VerifyPermission and reaches user_rights.
 */
namespace mohaseb.rep_code
{
    /// <summary>More permission ids, distinct from those of Master_Permissions.</summary>
    public enum per_enum
    {
        reset_database = 20,
        tr_doc_in = 21,
        tr_daily = 22,
        reports_archive = 23,
        reports_stock_out = 24,
        reports_stock_in = 25,
        reports_others = 26,
        currencies_menu = 27,
        reports_accounts = 28,
        offers_menu = 29,
        tr_adj = 30
    }
}
