/*
 * Edits one accrual band of a plan: its annual rate, lower and upper limits, ceiling, maximum
 * carry-over and grade. Page_Load builds the Cancel link, fills the grade list and decrypts ap_id
 * and bg_id into hidden fields. Given an encrypted id, it also loads the band through get_all.
 * btnSave_Click inserts when the band id field is empty and updates otherwise. DML stores the
 * procedure's output id back in that field, so later saves update the same band.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Data;
using System.Data.SqlClient;


namespace HRMS
{
    public partial class PAY_ACCRUAL_BANDS : System.Web.UI.Page
    {
        /// <summary>
        /// Each database method swaps in its own Database, parameter array and DataSet, so these
        /// fields carry nothing between calls.
        /// </summary>
        private Database obj_db = new Database();
        private String PageName = "PAY_ACCRUAL_BANDS.aspx";

        private SqlParameter[] spParams = ((SqlParameter[])(null));
        private DataSet ds = null;

        #region "LOAD"
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Both session ids are read later as the audit user and login.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }

                if (!IsPostBack)
                {
                  
                    string url = "Accural_band_Index.aspx";
                    // The Cancel link returns to the band list with ap_id and bg_id still
                    // encrypted, JavaScript-encoded so they stay inside the onclick string.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + url + "?ap_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ap_id"].ToString()) + "&bg_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["bg_id"].ToString()) + "'");
                    // Grades are bound before get_all, so that setting ddl_grd.SelectedValue finds
                    // the stored grade instead of throwing.
                    BindGrade();
                    if (Request.QueryString["ap_id"] != null && Request.QueryString["bg_id"] != null)
                    {
                        hid_ACCRUAL_PLAN_ID.Value = Global.Decrypt(Request.QueryString["ap_id"].ToString());
                        hid_BUSINESS_GROUP_ID.Value = Global.Decrypt(Request.QueryString["bg_id"].ToString());
                    }

                    if (Request.QueryString["id"] != null)
                    {
                        // The decrypted band id marks edit mode for btnSave_Click and picks the
                        // row that get_all loads.
                        hid_ACCRUAL_BAND_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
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
                // An empty band id sends "I", otherwise "U". For example, the first save on a new
                // page inserts, and the id the procedure returns makes the next save an update.
                if (String.IsNullOrEmpty(hid_ACCRUAL_BAND_ID.Value))
                {
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!String.IsNullOrEmpty(hid_ACCRUAL_BAND_ID.Value))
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

                spParams[0] = obj_db.dbParameter("@ACCRUAL_BAND_ID", hid_ACCRUAL_BAND_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", hid_BUSINESS_GROUP_ID.Value.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@ACCRUAL_PLAN_ID", hid_ACCRUAL_PLAN_ID.Value.ToString(), "Int32", "In");
                // Text box values go in as strings, each tagged with the type name passed to
                // dbParameter.
                spParams[3] = obj_db.dbParameter("@ANNUAL_RATE", txt_ANNUAL_RATE.Text, "Double", "In");
                spParams[4] = obj_db.dbParameter("@LOWER_LIMIT", txt_LOWER_LIMIT.Text, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@UPPER_LIMIT", txt_UPPER_LIMIT.Text, "Int32", "In");
                spParams[6] = obj_db.dbParameter("@CEILING", txt_CEILING.Text, "Double", "In");
                spParams[7] = obj_db.dbParameter("@MAX_CARRY_OVER", txt_MAX_CARRY_OVER.Text, "Double", "In");
                // The grade parameter fills the last slot, 13, while the audit, type and output
                // parameters keep indexes 8 to 12.
                spParams[13]= obj_db.dbParameter("@GRADE_ID", ddl_grd.SelectedValue, "Int32", "In");
                spParams[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[12] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // Index 12 is @POUT. Its value replaces the hidden band id, turning a first insert
                // into later updates.
                hid_ACCRUAL_BAND_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ACCRUAL_BANDS", spParams, 12);
            }

            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Rethrowing keeps btnSave_Click from reporting success after a failure.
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
                spParams[0] = obj_db.dbParameter("@ACCRUAL_PLAN_ID", hid_ACCRUAL_PLAN_ID.Value.ToString(), "String", "In");
                // The band is looked up by plan id and band id together.
                spParams[1] = obj_db.dbParameter("@ACCRUAL_BAND_ID", hid_ACCRUAL_BAND_ID.Value.ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PAY_ACCRUAL_BANDS", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_ANNUAL_RATE.Text = ds.Tables[0].Rows[0]["ANNUAL_RATE"].ToString();
                    txt_LOWER_LIMIT.Text = ds.Tables[0].Rows[0]["LOWER_LIMIT"].ToString();
                    txt_UPPER_LIMIT.Text = ds.Tables[0].Rows[0]["UPPER_LIMIT"].ToString();
                    txt_CEILING.Text = ds.Tables[0].Rows[0]["CEILING"].ToString();
                    txt_MAX_CARRY_OVER.Text = ds.Tables[0].Rows[0]["MAX_CARRY_OVER"].ToString();
                    // The grade is filled from the first returned row, like the text boxes. A
                    // grade id that is not in ddl_grd throws and is reported through the catch.
                    ddl_grd.SelectedValue = ds.Tables[0].Rows[0]["GRADE_ID"].ToString();
                }
            }

            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
         /// <summary>
         /// BindGrade has no catch of its own, so its failures reach Page_Load's handler.
         /// </summary>
         void BindGrade()
         {
             obj_db = new Database();
             ds = new DataSet();
             // Only grades whose DATE_FROM to DATE_TO range includes the current time are listed.
             // A null DATE_TO is replaced by GETDATE(), so grades with no end date count as
             // current.
             ds = obj_db.Local_GetDataSet("select GRADE_ID as id,NAME as [desc] from HR_GRADES where GETDATE() between DATE_FROM and ISNULL(DATE_TO,GETDATE())");
             if (ds.Tables[0].Rows.Count > 0)
             {
                 ddl_grd.DataTextField = "desc";
                 ddl_grd.DataValueField = "id";
                 // Binding to the DataSet itself, with no DataMember set, uses its first table.
                 ddl_grd.DataSource = ds;
                 ddl_grd.DataBind();
                 // The empty-valued placeholder is inserted after DataBind, since binding replaces
                 // the list's items.
                 ListItem li = new ListItem("--- Select ---", "");
                 ddl_grd.Items.Insert(0,li);
             }
         }
        #endregion
    }
}
