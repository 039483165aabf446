/*
 * Lists organization-manager records in a grid and handles the actions on each row. The grid is
 * filled from sp_getall_ORGANIZATION_MANAGER on first load and again after every delete. The edit
 * command redirects to Organization_manager.aspx with the row's id encrypted in the query string.
 * Delete calls the same DML procedure the edit page uses, with type D. Add New opens the edit page
 * with no id, which leads that page to insert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace HRMS.HR.Organization_Manager
{
    public partial class Organization_manager_Index : System.Web.UI.Page
    {

        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds = new DataSet();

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

        void GetAll()
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                // '%' is passed in place of a single id; the edit page passes one decrypted id to
                // the same procedure.
                spParam[0] = db_obj.dbParameter("@ORRGANIZATION_MANAGER_ID", "%", "String", "In");
                ds = db_obj.Local_GetDataSetSP("sp_getall_ORGANIZATION_MANAGER", spParam);
                // The check is for a table, not for rows, so an empty result still binds and
                // clears the grid.
                if (ds.Tables.Count > 0)
                {
                    GridView1.DataSource = ds.Tables[0];
                    GridView1.DataBind();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible= true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Every command comes from a LinkButton inside a row; its NamingContainer is that
                // GridViewRow, and cell 0 must hold the record id as text.
                GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
               
                string id = row.Cells[0].Text.ToString();

                if (e.CommandName == "gedit")
                {
                    // The id is encrypted for the query string, and the edit page decrypts it with
                    // Global.Decrypt.
                    Response.Redirect("Organization_manager.aspx?id=" + Global.Encrypt(id));
                }

                else if (e.CommandName == "gdelete")
                {
                    id = row.Cells[0].Text.ToString();
                    db_obj = new Database();
                    spParam = new SqlParameter[10];
                    // Only the id and D carry row data here; the other slots are filled with zero
                    // or empty values so the array has the same ten parameters the edit page
                    // sends.
                    spParam[0] = db_obj.dbParameter("@ORRGANIZATION_MANAGER_ID", id, "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@ORGANIZATION_ID", "0", "Int32", "In");
                    spParam[2] = db_obj.dbParameter("@PERSON_ID", "0", "Int32", "In");
                    spParam[3] = db_obj.dbParameter("@EFFECTIVE_START_DATE", "", "DateTime", "In");
                    spParam[4] = db_obj.dbParameter("@EFFECTIVE_end_DATE", "", "DateTime", "In");
                    spParam[5] = db_obj.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                    spParam[6] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    spParam[7] = db_obj.dbParameter("@CREATED_BY", "0", "Int32", "In");
                    spParam[8] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                    spParam[9] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                    db_obj.Local_GetDataSetSP("SP_DML_ORGANIZATION_MANAGER", spParam);

                    // Rebinding after the delete removes the deleted row from the grid before the
                    // message is shown.
                    GetAll();
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("Organization_manager.aspx");
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
    }
}
