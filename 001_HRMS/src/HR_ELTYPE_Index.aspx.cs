/*
 * Lists pay element types in a grid and handles the grid's edit and delete commands. Page_Load
 * sends a user without both session ids to the login page. On the first request it wires the New
 * link and fills the grid through get_all. grd_RowCommand reads the id from the first cell of the
 * clicked row. Edit redirects with that id encrypted, while delete runs the DML procedure, shows
 * the delete message and calls get_all again so the grid is rebuilt. The obj_db, ds and spParams
 * fields are shared by both methods and are set back to null at the end of get_all.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public class HR_ELTYPE_Index : System.Web.UI.Page
    {
        /// <summary>
        /// Shared working fields. Each operation creates them afresh, and get_all sets them to null
        /// once the grid is bound, so no value carries over between calls.
        /// </summary>
        private Database obj_db;
        private SqlParameter[] spParams;
        private DataSet ds;
        protected System.Web.UI.HtmlControls.HtmlAnchor aNew;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected GridView grd;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session values are read later as the user and login ids of the database calls,
            // so a request missing either goes to the login page. Response.Redirect with one
            // argument ends the response here.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Only the first request wires the link and loads the grid. On postbacks the grid
            // keeps its own state, and grd_RowCommand reloads it after a delete.
            if (!IsPostBack)
            {
                string url_str = "PAY_ELEMENT_TYPES.aspx";
                // The handler sends the browser to the editor page with no id query value.
                // Attributes on HTML controls are kept in view state, so setting this on the first
                // load is enough.
                aNew.Attributes.Add("onclick", "return document.location.href='" + url_str + "'");
                get_all();
            }

        }
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                // Two inputs: '%' fills the element type id slot instead of a single id, and the
                // current user id comes from the session.
                spParams = new SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", "%", "String", DBParam.In);
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", DBParam.In);
                // The stored procedure's result replaces the DataSet created just above.
                ds = obj_db.Local_GetDataSetSP("SP_GET_PAY_ELEMENT_TYPES", spParams);
                // The grid is bound even when no row comes back. With an empty result
                // the grid is cleared.
                if (ds.Tables.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                // Released after binding. The delete branch of grd_RowCommand relies on this
                // method to rebuild and then clear the shared fields.
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                // Any failure is shown as text on the error label instead of propagating,
                // including a missing u_id session value or a failed procedure call.
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source must be a LinkButton inside a grid row. Its NamingContainer
                // is that row, whose RowIndex locates it in grd.Rows. Any other control makes the
                // cast throw and ends in the catch block.
                int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                // The rendered text of the first column is taken as the element type id, so the
                // grid's first column must hold it.
                string id = grd.Rows[index].Cells[0].Text;
                if (e.CommandName == "gEdit")
                {
                    // The id travels in the id query value after passing through Global.Encrypt.
                    Response.Redirect("~/PAYROLL/Element Type/PAY_ELEMENT_TYPES.aspx?id=" + Global.Encrypt(id));

                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // The array has 65 slots. Only the id, the audit user and login ids, DML_TYPE
                    // and the output slot carry real values. Every other slot is sent as
                    // DBNull.Value.ToString(), which is an empty string, or as a literal empty
                    // string.
                    spParams = new SqlParameter[65];
                    ds = new DataSet();
                    spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", id, "Int32", DBParam.In);
                    spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[2] = obj_db.dbParameter("@LEGISLATION_CODE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[3] = obj_db.dbParameter("@INPUT_CURRENCY_CODE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[4] = obj_db.dbParameter("@OUTPUT_CURRENCY_CODE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[5] = obj_db.dbParameter("@CLOSED_FOR_ENTRY_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[6] = obj_db.dbParameter("@ADDITIONAL_ENTRY_ALLOWED_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[7] = obj_db.dbParameter("@INDIRECT_ONLY_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[8] = obj_db.dbParameter("@ADJUSTMENT_ONLY_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[9] = obj_db.dbParameter("@MULTIPLE_ENTRIES_ALLOWED_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[10] = obj_db.dbParameter("@MULTIPLY_VALUE_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[11] = obj_db.dbParameter("@PROCESS_IN_RUN_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[12] = obj_db.dbParameter("@STANDARD_LINK_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[13] = obj_db.dbParameter("@PROCESSING_TYPE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[14] = obj_db.dbParameter("@QUALIFYING_UNITS", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[15] = obj_db.dbParameter("@QUALIFYING_UNIT_NAME", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[16] = obj_db.dbParameter("@POST_TERMINATION_RULE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[17] = obj_db.dbParameter("@ELEMENT_NAME", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[18] = obj_db.dbParameter("@BASE_ELEMENT_NAME", "", "String", DBParam.In);
                    spParams[19] = obj_db.dbParameter("@PROCESSING_PRIORITY", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[20] = obj_db.dbParameter("@DESCRIPTION", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[21] = obj_db.dbParameter("@EFFECTIVE_START_DATE", DBNull.Value.ToString(), "DateTime", DBParam.In);
                    spParams[22] = obj_db.dbParameter("@EFFECTIVE_END_DATE", DBNull.Value.ToString(), "DateTime", DBParam.In);
                    spParams[23] = obj_db.dbParameter("@LEGISLATION_SUBGROUP", "", "String", DBParam.In);
                    spParams[24] = obj_db.dbParameter("@QUALIFYING_AGE", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[25] = obj_db.dbParameter("@QUALIFYING_LENGTH_OF_SERVICE", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[26] = obj_db.dbParameter("@REPORTING_NAME", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[27] = obj_db.dbParameter("@ATTRIBUTE1", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[28] = obj_db.dbParameter("@ATTRIBUTE2", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[29] = obj_db.dbParameter("@ATTRIBUTE3", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[30] = obj_db.dbParameter("@ATTRIBUTE4", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[31] = obj_db.dbParameter("@ATTRIBUTE5", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[32] = obj_db.dbParameter("@FORMULA_NAME", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[33] = obj_db.dbParameter("@FORMULA_ID", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[34] = obj_db.dbParameter("@CLASSIFICATION_NAME", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[35] = obj_db.dbParameter("@DEFAULT_LOW_PRIORITY", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[36] = obj_db.dbParameter("@DEFAULT_HIGH_PRIORITY", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[37] = obj_db.dbParameter("@CLASSIFICATION_ID", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[38] = obj_db.dbParameter("@NON_PAYMENTS_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[39] = obj_db.dbParameter("@BALANCE_INITIALIZATION_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[40] = obj_db.dbParameter("@COMMENT_ID", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[41] = obj_db.dbParameter("@BENEFIT_CLASSIFICATION_ID", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[42] = obj_db.dbParameter("@THIRD_PARTY_PAY_ONLY_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[43] = obj_db.dbParameter("@RETRO_SUMM_ELE_ID", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[44] = obj_db.dbParameter("@D_RETRO_SUMM_ELE_NAME", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[45] = obj_db.dbParameter("@PROCESS_MODE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[46] = obj_db.dbParameter("@GROSSUP_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[47] = obj_db.dbParameter("@SEPARATE_PAYMENT", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[48] = obj_db.dbParameter("@PROCESS_SEPARATE_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[49] = obj_db.dbParameter("@ADVANCE_INDICATOR", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[50] = obj_db.dbParameter("@ADVANCE_PAYABLE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[51] = obj_db.dbParameter("@ADVANCE_DEDUCTION", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[52] = obj_db.dbParameter("@PROCESS_ADVANCE_ENTRY", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[53] = obj_db.dbParameter("@CREATOR_TYPE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[54] = obj_db.dbParameter("@FREQ_RULE_ENABLED", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[55] = obj_db.dbParameter("@ONCE_EACH_PERIOD_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[56] = obj_db.dbParameter("@TIME_DEFINITION_TYPE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[57] = obj_db.dbParameter("@TIME_DEFINITION_ID", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[58] = obj_db.dbParameter("@ADVANCE_ELEMENT_TYPE_ID", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[59] = obj_db.dbParameter("@DEDUCTION_ELEMENT_TYPE_ID", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[60] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", DBParam.In);
                    spParams[61] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", DBParam.In);
                    spParams[62] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", DBParam.In);
                    // 'D' is the DML type sent for this delete command.
                    spParams[63] = obj_db.dbParameter("@DML_TYPE", "D", "char", DBParam.In);
                    spParams[64] = obj_db.dbParameter("@POUT", "0", "Int32", DBParam.Out);
                    // The 64 passed here is the index of the @POUT output slot. If parameters are
                    // added or removed, the array size, that slot and this index must stay in
                    // step.
                    id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_TYPES", spParams, 64);
                    divMessage.Visible = true;
                    // The success message is shown before the reload, so it appears together with
                    // the refreshed grid.
                    lblMessage.Text = Global.delete_msg;
                    // Rebinding after the delete drops the deleted row from the grid. get_all also
                    // clears the shared fields again.
                    get_all();

                }
            }
            catch (Exception ex)
            {
                // On failure the success block is hidden and the error block shown, so a message
                // left from an earlier delete does not remain visible.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    }
}
