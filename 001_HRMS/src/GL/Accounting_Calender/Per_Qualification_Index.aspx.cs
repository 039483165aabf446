/*
 * Lists the qualifications of one person and lets the user open, add or delete them. The person id
 * arrives encrypted as p_id in the query string; getall decrypts it for SP_GET_PER_QUALIFICATIONS.
 * The links to the edit page and back to the person forward p_id and bg_id still in their
 * encrypted form. Deleting calls SP_DML_PER_QUALIFICATIONS with D and then reloads the grid so the
 * removed row disappears.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace HRMS.GL.Accounting_Calender
{
    public partial class Per_Qualification_Index : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by the methods below, and each method replaces them before use.
        /// </summary>
        Database db_obj = null;
        SqlParameter[] spParam = null;
        DataSet ds = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are used later (u_id and s_id as audit values on delete), so a
            // missing one sends the user to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // The client-side click handler sends the browser to Index.aspx without a
                // postback.
                ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");
                // The grid is loaded only on the first request; after a delete, getall is called
                // again explicitly.
                getall();
            }
        }
        /// <summary>
        /// Binds every qualification of the person to the grid, passing % as the qualification id
        /// instead of a single id. The grid is bound only when a result set comes back, and an
        /// empty table binds and shows no rows. Errors, including a missing p_id, are shown in the
        /// error panel.
        /// </summary>
        private void getall()
        {
            try
            {
                db_obj = new Database();
                ds = new System.Data.DataSet();
                spParam = new System.Data.SqlClient.SqlParameter[2];
                spParam[0] = db_obj.dbParameter("@P_QUALIFICATION_ID", "%", "String", "In");
                spParam[1] = db_obj.dbParameter("@PERSON_ID", Global.Decrypt(Request.QueryString["p_id"].ToString()), "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_GET_PER_QUALIFICATIONS", spParam);
                if (ds.Tables.Count > 0)
                {
                    GridView1.DataSource = ds.Tables[0];
                    GridView1.DataBind();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        #region "Grid View Row Command"
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Both commands read the qualification id from the first cell of the clicked row,
            // found as the naming container of the LinkButton; any other kind of command source
            // would fail this cast.
            GridViewRow btn = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "gEdit")
            {
                string id = btn.Cells[0].Text.ToString();
                // Only the row id is encrypted here; p_id and bg_id are forwarded exactly as
                // received.
                Response.Redirect("Per_Qualification.aspx?id=" + Global.Encrypt(id) + "&p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"]);
            }
            if (e.CommandName == "gDelete")
            {
                string id = btn.Cells[0].Text.ToString();
                db_obj = new Database();
                // Delete still sends all 40 parameters; only the id, the audit users and DML_TYPE
                // D carry values, and the rest are blanks or 0.
                spParam = new System.Data.SqlClient.SqlParameter[40];
                spParam[0] = db_obj.dbParameter("@QUALIFICATION_ID", id, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                spParam[2] = db_obj.dbParameter("@OBJECT_VERSION_NUMBER", "0", "Int32", "In");
                spParam[3] = db_obj.dbParameter("@PERSON_ID", "0", "Int32", "In");
                spParam[4] = db_obj.dbParameter("@TITLE", "", "String", "In");
                spParam[5] = db_obj.dbParameter("@GRADE_ATTAINED", "", "String", "In");
                spParam[6] = db_obj.dbParameter("@STATUS", "", "String", "In");
                spParam[7] = db_obj.dbParameter("@AWARDED_DATE", "", "DateTime", "In");
                spParam[8] = db_obj.dbParameter("@FEE", "0", "Int32", "In");
                spParam[9] = db_obj.dbParameter("@FEE_CURRENCY", "", "String", "In");
                spParam[10] = db_obj.dbParameter("@TRAINING_COMPLETED_AMOUNT", "0", "Int32", "In");
                spParam[11] = db_obj.dbParameter("@REIMBURSEMENT_ARRANGEMENTS", "", "String", "In");
                spParam[12] = db_obj.dbParameter("@TRAINING_COMPLETED_UNITS", "", "String", "In");
                spParam[13] = db_obj.dbParameter("@TOTAL_TRAINING_AMOUNT", "0", "Int32", "In");
                spParam[14] = db_obj.dbParameter("@START_DATE", "", "DateTime", "In");
                spParam[15] = db_obj.dbParameter("@END_DATE", "", "DateTime", "In");
                spParam[16] = db_obj.dbParameter("@LICENSE_NUMBER", "", "String", "In");
                spParam[17] = db_obj.dbParameter("@EXPIRY_DATE", "", "DateTime", "In");
                spParam[18] = db_obj.dbParameter("@LICENSE_RESTRICTIONS", "", "String", "In");
                spParam[19] = db_obj.dbParameter("@PROJECTED_COMPLETION_DATE", "", "DateTime", "In");
                spParam[20] = db_obj.dbParameter("@AWARDING_BODY", "", "String", "In");
                spParam[21] = db_obj.dbParameter("@TUITION_METHOD", "", "String", "In");
                spParam[22] = db_obj.dbParameter("@GROUP_RANKING", "", "String", "In");
                spParam[23] = db_obj.dbParameter("@PARTY_ID", "0", "Int32", "In");
                spParam[24] = db_obj.dbParameter("@QUALIFICATION_TYPE_ID", "0", "Int32", "In");
                spParam[25] = db_obj.dbParameter("@ATTENDANCE_ID", "0", "Int32", "In");
                spParam[26] = db_obj.dbParameter("@PROFESSIONAL_BODY_NAME", "", "String", "In");
                spParam[27] = db_obj.dbParameter("@MEMBERSHIP_NUMBER", "", "String", "In");
                spParam[28] = db_obj.dbParameter("@MEMBERSHIP_CATEGORY", "", "String", "In");
                spParam[29] = db_obj.dbParameter("@COMMENTS", "", "String", "In");
                spParam[30] = db_obj.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[31] = db_obj.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[32] = db_obj.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[33] = db_obj.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[34] = db_obj.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[35] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[36] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[37] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[38] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[39] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                // The returned value is not used.
                db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PER_QUALIFICATIONS", spParam, 0);
                // Rebinds the grid before the confirmation is shown, so the deleted row no longer
                // appears.
                getall();
                divmessage.Visible = true;
                lbl_msg.Text = Global.delete_msg;
            }
        }
        #endregion

        protected void addnew_Click(object sender, EventArgs e)
        {
            // Unlike the edit link, no id is passed; p_id and bg_id are forwarded unchanged.
            Response.Redirect("Per_Qualification.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"]);
        }
        protected void bck_to_person_Click(object sender, EventArgs e)
        {
            // Returns to the person page, passing p_id, still encrypted, as its id.
            Response.Redirect("PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"]);
        }
    }
}
