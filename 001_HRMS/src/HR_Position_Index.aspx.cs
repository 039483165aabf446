/*
 * Lists every position in a grid and lets the user open one for editing or delete it. Page_Load
 * sends a request that lacks either session id to the login page. On the first load it points the
 * New link at the entry page and fills the grid through get_all. A row command reads the position
 * id from the row's first cell. Edit passes the id encrypted to PER_POSITIONS.aspx, and delete
 * runs Sp_DML_PER_POSITIONS with type "D" and then calls get_all again. The three fields are
 * scratch state that each method rebuilds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace HRMS
{
    public partial class HR_Position_Index : System.Web.UI.Page
    {
        /// <summary>
        /// Shared scratch objects that get_all and grd_RowCommand rebuild on each call; get_all
        /// sets them back to null once the grid is bound.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                string pageUrl = "PER_POSITIONS.aspx";
                aNew.Attributes.Add("onclick", "return document.location.href='" + pageUrl + "'");
                // Runs only on the first request; on postbacks the grid keeps its rows in view
                // state, so grd_RowCommand can read grd.Rows.
                get_all();
            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // Passes "%" as the position filter instead of one id, together with the current
                // user id, so one call fills the whole list.
                spParams[0] = obj_db.dbParameter("@POSITION_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_POSITIONS", spParams);
                // An empty result binds a null source, so rows from an earlier binding, such as
                // the last row after a delete, are cleared.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                else
                {
                    grd.DataSource = null;
                    grd.DataBind();
                }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                // Only the label text changes here; the visibility of diverrorMessage is left as
                // it was.
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source must be a LinkButton inside a grid row; its NamingContainer
                // is that GridViewRow, whose RowIndex selects the row in grd.Rows.
                int RowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                // The first column must render the position id as plain text, since that text is
                // the key for both edit and delete.
                string id = grd.Rows[RowIndex].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    // Global.Encrypt hides the id in the query string, and the entry page must
                    // decrypt it the same way before loading.
                    Response.Redirect("~/HR/Position/PER_POSITIONS.aspx?id=" + Global.Encrypt(id));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // The array holds 31 slots, and every slot is filled below; a new parameter
                    // needs both a larger array and a matching slot.
                    spParams = new SqlParameter[31];
                    ds = new DataSet();
                    // Only the id, the user and session ids and DML_TYPE "D" carry real values;
                    // every other field is a blank or a zero so the full parameter list is still
                    // sent.
                    spParams[0] = obj_db.dbParameter("@POSITION_ID", id, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@NAME", "", "String", "In");
                    spParams[2] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "", "Int32", "In");
                    spParams[3] = obj_db.dbParameter("@JOB_ID", "", "Int32", "In");
                    spParams[4] = obj_db.dbParameter("@JOB_NAME", "", "String", "In");
                    spParams[5] = obj_db.dbParameter("@ORGANIZATION_ID", "", "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@ORG_NAME", "", "String", "In");
                    spParams[7] = obj_db.dbParameter("@SUCCESSOR_POSITION_ID", "", "Int32", "In");
                    spParams[8] = obj_db.dbParameter("@SUCC_NAME", "", "String", "In");
                    spParams[9] = obj_db.dbParameter("@LOCATION_ID", "0", "Int32", "In");
                    spParams[10] = obj_db.dbParameter("@DATE_EFFECTIVE", "", "DateTime", "In");
                    spParams[11] = obj_db.dbParameter("@DATE_END", "", "DateTime", "In");
                    spParams[12] = obj_db.dbParameter("@COMMENTS", "", "String", "In");
                    spParams[13] = obj_db.dbParameter("@PROBATION_PERIOD", "0", "Double", "In");
                    spParams[14] = obj_db.dbParameter("@PROBATION_PERIOD_UNITS", "", "String", "In");
                    spParams[15] = obj_db.dbParameter("@PROB_UNITS_DESC", "", "String", "In");
                    spParams[16] = obj_db.dbParameter("@STATUS", "", "String", "In");
                    spParams[17] = obj_db.dbParameter("@TIME_NORMAL_FINISH", "", "String", "In");
                    spParams[18] = obj_db.dbParameter("@TIME_NORMAL_START", "", "String", "In");
                    spParams[19] = obj_db.dbParameter("@WORKING_HOURS", "0", "Int32", "In");
                    spParams[20] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParams[21] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                    spParams[22] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                    spParams[23] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                    spParams[24] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                    spParams[25] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[26] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[27] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[28] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    // @POUT sits at index 29, and @permanent is appended after it at index 30.
                    spParams[29] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    spParams[30] = obj_db.dbParameter("@permanent", "", "char", "In");
                    // The 29 must match the position of @POUT in the array; for example, inserting
                    // a parameter before @POUT would move it to 30, and this argument would have
                    // to change with it.
                    id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_POSITIONS", spParams, 29);
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // Reloads the list so the deleted position disappears from the grid.
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // Hides the success panel before showing the error, so only one message is
                // visible.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    }
}
