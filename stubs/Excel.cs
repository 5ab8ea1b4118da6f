// Stand-in for Microsoft.Office.Interop.Excel, which is COM and not on this host: the members that
// the Excel import calls, reading the first sheet of a workbook through ExcelDataReader.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform { xlWindows = 2 }

    public class Application
    {
        public Workbooks Workbooks = new Workbooks();
        public void Quit() { }
    }

    public class ApplicationClass : Application { }

    public class Workbooks
    {
        /// <summary>Reads the workbook; the options after the file name are those of Excel and change nothing here.</summary>
        public Workbook Open(string Filename, params object[] options)
        {
            List<object[]> rows = new List<object[]>();
            using (FileStream stream = File.OpenRead(Filename))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
                while (reader.Read())
                    rows.Add(Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue).ToArray());
            return new Workbook { Sheets = new Sheets(new Worksheet { rows = rows }) };
        }
    }

    public class Workbook
    {
        public Sheets Sheets;
        public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }
    }

    /// <summary>The sheets, counted from 1.</summary>
    public class Sheets
    {
        readonly Worksheet[] sheets;
        public Sheets(params Worksheet[] sheets) { this.sheets = sheets; }
        public object this[int index] { get { return sheets[index - 1]; } }
    }

    public class Worksheet
    {
        internal List<object[]> rows;
        public Range UsedRange { get { return new Range { sheet = this }; } }
        public Range Cells { get { return new Range { sheet = this }; } }
    }

    /// <summary>A range of the sheet: its row and column counts, and its cells counted from 1.</summary>
    public class Range
    {
        internal Worksheet sheet;
        public int Count;
        public object Value2;
        public Range Rows { get { return new Range { Count = sheet.rows.Count }; } }
        public Range Columns { get { return new Range { Count = sheet.rows.Select(r => r.Length).DefaultIfEmpty(0).Max() }; } }

        public object this[int row, int column]
        {
            get
            {
                object[] cells = row <= sheet.rows.Count ? sheet.rows[row - 1] : new object[0];
                return new Range { Value2 = column <= cells.Length ? cells[column - 1] : null };
            }
        }
    }
}
