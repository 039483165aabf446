/*
 * Lists the payroll consolidation sets for the session user in a grid, and handles the edit and
 * delete commands on each row. Page_Load sends requests that lack a login to the login page. On
 * first load it wires the New button and fills the grid. get_all is the shared refresh, and the
 * delete command calls it again afterwards. The edit command passes the row's id, encrypted, to
 * PAY_CONSOLIDATION_SETS.aspx. That page decrypts the id into its hidden field, which puts it into
 * update mode.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace HRMS
{
    public partial class Consolidation_Set_Index : System.Web.UI.Page
    {
        /// <summary>
        /// These fields hold only scratch objects for one call: get_all creates them on entry and
        /// sets them back to null after binding.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are needed because get_all and the delete read Session["u_id"].
            // Response.Redirect ends the request here, so the code below never runs without them.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // The button navigates in the browser, so no postback occurs. With no id in the
                // query string, the edit page starts in insert mode.
                string abc = "PAY_CONSOLIDATION_SETS.aspx";
                aNew.Attributes.Add("onclick", "return document.location.href='" + abc + "'");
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
                // The id slot gets "%" instead of one id. The edit page calls the same procedure
                // with a single id.
                spParams[0] = obj_db.dbParameter("@CONSOLIDATION_SET_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_PAY_CONSOLIDATION_SETS", spParams);

                // The grid is bound whenever a table comes back, even with no rows, so it never
                // keeps rows it showed before.
                if (ds.Tables.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }

                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception exe)
            {
                lblerrorMessage.Text = "Application Error :" + exe.Message;
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The clicked LinkButton's NamingContainer is its GridViewRow, which gives the row
                // index. The id is the text of the first cell, so that column must stay first and
                // hold the plain id.
                GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                int index = row.RowIndex;
                string s_id = grd.Rows[index].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    // The id is encrypted with Global.Encrypt so that the edit page's
                    // Global.Decrypt can restore it.
                    Response.Redirect("~/PAYROLL/Consolidation Set/PAY_CONSOLIDATION_SETS.aspx?id=" + Global.Encrypt(s_id));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // Only the id and the "D" DML type come from the row. Every other input is an
                    // empty string, since DBNull.Value.ToString() also returns an empty string.
                    spParams = new SqlParameter[9];
                    ds = new DataSet();
                    spParams[0] = obj_db.dbParameter("@CONSOLIDATION_SET_ID", s_id, "Int32", "In");

                    spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "", "Int32", "In");
                    spParams[2] = obj_db.dbParameter("@CONSOLIDATION_SET_NAME", "", "String", "In");
                    spParams[3] = obj_db.dbParameter("@COMMENTS", "", "String", "In");

                    spParams[4] = obj_db.dbParameter("@LAST_UPDATED_BY", DBNull.Value.ToString(), "Int32", "In");
                    spParams[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", DBNull.Value.ToString(), "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@CREATED_BY", DBNull.Value.ToString(), "Int32", "In");

                    spParams[7] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    spParams[8] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                    // The last argument, 8, is the slot of the @POUT output parameter.
                    s_id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_CONSOLIDATION_SETS", spParams, 8);

                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // Rebinding after the delete drops the removed row from the grid.
                    get_all();
                }
            }
            catch (Exception ex)
            {
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

    }
}
