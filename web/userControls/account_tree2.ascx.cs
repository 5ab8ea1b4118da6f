/*
 * Shows the chart of accounts, with the selected company's customers hanging under their accounts,
 * as a virtual tree, a grid and a searchable combo box. The node table is cached in
 * Session["Nodes"], on first load or on a panel callback, and the tree builds each level from that
 * cache on demand. The grid lists the children of the id kept in Session["parent_id"]. Insert,
 * update and callback handlers write with SQL text built here, store the new parent id, copy it
 * into the data source parameters and rebind. User values enter that SQL through sql_text or
 * sql_number.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using DevExpress.Web;
using System.Collections.Generic;
using System.Linq;

public partial class userControls_account_tree2 : mohaseb.ControlBase
{
    string comp_id = "0";
  string user_id = "1";
  
  /// <summary>
  /// Parent account whose children the grid lists; set from Session["parent_id"] by
  /// refresh_gv_datasource and by the custom callback.
  /// </summary>
  string parent_id = "0";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Session ids are read on every request, postbacks included, because fields are not kept
        // between requests.
        reset_sessions_info();
        comp_id = Session["comp_id"].ToString();
        user_id = Session["user_id"].ToString();
        VerifyPermission((int)Master_Permissions.Account_Tree_Permission); //check for permissions
        if (!IsPostBack)
        {
            reset_sessions_info();
            VerifyPermission((int)Master_Permissions.Account_Tree_Permission); //check for permissions
            ASPxGridView1.SettingsDataSecurity.AllowInsert = this.pageAdd;
            ASPxGridView1.SettingsDataSecurity.AllowEdit = this.pageEdit;
            comp_id = Session[ "comp_id"].ToString();
            user_id = Session[ "user_id"].ToString();
            // The company combo is bound and given a selection first, since GetDataTable and
            // populate_search_data pass its Value to sql_number, which throws on null.
            ASPxComboBox1.DataBind();
            ASPxComboBox1.SelectedIndex = 0;
            Session["Nodes"] = GetDataTable();
            treeView.DataBind();
            treeView.ExpandAll();
            populate_search_data();
            this.Page.Title = "الحسابات";
        }
    }
    void Page_LoadComplete(object sender, EventArgs e)
    {
    }
    protected void Page_Init(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Builds the children of one node from the cached table; a null node name means the root,
    /// matched against ParentID "0". Each matching row becomes a node that stays a leaf unless a
    /// second scan finds a row whose ParentID equals its ID. Example: rows (1, parent 0) and (11,
    /// parent 1): the root call yields node 1, and row 11 makes it a non-leaf.
    /// </summary>
    protected void treeView_VirtualModeCreateChildren(object source, TreeViewVirtualModeCreateChildrenEventArgs e)
    {
        List<TreeViewVirtualNode> childNodes = new List<TreeViewVirtualNode>();
        DataTable NodeTable = Session["Nodes"] as DataTable;
        for (int i = 0; i < NodeTable.Rows.Count; i++)
        {
            string nodekey = (e.NodeName != null) ? e.NodeName : "0";
            if (NodeTable.Rows[i]["ParentID"].ToString() == nodekey)
            {
                // ID, Title and ParentID find the lowercase SQL aliases because DataTable column
                // lookup ignores case.
                TreeViewVirtualNode node = new TreeViewVirtualNode(NodeTable.Rows[i]["ID"].ToString(), NodeTable.Rows[i]["Title"].ToString());
                childNodes.Add(node);
                node.IsLeaf = true;

                for (int j = 0; j < NodeTable.Rows.Count; j++)
                {
                    if (NodeTable.Rows[j]["ParentID"].ToString() == node.Name)
                    {
                        node.IsLeaf = false;
                        break;
                    }
                }
            }

        }

        e.Children = childNodes;

    }
    /// <summary>
    /// Unions every account_tree row with the customers of the company in ASPxComboBox1. Customers
    /// use acc_no as id and acc_p_id as parent, so they sit under accounts. Ids are cast to text so
    /// both halves match and the tree compares them as strings. account_tree rows are not filtered
    /// by company.
    /// </summary>
    DataTable GetDataTable()
    {

        string sql_str = string.Format(@"select a.acc_id id,a.acc_name title,a.parent_id parentid,a.id_no
from
(
select a.acc_no::text as acc_id, acc_p_id::text order_id ,a.id order_id2,name acc_name,acc_p_id::text parent_id,
(select b.name from account_tree b where b.id = a.acc_p_id ) acc_parent, 1 acc_type,gsm phone, a.email,a.address address
	,a.acc_no id_no
from customers a
where a.comp_id={0}
union
select a.id::text,  a.id::text order_id
,id as acc_id, name as acc_name, parent_id::text,
(select b.name from account_tree b where b.id = a.parent_id ) acc_parent,0 acc_type,'' phone,'' email,'' address
	,a.id
  from account_tree a  order by  order_id,order_id2 desc
	) as a"
,sql_number(ASPxComboBox1.Value));
        DB.fun db_fun
            = define_db();
        DataTable dt = db_fun.Get_Data(sql_str

            );
        return dt;
    }
  
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Each branch writes the row itself, rebinds and sets e.Cancel so the grid does not insert
        // through its data source; any other acc_type leaves the event uncancelled.
        if (e.NewValues["acc_type"].ToString().Equals("0"))
        {
            //account
            DB.fun db_fun
            = define_db();

            int parent_id = Int32.Parse(e.NewValues["parent_id"].ToString());
            // The id is the smallest unused number made by appending c+n to the parent id, where c
            // is the parent's child count and n runs from 1 to the table size plus one. Example:
            // parent 12 with 3 children gives 124, 125 and so on, and 124 is taken if free.
            string stm = @"insert into account_tree(id,name,parent_id,p) values((select min(id) from (select ('" + parent_id + "'||(c+n))::bigint id from (select count(*) c from account_tree where parent_id=" + parent_id + ") k,generate_series(1,(select count(*)+1 from account_tree)) n) a where id not in (select id from account_tree))::integer,'" + sql_text(e.NewValues["acc_name"]) + "'," + parent_id + ",1)";
            db_fun.excute_query_update_del(stm);
            // Keeps the grid on the same level after the rebind and is sent to the client as
            // cpParentValue.
            Session[ "parent_id"] = e.NewValues["parent_id"];
            refresh_gv_datasource();
            ASPxGridView1.DataBind();
            ASPxGridView1.CancelEdit();
            e.Cancel = true;
        }
        else if (e.NewValues["acc_type"].ToString().Equals("1"))
        {
            //customer
            DB.fun db_fun
            = define_db();

            int parent_id = Int32.Parse(e.NewValues["parent_id"].ToString());
            string stm = @"insert into customers(name,gsm,address,email,acc_p_id,comp_id,acc_no,vat_no) 
             values('{0}','{1}','{2}','{3}','{4}','{5}',(select get_acc_no({4},{5})) ,'{6}')";
            // acc_no comes from the database function get_acc_no, called with the parent id and
            // company id.
            stm = string.Format(stm, sql_text(e.NewValues["acc_name"]), sql_text(e.NewValues["phone"]) ,sql_text(e.NewValues["address"]),sql_text(e.NewValues["email"]), parent_id, sql_number(ASPxComboBox1.Value) , sql_text(e.NewValues["vat_no"]));

            db_fun.excute_query_update_del(stm);
            Session[ "parent_id"] = e.NewValues["parent_id"];
            refresh_gv_datasource();

            ASPxGridView1.DataBind();
            ASPxGridView1.CancelEdit();
            e.Cancel = true;
        }

        ASPxGridView1.JSProperties[ "cpParentValue"] =  Session["parent_id"];
       
    }
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        ASPxGridView1.DetailRows.CollapseAllRows();
        // The key is unboxed straight to int, so it must arrive as an Int32 or the cast throws.
        int acc_id = (int)e.Keys[0];
        // The branch follows the old acc_type, so an edit never moves a row between account_tree
        // and customers.
        if (e.OldValues["acc_type"].ToString().Equals("0"))
        {
            //account
            DB.fun db_fun
            = define_db();
            int parent_id = Int32.Parse(e.NewValues["parent_id"].ToString());
            // Rows with admin equal to 1 are not renamed, and an account's parent is not changed
            // here.
            string stm = string.Format(@"update account_tree set name='{0}' where id={1} and admin<>1",
                sql_text(e.NewValues["acc_name"])  , acc_id);
            db_fun.excute_query_update_del(stm);
            Session["parent_id"] = e.NewValues["parent_id"];
            refresh_gv_datasource();

            ASPxGridView1.DataBind();
            ASPxGridView1.CancelEdit();
            e.Cancel = true;
        }
        else if (e.OldValues["acc_type"].ToString().Equals("1"))
        {
            //customer
            DB.fun db_fun
           = define_db();

            int parent_id = Int32.Parse(e.NewValues["parent_id"].ToString());
            // Placeholders run {4}, {6}, {5} to match the argument order; the row is found by
            // id_no against the grid key.
            string stm = string.Format(@"update customers set name='{0}',gsm='{1}',address='{2}',email='{3}'

            ,acc_p_id='{4}',vat_no='{6}' where id_no={5} and id>0",
            sql_text(e.NewValues["acc_name"]), sql_text(e.NewValues["phone"]), sql_text(e.NewValues["address"]), sql_text(e.NewValues["email"]), parent_id , acc_id , sql_text(e.NewValues["vat_no"]));

            db_fun.excute_query_update_del(stm);
            Session[ "parent_id"] = e.NewValues["parent_id"];
            refresh_gv_datasource();

            ASPxGridView1.DataBind();
            ASPxGridView1.CancelEdit();
            e.Cancel = true;

      

        }
        ASPxGridView1.JSProperties[ "cpParentValue"] =  Session["parent_id"];
       
    }

    /// <summary>
    /// Hides the expand button for rows whose key is not in the list DoSelect stores, so only
    /// accounts with sub-accounts or customers can expand. DataBinding runs DoSelect, so the list
    /// exists once the grid has bound.
    /// </summary>
    protected void ASPxGridView1_DetailRowGetButtonVisibility(object sender, ASPxGridViewDetailRowButtonEventArgs e)
    {
       
        if (!( (ArrayList)Session["SelectResult"] ).Contains(e.KeyValue)) e.ButtonState = GridViewDetailRowButtonState.Hidden;
    }
    protected void ASPxGridView1_DataBinding(object sender, EventArgs e)
    {
        DoSelect();
    }
    /// <summary>
    /// Collects ids of accounts with at least one child: a customer of the selected company or
    /// another account.
    /// </summary>
    void DoSelect()
    {
        string sql_str = string.Format(@"select  a.id from account_tree a,customers b 
        where a.id=b.acc_p_id and b.comp_id={0}
        union select a.id from account_tree a,account_tree b where a.id=b.parent_id", sql_number(ASPxComboBox1.Value));
        DB.fun dbfun = define_db();
        ArrayList arraydata = new ArrayList();
        DataTable dataTable = dbfun.Get_Data(sql_str);
        foreach (DataRow row in dataTable.Rows)
        {
            arraydata.Add(row["id"]);
        }
        Session["SelectResult"] = arraydata;
    }
    protected void ASPxGridView1_CellEditorInitialize(object sender, ASPxGridViewEditorEventArgs e)
    {
        if (e.Column.FieldName == "acc_name")
            e.Editor.Focus();

        ASPxTextBox textBox = e.Editor as ASPxTextBox;
        if (textBox == null) return;
        textBox.ClientSideEvents.KeyDown = "editor_KeyDown";
    }


    /// <summary>
    /// A non-empty parameter is read as an account name and its id becomes the grid's parent, or
    /// "-1" when no name matches; an empty one returns to the root "0".
    /// </summary>
    protected void ASPxGridView1_CustomCallback(object sender, DevExpress.Web.ASPxGridViewCustomCallbackEventArgs e)
    {
        if (e.Parameters.Length > 0)
        {
            {
                DB.fun db_fun = define_db();
                string stm = string.Format(
    @"select id from account_tree where name='{0}'", sql_text(e.Parameters));
               parent_id = db_fun.excute_query(stm);
                if ((parent_id == null)) parent_id = "-1";
                Session["parent_id"] = parent_id;
            }

        }
        else Session[ "parent_id"] = "0";


        refresh_gv_datasource();
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Copies the session parent, or "0" when unset, into both select parameters; it must run
    /// before DataBind to take effect.
    /// </summary>
    void refresh_gv_datasource()
    {
        if (Session[ "parent_id"] == null) parent_id = "0"; else parent_id = Session["parent_id"].ToString();
        SqlDataSource1.SelectParameters[ "acc_p_id"].DefaultValue = parent_id;
        SqlDataSource1.SelectParameters[ "parent_id"].DefaultValue = parent_id;


    }

    /// <summary>
    /// Reloads the cached nodes; RefreshVirtualTree drops children already built so they are
    /// requested again from the new table.
    /// </summary>
    protected void ASPxCallbackPanel1_Callback(object sender, CallbackEventArgsBase e)
    {
        if (e.Parameter.Length > 0)
        {
            Session["Nodes"] = GetDataTable();
            treeView.RefreshVirtualTree();
            treeView.DataBind();
            treeView.ExpandAll();
        }
    }


    protected void treeView_ExpandedChanging(object source, DevExpress.Web.TreeViewNodeCancelEventArgs e)
    {

    }

    /// <summary>
    /// Fills ASPxComboBox2 with rows whose id, name and parent name, joined, contain the typed
    /// text. coalesce keeps rows without a parent name, since joining a null in PostgreSQL yields
    /// null and would never match. Quotes are doubled, but % and _ still act as LIKE wildcards.
    /// </summary>
    protected void ASPxComboBox_OnItemsRequestedByFilterCondition_SQL(object source, ListEditItemsRequestedByFilterConditionEventArgs e)
    {

        DB.fun db_fun = define_db();
        string stm = string.Format(
@"
select a.acc_id,a.acc_name,a.acc_parent
from(
select a.acc_no as acc_id, acc_p_id::text order_id ,a.id order_id2,name acc_name,acc_p_id::text parent_id,
        (select b.name from account_tree b where b.id = a.acc_p_id ) acc_parent, 1 acc_type,gsm phone, a.email,a.address address
        from customers a
        where a.comp_id={0}
        union
        select a.id,  a.id::text order_id
        ,id as acc_id, name as acc_name, parent_id::text,
        (select b.name from account_tree b where b.id = a.parent_id ) acc_parent,0 acc_type,'' phone,'' email,'' address
      from account_tree a  order by  order_id,order_id2 desc
) as a where (a.acc_id::text||a.acc_name||coalesce(a.acc_parent,'')) like '%{1}%'", sql_number(ASPxComboBox1.Value) ,sql_text(e.Filter)
);        
        DataTable dataTable = db_fun.Get_Data(stm);
        ASPxComboBox2.DataSource = dataTable;
        ASPxComboBox2.DataBind();

    }

    protected void ASPxComboBox_OnItemRequestedByValue_SQL(object source, ListEditItemRequestedByValueEventArgs e)
    {

    }

    protected void FilterMinLengthSpinEdit_ValueChanged(object sender, EventArgs e)
    {
        // The cast drops any fraction, so 2.7 becomes 2.
        ASPxComboBox2.FilterMinLength = (int)((ASPxSpinEdit)sender).Number;
    }
    /// <summary>
    /// Same query as the filter handler without its where clause; it loads the full list once on
    /// first load.
    /// </summary>
    void populate_search_data()
    {
        DB.fun db_fun = define_db();
        string stm = string.Format(
@"
select a.acc_id,a.acc_name,a.acc_parent
from(
select a.acc_no as acc_id, acc_p_id::text order_id ,a.id order_id2,name acc_name,acc_p_id::text parent_id,
        (select b.name from account_tree b where b.id = a.acc_p_id ) acc_parent, 1 acc_type,gsm phone, a.email,a.address address
        from customers a
        where a.comp_id={0}
        union
        select a.id,  a.id::text order_id
        ,id as acc_id, name as acc_name, parent_id::text,
        (select b.name from account_tree b where b.id = a.parent_id ) acc_parent,0 acc_type,'' phone,'' email,'' address
      from account_tree a  order by  order_id,order_id2 desc
) as a", sql_number(ASPxComboBox1.Value)
);
        DataTable dataTable = db_fun.Get_Data(stm);
        ASPxComboBox2.DataSource = dataTable;
        ASPxComboBox2.DataBind();
    }
    protected void ASPxGridView1_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        // New rows default to a customer under the parent the grid currently shows.
        e.NewValues[ "acc_type"] = 1;
        if (Session["parent_id"] != null) e.NewValues[ "parent_id"] = Session["parent_id"].ToString();
        }
    string sql_text(object value)
    {
        // Doubles single quotes for use inside a quoted SQL literal; null becomes an empty string.
        return (value == null) ? "" : value.ToString().Replace("'", "''");
    }
    string sql_number(object value)
    {
        // Only text Int64.Parse accepts gets through, so the result holds digits and an optional
        // minus sign; " 42 " becomes "42". Null, non-numeric or out-of-range input throws.
        return Int64.Parse(value.ToString()).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
