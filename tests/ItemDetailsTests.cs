/*
 * Tests of the item movements report. movements creates an item with three bills, opens the items
 * balance report as admin and selects that item's row, which lands on report_items_details. The
 * tests check each row's type code and running balance and the footer totals. They also check that
 * focusing a row and firing a callback opens the edit page for that type, and that the toolbar
 * exports and adds.
 */
using System.Collections.Generic;
using Xunit;

public class ItemDetailsTests
{
    /// <summary>Opens the movements of a new item "Pen…": a purchase of 120 pieces, a sale of 2 boxes, a move of 10 and an adjustment of -5.</summary>
    static Browser movements(out string name)
    {
        name = Browser.Unique("Pen");
        string id = Browser.NewItem(name);
        Browser.NewBill(1, id, "box", 2, 20);
        Browser.NewBill(3, id, "piece", 10, 0);
        Browser.NewBill(4, id, "piece", -5, 0.5);
        Browser b = new Browser();
        b.SignIn("admin", "admin");
        b.Get("pages/report_items_balance.aspx");
        // Cells is flat and the balance grid has five cells per row, so the name's index divided
        // by 5 gives its row; index 12 gives row 2.
        b.Event("balance", "Select$" + b.Cells().IndexOf(name) / 5);
        return b;
    }

    [Fact]
    public void The_balance_report_opens_an_items_movements_and_edit_opens_the_sale()
    {
        string name;
        Browser b = movements(out name);
        Assert.EndsWith("/pages/report_items_details.aspx", b.Url);
        Assert.Contains("حركة الصنف :" + name + "    (  Main branch   )", b.Html);
        List<string> cells = b.Cells();
        for (int row = 0; row < 4; row++)
        {
            // Rows hold nine cells, with the type code in cell 3 and the running balance in cell
            // 6. 120 less 2 boxes (24 pieces, so 12 per box) is 96, then 86 after 10 and 81 after
            // 5.
            Assert.Equal(new[] { "2", "1", "3", "4" }[row], cells[row * 9 + 3]);
            Assert.Equal(new[] { "120.00", "96.00", "86.00", "81.00" }[row], cells[row * 9 + 6]);
        }
        // The footer follows the four rows: 120.00 in and 39.00 out, which is 24 + 10 + 5.
        Assert.Equal(new[] { "120.00", "39.00" }, cells.GetRange(4 * 9 + 4, 2));
        b.Event("ASPxGridView1", "focus|1");
        b.Event("ASPxGridView1", "tb|Edit");
        Assert.EndsWith("/pages/add_bill.aspx?t=1", b.Url);
    }

    [Fact]
    public void Each_transaction_type_opens_its_page_and_the_toolbar_exports_and_adds()
    {
        string name;
        Browser b = movements(out name);
        string page = b.Html;
        string[] urls = { "add_bill.aspx?t=2", "add_bill.aspx?t=1", "add_move.aspx?t=3", "add_adj.aspx?t=4" };
        for (int row = 0; row < 4; row++)
        {
            // The saved details page is restored so each focus event posts from that page's state,
            // not from the page the last callback reached.
            b.Html = page;
            b.Event("ASPxGridView1", "focus|" + row);
            b.Event("ASPxGridView1", "cb|1");
            Assert.EndsWith("/pages/" + urls[row], b.Url);
            b.Get("pages/report_items_details.aspx");
        }
        b.Event("ASPxGridView1", "tb|ExportToXLSX");
        // The export file is named after the item.
        Assert.Equal("attachment; filename=" + name + ".xlsx", b.Response.Content.Headers.ContentDisposition.ToString());
        Assert.Contains("\t120.00\t", b.Html);
        b.Get("pages/report_items_details.aspx");
        b.Event("ASPxGridView1", "tb|New");
        Assert.EndsWith("/pages/add_daily.aspx", b.Url);
    }
}
