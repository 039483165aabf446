/*
 * Creates or edits one flex value inside the value set whose encrypted id arrives as d_id. d_did
 * carries the encrypted value id when editing, and id names the structure to link back to. First
 * load binds the account-type and parent-account dropdowns, loads the record, then builds the
 * add_info repeater of extra columns with their stored values. On save, an insert first checks for
 * a duplicate; dml then turns the date boxes into year-month-day for SP_DML_FND_FLEX_VALUES, and
 * they are turned back afterwards, with dml_failed telling the caller which side did it. The
 * parent-account button hands a query result to a popup through Session.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
#endregion
namespace HRMS.GL.ChartOfAccount
{
    public partial class FND_FLEX_VALUES_detail : System.Web.UI.Page
    {
        #region Object Declaration
        Database obj_db;
        System.Data.SqlClient.SqlParameter[] spParam;
        System.Data.DataSet ds;
        /// <summary>
        /// Today's date from Global.GetSysDate, parsed on every request; ParseExact throws if that
        /// string is not in yyyy-MM-dd form.
        /// </summary>
        DateTime dt;
        /// <summary>
        /// Each request gets a new page object, so this starts false, and only dml's catch sets it.
        /// </summary>
        bool dml_failed;
        #endregion
        #region Page Load Method
        protected void Page_Load(object sender, EventArgs e)
        {
            #region SET THE SESSION TIME OUT
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            #endregion
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            // The box cannot be typed into in the browser; btn_lov_parent_acc_Click passes its
            // ClientID to the popup.
            txt_parent_account.Attributes.Add("readonly", "readonly");
            if (!IsPostBack)
            {
                // A new record starts with today's date shown as day-month-year.
                txt_fromdate.Text = dt.ToString("dd-MM-yyyy");
                // Both dropdowns must be bound before GetAll, which selects values in them.
                Bind_Account_Type();
                Bind_Parent_Account();
                if (Request.QueryString["d_did"] != null)
                {
                    hid_flx_value_id.Value = Global.Decrypt(Request.QueryString["d_did"]);
                    GetAll();
                }
                // Runs after GetAll so hid_flx_value_id already holds the record id used to look
                // up stored attribute values.
                GetAllFields();
                // The page expects an id query value, since .ToString() is called on it. It is
                // encoded so it stays inside the single-quoted script string.
                coa_url.Attributes.Add("onclick", "return document.location.href='COA_structure.aspx?id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["id"].ToString()) + "'");
            }
        }
        #endregion
        #region Method For Get All
        private void GetAll()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@FLEX_VALUE_ID", hid_flx_value_id.Value, "String", "In");
            // Global.Decrypt turns d_id back into the value set id, so d_id must be present.
            spParam[1] = obj_db.dbParameter("@FLEX_VALUE_SET_ID", Global.Decrypt(Request.QueryString["d_id"]), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_FND_FLEX_VALUES", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                txt_flx_val_mean.Text = ds.Tables[0].Rows[0]["FLEX_VALUE_MEANING"].ToString();
                txt_her_lvl.Text = ds.Tables[0].Rows[0]["HIERARCHY_LEVEL"].ToString();
                txt_fromdate.Text = ds.Tables[0].Rows[0]["START_DATE_ACTIVE"].ToString();
                txt_todate.Text = ds.Tables[0].Rows[0]["END_DATE_ACTIVE"].ToString();
                txt_val.Text = ds.Tables[0].Rows[0]["FLEX_VALUE"].ToString();
                // Only "Y" checks a box; any other stored value leaves it unchecked.
                chk_sum_flg.Checked = (ds.Tables[0].Rows[0]["SUMMARY_FLAG"].ToString() == "Y" ? true : false);
                chk_allow_budg.Checked = (ds.Tables[0].Rows[0]["ALLOW_BUDGETING"].ToString() == "Y" ? true : false);
                chk_allow_post.Checked = (ds.Tables[0].Rows[0]["ALLOW_POSTING"].ToString() == "Y" ? true : false);
                chk_thrd_prty_acc.Checked = (ds.Tables[0].Rows[0]["THIRD_PARTY_CONTROL_ACCOUNT"].ToString() == "Y" ? true : false);
                chk_reconcile.Checked = (ds.Tables[0].Rows[0]["RECONCILE"].ToString() == "Y" ? true : false);
                ddl_acc_type.SelectedValue = ds.Tables[0].Rows[0]["ACCOUNT_TYPE"].ToString();
                ddl_pr_acc.SelectedItem.Text = ds.Tables[0].Rows[0]["parent_account"].ToString();
                // In edit mode the value and its meaning are locked, so dml sends the stored key
                // unchanged.
                txt_flx_val_mean.Enabled = false;
                txt_val.Enabled = false;
            }
        }
        #endregion
        #region User Defined Function
        #region Function for bind frmtype drop Down
        private void Bind_Account_Type()
        {
            try
            {
                obj_db = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[1];
                // ACC_TYP_LST selects the account-type lookup. The placeholder's value "0" is what
                // dml sends as @ACCOUNT_TYPE when nothing is chosen.
                spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "ACC_TYP_LST", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_acc_type.DataValueField = "id";
                    ddl_acc_type.DataTextField = "desc";
                    ddl_acc_type.DataSource = ds.Tables[0];
                    ddl_acc_type.DataBind();
                    ListItem item = new ListItem("--- Select ---", "0");
                    ddl_acc_type.Items.Insert(0, item);
                }
                else
                {
                    // A ListItem built from text alone uses that text as its value too.
                    ListItem item = new ListItem("No Data Found");
                    ddl_acc_type.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        #region Method For Add addtional field
        private void GetAllFields()
        {
            try
            {
                // Without a record id the filter looks up FLEX_VALUE_ID '0', so stored values come
                // only from a row with that id, if one exists.
                string bind_query = "", table = "FND_FLEX_VALUES", where = " where FLEX_VALUE_ID ='0'";
                if (!string.IsNullOrEmpty(hid_flx_value_id.Value))
                {
                    where = " where FLEX_VALUE_ID = '" + hid_flx_value_id.Value.Replace("'", "''") + "'";
                }
                obj_db = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[1];
                ds = new System.Data.DataSet();
                spParam[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                // Each returned row names a column in col_name and has a value column that the
                // loop below fills.
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParam);
                foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                {
                    // One scalar query is run per column: col_name ATTRIBUTE1 with record id 42
                    // gives "Select ATTRIBUTE1 as col_value from FND_FLEX_VALUES where
                    // FLEX_VALUE_ID = '42'". The name goes in unquoted, so it must be a plain
                    // column of that table.
                    bind_query = "Select " + dr["col_name"].ToString() + " as col_value from " + table + where + "";
                    dr["value"] = obj_db.ExecuteScalar(bind_query);
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }
            }
            catch (Exception)
            {
                // Unlike the other binders, this one rethrows its errors, so a failure here stops
                // the page load.
                throw;
            }
        }
        #endregion
        #region Function for bind Parent Account
        private void Bind_Parent_Account()
        {
            try
            {
                obj_db = new Database();
                // Only summary values of the same value set are offered as parents, with the flex
                // value as the item value and the description as its text.
                ds = obj_db.Local_GetDataSet("select flex_value as Value ,description as Description from FND_FLEX_VALUES where SUMMARY_FLAG='Y' and FLEX_VALUE_SET_ID='" + Global.Decrypt(Request.QueryString["d_id"]).Replace("'", "''") + "'");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_pr_acc.DataValueField = "Value";
                    ddl_pr_acc.DataTextField = "Description";
                    ddl_pr_acc.DataSource = ds.Tables[0];
                    ddl_pr_acc.DataBind();
                    ListItem item = new ListItem("--- Select ---", "0");
                    ddl_pr_acc.Items.Insert(0, item);
                }
                else
                {
                    ListItem item = new ListItem("No Data Found");
                    ddl_pr_acc.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        #region Function for DML
        private void dml(string dml_type)
        {
            try
            {
                // The boxes are rewritten in place because they are passed as DateTime strings in
                // year-month-day order. After the call, either the caller or the catch below turns
                // them back into day-month-year.
                txt_fromdate.Text = Global.DMYtoYMD(txt_fromdate.Text);
                txt_todate.Text = Global.DMYtoYMD(txt_todate.Text);
                obj_db = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[28];
                spParam[0] = obj_db.dbParameter("@FLEX_VALUE_SET_ID", Global.Decrypt(Request.QueryString["d_id"].ToString()), "Int32", "In");
                spParam[1] = obj_db.dbParameter("@FLEX_VALUE_ID", hid_flx_value_id.Value, "Int32", "In");
                spParam[2] = obj_db.dbParameter("@FLEX_VALUE", txt_val.Text, "String", "In");
                spParam[3] = obj_db.dbParameter("@FLEX_VALUE_MEANING", txt_flx_val_mean.Text, "String", "In");
                spParam[4] = obj_db.dbParameter("@description", txt_desc.Text, "String", "In");
                spParam[5] = obj_db.dbParameter("@ENABLED_FLAG", "", "String", "In");
                spParam[6] = obj_db.dbParameter("@SUMMARY_FLAG", (chk_sum_flg.Checked ? "Y" : "N"), "String", "In");
                spParam[7] = obj_db.dbParameter("@START_DATE_ACTIVE", txt_fromdate.Text, "DateTime", "In");
                spParam[8] = obj_db.dbParameter("@END_DATE_ACTIVE", txt_todate.Text, "DateTime", "In");
                spParam[9] = obj_db.dbParameter("@PARENT_FLEX_VALUE_LOW", "", "String", "In");
                spParam[10] = obj_db.dbParameter("@PARENT_FLEX_VALUE_HIGH", "", "String", "In");
                spParam[11] = obj_db.dbParameter("@HIERARCHY_LEVEL", txt_her_lvl.Text, "String", "In");
                spParam[12] = obj_db.dbParameter("@ALLOW_BUDGETING", (chk_allow_budg.Checked ? "Y" : "N"), "String", "In");
                spParam[13] = obj_db.dbParameter("@ALLOW_POSTING", (chk_allow_post.Checked ? "Y" : "N"), "String", "In");
                spParam[14] = obj_db.dbParameter("@ACCOUNT_TYPE", ddl_acc_type.SelectedValue, "String", "In");
                spParam[15] = obj_db.dbParameter("@THIRD_PARTY_CONTROL_ACCOUNT", (chk_thrd_prty_acc.Checked ? "Y" : "N"), "String", "In");
                spParam[16] = obj_db.dbParameter("@RECONCILE", (chk_reconcile.Checked ? "Y" : "N"), "String", "In");
                spParam[17] = obj_db.dbParameter("@ATTRIBUTE1", get_repeater_field_value("ATTRIBUTE1"), "String", "In");
                spParam[18] = obj_db.dbParameter("@ATTRIBUTE2", get_repeater_field_value("ATTRIBUTE2"), "String", "In");
                spParam[19] = obj_db.dbParameter("@ATTRIBUTE3", get_repeater_field_value("ATTRIBUTE3"), "String", "In");
                spParam[20] = obj_db.dbParameter("@ATTRIBUTE4", get_repeater_field_value("ATTRIBUTE4"), "String", "In");
                spParam[21] = obj_db.dbParameter("@ATTRIBUTE5", get_repeater_field_value("ATTRIBUTE5"), "String", "In");
                spParam[22] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[23] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[24] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                // The parent is sent as the dropdown's visible text, which is the parent's
                // description, not its flex value.
                spParam[25] = obj_db.dbParameter("@parent_account", ddl_pr_acc.SelectedItem.Text, "String", "In");
                spParam[26] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[27] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // Index 26 is @POUT, and the string read from it replaces hid_flx_value_id, so
                // later saves update this record.
                hid_flx_value_id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_FND_FLEX_VALUES", spParam, 26);
            }
            catch (Exception ex)
            {
                // Setting the flag makes btn_save_Click skip its success message and its own date
                // conversion, which would otherwise run a second time on the already restored
                // text.
                dml_failed = true;
                txt_fromdate.Text = Global.YMDtoDMY(txt_fromdate.Text);
                txt_todate.Text = Global.YMDtoDMY(txt_todate.Text);
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        #region Function for get Repeater Field Value
        /// <summary>
        /// Scans add_info for the row whose hid_field_name equals field and returns that row's
        /// txt_r_value text. The first match wins, "" means no row matched, and null means the scan
        /// threw.
        /// </summary>
        public string get_repeater_field_value(string field)
        {
            try
            {
                string Value = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        Value = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return Value;
                    }
                }
                return Value;
            }
            catch (Exception ex)
            {
                lbl_err_msg.Text = ex.Message;
                return null;
            }
        }
        #endregion
        #endregion
        #region Save BTn
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_flx_value_id.Value == "")
            {
                obj_db = new Database();
                ds = new System.Data.DataSet();

                // A FLEX_VALUE already present in the same value set stops the insert with a
                // message, and nothing is written.
                ds = obj_db.Local_GetDataSet("select FLEX_VALUE from FND_FLEX_VALUES where FLEX_VALUE ='" + txt_val.Text.Replace("'", "''") + "' and FLEX_VALUE_SET_ID ='" + Global.Decrypt(Request.QueryString["d_id"]).Replace("'", "''") + "'");
                if (ds.Tables[0].Rows.Count>0)
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = txt_val.Text + " is already exist you Cannot added Duplicate value";
                    return;
                    
                }
                dml("I");
                // On failure, dml's catch has already restored the dates and shown the error.
                if (dml_failed) return;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
                // After a successful insert the key fields lock as in edit mode. The return stops
                // the update branch below from running on the id dml just stored.
                txt_flx_val_mean.Enabled = false;
                txt_val.Enabled = false;
                txt_fromdate.Text = Global.YMDtoDMY(txt_fromdate.Text);
                txt_todate.Text = Global.YMDtoDMY(txt_todate.Text);
                return;
            }
            if(hid_flx_value_id.Value!= "")
            {
                dml("U");
                if (dml_failed) return;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
                txt_fromdate.Text = Global.YMDtoDMY(txt_fromdate.Text);
                txt_todate.Text = Global.YMDtoDMY(txt_todate.Text);
            }
            
        }
        #endregion
        #region Cancel Btn
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // The query values are passed on still encrypted, so the list page receives them
            // exactly as this page did.
            Response.Redirect("FND_FLEX_VALUES.aspx?id="+Request.QueryString["id"]+"&d_id="+Request.QueryString["d_id"]);
        }
        protected void btn_lov_parent_acc_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string pop_query = "";
            pop_query = "select flex_value as Value ,description as Description from FND_FLEX_VALUES where SUMMARY_FLAG='Y' and FLEX_VALUE_SET_ID='" + Global.Decrypt(Request.QueryString["d_id"]).Replace("'", "''") + "'";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(pop_query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Pairs the client ids of the hidden field and the text box with 1 and 2. The map
                // is stored in Session under the key the popup URL names as rinfo.
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_parent_acount.ClientID, 1);
                rtn_info.Add(txt_parent_account.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                // With no rows, only the empty dataset is stored and no return map is set.
                Session["lov_ds"] = ds;
            }
            String url = "/Lov/lov.aspx";
            // The URL carries only the names of the two Session keys, not the data.
            String s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Registering through ScriptManager on the button makes the script run after a partial
            // postback in the UpdatePanel as well.
            ScriptManager.RegisterStartupScript(btn_lov_parent_acc, this.GetType(), "Print", s, true);
        }
        #endregion
    }
}
