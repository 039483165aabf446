/*
 * Creates or edits one person type. On the first load, Page_Load binds the business group and
 * system type lists and points Cancel at Index.aspx. When an encrypted id arrives in the query
 * string, it decrypts the id into a hidden field and loads the record through get_all. The hidden
 * field then decides the save path: btnSave_Click calls DML with "I" while it is empty and with
 * "U" once it holds an id. DML writes the procedure's output id back into that field.
 * get_add_fields and get_rptr_field_value handle the add_info repeater, which shows extra table
 * columns by name.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace HRMS
{
    public partial class PER_PERSON_TYPES : System.Web.UI.Page
    {
        /// <summary>
        /// Created with the page, but every method below replaces it with a new Database before
        /// use.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        string PageName = "PER_PERSON_TYPES.aspx";
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }

                if (!IsPostBack)
                {
                    // The lists are bound before get_all runs, because get_all sets SelectedValue,
                    // and a DropDownList throws when the value is not among its items.
                    bind_businessGroup();
                    bind_system_type();
                    string pageUrl = "Index.aspx";
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + pageUrl + "'");

                    if (Request.QueryString["id"] != null)
                    {
                        // The decrypted id lives in a hidden field, so it survives postbacks and
                        // turns the next save into an update.
                        hid_PERSON_TYPE_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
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

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The two conditions are complements, so exactly one branch runs on each click.
                if (string.IsNullOrEmpty(hid_PERSON_TYPE_ID.Value))
                {
                    // DML rethrows on failure, so the success message is set only when the
                    // procedure call returned normally.
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_PERSON_TYPE_ID.Value))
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

        #region "Functions"

        void DML(String DML_Type)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[12];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@PERSON_TYPE_ID", hid_PERSON_TYPE_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                // Checkboxes are stored as "Y" or "N", and get_all reads them back by comparing
                // with "Y", so any other stored value shows as unchecked.
                spParams[2] = obj_db.dbParameter("@ACTIVE_FLAG", chk_Active.Checked ? "Y" : "N" , "String", "In");
                spParams[3] = obj_db.dbParameter("@DEFAULT_FLAG", chk_Default.Checked ? "Y" : "N" , "String", "In");
                // The selected value is a PERSON_TYPE_ID taken from the active types that
                // bind_system_type lists.
                spParams[4] = obj_db.dbParameter("@SYSTEM_PERSON_TYPE", ddl_SYSTEM_PERSON_TYPE.SelectedValue, "String", "In");
                spParams[5] = obj_db.dbParameter("@SYSTEM_NAME", "", "String", "In");
                spParams[6] = obj_db.dbParameter("@USER_PERSON_TYPE", txt_USER_PERSON_TYPE.Text, "String", "In");
                spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // Receives "I" or "U" from btnSave_Click; the index page sends "D" to the same
                // procedure.
                spParams[10] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[11] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // The output @POUT at index 11 is written into the hidden field, so after an
                // insert the form holds the new id and a second click updates instead of inserting
                // again.
                hid_PERSON_TYPE_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_PERSON_TYPES", spParams, 11);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Shows the error itself, then rethrows so that btnSave_Click skips its success
                // message; the catch there sets the same label again.
                throw;
            }
        }

        /// <summary>
        /// Scans the repeater items in order for the first whose hidden field name equals field,
        /// and returns that row's text box value. If nothing matches it returns "", and on an
        /// exception it returns null, so callers can meet three different outcomes.
        /// </summary>
        string get_rptr_field_value(string field)
        {
            try
            {
                string filed_value = "";

                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    HiddenField hf_field_name = (HiddenField)add_info.Items[i].FindControl("hid_field_name");
                    if (hf_field_name.Value == field)
                    {
                        TextBox txt_filed_value = (TextBox)add_info.Items[i].FindControl("txt_r_value");
                        filed_value = txt_filed_value.Text;

                        return filed_value;
                    }
                }
                return filed_value;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }

        void get_add_fields()
        {
            try
            {
                string sql = "";
                string tbl_name = "PER_PERSON_TYPES";
                // The default filter matches id '0' and is used while no saved id is present, as
                // on a new record.
                string filter_value = " WHERE PERSON_TYPE_ID = '0'";

                int type_id;
                // The id reaches the SQL text only after int.TryParse succeeds, so the filter
                // always holds a parsed integer.
                if (!string.IsNullOrEmpty(hid_PERSON_TYPE_ID.Value) && int.TryParse(hid_PERSON_TYPE_ID.Value, out type_id))
                {
                    filter_value = " WHERE PERSON_TYPE_ID = '" + type_id + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", tbl_name, "String", "In");
                // Each returned row names one extra column in COL_NAME and has a value column that
                // the loop below fills.
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // One scalar query runs per extra column; for example, a row with COL_NAME C
                    // and id 7 produces SELECT C as col_value FROM PER_PERSON_TYPES WHERE
                    // PERSON_TYPE_ID = '7'.
                    sql = "SELECT " + dr["COL_NAME"].ToString() + " as col_value FROM " + tbl_name + filter_value;
                    dr["value"] = obj_db.ExecuteScalar(sql);
                }

                // With no extra columns the repeater is left unbound and keeps whatever it showed
                // before.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }
                obj_db = null;
                ds = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // Uses the same procedure as the index page, but with the single saved id in place
                // of "%".
                spParams[0] = obj_db.dbParameter("@PER_PERSON_TYPES", hid_PERSON_TYPE_ID.Value.ToString(), "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_PERSON_TYPES", spParams);
                // When no row matches, the form keeps its defaults and the user sees no message.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // If the stored group is not among the items bound for this user, setting
                    // SelectedValue throws, and the catch below reports it.
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    chk_Active.Checked = ds.Tables[0].Rows[0]["ACTIVE_FLAG"].ToString() == "Y" ? true : false ;
                    chk_Default.Checked = ds.Tables[0].Rows[0]["DEFAULT_FLAG"].ToString() == "Y" ? true : false;
                    ddl_SYSTEM_PERSON_TYPE.SelectedValue = ds.Tables[0].Rows[0]["SYSTEM_PERSON_TYPE"].ToString();
                    txt_USER_PERSON_TYPE.Text = ds.Tables[0].Rows[0]["USER_PERSON_TYPE"].ToString();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();
                // Single quotes in the user id are doubled so it stays one SQL string literal; the
                // function must return the columns id and desc that the list binds to.
                string sql = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString().Replace("'", "''") + "','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    // The placeholder has an empty value, which RequiredFieldValidator treats as
                    // no selection, so a save needs a real choice.
                    ListItem item1 = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, item1);
                }
                else
                {
                    // With no rows, the list holds only an item with an empty value, so the
                    // required validator blocks the save.
                    ListItem item1 = new ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, item1);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        void bind_system_type()
        {
            try
            {
                obj_db = new Database();
                // The choices are the active rows of this same table, so a type's system type is
                // stored as another active type's id; the DataBinder lookup ignores case, so the
                // ID and DESC aliases satisfy the id and desc bindings.
                string sql = "SELECT PERSON_TYPE_ID AS ID , USER_PERSON_TYPE AS [DESC]  FROM PER_PERSON_TYPES WHERE ACTIVE_FLAG =  'Y'";
                ds = obj_db.Local_GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_SYSTEM_PERSON_TYPE.DataValueField = "id";
                    ddl_SYSTEM_PERSON_TYPE.DataTextField = "desc";
                    ddl_SYSTEM_PERSON_TYPE.DataSource = ds.Tables[0];
                    ddl_SYSTEM_PERSON_TYPE.DataBind();
                    ListItem item1 = new ListItem("---- Select ----", "");
                    ddl_SYSTEM_PERSON_TYPE.Items.Insert(0, item1);
                }
                else
                {
                    ListItem item1 = new ListItem("No Data Found.", "");
                    ddl_SYSTEM_PERSON_TYPE.Items.Insert(0, item1);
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
