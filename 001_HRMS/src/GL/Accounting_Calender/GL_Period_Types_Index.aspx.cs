/*
 * Lists GL period types and handles edit, add and delete from that list. On first load it binds
 * every type from SP_GET_GL_PERIOD_TYPES into GridView1. An edit click opens GL_Period_Types.aspx
 * with the encrypted row id in the query string; the add button opens the same page without an id.
 * A delete sends DML type 'D' to SP_DML_GL_PERIOD_TYPES and then rebinds the list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.GL.Accounting_Calender
{
    public partial class GL_Period_Types_Index : System.Web.UI.Page
    {
        #region Global Declaration
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        #endregion
        #region EVENTS
        protected void Page_Load(object sender, EventArgs e)
        {
            //If sessions are nulled then redirect to login page.
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                // The redirect ends the response, so a request without both session keys never
                // runs GetAll.
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                GetAll();
            }
        }

        #endregion

        #region METHODS
        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@PERIOD_TYPE_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_GL_PERIOD_TYPES", spParam);
                // The grid is bound only when the procedure returned a table; otherwise it keeps
                // its earlier rows. Any exception is shown in diverrmessage.
                if (ds.Tables.Count > 0)
                {
                    GridView1.DataSource = ds.Tables[0];
                    GridView1.DataBind();
                }
            }
            catch (Exception EX)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = EX.Message;
            }

        }

        #endregion
        #region CONTROLS EVENTS
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            // The id is read from the first cell's Text, so the grid's first column must show the
            // period type id as plain text. A templated cell has empty Text.
            string id = row.Cells[0].Text.ToString();
            if (e.CommandName == "gEdit")
            {
                // The id goes through Global.Encrypt before it is put into the query string.
                Response.Redirect("GL_Period_Types.aspx?id=" + Global.Encrypt(id));
            }
            else if (e.CommandName == "gDelete")
            {
                id = row.Cells[0].Text.ToString();
                obj_db = new Database();
                spParam = new SqlParameter[17];
                ds = new DataSet();
                // Only the id and DML type 'D' carry values. The remaining fifteen parameters are
                // sent empty to complete the procedure's parameter list.
                spParam[0] = obj_db.dbParameter("@PERIOD_TYPE_ID", id, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@PERIOD_TYPE", "", "String", "In");
                spParam[2] = obj_db.dbParameter("@LAST_UPDATED_BY", "", "Int32", "In");
                spParam[3] = obj_db.dbParameter("@NUMBER_PER_FISCAL_YEAR", "", "Int32", "In");
                spParam[4] = obj_db.dbParameter("@YEAR_TYPE_IN_NAME", "", "String", "In");
                spParam[5] = obj_db.dbParameter("@USER_PERIOD_TYPE", "", "String", "In");
                spParam[6] = obj_db.dbParameter("@CREATED_BY", "", "Int32", "In");
                spParam[7] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "", "Int32", "In");
                spParam[8] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
                spParam[9] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[10] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[11] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[12] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[13] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[14] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
                spParam[15] = obj_db.dbParameter("@POUT", "", "Int32", "In");
                spParam[16] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                obj_db.ExecuteSP_NoReturnVal("SP_DML_GL_PERIOD_TYPES", spParam);


                // Rebinding shows the list without the deleted row. Unlike the edit page, no
                // message is set here.
                GetAll();
            }


        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("GL_Period_Types.aspx");
        }



        #endregion


    }
}
