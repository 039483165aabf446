/*
 * Lists flex aliases in GridView1 and sends each row either to editing or to deletion. Page_Load
 * turns away any request whose session lacks either id, and binds the grid only on the first
 * request. GetAll fetches rows through a stored procedure and binds them to the grid.
 * GridView1_RowCommand takes the id from the clicked row's first cell. It then either redirects to
 * the edit page with that id encrypted, or runs the data procedure in delete mode and rebinds.
 * Failures in either path are caught and their message is shown in diverrmessage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.GL.Alias
{
    public partial class Aliases_Index : System.Web.UI.Page
    {
       
        /// <summary>
        /// Each method that uses these fields recreates them at its start, so nothing carries over
        /// between calls.
        /// </summary>
        Database obj_db;
        System.Data.SqlClient.SqlParameter[] spParam;
        System.Data.DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the response, so nothing below runs for a
            // request missing either session value.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // On postbacks the grid keeps its rows through view state (on by default), which lets
            // RowCommand read cell text without a fresh query.
            if (!IsPostBack)
            {
                GetAll();
            }
        }

        void GetAll()
        {
            try
            {
                obj_db =new Database();
                spParam=new System.Data.SqlClient.SqlParameter[1];
                ds=new System.Data.DataSet();

                // The filter value is a single "%" rather than an id, and the grid shows whatever
                // rows the procedure returns for it.
                spParam[0] = obj_db.dbParameter("@allias_id", "%", "String", "In");
               
                ds = obj_db.Local_GetDataSetSP("SP_GETDATA_FND_SHORTHAND_FLEX_ALIASES", spParam);
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command source is cast to LinkButton, so a command raised by any other control
            // type throws here, outside both try blocks.
            GridViewRow gvRow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "iedit")
            {
                 

                string id = gvRow.Cells[0].Text;
                // The id travels in the query string only in encrypted form.
                Response.Redirect("Alias.aspx?id=" + Global.Encrypt(id));
            }
            else if (e.CommandName == "idelete")
            {
                try
                {
                     
                    obj_db = new Database();

                    string id = gvRow.Cells[0].Text;
                   

                    // Delete sends the full 20-parameter set the procedure takes, but only the id
                    // and the "D" type carry values; every other input is an empty string.
                    spParam = new System.Data.SqlClient.SqlParameter[20];

                    spParam[0] = obj_db.dbParameter("@allias_id", id, "Int32", "In");
                    spParam[1] = obj_db.dbParameter("@id_flex_code", "", "String", "In");
                    spParam[2] = obj_db.dbParameter("@id_flex_num", "", "Int32", "In");
                    spParam[3] = obj_db.dbParameter("@alias_name", "", "String", "In");
                    spParam[4] = obj_db.dbParameter("@last_updated_by", "", "Int32", "In");
                    spParam[5] = obj_db.dbParameter("@created_by", "", "Int32", "In");
                    spParam[6] = obj_db.dbParameter("@last_update_login", "", "Int32", "In");
                    spParam[7] = obj_db.dbParameter("@concatenated_segments", "", "String", "In");
                    spParam[8] = obj_db.dbParameter("@enabled_flag", "", "String", "In");
                    spParam[9] = obj_db.dbParameter("@description", "", "String", "In");
                    spParam[10] = obj_db.dbParameter("@start_date_active", "", "DateTime", "In");
                    spParam[11] = obj_db.dbParameter("@end_date_active", "", "DateTime", "In");
                    spParam[12] = obj_db.dbParameter("@attribute1", "", "String", "In");
                    spParam[13] = obj_db.dbParameter("@attribute2", "", "String", "In");
                    spParam[14] = obj_db.dbParameter("@attribute3", "", "String", "In");
                    spParam[15] = obj_db.dbParameter("@attribute4", "", "String", "In");
                    spParam[16] = obj_db.dbParameter("@attribute5", "", "String", "In");
                    spParam[17] = obj_db.dbParameter("@security_group_id", "", "Int32", "In");
                    spParam[18] = obj_db.dbParameter("@P_OUT", "", "Int32", "Out");
                    spParam[19] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");

                    // The returned string is not used, so success is assumed once the call returns
                    // without throwing.
                    obj_db.ExecuteSP_GetReturnStringVal("SP_DML_FND_SHORTHAND_FLEX_ALIASES", spParam, 0);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    // Rebinding after the delete drops the removed row from the grid.
                    GetAll();
                }
                catch (Exception ex)
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = ex.Message;
                }
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("Alias.aspx");
        }
    }
}
