/*
 * Lists tax records in a grid and lets a signed-in user open one for editing, start a new one, or
 * delete one. On the first request, GetAll loads rows through a stored procedure and binds them to
 * the grid, and later postbacks do not reload them. A row command reads the tax id from a hidden
 * field in the clicked row. Edit sends that id, encrypted, to Taxes.aspx. Delete runs Taxes_Delete
 * and then calls GetAll again, so the grid matches the database before the confirmation is shown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace HRMS.EBTax
{
    public class TaxesIndex : System.Web.UI.Page
    {
        /// <summary>
        /// GetAll and Taxes_Delete each assign a new Database, parameter array and DataSet to these
        /// fields before use, so no value from an earlier call is read again.
        /// </summary>
        private Database obj_db;
        private System.Data.SqlClient.SqlParameter[] spParam;
        private DataSet ds;

        /// <summary>
        /// These protected controls are matched by ID to controls in the page markup, so a rename
        /// here needs the same rename there.
        /// </summary>
        protected Button btn_addnew;
        /// <summary>
        /// divmessage and lbl_msg carry the delete confirmation set in GridView1_RowCommand.
        /// </summary>
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        protected GridView GridView1;

        #region "page events"
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be present. Response.Redirect with one argument ends the
            // response, so GetAll does not run for a request that lacks either key.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // The grid is filled only on the first request. On a postback the row command handler
            // runs instead, and the delete branch rebinds the grid itself.
            if (!IsPostBack)
            {
                GetAll();
            }
        }

        /// <summary>
        /// Loads tax rows for the grid. It is called on first load and again after each delete, so
        /// it must stay free of side effects other than binding.
        /// </summary>
        protected void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            // The single filter parameter gets the text "%" rather than a specific id. The row set
            // returned for that value is decided by the procedure.
            spParam[0] = obj_db.dbParameter("@TaxID", "%", "String", "In");
            // The code after this call reads Tables[0] without checking the table count, so the
            // procedure must return at least one result set.
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_TAXES_B", spParam);
            // With rows, the first table is bound directly. For example, three returned rows
            // become three grid rows.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // With zero rows, the whole DataSet is bound. The grid reads its first table,
                // which is empty, so the grid renders its empty state rather than keeping rows
                // from an earlier bind.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        /// <summary>
        /// Dispatches on CommandName. Any command other than gedit or gdlt only reads the id. The
        /// casts require the command source to be a LinkButton inside a GridViewRow whose template
        /// holds hid_tax_id; any other source throws an InvalidCastException or
        /// NullReferenceException.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The id comes from the row's hidden field, not the grid's data keys, and any "&nbsp;"
            // is stripped because an empty cell renders that entity; a blank id then reaches the
            // command handlers as an empty string.
            string tax_id = ((System.Web.UI.WebControls.HiddenField)((System.Web.UI.WebControls.GridViewRow)(((LinkButton)(e.CommandSource)).NamingContainer)).FindControl("hid_tax_id")).Value.Replace("&nbsp;", "");
            if (e.CommandName == "gedit")
            {
                // Taxes.aspx receives the id only in its encrypted form. Redirect ends the
                // response here, and the return keeps the delete branch from running if it did
                // not.
                Response.Redirect("Taxes.aspx?id=" + Global.Encrypt(tax_id));
                return;
            }
            if (e.CommandName == "gdlt")
            {
                // The id goes to the procedure as text with "D" as the operation type. The grid is
                // reloaded afterwards so the deleted row no longer appears.
                Taxes_Delete(tax_id, "D");
                GetAll();
                // This line is reached only if the delete call returns without throwing. No row
                // count is read back, so the message shows even when no row matched the id.
                divmessage.Visible = true;
                lbl_msg.Text = Global.delete_msg;
            }

        }

        #endregion

        #region "button event"

        /// <summary>
        /// Opens the Taxes page with no id query value. This is the only difference from the edit
        /// path.
        /// </summary>
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("Taxes.aspx");
        }

        #endregion

        #region "database delete"

        private void Taxes_Delete(string TAX_ID, string dml_type)
        {
            obj_db = new Database();
            // The array has exactly 116 slots, indices 0 to 115. Adding or removing a procedure
            // parameter means changing this size along with the index numbers below.
            spParam = new System.Data.SqlClient.SqlParameter[116];
            spParam[0] = obj_db.dbParameter("@TAX", "", "String", "In");
            // Convert.DBNull.ToString() yields an empty string, so the date and Int32 parameters
            // get the same empty text as the string ones. How each is converted depends on
            // dbParameter and its type name.
            spParam[1] = obj_db.dbParameter("@EFFECTIVE_FROM", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[2] = obj_db.dbParameter("@EFFECTIVE_TO", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@TAX_REGIME_CODE", "", "String", "In");
            spParam[4] = obj_db.dbParameter("@TAX_TYPE_CODE", "", "String", "In");
            spParam[5] = obj_db.dbParameter("@ALLOW_MANUAL_ENTRY_FLAG", "", "String", "In");
            spParam[6] = obj_db.dbParameter("@ALLOW_TAX_OVERRIDE_FLAG", "", "String", "In");
            spParam[7] = obj_db.dbParameter("@MIN_TXBL_BSIS_THRSHLD", Convert.DBNull.ToString(), "Int32", "In");
            spParam[8] = obj_db.dbParameter("@MAX_TXBL_BSIS_THRSHLD", Convert.DBNull.ToString(), "Int32", "In");
            spParam[9] = obj_db.dbParameter("@MIN_TAX_RATE_THRSHLD", Convert.DBNull.ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@MAX_TAX_RATE_THRSHLD", Convert.DBNull.ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@MIN_TAX_AMT_THRSHLD", Convert.DBNull.ToString(), "Int32", "In");
            spParam[12] = obj_db.dbParameter("@MAX_TAX_AMT_THRSHLD", Convert.DBNull.ToString(), "Int32", "In");
            spParam[13] = obj_db.dbParameter("@COMPOUNDING_PRECEDENCE", Convert.DBNull.ToString(), "Int32", "In");
            spParam[14] = obj_db.dbParameter("@PERIOD_SET_NAME", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@EXCHANGE_RATE_TYPE", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@TAX_CURRENCY_CODE", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@TAX_PRECISION", Convert.DBNull.ToString(), "Int32", "In");
            spParam[18] = obj_db.dbParameter("@MINIMUM_ACCOUNTABLE_UNIT", Convert.DBNull.ToString(), "Int32", "In");
            spParam[19] = obj_db.dbParameter("@ROUNDING_RULE_CODE", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@TAX_STATUS_RULE_FLAG", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@TAX_RATE_RULE_FLAG", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@DEF_PLACE_OF_SUPPLY_TYPE_CODE", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@PLACE_OF_SUPPLY_RULE_FLAG", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@DIRECT_RATE_RULE_FLAG", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@APPLICABILITY_RULE_FLAG", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@TAX_CALC_RULE_FLAG", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@TXBL_BSIS_THRSHLD_FLAG", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@TAX_RATE_THRSHLD_FLAG", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@TAX_AMT_THRSHLD_FLAG", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@TAXABLE_BASIS_RULE_FLAG", "", "String", "In");
            spParam[31] = obj_db.dbParameter("@DEF_INCLUSIVE_TAX_FLAG", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@THRSHLD_GROUPING_LVL_CODE", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@HAS_OTHER_JURISDICTIONS_FLAG", "", "String", "In");
            spParam[34] = obj_db.dbParameter("@ALLOW_EXEMPTIONS_FLAG", "", "String", "In");
            spParam[35] = obj_db.dbParameter("@ALLOW_EXCEPTIONS_FLAG", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@ALLOW_RECOVERABILITY_FLAG", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@DEF_TAX_CALC_FORMULA", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@TAX_INCLUSIVE_OVERRIDE_FLAG", "", "String", "In");
            spParam[39] = obj_db.dbParameter("@DEF_TAXABLE_BASIS_FORMULA", "", "String", "In");
            spParam[40] = obj_db.dbParameter("@DEF_REGISTR_PARTY_TYPE_CODE", "", "String", "In");
            spParam[41] = obj_db.dbParameter("@REGISTRATION_TYPE_RULE_FLAG", "", "String", "In");
            spParam[42] = obj_db.dbParameter("@REPORTING_ONLY_FLAG", "", "String", "In");
            spParam[43] = obj_db.dbParameter("@AUTO_PRVN_FLAG", "", "String", "In");
            spParam[44] = obj_db.dbParameter("@LIVE_FOR_PROCESSING_FLAG", "", "String", "In");
            spParam[45] = obj_db.dbParameter("@HAS_DETAIL_TB_THRSHLD_FLAG", "", "String", "In");
            spParam[46] = obj_db.dbParameter("@HAS_TAX_DET_DATE_RULE_FLAG", "", "String", "In");
            spParam[47] = obj_db.dbParameter("@HAS_EXCH_RATE_DATE_RULE_FLAG", "", "String", "In");
            spParam[48] = obj_db.dbParameter("@HAS_TAX_POINT_DATE_RULE_FLAG", "", "String", "In");
            spParam[49] = obj_db.dbParameter("@PRINT_ON_INVOICE_FLAG", "", "String", "In");
            spParam[50] = obj_db.dbParameter("@USE_LEGAL_MSG_FLAG", "", "String", "In");
            spParam[51] = obj_db.dbParameter("@CALC_ONLY_FLAG", "", "String", "In");
            spParam[52] = obj_db.dbParameter("@PRIMARY_RECOVERY_TYPE_CODE", "", "String", "In");
            spParam[53] = obj_db.dbParameter("@PRIMARY_REC_TYPE_RULE_FLAG", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@SECONDARY_RECOVERY_TYPE_CODE", "", "String", "In");
            spParam[55] = obj_db.dbParameter("@SECONDARY_REC_TYPE_RULE_FLAG", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@PRIMARY_REC_RATE_DET_RULE_FLAG", "", "String", "In");
            spParam[57] = obj_db.dbParameter("@SEC_REC_RATE_DET_RULE_FLAG", "", "String", "In");
            spParam[58] = obj_db.dbParameter("@OFFSET_TAX_FLAG", "", "String", "In");
            spParam[59] = obj_db.dbParameter("@RECOVERY_RATE_OVERRIDE_FLAG", "", "String", "In");
            spParam[60] = obj_db.dbParameter("@ZONE_GEOGRAPHY_TYPE", "", "String", "In");
            spParam[61] = obj_db.dbParameter("@REGN_NUM_SAME_AS_LE_FLAG", "", "String", "In");
            spParam[62] = obj_db.dbParameter("@DEF_REC_SETTLEMENT_OPTION_CODE", "", "String", "In");
            spParam[63] = obj_db.dbParameter("@PARENT_GEOGRAPHY_TYPE", "", "String", "In");
            spParam[64] = obj_db.dbParameter("@PARENT_GEOGRAPHY_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[65] = obj_db.dbParameter("@ALLOW_MASS_CREATE_FLAG", "", "String", "In");
            spParam[66] = obj_db.dbParameter("@APPLIED_AMT_HANDLING_FLAG", "", "String", "In");
            spParam[67] = obj_db.dbParameter("@CREATED_BY", Convert.DBNull.ToString(), "Int32", "In");
            spParam[68] = obj_db.dbParameter("@CREATION_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[69] = obj_db.dbParameter("@LAST_UPDATED_BY", Convert.DBNull.ToString(), "Int32", "In");
            spParam[70] = obj_db.dbParameter("@LAST_UPDATE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[71] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Convert.DBNull.ToString(), "Int32", "In");
            spParam[72] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[73] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[74] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[75] = obj_db.dbParameter("@RECORD_TYPE_CODE", "", "String", "In");
            spParam[76] = obj_db.dbParameter("@ALLOW_ROUNDING_OVERRIDE_FLAG", "", "String", "In");
            spParam[77] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[78] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[79] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[80] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[81] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[82] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[83] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[84] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[85] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[86] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[87] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[88] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[89] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[90] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[91] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[92] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[93] = obj_db.dbParameter("@SOURCE_TAX_FLAG", "", "String", "In");
            spParam[94] = obj_db.dbParameter("@DEF_PRIMARY_REC_RATE_CODE", "", "String", "In");
            spParam[95] = obj_db.dbParameter("@ALLOW_DUP_REGN_NUM_FLAG", "", "String", "In");
            spParam[96] = obj_db.dbParameter("@DEF_SECONDARY_REC_RATE_CODE", "", "String", "In");
            spParam[97] = obj_db.dbParameter("@SPECIAL_INCLUSIVE_TAX_FLAG", "", "String", "In");
            spParam[98] = obj_db.dbParameter("@PROGRAM_LOGIN_ID", Convert.DBNull.ToString(), "Int32", "In");
            // This is the only key sent. The hidden-field text is passed as is under the type name
            // "Int32", and a blank id arrives here as an empty string.
            spParam[99] = obj_db.dbParameter("@TAX_ID", TAX_ID, "Int32", "In");
            spParam[100] = obj_db.dbParameter("@CONTENT_OWNER_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[101] = obj_db.dbParameter("@REP_TAX_AUTHORITY_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[102] = obj_db.dbParameter("@COLL_TAX_AUTHORITY_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[103] = obj_db.dbParameter("@THRSHLD_CHK_TMPLT_CODE", "", "String", "In");
            spParam[104] = obj_db.dbParameter("@TAX_ACCOUNT_SOURCE_TAX", "", "String", "In");
            spParam[105] = obj_db.dbParameter("@TAX_ACCOUNT_CREATE_METHOD_CODE", "", "String", "In");
            spParam[106] = obj_db.dbParameter("@OVERRIDE_GEOGRAPHY_TYPE", "", "String", "In");
            spParam[107] = obj_db.dbParameter("@LIVE_FOR_APPLICABILITY_FLAG", "", "String", "In");
            spParam[108] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParam[109] = obj_db.dbParameter("@TAX_EXMPT_CR_METHOD_CODE", "", "String", "In");
            spParam[110] = obj_db.dbParameter("@TAX_EXMPT_SOURCE_TAX", "", "String", "In");
            spParam[111] = obj_db.dbParameter("@APPLICABLE_BY_DEFAULT_FLAG", "", "String", "In");
            spParam[112] = obj_db.dbParameter("@LEGAL_REPORTING_STATUS_DEF_VAL", "", "String", "In");
            spParam[113] = obj_db.dbParameter("@TAX_NAME", "", "String", "In");
            // The single character from the caller is passed under the type name "char".
            // GridView1_RowCommand always supplies "D".
            spParam[114] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            // @Pout is passed like the other parameters, with direction "In" and empty text.
            spParam[115] = obj_db.dbParameter("@Pout", Convert.DBNull.ToString(), "Int32", "In");
            // No value is read back from this call. GridView1_RowCommand treats a return without
            // an exception as a completed delete.
            obj_db.ExecuteSP_NoReturnVal("SP_DML_SLC_ZX_TAXES_B", spParam);
        }

        #endregion
    }
}
