// Stand-in for the DevExpress grid (ASPxGridView, its columns, settings, events and exporter), which
// is not served here: a plain HTML table. Its rows come from DataSourceID on each
// request. Commands post back "cb|parameter" (custom callback), "new", "edit|row", "save",
// "cancel", "focus|row", "tb|item" (toolbar) and "detail|row"; where DevExpress opens a detail row,
// this makes the custom callback with the row's first column text. An edited cell posts its value
// as the grid's UniqueID, "$" and the column's FieldName; the key and read-only columns are not edited.
// The exporter is a renderer, so it plainly writes the grid's rows as text.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using DevExpress.Web.Data;

namespace DevExpress.Web.Data
{
    public class ASPxDataInsertingEventArgs : CancelEventArgs
    {
        public OrderedDictionary NewValues { get; } = new OrderedDictionary();
    }

    public class ASPxDataUpdatingEventArgs : CancelEventArgs
    {
        public OrderedDictionary Keys { get; } = new OrderedDictionary();
        public OrderedDictionary OldValues { get; } = new OrderedDictionary();
        public OrderedDictionary NewValues { get; } = new OrderedDictionary();
    }

    public class ASPxDataInitNewRowEventArgs : EventArgs
    {
        public OrderedDictionary NewValues { get; } = new OrderedDictionary();
    }

    public class ASPxGridViewToolbarItemClickEventArgs : EventArgs
    {
        public GridViewToolbarItem Item { get; internal set; }
    }
}

