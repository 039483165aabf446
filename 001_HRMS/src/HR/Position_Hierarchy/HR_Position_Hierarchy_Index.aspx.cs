/*
 * Lists every position hierarchy master and lets the user open one for editing, start a new one,
 * or delete one. The grid is filled on first load by the master stored procedure, called with a
 * '%' wildcard id. It is filled again after each delete. Every handler catches exceptions and
 * shows their text in the error panel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.HR.Position_Hierarchy
{
    public partial class HR_Position_Hierarchy_Index : System.Web.UI.Page
    {
        Database db_obj;
        System.Data.SqlClient.SqlParameter[] spParam;
        DataSet ds = new DataSet();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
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
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        private void GetAll()
        {
            try
            {
                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[1];
                ds = new System.Data.DataSet();
                spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", "%", "String", "In");
                ds = db_obj.Local_GetDataSetSP("sp_getall_HR_POSITION_HIERARCHY_MASTER", spParam);
                // This checks the table count, not the row count, so an empty result is still
                // bound and clears the grid.
                if (ds.Tables.Count > 0)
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

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("HR_Position_Hierarchy.aspx");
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
                // The first cell of the clicked row holds the master id. Edit passes that id
                // encrypted to the form page, which decrypts it into its hidden field.
                GridViewRow rowSelected = (GridViewRow)(((LinkButton)e.CommandSource).NamingContainer);
                string Id = rowSelected.Cells[0].Text.ToString();

                if (e.CommandName == "gedit")
                {
                    Response.Redirect("HR_Position_Hierarchy.aspx?id=" + Global.Encrypt(Id));
                }
                else if (e.CommandName == "gdelete")
                {
                    Id = rowSelected.Cells[0].Text.ToString();
                    db_obj = new Database();
                    // A delete only needs the master id and DML_TYPE 'D'; the other parameters are
                    // fixed zeros or empty strings, and no session user is passed.
                    spParam = new System.Data.SqlClient.SqlParameter[8];
                    spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", Id, "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@TYPE", "", "String", "In");
                    spParam[2] = db_obj.dbParameter("@REFERENCE_TYPE_ID", "0", "Int32", "In");
                    spParam[3] = db_obj.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                    spParam[4] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    spParam[5] = db_obj.dbParameter("@CREATED_BY", "0", "Int32", "In");
                    spParam[6] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                    spParam[7] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                    db_obj.Local_GetDataSetSP("SP_DML_HR_HIERARCHY_MASTER", spParam);
                    // The grid is bound again so the deleted row is gone before the confirmation
                    // appears.
                    GetAll();
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                }
            }
            catch (Exception ex)
            {
                // An error from the delete leaves the grid as it was and shows the exception text.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
      
    }
}
