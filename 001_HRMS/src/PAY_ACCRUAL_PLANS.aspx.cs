/*
 * Drives a web form that creates or edits an accrual plan together with a matching pay element
 * type. On first load it fills the lookup lists, loads an existing plan when the query string
 * carries an encrypted id, and builds the repeater of extra attribute fields. Saving always runs
 * DML then DML_Element, picking insert or update from the hidden plan id. Each stored procedure
 * returns an id that is written back into a hidden field, so the next save of the same form
 * becomes an update. The shared ds, spParams and obj_db fields are overwritten by every helper, so
 * their contents are only valid inside the method that just set them.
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

namespace HRMS
{
    public partial class PAY_ACCRUAL_PLANS : System.Web.UI.Page

    {
        /// <summary>
        /// Replaced with a fresh Database instance at the start of each data method, so no
        /// connection state is carried between calls.
        /// </summary>
        Database obj_db = new Database();
        /// <summary>
        /// Parameter array reused by DML, DML_Element and get_all; each method reallocates it with
        /// its own size before filling it.
        /// </summary>
        SqlParameter[] spParams;
        /// <summary>
        /// Result holder shared by all loaders; get_add_fields sets it to null when done, so any
        /// reader must assign it first.
        /// </summary>
        DataSet ds;
        string PageName = "PAY_ACCRUAL_PLANS.aspx";
        /// <summary>
        /// Holds the next processing priority found by GetAllElementID for DML_Element to send; it
        /// is an empty string until that query has run.
        /// </summary>
        string _max_val = ""; 
        protected void Page_Load(object sender, EventArgs e)
        {

            try
            {
                // Both session keys are needed later: u_id feeds queries and audit parameters,
                // s_id feeds LAST_UPDATE_LOGIN, so a missing one sends the user to the login page.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }

                // The dropdowns are bound before get_all so that its SelectedValue assignments
                // have items to match.
                if (!IsPostBack)
                {
                    bind_Unit();                        
                    bind_attendence_type();
                    bind_businessGroup();                  
                    string oper = "Index.aspx";
                    // The cancel anchor navigates to Index.aspx on the client, with no postback.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + oper + "'");
                    if (Request.QueryString["id"] != null)
                    {
                        // The plan id in the query string is passed through Global.Decrypt, and
                        // the result drives both get_all and the filter in get_add_fields.
                        hid_ACCRUAL_PLAN_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();                       
                    }
                    // Runs after get_all has set hid_ACCRUAL_PLAN_ID, so the attribute repeater
                    // shows the saved values of an existing plan.
                    get_add_fields(); 

                  
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty hidden id means no plan has been saved yet, so the "I" path is taken;
                // after a successful insert the field holds the new id, and the next click takes
                // the "U" path.
                if (string.IsNullOrEmpty(hid_ACCRUAL_PLAN_ID.Value))
                {
                    DML("I");
                    // Runs only if DML did not throw, because DML rethrows and control jumps to
                    // the catch below.
                    DML_Element("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_ACCRUAL_PLAN_ID.Value))
                {
                    DML("U");
                    DML_Element("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;                    
                }

                // DML switched the textbox to year-month-day for the database; this turns it back
                // to day-month-year for display.
                txt_date.Text = Global.YMDtoDMY(txt_date.Text);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // The same conversion runs on failure, so the textbox does not stay in
                // year-month-day after an error.
                txt_date.Text = Global.YMDtoDMY(txt_date.Text);
            }
        }

        void bind_businessGroup()
        {
            try
            {
                 obj_db = new Database();
                // Lists the business groups available to the logged-in user as of Global.sysdate;
                // single quotes in the user id are doubled before being placed in the literal.
                string sql = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString().Replace("'", "''") + "','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    // The placeholder has an empty value and sits at index 0, ahead of the bound
                    // groups.
                    ListItem sel = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, sel);


                }
                else
                {
                    // With no groups found, the list holds only this one empty-valued item.
                    ListItem sel = new ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, sel);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        void DML(string DML_Type)
        {
            try
            {
                // Converts the date to year-month-day before it is sent as @START_DATE;
                // btnSave_Click converts it back afterwards.
                txt_date.Text = Global.DMYtoYMD(txt_date.Text);
                 obj_db = new Database();
                spParams = new SqlParameter[25];
                ds = new DataSet();
                // On insert this value is empty; the id that is actually used comes back through
                // @POUT.
                spParams[0] = obj_db.dbParameter("@ACCRUAL_PLAN_ID", hid_ACCRUAL_PLAN_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@ACCRUAL_PLAN_ELEMENT_TYPE_ID", ddl_ACCRUAL_PLAN_ELEMENT_TYPE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@PTO_INPUT_VALUE_ID", ddl_PTO_INPUT_VALUE_ID.SelectedValue.ToString(), "Int32", "In");
                // Several plan columns are always sent as empty values from this form.
                spParams[4] = obj_db.dbParameter("@RESIDUAL_INPUT_VALUE_ID", "", "Int32", "In");
                spParams[5] = obj_db.dbParameter("@RESIDUAL_DATE_INPUT_VALUE_ID", "", "Int32", "In");

                spParams[6] = obj_db.dbParameter("@ACCRUAL_PLAN_NAME", txt_ACCRUAL_PLAN_NAME.Text, "String", "In");
                spParams[7] = obj_db.dbParameter("@ACCRUAL_CATEGORY", "", "String", "In");
                spParams[8] = obj_db.dbParameter("@ACCRUAL_START", ddl_txt_ACCRUAL_START.SelectedValue.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@ACCRUAL_UNITS_OF_MEASURE", "", "String", "In");
                spParams[10] = obj_db.dbParameter("@DESCRIPTION", txt_DESCRIPTION.Text, "String", "In");

                spParams[11] = obj_db.dbParameter("@BALANCE_RESET_DATE", "", "DateTime", "In");
                spParams[12] = obj_db.dbParameter("@TAGGING_ELEMENT_TYPE_ID", "", "Int32", "In");

                spParams[13] = obj_db.dbParameter("@BALANCE_ELEMENT_TYPE_ID", rdo_BALANCE_ELEMENT_TYPE_ID.SelectedValue.ToString(), "Int32", "In");


                // The five attribute values come from the add_info repeater rows whose hidden
                // field name matches; a missing row gives an empty string.
                spParams[14] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[15] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[16] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[17] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[18] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                // START_DATE is stored at the last slot of the array, after the audit and output
                // parameters in slots 19 to 23.
                spParams[24] = obj_db.dbParameter("@START_DATE", txt_date.Text, "DateTime", "In");

                spParams[19] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[20] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[21] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[22] = obj_db.dbParameter("@DML_TYPE", DML_Type.ToString(), "char", "In");
                // Slot 23 is the output parameter; its index is passed to
                // ExecuteSP_GetReturnStringVal as the slot to read back.
                spParams[23] = obj_db.dbParameter("@POUT", "", "Int32", "Out");
                // The returned plan id replaces the hidden value, so after an insert the form now
                // refers to the new plan.
                hid_ACCRUAL_PLAN_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ACCRUAL_PLANS", spParams, 23);

                // The band and calculation-rule links are rebuilt with the saved plan id and
                // business group, both passed through Global.Encrypt, so they point at this plan
                // right after saving.
                btn_accural_bands.Attributes.Add("onclick", "return document.location.href='Accural_band_Index.aspx?ap_id=" + Global.Encrypt(hid_ACCRUAL_PLAN_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");
                btn_calc_rule.Attributes.Add("onclick", "return document.location.href='Cal_Rule_Index.aspx?ap_id=" + Global.Encrypt(hid_ACCRUAL_PLAN_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // After showing the message it rethrows, so btnSave_Click skips DML_Element and
                // the success message.
                throw;
            }
        }

        void GetAllElementID()
        {

            //PAY_ELEMENT_TYPES 

            obj_db = new Database();
            ds = new DataSet();
            // Next priority is one above the current maximum; for example, a maximum of 40 gives
            // "41". On an empty table MAX is NULL, so the value is an empty string.
            ds = obj_db.Local_GetDataSet("select max(PROCESSING_PRIORITY)+1 as _max from PAY_ELEMENT_TYPES");
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The value is read as a string and sent unchanged as the Int32
                // @PROCESSING_PRIORITY.
                _max_val = ds.Tables[0].Rows[0]["_max"].ToString();
            }

        }
        void DML_Element(string DML_Type)
        {
            try
            {
                // Must run first so that _max_val is set before it is placed in slot 19.
                GetAllElementID();
                 obj_db = new Database();
                spParams = new SqlParameter[65];
                ds = new DataSet();
                // The element id from get_all or an earlier save, or empty for a new plan; the
                // procedure returns the id that is actually used.
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_elem.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                // DBNull.Value.ToString() is an empty string, so every parameter built this way
                // gets the same value as a literal "".
                spParams[2] = obj_db.dbParameter("@LEGISLATION_CODE", System.DBNull.Value.ToString(), "String", "In");
                spParams[3] = obj_db.dbParameter("@INPUT_CURRENCY_CODE", "1", "String", "In");
                spParams[4] = obj_db.dbParameter("@OUTPUT_CURRENCY_CODE", "1", "String", "In");

                spParams[5] = obj_db.dbParameter("@CLOSED_FOR_ENTRY_FLAG", "N", "String", "In");
                spParams[6] = obj_db.dbParameter("@ADDITIONAL_ENTRY_ALLOWED_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[7] = obj_db.dbParameter("@INDIRECT_ONLY_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[8] = obj_db.dbParameter("@ADJUSTMENT_ONLY_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@MULTIPLE_ENTRIES_ALLOWED_FLAG", "N", "String", "In");

                spParams[10] = obj_db.dbParameter("@MULTIPLY_VALUE_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[11] = obj_db.dbParameter("@PROCESS_IN_RUN_FLAG", "N", "String", "In");
                spParams[12] = obj_db.dbParameter("@STANDARD_LINK_FLAG", "Y", "String", "In");
                spParams[13] = obj_db.dbParameter("@PROCESSING_TYPE", "R", "String", "In");
                spParams[14] = obj_db.dbParameter("@QUALIFYING_UNITS", System.DBNull.Value.ToString(), "String", "In");

                spParams[15] = obj_db.dbParameter("@QUALIFYING_UNIT_NAME", System.DBNull.Value.ToString(), "String", "In");
                spParams[16] = obj_db.dbParameter("@POST_TERMINATION_RULE", "", "String", "In");
                // The element name and reporting name both take the plan name, so renaming the
                // plan renames the element on the next save.
                spParams[17] = obj_db.dbParameter("@ELEMENT_NAME", txt_ACCRUAL_PLAN_NAME.Text, "String", "In");
                spParams[18] = obj_db.dbParameter("@BASE_ELEMENT_NAME", "", "String", "In");
                // Priority is recalculated on every save, updates included.
                spParams[19] = obj_db.dbParameter("@PROCESSING_PRIORITY", _max_val, "Int32", "In");

                spParams[20] = obj_db.dbParameter("@DESCRIPTION", txt_DESCRIPTION.Text, "String", "In");
                spParams[21] = obj_db.dbParameter("@EFFECTIVE_START_DATE", Global.sysdate, "DateTime", "In");
                spParams[22] = obj_db.dbParameter("@EFFECTIVE_END_DATE", "", "DateTime", "In");
                spParams[23] = obj_db.dbParameter("@LEGISLATION_SUBGROUP", "", "String", "In");
                spParams[24] = obj_db.dbParameter("@QUALIFYING_AGE", System.DBNull.Value.ToString(), "Int32", "In");

                spParams[25] = obj_db.dbParameter("@QUALIFYING_LENGTH_OF_SERVICE", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[26] = obj_db.dbParameter("@REPORTING_NAME", txt_ACCRUAL_PLAN_NAME.Text, "String", "In");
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

                spParams[37] = obj_db.dbParameter("@CLASSIFICATION_ID", "3", "Int32", "In");
                spParams[38] = obj_db.dbParameter("@NON_PAYMENTS_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[39] = obj_db.dbParameter("@BALANCE_INITIALIZATION_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[40] = obj_db.dbParameter("@COMMENT_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[41] = obj_db.dbParameter("@BENEFIT_CLASSIFICATION_ID", System.DBNull.Value.ToString(), "Int32", "In");

                spParams[42] = obj_db.dbParameter("@THIRD_PARTY_PAY_ONLY_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[43] = obj_db.dbParameter("@RETRO_SUMM_ELE_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[44] = obj_db.dbParameter("@D_RETRO_SUMM_ELE_NAME", System.DBNull.Value.ToString(), "String", "In");
                spParams[45] = obj_db.dbParameter("@PROCESS_MODE", System.DBNull.Value.ToString(), "String", "In");
                spParams[46] = obj_db.dbParameter("@GROSSUP_FLAG", "N", "String", "In");

                spParams[47] = obj_db.dbParameter("@SEPARATE_PAYMENT", System.DBNull.Value.ToString(), "String", "In");
                spParams[48] = obj_db.dbParameter("@PROCESS_SEPARATE_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[49] = obj_db.dbParameter("@ADVANCE_INDICATOR", System.DBNull.Value.ToString(), "String", "In");
                spParams[50] = obj_db.dbParameter("@ADVANCE_PAYABLE", System.DBNull.Value.ToString(), "String", "In");
                spParams[51] = obj_db.dbParameter("@ADVANCE_DEDUCTION", System.DBNull.Value.ToString(), "String", "In");

                spParams[52] = obj_db.dbParameter("@PROCESS_ADVANCE_ENTRY", System.DBNull.Value.ToString(), "String", "In");
                spParams[53] = obj_db.dbParameter("@CREATOR_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[54] = obj_db.dbParameter("@FREQ_RULE_ENABLED", System.DBNull.Value.ToString(), "String", "In");
                spParams[55] = obj_db.dbParameter("@ONCE_EACH_PERIOD_FLAG", "N", "String", "In");
                spParams[56] = obj_db.dbParameter("@TIME_DEFINITION_TYPE", System.DBNull.Value.ToString(), "String", "In");

                spParams[57] = obj_db.dbParameter("@TIME_DEFINITION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[58] = obj_db.dbParameter("@ADVANCE_ELEMENT_TYPE_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[59] = obj_db.dbParameter("@DEDUCTION_ELEMENT_TYPE_ID", System.DBNull.Value.ToString(), "Int32", "In");

                spParams[60] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[61] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[62] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[63] = obj_db.dbParameter("@DML_TYPE", DML_Type.ToString(), "char", "In");
                spParams[64] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // Slot 64 is the output id; keeping it in hid_elem makes the next save update this
                // element instead of creating another.
                hid_elem.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_TYPES", spParams, 64);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                // Errors are shown but not rethrown, so btnSave_Click goes on to set its success
                // message after this returns.
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }


        string get_rptr_field_value(string field)
        {
            try
            {
                string ret = "";
                // Walks the repeater rows in order and returns the textbox text of the first row
                // whose hidden field name equals the requested field.
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {                        
                        ret = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return ret;
                    }
                }
                return ret;

            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                // Returns null when a control lookup or cast fails, unlike the empty string
                // returned when no row matches.
                return null;
            }
             
        }


        void get_all()
        {
            try
            {
                 obj_db = new Database();

                ds = new DataSet();
                spParams = new System.Data.SqlClient.SqlParameter[2];
                // Both the plan id and the user id are sent as strings; the procedure receives the
                // user so it can decide which plan rows to return.
                spParams[0] = obj_db.dbParameter("@ACCRUAL_PLAN_ID", hid_ACCRUAL_PLAN_ID.Value.ToString(), "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PAY_ACCRUAL_PLANS", spParams);

                // Only the first row is used; when no row comes back the controls keep their
                // defaults.
                if (ds.Tables[0].Rows.Count > 0)
                {                    
                    // SelectedValue throws if the stored value is not among the bound items; the
                    // catch below then shows that message and stops filling the later controls.
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    ddl_ACCRUAL_PLAN_ELEMENT_TYPE_ID.SelectedValue= ds.Tables[0].Rows[0]["ACCRUAL_PLAN_ELEMENT_TYPE_ID"].ToString();
                    ddl_PTO_INPUT_VALUE_ID.SelectedValue = ds.Tables[0].Rows[0]["PTO_INPUT_VALUE_ID"].ToString();
                    txt_ACCRUAL_PLAN_NAME.Text = ds.Tables[0].Rows[0]["ACCRUAL_PLAN_NAME"].ToString();
                    ddl_txt_ACCRUAL_START.SelectedValue = ds.Tables[0].Rows[0]["ACCRUAL_START"].ToString();
                    txt_DESCRIPTION.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    txt_date.Text = ds.Tables[0].Rows[0]["START_DATE"].ToString();
                    rdo_BALANCE_ELEMENT_TYPE_ID.SelectedValue = ds.Tables[0].Rows[0]["BALANCE_ELEMENT_TYPE_ID"].ToString();
                    // Keeps the linked element id so that DML_Element updates the existing
                    // element.
                    hid_elem.Value = ds.Tables[0].Rows[0]["Element_id"].ToString();

                    // Same link building as in DML, so the bands and rules buttons work as soon as
                    // an existing plan is opened.
                    btn_accural_bands.Attributes.Add("onclick", "return document.location.href='Accural_band_Index.aspx?ap_id=" + Global.Encrypt(hid_ACCRUAL_PLAN_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");
                    btn_calc_rule.Attributes.Add("onclick", "return document.location.href='Cal_Rule_Index.aspx?ap_id=" + Global.Encrypt(hid_ACCRUAL_PLAN_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");

                }

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }

        }

        void bind_attendence_type()
        {
            try
            {
                obj_db = new Database();
                // Lists every element type, with no business-group filter, as id and description
                // pairs.
                string sql_p = "select ELEMENT_TYPE_ID as id,ELEMENT_NAME as [desc] from PAY_ELEMENT_TYPES";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql_p);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ACCRUAL_PLAN_ELEMENT_TYPE_ID.DataTextField = "desc";
                    ddl_ACCRUAL_PLAN_ELEMENT_TYPE_ID.DataValueField = "Id";
                    ddl_ACCRUAL_PLAN_ELEMENT_TYPE_ID.DataSource = ds.Tables[0];
                    ddl_ACCRUAL_PLAN_ELEMENT_TYPE_ID.DataBind();
                    ListItem sel = new ListItem("---- Select ----", "");
                    // The placeholder is added only when rows exist; an empty table leaves the
                    // list with no items.
                    ddl_ACCRUAL_PLAN_ELEMENT_TYPE_ID.Items.Insert(0, sel);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }

        }


        void bind_BALANCE_ELEMENT_TYPE()
        {
            try
            {

                System.Data.DataTable dt = new System.Data.DataTable();
                dt.Columns.Add(new DataColumn("display", typeof(string)));
                dt.Columns.Add(new DataColumn("value", typeof(string)));

                System.Data.DataRow dr = null;
                dr = dt.NewRow();
                dr["display"] = "No Balance";
                dr["value"] = "1";
                dt.Rows.Add(dr);

                dr = dt.NewRow();
                dr["display"] = "1 June";
                dr["value"] = "2";
                dt.Rows.Add(dr);

                dr = dt.NewRow();
                dr["display"] = "1 January";
                dr["value"] = "3";
                dt.Rows.Add(dr);

                dr = dt.NewRow();
                dr["display"] = "Hire Date Anniversary";
                dr["value"] = "4";
                dt.Rows.Add(dr);

                dr = dt.NewRow();
                dr["display"] = "Other";
                dr["value"] = "5";
                dt.Rows.Add(dr);

                rdo_BALANCE_ELEMENT_TYPE_ID.DataValueField = "value";
                rdo_BALANCE_ELEMENT_TYPE_ID.DataTextField = "display";
                rdo_BALANCE_ELEMENT_TYPE_ID.DataSource = dt;
                rdo_BALANCE_ELEMENT_TYPE_ID.DataBind();
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }


        }

        void get_add_fields()
        {
            try
            {

                string sql;
                string Table_Name = @"PAY_ACCRUAL_PLANS";
                // For a new plan the filter asks for plan id 0, and the attribute values are
                // filled from that lookup.
                string query = @" WHERE ACCRUAL_PLAN_ID = '0'";

                if (!string.IsNullOrEmpty(hid_ACCRUAL_PLAN_ID.Value))
                {
                    query = @" WHERE ACCRUAL_PLAN_ID = '" + hid_ACCRUAL_PLAN_ID.Value.Replace("'", "''") + "'";
                }

               obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@TABLE", Table_Name, "String", "In");
                // The procedure returns one row per extra attribute column of the table, with
                // COL_NAME giving the column and a value column to be filled.
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);

                //Read add_field stucture
                foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                {
                    // Builds one scalar query per attribute column, reading that column of the
                    // current plan.
                    sql = "SELECT " + dr["COL_NAME"].ToString() + " as col_value FROM " + Table_Name + query;


                    // The scalar result is written into the row's value column, which the repeater
                    // then binds.
                    dr["value"] = obj_db.ExecuteScalar(sql);

                }

                // The repeater is bound only when attribute rows exist, so get_rptr_field_value
                // then returns empty strings for every attribute.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }
                // Clears the shared fields so that a later reader cannot pick up this method's
                // results by mistake.
                obj_db = null;
                ds = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }

        }


        void bind_Unit()
        {
            try
            {
                // Builds a fixed two-item list for the PTO input value dropdown: Hours with value
                // 1 and Days with value 2.
                System.Data.DataTable dt = new System.Data.DataTable();
                dt.Columns.Add(new DataColumn("display", typeof(string)));
                dt.Columns.Add(new DataColumn("value", typeof(string)));

                System.Data.DataRow dr = null;
                dr = dt.NewRow();
                dr["display"] = "Hours";
                dr["value"] = "1";
                dt.Rows.Add(dr);

                dr = dt.NewRow();
                dr["display"] = "Days";
                dr["value"] = "2";
                dt.Rows.Add(dr);

                // There is no placeholder item, so Hours is selected by default until get_all sets
                // a saved value.
                ddl_PTO_INPUT_VALUE_ID.DataValueField = "value";
                ddl_PTO_INPUT_VALUE_ID.DataTextField = "display";
                ddl_PTO_INPUT_VALUE_ID.DataSource = dt;
                ddl_PTO_INPUT_VALUE_ID.DataBind();
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }

        }
    }
}
