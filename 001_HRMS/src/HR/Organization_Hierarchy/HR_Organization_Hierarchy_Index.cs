/*
 * Lists every organization hierarchy master in a grid and routes to the edit page for adding or
 * editing. Grid row commands read the master id from the row's first cell. Edit redirects with
 * that id encrypted, and delete runs the master procedure in 'D' mode and then rebinds. Every
 * handler catches exceptions into the error panel instead of letting them end the request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.HR.Organization_Hierarchy
{
    public partial class HR_Organization_Hierarchy_Index : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Without both session keys the user is sent to login, and Redirect ends the
                // response, so GetAll does not run.
                if (Session["s_id"] == null || Session["u_id"] == null)
                    Response.Redirect("/Login1.aspx");//re-direct to login page if user as logged off..

                if (!IsPostBack)
                {
                    GetAll();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        void GetAll()
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                // '%' is passed in place of a specific master id, as the listing call that fills
                // the whole grid.
                spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", "%", "String", "In");
                ds = db_obj.Local_GetDataSetSP("sp_getall_HR_HIERARCHY_MASTER", spParam);
                // Both branches bind the same table, so an empty result still rebinds and clears
                // the grid.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds.Tables[0];
                    GridView1.DataBind();
                }
                else
                {
                    GridView1.DataSource = ds.Tables[0];
                    GridView1.DataBind();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                GridViewRow gvrow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                // Cell 0 must hold the master id as plain text, so the grid's column order depends
                // on it.
                string pk = gvrow.Cells[0].Text.ToString();//gets value of edit,delete link row..

                if(e.CommandName == "gedit")
                {
                    Response.Redirect("HR_Organization_Hierarchy.aspx?id=" + Global.Encrypt(pk));
                }
                else if(e.CommandName == "gdelete")
                {
                    pk = gvrow.Cells[0].Text.ToString();//gets value of edit,delete link row..

                    db_obj = new Database();
                    spParam = new SqlParameter[8];
                    // A delete needs only this id and 'D'; the zero and empty values fill the
                    // procedure's other parameters.
                    spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", pk, "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@TYPE", "", "String", "In");
                    spParam[2] = db_obj.dbParameter("@REFERENCE_TYPE_ID", "0", "Int32", "In");
                    spParam[3] = db_obj.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                    spParam[4] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    spParam[5] = db_obj.dbParameter("@CREATED_BY", "0", "Int32", "In");
                    spParam[6] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                    spParam[7] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");

                    ds = db_obj.Local_GetDataSetSP("SP_DML_HR_HIERARCHY_MASTER", spParam);
                    // The grid is rebound after the delete so the list is refreshed before the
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
                // Opened without an id, the edit page starts with an empty hidden id, so its first
                // save inserts.
                Response.Redirect("HR_Organization_Hierarchy.aspx");
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
    }
}
