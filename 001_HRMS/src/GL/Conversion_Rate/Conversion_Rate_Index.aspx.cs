/*
 * Lists every daily conversion rate from SP_GET_GL_DAILY_CONVERSION_RATE in GridView1 and sends
 * the user to Conversion_rate.aspx to add or edit one. Page_Load turns away any request whose
 * session lacks s_id or u_id. It binds the grid only on the first load, and a postback rebinds it
 * only after a delete. A row's gEdit command redirects with that row's id encrypted in the query
 * string. A row's gDelete command calls the DML procedure with type "D" and then rebinds. Any
 * exception is shown in lbl_err_msg by making diverrmessage visible.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace HRMS.GL.Conversion_Rate
{
    public class Conversion_Rate : System.Web.UI.Page
    {
        /// <summary>
        /// Scratch state shared by GetAll and the delete branch; each use replaces it, and each
        /// request gets a new page instance, so nothing here outlives one request.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        protected ScriptManager scriptManager;
        protected UpdatePanel upMain;
        protected Button btn_addnew;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        protected GridView GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be set; if either is missing, the user is sent to the login
            // page before the grid is read.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                GetAll();
            }
        }

        #region Methods
        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                // The procedure is given "%" in place of a row id; the edit page's grid asks for
                // its full list the same way.
                spParam[0] = obj_db.dbParameter("@Conversion_rate_id", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_GL_DAILY_CONVERSION_RATE", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds.Tables[0];
                    GridView1.DataBind();
                }
                else
                {
                    // With no rows, binding a null source clears the grid instead of leaving rows
                    // from an earlier bind.
                    GridView1.DataSource = null;
                    GridView1.DataBind();
                }
            }
            catch (Exception exp)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = exp.Message;
            }
        }
        #endregion

        #region Events
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command must come from a LinkButton inside a grid row; its NamingContainer
                // is that row, and cell 0 holds the row id.
                GridViewRow selectedRow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                String Id = selectedRow.Cells[0].Text.ToString();

                if (e.CommandName == "gEdit")
                {
                    // The id goes through Global.Encrypt before it enters the query string under
                    // the key "id".
                    Response.Redirect("Conversion_rate.aspx?id=" + Global.Encrypt(Id));
                }
                else if (e.CommandName == "gDelete")
                {
                    Id = selectedRow.Cells[0].Text.ToString();
                    obj_db = new Database();
                    spParam = new SqlParameter[21];
                    ds = new DataSet();
                    // Only the id and @DML_TYPE carry values; every other field the procedure
                    // takes is sent blank with its declared type.
                    spParam[0] = obj_db.dbParameter("@Conversion_rate_id", Id, "Int32", "In");
                    spParam[1] = obj_db.dbParameter("@FROM_CURRENCY", "", "String", "In");
                    spParam[2] = obj_db.dbParameter("@TO_CURRENCY", "", "String", "In");
                    spParam[3] = obj_db.dbParameter("@CONVERSION_DATE", "", "DateTime", "In");
                    spParam[4] = obj_db.dbParameter("@CONVERSION_TYPE", "", "String", "In");
                    spParam[5] = obj_db.dbParameter("@CONVERSION_RATE", "", "Int32", "In");
                    spParam[6] = obj_db.dbParameter("@STATUS_CODE", "", "String", "In");
                    spParam[7] = obj_db.dbParameter("@CREATED_BY", "", "Int32", "In");
                    spParam[8] = obj_db.dbParameter("@LAST_UPDATED_BY", "", "Int32", "In");
                    spParam[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "", "Int32", "In");
                    spParam[10] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
                    spParam[11] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParam[12] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                    spParam[13] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                    spParam[14] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                    spParam[15] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                    spParam[16] = obj_db.dbParameter("@RATE_SOURCE_CODE", "", "String", "In");
                    spParam[17] = obj_db.dbParameter("@show_inverse_conversion_rate", "", "Int32", "In");
                    spParam[18] = obj_db.dbParameter("@show_conversion_rate", "", "Int32", "In");
                    spParam[19] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                    spParam[20] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    obj_db.ExecuteSP_NoReturnVal("SP_DML_GL_DAILY_CONVERSION_RATE", spParam);
                    // Reading the list again makes the deleted row drop out of the grid.
                    GetAll();
                }
            }
            catch (Exception exp)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = exp.Message;
            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            // Opens the edit page without an id.
            Response.Redirect("Conversion_rate.aspx");
        }
        #endregion
    }
}
