// Stand-in for the DevExpress ASP.NET controls (DevExpress.Web, DevExpress.Web.Data), which are not
// served here: the members that the site calls and its markup sets, rendered as plain HTML.
// Where DevExpress makes a callback, this makes an ordinary postback (__doPostBack with "cb|" and the
// parameter), and each event is raised from what the user posted. Each control gets a small client
// object named by its ID: PerformCallback, SetVisible, GetText and its
// JSProperties; the handlers of ClientSideEvents are called with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.Data;

namespace DevExpress.Web
{
    public class ClientSideEvents
    {
        public string KeyDown { get; set; }
        public string SelectedIndexChanged { get; set; }
        public string EndCallback { get; set; }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class ASPxWebControl : WebControl, IPostBackEventHandler
    {
        public static string GlobalTheme { get; set; }

        /// <summary>Sends the browser to the url; with postbacks in place of callbacks it is a redirect.</summary>
        public static void RedirectOnCallback(string url)
        {
            HttpContext.Current.Response.Redirect(url);
        }

        public bool AutoPostBack { get; set; }
        public Dictionary<string, object> JSProperties = new Dictionary<string, object>();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ClientSideEvents ClientSideEvents { get; } = new ClientSideEvents();

        public bool ClientVisible
        {
            get { return (bool?)ViewState["visible"] ?? true; }
            set { ViewState["visible"] = value; }
        }

        /// <summary>True when this request was a postback of this control.</summary>
        protected bool posted;

        protected string postback(string argument)
        {
            return Page.ClientScript.GetPostBackEventReference(this, argument);
        }

        /// <summary>Calls a client-side handler (a JavaScript function) with this control's client object.</summary>
        protected string client_event(string handler)
        {
            return handler == null ? "" : "(" + handler + ")(" + ID + ",{});";
        }

        public void RaisePostBackEvent(string argument)
        {
            posted = true;
            OnPostBack(argument);
        }

        protected virtual void OnPostBack(string argument) { }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            postback("");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!ClientVisible) Style["display"] = "none";
            base.Render(writer);
            JavaScriptSerializer json = new JavaScriptSerializer();
            writer.Write("<script>var {0}={{el:document.getElementById('{1}'),PerformCallback:function(p){{{2}}},"
                + "SetVisible:function(v){{this.el.style.display=v?'':'none'}},GetText:function(){{var e=this.el;return e.options?e.options[e.selectedIndex].text:e.value}}}};",
                ID, ClientID, "__doPostBack('" + UniqueID + "','cb|'+p)");
            foreach (KeyValuePair<string, object> p in JSProperties)
                writer.Write("{0}.{1}={2};", ID, p.Key, json.Serialize(p.Value));
            if (posted && ClientSideEvents.EndCallback != null)
                writer.Write("window.addEventListener('load',function(){{{0}}});", client_event(ClientSideEvents.EndCallback));
            writer.Write("</script>");
        }

        internal static string enc(object value)
        {
            return HttpUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>The rows of a DataSource, or of the data source control named by DataSourceID.</summary>
        internal static IEnumerable<object> select(Control control, object data_source, string data_source_id)
        {
            if (data_source is System.Data.DataTable) return ((System.Data.DataTable)data_source).DefaultView.Cast<object>();
            if (data_source != null) return ((IEnumerable)data_source).Cast<object>();
            if (string.IsNullOrEmpty(data_source_id)) return new object[0];
            IEnumerable rows = null;
            ((IDataSource)control.NamingContainer.FindControl(data_source_id)).GetView("").Select(DataSourceSelectArguments.Empty, r => rows = r);
            return rows == null ? new object[0] : rows.Cast<object>().ToArray();
        }
    }

    public class ListEditItem
    {
        public string Text { get; set; }
        public object Value { get; set; }
    }

    public class ListEditItemCollection : List<ListEditItem> { }

    /// <summary>A list of items of which one is chosen; the chosen value and the items outlive a postback.</summary>
    public class ASPxListEdit : ASPxWebControl, IPostBackDataHandler
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ListEditItemCollection Items { get; } = new ListEditItemCollection();
        public object DataSource { get; set; }
        public string DataSourceID { get; set; }
        public string TextField { get; set; }
        public string ValueField { get; set; }
        public event EventHandler ValueChanged;

        public object Value
        {
            get { return ViewState["value"]; }
            set { ViewState["value"] = value == null ? null : Convert.ToString(value); }
        }

