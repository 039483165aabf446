/*
 * Lists employees' periods of service and lets a user reverse a termination from the grid. GetAll
 * binds every period returned for the current system date. A "gEdit" command sends that row's ids
 * and actual termination date to the period-of-service procedure with DML type "D", then reloads
 * the list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace HRMS
{
    public partial class End_Employeement_Index : System.Web.UI.Page
    {

        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        #region Load Event

        /// <summary>
        /// Unauthenticated requests go to the login page. The grid is loaded only on the first
        /// request, and on postbacks it is rebuilt from view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }


            if (!IsPostBack)
            {
                GetAll();

            }
        }

        #endregion

        #region Get All

        /// <summary>
        /// Passes "%" for the period id so all periods come back, filtered by Global.sysdate inside
        /// the procedure.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@PERIOD_OF_SERVICE_ID", "%", "String", "In");
            spParams[1] = obj_db.dbParameter("@Date", Global.sysdate, "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_PER_PERIODS_OF_SERVICE", spParams);
            // Both branches bind the same dataset, so an empty result still yields an empty grid.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
            else
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }

        #endregion

        #region Grd Reversal

        /// <summary>
        /// The command source must be a LinkButton inside a grid row. The ids are read from the
        /// row's hidden fields and cells before the command name is checked.
        /// </summary>
        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;

            String BG_id = ((HiddenField)row.FindControl("hid_bg")).Value;
            String P_id = ((HiddenField)row.FindControl("hid_pr")).Value;
            // The period id is the bound text of column 1, and the actual termination date is the
            // text of column 5.
            String Pr_id = row.Cells[1].Text;            
            String Actual_Date = row.Cells[5].Text;

            if (e.CommandName == "gEdit")
            {                
                obj_db = new Database();

                // Reversal fills only the key ids and the actual termination date. The other
                // columns are sent as empty strings or zero.
                spParams = new SqlParameter[27];
                spParams[0] = obj_db.dbParameter("@PERIOD_OF_SERVICE_ID", Pr_id, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", BG_id, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@TERMINATION_ACCEPTED_PERSON_ID", "0", "Int32", "In");
                spParams[3] = obj_db.dbParameter("@PERSON_ID", P_id, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@DATE_START", "", "DateTime", "In");
                spParams[5] = obj_db.dbParameter("@ACCEPTED_TERMINATION_DATE", "", "DateTime", "In");
                spParams[6] = obj_db.dbParameter("@ACTUAL_TERMINATION_DATE", Actual_Date, "DateTime", "In");
                spParams[7] = obj_db.dbParameter("@FINAL_PROCESS_DATE", "", "DateTime", "In");
                spParams[8] = obj_db.dbParameter("@LAST_STANDARD_PROCESS_DATE", "", "DateTime", "In");
                spParams[9] = obj_db.dbParameter("@LEAVING_REASON", "", "String", "In");
                spParams[10] = obj_db.dbParameter("@NOTIFIED_TERMINATION_DATE", "", "DateTime", "In");
                spParams[11] = obj_db.dbParameter("@PROJECTED_TERMINATION_DATE", "", "DateTime", "In");
                spParams[12] = obj_db.dbParameter("@ADJUSTED_SVC_DATE", "", "DateTime", "In");
                spParams[13] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParams[14] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParams[15] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParams[16] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParams[17] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");


                spParams[18] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[19] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[20] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[21] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", "", "Int32", "In");
                spParams[22] = obj_db.dbParameter("@PRIOR_EMPLOYMENT_SSP_PAID_TO", System.DateTime.Now.ToString(), "DateTime", "In");
                spParams[23] = obj_db.dbParameter("@PRIOR_EMPLOYMENT_SSP_WEEKS", "", "Int32", "In");


                spParams[24] = obj_db.dbParameter("@COMMENTS", "", "String", "In");
                spParams[25] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                spParams[26] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");

                // 25 is the index of @POUT.
                Pr_id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_PER_PERIODS_OF_SERVICE", spParams, 25);


                // Reloads the grid so that the reversed period shows its new state.
                GetAll();

                divMessage.Visible = true;
                lblMessage.Text = "Termination has been Reversed...";
            }
        }

        #endregion
    }
}
