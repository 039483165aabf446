/*
 * Edits one payroll time period for a payroll whose id arrives encrypted in the query string. On
 * first load, Page_Load decrypts the payroll id into a hidden field, and the period id too when
 * one is given, fills the form through get_all, then builds the repeater of extra attribute fields
 * through get_add_fields. On save, btnSave_Click picks insert or update from the period id and
 * calls DML. DML sends every field, including the repeater values, to one stored procedure and
 * keeps the returned id in the hidden field and in view state. The date boxes are switched between
 * display and stored forms around that call.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace HRMS
{
    public class PER_TIME_PERIODS : System.Web.UI.Page
    {
        /// <summary>
        /// obj_db, spParams and ds are scratch state shared by the data methods. DML,
        /// get_add_fields and get_all each assign fresh instances before use, so nothing passes
        /// between calls through these fields.
        /// </summary>
        Database obj_db = new Database();
        string PageName = "PER_TIME_PERIODS.aspx";
        private SqlParameter[] spParams;
        DataSet ds;

        protected Panel main_pnl;
        protected Button btnSave;
        protected HtmlAnchor aCancel;
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected HiddenField hid_TIME_PERIOD_ID;
        protected HiddenField hid_PAYROLL_ID;
        protected TextBox txt_PERIOD_NAME;
        protected RequiredFieldValidator RequiredFieldValidator_txt_PERIOD_NAME;
        protected TextBox txt_DESCRIPTION;
        protected TextBox txt_START_DATE;
        protected TextBox txt_END_DATE;
        protected DropDownList ddl_STATUS;
        protected RequiredFieldValidator RequiredFieldValidator_ddl_STATUS;
        protected TextBox txt_REGULAR_PAYMENT_DATE;
        protected TextBox txt_DEFAULT_DD_DATE;
        protected TextBox txt_CUT_OFF_DATE;
        protected TextBox txt_PAYSLIP_VIEW_DATE;
        /// <summary>
        /// Each repeater item holds a hid_field_name hidden field and a txt_r_value text box, and
        /// get_rptr_field_value reads them by those ids to fill the ATTRIBUTE parameters.
        /// </summary>
        protected Repeater add_info;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both session keys are needed later: DML sends u_id as the creating and updating
                // user and s_id as the update login.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }

                if (!IsPostBack)
                {
                    // The cancel link reuses the p_id value exactly as received, still encrypted,
                    // so the payroll page gets back the same token it handed out.
                    string pageUrl = "PAY_PAYROLLS.aspx?id=" + Request.QueryString["p_id"];
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(pageUrl) + "'");

                    // A period cannot be loaded or saved without a payroll id, so the user is sent
                    // back to the payroll page.
                    if (Request.QueryString["p_id"] != null) { hid_PAYROLL_ID.Value = Global.Decrypt(Request.QueryString["p_id"].ToString()); }
                    else { Response.Redirect("~/PAYROLL/Payroll/PAY_PAYROLLS.aspx"); }

                    // With no id the form stays empty, and a later save inserts a new period.
                    if (Request.QueryString["id"] != null)
                    {
                        hid_TIME_PERIOD_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }

                    // This runs after the period id is set so that the extra fields show that
                    // record's values. For a new period it queries id 0 instead.
                    get_add_fields();
                }
            }
            catch (Exception ex)
            {
                // Any exception during load is shown in the error panel rather than ending the
                // request.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The ids are taken again from the encrypted query string, or from view state
                // after an insert, rather than from the posted hidden fields.
                hid_PAYROLL_ID.Value = Global.Decrypt(Request.QueryString["p_id"].ToString());
                // After a first insert the query string still has no id, but DML stored the new id
                // in view state. If the procedure returned 57, the next click finds 57 here and
                // runs "U" rather than inserting a second row.
                hid_TIME_PERIOD_ID.Value = Request.QueryString["id"] != null ? Global.Decrypt(Request.QueryString["id"].ToString()) : Convert.ToString(ViewState["TIME_PERIOD_ID"]);
                if (string.IsNullOrEmpty(hid_TIME_PERIOD_ID.Value))
                {
                    DML("I"); divMessage.Visible = true; lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_TIME_PERIOD_ID.Value))
                {
                    DML("U"); divMessage.Visible = true; lblMessage.Text = Global.update_msg;
                }

                // DML rewrote the six date boxes in place with Global.DMYtoYMD for the database,
                // so they are passed back through Global.YMDtoDMY to show them in the form the
                // user typed.
                txt_START_DATE.Text = Global.YMDtoDMY(txt_START_DATE.Text); txt_END_DATE.Text = Global.YMDtoDMY(txt_END_DATE.Text);
                txt_CUT_OFF_DATE.Text = Global.YMDtoDMY(txt_CUT_OFF_DATE.Text); txt_DEFAULT_DD_DATE.Text = Global.YMDtoDMY(txt_DEFAULT_DD_DATE.Text);
                txt_PAYSLIP_VIEW_DATE.Text = Global.YMDtoDMY(txt_PAYSLIP_VIEW_DATE.Text); txt_REGULAR_PAYMENT_DATE.Text = Global.YMDtoDMY(txt_REGULAR_PAYMENT_DATE.Text);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void DML(string DML_Type)
        {
            try
            {
                // The text boxes are converted in place rather than into locals, which is why
                // btnSave_Click must convert them back after this call.
                txt_START_DATE.Text = Global.DMYtoYMD(txt_START_DATE.Text); txt_END_DATE.Text = Global.DMYtoYMD(txt_END_DATE.Text);
                txt_CUT_OFF_DATE.Text = Global.DMYtoYMD(txt_CUT_OFF_DATE.Text); txt_DEFAULT_DD_DATE.Text = Global.DMYtoYMD(txt_DEFAULT_DD_DATE.Text);
                txt_PAYSLIP_VIEW_DATE.Text = Global.DMYtoYMD(txt_PAYSLIP_VIEW_DATE.Text); txt_REGULAR_PAYMENT_DATE.Text = Global.DMYtoYMD(txt_REGULAR_PAYMENT_DATE.Text);

                obj_db = new Database();
                // The array holds 31 inputs plus the output @POUT at index 31. Adding or removing
                // a parameter means changing both the size and the index passed to
                // ExecuteSP_GetReturnStringVal.
                spParams = new SqlParameter[32];
                ds = new DataSet();

                // On insert this value is an empty string, since the id only exists once the
                // procedure returns it.
                spParams[0] = obj_db.dbParameter("@TIME_PERIOD_ID", hid_TIME_PERIOD_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@PAYROLL_ID", hid_PAYROLL_ID.Value, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@END_DATE", txt_END_DATE.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@PERIOD_NAME", txt_PERIOD_NAME.Text, "String", "In");
                // DBNull.Value.ToString() yields an empty string, so the columns this form does
                // not edit are sent as empty text, and their handling is left to dbParameter and
                // the procedure.
                spParams[4] = obj_db.dbParameter("@PERIOD_NUM", DBNull.Value.ToString(), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@PERIOD_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[6] = obj_db.dbParameter("@START_DATE", txt_START_DATE.Text, "DateTime", "In");
                spParams[7] = obj_db.dbParameter("@CUT_OFF_DATE", txt_CUT_OFF_DATE.Text, "DateTime", "In");
                spParams[8] = obj_db.dbParameter("@DEFAULT_DD_DATE", txt_DEFAULT_DD_DATE.Text, "DateTime", "In");
                spParams[9] = obj_db.dbParameter("@DESCRIPTION", txt_DESCRIPTION.Text, "String", "In");
                spParams[10] = obj_db.dbParameter("@PAY_ADVICE_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParams[11] = obj_db.dbParameter("@PERIOD_SET_NAME", DBNull.Value.ToString(), "String", "In");
                spParams[12] = obj_db.dbParameter("@PERIOD_YEAR", DBNull.Value.ToString(), "Int32", "In");
                spParams[13] = obj_db.dbParameter("@PROC_PERIOD_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[14] = obj_db.dbParameter("@QUARTER_NUM", DBNull.Value.ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@QUICKPAY_DISPLAY_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParams[16] = obj_db.dbParameter("@REGULAR_PAYMENT_DATE", txt_REGULAR_PAYMENT_DATE.Text, "DateTime", "In");
                spParams[17] = obj_db.dbParameter("@RUN_DISPLAY_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParams[18] = obj_db.dbParameter("@STATUS", ddl_STATUS.SelectedValue.ToString(), "String", "In");
                spParams[19] = obj_db.dbParameter("@YEAR_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParams[20] = obj_db.dbParameter("@REGULAR_DATE_EARNED", DBNull.Value.ToString(), "DateTime", "In");
                spParams[21] = obj_db.dbParameter("@PAYSLIP_VIEW_DATE", txt_PAYSLIP_VIEW_DATE.Text, "DateTime", "In");
                // Each ATTRIBUTE value comes from the repeater row whose hidden field name
                // matches. A name with no row gives an empty string.
                spParams[22] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[23] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[24] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[25] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[26] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                // The same session user id fills both LAST_UPDATED_BY and CREATED_BY, on insert
                // and on update alike.
                spParams[27] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[28] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[29] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[30] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[31] = obj_db.dbParameter("@POUT", "", "Int32", "Out");
                // The output at index 31 becomes the period id, replacing the empty value after an
                // insert, and view state keeps it for the next postback.
                hid_TIME_PERIOD_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_TIME_PERIODS", spParams, 31);
                ViewState["TIME_PERIOD_ID"] = hid_TIME_PERIOD_ID.Value;
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        #region методы работы с доп полями из таблицы приложения

        /// <summary>
        /// Scans the repeater items in order and returns the text of the first item whose hidden
        /// field equals field_name. It returns an empty string when none matches. It returns null
        /// and shows the message if a lookup throws, for example when an item lacks one of the two
        /// controls.
        /// </summary>
        string get_rptr_field_value(string field_name)
        {
            try
            {
                string r_value = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field_name)
                    {
                        r_value = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return r_value;
                    }
                }
                return r_value;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Asks SP_BIND_ADD_FIELD for the extra columns set up for PER_TIME_PERIODS, reads each
        /// column's current value for this period with one query per column, and binds the
        /// resulting rows to add_info.
        /// </summary>
        void get_add_fields() //заполнение полей
        {
            try
            {
                string v_query = "";
                string TABLE_NAME = "PER_TIME_PERIODS";
                string w_part = " WHERE TIME_PERIOD_ID = '0'";

                int period_id;
                // Only an id that parses as an integer goes into the WHERE clause. An empty or
                // non-numeric id keeps the id 0 filter, so both a new period and "abc" query
                // TIME_PERIOD_ID = '0'.
                if (!string.IsNullOrEmpty(hid_TIME_PERIOD_ID.Value) && int.TryParse(hid_TIME_PERIOD_ID.Value, out period_id))
                {
                    w_part = " WHERE TIME_PERIOD_ID = '" + period_id + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", TABLE_NAME, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                foreach (System.Data.DataRow row in ds.Tables[0].Rows)
                {
                    // Each returned row names one column in COL_NAME, and the scalar result is
                    // written into that same row's value column, which the repeater then displays.
                    v_query = "SELECT " + row["COL_NAME"].ToString() + " as col_value FROM " + TABLE_NAME + w_part + "";
                    row["value"] = obj_db.ExecuteScalar(v_query);
                }

                // With no configured columns the repeater is not bound, so on save
                // get_rptr_field_value finds no items and each ATTRIBUTE parameter is sent as an
                // empty string.
                if (ds.Tables[0].Rows.Count > 0) { add_info.DataSource = ds.Tables[0]; add_info.DataBind(); }
                obj_db = null;
                ds = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        #endregion

        /// <summary>
        /// Loads one period by TIME_PERIOD_ID and PAYROLL_ID through SP_GETALL_PER_TIME_PERIODS and
        /// copies its columns into the form. It runs only on first load, when an id was given.
        /// </summary>
        void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                spParams = new SqlParameter[2];
                // Both ids are sent as strings here, while DML sends them as Int32.
                spParams[0] = obj_db.dbParameter("@TIME_PERIOD_ID", hid_TIME_PERIOD_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@PAYROLL_ID", hid_PAYROLL_ID.Value, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PER_TIME_PERIODS", spParams);

                // If no row comes back the form stays empty, yet the id is still in the query
                // string, so a save runs as an update.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_END_DATE.Text = ds.Tables[0].Rows[0]["END_DATE"].ToString(); txt_PERIOD_NAME.Text = ds.Tables[0].Rows[0]["PERIOD_NAME"].ToString(); txt_START_DATE.Text = ds.Tables[0].Rows[0]["START_DATE"].ToString();

                    txt_CUT_OFF_DATE.Text = ds.Tables[0].Rows[0]["CUT_OFF_DATE"].ToString(); txt_DEFAULT_DD_DATE.Text = ds.Tables[0].Rows[0]["DEFAULT_DD_DATE"].ToString(); txt_REGULAR_PAYMENT_DATE.Text = ds.Tables[0].Rows[0]["REGULAR_PAYMENT_DATE"].ToString();
                    // Setting SelectedValue to a status that is not in ddl_STATUS throws
                    // ArgumentOutOfRangeException. The catch then shows it as an application
                    // error, after the earlier boxes have already been filled.
                    txt_PAYSLIP_VIEW_DATE.Text = ds.Tables[0].Rows[0]["PAYSLIP_VIEW_DATE"].ToString(); txt_DESCRIPTION.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString(); ddl_STATUS.SelectedValue = ds.Tables[0].Rows[0]["STATUS"].ToString();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
    }
}
