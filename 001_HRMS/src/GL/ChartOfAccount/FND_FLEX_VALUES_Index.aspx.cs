/*
 * Lists chart-of-accounts structures from SP_GETALL_GL_STRUCTURE in GridView1 and handles its row
 * commands. "iedit" sends the row's encrypted id to COA_structure.aspx. "idelete" runs
 * SP_DML_GL_STRUCTURE in delete mode and then rebinds the grid.
 */
#region NameSpaces
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
#endregion
namespace HRMS.GL.ChartOfAccount
{
    public partial class FND_FLEX_VALUES_Index : System.Web.UI.Page
    {
        #region Objectec declaration
        /// <summary>
        /// Replaced on each call, so these hold only the latest query's objects.
        /// </summary>
        Database db_obj;
        System.Data.SqlClient.SqlParameter[] spParam;
        System.Data.DataSet ds = new System.Data.DataSet();
        #endregion
        #region Page Load Method
        protected void Page_Load(object sender, EventArgs e)
        {
            #region Session Check
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Response.Redirect(url) ends the response, so nothing below runs without both
                // session values.
                Response.Redirect("/Login1.aspx");
            }
            #endregion
            if (!IsPostBack)
            {
                // The grid is bound only on first load; on postback its rows come back from view
                // state, which is where row commands find them.
                GetAll();
            }
        }
        #endregion
        #region Get All Details
        private void GetAll()
        {
            try
            {
                db_obj = new Database();
                ds = new System.Data.DataSet();
                spParam = new System.Data.SqlClient.SqlParameter[1];
                // "%" is the SQL LIKE wildcard, and the grid shows whatever rows the procedure
                // returns for it.
                spParam[0] = db_obj.dbParameter("@structure_id", "%", "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_GETALL_GL_STRUCTURE", spParam);
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        #region Manupulationg the Grid
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Every command must come from a LinkButton inside a grid row. Its naming container is
            // that row, whose first cell holds the structure id as text.
            GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
           
            #region Edit Row
            if (e.CommandName == "iedit")
            {
                string id = gvr.Cells[0].Text;
                Response.Redirect("COA_structure.aspx?id=" + Global.Encrypt(id));
            }
            #endregion
            #region Delete Row
            if (e.CommandName == "idelete")
            {
                try
                {
                    db_obj = new Database();                   
                    // The procedure takes all thirteen parameters even for a delete, but only the
                    // id and the user and session ids carry values. Array slots, not line order,
                    // set the positions, so slot 12 being filled first changes nothing.
                    spParam = new System.Data.SqlClient.SqlParameter[13];
                    spParam[0] = db_obj.dbParameter("@STRUCTURE_ID", gvr.Cells[0].Text, "Int32", "In");
                    spParam[12] = db_obj.dbParameter("@BUSINESS_GROUP_ID", "", "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@STRUCTURE_CODE", "", "String", "In");
                    spParam[2] = db_obj.dbParameter("@STRUCTURE_TITLE", "", "String", "In");
                    spParam[3] = db_obj.dbParameter("@STATUS", "", "String", "In");
                    spParam[4] = db_obj.dbParameter("@DESCRIPTION", "", "String", "In");
                    spParam[5] = db_obj.dbParameter("@EFFECTIVE_START_DATE", "", "DateTime", "In");
                    spParam[6] = db_obj.dbParameter("@EFFECTIVE_END_DATE", "", "DateTime", "In");
                    spParam[7] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParam[8] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParam[9] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParam[10] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                    spParam[11] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                    // The returned string is discarded; the index 0 points at @STRUCTURE_ID.
                    db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_STRUCTURE", spParam, 0);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    // Rebinding removes the deleted row from the grid. If the procedure throws,
                    // the catch shows the message and the grid stays as it was.
                    GetAll();
                }
                catch (Exception ex)
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = ex.Message;
                }

            }
            #endregion
        }
        #endregion
        #region Add New Btly
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("COA_structure.aspx");
        }
        #endregion
    }
}
