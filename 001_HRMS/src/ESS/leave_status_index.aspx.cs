/*
 * Lists the signed-in person's leave applications in a grid and handles edit and delete commands
 * from its rows. Loading calls a stored procedure with the person id and "%" for the request id,
 * binds the result, and disables the action cell of any row whose status cell is not "Save". Edit
 * redirects to Leave.aspx with the encrypted request id. Delete calls the shared insert, update
 * and delete procedure with type "D", then rebinds the grid and shows the delete message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

/// <summary>
/// 
/// @Class_Name       leave_status_index
/// @Created            08-04-2015
/// @Description        To view the Absence report
/// </summary>
namespace HRMS.ESS
{
    public partial class leave_status_index : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        /// <summary>
        /// Reassigned by each query, so it only ever holds the latest result.
        /// </summary>
        DataSet ds = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            // to check session is valid or invalid

            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                // Ending the request here keeps the grid from loading without a session.
                Response.Redirect("/Login1.aspx");
            }
            // Loading only on first request keeps the grid rows and their disabled cells in view
            // state for the row-command postback.
            if (IsPostBack != true)
            {
                this.Get_Application_Status();
            }            
        }
        /// <summary>
        /// 
        /// @Method                Get_Application_Status()
        /// @Created            11-03-2015
        /// @Returns            NIL
        /// @Param1             NIL
        /// @Description        To get Application status
        /// </summary>
        private void Get_Application_Status()
        {
            db_obj = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();
            spParam[0] = db_obj.dbParameter("@user_id", Session["person_id"].ToString(), "String", "In");
            // "%" is passed in place of a single request id so that all of the person's
            // applications are returned.
            spParam[1] = db_obj.dbParameter("@ABSENCE_ATTENDANCE_ID", "%", "String", "In");
            ds = db_obj.Local_GetDataSetSP("sp_get_leave_status", spParam);
            // Checks for a table, not for rows, so an empty result binds an empty grid.
            if (ds.Tables.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
                foreach (GridViewRow row in GridView1.Rows)
                {
                    // Cell positions are fixed: cell 6 must hold the status and cell 7 the
                    // actions. Reordering the grid columns in the markup changes which cells this
                    // reads.
                    if (row.Cells[6].Text.ToString() != "Save")
                    {
                        // Only rows still in "Save" status keep their action cell usable. Every
                        // other status is locked.
                        row.Cells[7].Enabled = false;
                    }
                }
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source is cast to LinkButton to reach its row. A command from any
                // other control type throws here and lands in the catch.
                GridViewRow row = (GridViewRow)((System.Web.UI.WebControls.LinkButton)e.CommandSource).NamingContainer;
                if (e.CommandName == "gedit")
                {
                    // Cell 0 must hold the request id as plain text for both commands.
                    string id = row.Cells[0].Text.ToString();
                    // The id is encrypted because Leave.aspx receives it through the query string.
                    Response.Redirect("Leave.aspx?id=" + Global.Encrypt(id));
                }
                if (e.CommandName == "gdlt")
                {
                    string id = row.Cells[0].Text.ToString();
                    db_obj = new Database();
                    // The procedure takes 45 parameters even for a delete. All are supplied,
                    // mostly as zero or empty, and only the id, the user and session ids, @status
                    // and @dml_type carry real values.
                    spParam = new SqlParameter[45];
                    // Cell text is passed as an Int32 id, so a non-numeric cell makes this call
                    // fail into the catch.
                    spParam[0] = db_obj.dbParameter("@ABSENCE_ATTENDANCE_ID", id, "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                    spParam[2] = db_obj.dbParameter("@ABSENCE_ATTENDANCE_TYPE_ID", "0", "Int32", "In");
                    spParam[3] = db_obj.dbParameter("@ABS_ATTENDANCE_REASON_ID", "0", "Int32", "In");
                    spParam[4] = db_obj.dbParameter("@PERSON_ID", "0", "Int32", "In");
                    spParam[5] = db_obj.dbParameter("@AUTHORISING_PERSON_ID", "", "Int32", "In");
                    spParam[6] = db_obj.dbParameter("@REPLACEMENT_PERSON_ID", "0", "Int32", "In");
                    spParam[7] = db_obj.dbParameter("@PERIOD_OF_INCAPACITY_ID", "", "Int32", "In");
                    spParam[8] = db_obj.dbParameter("@ABSENCE_DAYS", "0", "Int32", "In");
                    spParam[9] = db_obj.dbParameter("@ABSENCE_HOURS", "", "Int32", "In");
                    spParam[10] = db_obj.dbParameter("@EFFECTIVE_START_DATE", "", "DateTime", "In");
                    spParam[11] = db_obj.dbParameter("@EFFECTIVE_END_DATE", "", "DateTime", "In");
                    spParam[12] = db_obj.dbParameter("@DATE_NOTIFICATION", "", "DateTime", "In");
                    spParam[13] = db_obj.dbParameter("@DATE_PROJECTED_END", "", "DateTime", "In");
                    spParam[14] = db_obj.dbParameter("@DATE_PROJECTED_START", "", "DateTime", "In");
                    spParam[15] = db_obj.dbParameter("@OCCURRENCE", "", "Int32", "In");
                    spParam[16] = db_obj.dbParameter("@TIME_PROJECTED_END", "", "String", "In");
                    spParam[17] = db_obj.dbParameter("@TIME_PROJECTED_START", "", "String", "In");
                    spParam[18] = db_obj.dbParameter("@TIME_START", "", "String", "In");
                    spParam[19] = db_obj.dbParameter("@TIME_END", "", "String", "In");
                    spParam[20] = db_obj.dbParameter("@attribute1", "", "String", "In");
                    spParam[21] = db_obj.dbParameter("@attribute2", "", "String", "In");
                    spParam[22] = db_obj.dbParameter("@attribute3", "", "String", "In");
                    spParam[23] = db_obj.dbParameter("@attribute4", "", "String", "In");
                    spParam[24] = db_obj.dbParameter("@attribute5", "", "String", "In");
                    spParam[25] = db_obj.dbParameter("@MATERNITY_ID", "", "Int32", "In");
                    spParam[26] = db_obj.dbParameter("@SICKNESS_START_DATE", "", "DateTime", "In");
                    spParam[27] = db_obj.dbParameter("@SICKNESS_END_DATE", "", "DateTime", "In");
                    spParam[28] = db_obj.dbParameter("@PREGNANCY_RELATED_ILLNESS", "", "String", "In");
                    spParam[29] = db_obj.dbParameter("@REASON_FOR_NOTIFICATION_DELAY", "", "String", "In");
                    spParam[30] = db_obj.dbParameter("@ACCEPT_LATE_NOTIFICATION_FLAG", "", "String", "In");
                    spParam[31] = db_obj.dbParameter("@LINKED_ABSENCE_ID", "0", "Int32", "In");
                    spParam[32] = db_obj.dbParameter("@BATCH_ID ", "", "Int32", "In");
                    spParam[33] = db_obj.dbParameter("@ABSENCE_CASE_ID ", "", "Int32", "In");
                    spParam[34] = db_obj.dbParameter("@APPROVAL_STATUS ", "", "String", "In");
                    spParam[35] = db_obj.dbParameter("@CONFIRMED_UNTIL", "", "DateTime", "In");
                    spParam[36] = db_obj.dbParameter("@SOURCE", "", "String", "In");
                    spParam[37] = db_obj.dbParameter("@ADVANCE_PAY", "", "String", "In");
                    spParam[38] = db_obj.dbParameter("@COMMENTS", "", "String", "In");
                    // Audit fields come from the session: u_id fills both the last-updated-by and
                    // created-by parameters, and s_id fills the login parameter.
                    spParam[39] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParam[40] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParam[41] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    // Index 44 is filled before 42 and 43, which does not matter because only each
                    // slot's index counts.
                    spParam[44] = db_obj.Parameter("@status", "In Process", "String", "In");
                    // @pout is declared as an output parameter.
                    spParam[42] = db_obj.dbParameter("@pout", "0", "Int32", "Out");
                    // "D" selects the delete path of the shared procedure.
                    spParam[43] = db_obj.dbParameter("@dml_type", "D", "String", "In");
                    db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PER_ABSENCE_ATTENDANCES", spParam, 0);
                    // Rebinding after the delete removes the row from the grid and reapplies the
                    // "Save" check to the remaining rows.
                    this.Get_Application_Status();
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                }
            }
            catch (Exception ex)
            {
                // Any failure in either command, including a bad cast or a database error, is
                // shown here as the raw exception message.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            // Leave.aspx opened without an "id" query value is used to create a new application.
            Response.Redirect("Leave.aspx");
        }
    }
}
