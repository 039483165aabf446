/*
 * Backs an ASP.NET page that creates, shows and updates one inventory item row through stored
 * procedures. On the first request the page binds two lookup drop-downs. When the query string
 * carries an encrypted id, it decrypts the id into the ItemID hidden field and fills several
 * hundred controls from SP_Getall_SLC_MTL_SYSTEM_ITEMS_B. The LOV button handlers run a two-column
 * query, park the DataSet and a map of target client ids in session, and write script that opens
 * /Lov/lov.aspx with those session key names in its URL. Save calls DML, which packs the form into
 * a 401-slot parameter array for SP_DML_SLC_MTL_SYSTEM_ITEMS_B and stores the returned id back in
 * ItemID, so whether ItemID is empty decides between insert and update.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Net.Mail;


namespace HRMS.Purcahsing
{
    public partial class Item : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by every handler and helper. Each method assigns a fresh Database before using
        /// it, so no connection object carries from one method to the next. As an instance field of
        /// the page, it lives for one request only, because ASP.NET builds a new page object for
        /// each request.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Parameter array reused by DML (401 slots), GetAll and the two bind helpers (one slot
        /// each). Each method replaces it with a new array of its own size, so after a call it
        /// holds only that method's parameters.
        /// </summary>
        SqlParameter[] spParam;
        /// <summary>
        /// Holds the most recent query result. Page_Load runs BindHazardClass, BindRules and then
        /// GetAll, and each one overwrites this field, so a method must read what it needs from it
        /// before the next method runs.
        /// </summary>
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session values are needed later. DML reads u_id for the created-by and
            // updated-by parameters and s_id for the login parameter, and it calls ToString on
            // them with no null test. A missing value sends the user to the login page;
            // Response.Redirect with one argument ends the response, so the rest of Page_Load does
            // not run.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Binding and loading happen only on the first request. On postbacks the drop-down
            // items, selections and text come back from view state and posted form data, and
            // running GetAll again here would overwrite what the user typed before the save
            // handler reads it.
            if (!IsPostBack)
            {
                // The two bind calls run in this order. BindHazardClass fills ddl_hzrd and
                // BindRules fills ddl_Picingrule. A list must be bound before GetAll sets
                // SelectedValue on it.
                BindHazardClass();
                BindRules();
                // Without an id the page opens as an empty form for a new item. ItemID stays
                // empty, so the first save takes the insert branch.
                if (Request.QueryString["id"] != null)
                {
                    // The id travels encrypted in the query string. Once decrypted it lives in the
                    // ItemID hidden field, which survives postbacks. GetAll uses it as the key of
                    // the row to load, and btn_save_Click reads it to choose update over insert.
                    ItemID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    // Runs only after both lists are bound, so the SelectedValue assignments in
                    // GetAll find the bound items.
                    GetAll();
                }
            }
        }
        protected void btn_lov_Org_Click(object sender, EventArgs e)
        {
            // A new Database for this click; the obj_db field keeps no state from Page_Load or an
            // earlier handler on a postback.
            obj_db = new Database();

            // desc is a reserved word in T-SQL, so the alias is bracketed. The column names id and
            // desc match the names the bind helpers use for their lists.
            string lstrQuery = "select BUSINESS_GROUP_ID id,BUSINESS_GROUP_NAME as [desc] from HR_BUSINESS_GROUP";
            // The new DataSet is replaced at once by the one Local_GetDataSet returns. The code
            // then reads Tables[0], so the query must produce at least one result table.
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            // Only a non-empty result gets a return map. With zero rows the empty DataSet is still
            // stored under lov_ds, while lov_rtn_info keeps whatever an earlier click in this
            // session stored there, or stays unset.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Keys are client ids, the HTML ids the controls render with, so script in the
                // browser can address them. The values 1 and 2 pair with the query's two columns,
                // id first and name second. Dictionary.Add throws on a duplicate key, so the two
                // target controls must have different ids.
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                l_rtn_int.Add(OrgID.ClientID, 1);
                l_rtn_int.Add(txt_Orgname.ClientID, 2);
                // A DataSet cannot travel in a URL, so session carries it and the script below
                // passes only the key names.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = l_rtn_int;
            }
            else
            {
                // The empty result replaces any DataSet stored under this key by an earlier
                // lookup.
                Session["lov_ds"] = ds;
            }


            string url;
            string script;

            // Root-relative path, so the popup resolves the same way whatever folder this page
            // sits in.
            url = "/Lov/lov.aspx";

            // The script names the session keys through ds= and rinfo= and reuses the window name
            // popup_window. A browser loads a window.open call with an existing window name into
            // that window, so a second LOV click refreshes the open popup rather than opening
            // another one.
            script = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            // Response.Write puts the script block into the response ahead of the page markup. The
            // browser runs window.open while it parses the postback response, and the page then
            // renders normally below it.
            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_SalesAccount_Click(object sender, EventArgs e)
        {

        }
        protected void btn_Classcode_Click(object sender, EventArgs e)
        {

        }
        protected void btn_atprule_Click(object sender, EventArgs e)
        {

        }
        protected void btn_Costofgood_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select CODE_COMBINATION_ID,DESCRIPTION from GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            // With rows present the map targets the cost-of-goods pair. Without rows only lovs_ds
            // changes and the previous lovs_rtn_info stays.
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                l_rtn_int.Add(hid_Costofgood.ClientID, 1);
                l_rtn_int.Add(txt_Costofgood.ClientID, 2);
                // lovs_ds and lovs_rtn_info are shared by the account, unit, lookup-code and
                // subinventory handlers, so each click here replaces what the previous click of
                // any of them stored.
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            // Same popup and window name as the organization lookup; only the session key names in
            // the query string differ.
            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_Assetcategory_Click(object sender, EventArgs e)
        {

        }
        protected void btn_ExpenseAccount_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select CODE_COMBINATION_ID,DESCRIPTION from GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            // Zero rows leave the earlier map in place, which may still point at another LOV's
            // fields.
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                // hid_Expenseaccount is the value that reaches the database; GetAll restores it
                // from expense_account and the text box from exp_acc_desc.
                l_rtn_int.Add(hid_Expenseaccount.ClientID, 1);
                l_rtn_int.Add(txt_ExpenseAccount.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void Encumberance_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select CODE_COMBINATION_ID,DESCRIPTION from GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                // The hidden field receives the CODE_COMBINATION_ID column and the text box the
                // DESCRIPTION column.
                l_rtn_int.Add(hid_Encumberance.ClientID, 1);
                l_rtn_int.Add(txt_Encumberance.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            // Window features are fixed: 500 by 400 pixels at 100,100 and resizable.
            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_hazardclass_Click(object sender, EventArgs e)
        {

        }
        protected void btn_Unnumber_Click(object sender, EventArgs e)
        {

        }
        protected void btn_DefaultBuyer_Click(object sender, EventArgs e)
        {

        }
        protected void btn_Unitofissue_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select uom_ID,UNIT_OF_MEASURE_TL from SLC_MTL_UNITS_OF_MEASURE_TL";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            // The same unit table feeds five lookups on this page; only the target pair differs
            // between them.
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                // Position 1 writes the uom_ID into the hidden field and position 2 writes the
                // unit text into txt_Unitofissue.
                l_rtn_int.Add(hid_Unitissue.ClientID, 1);
                l_rtn_int.Add(txt_Unitofissue.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_dimentionsuom_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select uom_ID,UNIT_OF_MEASURE_TL from SLC_MTL_UNITS_OF_MEASURE_TL";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                // GetAll restores this pair from dimension_uom_code and dimension_uom_desc.
                l_rtn_int.Add(hid_dimentionsuom.ClientID, 1);
                l_rtn_int.Add(txt_dimentionsuom.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_VolunitofMeasure_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select uom_ID,UNIT_OF_MEASURE_TL from SLC_MTL_UNITS_OF_MEASURE_TL";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                // Only the hidden field's value reaches the save; the text box is for display.
                l_rtn_int.Add(hid_Volumeunitofmeasure.ClientID, 1);
                l_rtn_int.Add(txt_VolunitofMeasure.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_WeightUOM_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select uom_ID,UNIT_OF_MEASURE_TL from SLC_MTL_UNITS_OF_MEASURE_TL";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                // The same uom_ID and UNIT_OF_MEASURE_TL columns map to this handler's own pair of
                // fields.
                l_rtn_int.Add(hid_weightUOM.ClientID, 1);
                l_rtn_int.Add(txt_WeightUOM.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_Sourcesubinventory_Click(object sender, EventArgs e)
        {

        }
        protected void btn_Sourceorg_Click(object sender, EventArgs e)
        {

        }
        protected void btn_planner_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            // The lookup type is a literal in the SQL text, so each lookup-code handler differs
            // from the others only in this string and its target fields.
            string lstrQuery = "select LOOKUP_CODE,MEANING from FND_LOOKUP_VALUES where LOOKUP_TYPE='PLANNER'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                l_rtn_int.Add(hid_Planner.ClientID, 1);
                l_rtn_int.Add(txt_Planner.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_Exceptionset_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select LOOKUP_CODE,MEANING from FND_LOOKUP_VALUES where LOOKUP_TYPE='EXCEPTION_SET'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                // The code string, not the meaning, is what DML saves.
                l_rtn_int.Add(hid_Exceptionset.ClientID, 1);
                l_rtn_int.Add(txt_Exceptionset.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_Subinventoryshipp_Click(object sender, EventArgs e)
        {

        }
        protected void btn_paymentterms_Click(object sender, EventArgs e)
        {

        }
        protected void btn_Invoicingrule_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select LOOKUP_CODE,MEANING from FND_LOOKUP_VALUES where LOOKUP_TYPE='INVOICING_RULE'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                // Hidden code first, display meaning second, as in the other lookup-code handlers.
                l_rtn_int.Add(hid_Invoicingrule.ClientID, 1);
                l_rtn_int.Add(txt_InvoicingRule.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_accountingrule_Click(object sender, EventArgs e)
        {

        }
        protected void btn_Supplysub_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select LOOKUP_CODE,MEANING from FND_LOOKUP_VALUES where LOOKUP_TYPE='SUB_INV'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                // Only the target pair separates this handler from the yield-subinventory one.
                l_rtn_int.Add(hid_supp_sub.ClientID, 1);
                l_rtn_int.Add(txt_supplysub.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_Yeildsub_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select LOOKUP_CODE,MEANING from FND_LOOKUP_VALUES where LOOKUP_TYPE='SUB_INV'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                // Both subinventory handlers store under lovs_ keys, so opening one replaces the
                // other's stored map.
                l_rtn_int.Add(hid_yeild_sub.ClientID, 1);
                l_rtn_int.Add(txt_Yeildsub.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_lov_primary_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select uom_ID,UNIT_OF_MEASURE_TL from SLC_MTL_UNITS_OF_MEASURE_TL";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                // uom_ID into hid_UOMID, unit text into txt_primary.
                l_rtn_int.Add(hid_UOMID.ClientID, 1);
                l_rtn_int.Add(txt_primary.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");


        }
        protected void btn_Templete_Click(object sender, EventArgs e)
        {


        }
        protected void btn_Duraperiod_Click(object sender, EventArgs e)
        {

        }
        protected void btn_lov_Secend_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string lstrQuery = "select uom_ID,UNIT_OF_MEASURE_TL from SLC_MTL_UNITS_OF_MEASURE_TL";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(lstrQuery);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> l_rtn_int = new Dictionary<string, int>();
                // HID_UOMSEC keeps the id across postbacks; the save sends it unchanged.
                l_rtn_int.Add(HID_UOMSEC.ClientID, 1);
                l_rtn_int.Add(txt_Secendory.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = l_rtn_int;
            }
            else
            {
                Session["lov_ds"] = ds;
            }


            string url;
            string script;

            url = "/Lov/lov.aspx";

            // The query string names lov_ds and lov_rtn_info to match the keys stored above.
            script = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            Response.Write("<script language=javascript>" + script + "</script>");
        }
        /// <summary>
        /// Redirect, resolved against this page's folder, back to the item list; nothing is saved
        /// and form edits are dropped.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Item_Index.aspx");
        }
        /// <summary>
        /// Saves the form. An empty ItemID means a new item and runs DML with I; otherwise DML runs
        /// with U. In both branches txt_Desc must be non-empty before DML runs. After an insert DML
        /// has written the returned id into ItemID, so the next save click on the same page takes
        /// the update branch.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // ItemID is empty for a new form and holds the decrypted id, or the id returned by an
            // earlier insert, otherwise.
            if (ItemID.Value == "")
            {
                // The description is the only field checked here; every other field goes to the
                // procedure as it is.
                if (txt_Desc.Text != "")
                {
                    // DML writes ItemID before the message is set, so the insert's returned id is
                    // already in the hidden field when the page renders.
                    DML("I");
                    // The error panel is hidden and the message panel shows the shared save text
                    // from Global.
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    // No DML call with an empty description; the message is set and the method
                    // returns before anything is saved.
                    divmessage.Visible = true;
                    lbl_msg.Text = "Buyer is required...!";
                    return;
                }
            }
            else if (ItemID.Value != "")
            {
                if (txt_Desc.Text != "")
                {
                    // The update path uses the same DML method. The procedure receives ItemID as
                    // @inventory_item_id and U as @DML_TYPE.
                    DML("U");
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    // Update success shows Global's update text in the same label the insert path
                    // uses.
                    lbl_msg.Text = Global.update_msg;
                }
                else
                {
                    // With an empty description on the update branch, diverrmessage is shown with
                    // the message and DML is skipped.
                    diverrmessage.Visible = true;
                    lbl_msg.Text = "Buyer is required...!";
                }
            }
        }
        private void DML(string dml_type)
        {
            obj_db = new Database();
            // Every index from 0 to 400 is assigned below. Indices 88 and 89 are filled near the
            // end, so adding or removing a parameter needs the array size and the 399 output index
            // kept in step.
            spParam = new SqlParameter[401];
            // @inventory_item_id is empty on insert and the current id on update.
            // DBNull.ToString() returns an empty string, so an empty field reaches dbParameter as
            // an empty string either way. How an empty value becomes an Int32 parameter is decided
            // inside dbParameter.
            spParam[0] = obj_db.dbParameter("@inventory_item_id", ItemID.Value == "" ? System.Convert.DBNull.ToString() : ItemID.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@organization_id", OrgID.Value == "" ? System.Convert.DBNull.ToString() : OrgID.Value, "Int32", "In");
            // The same user id fills both created-by and last-updated-by on every save, insert or
            // update; which of them the procedure writes on an update is up to the procedure.
            spParam[2] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[3] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            // s_id, the second session value Page_Load checks, goes out as the Int32 login value.
            spParam[4] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            // Columns the form does not edit get empty strings here and through the segment and
            // attribute runs below.
            spParam[5] = obj_db.dbParameter("@summary_flag", "", "String", "In");
            spParam[6] = obj_db.dbParameter("@enabled_flag", "", "String", "In");
            spParam[7] = obj_db.dbParameter("@start_date_active", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[8] = obj_db.dbParameter("@end_date_active", Convert.DBNull.ToString(), "DateTime", "In");
            // The description checked by btn_save_Click is passed untrimmed; a value of only
            // spaces passes that check.
            spParam[9] = obj_db.dbParameter("@description", txt_Desc.Text, "String", "In");
            spParam[10] = obj_db.dbParameter("@buyer_id", hid_defaultbuyer.Value == "" ? System.Convert.DBNull.ToString() : hid_defaultbuyer.Value, "Int32", "In");
            spParam[11] = obj_db.dbParameter("@accounting_rule_id", hid_accountingrule.Value == "" ? System.Convert.DBNull.ToString() : hid_accountingrule.Value, "Int32", "In");
            spParam[12] = obj_db.dbParameter("@invoicing_rule_id", hid_Invoicingrule.Value == "" ? System.Convert.DBNull.ToString() : hid_Invoicingrule.Value, "Int32", "In");
            // Only segment1 carries data, the item code typed in txt_Item; segment2 to segment20
            // are sent empty. GetAll restores txt_Item from segment1.
            spParam[13] = obj_db.dbParameter("@segment1", txt_Item.Text, "String", "In");
            spParam[14] = obj_db.dbParameter("@segment2", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@segment3", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@segment4", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@segment5", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@segment6", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@segment7", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@segment8", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@segment9", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@segment10", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@segment11", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@segment12", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@segment13", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@segment14", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@segment15", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@segment16", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@segment17", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@segment18", "", "String", "In");
            spParam[31] = obj_db.dbParameter("@segment19", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@segment20", "", "String", "In");
            // attribute_category and attribute1 to attribute15 are always sent as empty strings;
            // attribute16 to attribute30 further down use Convert.DBNull.ToString(), which is also
            // an empty string.
            spParam[33] = obj_db.dbParameter("@attribute_category", "", "String", "In");
            spParam[34] = obj_db.dbParameter("@attribute1", "", "String", "In");
            spParam[35] = obj_db.dbParameter("@attribute2", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@attribute3", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@attribute4", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@attribute5", "", "String", "In");
            spParam[39] = obj_db.dbParameter("@attribute6", "", "String", "In");
            spParam[40] = obj_db.dbParameter("@attribute7", "", "String", "In");
            spParam[41] = obj_db.dbParameter("@attribute8", "", "String", "In");
            spParam[42] = obj_db.dbParameter("@attribute9", "", "String", "In");
            spParam[43] = obj_db.dbParameter("@attribute10", "", "String", "In");
            spParam[44] = obj_db.dbParameter("@attribute11", "", "String", "In");
            spParam[45] = obj_db.dbParameter("@attribute12", "", "String", "In");
            spParam[46] = obj_db.dbParameter("@attribute13", "", "String", "In");
            spParam[47] = obj_db.dbParameter("@attribute14", "", "String", "In");
            spParam[48] = obj_db.dbParameter("@attribute15", "", "String", "In");
            // Checkbox flags in this run are encoded as Y when ticked and N otherwise. GetAll
            // reads them back by comparing with Y, so any other stored value, null included, shows
            // as unticked.
            spParam[49] = obj_db.dbParameter("@purchasing_item_flag", chk_Purchaed.Checked == true ? "Y" : "N", "String", "In");
            spParam[50] = obj_db.dbParameter("@shippable_item_flag", chk_Shipppable.Checked == true ? "Y" : "N", "String", "In");
            spParam[51] = obj_db.dbParameter("@customer_order_flag", chk_Customer.Checked == true ? "Y" : "N", "String", "In");
            spParam[52] = obj_db.dbParameter("@internal_order_flag", chk_InternalOrd.Checked == true ? "Y" : "N", "String", "In");
            // service_item_flag, eng_item_flag and customer_order_enabled_flag have no control on
            // the form and go out empty.
            spParam[53] = obj_db.dbParameter("@service_item_flag", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@inventory_item_flag", chk_InventoryItem.Checked == true ? "Y" : "N", "String", "In");
            spParam[55] = obj_db.dbParameter("@eng_item_flag", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@inventory_asset_flag", chk_Inventoryasset.Checked == true ? "Y" : "N", "String", "In");
            spParam[57] = obj_db.dbParameter("@purchasing_enabled_flag", chk_Purchaeable.Checked == true ? "Y" : "N", "String", "In");
            spParam[58] = obj_db.dbParameter("@customer_order_enabled_flag", "", "String", "In");
            spParam[59] = obj_db.dbParameter("@internal_order_enabled_flag", chk_InternalOrdEnable.Checked == true ? "Y" : "N", "String", "In");

            // chk_oetransactable feeds so_transactions_flag; GetAll reads the same column back
            // into it.
            spParam[60] = obj_db.dbParameter("@so_transactions_flag", chk_oetransactable.Checked == true ? "Y" : "N", "String", "In");
            // No control backs mtl_transactions_enabled_flag, so it is always sent empty.
            spParam[61] = obj_db.dbParameter("@mtl_transactions_enabled_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[62] = obj_db.dbParameter("@stock_enabled_flag", Chk_Stockable.Checked == true ? "Y" : "N", "String", "In");
            spParam[63] = obj_db.dbParameter("@bom_enabled_flag", chk_bomallowed.Checked == true ? "Y" : "N", "String", "In");
            spParam[64] = obj_db.dbParameter("@build_in_wip_flag", chk_Buildinwip.Checked == true ? "Y" : "N", "String", "In");
            // Here the checkbox becomes the Int32 code 1 when ticked and 2 when not, and GetAll
            // ticks chk_Revision only when REVISION_QTY_CONTROL_CODE reads 1. The same 1/2
            // encoding covers restrict subinventories, restrict locators, rounding control,
            // reservable type, RMA inspection, equipment, budget exclusion, DRP planning, critical
            // component and outsourced assembly.
            spParam[65] = obj_db.dbParameter("@revision_qty_control_code", chk_Revision.Checked == true ? "1" : "2", "Int32", "In");
            spParam[66] = obj_db.dbParameter("@item_catalog_group_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[67] = obj_db.dbParameter("@catalog_status_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[68] = obj_db.dbParameter("@returnable_flag", chk_Returnable.Checked == true ? "Y" : "N", "String", "In");

            // The shipping organization is typed by hand into a text box and declared Int32; the
            // raw text is passed unparsed.
            spParam[69] = obj_db.dbParameter("@default_shipping_org", txt_defaultshippingorg.Text == "" ? System.Convert.DBNull.ToString() : txt_defaultshippingorg.Text, "Int32", "In");
            spParam[70] = obj_db.dbParameter("@collateral_flag", chk_CollateralItem.Checked == true ? "Y" : "N", "String", "In");
            // Drop-down values go through the same empty test as text boxes. A list whose chosen
            // entry has value "" therefore sends empty, and a list with no items has a
            // SelectedValue of "".
            spParam[71] = obj_db.dbParameter("@taxable_flag", ddl_Taxable.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Taxable.SelectedValue, "String", "In");
            spParam[72] = obj_db.dbParameter("@qty_rcv_exception_code", ddl_Actionsovver.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Actionsovver.SelectedValue, "String", "In");
            spParam[73] = obj_db.dbParameter("@allow_item_desc_update_flag", chk_Allowdescupdate.Checked == true ? "Y" : "N", "String", "In");
            spParam[74] = obj_db.dbParameter("@inspection_required_flag", ddl_Inspection.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Inspection.SelectedValue, "String", "In");
            spParam[75] = obj_db.dbParameter("@receipt_required_flag", ddl_Recreq.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Recreq.SelectedValue, "String", "In");
            spParam[76] = obj_db.dbParameter("@market_price", txt_Marketprice.Text == "" ? System.Convert.DBNull.ToString() : txt_Marketprice.Text, "Int32", "In");
            // ddl_hzrd is the list BindHazardClass builds. Its inserted ---- Select ---- entry has
            // value "", so leaving it unselected sends empty for @hazard_class_id.
            spParam[77] = obj_db.dbParameter("@hazard_class_id", ddl_hzrd.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_hzrd.SelectedValue, "Int32", "In");
            spParam[78] = obj_db.dbParameter("@rfq_required_flag", ddl_Rfqrequired.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Rfqrequired.SelectedValue, "String", "In");

            // Numeric text boxes pass their text unparsed with the Int32 type. Turning text such
            // as 12 into a number happens in dbParameter, which also decides the outcome for text
            // that is not a whole number.
            spParam[79] = obj_db.dbParameter("@qty_rcv_tolerance", txt_TolerencesActions.Text == "" ? System.Convert.DBNull.ToString() : txt_TolerencesActions.Text, "Int32", "In");
            spParam[80] = obj_db.dbParameter("@list_price_per_unit", txt_listprice.Text == "" ? System.Convert.DBNull.ToString() : txt_listprice.Text, "Int32", "In");
            // Hidden fields hold ids chosen in popups or loaded by GetAll. Because GetAll restores
            // them, an update resends each stored id even if the user never reopens its lookup.
            spParam[81] = obj_db.dbParameter("@un_NUMber_id", hid_Unnumber.Value == "" ? System.Convert.DBNull.ToString() : hid_Unnumber.Value, "Int32", "In");
            spParam[82] = obj_db.dbParameter("@price_tolerance_percent", txt_Pricetolr.Text == "" ? System.Convert.DBNull.ToString() : txt_Pricetolr.Text, "Int32", "In");
            spParam[83] = obj_db.dbParameter("@asset_category_id", hid_Assetcat.Value == "" ? System.Convert.DBNull.ToString() : hid_Assetcat.Value, "Int32", "In");
            spParam[84] = obj_db.dbParameter("@rounding_factor", txt_RoundingFactors.Text == "" ? System.Convert.DBNull.ToString() : txt_RoundingFactors.Text, "Int32", "In");
            // The unit of issue is the uom_ID from the unit lookup but is sent as a String, unlike
            // the Int32 ids around it.
            spParam[85] = obj_db.dbParameter("@unit_of_issue", hid_Unitissue.Value == "" ? System.Convert.DBNull.ToString() : hid_Unitissue.Value, "String", "In");
            spParam[86] = obj_db.dbParameter("@enforce_ship_to_location_code", ddl_Enforceshipto.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Enforceshipto.SelectedValue, "String", "In");
            spParam[87] = obj_db.dbParameter("@allow_substitute_receipts_flag", ddl_Allowsubsitute.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Allowsubsitute.SelectedValue, "String", "In");

            spParam[90] = obj_db.dbParameter("@allow_express_delivery_flag", ddl_Allowexpress.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Allowexpress.SelectedValue, "String", "In");
            // Early and late receipt day counts come from two text boxes; GetAll fills both from
            // days_early_receipt_allowed and days_late_receipt_allowed.
            spParam[91] = obj_db.dbParameter("@days_early_receipt_allowed", txt_DaysEarly.Text == "" ? System.Convert.DBNull.ToString() : txt_DaysEarly.Text, "Int32", "In");
            spParam[92] = obj_db.dbParameter("@days_late_receipt_allowed", txt_Dayslate.Text == "" ? System.Convert.DBNull.ToString() : txt_Dayslate.Text, "Int32", "In");
            spParam[93] = obj_db.dbParameter("@receipt_days_exception_code", ddl_Actions.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Actions.SelectedValue, "String", "In");
            // ddl_Recieptrouting's value is sent as an Int32 id, so the list's item values must be
            // the stored routing ids for GetAll's SelectedValue assignment to match them.
            spParam[94] = obj_db.dbParameter("@receiving_routing_id", ddl_Recieptrouting.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Recieptrouting.SelectedValue, "Int32", "In");
            spParam[95] = obj_db.dbParameter("@invoice_close_tolerance", txt_Invoiceclose.Text == "" ? System.Convert.DBNull.ToString() : txt_Invoiceclose.Text, "Int32", "In");
            spParam[96] = obj_db.dbParameter("@receive_close_tolerance", txt_Recclosetol.Text == "" ? System.Convert.DBNull.ToString() : txt_Recclosetol.Text, "Int32", "In");
            // Lot prefix and starting number are both sent as strings, so a starting number with
            // leading zeros keeps them.
            spParam[97] = obj_db.dbParameter("@auto_lot_alpha_prefix", txt_Startingperifix.Text == "" ? System.Convert.DBNull.ToString() : txt_Startingperifix.Text, "String", "In");
            spParam[98] = obj_db.dbParameter("@start_auto_lot_Number", txt_StartingNumb.Text == "" ? System.Convert.DBNull.ToString() : txt_StartingNumb.Text, "String", "In");
            spParam[99] = obj_db.dbParameter("@lot_control_code", ddl_Controllot.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Controllot.SelectedValue, "Int32", "In");
            // ddl_Control and txt_Shelflifedays carry the shelf-life code and day count; GetAll
            // restores them from SHELF_LIFE_CODE and SHELF_LIFE_DAYS.
            spParam[100] = obj_db.dbParameter("@shelf_life_code", ddl_Control.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Control.SelectedValue, "Int32", "In");
            spParam[101] = obj_db.dbParameter("@shelf_life_days", txt_Shelflifedays.Text == "" ? System.Convert.DBNull.ToString() : txt_Shelflifedays.Text, "Int32", "In");
            // Serial control uses ddl_Generations, and the starting serial and its prefix are sent
            // as strings.
            spParam[102] = obj_db.dbParameter("@serial_Number_control_code", ddl_Generations.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Generations.SelectedValue, "Int32", "In");
            spParam[103] = obj_db.dbParameter("@start_auto_serial_Number", txt_Serialsstarting.Text == "" ? System.Convert.DBNull.ToString() : txt_Serialsstarting.Text, "String", "In");
            spParam[104] = obj_db.dbParameter("@auto_serial_alpha_prefix", txt_StatpreifixSerials.Text == "" ? System.Convert.DBNull.ToString() : txt_StatpreifixSerials.Text, "String", "In");
            spParam[105] = obj_db.dbParameter("@source_type", ddl_Sourcetype.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Sourcetype.SelectedValue, "Int32", "In");
            // The source organization and source subinventory come only from hidden fields, which
            // GetAll restores from source_organization_id and source_subinventory.
            spParam[106] = obj_db.dbParameter("@source_organization_id", hid_SourceORG.Value == "" ? System.Convert.DBNull.ToString() : hid_SourceORG.Value, "Int32", "In");
            spParam[107] = obj_db.dbParameter("@source_subinventory", hid_Sourcesubinventory.Value == "" ? System.Convert.DBNull.ToString() : hid_Sourcesubinventory.Value, "String", "In");
            // Expense and encumbrance accounts are the CODE_COMBINATION_ID values written by their
            // LOV popups.
            spParam[108] = obj_db.dbParameter("@expense_account", hid_Expenseaccount.Value == "" ? System.Convert.DBNull.ToString() : hid_Expenseaccount.Value, "Int32", "In");
            spParam[109] = obj_db.dbParameter("@encumbrance_account", hid_Encumberance.Value == "" ? System.Convert.DBNull.ToString() : hid_Encumberance.Value, "Int32", "In");
            spParam[110] = obj_db.dbParameter("@restrict_subinventories_code", chk_ressubinventory.Checked == true ? "1" : "2", "Int32", "In");
            // Unit weight and unit volume pair with the weight and volume unit codes from their
            // lookups.
            spParam[111] = obj_db.dbParameter("@unit_weight", txt_Unitweight.Text == "" ? System.Convert.DBNull.ToString() : txt_Unitweight.Text, "Int32", "In");
            spParam[112] = obj_db.dbParameter("@weight_uom_code", hid_weightUOM.Value == "" ? System.Convert.DBNull.ToString() : hid_weightUOM.Value, "String", "In");
            spParam[113] = obj_db.dbParameter("@volume_uom_code", hid_Volumeunitofmeasure.Value == "" ? System.Convert.DBNull.ToString() : hid_Volumeunitofmeasure.Value, "String", "In");
            spParam[114] = obj_db.dbParameter("@unit_volume", txt_Unitvolume.Text == "" ? System.Convert.DBNull.ToString() : txt_Unitvolume.Text, "Int32", "In");
            spParam[115] = obj_db.dbParameter("@restrict_locators_code", chk_Restrictlocator.Checked == true ? "1" : "2", "Int32", "In");
            spParam[116] = obj_db.dbParameter("@location_control_code", ddl_Locator.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Locator.SelectedValue, "Int32", "In");
            spParam[117] = obj_db.dbParameter("@shrinkage_rate", txt_Shirinkage.Text == "" ? System.Convert.DBNull.ToString() : txt_Shirinkage.Text, "Int32", "In");
            spParam[118] = obj_db.dbParameter("@acceptable_early_days", txt_Acceptableearlydays.Text == "" ? System.Convert.DBNull.ToString() : txt_Acceptableearlydays.Text, "Int32", "In");
            // The planning and demand time fence codes come from drop-downs; their day counts
            // follow at indexes 129 and 130.
            spParam[119] = obj_db.dbParameter("@planning_time_fence_code", ddl_Planningtimefence.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Planningtimefence.SelectedValue, "Int32", "In");
            spParam[120] = obj_db.dbParameter("@demand_time_fence_code", ddl_DemandtimeF.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_DemandtimeF.SelectedValue, "Int32", "In");
            spParam[121] = obj_db.dbParameter("@lead_time_lot_size", txt_Leadtimelotsize.Text == "" ? System.Convert.DBNull.ToString() : txt_Leadtimelotsize.Text, "Int32", "In");
            spParam[122] = obj_db.dbParameter("@std_lot_size", txt_Standardlotsize.Text == "" ? System.Convert.DBNull.ToString() : txt_Standardlotsize.Text, "Int32", "In");
            spParam[123] = obj_db.dbParameter("@cum_manufacturing_lead_time", txt_Cumulativemanu.Text == "" ? System.Convert.DBNull.ToString() : txt_Cumulativemanu.Text, "Int32", "In");
            spParam[124] = obj_db.dbParameter("@overrun_percentage", txt_Overrun.Text == "" ? System.Convert.DBNull.ToString() : txt_Overrun.Text, "Int32", "In");
            // The ATP calculation flag uses Y/N, while the two ATP drop-downs at 138 and 139 send
            // their raw SelectedValue.
            spParam[125] = obj_db.dbParameter("@mrp_calculate_atp_flag", chk_Calculateatp.Checked == true ? "Y" : "N", "String", "In");
            spParam[126] = obj_db.dbParameter("@acceptable_rate_increase", txt_Acceptablerate.Text == "" ? System.Convert.DBNull.ToString() : txt_Acceptablerate.Text, "Int32", "In");
            spParam[127] = obj_db.dbParameter("@acceptable_rate_decrease", txt_Acceptablerates.Text == "" ? System.Convert.DBNull.ToString() : txt_Acceptablerates.Text, "Int32", "In");
            spParam[128] = obj_db.dbParameter("@cumulative_total_lead_time", txt_Cumulativetotal.Text == "" ? System.Convert.DBNull.ToString() : txt_Cumulativetotal.Text, "Int32", "In");
            // txt_Days1 and txt_Days2 supply the planning and demand time fence days that pair
            // with the two fence code drop-downs; GetAll restores both from the matching columns.
            spParam[129] = obj_db.dbParameter("@planning_time_fence_days", txt_Days1.Text == "" ? System.Convert.DBNull.ToString() : txt_Days1.Text, "Int32", "In");
            spParam[130] = obj_db.dbParameter("@demand_time_fence_days", txt_Days2.Text == "" ? System.Convert.DBNull.ToString() : txt_Days2.Text, "Int32", "In");
            spParam[131] = obj_db.dbParameter("@end_assembly_pegging_flag", ddl_Pegging.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Pegging.SelectedValue, "String", "In");
            spParam[132] = obj_db.dbParameter("@repetitive_planning_flag", Convert.DBNull.ToString(), "String", "In");
            // Sent without the empty test, unlike most hidden fields. Since DBNull.ToString() is
            // also "", an empty field sends the same value either way.
            spParam[133] = obj_db.dbParameter("@planning_exception_set", hid_Exceptionset.Value, "String", "In");
            // ddl_Bomitemtype is restored by GetAll from BOM_ITEM_TYPE, so its item values must
            // match the stored codes.
            spParam[134] = obj_db.dbParameter("@bom_item_type", ddl_Bomitemtype.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Bomitemtype.SelectedValue, "Int32", "In");
            spParam[135] = obj_db.dbParameter("@pick_components_flag", chk_pickcomponent.Checked == true ? "Y" : "N", "String", "In");
            spParam[136] = obj_db.dbParameter("@replenish_to_order_flag", chk_asstoorder.Checked == true ? "Y" : "N", "String", "In");
            // The base model id is a hand-typed text box value sent as Int32; GetAll fills it from
            // BASE_ITEM_id.
            spParam[137] = obj_db.dbParameter("@base_item_id", txt_Basemodel.Text == "" ? System.Convert.DBNull.ToString() : txt_Basemodel.Text, "Int32", "In");
            // ddl_atpcomponents and ddl_Checkatp pass SelectedValue as it is, with no
            // empty-to-DBNull test.
            spParam[138] = obj_db.dbParameter("@atp_components_flag", ddl_atpcomponents.SelectedValue, "String", "In");
            spParam[139] = obj_db.dbParameter("@atp_flag", ddl_Checkatp.SelectedValue, "String", "In");

            spParam[140] = obj_db.dbParameter("@fixed_lead_time", txt_Fixed.Text == "" ? System.Convert.DBNull.ToString() : txt_Fixed.Text, "Int32", "In");
            spParam[141] = obj_db.dbParameter("@variable_lead_time", txt_Veriable.Text == "" ? System.Convert.DBNull.ToString() : txt_Veriable.Text, "Int32", "In");
            // The WIP supply locator is typed as text and sent as Int32, and the WIP supply
            // subinventory comes from hid_Subinventoryshipp untested.
            spParam[142] = obj_db.dbParameter("@wip_supply_locator_id", txt_Locator.Text == "" ? System.Convert.DBNull.ToString() : txt_Locator.Text, "Int32", "In");
            spParam[143] = obj_db.dbParameter("@wip_supply_type", ddl_Types.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Types.SelectedValue, "Int32", "In");
            spParam[144] = obj_db.dbParameter("@wip_supply_subinventory", hid_Subinventoryshipp.Value, "String", "In");
            // primary_uom_code always goes out empty; the unit chosen in the primary lookup
            // travels in @primary_unit_of_measure instead.
            spParam[145] = obj_db.dbParameter("@primary_uom_code", Convert.DBNull.ToString(), "String", "In");
            spParam[146] = obj_db.dbParameter("@primary_unit_of_measure", hid_UOMID.Value, "String", "In");
            // The three radio buttons are tested in order std, itm, bth, and the first ticked
            // one's Value is sent; with none ticked the parameter is "". GetAll ticks rd_std,
            // rd_itm or rd_bth for stored 1, 2 or 3, so a round trip restores the same choice only
            // while the radios' values are 1, 2 and 3.
            spParam[147] = obj_db.dbParameter("@allowed_units_lookup_code", rd_std.Checked == true ? rd_std.Value : rd_itm.Checked == true ? rd_itm.Value : rd_bth.Checked == true ? rd_bth.Value : "", "Int32", "In");
            // The cost-of-sales account is the id from the cost-of-goods lookup; @sales_account on
            // the next line always goes out empty.
            spParam[148] = obj_db.dbParameter("@cost_of_sales_account", hid_Costofgood.Value == "" ? System.Convert.DBNull.ToString() : hid_Costofgood.Value, "Int32", "In");
            spParam[149] = obj_db.dbParameter("@sales_account", Convert.DBNull.ToString(), "Int32", "In");
            spParam[150] = obj_db.dbParameter("@default_include_in_rollup_flag", chk_includeroll.Checked == true ? "Y" : "N", "String", "In");
            // The item status is free text sent without the empty test.
            spParam[151] = obj_db.dbParameter("@inventory_item_status_code", txt_Itemstatus.Text, "String", "In");

            // Inventory planning method, planner code and make-or-buy code are saved together;
            // only the planner code comes from a hidden field.
            spParam[152] = obj_db.dbParameter("@inventory_planning_code", ddl_Inventoryplanmethod.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Inventoryplanmethod.SelectedValue, "Int32", "In");
            spParam[153] = obj_db.dbParameter("@planner_code", hid_Planner.Value, "String", "In");
            spParam[154] = obj_db.dbParameter("@planning_make_buy_code", ddl_Makeorbuy.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Makeorbuy.SelectedValue, "Int32", "In");

            spParam[155] = obj_db.dbParameter("@fixed_lot_multiplier", txt_Fixlotmulti.Text == "" ? System.Convert.DBNull.ToString() : txt_Fixlotmulti.Text, "Int32", "In");
            // Rounding control uses the 1/2 encoding, and GetAll ticks the box for 1.
            spParam[156] = obj_db.dbParameter("@rounding_control_type", chk_roundorderquantities.Checked == true ? "1" : "2", "Int32", "In");

            spParam[157] = obj_db.dbParameter("@carrying_cost", txt_Carrying.Text == "" ? System.Convert.DBNull.ToString() : txt_Carrying.Text, "Int32", "In");
            // Post-processing, pre-processing and processing lead times come from three text
            // boxes; the last one feeds @full_lead_time.
            spParam[158] = obj_db.dbParameter("@postprocessing_lead_time", txt_Postprocessing.Text == "" ? System.Convert.DBNull.ToString() : txt_Postprocessing.Text, "Int32", "In");
            spParam[159] = obj_db.dbParameter("@preprocessing_lead_time", txt_preprocessing.Text == "" ? System.Convert.DBNull.ToString() : txt_preprocessing.Text, "Int32", "In");
            spParam[160] = obj_db.dbParameter("@full_lead_time", txt_processing.Text == "" ? System.Convert.DBNull.ToString() : txt_processing.Text, "Int32", "In");

            spParam[161] = obj_db.dbParameter("@order_cost", txt_order.Text == "" ? System.Convert.DBNull.ToString() : txt_order.Text, "Int32", "In");

            // Safety stock percent and method, then the min-max quantities, all as Int32 from text
            // or list values.
            spParam[162] = obj_db.dbParameter("@mrp_safety_stock_percent", txt_Percent.Text == "" ? System.Convert.DBNull.ToString() : txt_Percent.Text, "Int32", "In");
            spParam[163] = obj_db.dbParameter("@mrp_safety_stock_code", ddl_nonmrpmethod.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_nonmrpmethod.SelectedValue, "Int32", "In");
            spParam[164] = obj_db.dbParameter("@min_minmax_quantity", txt_minimum.Text == "" ? System.Convert.DBNull.ToString() : txt_minimum.Text, "Int32", "In");
            spParam[165] = obj_db.dbParameter("@max_minmax_quantity", txt_Max.Text == "" ? System.Convert.DBNull.ToString() : txt_Max.Text, "Int32", "In");

            spParam[166] = obj_db.dbParameter("@minimum_order_quantity", txt_minorder.Text == "" ? System.Convert.DBNull.ToString() : txt_minorder.Text, "Int32", "In");
            spParam[167] = obj_db.dbParameter("@fixed_order_quantity", txt_Fixorderqty.Text == "" ? System.Convert.DBNull.ToString() : txt_Fixorderqty.Text, "Int32", "In");
            // The field name trxt_Fixdaysupply is used as it stands; GetAll fills it from
            // fixed_days_supply.
            spParam[168] = obj_db.dbParameter("@fixed_days_supply", trxt_Fixdaysupply.Text == "" ? System.Convert.DBNull.ToString() : trxt_Fixdaysupply.Text, "Int32", "In");
            spParam[169] = obj_db.dbParameter("@maximum_order_quantity", txt_Maxorder.Text == "" ? System.Convert.DBNull.ToString() : txt_Maxorder.Text, "Int32", "In");
            // The ATP rule id is read only from hid_Atprule, which GetAll restores from
            // atp_rule_id.
            spParam[170] = obj_db.dbParameter("@atp_rule_id", hid_Atprule.Value == "" ? System.Convert.DBNull.ToString() : hid_Atprule.Value, "Int32", "In");

            // ddl_Picingrule is the list BindRules builds, with a leading entry of value "" for no
            // choice.
            spParam[171] = obj_db.dbParameter("@picking_rule_id", ddl_Picingrule.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Picingrule.SelectedValue, "Int32", "In");

            spParam[172] = obj_db.dbParameter("@reservable_type", chk_reserve.Checked == true ? "1" : "2", "Int32", "In");

            // Positive and negative measurement errors come from text boxes; GetAll reads them
            // from the upper-case column names.
            spParam[173] = obj_db.dbParameter("@positive_measurement_error", txt_Positive.Text == "" ? System.Convert.DBNull.ToString() : txt_Positive.Text, "Int32", "In");
            spParam[174] = obj_db.dbParameter("@negative_measurement_error", txt_Negativemass.Text == "" ? System.Convert.DBNull.ToString() : txt_Negativemass.Text, "Int32", "In");
            // The engineering ECN code, item and date have no controls and go out as empty
            // strings.
            spParam[175] = obj_db.dbParameter("@engineering_ecn_code", Convert.DBNull.ToString(), "String", "In");
            spParam[176] = obj_db.dbParameter("@engineering_item_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[177] = obj_db.dbParameter("@engineering_date", Convert.DBNull.ToString(), "DateTime", "In");

            // The service starting delay is the only service field in this run taken from a text
            // box.
            spParam[178] = obj_db.dbParameter("@service_starting_delay", txt_Startingdelay.Text == "" ? System.Convert.DBNull.ToString() : txt_Startingdelay.Text, "Int32", "In");
            spParam[179] = obj_db.dbParameter("@vendor_warranty_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[180] = obj_db.dbParameter("@serviceable_component_flag", Convert.DBNull.ToString(), "String", "In");

            // serviceable_product_flag comes from chk_EnblCont, which GetAll restores from the
            // same column.
            spParam[181] = obj_db.dbParameter("@serviceable_product_flag", chk_EnblCont.Checked == true ? "Y" : "N", "String", "In");
            spParam[182] = obj_db.dbParameter("@base_warranty_service_id", Convert.DBNull.ToString(), "Int32", "In");
            // The payment terms id comes from hid_Payterms, restored by GetAll from
            // payment_terms_id.
            spParam[183] = obj_db.dbParameter("@payment_terms_id", hid_Payterms.Value == "" ? System.Convert.DBNull.ToString() : hid_Payterms.Value, "Int32", "In");
            spParam[184] = obj_db.dbParameter("@preventive_maintenance_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[185] = obj_db.dbParameter("@primary_specialist_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[186] = obj_db.dbParameter("@secondary_specialist_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[187] = obj_db.dbParameter("@serviceable_item_class_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[188] = obj_db.dbParameter("@time_billable_flag", Convert.DBNull.ToString(), "String", "In");

            // material_billable_flag is driven by chk_EnableServicebilling; the time and expense
            // billable flags around it stay empty.
            spParam[189] = obj_db.dbParameter("@material_billable_flag", chk_EnableServicebilling.Checked == true ? "Y" : "N", "String", "In");

            spParam[190] = obj_db.dbParameter("@expense_billable_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[191] = obj_db.dbParameter("@prorate_service_flag", Convert.DBNull.ToString(), "String", "In");

            // hid_temp supplies the coverage schedule id and hid_dur_pr the duration period code;
            // the period code is sent without the empty test.
            spParam[192] = obj_db.dbParameter("@coverage_schedule_id", hid_temp.Value == "" ? System.Convert.DBNull.ToString() : hid_temp.Value, "Int32", "In");
            spParam[193] = obj_db.dbParameter("@service_duration_period_code", hid_dur_pr.Value, "String", "In");
            spParam[194] = obj_db.dbParameter("@service_duration", txt_Durations.Text == "" ? System.Convert.DBNull.ToString() : txt_Durations.Text, "Int32", "In");
            spParam[195] = obj_db.dbParameter("@warranty_vendor_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[196] = obj_db.dbParameter("@max_warranty_amount", Convert.DBNull.ToString(), "Int32", "In");
            spParam[197] = obj_db.dbParameter("@response_time_period_code", Convert.DBNull.ToString(), "String", "In");
            spParam[198] = obj_db.dbParameter("@response_time_value", Convert.DBNull.ToString(), "Int32", "In");
            spParam[199] = obj_db.dbParameter("@new_revision_code", Convert.DBNull.ToString(), "String", "In");

            // The invoiceable and invoice-enabled flags come from two separate checkboxes, and
            // @tax_code comes from hid_tacclasscode untested.
            spParam[200] = obj_db.dbParameter("@invoiceable_item_flag", cjhk_Invoicable.Checked == true ? "Y" : "N", "String", "In");
            spParam[201] = obj_db.dbParameter("@tax_code", hid_tacclasscode.Value, "String", "In");
            spParam[202] = obj_db.dbParameter("@invoice_enabled_flag", Chk_Invoiceenabale.Checked == true ? "Y" : "N", "String", "In");
            spParam[203] = obj_db.dbParameter("@must_use_approved_vendor_flag", chk_UsedApprovedSupplier.Checked == true ? "Y" : "N", "String", "In");

            // Request and program columns are always sent empty from this page.
            spParam[204] = obj_db.dbParameter("@request_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[205] = obj_db.dbParameter("@program_application_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[206] = obj_db.dbParameter("@program_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[207] = obj_db.dbParameter("@program_update_date", Convert.DBNull.ToString(), "DateTime", "In");

            spParam[208] = obj_db.dbParameter("@outside_operation_flag", chk_outsideitems.Checked == true ? "Y" : "N", "String", "In");
            // The outside operation unit type is a drop-down value sent as a String.
            spParam[209] = obj_db.dbParameter("@outside_operation_uom_type", ddl_Unittype.SelectedValue, "String", "In");
            spParam[210] = obj_db.dbParameter("@safety_stock_bucket_days", txt_Bucketdays.Text == "" ? System.Convert.DBNull.ToString() : txt_Bucketdays.Text, "Int32", "In");
            // ddl_ReduceMPS sends an Int32 code, restored by GetAll from auto_reduce_mps.
            spParam[211] = obj_db.dbParameter("@auto_reduce_mps", ddl_ReduceMPS.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_ReduceMPS.SelectedValue, "Int32", "In");

            // Costing-enabled uses Y/N; GetAll reads COSTING_ENABLED_FLAG with an if/else that
            // yields the same result as the ternaries.
            spParam[212] = obj_db.dbParameter("@costing_enabled_flag", chk_Costingenable.Checked == true ? "Y" : "N", "String", "In");


            spParam[213] = obj_db.dbParameter("@auto_created_config_flag", chk_AutoConfig.Checked == true ? "Y" : "N", "String", "In");

            // cycle_count_enabled_flag comes from Chk_EnbuyerName, and GetAll restores that same
            // checkbox from CYCLE_COUNT_ENABLED_FLAG.
            spParam[214] = obj_db.dbParameter("@cycle_count_enabled_flag", Chk_EnbuyerName.Checked == true ? "Y" : "N", "String", "In");

            // The user item type is free text from txt_Useritemtype, restored from item_type.
            spParam[215] = obj_db.dbParameter("@item_type", txt_Useritemtype.Text, "String", "In");

            spParam[216] = obj_db.dbParameter("@model_config_clause_name", Convert.DBNull.ToString(), "String", "In");
            spParam[217] = obj_db.dbParameter("@ship_model_complete_flag", chk_Shipmpdel.Checked == true ? "Y" : "N", "String", "In");
            // The MRP planning method drop-down sends an Int32 code.
            spParam[218] = obj_db.dbParameter("@mrp_planning_code", ddl_planningmethod.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_planningmethod.SelectedValue, "Int32", "In");

            // RMA inspection is encoded 1 or 2, not Y or N.
            spParam[219] = obj_db.dbParameter("@return_inspection_requirement", chk_RMAinspection.Checked == true ? "1" : "2", "Int32", "In");

            spParam[220] = obj_db.dbParameter("@ato_forecast_control", ddl_frcst.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_frcst.SelectedValue, "Int32", "In");
            spParam[221] = obj_db.dbParameter("@release_time_fence_code", ddl_Release.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Release.SelectedValue, "Int32", "In");
            // release_time_fence_days comes from the drop-down ddl_Subwindows rather than a text
            // box and is sent as Int32; GetAll restores it into the same list.
            spParam[222] = obj_db.dbParameter("@release_time_fence_days", ddl_Subwindows.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Subwindows.SelectedValue, "Int32", "In");

            // Container and vehicle flags use Y/N; the load, fill, type and internal volume values
            // follow from text boxes.
            spParam[223] = obj_db.dbParameter("@container_item_flag", chk_Container.Checked == true ? "Y" : "N", "String", "In");
            spParam[224] = obj_db.dbParameter("@vehicle_item_flag", chk_Vehicles.Checked == true ? "Y" : "N", "String", "In");
            spParam[225] = obj_db.dbParameter("@maximum_load_weight", txt_Maximumload.Text == "" ? System.Convert.DBNull.ToString() : txt_Maximumload.Text, "Int32", "In");
            spParam[226] = obj_db.dbParameter("@minimum_fill_percent", txt_Minfillpers.Text == "" ? System.Convert.DBNull.ToString() : txt_Minfillpers.Text, "Int32", "In");
            spParam[227] = obj_db.dbParameter("@container_type_code", txt_Contype.Text, "String", "In");
            spParam[228] = obj_db.dbParameter("@internal_volume", txt_InternalVolume.Text == "" ? System.Convert.DBNull.ToString() : txt_InternalVolume.Text, "Int32", "In");
            // wh_update_date is always sent as an empty string with the DateTime type.
            spParam[229] = obj_db.dbParameter("@wh_update_date", Convert.DBNull.ToString(), "DateTime", "In");

            spParam[230] = obj_db.dbParameter("@product_family_item_id", Convert.DBNull.ToString(), "Int32", "In");
            // global_attribute_category is an empty literal, and global_attribute1 to 10 use
            // Convert.DBNull.ToString(); both are empty strings.
            spParam[231] = obj_db.dbParameter("@global_attribute_category", "", "String", "In");

            spParam[232] = obj_db.dbParameter("@global_attribute1", Convert.DBNull.ToString(), "String", "In");
            spParam[233] = obj_db.dbParameter("@global_attribute2", Convert.DBNull.ToString(), "String", "In");
            spParam[234] = obj_db.dbParameter("@global_attribute3", Convert.DBNull.ToString(), "String", "In");
            spParam[235] = obj_db.dbParameter("@global_attribute4", Convert.DBNull.ToString(), "String", "In");
            spParam[236] = obj_db.dbParameter("@global_attribute5", Convert.DBNull.ToString(), "String", "In");
            spParam[237] = obj_db.dbParameter("@global_attribute6", Convert.DBNull.ToString(), "String", "In");
            spParam[238] = obj_db.dbParameter("@global_attribute7", Convert.DBNull.ToString(), "String", "In");
            spParam[239] = obj_db.dbParameter("@global_attribute8", Convert.DBNull.ToString(), "String", "In");
            spParam[240] = obj_db.dbParameter("@global_attribute9", Convert.DBNull.ToString(), "String", "In");
            spParam[241] = obj_db.dbParameter("@global_attribute10", Convert.DBNull.ToString(), "String", "In");
            // The purchasing tax code comes from ddl_inp_tax_cls and is sent without the empty
            // test.
            spParam[242] = obj_db.dbParameter("@purchasing_tax_code", ddl_inp_tax_cls.SelectedValue, "String", "In");
            // Overcompletion tolerance type and value pair a drop-down code with a text box
            // number.
            spParam[243] = obj_db.dbParameter("@overcompletion_tolerance_type", ddl_toleracnetype.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_toleracnetype.SelectedValue, "Int32", "In");
            spParam[244] = obj_db.dbParameter("@overcompletion_tolerance_value", txt_Tolervalue.Text == "" ? System.Convert.DBNull.ToString() : txt_Tolervalue.Text, "Int32", "In");
            spParam[245] = obj_db.dbParameter("@effectivity_control", ddl_Effcontrol.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Effcontrol.SelectedValue, "Int32", "In");
            spParam[246] = obj_db.dbParameter("@check_shortages_flag", chk_CheckMaterial.Checked == true ? "Y" : "N", "String", "In");
            // The four shipment and return tolerances come from text boxes and are restored by
            // GetAll from the same column names.
            spParam[247] = obj_db.dbParameter("@over_shipment_tolerance", txt_overshippment.Text == "" ? System.Convert.DBNull.ToString() : txt_overshippment.Text, "Int32", "In");
            spParam[248] = obj_db.dbParameter("@under_shipment_tolerance", txt_Undershippment.Text == "" ? System.Convert.DBNull.ToString() : txt_Undershippment.Text, "Int32", "In");
            spParam[249] = obj_db.dbParameter("@over_return_tolerance", txt_Overreturn.Text == "" ? System.Convert.DBNull.ToString() : txt_Overreturn.Text, "Int32", "In");
            spParam[250] = obj_db.dbParameter("@under_return_tolerance", txt_underretuen.Text == "" ? System.Convert.DBNull.ToString() : txt_underretuen.Text, "Int32", "In");

            // Equipment is encoded 1 or 2, and GetAll ticks chk_Equipment only for 1.
            spParam[251] = obj_db.dbParameter("@equipment_type", chk_Equipment.Checked == true ? "1" : "2", "Int32", "In");
            // The recovered part disposition is a raw drop-down value.
            spParam[252] = obj_db.dbParameter("@recovered_part_disp_code", ddl_recpartdisp.SelectedValue, "String", "In");
            spParam[253] = obj_db.dbParameter("@defect_tracking_on_flag", chk_EnbleDef.Checked == true ? "Y" : "N", "String", "In");
            spParam[254] = obj_db.dbParameter("@usage_item_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[255] = obj_db.dbParameter("@event_flag", chk_Event.Checked == true ? "Y" : "N", "String", "In");
            spParam[256] = obj_db.dbParameter("@electronic_flag", chk_Electrical.Checked == true ? "Y" : "N", "String", "In");
            spParam[257] = obj_db.dbParameter("@downloadable_flag", chk_Downloadable.Checked == true ? "Y" : "N", "String", "In");
            spParam[258] = obj_db.dbParameter("@vol_discount_exempt_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[259] = obj_db.dbParameter("@coupon_exempt_flag", Convert.DBNull.ToString(), "String", "In");
            // comms_nl_trackable_flag comes from chk_TracinInstall, restored by GetAll.
            spParam[260] = obj_db.dbParameter("@comms_nl_trackable_flag", chk_TracinInstall.Checked == true ? "Y" : "N", "String", "In");
            // asset_creation_code is sent as Y or N from chk_fix_ast, and GetAll ticks the box
            // only for Y.
            spParam[261] = obj_db.dbParameter("@asset_creation_code", chk_fix_ast.Checked == true ? "Y" : "N", "String", "In");
            spParam[262] = obj_db.dbParameter("@comms_activation_reqd_flag", chk_EnableProvis.Checked == true ? "Y" : "N", "String", "In");

            // Orderable-on-web and back-orderable flags come from two checkboxes.
            spParam[263] = obj_db.dbParameter("@orderable_on_web_flag", chk_Orderableweb.Checked == true ? "Y" : "N", "String", "In");
            spParam[264] = obj_db.dbParameter("@back_orderable_flag", chk_BackOrderable.Checked == true ? "Y" : "N", "String", "In");

            // web_status is a raw drop-down value, restored into ddl_Webstatus.
            spParam[265] = obj_db.dbParameter("@web_status", ddl_Webstatus.SelectedValue, "String", "In");
            spParam[266] = obj_db.dbParameter("@indivisible_flag", chk_ominvisible.Checked == true ? "Y" : "N", "String", "In");
            // The dimension unit id comes from hid_dimentionsuom; length, width and height follow
            // as Int32 text.
            spParam[267] = obj_db.dbParameter("@dimension_uom_code", hid_dimentionsuom.Value, "String", "In");
            spParam[268] = obj_db.dbParameter("@unit_length", txt_Length.Text == "" ? System.Convert.DBNull.ToString() : txt_Length.Text, "Int32", "In");
            spParam[269] = obj_db.dbParameter("@unit_width", txt_Width.Text == "" ? System.Convert.DBNull.ToString() : txt_Width.Text, "Int32", "In");

            spParam[270] = obj_db.dbParameter("@unit_height", txt_Hieght.Text == "" ? System.Convert.DBNull.ToString() : txt_Hieght.Text, "Int32", "In");
            spParam[271] = obj_db.dbParameter("@bulk_picked_flag", Convert.DBNull.ToString(), "String", "In");


            // Lot status and serial status flags are checkboxes, while their default status ids
            // always go out empty.
            spParam[272] = obj_db.dbParameter("@lot_status_enabled", chk_lotstatusenb.Checked == true ? "Y" : "N", "String", "In");
            spParam[273] = obj_db.dbParameter("@default_lot_status_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[274] = obj_db.dbParameter("@serial_status_enabled", chk_serstatus.Checked == true ? "Y" : "N", "String", "In");
            spParam[275] = obj_db.dbParameter("@default_serial_status_id", Convert.DBNull.ToString(), "Int32", "In");

            // Lot split and lot merge flags are restored by GetAll from lot_split_enabled and
            // lot_merge_enabled.
            spParam[276] = obj_db.dbParameter("@lot_split_enabled", chk_LotSpltEnb.Checked == true ? "Y" : "N", "String", "In");
            spParam[277] = obj_db.dbParameter("@lot_merge_enabled", chk_lotMrg.Checked == true ? "Y" : "N", "String", "In");

            // The two penalty values come from text boxes sent as Int32.
            spParam[278] = obj_db.dbParameter("@inventory_carry_penalty", txt_Inventorycarry.Text == "" ? System.Convert.DBNull.ToString() : txt_Inventorycarry.Text, "Int32", "In");
            spParam[279] = obj_db.dbParameter("@operation_slack_penalty", txt_Operationdslack.Text == "" ? System.Convert.DBNull.ToString() : txt_Operationdslack.Text, "Int32", "In");
            spParam[280] = obj_db.dbParameter("@financing_allowed_flag", chk_Financingallowed.Checked == true ? "Y" : "N", "String", "In");

            // The EAM item type is an Int32 code from a drop-down, and the activity type and cause
            // codes are free text.
            spParam[281] = obj_db.dbParameter("@eam_item_type", ddl_Assetitemtype.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Assetitemtype.SelectedValue, "Int32", "In");
            spParam[282] = obj_db.dbParameter("@eam_activity_type_code", txt_Activitytype.Text, "String", "In");
            spParam[283] = obj_db.dbParameter("@eam_activity_cause_code", txt_Activitycause.Text, "String", "In");
            spParam[284] = obj_db.dbParameter("@eam_act_notification_flag", chk_Activitynoti.Checked == true ? "Y" : "N", "String", "In");
            spParam[285] = obj_db.dbParameter("@eam_act_shutdown_status", Convert.DBNull.ToString(), "String", "In");
            spParam[286] = obj_db.dbParameter("@dual_uom_control", Convert.DBNull.ToString(), "Int32", "In");
            // HID_UOMSEC is filled by the secondary unit lookup or by GetAll and sent untested.
            spParam[287] = obj_db.dbParameter("@secondary_uom_code", HID_UOMSEC.Value, "String", "In");

            // The plus and minus deviation factors feed the high and low dual-unit deviations.
            spParam[288] = obj_db.dbParameter("@dual_uom_deviation_high", txt_Devfactor_Plus.Text == "" ? System.Convert.DBNull.ToString() : txt_Devfactor_Plus.Text, "Int32", "In");
            spParam[289] = obj_db.dbParameter("@dual_uom_deviation_low", txt_Devfactor_Minus.Text == "" ? System.Convert.DBNull.ToString() : txt_Devfactor_Minus.Text, "Int32", "In");
            // The contract item type and service request codes are raw drop-down values.
            spParam[290] = obj_db.dbParameter("@contract_item_type_code", ddl_Conitemtype.SelectedValue, "String", "In");
            spParam[291] = obj_db.dbParameter("@subscription_depend_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[292] = obj_db.dbParameter("@serv_req_enabled_code", ddl_Servicerequest.SelectedValue, "String", "In");
            spParam[293] = obj_db.dbParameter("@serv_billing_enabled_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[294] = obj_db.dbParameter("@serv_importance_level", Convert.DBNull.ToString(), "Int32", "In");

            // Planned inventory point, lot translate and create supply flags use Y/N.
            spParam[295] = obj_db.dbParameter("@planned_inv_point_flag", chk_Plannedinventory.Checked == true ? "Y" : "N", "String", "In");
            spParam[296] = obj_db.dbParameter("@lot_translate_enabled", chk_lotTrnsEnb.Checked == true ? "Y" : "N", "String", "In");
            // The default order source type is a raw drop-down value, restored by GetAll.
            spParam[297] = obj_db.dbParameter("@default_so_source_type", ddl_Defaultsosource.SelectedValue, "String", "In");
            spParam[298] = obj_db.dbParameter("@create_supply_flag", chk_Createsupply.Checked == true ? "Y" : "N", "String", "In");
            // substitution_window_code is taken from txt_Day4, and @substitution_window_days
            // always goes empty; GetAll fills txt_Day4 from substitution_window_code.
            spParam[299] = obj_db.dbParameter("@substitution_window_code", txt_Day4.Text == "" ? System.Convert.DBNull.ToString() : txt_Day4.Text, "Int32", "In");

            spParam[300] = obj_db.dbParameter("@substitution_window_days", Convert.DBNull.ToString(), "Int32", "In");

            // Instance class and configuration model type are raw drop-down values.
            spParam[301] = obj_db.dbParameter("@ib_item_instance_class", ddl_inst_cls.SelectedValue, "String", "In");

            spParam[302] = obj_db.dbParameter("@config_model_type", ddl_confmodeltype.SelectedValue, "String", "In");
            spParam[303] = obj_db.dbParameter("@lot_substitution_enabled", Convert.DBNull.ToString(), "String", "In");

            // The minimum license quantity is an Int32 text value restored from
            // minimum_license_quantity.
            spParam[304] = obj_db.dbParameter("@minimum_license_quantity", txt_minlicqty.Text == "" ? System.Convert.DBNull.ToString() : txt_minlicqty.Text, "Int32", "In");

            // The activity source code is free text, paired with the type and cause codes above.
            spParam[305] = obj_db.dbParameter("@eam_activity_source_code", txt_Activitysource.Text, "String", "In");

            // Lifecycle, phase and object version columns are always sent empty.
            spParam[306] = obj_db.dbParameter("@lifecycle_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[307] = obj_db.dbParameter("@current_phase_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[308] = obj_db.dbParameter("@object_version_Number", Convert.DBNull.ToString(), "Int32", "In");
            // ddl_tracking, ddl_pricing and ddl_Default pass their selections untested, and GetAll
            // restores all three.
            spParam[309] = obj_db.dbParameter("@tracking_quantity_ind", ddl_tracking.SelectedValue, "String", "In");
            spParam[310] = obj_db.dbParameter("@ont_pricing_qty_source", ddl_pricing.SelectedValue, "String", "In");
            spParam[311] = obj_db.dbParameter("@secondary_default_ind", ddl_Default.SelectedValue, "String", "In");
            spParam[312] = obj_db.dbParameter("@option_specific_sourced", Convert.DBNull.ToString(), "Int32", "In");
            // The approval status and VMI columns through index 323 have no controls and go out
            // empty.
            spParam[313] = obj_db.dbParameter("@approval_status", Convert.DBNull.ToString(), "String", "In");
            spParam[314] = obj_db.dbParameter("@vmi_minimum_units", Convert.DBNull.ToString(), "Int32", "In");
            spParam[315] = obj_db.dbParameter("@vmi_minimum_days", Convert.DBNull.ToString(), "Int32", "In");
            spParam[316] = obj_db.dbParameter("@vmi_maximum_units", Convert.DBNull.ToString(), "Int32", "In");
            spParam[317] = obj_db.dbParameter("@vmi_maximum_days", Convert.DBNull.ToString(), "Int32", "In");
            spParam[318] = obj_db.dbParameter("@vmi_fixed_order_quantity", Convert.DBNull.ToString(), "Int32", "In");
            spParam[319] = obj_db.dbParameter("@so_authorization_flag", Convert.DBNull.ToString(), "Int32", "In");
            spParam[320] = obj_db.dbParameter("@consigned_flag", Convert.DBNull.ToString(), "Int32", "In");
            spParam[321] = obj_db.dbParameter("@asn_autoexpire_flag", Convert.DBNull.ToString(), "Int32", "In");
            spParam[322] = obj_db.dbParameter("@vmi_forecast_type", Convert.DBNull.ToString(), "Int32", "In");
            spParam[323] = obj_db.dbParameter("@forecast_horizon", Convert.DBNull.ToString(), "Int32", "In");
            // Budget exclusion uses the 1/2 encoding.
            spParam[324] = obj_db.dbParameter("@exclude_from_budget_flag", chk_exclude.Checked == true ? "1" : "2", "Int32", "In");
            // The target and maximum inventory supply days come from text boxes; their window
            // columns stay empty.
            spParam[325] = obj_db.dbParameter("@days_tgt_inv_supply", txt_targetinventory.Text == "" ? System.Convert.DBNull.ToString() : txt_targetinventory.Text, "Int32", "In");
            spParam[326] = obj_db.dbParameter("@days_tgt_inv_window", Convert.DBNull.ToString(), "Int32", "In");
            spParam[327] = obj_db.dbParameter("@days_max_inv_supply", txt_maximuminventory.Text == "" ? System.Convert.DBNull.ToString() : txt_maximuminventory.Text, "Int32", "In");
            spParam[328] = obj_db.dbParameter("@days_max_inv_window", Convert.DBNull.ToString(), "Int32", "In");
            // DRP planned and critical component use 1/2 as well.
            spParam[329] = obj_db.dbParameter("@drp_planned_flag", chk_Displan.Checked == true ? "1" : "2", "Int32", "In");
            spParam[330] = obj_db.dbParameter("@critical_component_flag", chk_ciriticalcom.Checked == true ? "1" : "2", "Int32", "In");
            // Continuous transfer, convergence and divergence are Int32 codes from drop-downs.
            spParam[331] = obj_db.dbParameter("@continous_transfer", ddl_cnt_org_t.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_cnt_org_t.SelectedValue, "Int32", "In");
            spParam[332] = obj_db.dbParameter("@convergence", ddl_ConvergencePattern.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_ConvergencePattern.SelectedValue, "Int32", "In");
            spParam[333] = obj_db.dbParameter("@divergence", ddl_DivergencePattern.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_DivergencePattern.SelectedValue, "Int32", "In");
            // Configuration orgs and match are raw drop-down values.
            spParam[334] = obj_db.dbParameter("@config_orgs", ddl_createconfig.SelectedValue, "String", "In");
            spParam[335] = obj_db.dbParameter("@config_match", ddl_Matchconfig.SelectedValue, "String", "In");
            // attribute16 to attribute30 are always empty strings.
            spParam[336] = obj_db.dbParameter("@attribute16", Convert.DBNull.ToString(), "String", "In");
            spParam[337] = obj_db.dbParameter("@attribute17", Convert.DBNull.ToString(), "String", "In");
            spParam[338] = obj_db.dbParameter("@attribute18", Convert.DBNull.ToString(), "String", "In");
            spParam[339] = obj_db.dbParameter("@attribute19", Convert.DBNull.ToString(), "String", "In");
            spParam[340] = obj_db.dbParameter("@attribute20", Convert.DBNull.ToString(), "String", "In");
            spParam[341] = obj_db.dbParameter("@attribute21", Convert.DBNull.ToString(), "String", "In");
            spParam[342] = obj_db.dbParameter("@attribute22", Convert.DBNull.ToString(), "String", "In");
            spParam[343] = obj_db.dbParameter("@attribute23", Convert.DBNull.ToString(), "String", "In");
            spParam[344] = obj_db.dbParameter("@attribute24", Convert.DBNull.ToString(), "String", "In");
            spParam[345] = obj_db.dbParameter("@attribute25", Convert.DBNull.ToString(), "String", "In");
            spParam[346] = obj_db.dbParameter("@attribute26", Convert.DBNull.ToString(), "String", "In");
            spParam[347] = obj_db.dbParameter("@attribute27", Convert.DBNull.ToString(), "String", "In");
            spParam[348] = obj_db.dbParameter("@attribute28", Convert.DBNull.ToString(), "String", "In");
            spParam[349] = obj_db.dbParameter("@attribute29", Convert.DBNull.ToString(), "String", "In");
            spParam[350] = obj_db.dbParameter("@attribute30", Convert.DBNull.ToString(), "String", "In");
            // The CAS number and the child lot prefix are free text; the child lot starting number
            // goes through the empty test as Int32.
            spParam[351] = obj_db.dbParameter("@cas_Number", txt_CasNumber.Text, "String", "In");
            spParam[352] = obj_db.dbParameter("@child_lot_flag", chk_childlotenb.Checked == true ? "Y" : "N", "String", "In");
            spParam[353] = obj_db.dbParameter("@child_lot_prefix", txt_prefx.Text, "String", "In");
            spParam[354] = obj_db.dbParameter("@child_lot_starting_Number", txt_start_num.Text == "" ? System.Convert.DBNull.ToString() : txt_start_num.Text, "Int32", "In");
            // Format validation and copy lot attributes are Y/N flags restored by GetAll.
            spParam[355] = obj_db.dbParameter("@child_lot_validation_flag", chk_frmtVal.Checked == true ? "Y" : "N", "String", "In");
            spParam[356] = obj_db.dbParameter("@copy_lot_attribute_flag", chk_cpLotAtt.Checked == true ? "Y" : "N", "String", "In");
            // The default grade is free text, and the expiration action code is a raw drop-down
            // value.
            spParam[357] = obj_db.dbParameter("@default_grade", txt_Gradedefault.Text, "String", "In");
            spParam[358] = obj_db.dbParameter("@expiration_action_code", ddl_ExpirationAction.SelectedValue, "String", "In");
            // The expiration interval is Int32 text restored from EXPIRATION_ACTION_INTERVAL.
            spParam[359] = obj_db.dbParameter("@expiration_action_interval", txt_ExpirationInternal.Text == "" ? System.Convert.DBNull.ToString() : txt_ExpirationInternal.Text, "Int32", "In");
            spParam[360] = obj_db.dbParameter("@grade_control_flag", chk_Gradecontrol.Checked == true ? "Y" : "N", "String", "In");
            // Hold and maturity days are Int32 text, and the hazardous and lot-divisible flags are
            // Y/N.
            spParam[361] = obj_db.dbParameter("@hazardous_material_flag", chk_Hazdosmaterial.Checked == true ? "Y" : "N", "String", "In");
            spParam[362] = obj_db.dbParameter("@hold_days", txt_Holddays.Text == "" ? System.Convert.DBNull.ToString() : txt_Holddays.Text, "Int32", "In");
            spParam[363] = obj_db.dbParameter("@lot_divisible_flag", chk_LotSub.Checked == true ? "Y" : "N", "String", "In");
            spParam[364] = obj_db.dbParameter("@maturity_days", txt_Matdays.Text == "" ? System.Convert.DBNull.ToString() : txt_Matdays.Text, "Int32", "In");
            // The parent-child generation value is a raw drop-down value.
            spParam[365] = obj_db.dbParameter("@parent_child_generation_flag", ddl_chld_gen.SelectedValue, "String", "In");
            // The process costing, execution and quality flags each come from their own checkbox.
            spParam[366] = obj_db.dbParameter("@process_costing_enabled_flag", chk_procosting.Checked == true ? "Y" : "N", "String", "In");
            spParam[367] = obj_db.dbParameter("@process_execution_enabled_flag", chk_proexe.Checked == true ? "Y" : "N", "String", "In");
            spParam[368] = obj_db.dbParameter("@process_quality_enabled_flag", chk_proqual.Checked == true ? "Y" : "N", "String", "In");
            // Locator ids are typed text sent as Int32, while subinventory codes come from hidden
            // fields filled by the SUB_INV lookups.
            spParam[369] = obj_db.dbParameter("@process_supply_locator_id", txt_supp_loc.Text == "" ? System.Convert.DBNull.ToString() : txt_supp_loc.Text, "Int32", "In");
            spParam[370] = obj_db.dbParameter("@process_supply_subinventory", hid_supp_sub.Value, "String", "In");
            spParam[371] = obj_db.dbParameter("@process_yield_locator_id", txt_yieldloc.Text == "" ? System.Convert.DBNull.ToString() : txt_yieldloc.Text, "Int32", "In");
            spParam[372] = obj_db.dbParameter("@process_yield_subinventory", hid_yeild_sub.Value, "String", "In");
            spParam[373] = obj_db.dbParameter("@recipe_enabled_flag", chk_recenabled.Checked == true ? "Y" : "N", "String", "In");
            // The retest interval is Int32 text; the charge periodicity code is free text.
            spParam[374] = obj_db.dbParameter("@retest_interval", txt_RetestIntervel.Text == "" ? System.Convert.DBNull.ToString() : txt_RetestIntervel.Text, "Int32", "In");
            spParam[375] = obj_db.dbParameter("@charge_periodicity_code", txt_chrg_prd.Text, "String", "In");
            // Repair lead time and yield are Int32 text restored from repair_leadtime and
            // repair_yield.
            spParam[376] = obj_db.dbParameter("@repair_leadtime", txt_Repiarleadtime.Text == "" ? System.Convert.DBNull.ToString() : txt_Repiarleadtime.Text, "Int32", "In");
            spParam[377] = obj_db.dbParameter("@repair_yield", txt_repairyield.Text == "" ? System.Convert.DBNull.ToString() : txt_repairyield.Text, "Int32", "In");
            spParam[378] = obj_db.dbParameter("@preposition_point", chk_prepositionpoint.Checked == true ? "Y" : "N", "String", "In");
            // The repair program and subcontracting component are Int32 codes from drop-downs.
            spParam[379] = obj_db.dbParameter("@repair_program", ddl_rpr_prg.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_rpr_prg.SelectedValue, "Int32", "In");
            spParam[380] = obj_db.dbParameter("@subcontracting_component", ddl_Subcontracting.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Subcontracting.SelectedValue, "Int32", "In");
            // Outsourced assembly uses 1/2, and GetAll ticks chk_Outside only for 1.
            spParam[381] = obj_db.dbParameter("@outsourced_assembly", chk_Outside.Checked == true ? "1" : "2", "Int32", "In");
            // The master-item context, trade item and style columns are always empty.
            spParam[382] = obj_db.dbParameter("@ego_master_items_dff_ctx", Convert.DBNull.ToString(), "String", "In");
            spParam[383] = obj_db.dbParameter("@gdsn_outbound_enabled_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[384] = obj_db.dbParameter("@trade_item_descriptor", Convert.DBNull.ToString(), "String", "In");
            spParam[385] = obj_db.dbParameter("@style_item_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[386] = obj_db.dbParameter("@style_item_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[387] = obj_db.dbParameter("@last_submitted_nir_id", Convert.DBNull.ToString(), "Int32", "In");
            // The default material status is an Int32 code from ddl_dflt_mat_status.
            spParam[388] = obj_db.dbParameter("@default_material_status_id", ddl_dflt_mat_status.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_dflt_mat_status.SelectedValue, "Int32", "In");
            // global_attribute11 to global_attribute20 are always empty strings.
            spParam[389] = obj_db.dbParameter("@global_attribute11", Convert.DBNull.ToString(), "String", "In");
            spParam[390] = obj_db.dbParameter("@global_attribute12", Convert.DBNull.ToString(), "String", "In");
            spParam[391] = obj_db.dbParameter("@global_attribute13", Convert.DBNull.ToString(), "String", "In");
            spParam[392] = obj_db.dbParameter("@global_attribute14", Convert.DBNull.ToString(), "String", "In");
            spParam[393] = obj_db.dbParameter("@global_attribute15", Convert.DBNull.ToString(), "String", "In");
            spParam[394] = obj_db.dbParameter("@global_attribute16", Convert.DBNull.ToString(), "String", "In");
            spParam[395] = obj_db.dbParameter("@global_attribute17", Convert.DBNull.ToString(), "String", "In");
            spParam[396] = obj_db.dbParameter("@global_attribute18", Convert.DBNull.ToString(), "String", "In");
            spParam[397] = obj_db.dbParameter("@global_attribute19", Convert.DBNull.ToString(), "String", "In");
            spParam[398] = obj_db.dbParameter("@global_attribute20", Convert.DBNull.ToString(), "String", "In");
            // The long description fills the last slot, 400.
            spParam[400] = obj_db.dbParameter("@long_description", txt_Long_Desc.Text, "String", "In");
            spParam[88] = obj_db.dbParameter("@allow_unordered_receipts_flag", ddl_Allowunorderd.SelectedValue == "" ? System.Convert.DBNull.ToString() : ddl_Allowunorderd.SelectedValue, "String", "In");
            spParam[89] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            // @POUT is the only Out parameter. It starts as 0, and the value the procedure assigns
            // is what the call reads back.
            spParam[399] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

            // The third argument, 399 as a double, is the index of @POUT in spParam. The string
            // the helper returns becomes ItemID, so after a save ItemID holds the id the procedure
            // reported.
            ItemID.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_MTL_SYSTEM_ITEMS_B", spParam, 399d);
        }
        /// <summary>
        /// Loads one item by ItemID and copies the first row into the controls, the reverse of DML.
        /// Ids go into hidden fields, and their display text, returned by the procedure under names
        /// such as OrgName, UOM, SecUOM and the *_desc columns, goes into the text boxes beside
        /// them. Flags are decoded by comparing with Y or 1. With no rows the controls keep their
        /// empty first-load state.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            // ItemID holds the decrypted query-string id that Page_Load set just before this call.
            spParam[0] = obj_db.dbParameter("@inventory_item_id", ItemID.Value, "String", "In");
            // Only the first table and its first row are used; any further rows or tables are
            // ignored.
            ds = obj_db.Local_GetDataSetSP("SP_Getall_SLC_MTL_SYSTEM_ITEMS_B", spParam);
            if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // OrgID is the hidden id DML sends as @organization_id, and txt_Orgname gets the
                // procedure's OrgName text; this is the pair btn_lov_Org_Click also fills.
                OrgID.Value = ds.Tables[0].Rows[0]["organization_id"].ToString();
                txt_Orgname.Text = ds.Tables[0].Rows[0]["OrgName"].ToString();
                // DataRow looks columns up by name and falls back to a case-insensitive match, so
                // names such as TRACKING_QUANTITY_IND and segment1 both resolve. A name the result
                // lacks makes the indexer throw.
                txt_Item.Text = ds.Tables[0].Rows[0]["segment1"].ToString();
                // Each flag is ticked only for the exact string Y. A database null reads as an
                // empty string through DBNull.ToString(), so a null column shows unticked.
                chk_oetransactable.Checked = ds.Tables[0].Rows[0]["so_transactions_flag"].ToString() == "Y" ? true : false;
                chk_EnableServicebilling.Checked = ds.Tables[0].Rows[0]["material_billable_flag"].ToString() == "Y" ? true : false;
                chk_InternalOrd.Checked = ds.Tables[0].Rows[0]["internal_order_flag"].ToString() == "Y" ? true : false;



                chk_proexe.Checked = ds.Tables[0].Rows[0]["process_execution_enabled_flag"].ToString() == "Y" ? true : false;
                chk_TracinInstall.Checked = ds.Tables[0].Rows[0]["comms_nl_trackable_flag"].ToString() == "Y" ? true : false;

                // Text boxes receive the column text directly, so a null column leaves the box
                // empty, and a saved empty box goes back out as an empty string.
                txt_Days1.Text = ds.Tables[0].Rows[0]["planning_time_fence_days"].ToString();
                txt_Durations.Text = ds.Tables[0].Rows[0]["service_duration"].ToString();
                // Period code and coverage schedule go into hidden fields only; DML reads them
                // back from the same fields.
                hid_dur_pr.Value = ds.Tables[0].Rows[0]["service_duration_period_code"].ToString();
                hid_temp.Value = ds.Tables[0].Rows[0]["coverage_schedule_id"].ToString();
                hid_Payterms.Value = ds.Tables[0].Rows[0]["payment_terms_id"].ToString();
                // The description restored here is the field btn_save_Click requires.
                txt_Desc.Text = ds.Tables[0].Rows[0]["Description"].ToString();

                hid_UOMID.Value = ds.Tables[0].Rows[0]["primary_unit_of_measure"].ToString();
                // When the list has items, the SelectedValue setter throws
                // ArgumentOutOfRangeException for a value not among them. That includes the empty
                // string a null column yields whenever no item has value "".
                ddl_tracking.SelectedValue = ds.Tables[0].Rows[0]["TRACKING_QUANTITY_IND"].ToString();
                ddl_pricing.SelectedValue = ds.Tables[0].Rows[0]["ont_pricing_qty_source"].ToString();
                // The secondary unit id and its SecUOM text restore the pair the secondary lookup
                // fills.
                HID_UOMSEC.Value = ds.Tables[0].Rows[0]["secondary_uom_code"].ToString();
                txt_Secendory.Text = ds.Tables[0].Rows[0]["SecUOM"].ToString();


                // The routing, ship-to and tolerance values follow the same assignments; each
                // drop-down needs the stored code among its items.
                ddl_Recieptrouting.SelectedValue = ds.Tables[0].Rows[0]["receiving_routing_id"].ToString();
                ddl_Enforceshipto.SelectedValue = ds.Tables[0].Rows[0]["enforce_ship_to_location_code"].ToString();
                txt_TolerencesActions.Text = ds.Tables[0].Rows[0]["qty_rcv_tolerance"].ToString();
                txt_Veriable.Text = ds.Tables[0].Rows[0]["variable_lead_time"].ToString();
                txt_primary.Text = ds.Tables[0].Rows[0]["UOM"].ToString();

                txt_Fixed.Text = ds.Tables[0].Rows[0]["fixed_lead_time"].ToString();

                txt_StatpreifixSerials.Text = ds.Tables[0].Rows[0]["auto_serial_alpha_prefix"].ToString();
                txt_Cumulativemanu.Text = ds.Tables[0].Rows[0]["cum_manufacturing_lead_time"].ToString();

                // ddl_Default takes secondary_default_ind, the value DML sends from it as
                // @secondary_default_ind.
                ddl_Default.SelectedValue = ds.Tables[0].Rows[0]["secondary_default_ind"].ToString();
                txt_defaultshippingorg.Text = ds.Tables[0].Rows[0]["default_shipping_org"].ToString();
                txt_Devfactor_Plus.Text = ds.Tables[0].Rows[0]["dual_uom_deviation_high"].ToString();
                txt_Devfactor_Minus.Text = ds.Tables[0].Rows[0]["dual_uom_deviation_low"].ToString();
                txt_Long_Desc.Text = ds.Tables[0].Rows[0]["long_description"].ToString();
                txt_Useritemtype.Text = ds.Tables[0].Rows[0]["item_type"].ToString();
                // The item status text and the service delay go back into the boxes DML reads them
                // from.
                txt_Itemstatus.Text = ds.Tables[0].Rows[0]["INVENTORY_ITEM_STATUS_CODE"].ToString();
                txt_Startingdelay.Text = ds.Tables[0].Rows[0]["service_starting_delay"].ToString();
                chk_Gradecontrol.Checked = ds.Tables[0].Rows[0]["grade_control_flag"].ToString() == "Y" ? true : false;

                ddl_Inventoryplanmethod.SelectedValue = ds.Tables[0].Rows[0]["inventory_planning_code"].ToString();
                chk_Event.Checked = ds.Tables[0].Rows[0]["event_flag"].ToString() == "Y" ? true : false;
                ddl_chld_gen.SelectedValue = ds.Tables[0].Rows[0]["parent_child_generation_flag"].ToString();
                // ddl_dflt_mat_status needs the stored id among its items for this assignment.
                ddl_dflt_mat_status.SelectedValue = ds.Tables[0].Rows[0]["default_material_status_id"].ToString();
                ddl_toleracnetype.SelectedValue = ds.Tables[0].Rows[0]["overcompletion_tolerance_type"].ToString();
                ddl_Conitemtype.SelectedValue = ds.Tables[0].Rows[0]["contract_item_type_code"].ToString();
                chk_EnblCont.Checked = ds.Tables[0].Rows[0]["serviceable_product_flag"].ToString() == "Y" ? true : false;
                chk_frmtVal.Checked = ds.Tables[0].Rows[0]["child_lot_validation_flag"].ToString() == "Y" ? true : false;
                chk_cpLotAtt.Checked = ds.Tables[0].Rows[0]["copy_lot_attribute_flag"].ToString() == "Y" ? true : false;
                chk_childlotenb.Checked = ds.Tables[0].Rows[0]["child_lot_flag"].ToString() == "Y" ? true : false;
                txt_prefx.Text = ds.Tables[0].Rows[0]["child_lot_prefix"].ToString();
                txt_start_num.Text = ds.Tables[0].Rows[0]["child_lot_starting_Number"].ToString();
                chk_LotSpltEnb.Checked = ds.Tables[0].Rows[0]["lot_split_enabled"].ToString() == "Y" ? true : false;
                chk_lotMrg.Checked = ds.Tables[0].Rows[0]["lot_merge_enabled"].ToString() == "Y" ? true : false;

                // List price, price tolerance and rounding factor refill their text boxes, while
                // the UN number and asset category refill hidden fields.
                txt_listprice.Text = ds.Tables[0].Rows[0]["list_price_per_unit"].ToString();
                txt_Pricetolr.Text = ds.Tables[0].Rows[0]["price_tolerance_percent"].ToString();
                hid_Unnumber.Value = ds.Tables[0].Rows[0]["un_NUMber_id"].ToString();
                hid_Assetcat.Value = ds.Tables[0].Rows[0]["asset_category_id"].ToString();
                txt_RoundingFactors.Text = ds.Tables[0].Rows[0]["rounding_factor"].ToString();


                chk_lotTrnsEnb.Checked = ds.Tables[0].Rows[0]["lot_translate_enabled"].ToString() == "Y" ? true : false;
                chk_EnbleDef.Checked = ds.Tables[0].Rows[0]["defect_tracking_on_flag"].ToString() == "Y" ? true : false;
                chk_LotSub.Checked = ds.Tables[0].Rows[0]["lot_divisible_flag"].ToString() == "Y" ? true : false;

                // The planner code goes to the hidden field that DML saves, and the planner_desc
                // text at 1153 goes to the visible box.
                hid_Planner.Value = ds.Tables[0].Rows[0]["planner_code"].ToString();

                txt_Leadtimelotsize.Text = ds.Tables[0].Rows[0]["lead_time_lot_size"].ToString();

                txt_Planner.Text = ds.Tables[0].Rows[0]["planner_desc"].ToString();
                // The exception set code and its description restore the pair
                // btn_Exceptionset_Click fills.
                hid_Exceptionset.Value = ds.Tables[0].Rows[0]["planning_exception_set"].ToString();
                txt_Exceptionset.Text = ds.Tables[0].Rows[0]["planning_exception_desc"].ToString();

                txt_Days2.Text = ds.Tables[0].Rows[0]["demand_time_fence_days"].ToString();
                txt_Overreturn.Text = ds.Tables[0].Rows[0]["over_return_tolerance"].ToString();

                // Back-orderable, indivisible and activation flags decode Y into ticked.
                chk_BackOrderable.Checked = ds.Tables[0].Rows[0]["back_orderable_flag"].ToString() == "Y" ? true : false;
                chk_ominvisible.Checked = ds.Tables[0].Rows[0]["indivisible_flag"].ToString() == "Y" ? true : false;
                chk_EnableProvis.Checked = ds.Tables[0].Rows[0]["comms_activation_reqd_flag"].ToString() == "Y" ? true : false;

                chk_Shipppable.Checked = ds.Tables[0].Rows[0]["shippable_item_flag"].ToString() == "Y" ? true : false;
                chk_Customer.Checked = ds.Tables[0].Rows[0]["customer_order_flag"].ToString() == "Y" ? true : false;
                // ddl_hzrd holds the list BindHazardClass bound, so the stored hazard_class_id
                // must exist in that list.
                ddl_hzrd.SelectedValue = ds.Tables[0].Rows[0]["hazard_class_id"].ToString();

                // Both time fence code lists need the stored codes among their items.
                ddl_DemandtimeF.SelectedValue = ds.Tables[0].Rows[0]["demand_time_fence_code"].ToString();

                ddl_Planningtimefence.SelectedValue = ds.Tables[0].Rows[0]["planning_time_fence_code"].ToString();
                // ddl_Allowexpress takes the stored flag value directly, not a Y/N decode.
                ddl_Allowexpress.SelectedValue = ds.Tables[0].Rows[0]["allow_express_delivery_flag"].ToString();
                chk_Purchaed.Checked = ds.Tables[0].Rows[0]["purchasing_item_flag"].ToString() == "Y" ? true : false;


                chk_Purchaeable.Checked = ds.Tables[0].Rows[0]["purchasing_enabled_flag"].ToString() == "Y" ? true : false;
                chk_UsedApprovedSupplier.Checked = ds.Tables[0].Rows[0]["must_use_approved_vendor_flag"].ToString() == "Y" ? true : false;
                chk_Allowdescupdate.Checked = ds.Tables[0].Rows[0]["allow_item_desc_update_flag"].ToString() == "Y" ? true : false;
                // Receipt quantity exception and web status are restored as raw list values.
                ddl_Actionsovver.SelectedValue = ds.Tables[0].Rows[0]["qty_rcv_exception_code"].ToString();
                ddl_Webstatus.SelectedValue = ds.Tables[0].Rows[0]["web_status"].ToString();
                // outsourced_assembly uses the 1/2 encoding, so only 1 ticks the box.
                chk_Outside.Checked = ds.Tables[0].Rows[0]["outsourced_assembly"].ToString() == "1" ? true : false;

                chk_outsideitems.Checked = ds.Tables[0].Rows[0]["outside_operation_flag"].ToString() == "Y" ? true : false;
                chk_Orderableweb.Checked = ds.Tables[0].Rows[0]["orderable_on_web_flag"].ToString() == "Y" ? true : false;

                // The order quantities, license quantity and order cost go back into text boxes as
                // stored.
                txt_minorder.Text = ds.Tables[0].Rows[0]["minimum_order_quantity"].ToString();
                txt_minlicqty.Text = ds.Tables[0].Rows[0]["minimum_license_quantity"].ToString();
                txt_order.Text = ds.Tables[0].Rows[0]["order_cost"].ToString();
                txt_Maxorder.Text = ds.Tables[0].Rows[0]["maximum_order_quantity"].ToString();
                chk_Electrical.Checked = ds.Tables[0].Rows[0]["electronic_flag"].ToString() == "Y" ? true : false;

                // ddl_Makeorbuy needs the stored make/buy code among its items.
                ddl_Makeorbuy.SelectedValue = ds.Tables[0].Rows[0]["planning_make_buy_code"].ToString();

                // Expense, encumbrance and yield subinventory each restore a hidden value plus the
                // description the procedure returns with it.
                hid_Expenseaccount.Value = ds.Tables[0].Rows[0]["expense_account"].ToString();
                hid_yeild_sub.Value = ds.Tables[0].Rows[0]["process_yield_subinventory"].ToString();
                txt_Yeildsub.Text = ds.Tables[0].Rows[0]["process_yield_subinventory_desc"].ToString();
                txt_ExpenseAccount.Text = ds.Tables[0].Rows[0]["exp_acc_desc"].ToString();
                hid_Encumberance.Value = ds.Tables[0].Rows[0]["encumbrance_account"].ToString();
                txt_Encumberance.Text = ds.Tables[0].Rows[0]["encumbrance_desc"].ToString();
                txt_Undershippment.Text = ds.Tables[0].Rows[0]["under_shipment_tolerance"].ToString();
                // The source type list, source organization id and source subinventory code
                // restore the sourcing fields.
                ddl_Sourcetype.SelectedValue = ds.Tables[0].Rows[0]["source_type"].ToString();
                hid_SourceORG.Value = ds.Tables[0].Rows[0]["source_organization_id"].ToString();
                hid_Sourcesubinventory.Value = ds.Tables[0].Rows[0]["source_subinventory"].ToString();
                // The safety stock method and instance class drop-downs take their stored values.
                ddl_nonmrpmethod.SelectedValue = ds.Tables[0].Rows[0]["mrp_safety_stock_code"].ToString();
                ddl_inst_cls.SelectedValue = ds.Tables[0].Rows[0]["ib_item_instance_class"].ToString();

                // The service request and recovered-part lists take raw stored codes.
                ddl_Servicerequest.SelectedValue = ds.Tables[0].Rows[0]["serv_req_enabled_code"].ToString();
                ddl_recpartdisp.SelectedValue = ds.Tables[0].Rows[0]["recovered_part_disp_code"].ToString();



                // The fixed lot multiplier and acceptable rate decrease refill their text boxes.
                txt_Fixlotmulti.Text = ds.Tables[0].Rows[0]["fixed_lot_multiplier"].ToString();

                txt_Acceptablerates.Text = ds.Tables[0].Rows[0]["acceptable_rate_decrease"].ToString();
                // full_lead_time goes into txt_processing, the box DML sends as @full_lead_time.
                txt_processing.Text = ds.Tables[0].Rows[0]["full_lead_time"].ToString();
                txt_preprocessing.Text = ds.Tables[0].Rows[0]["preprocessing_lead_time"].ToString();
                // Build-in-WIP, pick components and invoice-enabled decode Y into ticked.
                chk_Buildinwip.Checked = ds.Tables[0].Rows[0]["build_in_wip_flag"].ToString() == "Y" ? true : false;
                chk_pickcomponent.Checked = ds.Tables[0].Rows[0]["pick_components_flag"].ToString() == "Y" ? true : false;
                Chk_Invoiceenabale.Checked = ds.Tables[0].Rows[0]["invoice_enabled_flag"].ToString() == "Y" ? true : false;

                // asset_creation_code is compared with Y, matching how DML writes it.
                chk_fix_ast.Checked = ds.Tables[0].Rows[0]["asset_creation_code"].ToString() == "Y" ? true : false;
                chk_recenabled.Checked = ds.Tables[0].Rows[0]["recipe_enabled_flag"].ToString() == "Y" ? true : false;

                // This if/else gives the same result as the ternary form used elsewhere.
                if (ds.Tables[0].Rows[0]["inventory_item_flag"].ToString() == "Y")
                {
                    chk_InventoryItem.Checked = true;
                }
                else
                {
                    chk_InventoryItem.Checked = false;
                }
                // REVISION_QTY_CONTROL_CODE is a 1/2 code, so the test is against "1".
                if (ds.Tables[0].Rows[0]["REVISION_QTY_CONTROL_CODE"].ToString() == "1")
                {
                    chk_Revision.Checked = true;
                }
                else
                {
                    chk_Revision.Checked = false;
                }
                // Stockable decodes Y like the other flags.
                if (ds.Tables[0].Rows[0]["stock_enabled_flag"].ToString() == "Y")
                {
                    Chk_Stockable.Checked = true;
                }
                else
                {
                    Chk_Stockable.Checked = false;
                }
                // The reservable type is stored as 1 or 2, as DML sends it, so "1" means ticked.
                if (ds.Tables[0].Rows[0]["RESERVABLE_TYPE"].ToString() == "1")
                {
                    chk_reserve.Checked = true;
                }
                else
                {
                    chk_reserve.Checked = false;
                }
                // The shortage-check flag decodes Y into ticked.
                if (ds.Tables[0].Rows[0]["check_shortages_flag"].ToString() == "Y")
                {
                    chk_CheckMaterial.Checked = true;
                }
                else
                {
                    chk_CheckMaterial.Checked = false;
                }

                // The ATP component value goes into its list, and the ATP rule id goes into the
                // hidden field DML reads.
                ddl_atpcomponents.SelectedValue = ds.Tables[0].Rows[0]["atp_components_flag"].ToString();
                hid_Atprule.Value = ds.Tables[0].Rows[0]["atp_rule_id"].ToString();
                // ddl_Picingrule is bound by BindRules, so picking_rule_id must be one of the RULE
                // ids or empty.
                ddl_Picingrule.SelectedValue = ds.Tables[0].Rows[0]["picking_rule_id"].ToString();

                // Assemble-to-order decodes from replenish_to_order_flag.
                chk_asstoorder.Checked = ds.Tables[0].Rows[0]["replenish_to_order_flag"].ToString() == "Y" ? true : false;

                // The slack penalty and tolerance value refill their text boxes.
                txt_Operationdslack.Text = ds.Tables[0].Rows[0]["operation_slack_penalty"].ToString();

                txt_Tolervalue.Text = ds.Tables[0].Rows[0]["overcompletion_tolerance_value"].ToString();

                // ddl_ConvergencePattern needs the stored code among its items.
                ddl_ConvergencePattern.SelectedValue = ds.Tables[0].Rows[0]["convergence"].ToString();
                // rounding_control_type is a 1/2 code, so only 1 ticks the box.
                chk_roundorderquantities.Checked = ds.Tables[0].Rows[0]["rounding_control_type"].ToString() == "1" ? true : false;
                // cjhk_Invoicable is used as named; it pairs with invoiceable_item_flag both here
                // and in DML.
                cjhk_Invoicable.Checked = ds.Tables[0].Rows[0]["invoiceable_item_flag"].ToString() == "Y" ? true : false;
                chk_procosting.Checked = ds.Tables[0].Rows[0]["process_costing_enabled_flag"].ToString() == "Y" ? true : false;

                // Preposition point and hazardous material decode Y into ticked.
                chk_prepositionpoint.Checked = ds.Tables[0].Rows[0]["preposition_point"].ToString() == "Y" ? true : false;
                chk_Hazdosmaterial.Checked = ds.Tables[0].Rows[0]["hazardous_material_flag"].ToString() == "Y" ? true : false;

                // ddl_ReduceMPS takes the stored auto_reduce_mps code.
                ddl_ReduceMPS.SelectedValue = ds.Tables[0].Rows[0]["auto_reduce_mps"].ToString();

                // txt_Day4 receives substitution_window_code, the value DML sends from it.
                txt_Day4.Text = ds.Tables[0].Rows[0]["substitution_window_code"].ToString();

                // The WIP locator and cumulative total lead time go back into text boxes.
                txt_Locator.Text = ds.Tables[0].Rows[0]["wip_supply_locator_id"].ToString();
                txt_Cumulativetotal.Text = ds.Tables[0].Rows[0]["cumulative_total_lead_time"].ToString();

                // The process yield and supply locator ids go into text boxes, matching how DML
                // reads them.
                txt_yieldloc.Text = ds.Tables[0].Rows[0]["process_yield_locator_id"].ToString();
                txt_supp_loc.Text = ds.Tables[0].Rows[0]["process_supply_locator_id"].ToString();
                // Repair lead time, rate increase, shrinkage and the CAS number refill their
                // boxes.
                txt_Repiarleadtime.Text = ds.Tables[0].Rows[0]["repair_leadtime"].ToString();
                txt_Acceptablerate.Text = ds.Tables[0].Rows[0]["acceptable_rate_increase"].ToString();
                txt_Shirinkage.Text = ds.Tables[0].Rows[0]["shrinkage_rate"].ToString();
                txt_CasNumber.Text = ds.Tables[0].Rows[0]["cas_Number"].ToString();
                // The subcontracting, shelf-life and WIP supply type lists need the stored codes
                // among their items.
                ddl_Subcontracting.SelectedValue = ds.Tables[0].Rows[0]["subcontracting_component"].ToString();
                ddl_Control.SelectedValue = ds.Tables[0].Rows[0]["SHELF_LIFE_CODE"].ToString();
                ddl_Types.SelectedValue = ds.Tables[0].Rows[0]["wip_supply_type"].ToString();
                // Safety stock percent and maximum inventory days go back into text boxes.
                txt_Percent.Text = ds.Tables[0].Rows[0]["mrp_safety_stock_percent"].ToString();
                txt_maximuminventory.Text = ds.Tables[0].Rows[0]["days_max_inv_supply"].ToString();
                // The invoicing rule code and its description restore the pair
                // btn_Invoicingrule_Click fills.
                hid_Invoicingrule.Value = ds.Tables[0].Rows[0]["invoicing_rule_id"].ToString();
                txt_InvoicingRule.Text = ds.Tables[0].Rows[0]["invoicing_rule_desc"].ToString();
                // The accounting rule id is restored to its hidden field only.
                hid_accountingrule.Value = ds.Tables[0].Rows[0]["accounting_rule_id"].ToString();

                // CYCLE_COUNT_ENABLED_FLAG is decoded into Chk_EnbuyerName, the checkbox DML reads
                // for that flag.
                if (ds.Tables[0].Rows[0]["CYCLE_COUNT_ENABLED_FLAG"].ToString() == "Y")
                {
                    Chk_EnbuyerName.Checked = true;
                }
                else
                {
                    Chk_EnbuyerName.Checked = false;
                }

                // The restrict codes use 1/2, so the test is against "1".
                if (ds.Tables[0].Rows[0]["RESTRICT_SUBINVENTORIES_CODE"].ToString() == "1")
                {
                    chk_ressubinventory.Checked = true;
                }
                else
                {
                    chk_ressubinventory.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["RESTRICT_LOCATORS_CODE"].ToString() == "1")
                {
                    chk_Restrictlocator.Checked = true;
                }
                else
                {
                    chk_Restrictlocator.Checked = false;
                }

                // The default source type and MRP planning method take raw stored values.
                ddl_Defaultsosource.SelectedValue = ds.Tables[0].Rows[0]["default_so_source_type"].ToString();
                ddl_planningmethod.SelectedValue = ds.Tables[0].Rows[0]["mrp_planning_code"].ToString();

                // Carrying cost, overshipment tolerance and repair yield refill their text boxes.
                txt_Carrying.Text = ds.Tables[0].Rows[0]["carrying_cost"].ToString();
                txt_overshippment.Text = ds.Tables[0].Rows[0]["over_shipment_tolerance"].ToString();
                txt_repairyield.Text = ds.Tables[0].Rows[0]["repair_yield"].ToString();


                // equipment_type uses 1/2.
                chk_Equipment.Checked = ds.Tables[0].Rows[0]["equipment_type"].ToString() == "1" ? true : false;

                // Downloadable, create supply and collateral decode Y into ticked.
                chk_Downloadable.Checked = ds.Tables[0].Rows[0]["downloadable_flag"].ToString() == "Y" ? true : false;
                chk_Createsupply.Checked = ds.Tables[0].Rows[0]["create_supply_flag"].ToString() == "Y" ? true : false;
                chk_CollateralItem.Checked = ds.Tables[0].Rows[0]["collateral_flag"].ToString() == "Y" ? true : false;

                // ddl_rpr_prg needs the stored repair program code among its items.
                ddl_rpr_prg.SelectedValue = ds.Tables[0].Rows[0]["repair_program"].ToString();

                // Budget exclusion and critical component use the 1/2 encoding.
                chk_exclude.Checked = ds.Tables[0].Rows[0]["exclude_from_budget_flag"].ToString() == "1" ? true : false;
                chk_ciriticalcom.Checked = ds.Tables[0].Rows[0]["critical_component_flag"].ToString() == "1" ? true : false;
                // Ship-model-complete decodes Y into ticked.
                chk_Shipmpdel.Checked = ds.Tables[0].Rows[0]["ship_model_complete_flag"].ToString() == "Y" ? true : false;

                // The volume unit id, the supply subinventory code and its description, and the
                // WIP supply subinventory restore hidden and visible pairs.
                hid_Volumeunitofmeasure.Value = ds.Tables[0].Rows[0]["volume_uom_code"].ToString();
                hid_supp_sub.Value = ds.Tables[0].Rows[0]["process_supply_subinventory"].ToString();
                txt_supplysub.Text = ds.Tables[0].Rows[0]["process_supply_subinventory_desc"].ToString();
                hid_Subinventoryshipp.Value = ds.Tables[0].Rows[0]["wip_supply_subinventory"].ToString();

                // The volume unit description and the target inventory days refill the visible
                // boxes.
                txt_VolunitofMeasure.Text = ds.Tables[0].Rows[0]["volume_uom_desc"].ToString();
                txt_targetinventory.Text = ds.Tables[0].Rows[0]["days_tgt_inv_supply"].ToString();
                txt_Unitvolume.Text = ds.Tables[0].Rows[0]["unit_volume"].ToString();
                // The dimension unit id and description restore the pair the dimensions lookup
                // fills, followed by the three measurements.
                hid_dimentionsuom.Value = ds.Tables[0].Rows[0]["dimension_uom_code"].ToString();
                txt_dimentionsuom.Text = ds.Tables[0].Rows[0]["dimension_uom_desc"].ToString();
                txt_Length.Text = ds.Tables[0].Rows[0]["unit_length"].ToString();
                txt_Width.Text = ds.Tables[0].Rows[0]["unit_width"].ToString();
                txt_Hieght.Text = ds.Tables[0].Rows[0]["unit_height"].ToString();

                // The weight unit id and description restore the weight lookup's pair.
                hid_weightUOM.Value = ds.Tables[0].Rows[0]["weight_uom_code"].ToString();
                txt_WeightUOM.Text = ds.Tables[0].Rows[0]["weight_uom_desc"].ToString();
                // Late-receipt days and the two close tolerances refill their text boxes.
                txt_Dayslate.Text = ds.Tables[0].Rows[0]["days_late_receipt_allowed"].ToString();
                txt_Invoiceclose.Text = ds.Tables[0].Rows[0]["invoice_close_tolerance"].ToString();
                txt_Recclosetol.Text = ds.Tables[0].Rows[0]["receive_close_tolerance"].ToString();
                // Serial status, vehicle, lot status and financing decode Y into ticked.
                chk_serstatus.Checked = ds.Tables[0].Rows[0]["serial_status_enabled"].ToString() == "Y" ? true : false;
                chk_Vehicles.Checked = ds.Tables[0].Rows[0]["vehicle_item_flag"].ToString() == "Y" ? true : false;
                chk_lotstatusenb.Checked = ds.Tables[0].Rows[0]["lot_status_enabled"].ToString() == "Y" ? true : false;
                chk_Financingallowed.Checked = ds.Tables[0].Rows[0]["financing_allowed_flag"].ToString() == "Y" ? true : false;
                // Shelf life, retest and expiration values use the upper-case column names the
                // procedure returns.
                txt_Shelflifedays.Text = ds.Tables[0].Rows[0]["SHELF_LIFE_DAYS"].ToString();
                txt_RetestIntervel.Text = ds.Tables[0].Rows[0]["RETEST_INTERVAL"].ToString();
                txt_ExpirationInternal.Text = ds.Tables[0].Rows[0]["EXPIRATION_ACTION_INTERVAL"].ToString();
                ddl_ExpirationAction.SelectedValue = ds.Tables[0].Rows[0]["EXPIRATION_ACTION_CODE"].ToString();
                // release_time_fence_days goes into the ddl_Subwindows list, so the stored day
                // count must be one of its item values.
                ddl_Subwindows.SelectedValue = ds.Tables[0].Rows[0]["release_time_fence_days"].ToString();
                // The lot control list, lot prefix and starting number restore the lot numbering
                // fields.
                ddl_Controllot.SelectedValue = ds.Tables[0].Rows[0]["LOT_CONTROL_CODE"].ToString();
                txt_Startingperifix.Text = ds.Tables[0].Rows[0]["AUTO_LOT_ALPHA_PREFIX"].ToString();
                txt_StartingNumb.Text = ds.Tables[0].Rows[0]["START_AUTO_LOT_NUMBER"].ToString();
                // Maturity and hold days go back into text boxes.
                txt_Matdays.Text = ds.Tables[0].Rows[0]["MATURITY_DAYS"].ToString();
                txt_Holddays.Text = ds.Tables[0].Rows[0]["HOLD_DAYS"].ToString();
                // ddl_Locator needs the stored LOCATION_CONTROL_CODE among its items.
                ddl_Locator.SelectedValue = ds.Tables[0].Rows[0]["LOCATION_CONTROL_CODE"].ToString();
                txt_Negativemass.Text = ds.Tables[0].Rows[0]["NEGATIVE_MEASUREMENT_ERROR"].ToString();
                txt_Positive.Text = ds.Tables[0].Rows[0]["POSITIVE_MEASUREMENT_ERROR"].ToString();
                // Serial control and release fence code lists need the stored codes among their
                // items.
                ddl_Generations.SelectedValue = ds.Tables[0].Rows[0]["serial_Number_control_code"].ToString();
                ddl_Release.SelectedValue = ds.Tables[0].Rows[0]["release_time_fence_code"].ToString();
                // Internal-order-enabled and returnable decode Y into ticked.
                chk_InternalOrdEnable.Checked = ds.Tables[0].Rows[0]["internal_order_enabled_flag"].ToString() == "Y" ? true : false;
                chk_Returnable.Checked = ds.Tables[0].Rows[0]["returnable_flag"].ToString() == "Y" ? true : false;
                // return_inspection_requirement uses 1/2.
                chk_RMAinspection.Checked = ds.Tables[0].Rows[0]["return_inspection_requirement"].ToString() == "1" ? true : false;
                // The serial start, fixed order quantity, under-return tolerance and default grade
                // refill their boxes.
                txt_Serialsstarting.Text = ds.Tables[0].Rows[0]["START_AUTO_SERIAL_NUMBER"].ToString();
                txt_Fixorderqty.Text = ds.Tables[0].Rows[0]["fixed_order_quantity"].ToString();
                txt_underretuen.Text = ds.Tables[0].Rows[0]["under_return_tolerance"].ToString();
                txt_Gradedefault.Text = ds.Tables[0].Rows[0]["DEFAULT_GRADE"].ToString();
                txt_Marketprice.Text = ds.Tables[0].Rows[0]["market_price"].ToString();
                txt_Acceptableearlydays.Text = ds.Tables[0].Rows[0]["acceptable_early_days"].ToString();
                // trxt_Fixdaysupply is used as named; DML reads fixed_days_supply from the same
                // box.
                trxt_Fixdaysupply.Text = ds.Tables[0].Rows[0]["fixed_days_supply"].ToString();
                txt_Inventorycarry.Text = ds.Tables[0].Rows[0]["inventory_carry_penalty"].ToString();
                txt_Postprocessing.Text = ds.Tables[0].Rows[0]["postprocessing_lead_time"].ToString();
                txt_chrg_prd.Text = ds.Tables[0].Rows[0]["charge_periodicity_code"].ToString();
                // The ATP, forecast and continuous transfer lists take raw stored values.
                ddl_Checkatp.SelectedValue = ds.Tables[0].Rows[0]["atp_flag"].ToString();
                ddl_frcst.SelectedValue = ds.Tables[0].Rows[0]["ato_forecast_control"].ToString();
                ddl_cnt_org_t.SelectedValue = ds.Tables[0].Rows[0]["continous_transfer"].ToString();


                // Only a stored 1, 2 or 3 ticks a radio. For any other value, null included, all
                // three keep their state from markup.
                if (ds.Tables[0].Rows[0]["allowed_units_lookup_code"].ToString() == "1")
                {
                    rd_std.Checked = true;
                }
                else if (ds.Tables[0].Rows[0]["allowed_units_lookup_code"].ToString() == "2")
                {
                    rd_itm.Checked = true;
                }
                else if (ds.Tables[0].Rows[0]["allowed_units_lookup_code"].ToString() == "3")
                {
                    rd_bth.Checked = true;
                }

                // BOM-allowed decodes Y into ticked.
                if (ds.Tables[0].Rows[0]["BOM_ENABLED_FLAG"].ToString() == "Y")
                {
                    chk_bomallowed.Checked = true;
                }
                else
                {
                    chk_bomallowed.Checked = false;
                }
                // Auto-config and activity notification decode Y into ticked.
                if (ds.Tables[0].Rows[0]["AUTO_CREATED_CONFIG_FLAG"].ToString() == "Y")
                {
                    chk_AutoConfig.Checked = true;
                }
                else
                {
                    chk_AutoConfig.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["EAM_ACT_NOTIFICATION_FLAG"].ToString() == "Y")
                {
                    chk_Activitynoti.Checked = true;
                }
                else
                {
                    chk_Activitynoti.Checked = false;
                }

                // drp_planned_flag uses 1/2.
                chk_Displan.Checked = ds.Tables[0].Rows[0]["drp_planned_flag"].ToString() == "1" ? true : false;

                // The ATP calculation flag decodes Y into ticked.
                chk_Calculateatp.Checked = ds.Tables[0].Rows[0]["mrp_calculate_atp_flag"].ToString() == "Y" ? true : false;


                // The min-max quantities and bucket days refill their text boxes.
                txt_minimum.Text = ds.Tables[0].Rows[0]["min_minmax_quantity"].ToString();
                txt_Bucketdays.Text = ds.Tables[0].Rows[0]["safety_stock_bucket_days"].ToString();
                txt_Max.Text = ds.Tables[0].Rows[0]["max_minmax_quantity"].ToString();

                txt_Unitweight.Text = ds.Tables[0].Rows[0]["unit_weight"].ToString();
                // BOM item type and effectivity control are list values, and the base item id goes
                // into a text box.
                ddl_Bomitemtype.SelectedValue = ds.Tables[0].Rows[0]["BOM_ITEM_TYPE"].ToString();
                txt_Basemodel.Text= ds.Tables[0].Rows[0]["BASE_ITEM_id"].ToString();
                ddl_Effcontrol.SelectedValue = ds.Tables[0].Rows[0]["EFFECTIVITY_CONTROL"].ToString();
                // ddl_DivergencePattern needs the stored code among its items.
                ddl_DivergencePattern.SelectedValue = ds.Tables[0].Rows[0]["divergence"].ToString();

                // The configuration model type, orgs and match lists take raw stored values.
                ddl_confmodeltype.SelectedValue = ds.Tables[0].Rows[0]["CONFIG_MODEL_TYPE"].ToString();
                ddl_createconfig.SelectedValue= ds.Tables[0].Rows[0]["CONFIG_ORGS"].ToString();
                ddl_Matchconfig.SelectedValue = ds.Tables[0].Rows[0]["CONFIG_MATCH"].ToString();

                // The receipt exception, substitute, pegging, unit type, RFQ and taxable lists
                // take stored values directly.
                ddl_Actions.SelectedValue = ds.Tables[0].Rows[0]["receipt_days_exception_code"].ToString();
                ddl_Allowsubsitute.SelectedValue = ds.Tables[0].Rows[0]["allow_substitute_receipts_flag"].ToString();
                ddl_Pegging.SelectedValue = ds.Tables[0].Rows[0]["end_assembly_pegging_flag"].ToString();
                ddl_Unittype.SelectedValue = ds.Tables[0].Rows[0]["outside_operation_uom_type"].ToString();
                ddl_Rfqrequired.SelectedValue = ds.Tables[0].Rows[0]["rfq_required_flag"].ToString();
                ddl_Taxable.SelectedValue = ds.Tables[0].Rows[0]["taxable_flag"].ToString();



                // The purchasing tax code goes to the list and the tax code to the hidden field
                // DML reads.
                ddl_inp_tax_cls.SelectedValue = ds.Tables[0].Rows[0]["purchasing_tax_code"].ToString();
                hid_tacclasscode.Value = ds.Tables[0].Rows[0]["tax_code"].ToString();


                // The receipt-required and inspection lists take raw stored flags.
                ddl_Recreq.SelectedValue = ds.Tables[0].Rows[0]["receipt_required_flag"].ToString();
                ddl_Inspection.SelectedValue = ds.Tables[0].Rows[0]["inspection_required_flag"].ToString();
                txt_Overrun.Text = ds.Tables[0].Rows[0]["overrun_percentage"].ToString();
                chk_proqual.Checked = ds.Tables[0].Rows[0]["process_quality_enabled_flag"].ToString() == "Y" ? true : false;
                // The buyer id restores hid_defaultbuyer, which DML sends as @buyer_id.
                hid_defaultbuyer.Value = ds.Tables[0].Rows[0]["buyer_id"].ToString();
                // The unit of issue id and description restore the pair btn_Unitofissue_Click
                // fills.
                hid_Unitissue.Value = ds.Tables[0].Rows[0]["unit_of_issue"].ToString();
                txt_Unitofissue.Text = ds.Tables[0].Rows[0]["unit_of_issue_desc"].ToString();


                // The EAM item type list and the three activity code boxes are restored together.
                ddl_Assetitemtype.SelectedValue = ds.Tables[0].Rows[0]["EAM_ITEM_TYPE"].ToString();
                txt_Activitytype.Text = ds.Tables[0].Rows[0]["eam_activity_type_code"].ToString();
                txt_Activitycause.Text = ds.Tables[0].Rows[0]["eam_activity_cause_code"].ToString();
                txt_Activitysource.Text = ds.Tables[0].Rows[0]["eam_activity_source_code"].ToString();
                txt_DaysEarly.Text = ds.Tables[0].Rows[0]["days_early_receipt_allowed"].ToString();

                // Costing-enabled, inventory-asset and include-in-rollup decode Y with if/else.
                if (ds.Tables[0].Rows[0]["COSTING_ENABLED_FLAG"].ToString() == "Y")
                {
                    chk_Costingenable.Checked = true;
                }
                else
                {
                    chk_Costingenable.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["INVENTORY_ASSET_FLAG"].ToString() == "Y")
                {
                    chk_Inventoryasset.Checked = true;
                }
                else
                {
                    chk_Inventoryasset.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["default_include_in_rollup_flag"].ToString() == "Y")
                {
                    chk_includeroll.Checked = true;
                }
                else
                {
                    chk_includeroll.Checked = false;
                }

                // Planned inventory point decodes Y into ticked.
                chk_Plannedinventory.Checked = ds.Tables[0].Rows[0]["planned_inv_point_flag"].ToString() == "Y" ? true : false;

                // The container flag and its four container fields are restored together.
                chk_Container.Checked = ds.Tables[0].Rows[0]["container_item_flag"].ToString() == "Y" ? true : false;
                txt_Maximumload.Text = ds.Tables[0].Rows[0]["maximum_load_weight"].ToString();
                txt_Minfillpers.Text = ds.Tables[0].Rows[0]["minimum_fill_percent"].ToString();
                txt_Contype.Text = ds.Tables[0].Rows[0]["container_type_code"].ToString();
                txt_InternalVolume.Text = ds.Tables[0].Rows[0]["internal_volume"].ToString();

                // The cost-of-sales account id goes to the hidden field, and its text from
                // Accountsales goes to txt_Costofgood at 1532.
                hid_Costofgood.Value = ds.Tables[0].Rows[0]["cost_of_sales_account"].ToString();
                // The standard lot size uses the upper-case column name STD_LOT_SIZE.
                txt_Standardlotsize.Text = ds.Tables[0].Rows[0]["STD_LOT_SIZE"].ToString();



                txt_Costofgood.Text = ds.Tables[0].Rows[0]["Accountsales"].ToString();
                // ddl_Allowunorderd takes the flag DML sends at slot 88.
                ddl_Allowunorderd.SelectedValue = ds.Tables[0].Rows[0]["allow_unordered_receipts_flag"].ToString();



            }
        }
        /// <summary>
        /// Fills ddl_hzrd with HAZARD_CLASS lookup rows from SP_BIND_LOOKUP_DTL, which must return
        /// columns named desc and id. After binding, a ---- Select ---- entry with value "" is
        /// inserted at index 0, so a new item starts with no class chosen and DML sends empty for
        /// it. With zero rows the list keeps its markup items and no blank entry is added.
        /// </summary>
        private void BindHazardClass()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            // The lookup type is the only input; the same procedure serves BindRules with RULE.
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "HAZARD_CLASS", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            // Tables[0] must exist; with zero rows nothing is bound.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // desc is shown to the user and id becomes the value DML reads through
                // SelectedValue.
                ddl_hzrd.DataTextField = "desc";
                ddl_hzrd.DataValueField = "id";
                ddl_hzrd.DataSource = ds.Tables[0];
                // DataBind replaces the list's items, since AppendDataBoundItems is false by
                // default. That is why the blank entry is added afterwards rather than declared in
                // markup.
                ddl_hzrd.DataBind();
                // The value "" matches the empty test in DML, and the blank entry gives GetAll a
                // match when hazard_class_id is null.
                ListItem li = new ListItem("---- Select ----", "");
                ddl_hzrd.Items.Insert(0, li);
            }
        }
        /// <summary>
        /// Uses the same procedure with type RULE and binds into ddl_Picingrule.
        /// </summary>
        private void BindRules()
        {
            // A fresh Database and DataSet, as in BindHazardClass; ds is then overwritten by
            // GetAll on the same request.
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "RULE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            // With zero RULE rows the list keeps its markup items and gets no blank entry.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Picingrule.DataTextField = "desc";
                ddl_Picingrule.DataValueField = "id";
                ddl_Picingrule.DataSource = ds.Tables[0];
                ddl_Picingrule.DataBind();
                // The blank entry with value "" lets DML send empty for @picking_rule_id when no
                // rule is chosen.
                ListItem li = new ListItem("---- Select ----", "");
                ddl_Picingrule.Items.Insert(0, li);
            }
        }
        /// <summary>
        /// Reads the parameter list of SP_DML_SLC_MTL_SYSTEM_ITEMS_B from the SQL Server catalog
        /// views and turns each row into a C# source line of the form spParam[k] =
        /// obj_db.dbParameter(...), the layout DML uses. The lines are collected in a one-column
        /// DataTable. The index k is the row's position in the query result, and every generated
        /// line uses the In direction.
        /// </summary>
        public void GenDmlScript()
        {
            List<String> lstrPram = new List<String>();
            System.Data.DataTable dt = new System.Data.DataTable();
            obj_db = new Database();
            ds = new DataSet();
            // sys.parameters is joined to sys.procedures by object_id for the parameter names, and
            // to sys.types on both system_type_id and user_type_id for the type name. Matching on
            // both ids keeps a type that shares a system type id, such as sysname with nvarchar,
            // from adding a second row for one parameter.
            ds = obj_db.Local_GetDataSet("select sys.parameters.name as param,sys.types.name as type from sys.parameters  inner join sys.procedures on parameters.object_id = procedures.object_id inner join sys.types on parameters.system_type_id = types.system_type_id AND parameters.user_type_id = types.user_type_id where procedures.name = 'SP_DML_SLC_MTL_SYSTEM_ITEMS_B'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                // k counts result rows from 0, so a parameter's slot in the generated lines equals
                // its row position.
                for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                {
                    String prm = ds.Tables[0].Rows[k]["param"].ToString();
                    String typ = ds.Tables[0].Rows[k]["type"].ToString();
                    // Only varchar, numeric and datetime are translated. Any other SQL type name,
                    // such as int or nvarchar, passes through unchanged and falls to the
                    // empty-string branch.
                    if (typ == "varchar")
                    {
                        typ = "String";
                    }
                    else if (typ == "numeric")
                    {
                        typ = "Int32";
                    }
                    else if (typ == "datetime")
                    {
                        typ = "DateTime";
                    }
                    // Example: a numeric parameter @market_price returned as row 76 becomes
                    // spParam[76] =
                    // obj_db.dbParameter("@market_price",Convert.DBNull.ToString(),"Int32","In");
                    // while a varchar one gets "" as its value.
                    if (typ == "Int32" || typ == "DateTime")
                    {
                        // The escaped quotes put the parameter name and type in string literals
                        // inside the generated line.
                        lstrPram.Add("spParam[" + k.ToString() + "] = obj_db.dbParameter(\"" + prm + "\",Convert.DBNull.ToString(),\"" + typ + "\",\"In\");");
                    }
                    else
                    {
                        lstrPram.Add("spParam[" + k.ToString() + "] = obj_db.dbParameter(\"" + prm + "\",\"\",\"" + typ + "\",\"In\");");
                    }
                }
                // One string column, one row per generated line, in the same order as lstrPram.
                dt = new System.Data.DataTable();
                dt.Columns.Add("column1", typeof(string));

                foreach (String str in lstrPram)
                {
                    DataRow dr = dt.NewRow();
                    dr["column1"] = str;
                    dt.Rows.Add(dr);
                }
            }
        }
    }
}