        public int SelectedIndex
        {
            get { return Items.FindIndex(i => Convert.ToString(i.Value) == (string)Value); }
            set { Value = (value >= 0 && value < Items.Count) ? Items[value].Value : null; }
        }

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            Items.Clear();
            foreach (object row in select(this, DataSource, DataSourceID))
                Items.Add(new ListEditItem { Text = Convert.ToString(DataBinder.Eval(row, TextField)), Value = DataBinder.Eval(row, ValueField) });
        }

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), Items.SelectMany(i => new[] { i.Text, Convert.ToString(i.Value) }).ToArray());
        }

        protected override void LoadViewState(object state)
        {
            Pair pair = (Pair)state;
            base.LoadViewState(pair.First);
            Items.Clear();
            string[] items = (string[])pair.Second;
            for (int i = 0; i < items.Length; i += 2) Items.Add(new ListEditItem { Text = items[i], Value = items[i + 1] });
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
        }

        public virtual bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted_value = postCollection[UniqueID];
            if (posted_value == null || posted_value == (string)Value) return false;
            Value = posted_value;
            return true;
        }

        public virtual void RaisePostDataChangedEvent()
        {
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        protected string on_change
        {
            get { return client_event(ClientSideEvents.SelectedIndexChanged) + (AutoPostBack ? "this.form.submit();" : ""); }
        }
    }

    public class ASPxRadioButtonList : ASPxListEdit
    {
        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (ListEditItem item in Items)
                writer.Write("<label><input type=\"radio\" name=\"{0}\" value=\"{1}\"{2} onclick=\"{3}\"/>{4}</label><br/>",
                    UniqueID, enc(item.Value), Convert.ToString(item.Value) == (string)Value ? " checked=\"checked\"" : "", on_change, enc(item.Text));
        }
    }

    /// <summary>A drop-down list; with ItemsRequestedByFilterCondition handled, a filter box above it asks for its items.</summary>
    public class ASPxComboBox : ASPxListEdit
    {
        public event EventHandler<ListEditItemsRequestedByFilterConditionEventArgs> ItemsRequestedByFilterCondition;
        /// <summary>
        /// This event is never raised in this stub, and its arguments carry nothing. DevExpress
        /// raises it so the page can supply the item for a value that was set.
        /// </summary>
        public event EventHandler<ListEditItemRequestedByValueEventArgs> ItemRequestedByValue;
        string filter;
        bool value_changed;

        public int FilterMinLength
        {
            get { return (int?)ViewState["filter_min"] ?? 0; }
            set { ViewState["filter_min"] = value; }
        }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Select; } }

        public override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            filter = postCollection[UniqueID + "$filter"];
            value_changed = base.LoadPostData(postDataKey, postCollection);
            return value_changed || !string.IsNullOrEmpty(filter);
        }

        public override void RaisePostDataChangedEvent()
        {
            if (!string.IsNullOrEmpty(filter) && filter.Length >= FilterMinLength && ItemsRequestedByFilterCondition != null)
                ItemsRequestedByFilterCondition(this, new ListEditItemsRequestedByFilterConditionEventArgs { Filter = filter });
            if (value_changed) base.RaisePostDataChangedEvent();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (ItemsRequestedByFilterCondition != null)
                writer.Write("<input name=\"{0}$filter\" value=\"{1}\" onchange=\"this.form.submit()\"/>", UniqueID, enc(filter));
            base.Render(writer);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute("onchange", on_change);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (ListEditItem item in Items)
                writer.Write("<option value=\"{0}\"{1}>{2}</option>", enc(item.Value), Convert.ToString(item.Value) == (string)Value ? " selected=\"selected\"" : "", enc(item.Text));
        }
    }

    public class ListEditItemsRequestedByFilterConditionEventArgs : EventArgs
    {
        public string Filter { get; set; }
    }

    public class ListEditItemRequestedByValueEventArgs : EventArgs { }

    public class ASPxEditBase : ASPxWebControl
    {
        internal bool focused;

        /// <summary>
        /// Here Focus only sets a flag and writes no script. The DevExpress editor receives the
        /// focus in the browser when the page loads.
        /// </summary>
        public override void Focus()
        {
            focused = true;
        }
    }

    public class ASPxTextBox : ASPxEditBase
    {
        /// <summary>
        /// Text is a plain property here: it is neither rendered nor read from the posted form. The
        /// DevExpress text box renders an input and fills Text with what the user typed.
        /// </summary>
        public string Text { get; set; }
    }

    public class ASPxSpinEdit : ASPxEditBase, IPostBackDataHandler
    {
        public event EventHandler ValueChanged;

        public decimal Number
        {
            get { return (decimal?)ViewState["number"] ?? 0; }
            set { ViewState["number"] = value; }
        }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Input; } }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "number");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Number.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (AutoPostBack) writer.AddAttribute("onchange", "this.form.submit()");
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            decimal number;
            if (!decimal.TryParse(postCollection[UniqueID], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number) || number == Number) return false;
            Number = number;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }
    }

    public class ASPxButton : ASPxWebControl
    {
        public string Text { get; set; }
        public event CommandEventHandler Command;

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Input; } }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, postback(""));
        }

        protected override void OnPostBack(string argument)
        {
            // The command name and argument are always empty here. The DevExpress button passes
            // its own CommandName and CommandArgument.
            if (Command != null) Command(this, new CommandEventArgs("", null));
        }
    }

    public class CallbackEventArgsBase : EventArgs
    {
        public CallbackEventArgsBase(string parameter) { Parameter = parameter; }
        public string Parameter { get; private set; }
    }

    /// <summary>A panel of other controls; PerformCallback raises Callback.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class ASPxCallbackPanel : ASPxWebControl
    {
        public event EventHandler<CallbackEventArgsBase> Callback;

        protected override void OnPostBack(string argument)
        {
            if (argument.StartsWith("cb|") && Callback != null) Callback(this, new CallbackEventArgsBase(argument.Substring(3)));
        }
    }

    public class TreeViewVirtualNode
    {
        public TreeViewVirtualNode(string name, string text) { Name = name; Text = text; }
        public string Name { get; private set; }
        public string Text { get; private set; }
        public bool IsLeaf { get; set; }
    }

    public class TreeViewVirtualModeCreateChildrenEventArgs : EventArgs
    {
        public string NodeName { get; internal set; }
        public List<TreeViewVirtualNode> Children { get; set; }
    }

    public class TreeViewNodeCancelEventArgs : CancelEventArgs { }

    /// <summary>A tree in virtual mode: the nodes it shows are asked for on each render, the root's first (NodeName null).</summary>
    public class ASPxTreeView : ASPxWebControl
    {
        public event EventHandler<TreeViewVirtualModeCreateChildrenEventArgs> VirtualModeCreateChildren;
        public event EventHandler<TreeViewNodeCancelEventArgs> ExpandedChanging;

        bool expand_all
        {
            get { return (bool?)ViewState["expand_all"] ?? false; }
            set { ViewState["expand_all"] = value; }
        }

        public void ExpandAll() { expand_all = true; }

        /// <summary>The nodes are asked for anew at each render, so there is nothing to drop.</summary>
        public void RefreshVirtualTree() { }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            render_children(writer, null);
        }

        void render_children(HtmlTextWriter writer, string node_name)
        {
            TreeViewVirtualModeCreateChildrenEventArgs e = new TreeViewVirtualModeCreateChildrenEventArgs { NodeName = node_name, Children = new List<TreeViewVirtualNode>() };
            if (VirtualModeCreateChildren != null) VirtualModeCreateChildren(this, e);
            writer.Write("<ul>");
            foreach (TreeViewVirtualNode node in e.Children)
            {
                writer.Write("<li>" + enc(node.Text));
                if (!node.IsLeaf && expand_all) render_children(writer, node.Name);
                writer.Write("</li>");
            }
            writer.Write("</ul>");
        }
    }

    public class UploadedFile
    {
        readonly HttpPostedFile file;
        internal UploadedFile(HttpPostedFile file) { this.file = file; }
        public string FileName { get { return System.IO.Path.GetFileName(file.FileName); } }
        public long ContentLength { get { return file.ContentLength; } }
        public void SaveAs(string fileName) { file.SaveAs(fileName); }
    }

    public class FileUploadCompleteEventArgs : EventArgs
    {
        public UploadedFile UploadedFile { get; internal set; }
        public string CallbackData { get; set; }
    }

    /// <summary>A file box and an upload button; a posted file raises FileUploadComplete, whose CallbackData is then shown.</summary>
    public class ASPxUploadControl : ASPxWebControl, IPostBackDataHandler
    {
        public event EventHandler<FileUploadCompleteEventArgs> FileUploadComplete;
        string callback_data;

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.Form.Enctype = "multipart/form-data";
            Page.RegisterRequiresPostBack(this);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<input type=\"file\" name=\"{0}\"/><input type=\"submit\" value=\"Upload\"/><span>{1}</span>", UniqueID, enc(callback_data));
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            HttpPostedFile file = Page.Request.Files[UniqueID];
            return file != null && file.ContentLength > 0;
        }

        public void RaisePostDataChangedEvent()
        {
            FileUploadCompleteEventArgs e = new FileUploadCompleteEventArgs { UploadedFile = new UploadedFile(Page.Request.Files[UniqueID]) };
            if (FileUploadComplete != null) FileUploadComplete(this, e);
            callback_data = e.CallbackData;
        }
    }
}

// Namespaces that pages only import.
namespace DevExpress.XtraEditors { class imported { } }
namespace DevExpress.XtraSplashScreen { class imported { } }
namespace DevExpress.XtraWaitForm { class imported { } }
namespace DevExpress.XtraCharts { class imported { } }
