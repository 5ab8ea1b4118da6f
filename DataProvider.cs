using System.Collections;
using System.Data;
using System.Linq;

/// <summary>Lists for the entry pages' page methods.</summary>
public static class DataProvider
{
    /// <summary>The names of the item's units, smallest first.</summary>
    public static IEnumerable GetUnits(int item_id)
    {
        DataTable dt = mohaseb.ControlBase.define_db2().Get_Data(
            "select b.name from unit_item a, units b where a.unit_id=b.id and a.item_id=@p0 order by a.u_val", item_id);
        return dt == null ? null : dt.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
    }
}
