/*
 * Maintains one currency record through a form that works in two modes chosen by the "action"
 * query value: "insert" for a new code, and "edit" for an existing code passed as "id". On the
 * first load, Page_Load fills the territory list, loads the stored record in edit mode, and then
 * builds the extra attribute rows from the database into the add_info repeater. On save,
 * btn_save_Click checks for a duplicate code (insert only) and calls DML, which sends every form
 * field and the repeater's ATTRIBUTE1–5 values to one stored procedure with an I/U type flag. The
 * date boxes are switched to year-month-day text for the database call and back to day-month-year
 * for display afterwards.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Globalization;

namespace HRMS.GL.Accounting_Calender
{
    public partial class Fnd_Curruncies : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by every helper; each one replaces it with a new Database before use, so no
        /// connection state carries between calls.
        /// </summary>
        Database db_obj;
        System.Data.SqlClient.SqlParameter[] spParam;
        DataSet ds;
        DateTime dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                // The system date must come back as year-month-day, or ParseExact throws and the
                // catch shows the message; it is only used to prefill the start date.
                dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", CultureInfo.InvariantCulture);

                if (!(IsPostBack))
                {
                    txt_from.Text = dt.ToString("dd-MM-yyyy");
                    // Runs before the edit block so the territory list already holds the stored
                    // code when SelectedValue is set; a value missing from a bound list makes the
                    // assignment throw.
                    bind_country();
                    if (Request.QueryString["action"] == "edit")
                    {
                        // In edit mode the code and name are locked, because the code is the key
                        // sent to the update and the add-field lookup.
                        txt_currency_code.Enabled = false;
                        txt_name.Enabled = false;
                        txt_currency_code.Text = Request.QueryString["id"] as string;

                        db_obj = new Database();
                        ds = new DataSet();

                        spParam = new System.Data.SqlClient.SqlParameter[1];
                        spParam[0] = db_obj.dbParameter("@CURRENCY_CODE", txt_currency_code.Text, "String", "In");
                        ds = db_obj.Local_GetDataSetSP("SP_GET_FND_CURRENCIES", spParam);

                        // With no matching row the form keeps its defaults (code from the query
                        // string, start date of today) and a later save still goes down the update
                        // path.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            txt_currency_code.Text = ds.Tables[0].Rows[0]["CURRENCY_CODE"].ToString();
                            txt_name.Text = ds.Tables[0].Rows[0]["Name"].ToString();
                            txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                            ddl_issuing_territory.SelectedValue = ds.Tables[0].Rows[0]["ISSUING_TERRITORY_CODE"].ToString();
                            txt_symbol.Text = ds.Tables[0].Rows[0]["SYMBOL"].ToString();
                            txt_precision.Text = ds.Tables[0].Rows[0]["PRECISION"].ToString();
                            txt_extended_precision.Text = ds.Tables[0].Rows[0]["EXTENDED_PRECISION"].ToString();
                            txt_acountable_unit.Text = ds.Tables[0].Rows[0]["MINIMUM_ACCOUNTABLE_UNIT"].ToString();
                            ddl_type.Text = ds.Tables[0].Rows[0]["DERIVE_TYPE"].ToString();
                            txt_factor.Text = ds.Tables[0].Rows[0]["DERIVE_FACTOR"].ToString();
                            txt_from.Text = ds.Tables[0].Rows[0]["START_DATE_ACTIVE"].ToString();
                            txt_to.Text = ds.Tables[0].Rows[0]["END_DATE_ACTIVE"].ToString();
                            // The box is ticked only when the stored flag text is exactly "Yes";
                            // any other value, including empty, leaves it unticked.
                            chkbox_enable.Checked = ds.Tables[0].Rows[0]["ENABLED_FLAG"].ToString() == "Yes" ? true : false;

                        }
                    }
                }
                // Kept after the edit block on purpose: get_add_fields reads txt_currency_code,
                // which is filled only once the edit values are loaded.
                if (!(IsPostBack))
                {
                    get_add_fields();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        #region User_Defined_Functions

        /*******************************************************DML Type should be = "I"/"U"/"D" **************************************************************************/
        public void DML(String dml_type)
        {
            try
            {
                // Converts the date boxes in place, so every caller must convert them back to
                // day-month-year, on success and on failure alike.
                txt_from.Text = Global.DMYtoYMD(txt_from.Text);
                txt_to.Text = Global.DMYtoYMD(txt_to.Text); ;
                db_obj = new Database();
                // The array size and order must match the 23 parameters built below; index 22
                // carries the I/U/D flag.
                spParam = new System.Data.SqlClient.SqlParameter[23];
                spParam[0] = db_obj.dbParameter("@CURRENCY_CODE", txt_currency_code.Text, "String", "In");
                spParam[1] = db_obj.dbParameter("@NAME", txt_name.Text, "String", "In");
                spParam[2] = db_obj.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
                spParam[3] = db_obj.dbParameter("@ISSUING_TERRITORY_CODE", ddl_issuing_territory.SelectedValue, "String", "In");
                spParam[4] = db_obj.dbParameter("@SYMBOL", txt_symbol.Text, "String", "In");
                spParam[5] = db_obj.dbParameter("@PRECISION", txt_precision.Text, "Int32", "In");
                spParam[6] = db_obj.dbParameter("@EXTENDED_PRECISION", txt_extended_precision.Text, "Int32", "In");
                spParam[7] = db_obj.dbParameter("@MINIMUM_ACCOUNTABLE_UNIT", txt_acountable_unit.Text, "Int32", "In");
                spParam[8] = db_obj.dbParameter("@DERIVE_TYPE", ddl_type.SelectedValue, "String", "In");
                spParam[9] = db_obj.dbParameter("@DERIVE_FACTOR", txt_factor.Text, "Int32", "In");
                spParam[10] = db_obj.dbParameter("@START_DATE_ACTIVE", txt_from.Text, "DateTime", "In");
                spParam[11] = db_obj.dbParameter("@END_DATE_ACTIVE", txt_to.Text, "DateTime", "In");
                spParam[12] = db_obj.dbParameter("@ENABLED_FLAG", chkbox_enable.Checked ? "Y" : "N", "String", "In");
                spParam[13] = db_obj.dbParameter("@CURRENCY_FLAG", "", "String", "In");            
                // Each attribute is taken from the repeater row whose hidden field name matches; a
                // field with no row is sent as an empty string.
                spParam[14] = db_obj.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParam[15] = db_obj.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParam[16] = db_obj.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParam[17] = db_obj.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParam[18] = db_obj.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                // Audit values come from the session, which Page_Load already required to be set.
                spParam[19] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[20] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[21] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[22] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");

                db_obj.ExecuteSP_NoReturnVal("SP_DML_FND_CURRENCIES", spParam);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                // Rethrown after showing the message so the caller's catch also runs and restores
                // the date boxes instead of reporting success.
                throw;
            }
        }

        private void bind_country()
        {
            try
            {
                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[1];
                ds = new DataSet();

                spParam[0] = db_obj.dbParameter("@LOOKUP_TYPE", "COUNTRY_LIST", "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);

                // On rows, the list binds "id" as the value and "desc" as the text, then gets an
                // empty-valued "---- Select ----" entry at the top; on no rows, "No Data Found."
                // is the only entry, also with an empty value.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_issuing_territory.DataValueField = "id";
                    ddl_issuing_territory.DataTextField = "desc";
                    ddl_issuing_territory.DataSource = ds.Tables[0];
                    ddl_issuing_territory.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_issuing_territory.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_issuing_territory.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;

            }
        }

        private void get_add_fields()
        {
            try
            {
                String query = "";
                String table = "FND_CURRENCIES";
                // Without a currency code (insert mode) the lookup is filtered on the code '0';
                // otherwise it uses the entered code with single quotes doubled.
                String where = " WHERE CURRENCY_CODE = '0'";

                if (!string.IsNullOrEmpty(txt_currency_code.Text))
                {
                    where = " WHERE CURRENCY_CODE = '" + txt_currency_code.Text.Replace("'", "''") + "'";
                }

                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[1];
                ds = new DataSet();

                spParam[0] = db_obj.dbParameter("@TABLE", table, "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParam);

                // Each row returned names one column of FND_CURRENCIES in COL_NAME; a scalar query
                // reads that column for this currency and stores it in the row's "value" column
                // before the rows are bound.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    query = "SELECT " + dr["COL_NAME"].ToString() + " as col_value" + " FROM " + table + where;                   
                    
                    dr["value"] = db_obj.ExecuteScalar(query);
                }
                // The repeater is bound only when there are rows, so with none it keeps whatever
                // it held before.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }

                db_obj = null;
                ds = null;
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        private String get_rptr_field_value(String field)
        {
            try
            {
                String value = "";

                // Scans the repeater rows in order and returns the text box of the first row whose
                // hidden field matches; with no match the result is an empty string.
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        value = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return value;
                    }
                }
                
                return value;
            }
            catch (Exception ex)
            {
                lbl_err_msg.Text = ex.Message;
                // Any failure while reading the rows (such as a row missing either control)
                // returns null and sets the error text without making it visible.
                return null;
            }
        }
        #endregion

        #region Control_Events

        /*********************************************************CONTROl EVENTS******************************************************/

        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // A code already present in FND_CURRENCIES stops the insert with an error and no
                // call to DML.
                if (Request.QueryString["action"] == "insert")
                {
                    String search;
                    search = "select currency_code from FND_CURRENCIES where currency_code='" + txt_currency_code.Text.Replace("'", "''") + "'";
                    db_obj = new Database();
                    ds = new DataSet();
                    ds = db_obj.Local_GetDataSet(search);

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = "Duplicate not Allowed!";
                    }
                    else
                    {       
                        DML("I");
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                        diverrmessage.Visible = false;
                        lbl_err_msg.Visible = false;
                        // DML left the dates in year-month-day form; they are turned back for
                        // display.
                        txt_from.Text = Global.YMDtoDMY(txt_from.Text);
                        txt_to.Text = Global.YMDtoDMY(txt_to.Text);
                    }
                }
                // Checked separately from insert; when "action" is neither value, the click does
                // nothing.
                if (Request.QueryString["action"] == "edit")
                {             
                    DML("U");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                    txt_from.Text = Global.YMDtoDMY(txt_from.Text);
                    txt_to.Text = Global.YMDtoDMY(txt_to.Text);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                // Reached after DML rethrows, so the date boxes it converted are restored to
                // day-month-year.
                txt_from.Text = Global.YMDtoDMY(txt_from.Text);
                txt_to.Text = Global.YMDtoDMY(txt_to.Text);
            }
        }
       

        protected void btn_cncl_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns to the currency list page.
                Response.Redirect("Fnd_Index.aspx");
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        #endregion

    }
}
