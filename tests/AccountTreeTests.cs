/*
 * Each test drives the account tree page of the running site through Browser postbacks to the grid
 * ASPxGridView1. An event whose argument starts with "cb|" filters the grid by a name. "new" then
 * "save" with posted field values adds a row, and "edit|n" then "save" rewrites row n. The tests
 * then check the grid's cell texts, the tree's nested list markup or the database. Names come from
 * Browser.Unique, so runs against the same database do not collide.
 */
using System.Collections.Generic;
using Xunit;

public class AccountTreeTests
{
    /// <summary>
    /// Field is the UniqueID prefix of the grid's edit-form editors; every save posts acc_name,
    /// acc_type, parent_id, phone and email under it.
    /// </summary>
    const string Grid = "ASPxGridView1", Field = "ctl00$MainContent$tree$ASPxGridView1$";

    static Browser admin()
    {
        Browser b = new Browser();
        b.SignIn("admin", "admin");
        b.Get("pages/account_tree2.aspx");
        return b;
    }

    static void add(Browser b, string name, string type, string parent, string phone = "")
    {
        b.Event(Grid, "new");
        b.Event(Grid, "save", Field + "acc_name", name, Field + "acc_type", type, Field + "parent_id", parent, Field + "phone", phone, Field + "email", "");
    }

    /// <summary>Edits the grid's row that shows that name.</summary>
    static void edit(Browser b, string name, string new_name, string type, string parent, string phone = "")
    {
        // The row number treats each grid row as eight cells: a name at cell 17 gives row 2. A
        // missing name gives -1 / 8, which is 0, so row 0 would be edited.
        b.Event(Grid, "edit|" + b.Cells().IndexOf(name) / 8);
        b.Event(Grid, "save", Field + "acc_name", new_name, Field + "acc_type", type, Field + "parent_id", parent, Field + "phone", phone, Field + "email", "");
    }

    [Fact]
    public void An_added_account_and_customer_show_in_the_grid_and_the_tree()
    {
        string account = Browser.Unique("Cash"), customer = Browser.Unique("Ali");
        // Read before the add: "1" followed by the number of children of account 1, plus one.
        // Three children give the expected id "14".
        string id = "1" + Browser.Db.excute_query("select count(*) + 1 from account_tree where parent_id = 1");
        Browser b = admin();
        Assert.Contains("<li>الأصول", b.Html);
        b.Event(Grid, "cb|الأصول");
        add(b, account, "0", "1");
        // The four cells starting at the new name are its name, id, type and parent.
        Assert.Equal(new[] { account, id, "0", "1" }, b.Cells().GetRange(b.Cells().IndexOf(account), 4));
        b.Event(Grid, "cb|" + account);
        add(b, customer, "1", id, "0500");
        // The filtered grid shows the customer in its first row, with the parent's id followed by
        // 0001. A parent of "14" gives "140001".
        Assert.Equal(new List<string> { customer, id + "0001", "1", id, "0500" }, b.Cells().GetRange(0, 5));
        // The tree is only re-rendered by this callback to the panel, so the nesting is checked
        // after it.
        b.Event("ASPxCallbackPanel1", "cb|1");
        Assert.Contains("<li>" + account + "<ul><li>" + customer + "</li></ul></li>", b.Html);
    }

    [Fact]
    public void Edits_are_saved_except_for_a_seeded_admin_account()
    {
        string account = Browser.Unique("Bank"), customer = Browser.Unique("Omar");
        Browser b = admin();
        b.Event(Grid, "cb|الخصوم");
        add(b, account, "0", "2");
        string id = b.Cells()[b.Cells().IndexOf(account) + 1];
        edit(b, account, account + "x", "0", "2");
        Assert.Contains(account + "x", b.Cells());
        b.Event(Grid, "cb|" + account + "x");
        add(b, customer, "1", id, "1");
        edit(b, customer, customer, "1", id, "2");
        // Cell 4 is the phone of the grid's first row, the customer's.
        Assert.Equal("2", b.Cells()[4]);
        b.Event(Grid, "cb|");
        // The seeded top-level account is edited like any other row, but its old name must stay
        // and the new one must not appear.
        edit(b, "الخصوم", "renamed", "0", "0");
        Assert.Contains("الخصوم", b.Cells());
        Assert.DoesNotContain("renamed", b.Cells());
    }

    [Fact]
    public void Search_lists_matching_accounts_and_a_name_that_matches_none_shows_no_rows()
    {
        string name = Browser.Unique("Safe");
        Browser.Db.excute_query_update_del("insert into account_tree(id, name, parent_id, p) values (('3' || (select count(*) + 1 from account_tree where parent_id = 3))::integer, @p0, 3, 1)", name);
        Browser b = admin();
        b.Post("ctl00$MainContent$tree$ASPxComboBox2$filter", name.Substring(2));
        Assert.Contains(">" + name + "</option>", b.Html);
        // Only one option with a numeric value may match the shortened filter.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(b.Html, "<option value=\"\\d+\">"));
        b.Post("ctl00$MainContent$tree$ASPxComboBox2$filter", "الأصول");
        Assert.Contains("<option value=\"1\">الأصول</option>", b.Html);
        b.Event(Grid, "cb|no such account");
        Assert.Empty(b.Cells());
    }

    [Fact]
    public void A_new_account_skips_an_id_that_an_account_holds()
    {
        string parent = Browser.Unique("Sales"), first = Browser.Unique("Shop"), second = Browser.Unique("Shop"), third = Browser.Unique("Shop");
        Browser b = admin();
        b.Event(Grid, "cb|الإيرادات");
        add(b, parent, "0", "4");
        string id = b.Cells()[b.Cells().IndexOf(parent) + 1];
        b.Event(Grid, "cb|" + parent);
        add(b, first, "0", id);
        add(b, second, "0", id);
        Browser.Db.excute_query_update_del("delete from account_tree where name=@p0", first);
        add(b, third, "0", id);
        // With the first child deleted, one child is left, so a count-plus-one id would be id +
        // "2". The second child already holds that id, so the page has to pass over it.
        Assert.Equal(id + "3", Browser.Db.excute_query("select id from account_tree where name=@p0", third));
    }

    [Fact]
    public void A_user_without_the_add_right_gets_no_new_command()
    {
        Browser b = new Browser();
        // This user holds only the view right on permission 1, without the add right.
        b.SignIn(Browser.NewUser(false, 1));
        b.Get("pages/account_tree2.aspx");
        Assert.Contains("<li>الأصول", b.Html);
        Assert.DoesNotContain("value=\"New\"", b.Html);
    }
}
