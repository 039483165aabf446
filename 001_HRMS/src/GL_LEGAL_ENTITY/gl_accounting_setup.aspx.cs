/*
 * Edits one ledger accounting-setup record: the first request fills the lookup dropdowns, loads
 * the stored row when an encrypted id arrives in the query string, and then builds the
 * additional-field repeater. Saving sends every control value through one stored procedure with
 * "I" when hid_led_id is empty and "U" otherwise. The returned id is stored back in hid_led_id.
 * The lookup buttons put a DataSet and a map of target client IDs in Session, then open a popup
 * page that fills the hidden id field and the visible text box. The fields obj_db, spParam and ds
 * are shared scratch state that each method replaces before use, so no value in them outlives a
 * single method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.GL_LEGAL_ENTITY
{
    public partial class gl_accounting_setup : System.Web.UI.Page
    {
        /// <summary>
        /// Database helper for the current call. Each method creates a new one rather than reusing
        /// the previous instance.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Stored-procedure arguments for the current call. The array length must match the highest
        /// index filled.
        /// </summary>
        SqlParameter[] spParam;
        /// <summary>
        /// Result of the latest query. The binders, GetAll and the lookup handlers overwrite it, so
        /// its content is only meaningful inside the method that filled it.
        /// </summary>
        DataSet ds;
        /// <summary>
        /// System date, parsed on every request from a yyyy-MM-dd string. It is used only to
        /// prefill the start date on first load.
        /// </summary>
        DateTime dt;

        /// <summary>
        /// Checks the session, reads the system date, and on the first request binds lists, loads
        /// an existing record and builds the extra fields. On every request it then locks the
        /// period lookup if a period is already chosen.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The period name box is rendered read-only, so its text is meant to be filled by the
            // lookup popup, which writes into it through its client ID.
            txt_per_name.Attributes.Add("readonly", "readonly");

            // Both session keys are required because DML sends u_id and s_id as the audit columns.
            // Response.Redirect with one argument ends the current response, so nothing below runs
            // for a visitor without a session.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            //The following code sets the date
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

            // List binding, record loading and additional-field building happen only once.
            // Postbacks keep the control values the browser posts back.
            if (!IsPostBack)
            {
                // Default start date for a new record, shown in dd-MM-yyyy form. GetAll overwrites
                // it when an existing record is loaded.
                txt_strt_date.Text = dt.ToString("dd-MM-yyyy");

                // The dropdowns are bound before GetAll because GetAll sets their SelectedValue,
                // and a DropDownList throws ArgumentOutOfRangeException when that value is not
                // among its items.
                bind_legal_entity();
                bind_COA();
                bind_period_sets();
                bind_currency();

                //check if the id query string is present
                if (Request.QueryString["id"] != null)
                {
                    //assign the decrypted id value
                    hid_led_id.Value = Global.Decrypt(Request.QueryString["id"]);

                    // GetAll runs before get_add_fields because get_add_fields uses hid_led_id to
                    // choose the row whose additional column values are shown.
                    GetAll();
                }

                // Runs for both new and existing records. With an empty hid_led_id, the queries
                // target LDGER_ID '0'.
                get_add_fields();
            }

            // Runs on every request, including postbacks. Once hid_per_name holds a value, either
            // from GetAll or posted back after the popup filled it, the period lookup button is
            // disabled.
            if (hid_per_name.Value != "")
            {
                btn_lov_per_sets.Disabled = true;
            }
        }

        /// <summary>
        /// The code bewlo gets the corresponding ledger information details
        /// </summary>
        private void GetAll()
        {
            // Reads one ledger through SP_GETALL_GL_ACCOUNTING_SETUP and copies the first returned
            // row into the form. Every id-and-description pair goes to a hidden field and a text
            // box, matching what the lookup popups fill.
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                spParam = new SqlParameter[1];
                // The id comes from the decrypted query string and is passed as a String. DML
                // passes the same field as Int32.
                spParam[0] = obj_db.dbParameter("@LDGER_ID", hid_led_id.Value, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GETALL_GL_ACCOUNTING_SETUP", spParam);

                // Only row 0 is read. When the procedure returns no row, every control keeps its
                // default value, hid_led_id stays set, and a later save goes down the update path.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Each SelectedValue assignment depends on the matching bind_ method having
                    // already loaded that dropdown.
                    ddl_lgl_entity.SelectedValue = ds.Tables[0].Rows[0]["LEGAL_ENTITY_ID"].ToString();
                    txt_led_name.Text = ds.Tables[0].Rows[0]["LEDGER_NAME"].ToString();
                    txt_led_cat_code.Text = ds.Tables[0].Rows[0]["LEDGER_CATEGORY_CODE"].ToString();
                    txt_led_desc.Text = ds.Tables[0].Rows[0]["LEDGER_DESCRIPTION"].ToString();
                    ddl_coa.SelectedValue = ds.Tables[0].Rows[0]["CHART_OF_ACCOUNTS_ID"].ToString();
                    ddl_curr.SelectedValue = ds.Tables[0].Rows[0]["CURRENCY_CODE"].ToString();
                    ddl_prd_set.SelectedValue = ds.Tables[0].Rows[0]["PERIOD_SET_NAME"].ToString();
                    // The hidden field keeps the stored FIRST_LEDGER_PERIOD_NAME value that DML
                    // sends back. The text box shows the separate "period" column returned for
                    // display.
                    hid_per_name.Value = ds.Tables[0].Rows[0]["FIRST_LEDGER_PERIOD_NAME"].ToString();
                    txt_per_name.Text = ds.Tables[0].Rows[0]["period"].ToString();
                    txt_per_type.Text = ds.Tables[0].Rows[0]["ACCOUNTED_PERIOD_TYPE"].ToString();
                    // Dates are placed in the boxes exactly as the procedure returns them. DML
                    // later converts the box text with Global.DMYtoYMD, so the two formats need to
                    // agree.
                    txt_strt_date.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txt_end_date.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                    // The CCID goes into the hidden field that DML submits. The name is only for
                    // display.
                    hid_ent_curr_bal_acc.Value = ds.Tables[0].Rows[0]["SLA_ENTERED_CUR_BAL_SUS_CCID"].ToString();
                    txt_ent_curr_bal_acc.Text = ds.Tables[0].Rows[0]["SLA_ENTERED_CUR_BAL_SUS_NAME"].ToString();
                    // Flags are stored as "Y" or another value. Only an exact "Y" checks the box,
                    // so "N", an empty string or a DBNull (which ToString turns into "") all leave
                    // it unchecked.
                    chk_use_csh.Checked = ds.Tables[0].Rows[0]["SLA_LEDGER_CASH_BASIS_FLAG"].ToString() == "Y" ? true : false;
                    chk_bal_subledg_ent.Checked = ds.Tables[0].Rows[0]["SLA_BAL_BY_LEDGER_CURR_FLAG"].ToString() == "Y" ? true : false;
                    hid_ret_earn.Value = ds.Tables[0].Rows[0]["RET_EARN_CODE_COMBINATION_ID"].ToString();
                    txt_ret_earn.Text = ds.Tables[0].Rows[0]["RET_EARN_CODE_COMBINATION_NAME"].ToString();
                    chk_nt_cl_bal.Checked = ds.Tables[0].Rows[0]["NET_CLOSING_BAL_FLAG"].ToString() == "Y" ? true : false;
                    hid_round_dif.Value = ds.Tables[0].Rows[0]["ROUNDING_CODE_COMBINATION_ID"].ToString();
                    txt_round_dif.Text = ds.Tables[0].Rows[0]["ROUNDING_CODE_COMBINATION_NAME"].ToString();
                    chk_enb_intra_bal.Checked = ds.Tables[0].Rows[0]["ALLOW_INTERCOMPANY_POST_FLAG"].ToString() == "Y" ? true : false;
                    chk_enb_jr_app.Checked= ds.Tables[0].Rows[0]["ENABLE_JE_APPROVAL_FLAG"].ToString() == "Y" ? true : false;
                    chk_enb_jr_ent_tx.Checked= ds.Tables[0].Rows[0]["ENABLE_AUTOMATIC_TAX_FLAG"].ToString() == "Y" ? true : false;
                    hid_def_pr_endrr_typ.Value = ds.Tables[0].Rows[0]["PERIOD_END_RATE_TYPE"].ToString();
                    txt_def_pr_endrr_typ.Text = ds.Tables[0].Rows[0]["PERIOD_END_RATE_NAME"].ToString();
                    hid_def_avg_rt_typ.Value = ds.Tables[0].Rows[0]["PERIOD_AVERAGE_RATE_TYPE"].ToString();
                    txt_def_avg_rt_typ.Text= ds.Tables[0].Rows[0]["PERIOD_AVERAGE_RATE_NAME"].ToString();
                    hid_cuml_trans.Value = ds.Tables[0].Rows[0]["CUM_TRANS_CODE_COMBINATION_ID"].ToString();
                    txt_cuml_trans.Text = ds.Tables[0].Rows[0]["CUM_TRANS_CODE_COMBINATION_NAME"].ToString();
                    chk_enb_recn.Checked = ds.Tables[0].Rows[0]["ENABLE_RECONCILIATION_FLAG"].ToString() == "Y" ? true : false;
                    chk_enb_bdgt_ctrl.Checked= ds.Tables[0].Rows[0]["ENABLE_BUDGETARY_CONTROL_FLAG"].ToString() == "Y" ? true : false;
                    chk_req_bdgt_jr.Checked= ds.Tables[0].Rows[0]["REQUIRE_BUDGET_JOURNALS_FLAG"].ToString() == "Y" ? true : false;
                    chk_bal_subledg_ent.Checked = ds.Tables[0].Rows[0]["SLA_BAL_BY_LEDGER_CURR_FLAG"].ToString() == "Y" ? true : false;
                    
                }
            }
            catch (Exception ex)
            {
                // Rethrows the original exception with its stack intact. A failure here propagates
                // out of Page_Load instead of showing in lbl_err_msg.
                throw;
            }
        }

        /// <summary>
        /// The code bewlo gets the corresponding legal entity from the database
        /// </summary>
        private void bind_legal_entity()
        {
            // Fills the legal entity dropdown with id/desc pairs and adds an empty-valued first
            // item.
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                // The columns are aliased to id and desc so they match the DataValueField and
                // DataTextField set below.
                ds = obj_db.Local_GetDataSet("select LEGAL_ENTITY_ID as id,LEGAL_ENTITY_NAME as [desc] from GL_LEGAL_ENTITY");

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_lgl_entity.DataValueField = "id";
                    ddl_lgl_entity.DataTextField = "desc";
                    ddl_lgl_entity.DataSource = ds;
                    ddl_lgl_entity.DataBind();

                    // The placeholder has an empty value and is inserted at index 0 after binding.
                    // Checks such as SelectedIndex > 0 rely on it being first.
                    ListItem lst_item = new ListItem("---- Select ----", "");
                    ddl_lgl_entity.Items.Insert(0, lst_item);

                }
                else
                {
                    // An empty table still leaves exactly one item with an empty value, so
                    // SelectedValue becomes "" rather than a stale id.
                    ListItem lst_item = new ListItem("No Data Found.", "");
                    ddl_lgl_entity.Items.Insert(0, lst_item);
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the original stack. Unlike bind_COA, the error is not shown in
                // lbl_err_msg.
                throw;
            }
        }

        /// <summary>
        /// The code below gets the currency data
        /// </summary>
        private void bind_currency()
        {
            // This binder has no try block, so a database failure here propagates straight out of
            // Page_Load.
            obj_db = new Database();
            ds = new DataSet();

            ds = obj_db.Local_GetDataSet("select CURRENCY_CODE as id,NAME as [desc] from FND_CURRENCIES");

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_curr.DataValueField = "id";
                ddl_curr.DataTextField = "desc";
                ddl_curr.DataSource = ds;
                ddl_curr.DataBind();

                ListItem lst_item = new ListItem("---- Select ----", "");
                // Same placeholder rule as the other lists: an empty value at index 0.
                ddl_curr.Items.Insert(0, lst_item);

            }
            else
            {
                ListItem lst_item = new ListItem("No Data Found.", "");
                ddl_curr.Items.Insert(0, lst_item);
            }
        }

        /// <summary>
        /// The code bewlo gets the corresponding chart of accounts from the database
        /// </summary>
        private void bind_COA()
        {
            // Fills the chart-of-accounts dropdown from gl_structure.
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                ds = obj_db.Local_GetDataSet("select structure_id as id,structure_title as [desc] from gl_structure");

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_coa.DataValueField = "id";
                    ddl_coa.DataTextField = "desc";
                    ddl_coa.DataSource = ds;
                    ddl_coa.DataBind();

                    ListItem lst_item = new ListItem("---- Select ----", "");
                    ddl_coa.Items.Insert(0, lst_item);

                }
                else
                {
                    ListItem lst_item = new ListItem("No Data Found.", "");
                    ddl_coa.Items.Insert(0, lst_item);
                }
            }
            catch (Exception ex)
            {
                // The error is shown in the page's message panel and Page_Load goes on to bind the
                // remaining lists.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// The code below gets the period sets information
        /// </summary>
        private void bind_period_sets()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                // Each item's value is the period set id. DML sends this value as
                // @PERIOD_SET_NAME, and the period lookup and period-type query filter GL_PERIODS
                // by it.
                ds = obj_db.Local_GetDataSet("select PERIOD_SET_ID as id, PERIOD_SET_NAME as[desc] from GL_PERIOD_SETS");

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_prd_set.DataValueField = "id";
                    ddl_prd_set.DataTextField = "desc";
                    ddl_prd_set.DataSource = ds;
                    ddl_prd_set.DataBind();

                    ListItem lst_item = new ListItem("---- Select ----", "");
                    ddl_prd_set.Items.Insert(0, lst_item);

                }
                else
                {
                    ListItem lst_item = new ListItem("No Data Found.", "");
                    ddl_prd_set.Items.Insert(0, lst_item);
                }
            }
            catch (Exception ex)
            {
                // Same handling as bind_COA: the message is shown and page loading continues.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// The code below inserts,updates,deletes data from the database
        /// </summary>
        /// <param name="dml_type"></param>
        private void DMLd(string dml_type)
        {
            // Writes the record through SP_DML_GL_ACCOUNTING_SETUP with a 23-argument set and
            // stores the output value in hid_led_id.
            try
            {
                // The boxes are overwritten in place with year-first text, and they stay that way
                // after this method returns.
                txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);
                txt_end_date.Text = Global.DMYtoYMD(txt_end_date.Text);

                obj_db = new Database();

                // There are 23 slots for indexes 0 to 22. The output argument sits at index 21,
                // which is the index passed to ExecuteSP_GetReturnStringVal below.
                spParam = new SqlParameter[23];
                spParam[0] = obj_db.dbParameter("@LEGAL_ENTITY_ID", ddl_lgl_entity.SelectedValue, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@LDGER_ID", hid_led_id.Value, "Int32", "In");
                spParam[2] = obj_db.dbParameter("@LEDGER_NAME", txt_led_name.Text, "String", "In");
                spParam[3] = obj_db.dbParameter("@LEDGER_DESCRIPTION", txt_led_desc.Text, "String", "In");
                spParam[4] = obj_db.dbParameter("@LEDGER_CATEGORY_CODE", txt_led_cat_code.Text, "String", "In");
                spParam[5] = obj_db.dbParameter("@CHART_OF_ACCOUNTS_ID", ddl_coa.SelectedValue, "Int32", "In");
                spParam[6] = obj_db.dbParameter("@CURRENCY_CODE", ddl_curr.SelectedValue, "String", "In");
                spParam[7] = obj_db.dbParameter("@PERIOD_SET_NAME", ddl_prd_set.SelectedValue, "String", "In");
                spParam[8] = obj_db.dbParameter("@ACCOUNTED_PERIOD_TYPE", txt_per_type.Text, "String", "In");
                spParam[9] = obj_db.dbParameter("@FIRST_LEDGER_PERIOD_NAME", hid_per_name.Value, "String", "In");
                // In this argument set, the retained earnings id is read from the txt_code_com
                // text box.
                spParam[10] = obj_db.dbParameter("@RET_EARN_CODE_COMBINATION_ID", txt_code_com.Text, "Int32", "In");
                spParam[11] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_strt_date.Text, "DateTime", "In");
                spParam[12] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_end_date.Text, "DateTime", "In");
                spParam[13] = obj_db.dbParameter("@ATTRIBUTE1", get_repeater_field_value("ATTRIBUTE1"), "String", "In");
                spParam[14] = obj_db.dbParameter("@ATTRIBUTE2", get_repeater_field_value("ATTRIBUTE2"), "String", "In");
                spParam[15] = obj_db.dbParameter("@ATTRIBUTE3", get_repeater_field_value("ATTRIBUTE3"), "String", "In");
                spParam[16] = obj_db.dbParameter("@ATTRIBUTE4", get_repeater_field_value("ATTRIBUTE4"), "String", "In");
                spParam[17] = obj_db.dbParameter("@ATTRIBUTE5", get_repeater_field_value("ATTRIBUTE5"), "String", "In");

                // Session values are read with ToString here. A missing key throws
                // NullReferenceException, which the catch below turns into a visible message.
                spParam[18] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[19] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[20] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[21] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[22] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");

                // The procedure's output value replaces hid_led_id, whether the call was an insert
                // or an update.
                hid_led_id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_ACCOUNTING_SETUP", spParam, 21);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }
        /// <summary>
        /// Builds the full 92-argument call to SP_DML_GL_ACCOUNTING_SETUP. Controls supply the
        /// values the form edits, and the rest are sent as empty strings. The returned id is stored
        /// in hid_led_id.
        /// </summary>
        private void DML(string dml_type)
        {
            try
            {
                // The dates are converted in place, and btn_save_Click converts them back
                // afterwards. If this method throws, that conversion back is skipped and the boxes
                // keep the year-first text.
                txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);
                txt_end_date.Text = Global.DMYtoYMD(txt_end_date.Text);
                obj_db = new Database();

                // The array length must equal the highest index plus one, here 91 + 1. A new
                // argument means growing the array, and if it shifts the output slot, the index
                // passed to ExecuteSP_GetReturnStringVal must change too.
                spParam = new SqlParameter[92];
                
                // On an insert this is the empty hid_led_id. On an update it is the id set by
                // GetAll or by a previous save on this page.
                spParam[0] = obj_db.dbParameter("@LDGER_ID", hid_led_id.Value, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@LEDGER_NAME", txt_led_name.Text, "String", "In");
                // The ledger name is sent both as LEDGER_NAME and as SHORT_NAME.
                spParam[2] = obj_db.dbParameter("@SHORT_NAME", txt_led_name.Text, "String", "In");
                spParam[3] = obj_db.dbParameter("@LEDGER_DESCRIPTION", txt_led_desc.Text, "String", "In");
                spParam[4] = obj_db.dbParameter("@LEDGER_CATEGORY_CODE", txt_led_cat_code.Text, "String", "In");
                // Columns with no control on this page are sent as empty strings, typed as the
                // declared parameter type.
                spParam[5] = obj_db.dbParameter("@ALC_LEDGER_TYPE_CODE", "", "String", "In");
                spParam[6] = obj_db.dbParameter("@OBJECT_TYPE_CODE", "", "String", "In");
                spParam[7] = obj_db.dbParameter("@LE_LEDGER_TYPE_CODE", "", "String", "In");
                spParam[8] = obj_db.dbParameter("@COMPLETION_STATUS_CODE", "", "String", "In");
                spParam[9] = obj_db.dbParameter("@CONFIGURATION_ID",  "", "Int32", "In");
                // Unlike DMLd, this call does not pass txt_code_com. Retained earnings comes from
                // hid_ret_earn at index 15.
                spParam[10] = obj_db.dbParameter("@CHART_OF_ACCOUNTS_ID", ddl_coa.SelectedValue, "Int32", "In");



                spParam[11] = obj_db.dbParameter("@CURRENCY_CODE", ddl_curr.SelectedValue, "String", "In");
                spParam[12] = obj_db.dbParameter("@PERIOD_SET_NAME", ddl_prd_set.SelectedValue, "String", "In");
                spParam[13] = obj_db.dbParameter("@ACCOUNTED_PERIOD_TYPE", txt_per_type.Text, "String", "In");
                spParam[14] = obj_db.dbParameter("@FIRST_LEDGER_PERIOD_NAME", hid_per_name.Value, "String", "In");

                // Each hidden value here was set either by GetAll or by a lookup popup.
                spParam[15] = obj_db.dbParameter("@RET_EARN_CODE_COMBINATION_ID", hid_ret_earn.Value, "Int32", "In");
                spParam[16] = obj_db.dbParameter("@SUSPENSE_ALLOWED_FLAG","", "String", "In");
                // Checkboxes are written as "Y"/"N", which is the encoding GetAll tests for when
                // it loads the record.
                spParam[17] = obj_db.dbParameter("@ALLOW_INTERCOMPANY_POST_FLAG", chk_enb_intra_bal.Checked ? "Y":"N", "String", "In");
                spParam[18] = obj_db.dbParameter("@TRACK_ROUNDING_IMBALANCE_FLAG", "", "String", "In");
                spParam[19] = obj_db.dbParameter("@ENABLE_AVERAGE_BALANCES_FLAG", "", "String", "In");
                spParam[20] = obj_db.dbParameter("@CUM_TRANS_CODE_COMBINATION_ID", hid_cuml_trans.Value, "Int32", "In");
                spParam[21] = obj_db.dbParameter("@RES_ENCUMB_CODE_COMBINATION_ID", "", "Int32", "In");
                spParam[22] = obj_db.dbParameter("@NET_INCOME_CODE_COMBINATION_ID","", "Int32", "In");
                spParam[23] = obj_db.dbParameter("@ROUNDING_CODE_COMBINATION_ID", hid_round_dif.Value, "Int32", "In");
                spParam[24] = obj_db.dbParameter("@ENABLE_BUDGETARY_CONTROL_FLAG", chk_enb_bdgt_ctrl.Checked ? "Y":"N", "String", "In");
                spParam[25] = obj_db.dbParameter("@REQUIRE_BUDGET_JOURNALS_FLAG", chk_req_bdgt_jr.Checked ? "Y":"N", "String", "In");
                spParam[26] = obj_db.dbParameter("@ENABLE_JE_APPROVAL_FLAG", chk_enb_jr_app.Checked ? "Y":"N", "String", "In");
                spParam[27] = obj_db.dbParameter("@ENABLE_AUTOMATIC_TAX_FLAG", chk_enb_jr_ent_tx.Checked ? "Y":"N", "String", "In");
                spParam[28] = obj_db.dbParameter("@CONSOLIDATION_LEDGER_FLAG", "", "String", "In");
                spParam[29] = obj_db.dbParameter("@TRANSLATE_EOD_FLAG", "", "String", "In");
                spParam[30] = obj_db.dbParameter("@TRANSLATE_QATD_FLAG", "", "String", "In");
                spParam[31] = obj_db.dbParameter("@TRANSLATE_YATD_FLAG", "", "String", "In");
                spParam[32] = obj_db.dbParameter("@TRANSACTION_CALENDAR_ID", "", "Int32", "In");
                spParam[33] = obj_db.dbParameter("@DAILY_TRANSLATION_RATE_TYPE", "", "String", "In");
                spParam[34] = obj_db.dbParameter("@AUTOMATICALLY_CREATED_FLAG", "", "String", "In");
                spParam[35] = obj_db.dbParameter("@BAL_SEG_VALUE_OPTION_CODE", "", "String", "In");
                spParam[36] = obj_db.dbParameter("@BAL_SEG_COLUMN_NAME", "", "String", "In");
                spParam[37] = obj_db.dbParameter("@MGT_SEG_VALUE_OPTION_CODE", "", "String", "In");
                spParam[38] = obj_db.dbParameter("@MGT_SEG_COLUMN_NAME", "", "String", "In");
                spParam[39] = obj_db.dbParameter("@BAL_SEG_VALUE_SET_ID", "", "Int32", "In");
                spParam[40] = obj_db.dbParameter("@MGT_SEG_VALUE_SET_ID", "", "Int32", "In");
                spParam[41] = obj_db.dbParameter("@IMPLICIT_ACCESS_SET_ID","", "Int32", "In");
                spParam[42] = obj_db.dbParameter("@CRITERIA_SET_ID", "", "Int32", "In");
                spParam[43] = obj_db.dbParameter("@FUTURE_ENTERABLE_PERIODS_LIMIT", "", "Int32", "In");
                spParam[44] = obj_db.dbParameter("@LEDGER_ATTRIBUTES", "", "String", "In");
                spParam[45] = obj_db.dbParameter("@IMPLICIT_LEDGER_SET_ID","", "Int32", "In");             
                spParam[46] = obj_db.dbParameter("@LATEST_OPENED_PERIOD_NAME", "", "String", "In");
                spParam[47] = obj_db.dbParameter("@LATEST_ENCUMBRANCE_YEAR", "", "Int32", "In");
                spParam[48] = obj_db.dbParameter("@PERIOD_AVERAGE_RATE_TYPE", hid_def_avg_rt_typ.Value, "String", "In");
                spParam[49] = obj_db.dbParameter("@PERIOD_END_RATE_TYPE", hid_def_pr_endrr_typ.Value, "String", "In");
                // The null-conditional and ?? turn a missing session value into "" instead of
                // throwing, unlike DMLd.
                spParam[50] = obj_db.dbParameter("@CREATED_BY", Session["u_id"]?.ToString()??"", "Int32", "In");
                spParam[51] = obj_db.dbParameter("@LAST_UPDATED_BY",Session["u_id"]?.ToString() ?? "", "Int32", "In");
                spParam[52] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"]?.ToString() ?? "", "Int32", "In");
                spParam[53] = obj_db.dbParameter("@BUDGET_PERIOD_AVG_RATE_TYPE", "", "String", "In");
                spParam[54] = obj_db.dbParameter("@BUDGET_PERIOD_END_RATE_TYPE", "", "String", "In");
                spParam[55] = obj_db.dbParameter("@SLA_ACCOUNTING_METHOD_CODE", hid_sub_acc_mth.Value, "String", "In");
                spParam[56] = obj_db.dbParameter("@SLA_ACCOUNTING_METHOD_TYPE","", "String", "In");
                spParam[57] = obj_db.dbParameter("@SLA_DESCRIPTION_LANGUAGE","", "String", "In");
                spParam[58] = obj_db.dbParameter("@SLA_ENTERED_CUR_BAL_SUS_CCID", hid_ent_curr_bal_acc.Value, "Int32", "In");
                spParam[59] = obj_db.dbParameter("@SLA_SEQUENCING_FLAG", "", "String", "In");
                spParam[60] = obj_db.dbParameter("@SLA_BAL_BY_LEDGER_CURR_FLAG", chk_bal_subledg_ent.Checked?"Y":"N", "String", "In");             
                // Both suspense-account arguments, 58 and 61, take their value from
                // hid_ent_curr_bal_acc.
                spParam[61] = obj_db.dbParameter("@SLA_LEDGER_CUR_BAL_SUS_CCID", hid_ent_curr_bal_acc.Value, "Int32", "In");
                
                spParam[62] = obj_db.dbParameter("@ENABLE_SECONDARY_TRACK_FLAG", "", "String", "In");
                spParam[63] = obj_db.dbParameter("@ENABLE_REVAL_SS_TRACK_FLAG", "", "String", "In");
                spParam[64] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
                // ATTRIBUTE1 to ATTRIBUTE15 come from the repeater by field name. A name with no
                // row in the repeater is sent as "", and a lookup failure sends null.
                spParam[65] = obj_db.dbParameter("@ATTRIBUTE1", get_repeater_field_value("ATTRIBUTE1"), "String", "In");
                spParam[66] = obj_db.dbParameter("@ATTRIBUTE2", get_repeater_field_value("ATTRIBUTE2"), "String", "In");
                spParam[67] = obj_db.dbParameter("@ATTRIBUTE3", get_repeater_field_value("ATTRIBUTE3"), "String", "In");
                spParam[68] = obj_db.dbParameter("@ATTRIBUTE4", get_repeater_field_value("ATTRIBUTE4"), "String", "In");
                spParam[69] = obj_db.dbParameter("@ATTRIBUTE5", get_repeater_field_value("ATTRIBUTE5"), "String", "In");
                spParam[70] = obj_db.dbParameter("@ATTRIBUTE6", get_repeater_field_value("ATTRIBUTE6"), "String", "In");
                spParam[71] = obj_db.dbParameter("@ATTRIBUTE7", get_repeater_field_value("ATTRIBUTE7"), "String", "In");
                spParam[72] = obj_db.dbParameter("@ATTRIBUTE8", get_repeater_field_value("ATTRIBUTE8"), "String", "In");
                spParam[73] = obj_db.dbParameter("@ATTRIBUTE9", get_repeater_field_value("ATTRIBUTE9"), "String", "In");
                spParam[74] = obj_db.dbParameter("@ATTRIBUTE10", get_repeater_field_value("ATTRIBUTE10"), "String", "In");
                spParam[75] = obj_db.dbParameter("@ATTRIBUTE11", get_repeater_field_value("ATTRIBUTE11"), "String", "In");
                spParam[76] = obj_db.dbParameter("@ATTRIBUTE12", get_repeater_field_value("ATTRIBUTE12"), "String", "In");
                spParam[77] = obj_db.dbParameter("@ATTRIBUTE13", get_repeater_field_value("ATTRIBUTE13"), "String", "In");
                spParam[78] = obj_db.dbParameter("@ATTRIBUTE14", get_repeater_field_value("ATTRIBUTE14"), "String", "In");
                spParam[79] = obj_db.dbParameter("@ATTRIBUTE15", get_repeater_field_value("ATTRIBUTE15"), "String", "In");
                spParam[80] = obj_db.dbParameter("@ENABLE_RECONCILIATION_FLAG", chk_enb_recn.Checked ? "Y" : "N", "String", "In");
                spParam[81] = obj_db.dbParameter("@CREATE_JE_FLAG", "", "String", "In");
                spParam[82] = obj_db.dbParameter("@SLA_LEDGER_CASH_BASIS_FLAG", chk_use_csh.Checked ? "Y" : "N", "String", "In");
                spParam[83] = obj_db.dbParameter("@COMPLETE_FLAG", "", "String", "In");
                spParam[84] = obj_db.dbParameter("@COMMITMENT_BUDGET_FLAG", "", "String", "In");
                spParam[85] = obj_db.dbParameter("@NET_CLOSING_BAL_FLAG", chk_nt_cl_bal.Checked? "Y":"N", "String", "In");
                spParam[86] = obj_db.dbParameter("@AUTOMATE_SEC_JRNL_REV_FLAG","", "String", "In");
                // "I" for insert or "U" for update, as chosen by btn_save_Click.
                spParam[87] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // Output argument at index 88, the same index passed to
                // ExecuteSP_GetReturnStringVal below.
                spParam[88] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[89] = obj_db.dbParameter("@LEGAL_ENTITY_ID", ddl_lgl_entity.SelectedValue, "Int32", "In");
                // By now these boxes hold year-first text from the conversion at the top of the
                // method.
                spParam[90] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_strt_date.Text, "DateTime", "In");
                spParam[91] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_end_date.Text, "DateTime", "In");


                // The returned id goes into hid_led_id, so a second save on the same page is an update.
                hid_led_id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_ACCOUNTING_SETUP", spParam, 88);

            }
            catch (Exception ex)
            {
                // Rethrows to btn_save_Click, which also rethrows. The save message is therefore
                // never shown for a failed call.
                throw;
            }

        }

        /// <summary>
        /// Code bewlo gets the additonal fields 
        /// </summary>
        private void get_add_fields()
        {
            // Loads the list of extra columns for GL_ACCOUNTING_SETUP, looks up each column's
            // current value for this ledger, and binds the rows to the add_info repeater.
            try
            {
                string col_select = "";
                string table_name = "GL_ACCOUNTING_SETUP";
                // With no ledger id, the filter targets LDGER_ID '0'. A new record therefore shows
                // whatever that lookup returns instead of a real ledger's values.
                string @where = " where LDGER_ID = '0'";

                if (string.IsNullOrEmpty(hid_led_id.Value) == false)
                {
                    // Doubling single quotes keeps the id inside the quoted SQL literal.
                    @where = " where LDGER_ID = '" + hid_led_id.Value.Replace("'", "''") + "'";
                }

                obj_db = new Database();

                spParam = new SqlParameter[1];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@TABLE", table_name, "String", "In");
                // Each returned row must have a COL_NAME column and a writable value column. The
                // loop below reads the first and fills the second.
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParam);


                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    // For example, a COL_NAME of ATTRIBUTE1 with ledger id 5 builds "Select
                    // ATTRIBUTE1 as col_value FROM GL_ACCOUNTING_SETUP where LDGER_ID = '5'".
                    // COL_NAME is inserted into the SQL text unquoted.
                    col_select = "Select " + item["COL_NAME"].ToString() + " as col_value FROM " + table_name + "" + @where + "";
                    // The value is written into the DataRow before binding, so each repeater item
                    // shows the column's current value next to its name.
                    item["value"] = obj_db.ExecuteScalar(col_select);
                }

                // With no rows, the repeater is left unbound. On that request
                // get_repeater_field_value then finds no items and returns "" for every attribute.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }

                // The shared fields are cleared, and every later method creates its own before
                // use.
                obj_db = null;
                ds = null;

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Code bewlo gets the repeater information
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        private string get_repeater_field_value(string field)
        {
            // Scans the add_info items for the one whose hidden field name equals field, and
            // returns that item's text box value. The first match wins, and no match gives "".
            try
            {
                string val = "";

                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    // Each repeater item must contain a HiddenField named hid_field_name and a
                    // TextBox named txt_r_value. If either is absent, the cast yields null and the
                    // member access throws into the catch below.
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        val = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;

                        return val;
                    }
                }

                return val;

            }
            catch (Exception ex)
            {
                lbl_err_msg.Text = ex.Message;
                // null goes back to DML as that attribute's value.
                return null;
            }
        }

        /// <summary>
        /// Loads the periods of the selected set and opens the lookup popup. The popup writes the
        /// period id into hid_per_name and its name into txt_per_name.
        /// </summary>
        protected void btn_lov_per_sets_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // Filters by the selected dropdown value, which is the period set id. If the
            // placeholder is selected, that value is "".
            string select_command = "select period_id as id,PERIOD_NAME as[desc] from GL_PERIODS where PERIOD_SET_ID='" + ddl_prd_set.SelectedValue.Replace("'", "''") + "'";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(select_command);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Each key is a target control's client ID. Each value is the 1-based column
                // position in the DataSet: 1 is the id column and 2 is the desc column, in select
                // order.
                Dictionary<string, int> hs_args = new Dictionary<string, int>();

                hs_args.Add(hid_per_name.ClientID, 1);
                hs_args.Add(txt_per_name.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = hs_args;
            }
            else
            {
                // With no periods, only lov_ds is replaced. lov_rtn_info keeps whatever an earlier
                // lookup in this session stored.
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            // The query string names the two Session keys, not the data, so the popup must run in
            // the same session.
            string fullURL = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script runs in the browser when this response arrives. Every lookup handler
            // registers it against btn_lov_per_sets with the key "Print".
            ScriptManager.RegisterStartupScript(btn_lov_per_sets, this.GetType(), "Print", fullURL, true);
        }

        /// <summary>
        /// Fills the period type for the chosen set. Selecting the placeholder at index 0 clears
        /// it.
        /// </summary>
        protected void ddl_prd_set_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddl_prd_set.SelectedIndex > 0)
            {
                obj_db = new Database();
                ds = new DataSet();

                // Takes the type of whichever period row comes first. With no ORDER BY, a set
                // containing periods of different types can yield any one of them.
                ds = obj_db.Local_GetDataSet("select t.PERIOD_TYPE as type from GL_PERIODS as p inner join GL_PERIOD_TYPES as t on t.PERIOD_TYPE_ID=p.PERIOD_TYPE where p.PERIOD_SET_ID='" + ddl_prd_set.SelectedValue.Replace("'", "''") + "'");

                // When the set has no periods, the previous period type text is left unchanged.
                if (ds.Tables[0].Rows.Count>0)
                {
                    txt_per_type.Text= ds.Tables[0].Rows[0]["type"].ToString();
                }
               
            }
            else
            {
                txt_per_type.Text = "";
            }
        }

        /// <summary>
        /// Chooses insert or update from hid_led_id, shows the matching message, then converts the
        /// dates back to day-first form.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                if (hid_led_id.Value == "")
                {
                    // After this call, hid_led_id holds the id returned by the procedure.
                    DML("I");

                    divmessage.Visible = true;
                    // Reached only if DML returned normally, because DML rethrows its exceptions.
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_led_id.Value != "")
                {
                    DML("U");

                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }


                // Reverses the year-first conversion that DML applied, so the boxes show day-first
                // dates again.
                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
                txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
            }
            catch (Exception ex)
            {

                // Rethrows the exception from DML. The dates are left in year-first form and no
                // message is set.
                throw;
            }

                
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Leaves the page for the index page without saving anything.
            Response.Redirect("gl_accounting_setup_index.aspx");
        }

        protected void btn_clear_Click(object sender, EventArgs e)
        {
            // Reloads the page with no id query string. Page_Load then starts a new, empty record
            // with fresh controls.
            Response.Redirect("gl_accounting_setup.aspx");
        }

        /// <summary>
        /// The code below lists all the account codes combinations 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_ent_curr_bal_acc_ServerClick(object sender, EventArgs e)
        {
            // Offers every code combination in the popup. The chosen id goes to
            // hid_ent_curr_bal_acc, which DML sends as both suspense CCIDs, and the description
            // goes to the text box.
            obj_db = new Database();
            string select_command = "select CODE_COMBINATION_ID,DESCRIPTION from GL_CODE_COMBINATIONS";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(select_command);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> hs_args = new Dictionary<string, int>();

                hs_args.Add(hid_ent_curr_bal_acc.ClientID, 1);
                hs_args.Add(txt_ent_curr_bal_acc.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = hs_args;
            }
            else
            {
                // With no rows, only lov_ds is replaced and the previous lov_rtn_info is kept.
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string fullURL = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Same popup script and registration as the period lookup.
            ScriptManager.RegisterStartupScript(btn_lov_per_sets, this.GetType(), "Print", fullURL, true);
        }

        /// <summary>
        /// The code below gets the code combination using -lov
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_ret_earn_ServerClick(object sender, EventArgs e)
        {
            // Same code-combination lookup, filling hid_ret_earn (sent by DML at index 15) and
            // txt_ret_earn.
            obj_db = new Database();
            string select_command = "select CODE_COMBINATION_ID,DESCRIPTION from GL_CODE_COMBINATIONS";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(select_command);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> hs_args = new Dictionary<string, int>();

                hs_args.Add(hid_ret_earn.ClientID, 1);
                hs_args.Add(txt_ret_earn.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = hs_args;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string fullURL = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            ScriptManager.RegisterStartupScript(btn_lov_per_sets, this.GetType(), "Print", fullURL, true);

        }

        /// <summary>
        /// The code below lists all the account code combinations using -lov
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_round_dif_ServerClick(object sender, EventArgs e)
        {
            // Same code-combination lookup, filling hid_round_dif, which DML sends as
            // ROUNDING_CODE_COMBINATION_ID.
            obj_db = new Database();
            string select_command = "select CODE_COMBINATION_ID,DESCRIPTION from GL_CODE_COMBINATIONS";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(select_command);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> hs_args = new Dictionary<string, int>();

                hs_args.Add(hid_round_dif.ClientID, 1);
                hs_args.Add(txt_round_dif.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = hs_args;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string fullURL = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            ScriptManager.RegisterStartupScript(btn_lov_per_sets, this.GetType(), "Print", fullURL, true);
        }

        /// <summary>
        /// The code below lists all the account code combinations using -lov
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_cuml_trans_ServerClick(object sender, EventArgs e)
        {
            // Same code-combination lookup, filling hid_cuml_trans, which DML sends as
            // CUM_TRANS_CODE_COMBINATION_ID.
            obj_db = new Database();
            string select_command = "select CODE_COMBINATION_ID,DESCRIPTION from GL_CODE_COMBINATIONS";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(select_command);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> hs_args = new Dictionary<string, int>();

                hs_args.Add(hid_cuml_trans.ClientID, 1);
                hs_args.Add(txt_cuml_trans.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = hs_args;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string fullURL = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            ScriptManager.RegisterStartupScript(btn_lov_per_sets, this.GetType(), "Print", fullURL, true);
        }

        /// <summary>
        /// The code below gets the details for data conversionsings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_def_pr_endrr_typ_ServerClick(object sender, EventArgs e)
        {
            // Lists conversion types. Column 1, CONVERSION_TYPE, goes to hid_def_pr_endrr_typ,
            // which DML sends as PERIOD_END_RATE_TYPE, and the description is only displayed.
            obj_db = new Database();
            string select_command = "select CONVERSION_TYPE,DESCRIPTION from GL_DAILY_CONVERSION_TYPES";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(select_command);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> hs_args = new Dictionary<string, int>();

                hs_args.Add(hid_def_pr_endrr_typ.ClientID, 1);
                hs_args.Add(txt_def_pr_endrr_typ.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = hs_args;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string fullURL = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            ScriptManager.RegisterStartupScript(btn_lov_per_sets, this.GetType(), "Print", fullURL, true);
        }

        /// <summary>
        /// Same conversion-type lookup, filling hid_def_avg_rt_typ, which DML sends as
        /// PERIOD_AVERAGE_RATE_TYPE.
        /// </summary>
        protected void btn_def_avg_rt_typ_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();
            string select_command = "select CONVERSION_TYPE,DESCRIPTION from GL_DAILY_CONVERSION_TYPES";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(select_command);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> hs_args = new Dictionary<string, int>();

                hs_args.Add(hid_def_avg_rt_typ.ClientID, 1);
                hs_args.Add(txt_def_avg_rt_typ.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = hs_args;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string fullURL = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Registered against btn_lov_per_sets with the same "Print" key as the other lookups.
            ScriptManager.RegisterStartupScript(btn_lov_per_sets, this.GetType(), "Print", fullURL, true);
        }
    }
}
