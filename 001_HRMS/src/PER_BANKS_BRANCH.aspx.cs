/*
 * Edits one branch of a bank reached from PER_BANKS.aspx. The query string must carry an encrypted
 * bk_id and bg_id, which are decrypted into hidden fields, and a co_id, which bind_City decrypts
 * to load the city list. With an id present, the branch is loaded by get_all and its dates are run
 * through Global.YMDtoDMY. Saving calls DML with "I" when hid_BRANCH_ID is empty and "U"
 * otherwise, stores the returned id and reloads the record. DML rethrows after showing its error,
 * so btnSave_Click skips the success message on failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace HRMS
{
    public class PER_BANKS_BRANCH : System.Web.UI.Page
    {
        private Database obj_db = new Database();
        private SqlParameter[] spParams;
        private DataSet ds;
        private String PageName = "PER_BANKS_BRANCH.aspx";

        protected Panel main_pnl;
        protected Button btnSave;
        protected HtmlAnchor aCancel;
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        /// <summary>
        /// These ids are carried across postbacks: the branch id decides between insert and update,
        /// and the bank and business group ids are sent with every DML call.
        /// </summary>
        protected HiddenField hid_BRANCH_ID;
        protected HiddenField hid_BANK_ID;
        protected HiddenField hid_BUSINESS_GROUP_ID;
        protected TextBox txt_BRANCH_NAME;
        protected RequiredFieldValidator RequiredFieldValidator_txt_BRANCH_NAME;
        protected DropDownList ddl_CITY;
        protected RequiredFieldValidator RequiredFieldValidator_ddl_CITY;
        protected TextBox txt_ADDRESS_LINE_1;
        protected TextBox txt_ADDRESS_LINE_2;
        protected CheckBox chk_ENABLED;
        protected TextBox txt_DATE_START;
        protected RequiredFieldValidator RequiredFieldValidator_txt_DATE_START;
        protected TextBox txt_DATE_END;
        protected Repeater add_info;

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both session values are read with ToString by DML and get_all, so a request
                // without them goes to login first.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                if (!IsPostBack)
                {
                    // Bound before get_all so the stored CITY can be selected in the list.
                    bind_City();

                    //_ COMMON FUNCTIONS
                    string url;
                    // bk_id is passed back exactly as received, still encrypted, which is the form
                    // PER_BANKS decrypts from its id query value.
                    url = "PER_BANKS.aspx?id=" + Convert.ToString(Request.QueryString["bk_id"]);
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "'");
                    // Both values are required because DML sends them as @BANK_ID and
                    // @BUSINESS_GROUP_ID; without either, the request is redirected away.
                    if (Request.QueryString["bk_id"] != null && Request.QueryString["bg_id"] != null)
                    {
                        hid_BANK_ID.Value = Global.Decrypt(Request.QueryString["bk_id"].ToString());
                        hid_BUSINESS_GROUP_ID.Value = Global.Decrypt(Request.QueryString["bg_id"].ToString());
                    }
                    else
                    {
                        Response.Redirect("~/PAYROLL/Bank Branch/Index.aspx");
                    }
                    if (Request.QueryString["id"] != null)
                    {
                        hid_BRANCH_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                        // get_all copies the dates as the DataRow's ToString returns them, so they
                        // are run through Global.YMDtoDMY here for the text boxes.
                        txt_DATE_START.Text = Global.YMDtoDMY(txt_DATE_START.Text);
                        txt_DATE_END.Text = Global.YMDtoDMY(txt_DATE_END.Text);
                    }

                    // Runs after hid_BRANCH_ID is set so the attribute values are read for this
                    // branch; with no id it queries BRANCH_ID '0'.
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
                if (String.IsNullOrEmpty(hid_BRANCH_ID.Value))
                {
                    // DML rethrows on failure, so the success message and reload below run only
                    // when the stored procedure call succeeded.
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                    // Reloads the saved row by the id DML just wrote to hid_BRANCH_ID, which
                    // replaces the date boxes with the database values.
                    get_all();
                }
                else if (!String.IsNullOrEmpty(hid_BRANCH_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                    get_all();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
            finally
            {
                // Runs whether the save succeeded or failed. On success it converts the reloaded
                // dates; on a failure after DML's own conversion, it converts back the text DML
                // had passed through Global.DMYtoYMD.
                txt_DATE_START.Text = Global.YMDtoDMY(txt_DATE_START.Text);
                txt_DATE_END.Text = Global.YMDtoDMY(txt_DATE_END.Text);
            }
        }

        #endregion

        #region Methods

        private void DML(string DML_Type)
        {
            try
            {
                // Converted in place before the parameters are built; btnSave_Click's finally
                // block applies Global.YMDtoDMY afterwards.
                txt_DATE_START.Text = Global.DMYtoYMD(txt_DATE_START.Text);
                txt_DATE_END.Text = Global.DMYtoYMD(txt_DATE_END.Text);
                obj_db = new Database();
                spParams = new SqlParameter[21];
                ds = new DataSet();
                //DECLARE PARAMETERS...
                //INPUT PARAMETERS...
                spParams[0] = obj_db.dbParameter("@BANK_ID", hid_BANK_ID.Value, "Int32", "In");
                // Uses the same 21-slot layout and procedure as the delete in PER_BANKS, which
                // sends @DML_TYPE "D" with these fields empty. DBNull.Value.ToString() is the
                // empty string, so @Account_No is always sent empty here.
                spParams[1] = obj_db.dbParameter("@Account_No", DBNull.Value.ToString(), "String", "In");
                spParams[2] = obj_db.dbParameter("@BUSINESS_GROUP_ID", hid_BUSINESS_GROUP_ID.Value, "Int32", "In");
                // Empty on insert; after the call, the returned @POUT value from slot 20 replaces
                // it.
                spParams[3] = obj_db.dbParameter("@BRANCH_ID", hid_BRANCH_ID.Value.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@BRANCH_NAME", txt_BRANCH_NAME.Text, "String", "In");
                spParams[5] = obj_db.dbParameter("@ADDRESS_LINE_1", txt_ADDRESS_LINE_1.Text, "String", "In");
                spParams[6] = obj_db.dbParameter("@ADDRESS_LINE_2", txt_ADDRESS_LINE_2.Text, "String", "In");
                spParams[7] = obj_db.dbParameter("@CITY", ddl_CITY.SelectedValue.ToString(), "String", "In");
                spParams[8] = obj_db.dbParameter("@DATE_START", txt_DATE_START.Text, "DateTime", "In");
                spParams[9] = obj_db.dbParameter("@DATE_END", txt_DATE_END.Text, "DateTime", "In");
                spParams[10] = obj_db.dbParameter("@ENABLED", chk_ENABLED.Checked ? "Y" : "N", "String", "In");
                // Each attribute comes from the matching repeater row; a missing row gives "", and
                // a lookup error gives null.
                spParams[11] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[12] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[13] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[14] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[15] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                spParams[16] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[17] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[18] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[19] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                //OUTPUT PARAMETERS...
                spParams[20] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                //BIND RESULT OR STORE RESULT IN A SCALAR VARIABLE...
                hid_BRANCH_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_BANKS_BRANCH", spParams, 20);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Rethrown so that btnSave_Click's catch runs and the success message is not set;
                // hid_BRANCH_ID keeps its previous value.
                throw;
            }
        }

        private string get_rptr_field_value(String field)
        {
            try
            {
                String val = "";
                // Returns the txt_r_value text of the first repeater item whose hid_field_name
                // equals field, or "" when none matches.
                for (int i = 0; i < add_info.Items.Count; i++)
                {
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
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }

        private void get_add_fields()
        {
            try
            {
                String SQl = "";
                String TableName = "PER_BANKS_BRANCH";
                String WhereClause = " WHERE BRANCH_ID = '0'";

                if (!String.IsNullOrEmpty(hid_BRANCH_ID.Value))
                {
                    // Apostrophes are doubled before the id is quoted; id 7 gives " WHERE
                    // BRANCH_ID = '7'".
                    WhereClause = " WHERE BRANCH_ID = '" + hid_BRANCH_ID.Value.Replace("'", "''") + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                //DECLARE PARAMETERS...
                //INPUT PARAMETERS...
                spParams[0] = obj_db.dbParameter("@TABLE", TableName, "String", "In");

                //BIND RESULT OR STORE RESULT IN A DATASET VARIABLE...
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                // Each row from SP_BIND_ADD_FIELD names one column. Its value is read with a
                // scalar query such as "SELECT ATTRIBUTE1 as col_value FROM PER_BANKS_BRANCH WHERE
                // BRANCH_ID = '7'" and written into the row before the repeater is bound.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    SQl = "SELECT " + row["COL_NAME"].ToString() + " as col_value FROM " + TableName + WhereClause;
                    row["value"] = obj_db.ExecuteScalar(SQl);
                }
                // With no rows the repeater stays unbound, and every attribute is sent as "" on
                // save.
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
                spParams = new SqlParameter[3];
                //DECLARE PARAMETERS...
                //INPUT PARAMETERS...
                spParams[0] = obj_db.dbParameter("@BRANCH_ID", hid_BRANCH_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@BANK_ID", hid_BANK_ID.Value, "String", "In");
                spParams[2] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");

                //BIND RESULT OR STORE RESULT IN A DATASET VARIABLE...
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_BANKS_BRANCH", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The hidden bank and business group ids are overwritten from the stored row,
                    // so later saves use the values held in the database rather than those from
                    // the query string.
                    hid_BANK_ID.Value = ds.Tables[0].Rows[0]["BANK_ID"].ToString();
                    hid_BUSINESS_GROUP_ID.Value = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    txt_BRANCH_NAME.Text = ds.Tables[0].Rows[0]["BRANCH_NAME"].ToString();
                    txt_ADDRESS_LINE_1.Text = ds.Tables[0].Rows[0]["ADDRESS_LINE_1"].ToString();                    
                    txt_ADDRESS_LINE_2.Text = ds.Tables[0].Rows[0]["ADDRESS_LINE_2"].ToString();                   
                    // Requires bind_City to have run; a CITY value missing from the list makes the
                    // setter throw, and the catch shows the error.
                    ddl_CITY.SelectedValue = ds.Tables[0].Rows[0]["CITY"].ToString();
                    txt_DATE_START.Text = ds.Tables[0].Rows[0]["DATE_START"].ToString();
                    txt_DATE_END.Text = ds.Tables[0].Rows[0]["DATE_END"].ToString();
                    chk_ENABLED.Checked = ds.Tables[0].Rows[0]["ENABLED"].ToString() == "Y" ? true : false;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        
        private void bind_City()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[2];
                //DECLARE PARAMETERS...
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "CITY_LIST", "String", "In");
                // co_id is built from ddl_COUNTRY on PER_BANKS and is decrypted here for @TAG; if
                // the query value is missing, ToString throws and the catch below shows the
                // message.
                spParams[1] = obj_db.dbParameter("@TAG", Global.Decrypt(Request.QueryString["co_id"].ToString()), "String", "In");
                //BIND RESULT OR STORE RESULT IN A DATASET VARIABLE...
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL_TAG", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The result must have id and desc columns; the empty-valued placeholder is
                    // inserted after DataBind so that it stays at index 0.
                    ddl_CITY.DataValueField = "id";
                    ddl_CITY.DataTextField = "desc";
                    ddl_CITY.DataSource = ds.Tables[0];
                    ddl_CITY.DataBind();
                    ListItem liDept = new ListItem("---- Select ----", "");
                    ddl_CITY.Items.Insert(0, liDept);
                }
                else
                {
                    ListItem liDeptno = new ListItem("No Data Found.", "");
                    ddl_CITY.Items.Insert(0, liDeptno);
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
