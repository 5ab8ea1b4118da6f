/*
 * Tests of the account import page. workbook builds a minimal xlsx in memory, with one sheet of
 * inline-string cells under a fixed header row. import signs in as admin, uploads that workbook
 * and fires a grid callback. The tests then check the page it lands on, the grid cells and the
 * account_tree and customers rows. The cases cover a good import together with the page's sign-in
 * gate, a row under a missing parent that stops every row, and the id given to an imported account
 * when a nearby id is already held.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Xunit;

public class ExcelImportTests
{
    /// <summary>A workbook whose first sheet holds the header row and these rows.</summary>
    static byte[] workbook(params string[][] rows)
    {
        // ns and rel are opening fragments; each part below closes them with its own namespace or
        // relationship type.
        string ns = "xmlns=\"http://schemas.openxmlformats.org/", rel = "<Relationship Id=\"r\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
        // The header row is always first, and each data row is read against these six column names
        // in this order.
        string[][] all = new[] { new[] { "acc_name", "phone", "email", "acc_type", "parent_id", "vat_no" } }.Concat(rows).ToArray();
        // Cell references come from "ABCDEF"[j] and the 1-based row number, so a row with more
        // than six values throws IndexOutOfRangeException. Inline strings mean no shared-strings
        // part is needed.
        string sheet = "<worksheet " + ns + "spreadsheetml/2006/main\"><sheetData>" + string.Concat(all.Select((r, i) => "<row r=\"" + (i + 1) + "\">"
            + string.Concat(r.Select((v, j) => "<c r=\"" + "ABCDEF"[j] + (i + 1) + "\" t=\"inlineStr\"><is><t>" + v + "</t></is></c>")) + "</row>")) + "</sheetData></worksheet>";
        MemoryStream stream = new MemoryStream();
        // The five parts are the content types, the root relationship to the workbook, the
        // workbook naming sheet r, its relationship from r to sheet1.xml, and the sheet itself.
        using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create))
            foreach (string[] part in new[] {
                new[] { "[Content_Types].xml", "<Types " + ns + "package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/></Types>" },
                new[] { "_rels/.rels", "<Relationships " + ns + "package/2006/relationships\">" + rel + "officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>" },
                new[] { "xl/workbook.xml", "<workbook " + ns + "spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"s\" sheetId=\"1\" r:id=\"r\"/></sheets></workbook>" },
                new[] { "xl/_rels/workbook.xml.rels", "<Relationships " + ns + "package/2006/relationships\">" + rel + "worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>" },
                new[] { "xl/worksheets/sheet1.xml", sheet } })
                using (StreamWriter w = new StreamWriter(zip.CreateEntry(part[0]).Open(), new UTF8Encoding(false))) w.Write(part[1]);
        // This runs after the zip is disposed, because the archive's central directory is written
        // on dispose. MemoryStream.ToArray still works on the closed stream.
        return stream.ToArray();
    }

    static Browser import(params string[][] rows)
    {
        Browser b = new Browser();
        b.SignIn("admin", "admin");
        b.Get("pages/excel_import_account.aspx");
        b.Upload("ASPxUploadControl2", workbook(rows));
        // The tests expect the import to have run once the grid callback "cb|1" is posted.
        b.Event("ASPxGridView1", "cb|1");
        return b;
    }

    [Fact]
    public void Imported_rows_become_accounts_and_customers()
    {
        string account = Browser.Unique("Fund"), customer = Browser.Unique("Sami");
        // Both rows sit under parent 1; the second uses acc_type 1 and fills phone, email and
        // vat_no.
        Browser b = import(new[] { account, "", "", "0", "1", "" }, new[] { customer, "0511", "s@x", "1", "1", "300" });
        Assert.EndsWith("/pages/add_account_tree.aspx", b.Url);
        Assert.Contains("<li>" + account, b.Html);
        Assert.Equal("1", Browser.Db.excute_query("select count(*) from account_tree where parent_id = 1 and name = @p0", account));
        // The phone column is expected in gsm and the parent in acc_p_id.
        Assert.Equal("0511", Browser.Db.excute_query("select gsm from customers where acc_p_id = 1 and name = @p0 and vat_no = '300'", customer));
        Browser other = new Browser();
        // A user made by NewUser(false, 1) is sent to the login page instead of seeing the import
        // page.
        other.SignIn(Browser.NewUser(false, 1));
        other.Get("pages/excel_import_account.aspx");
        Assert.Contains("/Account/Login.aspx", other.Url);
    }

    [Fact]
    public void A_row_under_a_missing_parent_shows_its_error_and_nothing_is_added()
    {
        string good = Browser.Unique("Good"), bad = Browser.Unique("Bad");
        Browser b = import(new[] { good, "", "", "0", "1", "" }, new[] { bad, "", "", "0", "999999", "" });
        // A failed import stays on the import page instead of moving on to the account tree.
        Assert.EndsWith("/pages/excel_import_account.aspx", b.Url);
        Assert.Contains("the parent account does not exist", b.Cells());
        Assert.Contains("cpFailure=true", b.Html);
        // Neither name is stored, so the valid row is dropped along with the bad one.
        Assert.Equal("0", Browser.Db.excute_query("select count(*) from account_tree where name in (@p0, @p1)", good, bad));
    }

    [Fact]
    public void An_imported_account_skips_an_id_that_an_account_holds()
    {
        int parent = new System.Random().Next(100000, 999999);
        string name = Browser.Unique("Till");
        // With parent 123456, the child held id 1234562, and the import below is expected to get
        // 1234563.
        Browser.Db.excute_query_update_del("insert into account_tree(id, name, parent_id, p) values (@p0, 'p', 0, 1), (@p1, 'c', @p0, 1)", parent, parent * 10 + 2);
        import(new[] { name, "", "", "0", parent.ToString(), "" });
        Assert.Equal((parent * 10 + 3).ToString(), Browser.Db.excute_query("select id from account_tree where name=@p0", name));
    }
}
