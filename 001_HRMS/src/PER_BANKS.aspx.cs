/*
 * Edits one bank header and lists its branches. On first load it fills the business group and
 * country lists. When an encrypted id arrives, it decrypts it into hid_BANK_ID, loads the header
 * with get_all (which also binds the branch grid and builds the new-branch link) and loads the
 * extra attribute fields into the add_info repeater. Saving calls DML with "I" while hid_BANK_ID
 * is empty and "U" otherwise, then writes the returned id back to hid_BANK_ID. Branch rows are
 * opened on PER_BANKS_BRANCH.aspx or deleted here through Sp_DML_PER_BANKS_BRANCH.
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
    public class PER_BANKS : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by the data methods, each of which assigns its own Database, parameter array or
        /// DataSet before use; a new page instance serves every request, so these fields hold
        /// nothing between postbacks.
        /// </summary>
        private Database obj_db = new Database();
        private SqlParameter[] spParams;
        private DataSet ds;
        private String PageName = "PER_BANKS.aspx";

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
        /// Holds the decrypted bank id between postbacks. When it is empty, btnSave_Click inserts
        /// and get_add_fields queries BANK_ID '0'.
        /// </summary>
        protected HiddenField hid_BANK_ID;
        protected TextBox txt_BANK_NAME;
        protected RequiredFieldValidator RequiredFieldValidator_txt_BANK_NAME;
        protected DropDownList ddl_COUNTRY;
        protected RequiredFieldValidator RequiredFieldValidator_ddl_COUNTRY;
        protected CheckBox chk_ENABLED;
        protected TextBox txt_DATE_START;
        protected RequiredFieldValidator RequiredFieldValidator_txt_DATE_START;
        protected TextBox txt_DATE_END;
        /// <summary>
        /// Each repeater item is expected to contain a hid_field_name HiddenField and a txt_r_value
        /// TextBox, which get_rptr_field_value reads.
        /// </summary>
        protected Repeater add_info;
        protected HtmlAnchor aNewDtl;
        protected HtmlGenericControl dtl_div;
        protected GridView grd_dtl;

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both session values are read with ToString in DML, get_all, bind_businessGroup
                // and the delete handler, so a request without them is sent to login first.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                if (!IsPostBack)
                {
                    // The lists must be bound before get_all, which selects the stored business
                    // group and country in them; setting SelectedValue to a value absent from a
                    // populated list throws, and the catch below shows that as an error.
                    bind_businessGroup();
                    bind_Country();

                    //_ COMMON FUNCTIONS
                    string url;
                    url = "Index.aspx";
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + url + "'");
                    if (Request.QueryString["id"] != null)
                    {
                        // The id arrives encrypted. PER_BANKS_BRANCH's cancel link returns the
                        // same encrypted bk_id this page sent it, so the round trip decrypts to
                        // the original id.
                        hid_BANK_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }

                    // Runs after hid_BANK_ID is set so the attribute values come from this bank;
                    // for a new bank it runs with the empty id.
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
                // Reset first so the lines below can tell whether DML failed: DML catches its own
                // errors and signals them only by showing diverrorMessage, so success is shown as
                // the negation of that flag.
                diverrorMessage.Visible = false;
                if (String.IsNullOrEmpty(hid_BANK_ID.Value))
                {
                    // After an insert, DML stores the returned @POUT value in hid_BANK_ID, so a
                    // second save on the same page takes the update branch.
                    DML("I");
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!String.IsNullOrEmpty(hid_BANK_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.update_msg;
                }
                // DML passed both date boxes through Global.DMYtoYMD before sending them; these
                // calls run Global.YMDtoDMY on that text after the save.
                txt_DATE_START.Text = Global.YMDtoDMY(txt_DATE_START.Text);
                txt_DATE_END.Text = Global.YMDtoDMY(txt_DATE_END.Text);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void grd_dtl_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command source is taken as a LinkButton whose naming container is the row, and
            // cell 0 of that row must hold the branch id as plain text.
            int Index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            string Key = grd_dtl.Rows[Index].Cells[0].Text;

            if (e.CommandName == "gEdit")
            {
                // Every id is passed encrypted. PER_BANKS_BRANCH redirects away unless bk_id and
                // bg_id are present, and its bind_City decrypts co_id to send as @TAG when loading
                // cities.
                Response.Redirect("~/PAYROLL/Bank Branch/PER_BANKS_BRANCH.aspx?bk_id=" + Global.Encrypt(hid_BANK_ID.Value) + "&id=" + Global.Encrypt(Key) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "&co_id=" + Global.Encrypt(ddl_COUNTRY.SelectedValue.ToString()));
            }
            if (e.CommandName == "gDelete")
            {
                obj_db = new Database();
                spParams = new SqlParameter[21];
                ds = new DataSet();
                //DECLARE PARAMETERS...
                //INPUT PARAMETERS...
                spParams[0] = obj_db.dbParameter("@BANK_ID", hid_BANK_ID.Value, "Int32", "In");
                // DBNull.Value.ToString() is the empty string, so these slots send empty text. For
                // the delete, only @BANK_ID, @BRANCH_ID, the audit ids and @DML_TYPE "D" carry
                // values.
                spParams[1] = obj_db.dbParameter("@Account_No", DBNull.Value.ToString(), "String", "In");
                spParams[2] = obj_db.dbParameter("@BUSINESS_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@BRANCH_ID", Key, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@BRANCH_NAME", DBNull.Value.ToString(), "String", "In");
                spParams[5] = obj_db.dbParameter("@ADDRESS_LINE_1", DBNull.Value.ToString(), "String", "In");
                spParams[6] = obj_db.dbParameter("@ADDRESS_LINE_2", DBNull.Value.ToString(), "String", "In");
                spParams[7] = obj_db.dbParameter("@CITY", DBNull.Value.ToString(), "String", "In");
                spParams[8] = obj_db.dbParameter("@DATE_START", DBNull.Value.ToString(), "DateTime", "In");
                spParams[9] = obj_db.dbParameter("@DATE_END", DBNull.Value.ToString(), "DateTime", "In");
                spParams[10] = obj_db.dbParameter("@ENABLED", DBNull.Value.ToString(), "String", "In");
                spParams[11] = obj_db.dbParameter("@ATTRIBUTE1", DBNull.Value.ToString(), "String", "In");
                spParams[12] = obj_db.dbParameter("@ATTRIBUTE2", DBNull.Value.ToString(), "String", "In");
                spParams[13] = obj_db.dbParameter("@ATTRIBUTE3", DBNull.Value.ToString(), "String", "In");
                spParams[14] = obj_db.dbParameter("@ATTRIBUTE4", DBNull.Value.ToString(), "String", "In");
                spParams[15] = obj_db.dbParameter("@ATTRIBUTE5", DBNull.Value.ToString(), "String", "In");
                spParams[16] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[17] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[18] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[19] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                //OUTPUT PARAMETERS...
                spParams[20] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                //BIND RESULT OR STORE RESULT IN A SCALAR VARIABLE...
                String Result = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_BANKS_BRANCH", spParams, 20);
                // The grid is reloaded from the database, and get_all_dtl hides dtl_div when the
                // last branch has been removed.
                divMessage.Visible = true;
                lblMessage.Text = "The record has been successfully deleted...";
                get_all_dtl();

                obj_db = null;
                spParams = null;
                
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Sends an insert ("I") or update ("U") of the bank header to Sp_DML_PER_BANKS. Errors are
        /// shown on the page and not rethrown; the caller shows success only while the error box is hidden.
        /// </summary>
        private void DML(string DML_Type)
        {
            try
            {
                // The date text is converted in place, so the boxes hold the DMYtoYMD output until
                // the caller runs Global.YMDtoDMY on them; that output is what the DateTime
                // parameters receive.
                txt_DATE_START.Text = Global.DMYtoYMD(txt_DATE_START.Text);
                txt_DATE_END.Text = Global.DMYtoYMD(txt_DATE_END.Text);
                obj_db = new Database();
                spParams = new SqlParameter[21];
                ds = new DataSet();
                //DECLARE PARAMETERS...
                //INPUT PARAMETERS...
                spParams[0] = obj_db.dbParameter("@BANK_ID", hid_BANK_ID.Value.ToString(), "Int32", "In");                
                // An empty SelectedValue here comes from the "---- Select ----" or "No Data
                // Found." item, both inserted with value "".
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@BANK_NAME", txt_BANK_NAME.Text, "String", "In");
                spParams[3] = obj_db.dbParameter("@DATE_START", txt_DATE_START.Text, "DateTime", "In");
                spParams[4] = obj_db.dbParameter("@DATE_END", txt_DATE_END.Text, "DateTime", "In");
                spParams[5] = obj_db.dbParameter("@COUNTRY", ddl_COUNTRY.SelectedValue.ToString(), "Int32", "In");//COUNTRY
                spParams[6] = obj_db.dbParameter("@ENABLED", chk_ENABLED.Checked ? "Y" : "N", "String", "In");
                // Each attribute comes from the repeater row whose hidden field name matches; a
                // name with no row yields "", and a lookup error yields null.
                spParams[7] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[8] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[9] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[10] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[11] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");

                // Slots 17 to 20 are filled before slots 12 to 16; each index only has to stay
                // consistent with the @POUT position passed to the call below. @TYPE "HR" is the
                // same value get_all sends to SP_GET_PER_BANKS.
                spParams[17] = obj_db.dbParameter("@BANK_NO", "", "String", "In");
                spParams[18] = obj_db.dbParameter("@TAX_REG_NO", "", "String", "In");
                spParams[19] = obj_db.dbParameter("@TAXPAYER_ID", "0", "Int32", "In");
                spParams[20] = obj_db.dbParameter("@TYPE", "HR", "String", "In");

                spParams[12] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[13] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                //OUTPUT PARAMETERS...
                spParams[16] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                //BIND RESULT OR STORE RESULT IN A SCALAR VARIABLE...
                hid_BANK_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_BANKS", spParams, 16);
            }
            catch (Exception ex)
            {
                // When the call fails, hid_BANK_ID keeps its earlier value, because the assignment
                // from the stored procedure is never reached.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private string get_rptr_field_value(String field)
        {
            try
            {
                String val = "";
                // Linear scan in which the first item whose hid_field_name value equals field
                // wins. Example: with rows only for ATTRIBUTE1 and ATTRIBUTE2, a request for
                // ATTRIBUTE3 finds no match and returns "".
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
                // A missing or differently typed control makes the FindControl cast or its .Value
                // fail and lands here; the null returned is then sent as that attribute's
                // parameter value.
                lblerrorMessage.Text = ex.Message;
                return null;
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
                spParams[0] = obj_db.dbParameter("@BANK_ID", hid_BANK_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                spParams[2] = obj_db.dbParameter("@TYPE", "HR", "String", "In");                
                //BIND RESULT OR STORE RESULT IN A DATASET VARIABLE...                
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_BANKS", spParams);

                // With no matching row, nothing is filled, and the branch grid and new-branch link
                // are left unset.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    txt_BANK_NAME.Text = ds.Tables[0].Rows[0]["BANK_NAME"].ToString();
                    txt_DATE_START.Text = ds.Tables[0].Rows[0]["DATE_START"].ToString();
                    txt_DATE_END.Text = ds.Tables[0].Rows[0]["DATE_END"].ToString();
                    ddl_COUNTRY.SelectedValue = ds.Tables[0].Rows[0]["COUNTRY"].ToString();//COUNTRY
                    chk_ENABLED.Checked = ds.Tables[0].Rows[0]["ENABLED"].ToString() == "Y" ? true : false;
                    get_all_dtl();
                    // get_all is only called when the id query value exists, so this reuses that
                    // already encrypted id as bk_id and encrypts the selected business group and
                    // country; JavaScriptStringEncode escapes the URL for the single-quoted script
                    // string.
                    aNewDtl.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode("PER_BANKS_BRANCH.aspx?bk_id=" + Request.QueryString["id"].ToString() + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "&co_id=" + Global.Encrypt(ddl_COUNTRY.SelectedValue.ToString()) + " ") + "'");
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void get_add_fields()
        {
            try
            {
                String SQl = "";
                String TableName = "PER_BANKS";
                String WhereClause = " WHERE BANK_ID = '0'";

                if (!String.IsNullOrEmpty(hid_BANK_ID.Value))
                {
                    // Apostrophes in the id are doubled before it is placed between quotes; for id
                    // 12 the clause becomes " WHERE BANK_ID = '12'".
                    WhereClause = " WHERE BANK_ID = '" + hid_BANK_ID.Value.Replace("'", "''") + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                //DECLARE PARAMETERS...
                //INPUT PARAMETERS...
                spParams[0] = obj_db.dbParameter("@TABLE", TableName, "String", "In");

                //BIND RESULT OR STORE RESULT IN A DATASET VARIABLE...
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                // Each row returned by SP_BIND_ADD_FIELD is treated as one extra column and filled
                // by its own scalar query. Example: COL_NAME ATTRIBUTE1 with id 12 runs "SELECT
                // ATTRIBUTE1 as col_value FROM PER_BANKS WHERE BANK_ID = '12'".
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    SQl = "SELECT " + row["COL_NAME"].ToString() + " as col_value FROM " + TableName + WhereClause;
                    row["value"] = obj_db.ExecuteScalar(SQl);
                }
                // With no rows the repeater is not bound, so get_rptr_field_value finds nothing
                // and DML sends "" for every attribute.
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

        void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();
                // The user id has its apostrophes doubled before being quoted into the
                // FN_GET_BG_USERS call, together with Global.sysdate.
                String SQlqry = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString().Replace("'", "''") + "','" + Global.sysdate + "')";
                ds = new DataSet();
                //BIND RESULT OR STORE RESULT IN A DATASET VARIABLE...
                ds = obj_db.Local_GetDataSet(SQlqry);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The result must have id and desc columns. The "---- Select ----" item with
                    // an empty value is inserted at index 0 after DataBind, because binding
                    // replaces the existing items.
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    ListItem liDept = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, liDept);

                }
                else
                {
                    // With no rows, the list holds only this item, whose value is empty.
                    ListItem liDeptno = new ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, liDeptno);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        void bind_Country()
        {
            try
            {

                obj_db = new Database();
                spParams = new SqlParameter[1];
                //DECLARE PARAMETERS...
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "COUNTRY_LIST", "String", "In");
                //BIND RESULT OR STORE RESULT IN A DATASET VARIABLE...
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_COUNTRY.DataValueField = "id";
                    ddl_COUNTRY.DataTextField = "desc";
                    ddl_COUNTRY.DataSource = ds.Tables[0];
                    ddl_COUNTRY.DataBind();
                    ListItem liDept = new ListItem("---- Select ----", "");
                    ddl_COUNTRY.Items.Insert(0, liDept);
                }
                else
                {
                    ListItem liDeptno = new ListItem("No Data Found.", "");
                    ddl_COUNTRY.Items.Insert(0, liDeptno);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        private void get_all_dtl()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[3];
                //INPUT PARAMETERS...
                spParams[0] = obj_db.dbParameter("@BRANCH_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@BANK_ID", hid_BANK_ID.Value, "String", "In");
                spParams[2] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");

                //BIND RESULT OR STORE RESULT IN A DATASET VARIABLE...
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_BANKS_BRANCH", spParams);
                // dtl_div is shown only when branches exist, and is hidden again after a delete
                // removes the last one.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd_dtl.DataSource = ds.Tables[0];
                    grd_dtl.DataBind();
                    dtl_div.Visible = true;
                }
                else
                {
                    dtl_div.Visible = false;
                }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        
        #endregion
    }
}
