/*
 * Edits one net calculation rule of an accrual plan. The page fills three dropdowns, loads an
 * existing rule when it is given an encrypted id, and saves through one DML procedure. Page_Load
 * binds the dropdown lists before calling get_all, so that the stored values can be selected. It
 * also decrypts ap_id, bg_id and id from the query string into hidden fields, which carry those
 * ids across postbacks. btnSave_Click chooses insert or update by whether the rule id field is
 * empty, and DML writes the procedure's output id back into that field, so the page switches to
 * updates after its first save.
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
    public partial class NET_CALCULATION_RULE : System.Web.UI.Page
    {
        /// <summary>
        /// Every method replaces obj_db, spParams and ds with fresh objects, so these fields hold
        /// only the most recent call's state.
        /// </summary>
        private Database obj_db = new Database();
        private String PageName = "NET_CALCULATION_RULE.aspx";
        private SqlParameter[] spParams = ((SqlParameter[])(null));
        private DataSet ds = null;

        #region "LOAD"
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // A visitor without both session ids is sent to the login page; DML later reads
                // both keys for its audit parameters.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                if (!IsPostBack)
                {
                    // The lists must be bound before get_all runs. Setting a DropDownList's
                    // SelectedValue to a value it doesn't contain throws, so loading a rule into
                    // empty lists would end in the catch.
                    bind_attendence_type();
                    bind_dummy();
                    string url = "Cal_Rule_Index.aspx";
                    // Cancel returns to the rule list with ap_id and bg_id still encrypted,
                    // JavaScript-encoded so they stay inside the onclick string.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + url + "?ap_id=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(Request.QueryString["ap_id"])) + "&bg_id=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(Request.QueryString["bg_id"])) + "'");
                    // The plan and group ids are stored decrypted only when both are present; DML
                    // sends them as the rule's parent keys.
                    if (Request.QueryString["ap_id"] != null && Request.QueryString["bg_id"] != null)
                    {
                        hid_ACCRUAL_PLAN_ID.Value = Global.Decrypt(Request.QueryString["ap_id"].ToString());
                        hid_BUSINESS_GROUP_ID.Value = Global.Decrypt(Request.QueryString["bg_id"].ToString());
                    }
                    // An id in the query string means edit mode. The decrypted rule id picks the
                    // row that get_all loads and later makes btnSave_Click choose an update.
                    if (Request.QueryString["id"] != null)
                    {
                        hid_NET_CALCULATION_RULE_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #endregion

        #region "BUTTON EVENT"
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty rule id sends "I", anything else sends "U"; the else-if test is the
                // exact opposite, so one branch always runs. For example, a new page starts with
                // an empty field and sends "I", and DML stores the returned @POUT value; the next
                // click then finds a non-empty field and sends "U".
                if (String.IsNullOrEmpty(hid_NET_CALCULATION_RULE_ID.Value))
                {
                    DML("I");
                    divMessage.Visible = true;
                    // This line is reached only when DML returns normally; DML rethrows on error,
                    // so the success message is skipped.
                    lblMessage.Text = Global.save_msg;
                }
                else if (!String.IsNullOrEmpty(hid_NET_CALCULATION_RULE_ID.Value))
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
        }
        #endregion

        #region "STORE PROCEDURE"
        void DML(String DML_Type)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[14];
                ds = new DataSet();
                // On insert the rule id is the empty string, which is handed to dbParameter as it
                // is.
                spParams[0] = obj_db.dbParameter("@NET_CALCULATION_RULE_ID", hid_NET_CALCULATION_RULE_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@ACCRUAL_PLAN_ID", hid_ACCRUAL_PLAN_ID.Value, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@BUSINESS_GROUP_ID", hid_BUSINESS_GROUP_ID.Value, "Int32", "In");
                // The object version number and the element link are always sent empty from this
                // page.
                spParams[3] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", "", "Int32", "In");
                spParams[4] = obj_db.dbParameter("@INPUT_VALUE_ID", ddl_INPUT_VALUE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@DATE_INPUT_VALUE_ID", ddl_DATE_INPUT_VALUE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ADD_OR_SUBTRACT", ddl_ADD_OR_SUBTRACT.SelectedValue.ToString(), "String", "In");
                spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@ABSENCE_ATTENDANCE_TYPE_ID", ddl_ABSENCE_ATTENDANCE_TYPE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@USE_ELEMENT_LINK", "", "String", "In");
                // DML_TYPE is "I" or "U", as chosen by btnSave_Click.
                spParams[12] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[13] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // Index 13 is @POUT. Its returned string replaces the hidden rule id, which is
                // what turns a first insert into later updates.
                hid_NET_CALCULATION_RULE_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_NET_CALCULATION_RULE", spParams, 13);
            }

            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Rethrowing stops btnSave_Click from showing a success message after a failed
                // save; its own catch then sets the same error label again.
                throw;
            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // The rule is looked up by plan id and rule id together.
                spParams[0] = obj_db.dbParameter("@ACCRUAL_PLAN_ID", hid_ACCRUAL_PLAN_ID.Value.ToString(), "String", "In");
                spParams[1] = obj_db.dbParameter("@NET_CALCULATION_RULE_ID", hid_NET_CALCULATION_RULE_ID.Value.ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_NET_CALCULATION_RULE", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The plan and group ids are reloaded from the stored row, replacing the
                    // values decrypted from the query string.
                    hid_ACCRUAL_PLAN_ID.Value = ds.Tables[0].Rows[0]["ACCRUAL_PLAN_ID"].ToString();
                    hid_BUSINESS_GROUP_ID.Value = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    // Each SelectedValue assignment needs its value among the bound items. A value
                    // missing from a list throws, and the assignments after it are skipped.
                    ddl_INPUT_VALUE_ID.SelectedValue = ds.Tables[0].Rows[0]["INPUT_VALUE_ID"].ToString();
                    ddl_DATE_INPUT_VALUE_ID.SelectedValue = ds.Tables[0].Rows[0]["DATE_INPUT_VALUE_ID"].ToString();
                    ddl_ADD_OR_SUBTRACT.SelectedValue = ds.Tables[0].Rows[0]["ADD_OR_SUBTRACT"].ToString();
                    ddl_ABSENCE_ATTENDANCE_TYPE_ID.SelectedValue = ds.Tables[0].Rows[0]["ABSENCE_ATTENDANCE_TYPE_ID"].ToString();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void bind_attendence_type()
        {
            try
            {
                obj_db = new Database();
                String sql;
                // The absence type list is filled from every row of PAY_ELEMENT_TYPES, with
                // ELEMENT_TYPE_ID as the value and ELEMENT_NAME as the text.
                sql = "select ELEMENT_TYPE_ID as id,ELEMENT_NAME as [desc] from PAY_ELEMENT_TYPES";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ABSENCE_ATTENDANCE_TYPE_ID.DataTextField = "desc";
                    ddl_ABSENCE_ATTENDANCE_TYPE_ID.DataValueField = "id";
                    ddl_ABSENCE_ATTENDANCE_TYPE_ID.DataSource = ds.Tables[0];
                    ddl_ABSENCE_ATTENDANCE_TYPE_ID.DataBind();
                    // The placeholder is added after DataBind, because binding replaces the list's
                    // items. Its empty value is what DML sends when nothing is chosen.
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_ABSENCE_ATTENDANCE_TYPE_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        void bind_dummy()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                // One lookup type feeds both input value lists, so the two lists offer the same
                // choices.
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "NET_CAL_INPUT_VALUE", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_DATE_INPUT_VALUE_ID.DataValueField = "id";
                    ddl_DATE_INPUT_VALUE_ID.DataTextField = "desc";
                    ddl_DATE_INPUT_VALUE_ID.DataSource = ds.Tables[0];
                    ddl_DATE_INPUT_VALUE_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_DATE_INPUT_VALUE_ID.Items.Insert(0, li);
                    ddl_INPUT_VALUE_ID.DataValueField = "id";
                    ddl_INPUT_VALUE_ID.DataTextField = "desc";
                    ddl_INPUT_VALUE_ID.DataSource = ds.Tables[0];
                    ddl_INPUT_VALUE_ID.DataBind();
                    ddl_INPUT_VALUE_ID.Items.Insert(0, new ListItem(li.Text, li.Value));   // its own item: one item in two lists gets selected in both
                }
                else
                {
                    // With no lookup rows, both lists get a "No Data Found." entry with an empty
                    // value.
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_DATE_INPUT_VALUE_ID.Items.Insert(0, li);
                    ddl_INPUT_VALUE_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        #endregion
    }
}
