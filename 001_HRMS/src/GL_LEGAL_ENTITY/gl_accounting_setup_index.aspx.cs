/*
 * Lists accounting setup records in GridView1 and handles the grid's row commands. A request
 * without both session ids goes to the login page, and the first load fills the grid from
 * SP_GETALL_GL_ACCOUNTING_SETUP. An edit command sends the row's first-cell id, encrypted, to
 * gl_accounting_setup.aspx. A delete command runs SP_DML_GL_ACCOUNTING_SETUP with type 'D', shows
 * the delete message and reloads the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
namespace HRMS.GL_LEGAL_ENTITY
{
    public partial class gl_accounting_setup_index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Response.Redirect ends the request here by default, so nothing below runs for a
                // visitor without a session.
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                GetAll();
            }


        }

        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                spParam = new SqlParameter[1];
                // The ledger id is the literal '%' rather than one record's id, because this page
                // lists records instead of loading one.
                spParam[0] = obj_db.dbParameter("@LDGER_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_GL_ACCOUNTING_SETUP", spParam);
                // With no rows the grid is still bound, so an empty result clears it.
                if (ds.Tables.Count > 0)
                {
                    GridView1.DataSource = ds;
                    GridView1.DataBind();
                }
            }
            catch (Exception)
            {
                // The catch rethrows the exception unchanged, so a database error still reaches
                // ASP.NET's normal error handling.
                throw;
            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("gl_accounting_setup.aspx");
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command source is cast to LinkButton, so a row command raised by any other
            // control type throws InvalidCastException here. The button's NamingContainer is the
            // row it sits in.
            GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            // The id is read from the text of cell 0, so the grid's first column must hold the
            // record id. Edit encrypts it for the query string, and delete passes it as @LDGER_ID.
            string p_id = gvr.Cells[0].Text;
            if (e.CommandName == "iedit")
            {
                Response.Redirect("gl_accounting_setup.aspx?id=" + Global.Encrypt(p_id));
            }
            else if (e.CommandName == "idelete")
            {
                obj_db = new Database();

                // Only @LDGER_ID and @DML_TYPE = 'D' carry the request. The other 21 slots get
                // empty strings or "0" so that all 23 parameters are set.
                spParam = new SqlParameter[23];
                spParam[0] = obj_db.dbParameter("@LEGAL_ENTITY_ID", "0", "Int32", "In");
                spParam[1] = obj_db.dbParameter("@LDGER_ID", p_id, "Int32", "In");
                spParam[2] = obj_db.dbParameter("@LEDGER_NAME", "", "String", "In");
                spParam[3] = obj_db.dbParameter("@LEDGER_DESCRIPTION", "", "String", "In");
                spParam[4] = obj_db.dbParameter("@LEDGER_CATEGORY_CODE", "", "String", "In");
                spParam[5] = obj_db.dbParameter("@CHART_OF_ACCOUNTS_ID", "0", "Int32", "In");
                spParam[6] = obj_db.dbParameter("@CURRENCY_CODE", "0", "String", "In");
                spParam[7] = obj_db.dbParameter("@PERIOD_SET_NAME", "0", "String", "In");
                spParam[8] = obj_db.dbParameter("@ACCOUNTED_PERIOD_TYPE", "", "String", "In");
                spParam[9] = obj_db.dbParameter("@FIRST_LEDGER_PERIOD_NAME", "", "String", "In");
                spParam[10] = obj_db.dbParameter("@RET_EARN_CODE_COMBINATION_ID", "0", "Int32", "In");
                spParam[11] = obj_db.dbParameter("@EFFECTIVE_START_DATE", "", "DateTime", "In");
                spParam[12] = obj_db.dbParameter("@EFFECTIVE_END_DATE", "", "DateTime", "In");
                spParam[13] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[14] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[15] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[16] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[17] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[18] = obj_db.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                spParam[19] = obj_db.dbParameter("@CREATED_BY", "0", "Int32", "In");
                spParam[20] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                spParam[21] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[22] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                // The string this call returns is thrown away. The message and the reload follow
                // once the call returns without throwing.
                obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_ACCOUNTING_SETUP", spParam, 1);
                divmessage.Visible = true;
                lbl_msg.Text = Global.delete_msg;
                // Binding the grid again after the delete removes the deleted row from it in the
                // same response.
                GetAll();
            }
        }
    }
}
