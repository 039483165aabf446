/*
 * Lists absence and attendance types in a grid and handles the grid's edit and delete commands. A
 * first load checks the session, points the New link at the entry page and fills the grid through
 * get_all. Edit passes the row id through Global.Encrypt to the entry page, whose Page_Load
 * decodes it. Delete calls the same DML procedure the entry page uses, with type 'D', then calls
 * get_all again so the grid drops the removed row.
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


namespace HRMS
{
    public class HR_Per_Abs_Type_Index : System.Web.UI.Page
    {

        /// <summary>
        /// The database helper, parameter array and result set are reassigned on each call and
        /// cleared at the end of get_all, so they carry nothing from one request to the next.
        /// </summary>
        Database obj_db ;
        SqlParameter[] spParams;
        DataSet ds;

        protected HtmlAnchor aNew;
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected GridView grd;


        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are later read with ToString() to build parameters, so a request
            // missing either one is sent to the login page before any query runs.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // On postbacks the grid is not rebound here; only a delete rebinds it, through
            // get_all.
            if (!IsPostBack)
            {
                string str = "PER_ABS_ATTENDANCE_TYPES.aspx";
                aNew.Attributes.Add("onclick", "return document.location.href='" + str + "'");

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
                // '%' goes in place of a single id, where the entry page passes its decoded id to
                // the same procedure, so this call fetches the list for the grid.
                spParams[0] = obj_db.dbParameter("@ABSENCE_ATTENDANCE_TYPE_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_ABS_ATTENDANCE_TYPES", spParams);

              
                // If the procedure returns no table, the grid is left as it was.
                if (ds.Tables.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                 
                }

                obj_db = null;
                ds = null;
              
                spParams = null;

            }
            catch (Exception ex)
            {
                // Errors only set the error label text and leave the grid unchanged.
                lblerrorMessage.Text ="Application Error :" + ex.Message;
            }
           
           
        }


        protected void grd_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source must be a LinkButton inside a grid row. Its NamingContainer
                // is that row, which gives the row index. Any other source fails the cast and ends
                // in the catch below.
                LinkButton lnkbtn = (LinkButton)e.CommandSource;
                GridViewRow gvr = (GridViewRow)lnkbtn.NamingContainer;

                int index = gvr.RowIndex;

                // Cell 0 of the row must hold the type id as text: Edit encrypts it and Delete
                // sends it as @ABSENCE_ATTENDANCE_TYPE_ID.
                string id = grd.Rows[index].Cells[0].Text;
               
                if (e.CommandName == "gEdit")
                {
                    Response.Redirect("~/Leave/Absence Type/PER_ABS_ATTENDANCE_TYPES.aspx?id=" + Global.Encrypt(id));

                }
                else if (e.CommandName == "gDelete")
                {

                    obj_db = new Database();
                    // Delete sends the same 26 parameters that DML on the entry page sends. Only
                    // the id, the session user and login ids and @DML_TYPE 'D' carry real values;
                    // the rest are zero or empty.
                    spParams = new SqlParameter[26];
                    ds = new DataSet();
                    spParams[0] = obj_db.dbParameter("@ABSENCE_ATTENDANCE_TYPE_ID", id, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                    spParams[2] = obj_db.dbParameter("@INPUT_VALUE_ID", "0", "Int32", "In");
                    spParams[3] = obj_db.dbParameter("@NAME", "0", "String", "In");
                    spParams[4] = obj_db.dbParameter("@EFFECTIVE_START_DATE", "", "DateTime", "In");
                    spParams[5] = obj_db.dbParameter("@EFFECTIVE_END_DATE", "", "DateTime", "In");
                    spParams[6] = obj_db.dbParameter("@ABSENCE_CATEGORY", "", "String", "In");
                    spParams[7] = obj_db.dbParameter("@COMMENTS", "", "String", "In");
                    spParams[8] = obj_db.dbParameter("@HOURS_OR_DAYS", "", "String", "In");
                    spParams[9] = obj_db.dbParameter("@INCREASING_OR_DECREASING_FLAG", "", "String", "In");
                    spParams[10] = obj_db.dbParameter("@ELEMENT_TYPE_ID", "0", "Int32", "In");
                    spParams[11] = obj_db.dbParameter("@VALUE_UOM", "", "String", "In");
                    spParams[12] = obj_db.dbParameter("@USER_ROLE", "", "String", "In");
                    spParams[13] = obj_db.dbParameter("@ASSIGNMENT_STATUS_TYPE_ID", "0", "Int32", "In");
                    spParams[14] = obj_db.dbParameter("@ADVANCE_PAY", "", "String", "In");
                    spParams[15] = obj_db.dbParameter("@ABSENCE_OVERLAP_FLAG", "", "String", "In");
                    spParams[16] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParams[17] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                    spParams[18] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                    spParams[19] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                    spParams[20] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                    spParams[21] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[22] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[23] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[24] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    spParams[25] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    // The 25 passed here matches the position of @POUT, the only output parameter,
                    // in the array.
                    id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_ABS_ATTENDANCE_TYPES", spParams, Convert.ToDouble(25));
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // Rebinding after the message is set refreshes the grid without the deleted
                    // row.
                    get_all();


                }

            

            }
            catch (Exception ex)
            {
                // On failure the success panel is hidden, so a message from an earlier delete is
                // not shown beside the error.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
                
            }

        }





        
    }
}
