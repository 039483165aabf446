/*
 * Runs a page for creating and editing one tax definition record. The first request checks the
 * session and binds the lookup drop-downs. When the query string carries an encrypted id, it also
 * loads that record and its account rows into the grid. The lookup buttons place a DataSet and a
 * map of target control ids into session, then open a popup page. Save sends every field to one
 * stored procedure with an "I" or "U" flag and reloads the row. hid_tax_id is the shared state: it
 * decides insert versus update, and the create button and grid pass it on through session.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace HRMS.EBTax
{
    public partial class Taxes : System.Web.UI.Page
    {
        /// <summary>
        /// Shared scratch database helper. Each method assigns a fresh instance before using it. A
        /// new page object is built for every request, so nothing held here survives a postback.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Parameter array rebuilt by whichever method runs. It holds 117 slots for the save
        /// procedure, one for GetAll and two for the account grid query.
        /// </summary>
        SqlParameter[] spParam;
        /// <summary>
        /// Result set of the most recent query. The Bind_ methods null it afterwards, so other
        /// methods must not expect it to hold anything between calls.
        /// </summary>
        DataSet ds;
        /// <summary>
        /// Runs on every request. It stops unauthenticated users first, and only the first request
        /// does the loading and binding.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Both session keys must be present. Taxes_DML later reads u_id and s_id as creator
            // and updater ids, so the page cannot save without them.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Response.Redirect with one argument ends the request here, so none of the
                // binding below runs for a user who is not logged in.
                Response.Redirect("/Login1.aspx");
            }

            // Binding happens only on the first request. On postbacks, view state keeps the lists
            // and typed values, and rebinding would overwrite the user's unsaved edits.
            if (!IsPostBack)
            {
                // ddl_createtaxact is bound before GetAll, so the SelectedValue that GetAll
                // assigns to it finds the loaded items straight away.
                Bind_Create_Tax_Act();
                // An id in the query string means edit mode. Without one, hid_tax_id stays empty
                // and the save button takes the insert path.
                if (Request.QueryString["id"] != null)
                {
                    // The decrypted key is kept in a hidden field, so it posts back with the form
                    // and drives the save, create and grid handlers.
                    hid_tax_id.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                    // Fills the account grid for this tax. It runs only in edit mode because a new
                    // record has no key to match accounts against.
                    TaxAct_GetAll();
                }

                // These lists are bound after GetAll. A SelectedValue given to a still-empty list
                // control is held and applied when the list is bound, so these calls are what make
                // the loaded choices appear.
                Bind_Tax_Source();
                Bind_Rounding_Role();
                Bind_Applied_Amount();
                Bind_Allow_Tax_Inc();
                Bind_Tax_Exem_Creation();
                Bind_Tax_Recv_Setup();
            }
        }

        /// <summary>
        /// Chooses insert or update by whether hid_tax_id holds a key. After saving, it reloads the
        /// record so the form shows what the database stored.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hidden id means the record has never been saved. Example: opening the page
            // without ?id= leaves it empty, so the first save inserts.
            if (hid_tax_id.Value == "")
            {
                // Only txt_tax is checked before saving. Every other field goes to the procedure
                // as entered, including the "0" placeholders of unselected lists.
                if (txt_tax.Text != "")
                {
                    // Taxes_DML overwrites hid_tax_id with the value the procedure returns. The
                    // GetAll call that follows reads that new value, so a second click takes the
                    // update path.
                    Taxes_DML("I");
                    GetAll();
                    // The error panel is hidden and the normal message panel shown, because both
                    // share lbl_msg for their text.
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg; 
                }
                else
                {
                    // On the insert path, the missing-value text is shown through divmessage, the
                    // same panel used for success.
                    divmessage.Visible = true;
                    lbl_msg.Text = "Employee is required...!";
                }
            }

            else if (hid_tax_id.Value != "")
            {
                // The update path has the same txt_tax requirement as the insert path.
                if (txt_tax.Text != "")
                {
                    // hid_tax_id still holds the existing key and is sent as @TAX_ID. The
                    // procedure's returned value then replaces it, as on insert.
                    Taxes_DML("U");
                    // Reloading after the update replaces the form's values with what the stored
                    // procedure saved.
                    GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg; 
                }
                else
                {
                    // On the update path, the missing-value text is shown through diverrmessage.
                    // lbl_msg still carries the text on both paths.
                    diverrmessage.Visible = true;
                    lbl_msg.Text = "Employee is required...!";
                }
            }
        }

      

        /// <summary>
        /// Leaves without saving. Anything typed since the last save is dropped.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // The redirect ends this request, so no further handlers run after it.
            Response.Redirect("TaxesIndex.aspx");
        }
        /// <summary>
        /// Opens the tax account page for the saved tax and the chosen ledger. Both ids are passed
        /// through session rather than the URL.
        /// </summary>
        protected void btn_Create_Click(object sender, EventArgs e)
        {
            // A tax must have been saved, or loaded through ?id=, before accounts can be created,
            // since accounts are tied to its key.
            if (hid_tax_id.Value != "" && hid_tax_id.Value != null)
            {
                // hid_ledger is filled only by the ledger lookup popup, so the user must pick a
                // ledger there first.
                if (hid_ledger.Value != "" && hid_ledger.Value != null)
                {
                    // Session keys hid_ledger_id and hid_taxes_id carry the two ids to
                    // Taxes_Account.aspx.
                    Session["hid_ledger_id"] = hid_ledger.Value.ToString();
                    Session["hid_taxes_id"] = hid_tax_id.Value.ToString();
                    Response.Redirect("Taxes_Account.aspx");
                }
                else
                {
                    // The missing-ledger message reuses the normal message panel and hides the
                    // error panel.
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = "Ledger is required...!";
                }
            }
            else
            {
                // Reached when the tax has no key yet, meaning it has not been saved on this page.
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = "Indicate required information...!";
            }
        }



        #region "Load All"

        /// <summary>
        /// Every lookup handler in this region follows one pattern. It runs a fixed select and
        /// stores the DataSet under "lov_ds". When rows exist, it also stores a map of this page's
        /// control ClientIDs to numbers under "lov_rtn_info". It then writes a script that opens
        /// /Lov/lov.aspx with those two key names.
        /// </summary>
        protected void btn_lov_regimecode_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // Three columns are selected, and three controls are mapped below. The numbers 1, 2
            // and 3 line up with the column order ID, code, name.
            string sql_stmt = "Select TAX_REGIME_ID,tax_regime_code,tax_regime_name from SLC_ZX_REGIMES_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            // Tables[0] is read without a check, so the query is expected to return at least one
            // table even when it matches no rows.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Keys are ClientIDs rather than server ids, because the values come back into the
                // browser page, where only the rendered ids exist.
                Dictionary<string, int> dict = new Dictionary<string, int>();
                // hid_RegCode is paired with TAX_REGIME_ID. Taxes_DML later sends it as
                // @TAX_REGIME_ID, and GetAll refills it from the same column.
                dict.Add(this.hid_RegCode.ClientID, 1);
                // hid_regimeid is paired with the regime code. Despite its name, Taxes_DML sends
                // it as @TAX_REGIME_CODE.
                dict.Add(this.hid_regimeid.ClientID, 2);
                // The visible text box is paired with the regime name, the third selected column.
                dict.Add(this.txt_regimecode.ClientID, 3);
                // Session is the only channel to the popup. The query string below carries just
                // the key names "lov_ds" and "lov_rtn_info", not the data.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                // With no rows, only the empty DataSet is stored, and this handler writes no
                // return map.
                Session["lov_ds"] = ds;
            }

            // The popup path is site-absolute, so it resolves the same way whatever folder this
            // page sits in.
            string url = "/Lov/lov.aspx";
            // The window name "popup_window" is fixed, so a second lookup reuses the same browser
            // window instead of opening another.
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Response.Write during a click handler writes ahead of the page's own HTML. The
            // script therefore runs as the returned page loads.
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_overgeotype_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // Two columns are selected, matching the two mapped controls: id to position 1, name
            // to position 2.
            string sql_stmt = "Select COUNTRY_ID,COUNTRY_NAME From COUNTRY";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_overgeotype.ClientID, 1);
                dict.Add(this.txt_overgeotype.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_configowner_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // The entity id column comes first, so it is the value mapped to the hidden field at
            // position 1.
            string sql_stmt = "Select legal_Entity_ID,LEGAL_ENTITY_NAME From GL_LEGAL_ENTITY ";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_configowner.ClientID, 1);
                dict.Add(this.txt_configowner.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_taxcurrency_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // The alias renames only the column heading in the DataSet. The mapping still uses
            // positions, so the code stays at position 1.
            string sql_stmt = "Select CURRENCY_CODE as Code,NAME From FND_CURRENCIES";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_taxcurrency.ClientID, 1);
                dict.Add(this.txt_taxcurrency.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_exratetype_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql_stmt = "Select CONVERSION_TYPE,DESCRIPTION From GL_DAILY_CONVERSION_TYPES";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_exratetype.ClientID, 1);
                dict.Add(this.txt_exratetype.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_taxtype_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql_stmt = "Select TAX_ID,Name From TAX_SETUP_MASTER";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_taxtype.ClientID, 1);
                dict.Add(this.txt_taxtype.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_reptaxauth_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // The same query is used by the collecting authority lookup below. Only the target
            // controls differ.
            string sql_stmt = "Select LOOKUP_CODE, MEANING  From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'TAX_AUTHORITY'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_reptaxauth.ClientID, 1);
                dict.Add(this.txt_reptaxauth.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        /// <summary>
        /// Collecting authority lookup. It runs the same TAX_AUTHORITY query as the reporting
        /// authority lookup, but fills hid_colltaxauth and txt_colltaxauth.
        /// </summary>
        protected void btn_lov_colltaxauth_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql_stmt = "Select LOOKUP_CODE, MEANING  From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'TAX_AUTHORITY'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_colltaxauth.ClientID, 1);
                dict.Add(this.txt_colltaxauth.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_geographytype_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // This country query is shared with the override, parent type and parent name lookups.
            // Each of them fills a different control pair.
            string sql_stmt = "Select COUNTRY_ID,COUNTRY_NAME From COUNTRY";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_geographytype.ClientID, 1);
                dict.Add(this.txt_geographytype.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_parentgoegrphtype_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql_stmt = "Select COUNTRY_ID,COUNTRY_NAME From COUNTRY";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_parentgoegrphtype.ClientID, 1);
                dict.Add(this.txt_parentgoegrphtype.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_parentgoegrphname_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql_stmt = "Select COUNTRY_ID,COUNTRY_NAME From COUNTRY";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_parentgoegrphname.ClientID, 1);
                dict.Add(this.txt_parentgoegrphname.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_taxactsource_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // This lookup type also feeds four drop-downs in the next region, so its values appear
            // in several places on the form.
            string sql_stmt = "Select LOOKUP_CODE,MEANING From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'TAX_INCLUSION'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_taxactsource.ClientID, 1);
                dict.Add(this.txt_taxactsource.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_taxexmsource_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql_stmt = "Select LOOKUP_CODE,MEANING From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'TAX_INCLUSION'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_taxexmsource.ClientID, 1);
                dict.Add(this.txt_taxexmsource.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_primaryrectype_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // ddl_defaultrecsattelment is bound from the same lookup type and columns, so all
            // three recovery controls draw on one list.
            string sql_stmt = "Select LOOKUP_CODE,DESCRIPTION From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'RS_RECOVEYSET'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_primaryrectype.ClientID, 1);
                dict.Add(this.txt_primaryrectype.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_secondaryrectype_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql_stmt = "Select LOOKUP_CODE,DESCRIPTION From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'RS_RECOVEYSET'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_secondaryrectype.ClientID, 1);
                dict.Add(this.txt_secondaryrectype.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        /// <summary>
        /// Ledger lookup. It is the only way hid_ledger gets a value, and btn_Create_Click refuses
        /// to continue until it has one.
        /// </summary>
        protected void btn_lov_ledger_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // The first selected column feeds hid_ledger, which is handed to the account page
            // through session as hid_ledger_id.
            string sql_stmt = "Select LDGER_ID,LEDGER_DESCRIPTION From GL_ACCOUNTING_SETUP";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                dict.Add(this.hid_ledger.ClientID, 1);
                dict.Add(this.txt_ledger.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }

        #endregion


        #region "Dropdown Loads"

        /// <summary>
        /// Every Bind_ method in this region fills one drop-down from a lookup type, with
        /// LOOKUP_CODE as the value. A "--- Select ---" item with value "0" sits first, whether
        /// rows came back or not.
        /// </summary>
        protected void Bind_Tax_Source()
        {
            obj_db = new Database();
            // This is the same TAX_INCLUSION query used by three other drop-downs and two lookup
            // buttons.
            string sql_stmt = "Select LOOKUP_CODE,MEANING From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'TAX_INCLUSION'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_taxsource.DataTextField = "MEANING";
                ddl_taxsource.DataValueField = "LOOKUP_CODE";
                // Binding to the DataSet uses its first table, which is the one the row count was
                // checked on.
                ddl_taxsource.DataSource = ds;
                ddl_taxsource.DataBind();
                // The placeholder is inserted after DataBind, because DataBind clears the list and
                // would drop an item added earlier. If the user never chooses, "0" is what gets
                // saved.
                ddl_taxsource.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                // With no rows, the list is cleared and left with only the placeholder, so
                // SelectedValue is "0" at save time.
                ddl_taxsource.DataSource = null;
                ddl_taxsource.DataBind();
                ddl_taxsource.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            // The shared fields are released once the list is bound. Later methods create their
            // own instances.
            obj_db = null;
            ds = null;
        }
        protected void Bind_Rounding_Role()
        {
            obj_db = new Database();
            string sql_stmt = "Select LOOKUP_CODE,MEANING From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'RR_ROUNDINGRU'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_roundingrule.DataTextField = "MEANING";
                ddl_roundingrule.DataValueField = "LOOKUP_CODE";
                ddl_roundingrule.DataSource = ds;
                ddl_roundingrule.DataBind();
                ddl_roundingrule.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                ddl_roundingrule.DataSource = null;
                ddl_roundingrule.DataBind();
                ddl_roundingrule.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            obj_db = null;
            ds = null;
        }
        protected void Bind_Applied_Amount()
        {
            obj_db = new Database();
            string sql_stmt = "Select LOOKUP_CODE,MEANING From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'AMT_HOLD'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_appliedamount.DataTextField = "MEANING";
                ddl_appliedamount.DataValueField = "LOOKUP_CODE";
                ddl_appliedamount.DataSource = ds;
                ddl_appliedamount.DataBind();
                ddl_appliedamount.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                ddl_appliedamount.DataSource = null;
                ddl_appliedamount.DataBind();
                ddl_appliedamount.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            obj_db = null;
            ds = null;
        }
        protected void Bind_Allow_Tax_Inc()
        {
            obj_db = new Database();
            string sql_stmt = "Select LOOKUP_CODE,MEANING From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'TAX_INCLUSION'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_allowtaxinc.DataTextField = "MEANING";
                ddl_allowtaxinc.DataValueField = "LOOKUP_CODE";
                ddl_allowtaxinc.DataSource = ds;
                ddl_allowtaxinc.DataBind();
                ddl_allowtaxinc.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                ddl_allowtaxinc.DataSource = null;
                ddl_allowtaxinc.DataBind();
                ddl_allowtaxinc.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            obj_db = null;
            ds = null;
        }
        protected void Bind_Create_Tax_Act()
        {
            obj_db = new Database();
            string sql_stmt = "Select LOOKUP_CODE,MEANING From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'TAX_INCLUSION'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_createtaxact.DataTextField = "MEANING";
                ddl_createtaxact.DataValueField = "LOOKUP_CODE";
                ddl_createtaxact.DataSource = ds;
                ddl_createtaxact.DataBind();
                ddl_createtaxact.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                ddl_createtaxact.DataSource = null;
                ddl_createtaxact.DataBind();
                ddl_createtaxact.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            obj_db = null;
            ds = null;
        }
        protected void Bind_Tax_Exem_Creation()
        {
            obj_db = new Database();
            string sql_stmt = "Select LOOKUP_CODE,MEANING From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'TAX_INCLUSION'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_taxexemptionmethod.DataTextField = "MEANING";
                ddl_taxexemptionmethod.DataValueField = "LOOKUP_CODE";
                ddl_taxexemptionmethod.DataSource = ds;
                ddl_taxexemptionmethod.DataBind();
                ddl_taxexemptionmethod.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                ddl_taxexemptionmethod.DataSource = null;
                ddl_taxexemptionmethod.DataBind();
                ddl_taxexemptionmethod.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            obj_db = null;
            ds = null;
        }
        protected void Bind_Tax_Recv_Setup()
        {
            obj_db = new Database();
            string sql_stmt = "Select LOOKUP_CODE,DESCRIPTION From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'RS_RECOVEYSET'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql_stmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The text field is DESCRIPTION here, matching the recovery lookups, while the
                // other lists show MEANING.
                ddl_defaultrecsattelment.DataTextField = "DESCRIPTION";
                ddl_defaultrecsattelment.DataValueField = "LOOKUP_CODE";
                ddl_defaultrecsattelment.DataSource = ds;
                ddl_defaultrecsattelment.DataBind();
                ddl_defaultrecsattelment.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                ddl_defaultrecsattelment.DataSource = null;
                ddl_defaultrecsattelment.DataBind();
                ddl_defaultrecsattelment.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            obj_db = null;
            ds = null;
        }

        #endregion


        #region "DML Opertions"

        /// <summary>
        /// Builds the full parameter set for SP_DML_SLC_ZX_TAXES_B and runs it. dml_type "I" or "U"
        /// tells the procedure which operation to perform. The value it returns becomes the page's
        /// current tax key.
        /// </summary>
        protected void Taxes_DML(string dml_type)
        {
            obj_db = new Database();
            // The array size must equal the number of slots filled below, 0 through 116. Adding a
            // parameter means growing this size, and keeping the output index passed at the end
            // pointing at @Pout.
            spParam = new SqlParameter[117];
            spParam[0] = obj_db.dbParameter("@TAX", this.txt_tax.Text.ToString(), "String", "In");
            // Dates go over as the raw text box strings, typed as DateTime. How an empty or oddly
            // formatted date is handled is left to dbParameter.
            spParam[1] = obj_db.dbParameter("@EFFECTIVE_FROM", txt_effectivefrom.Text.ToString(), "DateTime", "In");
            spParam[2] = obj_db.dbParameter("@EFFECTIVE_TO", txt_effectiveto.Text.ToString(), "DateTime", "In");
            // The regime code comes from hid_regimeid, which the regime lookup fills from its
            // second column. GetAll refills it from TAX_REGIME_CODE.
            spParam[3] = obj_db.dbParameter("@TAX_REGIME_CODE", this.hid_regimeid.Value.ToString(), "String", "In");
            spParam[4] = obj_db.dbParameter("@TAX_TYPE_CODE", this.hid_taxtype.Value.ToString(), "String", "In");
            // Each checkbox becomes "Y" when ticked and "N" otherwise. GetAll ticks a box only for
            // an exact "Y", so values round-trip.
            spParam[5] = obj_db.dbParameter("@ALLOW_MANUAL_ENTRY_FLAG", (this.chkbox_allowentryofmanual.Checked == true ? "Y" : "N").ToString(), "String", "In");
            spParam[6] = obj_db.dbParameter("@ALLOW_TAX_OVERRIDE_FLAG", (this.chkbox_allowoverridecalculated.Checked == true ? "Y" : "N").ToString(), "String", "In");
            // The threshold slots are given DBNull.Value's string form, typed Int32. No control on
            // this form feeds them.
            spParam[7] = obj_db.dbParameter("@MIN_TXBL_BSIS_THRSHLD", DBNull.Value.ToString(), "Int32", "In");
            spParam[8] = obj_db.dbParameter("@MAX_TXBL_BSIS_THRSHLD", DBNull.Value.ToString(), "Int32", "In");
            spParam[9] = obj_db.dbParameter("@MIN_TAX_RATE_THRSHLD", DBNull.Value.ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@MAX_TAX_RATE_THRSHLD", DBNull.Value.ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@MIN_TAX_AMT_THRSHLD", DBNull.Value.ToString(), "Int32", "In");
            spParam[12] = obj_db.dbParameter("@MAX_TAX_AMT_THRSHLD", DBNull.Value.ToString(), "Int32", "In");
            // Numeric fields are passed as the text typed into their boxes, with the Int32 type
            // name. Conversion of that text happens inside dbParameter.
            spParam[13] = obj_db.dbParameter("@COMPOUNDING_PRECEDENCE", this.txt_comppre.Text.ToString(), "Int32", "In");
            spParam[14] = obj_db.dbParameter("@PERIOD_SET_NAME", "".ToString(), "String", "In");
            spParam[15] = obj_db.dbParameter("@EXCHANGE_RATE_TYPE", this.hid_exratetype.Value.ToString(), "String", "In");
            spParam[16] = obj_db.dbParameter("@TAX_CURRENCY_CODE", this.hid_taxcurrency.Value.ToString(), "String", "In");
            spParam[17] = obj_db.dbParameter("@TAX_PRECISION", this.txt_taxprecision.Text.ToString(), "Int32", "In");
            spParam[18] = obj_db.dbParameter("@MINIMUM_ACCOUNTABLE_UNIT", this.txt_minactunit.Text.ToString(), "Int32", "In");
            // A drop-down left at its placeholder sends "0" here, not an empty value.
            spParam[19] = obj_db.dbParameter("@ROUNDING_RULE_CODE", this.ddl_roundingrule.SelectedValue.ToString(), "String", "In");
            spParam[20] = obj_db.dbParameter("@TAX_STATUS_RULE_FLAG", "".ToString(), "String", "In");
            spParam[21] = obj_db.dbParameter("@TAX_RATE_RULE_FLAG", this.chkbox_allowtaxraterules.Checked == true ? "Y" : "N", "String", "In");
            spParam[22] = obj_db.dbParameter("@DEF_PLACE_OF_SUPPLY_TYPE_CODE", "".ToString(), "String", "In");
            spParam[23] = obj_db.dbParameter("@PLACE_OF_SUPPLY_RULE_FLAG", "".ToString(), "String", "In");
            spParam[24] = obj_db.dbParameter("@DIRECT_RATE_RULE_FLAG", "".ToString(), "String", "In");
            spParam[25] = obj_db.dbParameter("@APPLICABILITY_RULE_FLAG", "".ToString(), "String", "In");
            spParam[26] = obj_db.dbParameter("@TAX_CALC_RULE_FLAG", "".ToString(), "String", "In");
            spParam[27] = obj_db.dbParameter("@TXBL_BSIS_THRSHLD_FLAG", "".ToString(), "String", "In");
            spParam[28] = obj_db.dbParameter("@TAX_RATE_THRSHLD_FLAG", "".ToString(), "String", "In");
            spParam[29] = obj_db.dbParameter("@TAX_AMT_THRSHLD_FLAG", "".ToString(), "String", "In");
            spParam[30] = obj_db.dbParameter("@TAXABLE_BASIS_RULE_FLAG", "".ToString(), "String", "In");
            spParam[31] = obj_db.dbParameter("@DEF_INCLUSIVE_TAX_FLAG", this.ddl_allowtaxinc.SelectedValue.ToString(), "String", "In");
            spParam[32] = obj_db.dbParameter("@THRSHLD_GROUPING_LVL_CODE", "".ToString(), "String", "In");
            spParam[33] = obj_db.dbParameter("@HAS_OTHER_JURISDICTIONS_FLAG", this.chkbox_allowmultiplejur.Checked == true ? "Y" : "N", "String", "In");
            spParam[34] = obj_db.dbParameter("@ALLOW_EXEMPTIONS_FLAG", this.chkbox_allowtaxexemption.Checked == true ? "Y" : "N", "String", "In");
            spParam[35] = obj_db.dbParameter("@ALLOW_EXCEPTIONS_FLAG", this.chkbox_allowtaxexception.Checked == true ? "Y" : "N", "String", "In");
            spParam[36] = obj_db.dbParameter("@ALLOW_RECOVERABILITY_FLAG", this.chkbox_allowtaxrecovery.Checked == true ? "Y" : "N", "String", "In");
            spParam[37] = obj_db.dbParameter("@DEF_TAX_CALC_FORMULA", "".ToString(), "String", "In");
            spParam[38] = obj_db.dbParameter("@TAX_INCLUSIVE_OVERRIDE_FLAG", this.chkbox_allowoverideandentry.Checked == true ? "Y" : "N", "String", "In");
            spParam[39] = obj_db.dbParameter("@DEF_TAXABLE_BASIS_FORMULA", "".ToString(), "String", "In");
            spParam[40] = obj_db.dbParameter("@DEF_REGISTR_PARTY_TYPE_CODE", "".ToString(), "String", "In");
            spParam[41] = obj_db.dbParameter("@REGISTRATION_TYPE_RULE_FLAG", "".ToString(), "String", "In");
            spParam[42] = obj_db.dbParameter("@REPORTING_ONLY_FLAG", this.chkbox_taxreportingpurposes.Checked == true ? "Y" : "N", "String", "In");
            spParam[43] = obj_db.dbParameter("@AUTO_PRVN_FLAG", "".ToString(), "String", "In");
            spParam[44] = obj_db.dbParameter("@LIVE_FOR_PROCESSING_FLAG", this.chkbox_maketaxavi.Checked == true ? "Y" : "N", "String", "In");
            spParam[45] = obj_db.dbParameter("@HAS_DETAIL_TB_THRSHLD_FLAG", "".ToString(), "String", "In");
            spParam[46] = obj_db.dbParameter("@HAS_TAX_DET_DATE_RULE_FLAG", "".ToString(), "String", "In");
            spParam[47] = obj_db.dbParameter("@HAS_EXCH_RATE_DATE_RULE_FLAG", "".ToString(), "String", "In");
            // Many flag and formula slots are sent as empty strings. No control on this page
            // supplies them.
            spParam[48] = obj_db.dbParameter("@HAS_TAX_POINT_DATE_RULE_FLAG", "".ToString(), "String", "In");
            spParam[49] = obj_db.dbParameter("@PRINT_ON_INVOICE_FLAG", "".ToString(), "String", "In");
            spParam[50] = obj_db.dbParameter("@USE_LEGAL_MSG_FLAG", "".ToString(), "String", "In");
            spParam[51] = obj_db.dbParameter("@CALC_ONLY_FLAG", "".ToString(), "String", "In");
            spParam[52] = obj_db.dbParameter("@PRIMARY_RECOVERY_TYPE_CODE", this.hid_primaryrectype.Value.ToString(), "String", "In");
            spParam[53] = obj_db.dbParameter("@PRIMARY_REC_TYPE_RULE_FLAG", "".ToString(), "String", "In");
            spParam[54] = obj_db.dbParameter("@SECONDARY_RECOVERY_TYPE_CODE", this.hid_secondaryrectype.Value.ToString(), "String", "In");
            spParam[55] = obj_db.dbParameter("@SECONDARY_REC_TYPE_RULE_FLAG", "".ToString(), "String", "In");
            spParam[56] = obj_db.dbParameter("@PRIMARY_REC_RATE_DET_RULE_FLAG", this.chkbox_allowprimaryratedetermination.Checked == true ? "Y" : "N", "String", "In");
            spParam[57] = obj_db.dbParameter("@SEC_REC_RATE_DET_RULE_FLAG", this.chkbox_allowsecondaryratedetermination.Checked == true ? "Y" : "N", "String", "In");
            spParam[58] = obj_db.dbParameter("@OFFSET_TAX_FLAG", this.chkbox_setasoffsettax.Checked == true ? "Y" : "N", "String", "In");
            spParam[59] = obj_db.dbParameter("@RECOVERY_RATE_OVERRIDE_FLAG", this.chkbox_allowtaxrecrate.Checked == true ? "Y" : "N", "String", "In");
            // Geography values are the ids the country lookups placed in the hidden fields, not
            // the country names shown to the user.
            spParam[60] = obj_db.dbParameter("@ZONE_GEOGRAPHY_TYPE", this.hid_geographytype.Value.ToString(), "String", "In"); 
            spParam[61] = obj_db.dbParameter("@REGN_NUM_SAME_AS_LE_FLAG", this.chkbox_usedlegalregistration.Checked == true ? "Y" : "N", "String", "In");
            spParam[62] = obj_db.dbParameter("@DEF_REC_SETTLEMENT_OPTION_CODE", this.ddl_defaultrecsattelment.SelectedValue.ToString(), "String", "In");
            spParam[63] = obj_db.dbParameter("@PARENT_GEOGRAPHY_TYPE", this.hid_parentgoegrphtype.Value.ToString(), "String", "In");
            spParam[64] = obj_db.dbParameter("@PARENT_GEOGRAPHY_ID", this.hid_parentgoegrphname.Value.ToString(), "Int32", "In");
            spParam[65] = obj_db.dbParameter("@ALLOW_MASS_CREATE_FLAG", this.chkbox_allowmasscreation.Checked == true ? "Y" : "N", "String", "In");
            spParam[66] = obj_db.dbParameter("@APPLIED_AMT_HANDLING_FLAG", this.ddl_appliedamount.SelectedValue.ToString(), "String", "In"); 
            // The creator comes from session "u_id", which Page_Load requires before anything
            // runs.
            spParam[67] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            // Creation and update times are built from the server clock as text, at the moment of
            // each save.
            spParam[68] = obj_db.dbParameter("@CREATION_DATE", DateTime.Now.ToString(), "DateTime", "In");
            // The last-updated-by and login slots both come from session "s_id".
            spParam[69] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["s_id"].ToString(), "Int32", "In");
            spParam[70] = obj_db.dbParameter("@LAST_UPDATE_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[71] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[72] = obj_db.dbParameter("@REQUEST_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[73] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[74] = obj_db.dbParameter("@PROGRAM_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[75] = obj_db.dbParameter("@RECORD_TYPE_CODE", "".ToString(), "String", "In");
            spParam[76] = obj_db.dbParameter("@ALLOW_ROUNDING_OVERRIDE_FLAG", this.chkbox_allowtaxrounding.Checked == true ? "Y" : "N", "String", "In");
            spParam[77] = obj_db.dbParameter("@ATTRIBUTE1", "".ToString(), "String", "In");
            spParam[78] = obj_db.dbParameter("@ATTRIBUTE2", "".ToString(), "String", "In");
            spParam[79] = obj_db.dbParameter("@ATTRIBUTE3", "".ToString(), "String", "In");
            spParam[80] = obj_db.dbParameter("@ATTRIBUTE4", "".ToString(), "String", "In");
            spParam[81] = obj_db.dbParameter("@ATTRIBUTE5", "".ToString(), "String", "In");
            spParam[82] = obj_db.dbParameter("@ATTRIBUTE6", "".ToString(), "String", "In");
            spParam[83] = obj_db.dbParameter("@ATTRIBUTE7", "".ToString(), "String", "In");
            spParam[84] = obj_db.dbParameter("@ATTRIBUTE8", "".ToString(), "String", "In");
            spParam[85] = obj_db.dbParameter("@ATTRIBUTE9", "".ToString(), "String", "In");
            spParam[86] = obj_db.dbParameter("@ATTRIBUTE10", "".ToString(), "String", "In");
            spParam[87] = obj_db.dbParameter("@ATTRIBUTE11", "".ToString(), "String", "In");
            spParam[88] = obj_db.dbParameter("@ATTRIBUTE12", "".ToString(), "String", "In");
            spParam[89] = obj_db.dbParameter("@ATTRIBUTE13", "".ToString(), "String", "In");
            spParam[90] = obj_db.dbParameter("@ATTRIBUTE14", "".ToString(), "String", "In");
            spParam[91] = obj_db.dbParameter("@ATTRIBUTE15", "".ToString(), "String", "In");
            spParam[92] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "".ToString(), "String", "In");
            spParam[93] = obj_db.dbParameter("@SOURCE_TAX_FLAG", this.ddl_taxsource.SelectedValue.ToString(), "String", "In");
            spParam[94] = obj_db.dbParameter("@DEF_PRIMARY_REC_RATE_CODE", "".ToString(), "String", "In");
            spParam[95] = obj_db.dbParameter("@ALLOW_DUP_REGN_NUM_FLAG", this.chkbox_allowduplicatetax.Checked == true ? "Y" : "N", "String", "In");
            spParam[96] = obj_db.dbParameter("@DEF_SECONDARY_REC_RATE_CODE", "".ToString(), "String", "In");
            spParam[97] = obj_db.dbParameter("@SPECIAL_INCLUSIVE_TAX_FLAG", "".ToString(), "String", "In");
            spParam[98] = obj_db.dbParameter("@PROGRAM_LOGIN_ID", DBNull.Value.ToString(), "Int32", "In");
            // On insert, hid_tax_id is still empty here. On update, it holds the key that GetAll
            // or the previous save left.
            spParam[99] = obj_db.dbParameter("@TAX_ID", this.hid_tax_id.Value.ToString(), "Int32", "In");
            spParam[100] = obj_db.dbParameter("@CONTENT_OWNER_ID", this.hid_configowner.Value.ToString(), "Int32", "In"); 
            spParam[101] = obj_db.dbParameter("@REP_TAX_AUTHORITY_ID", this.hid_reptaxauth.Value.ToString(), "Int32", "In"); ;
            spParam[102] = obj_db.dbParameter("@COLL_TAX_AUTHORITY_ID", this.hid_colltaxauth.Value.ToString(), "Int32", "In"); 
            spParam[103] = obj_db.dbParameter("@THRSHLD_CHK_TMPLT_CODE", "".ToString(), "String", "In");
            spParam[104] = obj_db.dbParameter("@TAX_ACCOUNT_SOURCE_TAX", this.hid_taxactsource.Value.ToString(), "String", "In"); 
            spParam[105] = obj_db.dbParameter("@TAX_ACCOUNT_CREATE_METHOD_CODE", this.ddl_createtaxact.SelectedValue.ToString(), "String", "In");
            spParam[106] = obj_db.dbParameter("@OVERRIDE_GEOGRAPHY_TYPE", this.hid_overgeotype.Value.ToString(), "String", "In"); 
            spParam[107] = obj_db.dbParameter("@LIVE_FOR_APPLICABILITY_FLAG", "".ToString(), "String", "In");
            spParam[108] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", DBNull.Value.ToString(), "Int32", "In");
            spParam[109] = obj_db.dbParameter("@TAX_EXMPT_CR_METHOD_CODE", this.ddl_taxexemptionmethod.SelectedValue.ToString(), "String", "In");
            spParam[110] = obj_db.dbParameter("@TAX_EXMPT_SOURCE_TAX", this.hid_taxexmsource.Value.ToString(), "String", "In"); 
            spParam[111] = obj_db.dbParameter("@APPLICABLE_BY_DEFAULT_FLAG", "".ToString(), "String", "In");
            spParam[112] = obj_db.dbParameter("@LEGAL_REPORTING_STATUS_DEF_VAL", "".ToString(), "String", "In");
            spParam[113] = obj_db.dbParameter("@TAX_NAME", this.txt_taxname.Text.ToString(), "String", "In");
            // The flag is "I" from the insert path and "U" from the update path of btn_save_Click.
            spParam[114] = obj_db.dbParameter("@DML_TYPE", dml_type.ToString(), "char", "In");
            // This is the only output parameter. The 115 passed to the call below is its position
            // in the array.
            spParam[115] = obj_db.dbParameter("@Pout", "0", "Int32", "Out");
            // Added after @Pout, so it sits at 116. hid_RegCode holds the regime id from the
            // lookup's first column, or from GetAll.
            spParam[116] = obj_db.dbParameter("@TAX_REGIME_ID", this.hid_RegCode.Value.ToString(), "Int32", "In");
            // The returned string replaces hid_tax_id. btn_save_Click's GetAll and later clicks
            // all depend on this value being the saved row's key.
            hid_tax_id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_ZX_TAXES_B", spParam, 115);
        }

        #endregion


        #region "Get All Option"

        /// <summary>
        /// Loads the record whose key is in hid_tax_id and copies its columns into the form's
        /// hidden ids, text boxes, drop-downs and checkboxes. When no row matches, the controls are
        /// left untouched.
        /// </summary>
        protected void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            // The key is sent with the String type, although Taxes_DML sends the same value typed
            // as Int32.
            spParam[0] = obj_db.dbParameter("@TaxID", hid_tax_id.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_TAXES_B", spParam);
            // Only the first row is read. Columns ending in _Name or Description provide the
            // visible text that goes with each hidden id.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The hidden field and text box for each lookup are filled in pairs, just as the
                // lookup popup fills them. This keeps saved ids and shown names consistent.
                this.hid_regimeid.Value = ds.Tables[0].Rows[0]["TAX_REGIME_CODE"].ToString();
                this.txt_regimecode.Text = ds.Tables[0].Rows[0]["RegimeName"].ToString();
                // The date columns are shown through ToString, so the text box gets the date in
                // the server's default format.
                this.txt_effectivefrom.Text = ds.Tables[0].Rows[0]["EFFECTIVE_FROM"].ToString();
                this.txt_effectiveto.Text = ds.Tables[0].Rows[0]["EFFECTIVE_TO"].ToString(); 
                this.hid_overgeotype.Value = ds.Tables[0].Rows[0]["OVERRIDE_GEOGRAPHY_TYPE"].ToString(); 
                this.txt_overgeotype.Text = ds.Tables[0].Rows[0]["OVERRIDE_GEOGRAPHY_TYPE_Description"].ToString(); 
                this.hid_configowner.Value = ds.Tables[0].Rows[0]["CONTENT_OWNER_ID"].ToString();
                this.txt_configowner.Text = ds.Tables[0].Rows[0]["CONTENT_OWNER_Name"].ToString();
                this.hid_taxcurrency.Value = ds.Tables[0].Rows[0]["TAX_CURRENCY_CODE"].ToString();
                this.txt_taxcurrency.Text = ds.Tables[0].Rows[0]["CurrencyName"].ToString();
                // The stored code must be one of the list's values. For lists bound later in
                // Page_Load, the selection is applied during that binding.
                this.ddl_taxsource.SelectedValue = ds.Tables[0].Rows[0]["SOURCE_TAX_FLAG"].ToString();  
                this.txt_minactunit.Text = ds.Tables[0].Rows[0]["MINIMUM_ACCOUNTABLE_UNIT"].ToString();  
                this.ddl_roundingrule.SelectedValue = ds.Tables[0].Rows[0]["ROUNDING_RULE_CODE"].ToString();  
                this.txt_taxname.Text = ds.Tables[0].Rows[0]["TAX_NAME"].ToString();  
                this.txt_taxprecision.Text = ds.Tables[0].Rows[0]["TAX_PRECISION"].ToString();  
                this.hid_taxtype.Value = ds.Tables[0].Rows[0]["TAX_TYPE_CODE"].ToString();
                this.txt_taxtype.Text = ds.Tables[0].Rows[0]["TAX_TYPE_Name"].ToString();
                this.hid_exratetype.Value = ds.Tables[0].Rows[0]["EXCHANGE_RATE_TYPE"].ToString();
                this.txt_exratetype.Text = ds.Tables[0].Rows[0]["Exchange_Rate_Name"].ToString();
                this.hid_reptaxauth.Value = ds.Tables[0].Rows[0]["REP_TAX_AUTHORITY_ID"].ToString();
                this.txt_reptaxauth.Text = ds.Tables[0].Rows[0]["REP_TAX_AUTHORITY_Name"].ToString();
                this.hid_colltaxauth.Value = ds.Tables[0].Rows[0]["COLL_TAX_AUTHORITY_ID"].ToString();
                this.txt_colltaxauth.Text = ds.Tables[0].Rows[0]["COLL_TAX_AUTHORITY_Name"].ToString();
                this.txt_tax.Text = ds.Tables[0].Rows[0]["TAX"].ToString();  
                this.txt_comppre.Text = ds.Tables[0].Rows[0]["COMPOUNDING_PRECEDENCE"].ToString();   
                this.hid_geographytype.Value = ds.Tables[0].Rows[0]["ZONE_GEOGRAPHY_TYPE"].ToString();
                this.txt_geographytype.Text = ds.Tables[0].Rows[0]["ZONE_GEOGRAPHY_TYPE_Name"].ToString();
                this.ddl_appliedamount.SelectedValue = ds.Tables[0].Rows[0]["APPLIED_AMT_HANDLING_FLAG"].ToString(); 
                this.hid_parentgoegrphtype.Value = ds.Tables[0].Rows[0]["PARENT_GEOGRAPHY_TYPE"].ToString();
                this.txt_parentgoegrphtype.Text = ds.Tables[0].Rows[0]["PARENT_GEOGRAPHY_TYPE_Name"].ToString();
                this.hid_parentgoegrphname.Value = ds.Tables[0].Rows[0]["PARENT_GEOGRAPHY_ID"].ToString();
                this.txt_parentgoegrphname.Text = ds.Tables[0].Rows[0]["PARENT_GEOGRAPHY_ID_Name"].ToString();
                this.ddl_allowtaxinc.SelectedValue = ds.Tables[0].Rows[0]["DEF_INCLUSIVE_TAX_FLAG"].ToString();  
                this.ddl_createtaxact.SelectedValue = ds.Tables[0].Rows[0]["TAX_ACCOUNT_CREATE_METHOD_CODE"].ToString();
                this.hid_taxactsource.Value = ds.Tables[0].Rows[0]["TAX_ACCOUNT_SOURCE_TAX"].ToString();
                this.txt_taxactsource.Text = ds.Tables[0].Rows[0]["TAX_ACCOUNT_SOURCE_TAX_Name"].ToString();
                this.hid_taxexmsource.Value = ds.Tables[0].Rows[0]["TAX_EXMPT_SOURCE_TAX"].ToString();
                this.txt_taxexmsource.Text = ds.Tables[0].Rows[0]["TAX_EXMPT_SOURCE_TAX_Name"].ToString();
                this.hid_primaryrectype.Value = ds.Tables[0].Rows[0]["PRIMARY_RECOVERY_TYPE_CODE"].ToString();
                this.txt_primaryrectype.Text = ds.Tables[0].Rows[0]["PRIMARY_RECOVERY_TYPE_CODE_Name"].ToString();
                this.hid_secondaryrectype.Value = ds.Tables[0].Rows[0]["SECONDARY_RECOVERY_TYPE_CODE"].ToString();
                this.txt_secondaryrectype.Text = ds.Tables[0].Rows[0]["SECONDARY_RECOVERY_TYPE_CODE_Name"].ToString();
                this.ddl_defaultrecsattelment.SelectedValue = ds.Tables[0].Rows[0]["DEF_REC_SETTLEMENT_OPTION_CODE"].ToString();
                // Restores the regime id that Taxes_DML sends as @TAX_REGIME_ID. Without it, an
                // update would send an empty regime id.
                this.hid_RegCode.Value = ds.Tables[0].Rows[0]["TAX_REGIME_ID"].ToString();



                // Each checkbox that Taxes_DML writes is read back in the blocks below. Only an
                // exact "Y" ticks the box; any other value, including a null column, leaves it
                // clear.
                if (ds.Tables[0].Rows[0]["LIVE_FOR_PROCESSING_FLAG"].ToString() == "Y")
                {
                    chkbox_maketaxavi.Checked = true;
                }
                else
                {
                    chkbox_maketaxavi.Checked = false;
                }

                // The block is written as explicit if/else so the box is also cleared when the
                // stored flag is not "Y". A box ticked earlier in the request therefore cannot
                // stay ticked.
                if (ds.Tables[0].Rows[0]["OFFSET_TAX_FLAG"].ToString() == "Y")
                {
                    chkbox_setasoffsettax.Checked = true;
                }
                else
                {
                    chkbox_setasoffsettax.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["REPORTING_ONLY_FLAG"].ToString() == "Y")
                {
                    chkbox_taxreportingpurposes.Checked = true;
                }
                else
                {
                    chkbox_taxreportingpurposes.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["REGN_NUM_SAME_AS_LE_FLAG"].ToString() == "Y")
                {
                    chkbox_usedlegalregistration.Checked = true;
                }
                else
                {
                    chkbox_usedlegalregistration.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["TAX_INCLUSIVE_OVERRIDE_FLAG"].ToString() == "Y")
                {
                    chkbox_allowoverideandentry.Checked = true;
                }
                else
                {
                    chkbox_allowoverideandentry.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["ALLOW_DUP_REGN_NUM_FLAG"].ToString() == "Y")
                {
                    chkbox_allowduplicatetax.Checked = true;
                }
                else
                {
                    chkbox_allowduplicatetax.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["ALLOW_ROUNDING_OVERRIDE_FLAG"].ToString() == "Y")
                {
                    chkbox_allowtaxrounding.Checked = true;
                }
                else
                {
                    chkbox_allowtaxrounding.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["HAS_OTHER_JURISDICTIONS_FLAG"].ToString() == "Y")
                {
                    chkbox_allowmultiplejur.Checked = true;
                }
                else
                {
                    chkbox_allowmultiplejur.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["ALLOW_TAX_OVERRIDE_FLAG"].ToString() == "Y")
                {
                    chkbox_allowoverridecalculated.Checked = true;
                }
                else
                {
                    chkbox_allowoverridecalculated.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["ALLOW_MASS_CREATE_FLAG"].ToString() == "Y")
                {
                    chkbox_allowmasscreation.Checked = true;
                }
                else
                {
                    chkbox_allowmasscreation.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["ALLOW_MANUAL_ENTRY_FLAG"].ToString() == "Y")
                {
                    chkbox_allowentryofmanual.Checked = true;
                }
                else
                {
                    chkbox_allowentryofmanual.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["ALLOW_EXCEPTIONS_FLAG"].ToString() == "Y")
                {
                    chkbox_allowtaxexception.Checked = true;
                }
                else
                {
                    chkbox_allowtaxexception.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["ALLOW_EXEMPTIONS_FLAG"].ToString() == "Y")
                {
                    chkbox_allowtaxexemption.Checked = true;
                }
                else
                {
                    chkbox_allowtaxexemption.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["ALLOW_RECOVERABILITY_FLAG"].ToString() == "Y")
                {
                    chkbox_allowtaxrecovery.Checked = true;
                }
                else
                {
                    chkbox_allowtaxrecovery.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["RECOVERY_RATE_OVERRIDE_FLAG"].ToString() == "Y")
                {
                    chkbox_allowtaxrecrate.Checked = true;
                }
                else
                {
                    chkbox_allowtaxrecrate.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["PRIMARY_REC_RATE_DET_RULE_FLAG"].ToString() == "Y")
                {
                    chkbox_allowprimaryratedetermination.Checked = true;
                }
                else
                {
                    chkbox_allowprimaryratedetermination.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["SEC_REC_RATE_DET_RULE_FLAG"].ToString() == "Y")
                {
                    chkbox_allowsecondaryratedetermination.Checked = true;
                }
                else
                {
                    chkbox_allowsecondaryratedetermination.Checked = false;
                }

                // This is the last flag restored. It pairs with spParam[21] in Taxes_DML.
                if (ds.Tables[0].Rows[0]["TAX_RATE_RULE_FLAG"].ToString() == "Y")
                {
                    chkbox_allowtaxraterules.Checked = true;
                }
                else
                {
                    chkbox_allowtaxraterules.Checked = false;
                }
                  
            }
        }
        /// <summary>
        /// Fills GridView1 with the account rows tied to the current tax. The first parameter is
        /// the literal "%", and the second is hid_tax_id typed as Int32.
        /// </summary>
        protected void TaxAct_GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@TAX_ACCOUNT_ID", "%", "String", "In");
            // hid_tax_id must hold a key here. Page_Load calls this only after decrypting ?id=
            // into it.
            spParam[1] = obj_db.dbParameter("@TAX_ACCOUNT_ENTITY_ID", hid_tax_id.Value, "Int32", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_ACCOUNTS", spParam);

            // With no rows, the grid is not rebound, so it keeps whatever it showed before, which
            // is nothing on the first request.
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.GridView1.DataSource = ds;
                this.GridView1.DataBind();
            }
        }

        #endregion


        /// <summary>
        /// Handles the grid's link buttons. It reads the row's two hidden ids, then sends "gedit"
        /// to the account page or rebinds the grid for "gdlt". Any other command name does nothing
        /// after the ids are read.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // A one-row table holds the ids read from the clicked row. The redirect below takes
            // its id from this table.
            DataTable dt = new DataTable
           {
               Columns = 
                    {
                        { "TaxLegID", typeof(string) },
                        { "TaxID", typeof(string) },
                        { "TAxAccount", typeof(string) }
                    }
           };
            // The command must come from a LinkButton. Its naming container is the GridViewRow,
            // and the row's hidden fields are found through that container.
            GridViewRow row =(GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            // Any "&nbsp;" text is stripped from the value. Example: a stored "&nbsp;" becomes an
            // empty id rather than being passed on as literal markup.
            string TaxLegID = ((HiddenField)row.FindControl("hid_taxLeg_id")).Value.Replace("&nbsp;", "");
            string TaxID = ((HiddenField)row.FindControl("hid_tax_ids")).Value.Replace("&nbsp;", "");
            DataRow drrow = dt.NewRow();
            // TAxAccount is set from TaxLegID, so the id encrypted into the URL is the same value
            // stored as hid_ledger_ids.
            drrow["TAxAccount"] = TaxLegID;
            drrow["TaxLegID"] = TaxLegID;
            drrow["TaxID"] = TaxID;
            dt.Rows.Add(drrow);
            // This id is read back from the table before the command name is checked, so it is
            // computed for every command.
            string id = dt.Rows[0]["TAxAccount"].ToString();
            if (e.CommandName == "gedit")
            {
                // The row's id goes to the account page through session. The tax key is taken from
                // this page's hid_tax_id, not from the row's hid_tax_ids.
                Session["hid_ledger_ids"] = dt.Rows[0]["TaxLegID"].ToString();
                Session["TaxID"] = this.hid_tax_id.Value.ToString();
                // The same id also travels encrypted in the query string, matching how this page
                // itself receives ?id= through Global.Decrypt.
                Response.Redirect("Taxes_Account.aspx?id=" + Global.Encrypt(id));
            }
            else if (e.CommandName == "gdlt")
            {
                // For "gdlt", the only step taken is refreshing the grid from the database.
                TaxAct_GetAll();
            }
        }
    }
}
