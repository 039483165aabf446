/*
 * Web Forms page that creates or edits one organisation payment method. On the first request it
 * fills the business group, payment type, currency and bank lists. If the query string carries an
 * encrypted id, it decrypts that id into a hidden field and loads the record. It then builds a
 * repeater of extra attribute fields. Saving calls DML with "I" when the hidden id is empty and
 * "U" otherwise, and the stored procedure's return value is written back into the hidden id. The
 * fields obj_db, spParams and ds are scratch state shared by every method, and each method assigns
 * fresh ones before use.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS
{
    public class PAY_ORG_PAYMENT_METHODS : System.Web.UI.Page
    {
        #region "Defining"
        /// <summary>
        /// Shared by all data methods. Each method replaces these before using them, so no value
        /// carries over from one call to the next; get_add_fields also sets obj_db and ds to null
        /// when it finishes.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        string PageName = "PAY_ORG_PAYMENT_METHODS.aspx";
        #endregion

        /// <summary>
        /// Controls declared in the page markup; ASP.NET assigns each one by matching its id.
        /// </summary>
        protected Panel main_pnl;
        protected Button btnSave;
        protected HtmlAnchor aCancel;
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected DropDownList ddl_BUSINESS_GROUP_ID;
        protected RequiredFieldValidator RequiredFieldValidator_ddl_BUSINESS_GROUP_ID;
        /// <summary>
        /// Holds the decrypted record id across postbacks. Empty means a new record, and
        /// btnSave_Click uses it to pick insert or update.
        /// </summary>
        protected HiddenField hid_ORG_PAYMENT_METHOD_ID;
        protected TextBox txt_ORG_PAYMENT_METHOD_NAME;
        protected RequiredFieldValidator RequiredFieldValidator_txt_ORG_PAYMENT_METHOD_NAME;
        protected DropDownList ddl_PAYMENT_TYPE_ID;
        protected RequiredFieldValidator RequiredFieldValidator_ddl_PAYMENT_TYPE_ID;
        protected DropDownList ddl_CURRENCY_CODE;
        protected RequiredFieldValidator RequiredFieldValidator_ddl_CURRENCY_CODE;
        protected DropDownList ddl_BANK_ID;
        protected RequiredFieldValidator RequiredFieldValidator_ddl_BANK_ID;
        protected DropDownList ddl_BRANCH_ID;
        protected RequiredFieldValidator RequiredFieldValidator_ddl_BRANCH_ID;
        protected TextBox txt_ACCOUNT_NAME;
        protected RequiredFieldValidator RequiredFieldValidator_txt_ACCOUNT_NAME;
        protected TextBox txt_ACCOUNT_NUMBER;
        protected RequiredFieldValidator RequiredFieldValidator_txt_ACCOUNT_NUMBER;
        protected TextBox txt_EFFECTIVE_START_DATE;
        protected RequiredFieldValidator RequiredFieldValidator_txt_EFFECTIVE_START_DATE;
        protected TextBox txt_EFFECTIVE_END_DATE;
        /// <summary>
        /// Each repeater row carries a hid_field_name hidden field and a txt_r_value text box,
        /// which get_rptr_field_value reads by name at save time.
        /// </summary>
        protected Repeater add_info;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Without both session values the user is sent to the login page.
                // Response.Redirect with one argument ends the response, so the rest of the load
                // does not run.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                // Lists and record data are bound only on the first request; on postbacks the
                // controls keep their posted and view-state values, and rebinding would discard
                // the user's choices.
                if (!IsPostBack)
                {
                    // All lists must be bound before get_all, because get_all sets SelectedValue
                    // on them and builds the branch list from the selected bank.
                    bind_businessGroup();
                    bind_PaymentType();
                    bind_Currency();
                    bind_bank();

                    string url = "Index.aspx";
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + url + "'");
                    if (Request.QueryString["id"] != null)
                    {
                        // The decrypted value, not the raw query string, becomes the id used by
                        // get_all, get_add_fields and DML.
                        hid_ORG_PAYMENT_METHOD_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }
                    // Runs after get_all so the attribute values come from the loaded record; for
                    // a new record the hidden id is empty and the lookup uses id 0.
                    get_add_fields();
                }
            }
            catch (Exception ex)
            {
                // Load errors are shown on the page instead of being thrown, so the page still
                // renders with whatever was bound before the failure.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty hidden id means insert ("I"); any value, including one just written
                // back by a previous insert, means update ("U").
                if (string.IsNullOrEmpty(hid_ORG_PAYMENT_METHOD_ID.Value))
                {
                    DML("I");
                    divMessage.Visible = true;
                    // DML rethrows on failure, so this success message is skipped and only the
                    // error message shows.
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_ORG_PAYMENT_METHOD_ID.Value))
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
                // DML left both date boxes in year-month-day form for the stored procedure.
                // Converting them back here shows day-month-year again, so the next save converts
                // from the expected format. This runs after the insert and the update branch, and
                // also when DML failed.
                txt_EFFECTIVE_START_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_END_DATE.Text);
            }
        }
        /// <summary>
        /// Inserts ("I") or updates ("U") one payment method through
        /// Sp_DML_PAY_ORG_PAYMENT_METHODS. Errors are shown on the page and rethrown, so the
        /// caller does not set its success message.
        /// </summary>
        private void DML(string DML_Type)
        {
            try
            {
                // The date boxes are rewritten in place from day-month-year to year-month-day for
                // the procedure; btnSave_Click's finally block converts them back.
                txt_EFFECTIVE_START_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_END_DATE.Text);

                obj_db = new Database();
                // Twenty-two parameters; index 21 is the @POUT output, and that index is also
                // passed to ExecuteSP_GetReturnStringVal to read the result.
                spParams = new SqlParameter[22];
                ds = new DataSet();

                // On insert this is the empty hidden value, passed with the Int32 type.
                spParams[0] = obj_db.dbParameter("@ORG_PAYMENT_METHOD_ID", hid_ORG_PAYMENT_METHOD_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@ORG_PAYMENT_METHOD_NAME", txt_ORG_PAYMENT_METHOD_NAME.Text, "String", "In");
                spParams[2] = obj_db.dbParameter("@PAYMENT_TYPE_ID", ddl_PAYMENT_TYPE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[4] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");
                spParams[5] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                // No external account is chosen on this page, so this value is always sent as "0".
                spParams[6] = obj_db.dbParameter("@EXTERNAL_ACCOUNT_ID", "0", "Int32", "In");
                spParams[7] = obj_db.dbParameter("@CURRENCY_CODE", ddl_CURRENCY_CODE.SelectedValue.ToString(), "String", "In");
                spParams[8] = obj_db.dbParameter("@BANK_ID", ddl_BANK_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@BRANCH_ID", ddl_BRANCH_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@ACCOUNT_NAME", txt_ACCOUNT_NAME.Text, "String", "In");
                spParams[11] = obj_db.dbParameter("@ACCOUNT_NUMBER", txt_ACCOUNT_NUMBER.Text, "String", "In");
                // The five attributes come from the repeater by field name. A name with no
                // matching row sends an empty string.
                spParams[12] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[13] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[14] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[15] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[16] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                // The same session user id is sent as both last-updated-by and created-by, with
                // the session id as the login.
                spParams[17] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[18] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[19] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[20] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[21] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // The procedure's returned value replaces the hidden id, so after a successful
                // insert the next save on this page takes the update branch.
                hid_ORG_PAYMENT_METHOD_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ORG_PAYMENT_METHODS", spParams, 21);

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Rethrowing keeps the original stack trace and lets btnSave_Click skip its
                // success message.
                throw;
            }
        }
        /// <summary>
        /// Linear search of the repeater rows for the one whose hidden name equals field, returning
        /// that row's text box text. For example, with rows ATTRIBUTE1 and ATTRIBUTE2, asking for
        /// "ATTRIBUTE2" returns the second row's text. It returns "" if no row matches, and null
        /// with an error label if a row lacks the expected controls.
        /// </summary>
        private string get_rptr_field_value(string field)
        {
            try
            {
                string repeter_value = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        repeter_value = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return repeter_value;
                    }
                }
                return repeter_value;
            }
            catch (Exception er)
            {
                lblerrorMessage.Text = er.Message;
                return null;
            }
        }
        /// <summary>
        /// Builds the extra attribute rows. SP_BIND_ADD_FIELD returns one row per extra column of
        /// the table, with COL_NAME and value columns. For each row, a scalar query reads that
        /// column from the current record and stores the result in value. The filled table then
        /// becomes the repeater's data source.
        /// </summary>
        private void get_add_fields()
        {
            try
            {
                string query = "";
                string Table_name = "PAY_ORG_PAYMENT_METHODS";
                string where = " WHERE ORG_PAYMENT_METHOD_ID = '0'";
                if (!string.IsNullOrEmpty(hid_ORG_PAYMENT_METHOD_ID.Value))
                {
                    where = " WHERE ORG_PAYMENT_METHOD_ID = '" + hid_ORG_PAYMENT_METHOD_ID.Value.Replace("'", "''") + "'";
                }
                obj_db = new Database();

                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", Table_name, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    query = "SELECT " + dr["COL_NAME"].ToString() + " as col_value FROM " + Table_name + where;
                    // Writing into the DataRow changes the same table that is bound to the
                    // repeater below, so each row shows the record's current value.
                    dr["value"] = obj_db.ExecuteScalar(query);
                }
                // With no rows the repeater is not bound and stays empty, and get_rptr_field_value
                // then returns "" for every attribute.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }
                obj_db = null; ds = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Loads the record for the hidden id and the session user into the form. If no row comes
        /// back, the form stays blank.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                spParams = new SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@ORG_PAYMENT_METHOD_ID", hid_ORG_PAYMENT_METHOD_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_PAY_ORG_PAYMENT_METHODS", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_ORG_PAYMENT_METHOD_NAME.Text = ds.Tables[0].Rows[0]["ORG_PAYMENT_METHOD_NAME"].ToString();
                    // Setting SelectedValue to a value missing from a bound list throws; the catch
                    // below shows the error, and the fields after it stay unfilled.
                    ddl_PAYMENT_TYPE_ID.SelectedValue = ds.Tables[0].Rows[0]["PAYMENT_TYPE_ID"].ToString();
                    // Saving expects these boxes in day-month-year form, because DML converts them
                    // with DMYtoYMD.
                    txt_EFFECTIVE_START_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txt_EFFECTIVE_END_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    ddl_CURRENCY_CODE.SelectedValue = ds.Tables[0].Rows[0]["CURRENCY_CODE"].ToString();
                    ddl_BANK_ID.SelectedValue = ds.Tables[0].Rows[0]["BANK_ID"].ToString();
                    // Branches depend on the selected bank, so the branch list is bound after the
                    // bank is set and before the branch is selected.
                    bind_branch();
                    ddl_BRANCH_ID.SelectedValue = ds.Tables[0].Rows[0]["BRANCH_ID"].ToString();
                    txt_ACCOUNT_NAME.Text = ds.Tables[0].Rows[0]["ACCOUNT_NAME"].ToString();
                    txt_ACCOUNT_NUMBER.Text = ds.Tables[0].Rows[0]["ACCOUNT_NUMBER"].ToString();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Lists the business groups returned by FN_GET_BG_USERS for the session user and
        /// Global.sysdate, using its id and desc columns.
        /// </summary>
        private void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();
                string slt_Qry = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "')";
                ds = new System.Data.DataSet();
                ds = obj_db.Local_GetDataSet(slt_Qry);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    // The placeholder has an empty value, so the required validator fails until
                    // the user picks a real group.
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, li);
                }
                else
                {
                    // Only an empty-valued item is present, so the required validator blocks
                    // saving when the user has no groups.
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Loads payment types from the shared lookup procedure under the PAYMENT_TYPE lookup type.
        /// It uses the same id/desc binding and placeholder rules as the business group list.
        /// </summary>
        private void bind_PaymentType()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PAYMENT_TYPE", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_PAYMENT_TYPE_ID.DataValueField = "id";
                    ddl_PAYMENT_TYPE_ID.DataTextField = "desc";
                    ddl_PAYMENT_TYPE_ID.DataSource = ds.Tables[0];
                    ddl_PAYMENT_TYPE_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_PAYMENT_TYPE_ID.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_PAYMENT_TYPE_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Loads currencies from the same lookup procedure under CURRENCY_LIST, with the same
        /// id/desc binding and placeholder rules.
        /// </summary>
        private void bind_Currency()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "CURRENCY_LIST", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_CURRENCY_CODE.DataValueField = "id";
                    ddl_CURRENCY_CODE.DataTextField = "desc";
                    ddl_CURRENCY_CODE.DataSource = ds.Tables[0];
                    ddl_CURRENCY_CODE.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_CURRENCY_CODE.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_CURRENCY_CODE.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Limits banks to those whose business group is among the session user's groups, reusing
        /// the function from bind_businessGroup. It uses a local DataSet rather than the shared ds.
        /// </summary>
        private void bind_bank()
        {
            try
            {
                obj_db = new Database();
                string slt_Qry = "select BANK_ID As [id], BANK_NAME As [desc] from PER_BANKS where BUSINESS_GROUP_ID in (select id from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "'))";
                DataSet ds_1 = new DataSet();
                ds_1 = obj_db.Local_GetDataSet(slt_Qry);

                if (ds_1.Tables[0].Rows.Count > 0)
                {
                    ddl_BANK_ID.DataValueField = "id";
                    ddl_BANK_ID.DataTextField = "desc";
                    ddl_BANK_ID.DataSource = ds_1.Tables[0];
                    ddl_BANK_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_BANK_ID.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_BANK_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Rebuilds the branch list for the bank currently selected in ddl_BANK_ID.
        /// </summary>
        private void bind_branch()
        {
            try
            {
                obj_db = new Database();
                int bank_id;
                // When the selected value is empty, as with the placeholder item, or not a number,
                // TryParse leaves bank_id at 0 and the query filters on BANK_ID = 0.
                int.TryParse(ddl_BANK_ID.SelectedValue, out bank_id);
                string slt_Qry = "select BRANCH_ID As [id] , BRANCH_NAME As [desc] from PER_BANKS_BRANCH where BANK_ID = " + bank_id.ToString();
                DataSet ds_1 = new DataSet();
                ds_1 = obj_db.Local_GetDataSet(slt_Qry);

                if (ds_1.Tables[0].Rows.Count > 0)
                {
                    ddl_BRANCH_ID.DataValueField = "id";
                    ddl_BRANCH_ID.DataTextField = "desc";
                    ddl_BRANCH_ID.DataSource = ds_1.Tables[0];
                    // DataBind replaces the previous bank's branches before the placeholder is
                    // inserted at the top.
                    ddl_BRANCH_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_BRANCH_ID.Items.Insert(0, li);
                }
                else
                {
                    // Without this clear, the previous bank's branches would stay in the list,
                    // because no DataBind runs on this branch.
                    ddl_BRANCH_ID.Items.Clear();
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_BRANCH_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Runs on the postback raised by a bank change and rebinds the branches, so any earlier
        /// branch selection is lost.
        /// </summary>
        protected void ddl_BANK_ID_SelectedIndexChanged(object sender, EventArgs e)
        {
            bind_branch();
        }
    }
}