namespace DevExpress.Web
{
    public class GridViewColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; }
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public string FieldName { get; set; }
        public bool ReadOnly { get; set; }
    }

    public class GridViewDataTextColumn : GridViewDataColumn { }

    [ParseChildren(true)]
    public class GridViewBandColumn : GridViewColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();
    }

    public class GridViewColumnCollection : List<GridViewColumn>
    {
        /// <summary>The column of that Name or FieldName, in bands too.</summary>
        public GridViewColumn this[string name]
        {
            get { return all().FirstOrDefault(c => c.Name == name || (c is GridViewDataColumn && ((GridViewDataColumn)c).FieldName == name)); }
        }

        IEnumerable<GridViewColumn> all()
        {
            return this.SelectMany(c => new[] { c }.Concat(c is GridViewBandColumn ? ((GridViewBandColumn)c).Columns.all() : new GridViewColumn[0]));
        }

        internal List<GridViewDataColumn> data_columns()
        {
            return all().OfType<GridViewDataColumn>().ToList();
        }
    }

    public enum SummaryItemType { Sum }

    public class ASPxSummaryItem
    {
        public string FieldName { get; set; }
        public SummaryItemType SummaryType { get; set; }
    }

    public class GridViewToolbarItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }

    [ParseChildren(true)]
    public class GridViewToolbar
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<GridViewToolbarItem> Items { get; } = new List<GridViewToolbarItem>();
    }

    /// <summary>Whether the new and edit commands show; kept across postbacks.</summary>
    public class GridViewSettingsDataSecurity
    {
        internal StateBag state;
        public bool AllowInsert { get { return (bool?)state["allow_insert"] ?? true; } set { state["allow_insert"] = value; } }
        public bool AllowEdit { get { return (bool?)state["allow_edit"] ?? true; } set { state["allow_edit"] = value; } }
    }

    public class GridViewSettingsBehavior
    {
        public bool AllowFocusedRow { get; set; }
    }

    public class GridViewSettingsDetail
    {
        public bool ShowDetailRow { get; set; }
    }

    public class GridViewDetailRows
    {
        /// <summary>No detail row is ever open here (see the top of this file).</summary>
        public void CollapseAllRows() { }
    }

    public enum GridViewDetailRowButtonState { Default, Hidden }

    public class ASPxGridViewDetailRowButtonEventArgs : EventArgs
    {
        public object KeyValue { get; internal set; }
        public GridViewDetailRowButtonState ButtonState { get; set; }
    }

    public class ASPxGridViewCustomCallbackEventArgs : EventArgs
    {
        public ASPxGridViewCustomCallbackEventArgs(string parameters) { Parameters = parameters; }
        public string Parameters { get; private set; }
    }

    public class ASPxGridViewEditorEventArgs : EventArgs
    {
        public GridViewDataColumn Column { get; internal set; }
        public ASPxEditBase Editor { get; internal set; }
    }

    public class ASPxGridViewColumnDisplayTextEventArgs : EventArgs
    {
        public GridViewDataColumn Column { get; internal set; }
        public object Value { get; internal set; }
        public string DisplayText { get; set; }
    }

    public class ASPxGridViewSummaryDisplayTextEventArgs : EventArgs
    {
        public bool IsTotalSummary { get; internal set; }
        public object Value { get; internal set; }
        public string Text { get; set; }
    }

    public class ASPxGridView : ASPxWebControl
    {
        public string DataSourceID { get; set; }
        public string KeyFieldName { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<ASPxSummaryItem> TotalSummary { get; } = new List<ASPxSummaryItem>();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<GridViewToolbar> Toolbars { get; } = new List<GridViewToolbar>();

        public GridViewSettingsDataSecurity SettingsDataSecurity { get { return new GridViewSettingsDataSecurity { state = ViewState }; } }
        public GridViewSettingsBehavior SettingsBehavior { get; } = new GridViewSettingsBehavior();
        public GridViewSettingsDetail SettingsDetail { get; } = new GridViewSettingsDetail();
        public GridViewDetailRows DetailRows { get; } = new GridViewDetailRows();

        public event EventHandler<ASPxDataInsertingEventArgs> RowInserting;
        public event EventHandler<ASPxDataUpdatingEventArgs> RowUpdating;
        public event EventHandler<ASPxDataInitNewRowEventArgs> InitNewRow;
        public event EventHandler<ASPxGridViewEditorEventArgs> CellEditorInitialize;
        public event EventHandler<ASPxGridViewDetailRowButtonEventArgs> DetailRowGetButtonVisibility;
        public event EventHandler<ASPxGridViewCustomCallbackEventArgs> CustomCallback;
        public event EventHandler<ASPxGridViewToolbarItemClickEventArgs> ToolbarItemClick;
        public event EventHandler<ASPxGridViewColumnDisplayTextEventArgs> CustomColumnDisplayText;
        public event EventHandler<ASPxGridViewSummaryDisplayTextEventArgs> SummaryDisplayText;

        public int FocusedRowIndex
        {
            get { return (int?)ViewState["focused"] ?? 0; }
            set { ViewState["focused"] = value; }
        }

        /// <summary>The row being edited: -1 none, -2 a new row.</summary>
        int editing
        {
            get { return (int?)ViewState["editing"] ?? -1; }
            set { ViewState["editing"] = value; }
        }

        List<object> rows;
        bool bound;

        List<object> Rows
        {
            get { return rows ?? (rows = select(this, null, DataSourceID).ToList()); }
        }

        static object eval(object row, string field)
        {
            return DataBinder.Eval(row, field);
        }

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            rows = null;
            bound = true;
        }

        public void CancelEdit()
        {
            editing = -1;
        }

        public object GetRowValues(int visibleIndex, string fieldName)
        {
            return visibleIndex < 0 || visibleIndex >= Rows.Count ? null : eval(Rows[visibleIndex], fieldName);
        }

        protected override void OnPostBack(string argument)
        {
            string command = argument.Split('|')[0];
            string value = argument.Substring(command.Length).TrimStart('|');
            if (command == "cb" || command == "detail")
            {
                if (command == "detail") value = Convert.ToString(eval(Rows[int.Parse(value)], Columns.data_columns()[0].FieldName));
                if (CustomCallback != null) CustomCallback(this, new ASPxGridViewCustomCallbackEventArgs(value));
            }
            else if (command == "new") editing = -2;
            else if (command == "edit") editing = int.Parse(value);
            else if (command == "cancel") CancelEdit();
            else if (command == "focus") FocusedRowIndex = int.Parse(value);
            else if (command == "save") save();
            else if (command == "tb" && ToolbarItemClick != null)
                ToolbarItemClick(this, new ASPxGridViewToolbarItemClickEventArgs { Item = Toolbars.SelectMany(t => t.Items).First(i => i.Name == value) });
        }

        void save()
        {
            List<GridViewDataColumn> columns = Columns.data_columns().Where(c => !read_only(c)).ToList();
            CancelEventArgs e;
            OrderedDictionary new_values;
            if (editing == -2)
            {
                ASPxDataInsertingEventArgs insert = new ASPxDataInsertingEventArgs();
                e = insert;
                new_values = insert.NewValues;
            }
            else
            {
                ASPxDataUpdatingEventArgs update = new ASPxDataUpdatingEventArgs();
                object row = Rows[editing];
                update.Keys[KeyFieldName] = eval(row, KeyFieldName);
                foreach (GridViewDataColumn c in columns) update.OldValues[c.FieldName] = eval(row, c.FieldName);
                e = update;
                new_values = update.NewValues;
            }
            foreach (GridViewDataColumn c in columns) new_values[c.FieldName] = Page.Request.Form[UniqueID + "$" + c.FieldName];
            if (e is ASPxDataInsertingEventArgs) { if (RowInserting != null) RowInserting(this, (ASPxDataInsertingEventArgs)e); }
            else if (RowUpdating != null) RowUpdating(this, (ASPxDataUpdatingEventArgs)e);
            if (!e.Cancel) CancelEdit();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!bound) DataBind();
        }

        string post(string argument)
        {
            return "event.stopPropagation();" + postback(argument);
        }

        string button(string text, string argument)
        {
            return string.Format("<input type=\"button\" value=\"{0}\" onclick=\"{1}\"/>", enc(text), post(argument));
        }

        string display_text(GridViewDataColumn column, int index)
        {
            object value = eval(Rows[index], column.FieldName);
            ASPxGridViewColumnDisplayTextEventArgs e = new ASPxGridViewColumnDisplayTextEventArgs { Column = column, Value = value, DisplayText = Convert.ToString(value) };
            if (CustomColumnDisplayText != null) CustomColumnDisplayText(this, e);
            return e.DisplayText;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            List<GridViewDataColumn> columns = Columns.data_columns();
            foreach (GridViewToolbarItem item in Toolbars.SelectMany(t => t.Items))
                writer.Write(button(item.Text ?? item.Name, "tb|" + item.Name));
            writer.Write("<table border=\"1\">");
            if (Columns.Any(c => c is GridViewBandColumn))
            {
                writer.Write("<tr><th></th>");
                foreach (GridViewColumn c in Columns)
                    writer.Write("<th colspan=\"{0}\">{1}</th>", c is GridViewBandColumn ? ((GridViewBandColumn)c).Columns.data_columns().Count : 1, enc(c.Caption));
                writer.Write("</tr>");
            }
            writer.Write("<tr><th>{0}</th>", SettingsDataSecurity.AllowInsert ? button("New", "new") : "");
            foreach (GridViewDataColumn c in columns) writer.Write("<th>{0}</th>", enc(c.Caption ?? c.FieldName));
            writer.Write("</tr>");
            if (editing == -2) render_edit_row(writer, columns, null);
            for (int i = 0; i < Rows.Count; i++)
            {
                if (i == editing) { render_edit_row(writer, columns, Rows[i]); continue; }
                bool focused = SettingsBehavior.AllowFocusedRow && i == FocusedRowIndex;
                writer.Write("<tr{0}{1}><td>", focused ? " class=\"focused\" style=\"background:#ddf\"" : "", SettingsBehavior.AllowFocusedRow ? " onclick=\"" + postback("focus|" + i) + "\"" : "");
                if (SettingsDetail.ShowDetailRow)
                {
                    ASPxGridViewDetailRowButtonEventArgs d = new ASPxGridViewDetailRowButtonEventArgs { KeyValue = eval(Rows[i], KeyFieldName) };
                    if (DetailRowGetButtonVisibility != null) DetailRowGetButtonVisibility(this, d);
                    if (d.ButtonState != GridViewDetailRowButtonState.Hidden) writer.Write(button("+", "detail|" + i));
                }
                if (SettingsDataSecurity.AllowEdit) writer.Write(button("Edit", "edit|" + i));
                writer.Write("</td>");
                foreach (GridViewDataColumn c in columns) writer.Write("<td>{0}</td>", enc(display_text(c, i)));
                writer.Write("</tr>");
            }
            if (TotalSummary.Count > 0)
            {
                writer.Write("<tr><td></td>");
                foreach (GridViewDataColumn c in columns)
                    writer.Write("<td>{0}</td>", string.Join(" ", TotalSummary.Where(s => s.FieldName == c.FieldName).Select(summary_text)));
                writer.Write("</tr>");
            }
            writer.Write("</table>");
        }

        string summary_text(ASPxSummaryItem item)
        {
            object value = Rows.Select(r => eval(r, item.FieldName)).Where(v => v != null && !(v is DBNull)).Sum(v => Convert.ToDouble(v));
            ASPxGridViewSummaryDisplayTextEventArgs e = new ASPxGridViewSummaryDisplayTextEventArgs { IsTotalSummary = true, Value = value, Text = Convert.ToString(value) };
            if (SummaryDisplayText != null) SummaryDisplayText(this, e);
            return enc(e.Text);
        }

        bool read_only(GridViewDataColumn column)
        {
            return column.ReadOnly || column.FieldName == KeyFieldName;
        }

        void render_edit_row(HtmlTextWriter writer, List<GridViewDataColumn> columns, object row)
        {
            ASPxDataInitNewRowEventArgs init = new ASPxDataInitNewRowEventArgs();
            if (row == null && InitNewRow != null) InitNewRow(this, init);
            writer.Write("<tr><td>{0}{1}</td>", button("Save", "save"), button("Cancel", "cancel"));
            foreach (GridViewDataColumn c in columns)
            {
                object value = row == null ? init.NewValues[c.FieldName] : eval(row, c.FieldName);
                if (read_only(c)) { writer.Write("<td>{0}</td>", enc(value)); continue; }
                ASPxTextBox editor = new ASPxTextBox { Text = Convert.ToString(value) };
                if (CellEditorInitialize != null) CellEditorInitialize(this, new ASPxGridViewEditorEventArgs { Column = c, Editor = editor });
                writer.Write("<td><input name=\"{0}${1}\" value=\"{2}\"{3}{4}/></td>", UniqueID, enc(c.FieldName), enc(editor.Text), editor.focused ? " autofocus=\"autofocus\"" : "",
                    editor.ClientSideEvents.KeyDown == null ? "" : " onkeydown=\"(" + editor.ClientSideEvents.KeyDown + ")(this,{htmlEvent:event})\"");
            }
            writer.Write("</tr>");
        }

        /// <summary>The captions and the rows' display texts, a line each, tab between cells.</summary>
        internal string text()
        {
            List<GridViewDataColumn> columns = Columns.data_columns();
            return string.Join("\n", new[] { string.Join("\t", columns.Select(c => c.Caption ?? c.FieldName)) }
                .Concat(Enumerable.Range(0, Rows.Count).Select(i => string.Join("\t", columns.Select(c => display_text(c, i)))))) + "\n";
        }
    }

    public class ASPxGridViewExporter : Control
    {
        public string GridViewID { get; set; }

        /// <summary>
        /// The three export methods write the same tab-separated text as text/plain and differ only
        /// in the file name's extension, unlike DevExpress, which writes a real PDF, XLS or XLSX
        /// document.
        /// </summary>
        public void WritePdfToResponse(string fileName) { write(fileName, "pdf"); }
        public void WriteXlsToResponse(string fileName) { write(fileName, "xls"); }
        public void WriteXlsxToResponse(string fileName) { write(fileName, "xlsx"); }

        void write(string file_name, string extension)
        {
            string text = ((ASPxGridView)NamingContainer.FindControl(GridViewID)).text();
            Page.Response.Clear();
            Page.Response.ContentType = "text/plain";
            Page.Response.AddHeader("Content-Disposition", "attachment; filename=" + file_name + "." + extension);
            Page.Response.Write(text);
            Page.Response.End();
        }
    }
}
