/*
 * Tests of the page methods that the bill, adjustment, inventory, move and offer pages expose for
 * item lines. ProcessRequest_item_id resolves an item name, ProcessRequest_units lists an item's
 * units, and ProcessRequest_qty returns price and quantity figures whose count differs by page.
 * qty writes the JSON body by hand, and signed_in opens a page as admin before any method is
 * called. Setting 18 in sys_conf changes the bill page's answer.
 */
using Xunit;

public class ItemLookupTests
{
    static string qty(Browser b, string page, string item, string unit, bool is_back = false, string bill = null)
    {
        // The JSON fixes tr_type 1, branch 1 and an empty currency. b_tr_id is added only when a
        // bill is given, which the bill and offer calls do with "0".
        return b.PageMethod(page, "ProcessRequest_qty", "{\"item_id_\":\"" + item + "\",\"unit_name_\":\"" + unit + "\",\"curr_name_\":\"\",\"tr_type_\":\"1\",\"is_back_\":"
            + (is_back ? "true" : "false") + ",\"branch_id_\":\"1\"" + (bill == null ? "" : ",\"b_tr_id\":\"" + bill + "\"") + "}");
    }

    static Browser signed_in(string page)
    {
        Browser b = new Browser();
        b.SignIn("admin", "admin");
        b.Get("pages/" + page);
        return b;
    }

    [Fact]
    public void An_item_line_gets_the_items_id_units_price_and_available_quantity()
    {
        // Setting 18 is turned off so the bill answer takes the form expected below.
        Browser.Db.excute_query_update_del("update sys_conf set value_='0' where id=18");
        string name = Browser.Unique("Pen"), id = Browser.NewItem(name);
        Browser b = signed_in("add_bill.aspx?t=1");
        Assert.Equal("{\"d\":[\"" + id + "\",\"" + name + "\",\"piece\"]}", b.PageMethod("add_bill.aspx", "ProcessRequest_item_id", "{\"item_name_\":\"" + name + "\"}"));
        // An empty name and an unknown name both give a null d.
        Assert.Equal("{\"d\":null}", b.PageMethod("add_bill.aspx", "ProcessRequest_item_id", "{\"item_name_\":\"\"}"));
        Assert.Equal("{\"d\":null}", b.PageMethod("add_bill.aspx", "ProcessRequest_item_id", "{\"item_name_\":\"no such item\"}"));
        Assert.Equal("{\"d\":[\"piece\",\"box\"]}", b.PageMethod("add_bill.aspx", "ProcessRequest_units", "{\"item_id_\":" + id + "}"));
        Assert.Equal("{\"d\":[\"20\",\"10\",\"10\",\"-1\"]}", qty(b, "add_bill.aspx", id, "box", false, "0"));
        Assert.Equal("{\"d\":[\"0.5\",\"10\"]}", qty(b, "add_adj.aspx", id, "box"));
        Assert.Equal("{\"d\":[\"0\",\"120\"]}", qty(b, "add_inv.aspx", id, "piece"));
        Assert.Equal("{\"d\":[\"0\",\"10\"]}", qty(b, "add_move.aspx", id, "box"));
        Assert.Equal("{\"d\":[\"20\",\"10\"]}", qty(b, "add_offer.aspx", id, "box", false, "0"));
    }

    [Fact]
    public void A_user_without_the_pages_right_gets_no_price_or_quantity()
    {
        string id = Browser.NewItem(Browser.Unique("Pen"));
        Browser b = new Browser();
        // A user holding only Showing_Buy_Bill gets null from every page's quantity method.
        b.SignIn(Browser.NewUser(false, (int)Master_Permissions.Showing_Buy_Bill));
        foreach (string page in new[] { "add_bill.aspx", "add_offer.aspx" })
            Assert.Equal("{\"d\":null}", qty(b, page, id, "piece", false, "0"));
        foreach (string page in new[] { "add_adj.aspx", "add_inv.aspx", "add_move.aspx" })
            Assert.Equal("{\"d\":null}", qty(b, page, id, "piece"));
    }

    [Fact]
    public void The_default_tax_is_given_when_setting_18_is_on()
    {
        string id = Browser.NewItem(Browser.Unique("Pen"));
        Browser.Db.excute_query_update_del("update sys_conf set value_='1' where id=18");
        // The finally block resets setting 18 even when the assertion fails, since the other tests
        // expect it off.
        try { Assert.Equal("{\"d\":[\"2\",\"120\",\"1\",\"15\"]}", qty(signed_in("add_bill.aspx"), "add_bill.aspx", id, "piece", false, "0")); }
        finally { Browser.Db.excute_query_update_del("update sys_conf set value_='0' where id=18"); }
    }

    [Fact]
    public void A_return_takes_the_price_of_the_original_bill()
    {
        string id = Browser.NewItem(Browser.Unique("Pen"));
        string sale = Browser.NewBill(1, id, "box", 1, 18.5);
        // With is_back true and the sale's id, the first figure is that sale's price of 18.5; only
        // this prefix is checked.
        Assert.StartsWith("{\"d\":[\"18.5\",\"", qty(signed_in("add_bill.aspx"), "add_bill.aspx", id, "box", true, sale));
    }
}
