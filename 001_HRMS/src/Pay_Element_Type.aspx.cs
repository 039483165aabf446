/*
 * Edits one pay element type record on an ASP.NET Web Forms page. On first load it fills the
 * business group, classification, currency and radio lists; if the query string carries an
 * encrypted id, it decrypts it into hid_ELEMENT_TYPE_ID and loads that record into the controls.
 * Save calls DML with "I" when the hidden id is empty and "U" otherwise, and DML sends all 65
 * parameters to one stored procedure, writing the returned id back into the hidden field. Extra
 * attribute columns come from SP_BIND_ADD_FIELD, are shown in the add_info repeater, and are read
 * back by field name when saving. All methods share obj_db, spParams and ds, and each method
 * replaces them before use.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class PAY_ELEMENT_TYPES : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by all methods; each data method assigns a fresh Database before calling it, so
        /// nothing is carried over from an earlier call.
        /// </summary>
        Database obj_db = new Database();
        string PageName = "PAY_ELEMENT_TYPES.aspx";
        /// <summary>
        /// Reassigned in each method and sized to the exact parameter count of the procedure being
        /// called: 1, 2 or 65.
        /// </summary>
        SqlParameter[] spParams ;
        DataSet ds ;
      
        protected void Page_Load(object sender, EventArgs e)
        {
          

            try
            {
                // Both session keys are required, because DML and get_all call ToString on them.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                // Lists and record values are loaded only on the first request; on postbacks the
                // controls keep their posted state, and rebinding here would overwrite what the
                // user entered.
                if (!IsPostBack)
                {
                    // The lists must be bound before get_all, because setting SelectedValue needs
                    // the matching item to exist already.
                    bind_businessGroup();
                    bind_element_class();
                    bind_currency();
                    bind_radio_buttons();
                    string url = "Index.aspx";
                    // The Cancel anchor sends the browser to Index.aspx without posting back.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + url + "'");
                    // Without an id the form starts empty and hid_ELEMENT_TYPE_ID stays empty,
                    // which makes Save insert.
                    if (Request.QueryString["id"] != null)
                    {
                        // Only the decrypted value is kept, and both get_all and get_add_fields
                        // read it from this hidden field.
                        hid_ELEMENT_TYPE_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }
                    // Runs for both new and existing records; for a new record the hidden id is
                    // empty, so the repeater queries use the '0' filter.
                    get_add_fields();
                }
            }
            catch (Exception ex)
            {
                // Any exception not handled inside the called methods ends up here and is shown in
                // diverrorMessage.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The hidden id decides the mode: empty means no record yet, so insert. After a
                // successful insert, DML stores the returned id there, so a second click on the
                // same page updates instead.
                if (string.IsNullOrEmpty(hid_ELEMENT_TYPE_ID.Value))
                {
                    DML("I");
                    // Reached only if DML did not throw, since DML rethrows after setting its own
                    // error text.
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_ELEMENT_TYPE_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;                    
                }

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
            finally
            {
                // DML rewrote the date boxes into year-month-day text for the database; this turns
                // them back to day-month-year whether or not the save succeeded.
                txt_EFFECTIVE_START_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_END_DATE.Text);
            }

        }

        private void DML(string DML_Type)
        {


            try
            {
                // The conversion happens in place on the text boxes, which is why the finally
                // block in btnSave_Click reverses it.
                txt_EFFECTIVE_START_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_END_DATE.Text);
                obj_db = new Database();

                // The array length must match the 65 slots filled below, indexes 0 to 64.
                spParams = new SqlParameter[65];
                ds = new DataSet();

                // On insert this is the empty hidden id; the procedure learns the mode from
                // @DML_TYPE at index 63.
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_ELEMENT_TYPE_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                // Columns not edited on this page get DBNull.Value.ToString() instead of a control
                // value; the same pattern repeats below.
                spParams[2] = obj_db.dbParameter("@LEGISLATION_CODE", System.DBNull.Value.ToString(), "String", "In");
                spParams[3] = obj_db.dbParameter("@INPUT_CURRENCY_CODE", ddl_INPUT_CURRENCY_CODE.SelectedValue.ToString(), "String", "In");
                spParams[4] = obj_db.dbParameter("@OUTPUT_CURRENCY_CODE", ddl_OUTPUT_CURRENCY_CODE.SelectedValue.ToString(), "String", "In");
                // Each check box maps to a one-character flag: checked sends "Y", unchecked sends
                // "N".
                spParams[5] = obj_db.dbParameter("@CLOSED_FOR_ENTRY_FLAG", chk_CLOSED_FOR_ENTRY_FLAG.Checked == true ? "Y" : "N", "String", "In");
                spParams[6] = obj_db.dbParameter("@ADDITIONAL_ENTRY_ALLOWED_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[7] = obj_db.dbParameter("@INDIRECT_ONLY_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[8] = obj_db.dbParameter("@ADJUSTMENT_ONLY_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@MULTIPLE_ENTRIES_ALLOWED_FLAG", chk_MULTIPLE_ENTRIES_ALLOWED_FLAG.Checked == true ? "Y" : "N", "String", "In");
                spParams[10] = obj_db.dbParameter("@MULTIPLY_VALUE_FLAG", System.DBNull.Value.ToString(), "String", "In");

                spParams[11] = obj_db.dbParameter("@PROCESS_IN_RUN_FLAG", chk_PROCESS_IN_RUN_FLAG.Checked == true ? "Y" : "N", "String", "In");
                spParams[12] = obj_db.dbParameter("@STANDARD_LINK_FLAG", chk_standard_link.Checked == true ? "Y" : "N", "String", "In");
                // Sends the radio value, not its label: Recurring sends "R" and Nonrecurring sends
                // "N".
                spParams[13] = obj_db.dbParameter("@PROCESSING_TYPE", rdo_Type.SelectedValue.ToString(), "String", "In");
                spParams[14] = obj_db.dbParameter("@QUALIFYING_UNITS", System.DBNull.Value.ToString(), "String", "In");
                spParams[15] = obj_db.dbParameter("@QUALIFYING_UNIT_NAME", System.DBNull.Value.ToString(), "String", "In");
                // Sends "A", "F" or "L", as bound in bind_radio_buttons.
                spParams[16] = obj_db.dbParameter("@POST_TERMINATION_RULE", rdo_termination.SelectedValue.ToString(), "String", "In");
                spParams[17] = obj_db.dbParameter("@ELEMENT_NAME", this.txt_ELEMENT_NAME.Text, "String", "In");
                spParams[18] = obj_db.dbParameter("@BASE_ELEMENT_NAME", "", "String", "In");
                spParams[19] = obj_db.dbParameter("@PROCESSING_PRIORITY", this.txt_PROCESSING_PRIORITY.Text, "Int32", "In");

                spParams[20] = obj_db.dbParameter("@DESCRIPTION", this.txt_DESCRIPTION.Text, "String", "In");
                // At this point the text box holds the year-month-day text produced at the start
                // of DML.
                spParams[21] = obj_db.dbParameter("@EFFECTIVE_START_DATE", this.txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[22] = obj_db.dbParameter("@EFFECTIVE_END_DATE", this.txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");
                spParams[23] = obj_db.dbParameter("@LEGISLATION_SUBGROUP", "", "String", "In");
                spParams[24] = obj_db.dbParameter("@QUALIFYING_AGE", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[25] = obj_db.dbParameter("@QUALIFYING_LENGTH_OF_SERVICE", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[26] = obj_db.dbParameter("@REPORTING_NAME", this.txt_REPORTING_NAME.Text, "String", "In");

                // ATTRIBUTE1 to ATTRIBUTE5 are read from the add_info repeater by field name; an
                // attribute with no matching repeater item sends the "" that get_rptr_field_value
                // starts with.
                spParams[27] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[28] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[29] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[30] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[31] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");

                spParams[32] = obj_db.dbParameter("@FORMULA_NAME", System.DBNull.Value.ToString(), "String", "In");
                spParams[33] = obj_db.dbParameter("@FORMULA_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[34] = obj_db.dbParameter("@CLASSIFICATION_NAME", System.DBNull.Value.ToString(), "String", "In");
                spParams[35] = obj_db.dbParameter("@DEFAULT_LOW_PRIORITY", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[36] = obj_db.dbParameter("@DEFAULT_HIGH_PRIORITY", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[37] = obj_db.dbParameter("@CLASSIFICATION_ID", ddl_CLASSIFICATION_ID.SelectedValue.ToString(), "Int32", "In");
                // The control-to-column pairing is not by name: chk_othr_pros feeds
                // NON_PAYMENTS_FLAG, and get_all reads that column back into the same box, so any
                // change must be made in both places.
                spParams[38] = obj_db.dbParameter("@NON_PAYMENTS_FLAG", chk_othr_pros.Checked == true ? "Y" : "N", "String", "In");
                spParams[39] = obj_db.dbParameter("@BALANCE_INITIALIZATION_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[40] = obj_db.dbParameter("@COMMENT_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[41] = obj_db.dbParameter("@BENEFIT_CLASSIFICATION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[42] = obj_db.dbParameter("@THIRD_PARTY_PAY_ONLY_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[43] = obj_db.dbParameter("@RETRO_SUMM_ELE_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[44] = obj_db.dbParameter("@D_RETRO_SUMM_ELE_NAME", System.DBNull.Value.ToString(), "String", "In");
                spParams[45] = obj_db.dbParameter("@PROCESS_MODE", System.DBNull.Value.ToString(), "String", "In");
                // chk_shw_rpt feeds GROSSUP_FLAG, and get_all loads GROSSUP_FLAG back into
                // chk_shw_rpt.
                spParams[46] = obj_db.dbParameter("@GROSSUP_FLAG", chk_shw_rpt.Checked == true ? "Y" : "N", "String", "In");
                spParams[47] = obj_db.dbParameter("@SEPARATE_PAYMENT", System.DBNull.Value.ToString(), "String", "In");

                // chk_gl feeds PROCESS_SEPARATE_FLAG, which get_all also loads back into chk_gl.
                spParams[48] = obj_db.dbParameter("@PROCESS_SEPARATE_FLAG", chk_gl.Checked == true ? "Y" : "N", "String", "In");
                spParams[49] = obj_db.dbParameter("@ADVANCE_INDICATOR", System.DBNull.Value.ToString(), "String", "In");
                spParams[50] = obj_db.dbParameter("@ADVANCE_PAYABLE", System.DBNull.Value.ToString(), "String", "In");
                spParams[51] = obj_db.dbParameter("@ADVANCE_DEDUCTION", System.DBNull.Value.ToString(), "String", "In");
                spParams[52] = obj_db.dbParameter("@PROCESS_ADVANCE_ENTRY", System.DBNull.Value.ToString(), "String", "In");
                spParams[53] = obj_db.dbParameter("@CREATOR_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[54] = obj_db.dbParameter("@FREQ_RULE_ENABLED", System.DBNull.Value.ToString(), "String", "In");
                spParams[55] = obj_db.dbParameter("@ONCE_EACH_PERIOD_FLAG", chk_ONCE_EACH_PERIOD_FLAG.Checked == true ? "Y" : "N", "String", "In");
                spParams[56] = obj_db.dbParameter("@TIME_DEFINITION_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[57] = obj_db.dbParameter("@TIME_DEFINITION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[58] = obj_db.dbParameter("@ADVANCE_ELEMENT_TYPE_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[59] = obj_db.dbParameter("@DEDUCTION_ELEMENT_TYPE_ID", System.DBNull.Value.ToString(), "Int32", "In");
                // Audit columns come from the session: u_id is used as both updater and creator,
                // and s_id as the login.
                spParams[60] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[61] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[62] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // Receives "I" or "U" from btnSave_Click, declared with type "char".
                spParams[63] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                // This is the only output parameter; "0" is just the value sent in.
                spParams[64] = obj_db.dbParameter("@POUT","0", "Int32", "Out");
                
                // 64 is the index of @POUT in spParams. The returned string becomes the hidden id,
                // so after an insert the page refers to the new record.
                hid_ELEMENT_TYPE_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_TYPES", spParams, 64);
                // The Input Values link is wired only once an id exists; it carries the encrypted
                // element id and business group id in the query string.
                btn_input_value.Attributes.Add("onclick", "return document.location.href='Index_InputValues.aspx?el_id=" + Global.Encrypt(hid_ELEMENT_TYPE_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");
                

            }

            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text  = "Application Error :" + ex.Message;
                // Rethrows so that btnSave_Click skips its success message and its own catch runs
                // as well.
                throw;
            }

        }

        /// <summary>
        /// Scans the add_info items in order and returns the txt_r_value text of the first item
        /// whose hid_field_name equals field. For example, if field is "ATTRIBUTE3" and item 2
        /// matches, it returns item 2's text box value. If no item matches it returns the initial
        /// "", and on any exception it records the message and returns null.
        /// </summary>
        private string get_rptr_field_value(string field)
        {

            try
            {
                string v_column_value = "";

                for (int i = 0; i < add_info.Items.Count; i++)
                {

                    // Every repeater item must contain controls with IDs hid_field_name and
                    // txt_r_value; if one is missing, FindControl gives null and reading Value
                    // throws into the catch.
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        v_column_value = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;

                        return v_column_value;
                    }
                }
                return v_column_value;



            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }

        }

        
        /// <summary>
        /// Builds the additional-fields repeater. SP_BIND_ADD_FIELD lists column names for the
        /// table, and for each row a scalar SELECT of that column from the current record fills the
        /// row's value column before binding. The returned table must therefore contain COL_NAME
        /// and value columns.
        /// </summary>
        private void get_add_fields()
        {
            try
            {
                string v_query = "";
                string v_table_name = "PAY_ELEMENT_TYPES";
                // This default filter is used when no numeric id is held, as for a new record.
                string v_where_clause = " WHERE ELEMENT_TYPE_ID = '0'";
                int v_element_type_id;

                // Only a value that parses as an int replaces the default. For example, hidden id
                // "42" gives " WHERE ELEMENT_TYPE_ID = '42'", while a non-numeric value keeps '0'.
                if(!string.IsNullOrEmpty(hid_ELEMENT_TYPE_ID.Value) && int.TryParse(hid_ELEMENT_TYPE_ID.Value, out v_element_type_id)){
               v_where_clause = " WHERE ELEMENT_TYPE_ID = '" + v_element_type_id + "'";}

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", v_table_name, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
                {
                    // For a row with COL_NAME ATTRIBUTE1 and id 42 this becomes "SELECT ATTRIBUTE1
                    // as col_value FROM PAY_ELEMENT_TYPES WHERE ELEMENT_TYPE_ID = '42'"; the
                    // column name is inserted exactly as the procedure returned it.
                    v_query = "SELECT " + ds.Tables[0].Rows[n]["COL_NAME"].ToString() + " as col_value FROM " + v_table_name + v_where_clause;
                    ds.Tables[0].Rows[n]["value"] = obj_db.ExecuteScalar(v_query);
                }
                // With no rows the repeater is left unbound, so get_rptr_field_value finds no
                // items and every attribute saves as "".
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }
                // The shared fields are cleared after use; later methods create their own
                // instances before using them.
                obj_db = null;
                ds = null;


            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }

        }

        /// <summary>
        /// Loads the record for hid_ELEMENT_TYPE_ID and the session user through
        /// SP_GET_PAY_ELEMENT_TYPES and copies the first row into the controls; a flag box is
        /// checked only when its column equals "Y". With no rows the controls keep their defaults
        /// and the Input Values link is not wired. Errors are shown rather than rethrown, so
        /// Page_Load still goes on to get_add_fields.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // The id is passed as the decrypted string with type "String", whereas DML types
                // it Int32.
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_ELEMENT_TYPE_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                
                ds = obj_db.Local_GetDataSetSP("SP_GET_PAY_ELEMENT_TYPES", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Each SelectedValue must match an item bound earlier; a value missing from
                    // the list throws and stops the remaining controls from being filled.
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    txt_ELEMENT_NAME.Text = ds.Tables[0].Rows[0]["ELEMENT_NAME"].ToString();
                    txt_REPORTING_NAME.Text = ds.Tables[0].Rows[0]["REPORTING_NAME"].ToString();
                    txt_DESCRIPTION.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    ddl_CLASSIFICATION_ID.SelectedValue = ds.Tables[0].Rows[0]["CLASSIFICATION_ID"].ToString();
                    rdo_Type.SelectedValue = ds.Tables[0].Rows[0]["PROCESSING_TYPE"].ToString();
                    rdo_termination.SelectedValue = ds.Tables[0].Rows[0]["POST_TERMINATION_RULE"].ToString();
                    chk_MULTIPLE_ENTRIES_ALLOWED_FLAG.Checked = ds.Tables[0].Rows[0]["MULTIPLE_ENTRIES_ALLOWED_FLAG"].ToString() == "Y" ? true : false;
                    chk_CLOSED_FOR_ENTRY_FLAG.Checked = ds.Tables[0].Rows[0]["CLOSED_FOR_ENTRY_FLAG"].ToString() == "Y" ? true : false;
                    chk_PROCESS_IN_RUN_FLAG.Checked = ds.Tables[0].Rows[0]["PROCESS_IN_RUN_FLAG"].ToString() == "Y" ? true : false;
                    chk_ONCE_EACH_PERIOD_FLAG.Checked = ds.Tables[0].Rows[0]["ONCE_EACH_PERIOD_FLAG"].ToString() == "Y" ? true : false;
                    chk_standard_link.Checked = ds.Tables[0].Rows[0]["STANDARD_LINK_FLAG"].ToString() == "Y" ? true : false;
                    chk_shw_rpt.Checked = ds.Tables[0].Rows[0]["GROSSUP_FLAG"].ToString() == "Y" ? true : false;
                    chk_othr_pros.Checked = ds.Tables[0].Rows[0]["NON_PAYMENTS_FLAG"].ToString() == "Y" ? true : false;
                    ddl_INPUT_CURRENCY_CODE.SelectedValue = ds.Tables[0].Rows[0]["INPUT_CURRENCY_CODE"].ToString();
                    ddl_OUTPUT_CURRENCY_CODE.SelectedValue = ds.Tables[0].Rows[0]["OUTPUT_CURRENCY_CODE"].ToString();
                    chk_MULTIPLE_ENTRIES_ALLOWED_FLAG.Checked = ds.Tables[0].Rows[0]["MULTIPLE_ENTRIES_ALLOWED_FLAG"].ToString() == "Y" ? true : false;
                    txt_PROCESSING_PRIORITY.Text = ds.Tables[0].Rows[0]["PROCESSING_PRIORITY"].ToString();
                    txt_EFFECTIVE_START_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txt_EFFECTIVE_END_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                    chk_gl.Checked = ds.Tables[0].Rows[0]["PROCESS_SEPARATE_FLAG"].ToString() == "Y" ? true : false;
                    // Wires the same Input Values link as DML, so it is available as soon as an
                    // existing record is opened.
                    btn_input_value.Attributes.Add("onclick", "return document.location.href='Index_InputValues.aspx?el_id=" + Global.Encrypt( hid_ELEMENT_TYPE_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString())+"'");
                }

            }

            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text= "Application Error :" + ex.Message;
            }

        }


        /// <summary>
        /// Fills the business group list from FN_GET_BG_USERS for the session user and
        /// Global.sysdate, using the id and desc columns, then puts a "---- Select ----" item with
        /// an empty value first. With no rows the list holds only a "No Data Found." item, also
        /// with an empty value.
        /// </summary>
        private void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();
                string strSql = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "')";

                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(strSql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, item);
                }
                else
                {
                    ListItem item = new ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, item);


                }

            }

            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }

        }


        private void bind_element_class()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "ELEMENT_CLS", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_CLASSIFICATION_ID.DataValueField = "id";
                    ddl_CLASSIFICATION_ID.DataTextField = "desc";
                    ddl_CLASSIFICATION_ID.DataSource = ds.Tables[0];
                    ddl_CLASSIFICATION_ID.DataBind();
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_CLASSIFICATION_ID.Items.Insert(0, item);
                }
                else
                {
                    ListItem item = new ListItem("No Data Found.", "");
                    ddl_CLASSIFICATION_ID.Items.Insert(0, item);


                }

            }

            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }

        }



        /// <summary>
        /// One CURRENCY_LIST lookup call feeds both currency lists from the same table, so input
        /// and output offer identical choices and the same leading item.
        /// </summary>
        private void bind_currency()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "CURRENCY_LIST", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_INPUT_CURRENCY_CODE.DataValueField = "id";
                    ddl_INPUT_CURRENCY_CODE.DataTextField = "desc";
                    ddl_INPUT_CURRENCY_CODE.DataSource = ds.Tables[0];
                    ddl_INPUT_CURRENCY_CODE.DataBind();
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_INPUT_CURRENCY_CODE.Items.Insert(0, item);

                    ddl_OUTPUT_CURRENCY_CODE.DataValueField = "id";
                    ddl_OUTPUT_CURRENCY_CODE.DataTextField = "desc";
                    ddl_OUTPUT_CURRENCY_CODE.DataSource = ds.Tables[0];
                    ddl_OUTPUT_CURRENCY_CODE.DataBind();
                    // The same ListItem instance is inserted at the top of both lists.
                    ddl_OUTPUT_CURRENCY_CODE.Items.Insert(0, item);

                }
                else
                {
                    ListItem item = new ListItem("No Data Found.", "");
                    ddl_INPUT_CURRENCY_CODE.Items.Insert(0, item);
                    ddl_OUTPUT_CURRENCY_CODE.Items.Insert(0, item);


                }

            }

            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }

        }

        /// <summary>
        /// Builds an in-memory table with display and value columns and binds it to each radio list
        /// in turn. The values are the single letters that DML sends and that get_all matches
        /// against.
        /// </summary>
        private void bind_radio_buttons()
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("display", typeof(string)));
                dt.Columns.Add(new DataColumn("value", typeof(string)));
                DataRow dr = null;
                dr = dt.NewRow();
                dr["display"] = "Nonrecurring";
                dr["value"] = "N";
                dt.Rows.Add(dr);
                dr = dt.NewRow();
                dr["display"] = "Recurring";
                dr["value"] = "R";
                dt.Rows.Add(dr);
                rdo_Type.DataValueField = "value";
                rdo_Type.DataTextField = "display";
                rdo_Type.DataSource = dt;
                rdo_Type.DataBind();


                // The table can be reused because DataBind has already copied its rows into
                // rdo_Type's items, so clearing it does not change that list.
                dt.Rows.Clear();
                dr = dt.NewRow();
                dr["display"] = "Actual Termination";
                dr["value"] = "A";
                dt.Rows.Add(dr);
                dr = dt.NewRow();
                dr["display"] = "Final Close";
                dr["value"] = "F";
                dt.Rows.Add(dr);
                dr = dt.NewRow();
                dr["display"] = "Last Standard Process";
                dr["value"] = "L";
                dt.Rows.Add(dr);
                rdo_termination.DataValueField = "value";
                rdo_termination.DataTextField = "display";
                rdo_termination.DataSource = dt;
                rdo_termination.DataBind();
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }



        
    }
}
