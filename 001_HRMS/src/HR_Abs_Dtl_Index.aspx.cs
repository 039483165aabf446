/*
 * Lists absence attendance records in a grid and handles each row's edit and delete commands.
 * Page_Load sends callers without both session keys to the login page. On the first request it
 * points the New anchor at the entry page and calls get_all, which runs
 * SP_GET_PER_ABSENCE_ATTENDANCES with the user id and binds the first returned table. A row's link
 * button raises grd_RowCommand, which reads the record id from the row's first cell. It then
 * either redirects to the entry page with that id passed through Global.Encrypt, or calls the DML
 * procedure with type "D" and rebinds the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;


namespace HRMS
{
    public partial class HR_Abs_Dtl_Index : System.Web.UI.Page
    {
        /// <summary>
        /// Working objects shared by the methods below; each method creates its own Database,
        /// parameter array and DataSet before use, so nothing is carried from one call to the next.
        /// </summary>
        Database obj_db = null;
        SqlParameter[] spParams = null;
        DataSet ds = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both keys are read later: u_id goes to the list query and the audit columns, and
            // s_id goes to the login column. Response.Redirect(string) ends the response, so
            // without both keys none of the code below runs.
            if ((Session["s_id"]) == null || (Session["u_id"]) == null)
            {

                Response.Redirect("/Login1.aspx");
            }
            // Binding happens only on the first request; a postback such as a row command works on
            // the rows already on the page and rebinds only after a delete.
            if (Page.IsPostBack == false)
            {
                string absencedtl = "PER_ABSENCE_ATTENDANCES.aspx";
                // The click navigates the browser straight to the entry page without a postback;
                // the relative name resolves against this page's folder.
                aNew.Attributes.Add("onclick", "return document.location.href='" + absencedtl + "'");
                get_all();
            }
        }


        /// <summary>
        /// Fills the grid with the records returned for the current user; called on first load and
        /// again after each delete so a removed row disappears.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // Sends '%' rather than one record id, together with the session user id as a
                // string.
                spParams[0] = obj_db.dbParameter("@ABSENCE_ATTENDANCE_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_ABSENCE_ATTENDANCES", spParams);
                // If the procedure returns no table the grid is left unbound and keeps what it
                // showed before.
                if (ds.Tables.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                // Drops the references once binding is done; the next call builds new ones.
                obj_db = null;
                ds = null;
                spParams = null;
            }

            catch (Exception ex)
            {
                // A failure in the query or the binding is shown as text in lblerrorMessage
                // instead of escaping the page.
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Every command in this grid is expected to come from a LinkButton; its
                // NamingContainer is the GridViewRow that holds it, which gives the row index.
                LinkButton lnkbtn = (LinkButton)e.CommandSource;
                GridViewRow gvr = (GridViewRow)lnkbtn.NamingContainer;
                int selIndex = gvr.RowIndex;

                // The id is the rendered text of the first column, so that column must hold the
                // record id.
                string ABSENCE_ATTENDANCE_ID = grd.Rows[selIndex].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    // The entry page receives the id in its "id" query string, in the form
                    // returned by Global.Encrypt.
                    Response.Redirect("~/Leave/Absence Detail/PER_ABSENCE_ATTENDANCES.aspx?id=" + Global.Encrypt(ABSENCE_ATTENDANCE_ID));

                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // 45 slots, indexes 0 to 44, all of them filled below. @status goes into slot
                    // 44 before slots 37 to 43 are set, which is fine because each slot is
                    // assigned by index.
                    spParams = new SqlParameter[45];
                    ds = new DataSet();

                    // The delete sends a full parameter list with zeros and empty strings for
                    // every data column; only the record id, the audit ids from the session and
                    // @DML_TYPE "D" carry real values.
                    spParams[0] = obj_db.dbParameter("@ABSENCE_ATTENDANCE_ID", ABSENCE_ATTENDANCE_ID, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                    spParams[2] = obj_db.dbParameter("@ABSENCE_ATTENDANCE_TYPE_ID", "0", "Int32", "In");
                    spParams[3] = obj_db.dbParameter("@ABS_ATTENDANCE_REASON_ID", "0", "Int32", "In");
                    spParams[4] = obj_db.dbParameter("@PERSON_ID", "0", "Int32", "In");
                    spParams[5] = obj_db.dbParameter("@AUTHORISING_PERSON_ID", "0", "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@REPLACEMENT_PERSON_ID", "0", "Int32", "In");
                    spParams[7] = obj_db.dbParameter("@PERIOD_OF_INCAPACITY_ID", "0", "Int32", "In");
                    spParams[8] = obj_db.dbParameter("@ABSENCE_DAYS", "0", "Int32", "In");
                    spParams[9] = obj_db.dbParameter("@ABSENCE_HOURS", "0", "Double", "In");
                    spParams[10] = obj_db.dbParameter("@EFFECTIVE_START_DATE", "", "DateTime", "In");
                    spParams[11] = obj_db.dbParameter("@EFFECTIVE_END_DATE", "", "DateTime", "In");
                    spParams[12] = obj_db.dbParameter("@DATE_NOTIFICATION", "", "DateTime", "In");
                    spParams[13] = obj_db.dbParameter("@DATE_PROJECTED_END", "", "DateTime", "In");
                    spParams[14] = obj_db.dbParameter("@DATE_PROJECTED_START", "", "DateTime", "In");
                    spParams[15] = obj_db.dbParameter("@OCCURRENCE", "", "Int32", "In");
                    spParams[16] = obj_db.dbParameter("@TIME_PROJECTED_END", "", "String", "In");
                    spParams[17] = obj_db.dbParameter("@TIME_PROJECTED_START", "", "String", "In");
                    spParams[18] = obj_db.dbParameter("@TIME_START", "", "String", "In");
                    spParams[19] = obj_db.dbParameter("@TIME_END", "", "String", "In");
                    spParams[20] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParams[21] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                    spParams[22] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                    spParams[23] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                    spParams[24] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                    spParams[25] = obj_db.dbParameter("@MATERNITY_ID", "0", "Int32", "In");
                    spParams[26] = obj_db.dbParameter("@SICKNESS_START_DATE", "", "DateTime", "In");
                    spParams[27] = obj_db.dbParameter("@SICKNESS_END_DATE", "", "DateTime", "In");
                    spParams[28] = obj_db.dbParameter("@PREGNANCY_RELATED_ILLNESS", "", "String", "In");
                    spParams[29] = obj_db.dbParameter("@REASON_FOR_NOTIFICATION_DELAY", "", "String", "In");
                    spParams[30] = obj_db.dbParameter("@ACCEPT_LATE_NOTIFICATION_FLAG", "", "String", "In");
                    spParams[31] = obj_db.dbParameter("@LINKED_ABSENCE_ID", "0", "Int32", "In");
                    spParams[32] = obj_db.dbParameter("@BATCH_ID", "0", "Int32", "In");
                    spParams[33] = obj_db.dbParameter("@ABSENCE_CASE_ID", "0", "Int32", "In");
                    spParams[34] = obj_db.dbParameter("@APPROVAL_STATUS", "", "String", "In");
                    spParams[35] = obj_db.dbParameter("@CONFIRMED_UNTIL", "", "DateTime", "In");
                    spParams[36] = obj_db.dbParameter("@SOURCE", "", "String", "In");
                    spParams[44] = obj_db.dbParameter("@status", "", "String", "In");
                    spParams[37] = obj_db.dbParameter("@ADVANCE_PAY", "", "String", "In");
                    spParams[38] = obj_db.dbParameter("@COMMENTS", "", "String", "In");
                    spParams[39] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[40] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[41] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[42] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    // @POUT sits in slot 43, and 43 is also the index passed to
                    // ExecuteSP_GetReturnStringVal below; the string that call returns is not kept
                    // here.
                    spParams[43] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_ABSENCE_ATTENDANCES", spParams, 43);
                    // The success message is shown before the grid is rebound, so the user sees it
                    // next to the list without the deleted row.
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // On failure the success panel is hidden and the error panel shown, so a message
                // from an earlier delete does not stay on screen.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }

        }

    }
}
