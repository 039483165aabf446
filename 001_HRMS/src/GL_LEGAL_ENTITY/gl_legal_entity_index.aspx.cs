/*
 * Lists legal entities in GridView1 and routes row commands to edit or delete. A visitor without
 * both session ids goes to the login page. The first load calls SP_GETALL_GL_LEGAL_ENTITY with
 * '%', the same procedure the edit form calls with a single id. Edit passes the encrypted
 * first-cell id to gl_legal_entity.aspx, delete runs SP_DML_GL_LEGAL_ENTITY with type 'D' and
 * reloads the grid, and add-new opens the form with no id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
namespace HRMS.GL_LEGAL_ENTITY
{
    public partial class gl_legal_entity_index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // The redirect ends the request by default, so GetAll is not reached without a
                // session.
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
                // '%' stands in place of an id here. The edit form sends one decrypted id to the
                // same procedure and reads only the first row it returns.
                spParam[0] = obj_db.dbParameter("@LEGAL_ENTITY_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_GL_LEGAL_ENTITY", spParam);
                // With no rows the grid is still bound, so after the last delete it no longer shows
                // the earlier data.
                if (ds.Tables.Count > 0)
                {
                    GridView1.DataSource = ds;
                    GridView1.DataBind();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source is cast to LinkButton, and its NamingContainer gives the row
                // that holds it.
                GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                // Cell 0 must hold the entity id, because both the edit and delete branches use
                // this text as the record key.
                string p_id = gvr.Cells[0].Text;
                if (e.CommandName == "iedit")
                {
                    // The id is encrypted for the query string, and gl_legal_entity.aspx decrypts
                    // it in Page_Load into its hidden field.
                    Response.Redirect("gl_legal_entity.aspx?id=" + Global.Encrypt(p_id));
                }
                else if (e.CommandName == "idelete")
                {
                    obj_db = new Database();
                    // This uses the same 26-parameter layout as the form's DML, with the row id in
                    // @LEGAL_ENTITY_ID, 'D' as the type, and empty or "0" values elsewhere.
                    spParam = new SqlParameter[26];
                    spParam[0] = obj_db.dbParameter("@LEGAL_ENTITY_ID", p_id, "Int32", "In");
                    spParam[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                    spParam[2] = obj_db.dbParameter("@LEGAL_ENTITY_NAME", "", "String", "In");
                    spParam[3] = obj_db.dbParameter("@LEGAL_TERRITORY", "", "String", "In");
                    spParam[4] = obj_db.dbParameter("@LEGAL_ENTITY_IDENTIFIER", "0", "Int32", "In");
                    spParam[5] = obj_db.dbParameter("@LEGAL_ENTITY_ADDRESS_ID", "0", "Int32", "In");
                    spParam[6] = obj_db.dbParameter("@ACTIVE_FLAG", "", "String", "In");
                    spParam[7] = obj_db.dbParameter("@REGISTRATION_CODE", "", "String", "In");
                    spParam[8] = obj_db.dbParameter("@REGISTRATION_NUMBER", "0", "Int32", "In");
                    spParam[9] = obj_db.dbParameter("@REGISTRATION_TERRITORY", "", "String", "In");
                    spParam[10] = obj_db.dbParameter("@REGISTRATION_ADDRESS_ID", "0", "Int32", "In");
                    spParam[11] = obj_db.dbParameter("@ESTABILISHMENT_NAME", "", "String", "In");
                    spParam[12] = obj_db.dbParameter("@ESTABILISHMENT_NUMBER", "0", "Int32", "In");
                    spParam[13] = obj_db.dbParameter("@ESTABILISHMENT_ADDRESS_ID", "0", "Int32", "In");
                    spParam[14] = obj_db.dbParameter("@EFFECTIVE_START_DATE", "", "DateTime", "In");
                    spParam[15] = obj_db.dbParameter("@EFFECTIVE_END_DATE", "", "DateTime", "In");
                    spParam[16] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParam[17] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                    spParam[18] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                    spParam[19] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                    spParam[20] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                    spParam[21] = obj_db.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                    spParam[22] = obj_db.dbParameter("@CREATED_BY", "0", "Int32", "In");
                    spParam[23] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    spParam[24] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
                    spParam[25] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                    // The returned string is thrown away, and the message and reload follow once
                    // the call returns without throwing.
                    obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_LEGAL_ENTITY", spParam, 0);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    // Reloads the grid so the deleted row is gone in the same response.
                    GetAll();
                }
            }
            catch (Exception)
            {
                // Rethrowing keeps the original exception for ASP.NET's error handling, including
                // the redirect's ThreadAbortException from the edit branch.
                throw;
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            try
            {
                // The form opens with no id in the query string, so its hidden id is blank and its
                // save inserts a new record.
                Response.Redirect("gl_legal_entity.aspx");
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
