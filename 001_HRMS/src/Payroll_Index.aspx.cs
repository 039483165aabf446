/*
 * Lists the signed-in user's payroll records in a grid and handles the edit and delete commands
 * raised from its rows. Page_Load checks the session, then on the first request wires the New link
 * and fills the grid through get_all. grd_RowCommand takes the payroll id from the first cell of
 * the clicked row. Edit redirects with that id encrypted; delete runs the DML procedure in delete
 * mode and then calls get_all again to rebind the grid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
namespace HRMS
{
    public partial class Payroll_Index : System.Web.UI.Page
    {
        /// <summary>
        /// These fields are shared by get_all and grd_RowCommand and rebuilt at each use. Because
        /// get_all replaces and then nulls them, the delete branch must finish with them before it
        /// refreshes.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both keys are required: u_id filters the list and fills the audit parameters on
            // delete, and s_id is sent as LAST_UPDATE_LOGIN.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!this.IsPostBack)
            {
                // The New link opens PAY_PAYROLLS.aspx with no id query, while edit opens the same
                // page with an encrypted id.
                aNew.Attributes.Add("onclick", "return document.location.href='" + "PAY_PAYROLLS.aspx" + "'");
                // The grid is bound only on the first request; on postbacks it is rebound only
                // after a delete.
                get_all();
            }
        }
        //-- Get Records for Display
        void get_all()
        {
            try
            {
                obj_db = new Database(); ds = new DataSet(); spParams = new SqlParameter[2];
                // The literal "%" is passed as the payroll id together with the session user id,
                // so the procedure decides which rows come back for that user.
                spParams[0] = obj_db.dbParameter("@PAYROLL_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                // Only the first table of the result is used; if the call fails or returns no
                // table, the error is caught below.
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PAY_PAYROLLS", spParams);

                // With no rows the grid is still rebound to the empty table, so after the last
                // payroll is deleted the rows bound before are cleared.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                else
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                obj_db = null; ds = null; spParams = null;
            }
            catch (Exception ex)
            {
                // Only the label text is set here; this handler does not change diverrorMessage's
                // visibility.
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source is cast to LinkButton. A command raised by any other control
                // type throws here and ends in the catch block.
                GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                int gViewIndex = row.RowIndex;
                // The id is the rendered text of the row's first cell. For example, a row showing
                // 12 gives gCode "12".
                String gCode = grd.Rows[gViewIndex].Cells[0].Text.ToString();

                if (e.CommandName == "gEdit")
                {
                    // The edit target receives the id through Global.Encrypt rather than as plain
                    // text.
                    Response.Redirect("PAY_PAYROLLS.aspx?id=" + Global.Encrypt(gCode));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // Forty-one parameters are built in the order the procedure expects, and the
                    // last slot, index 40, is the output.
                    spParams = new SqlParameter[41];
                    ds = new DataSet();

                    // Only the id, the DML type and the three audit values carry data. Every other
                    // slot passes an empty string, because DBNull.Value.ToString() returns
                    // String.Empty, the same as the "" literals.
                    spParams[0] = obj_db.dbParameter("@PAYROLL_ID", gCode, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                    spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                    spParams[3] = obj_db.dbParameter("@DEFAULT_PAYMENT_METHOD_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[4] = obj_db.dbParameter("@BUSINESS_GROUP_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[5] = obj_db.dbParameter("@CONSOLIDATION_SET_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", "", "Int32", "In");
                    spParams[7] = obj_db.dbParameter("@SUSPENSE_ACCOUNT_KEYFLEX_ID", "", "Int32", "In");
                    spParams[8] = obj_db.dbParameter("@GL_SET_OF_BOOKS_ID", "", "Int32", "In");
                    spParams[9] = obj_db.dbParameter("@SOFT_CODING_KEYFLEX_ID", "", "Int32", "In");
                    spParams[10] = obj_db.dbParameter("@PERIOD_TYPE", System.DBNull.Value.ToString(), "String", "In");
                    spParams[11] = obj_db.dbParameter("@ORGANIZATION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[12] = obj_db.dbParameter("@CUT_OFF_DATE_OFFSET", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[13] = obj_db.dbParameter("@DIRECT_DEPOSIT_DATE_OFFSET", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[14] = obj_db.dbParameter("@FIRST_PERIOD_END_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                    spParams[15] = obj_db.dbParameter("@NEGATIVE_PAY_ALLOWED_FLAG", System.DBNull.Value.ToString(), "String", "In");
                    spParams[16] = obj_db.dbParameter("@NUMBER_OF_YEARS", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[17] = obj_db.dbParameter("@PAY_ADVICE_DATE_OFFSET", "", "Int32", "In");
                    spParams[18] = obj_db.dbParameter("@PAY_DATE_OFFSET", "", "Int32", "In");
                    spParams[19] = obj_db.dbParameter("@PAYROLL_NAME", System.DBNull.Value.ToString(), "String", "In");
                    spParams[20] = obj_db.dbParameter("@ATTRIBUTE1", System.DBNull.Value.ToString(), "String", "In");
                    spParams[21] = obj_db.dbParameter("@ATTRIBUTE2", System.DBNull.Value.ToString(), "String", "In");
                    spParams[22] = obj_db.dbParameter("@ATTRIBUTE3", System.DBNull.Value.ToString(), "String", "In");
                    spParams[23] = obj_db.dbParameter("@ATTRIBUTE4", System.DBNull.Value.ToString(), "String", "In");
                    spParams[24] = obj_db.dbParameter("@ATTRIBUTE5", System.DBNull.Value.ToString(), "String", "In");
                    // The session user id fills both LAST_UPDATED_BY and CREATED_BY.
                    spParams[25] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[26] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[27] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[28] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
                    spParams[29] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
                    spParams[30] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
                    spParams[31] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
                    spParams[32] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
                    spParams[33] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
                    spParams[34] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
                    spParams[35] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
                    spParams[36] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
                    spParams[37] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
                    spParams[38] = obj_db.dbParameter("@balance_account", "", "String", "In");
                    // "D" selects the delete path of the DML procedure.
                    spParams[39] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    spParams[40] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                    // The output parameter at index 40 is read back as a string into gCode.
                    gCode = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_PAYROLLS", spParams, 40);

                    // The success panel is shown only if the procedure call returned without
                    // throwing. The refresh that follows rebinds the grid, and get_all binds even
                    // an empty table, so the deleted row disappears.
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;

                    //--refresh
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // The success panel is hidden so it cannot appear alongside the error panel in the
                // same response.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    }
}
