/*
 * Lists provident-fund account opening records in a grid and sends the user to the edit page.
 * Every row command reads the account id from the row's first cell. "g_edit" redirects with that
 * id encrypted in the query string. "g_delete" calls the same stored procedure the edit page uses
 * for saves, with the "D" flag, and then reloads the grid.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace HRMS
{
    public partial class PF_account_opening_Index : System.Web.UI.Page
    {
        Database db_obj;
        DataSet ds = new DataSet();
        SqlParameter[] spParam;
        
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

        private void GetAll()
        {
            db_obj = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();

            // Sends "%" where the edit page sends a single account id to the same procedure.
            spParam[0] = db_obj.dbParameter("@ACCOUNT_ID", "%", "String", "In");
            spParam[1] = db_obj.dbParameter("@Date", Global.sysdate, "DateTime", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GETALL_PF_ACCOUNT_OPENING", spParam);
            // This checks only that a table came back, so an empty table is still bound and clears
            // the grid.
            if (ds.Tables.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("PF_account_opening.aspx");

            }
            catch (Exception Err)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = Err.Message;
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            LinkButton lnkbtn = e.CommandSource as LinkButton;
            GridViewRow gvr = lnkbtn.NamingContainer as GridViewRow;
            string id = gvr.Cells[0].Text;
            if (e.CommandName == "g_edit")
            {
                // Global.Encrypt here pairs with the Global.Decrypt call in PF_account_opening's
                // Page_Load.
                Response.Redirect("PF_account_opening.aspx?id=" + Global.Encrypt(id));
                return;
            }
            if (e.CommandName == "g_delete")
            {
                db_obj = new Database();
                // Only the id matters for a delete, so every other field gets a fixed zero or
                // empty date. This list has 16 entries and no @ACCOUNT_CODE, so @P_OUT sits at
                // index 11 instead of 12 as on the edit page. The index passed below matches that
                // position.
                spParam = new SqlParameter[16];
                spParam[0] = db_obj.dbParameter("@ACCOUNT_ID", id, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@EMPLOYEE_ID", "0", "Int32", "In");
                spParam[2] = db_obj.dbParameter("@BASIC_SALARY", "0", "Double", "In");
                spParam[3] = db_obj.dbParameter("@EMPLOYEER_CONTRIBUTION", "0", "Double", "In");
                spParam[4] = db_obj.dbParameter("@EMPLOYEE_CONTRIBUTION", "0", "Double", "In");
                spParam[5] = db_obj.dbParameter("@EFFECTIVE_FROM_DATE", "", "DateTime", "In");
                spParam[6] = db_obj.dbParameter("@EFFECTIVE_TO_DATE", "", "DateTime", "In");
                spParam[7] = db_obj.dbParameter("@EMPLOYEER_OPENING_BALANCE", "0", "Double", "In");
                spParam[8] = db_obj.dbParameter("@EMPLOYEE_OPENING_BALANCE", "0", "Double", "In");
                spParam[9] = db_obj.dbParameter("@PROFIT_BALANCE", "0", "Double", "In");
                spParam[10] = db_obj.dbParameter("@LOAN_OPENING", "0", "Double", "In");
                spParam[11] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[12] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                spParam[13] = db_obj.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                spParam[14] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                spParam[15] = db_obj.dbParameter("@CREATED_BY", "0", "Int32", "In");
                id = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PF_ACCOUNT_OPENING", spParam,11);

                // Reloading makes the deleted row disappear from the grid.
                GetAll();
            }
        }
    }
}
