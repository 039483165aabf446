/*
 * Lists every currency in a grid and routes the user to the currency form for adding or editing. A
 * row's Edit command passes the row's first cell as the code to edit; its Delete command sends the
 * same stored procedure the form uses, with the delete type "D", and then reloads the grid. The
 * session check runs on every request before anything else.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

namespace HRMS.GL.Accounting_Calender
{
    public partial class Fnd_Index : System.Web.UI.Page
    {
        Database db_obj;
        DataSet ds;
        System.Data.SqlClient.SqlParameter[] spParam;



        protected void Page_Load(object sender, EventArgs e)
        {
            // Placed outside the try, so a missing session always redirects before the grid is
            // touched.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            try
            {
                if (!(IsPostBack))
                {
                    getall();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;

            }
        }

        /// <summary>
        /// Fills the grid through the same lookup procedure the currency form uses for a single
        /// code, here given "%" as the code.
        /// </summary>
        private void getall()
        {
            try
            {
                db_obj = new Database();
                ds = new DataSet();
                spParam = new System.Data.SqlClient.SqlParameter[1];
                spParam[0] = db_obj.dbParameter("@currency_code", "%", "String", "In");
               ds = db_obj.Local_GetDataSetSP("SP_GET_FND_CURRENCIES", spParam);
               
                // Checks only for a returned table, not for rows, so an empty result still binds
                // and shows an empty grid.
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
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source must be a LinkButton; its naming container is the grid row,
                // whose first cell must hold the currency code for both commands.
                GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                if (e.CommandName == "gEdit")
                {
                    String cid = gvr.Cells[0].Text.ToString();
                    Response.Redirect("Fnd_Curruncies.aspx?action=edit&id=" + cid);
                }
                else if (e.CommandName == "gDelete")
                {
                    String cid = gvr.Cells[0].Text.ToString();

                    db_obj = new Database();
                    // The delete reuses the full 23-parameter layout of the save procedure: only
                    // the code, the audit values and the "D" type carry data, and every other
                    // field is sent empty.
                    spParam = new System.Data.SqlClient.SqlParameter[23];
                    spParam[0] = db_obj.dbParameter("@CURRENCY_CODE",cid, "String", "In");
                    spParam[1] = db_obj.dbParameter("@NAME", "", "String", "In");
                    spParam[2] = db_obj.dbParameter("@DESCRIPTION", "", "String", "In");
                    spParam[3] = db_obj.dbParameter("@ISSUING_TERRITORY_CODE", "", "String", "In");
                    spParam[4] = db_obj.dbParameter("@SYMBOL", "", "String", "In");
                    spParam[5] = db_obj.dbParameter("@PRECISION", "", "Int32", "In");
                    spParam[6] = db_obj.dbParameter("@EXTENDED_PRECISION", "", "Int32", "In");
                    spParam[7] = db_obj.dbParameter("@MINIMUM_ACCOUNTABLE_UNIT", "", "Int32", "In");
                    spParam[8] = db_obj.dbParameter("@DERIVE_TYPE", "", "String", "In");
                    spParam[9] = db_obj.dbParameter("@DERIVE_FACTOR", "", "Int32", "In");
                    spParam[10] = db_obj.dbParameter("@START_DATE_ACTIVE", "", "DateTime", "In");
                    spParam[11] = db_obj.dbParameter("@END_DATE_ACTIVE", "", "DateTime", "In");
                    spParam[12] = db_obj.dbParameter("@ENABLED_FLAG", "", "String", "In");
                    spParam[13] = db_obj.dbParameter("@CURRENCY_FLAG", "", "String", "In");                    
                    spParam[14] = db_obj.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParam[15] = db_obj.dbParameter("@ATTRIBUTE2", "", "String", "In");
                    spParam[16] = db_obj.dbParameter("@ATTRIBUTE3", "", "String", "In");
                    spParam[17] = db_obj.dbParameter("@ATTRIBUTE4", "", "String", "In");
                    spParam[18] = db_obj.dbParameter("@ATTRIBUTE5", "", "String", "In");
                    spParam[19] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["s_id"].ToString(), "Int32", "In");
                    spParam[20] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParam[21] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
                    spParam[22] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                    db_obj.ExecuteSP_NoReturnVal("SP_DML_FND_CURRENCIES", spParam);

                    // Reloads the grid from the database after the delete, so the removed row
                    // disappears before the message is shown.
                    getall();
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
                // Opens the form in insert mode, where the code and name can be edited.
                Response.Redirect("Fnd_Curruncies.aspx?action=insert");
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;

            }

        }
    }
}
