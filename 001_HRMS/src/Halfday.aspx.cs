/*
 * Lists unposted general-ledger journal headers between two dates and writes a reversing journal
 * for each one the user ticks. The Get button passes the date boxes to GetAll, which fills
 * GridView1. The Reverse button walks the grid rows: it makes a new JV reference with
 * Generate_V_Code, inserts a new header through DMLForReverse, loads the original's lines with
 * GetAllDtl, and inserts each line with its debit and credit swapped through DML_Reverse_dtl. Both
 * DML methods report failure only by showing diverrmessage, and the header insert hands back its
 * id through the hidden field hid, so btn_rev_Click checks both after each call. If any line
 * fails, the new header is taken back before the next row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS
{
    /// <summary>
    /// A new instance serves each request, so the fields below hold values only within one
    /// postback. The line table is handed between methods through ViewState, and the header id and
    /// voucher reference through hidden fields.
    /// </summary>
    public class ReverseEntBulk : System.Web.UI.Page
    {
        #region Declaration Section
        /// <summary>
        /// Scratch fields shared by every method. Each method assigns a new Database, a new
        /// parameter array and a new DataSet before use, so a value left by one call is never read
        /// by the next.
        /// </summary>
        Database db_obj;
        SqlParameter[] spParam = null;
        DataSet ds;
        #endregion

        #region Controls
        protected Button btn_rev;
        protected Button btn_get;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        /// <summary>
        /// Holds the JV reference built by Generate_V_Code until DMLForReverse stores it as
        /// EXTERNAL_REFERENCE of the new header.
        /// </summary>
        protected HiddenField hid_vno;
        protected HiddenField hid;
        protected TextBox txt_frm_date;
        protected RequiredFieldValidator Req_txt_frm_date;
        protected TextBox txt_todate;
        protected GridView GridView1;
        #endregion
        
        #region Page Load
        /// <summary>
        /// The grid stays empty on first view. GetAll only runs from the Get and Reverse buttons.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            }
        }
        #endregion

        #region Fill Grids
        /// <summary>
        /// Loads unposted headers in a date range into GridView1. Both inputs are read as
        /// dd-MM-yyyy and sent on as yyyy-MM-dd text. DateTime.ParseExact throws FormatException
        /// for any other form, including an empty from-date, and nothing in this method catches it.
        /// </summary>
        private void GetAll(string frmdate, string todate)
        {
            DateTime dt = DateTime.ParseExact(frmdate, "dd-MM-yyyy", null);
            // An empty to-date becomes today's date, so the range runs up to now.
            string todate1 = todate == "" ? DateTime.Now.ToString("dd-MM-yyyy") : todate;
            DateTime dt1 = DateTime.ParseExact(todate1, "dd-MM-yyyy", null);
            frmdate = dt.ToString("yyyy-MM-dd");
            todate = dt1.ToString("yyyy-MM-dd");
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = db_obj.dbParameter("@DATE_FROM", frmdate, "DateTime", "In");
            spParam[1] = db_obj.dbParameter("@DATE_TO", todate, "DateTime", "In");
            // Tables[0] is read without a check, so the procedure must return at least one result
            // set even when it finds no rows.
            ds = db_obj.Local_GetDataSetSP("SP_GET_UNPOSTED_GL_JE_HEADERS", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
                btn_rev.Visible = true;
            }
            else
            {
                // The empty result is still bound, so rows from an earlier search disappear. The
                // Reverse button is hidden because there is nothing to tick.
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
                btn_rev.Visible = false;
            }

        }
        /// <summary>
        /// Loads the lines of one journal header and parks the table in ViewState under dt_gl,
        /// where btn_rev_Click picks it up right after the call. Each call replaces the previous
        /// table. There is no try block here, so a database error escapes the click handler and the
        /// remaining rows are not processed.
        /// </summary>
        private void GetAllDtl(string id)
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = db_obj.dbParameter("@ID", id, "String", "In");
            // A percent sign is sent as the detail id instead of a single line id, and the caller
            // treats every returned row as a line to reverse.
            spParam[1] = db_obj.dbParameter("@DTL_ID", "%", "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GETALL_GL_JE_DETAIL", spParam);
            ViewState["dt_gl"] = ds.Tables[0];
        }
        #endregion

        #region General Procs
        private void DMLForReverse(string dml, string id, string ledger_id, string cat, string src, string period, string name, string curr, string status, string tcode, string desc, string dr, string cr, string rate, string type, string vno, string pr_hdr_id, string doc_no, string payroll_id)
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[90];
                // Zero on the insert path. On the take-back path it carries the id of the header
                // to remove.
                spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", id, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[2] = db_obj.dbParameter("@LEDGER_ID", ledger_id, "Int32", "In");
                spParam[3] = db_obj.dbParameter("@JE_CATEGORY", cat, "String", "In");
                spParam[4] = db_obj.dbParameter("@JE_SOURCE", src, "String", "In");
                spParam[5] = db_obj.dbParameter("@PERIOD_NAME", period, "String", "In");
                // The name and the description both get the RE: prefix in front of the original's
                // text.
                spParam[6] = db_obj.dbParameter("@NAME", "RE: " + name, "String", "In");
                spParam[7] = db_obj.dbParameter("@CURRENCY_CODE", curr, "String", "In");
                spParam[8] = db_obj.dbParameter("@STATUS", status, "String", "In");
                spParam[9] = db_obj.dbParameter("@DATE_CREATED", Global.GetSysDate(), "DateTime", "In");
                spParam[10] = db_obj.dbParameter("@ACCRUAL_REV_FLAG", "", "String", "In");
                spParam[11] = db_obj.dbParameter("@MULTI_BAL_SEG_FLAG", "", "String", "In");
                spParam[12] = db_obj.dbParameter("@ACTUAL_FLAG", "", "String", "In");
                spParam[13] = db_obj.dbParameter("@DEFAULT_EFFECTIVE_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[14] = db_obj.dbParameter("@TAX_STATUS_CODE", tcode, "String", "In");
                spParam[15] = db_obj.dbParameter("@CONVERSION_FLAG", "", "String", "In");
                spParam[16] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[17] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[18] = db_obj.dbParameter("@ENCUMBRANCE_TYPE_ID", "0", "Int32", "In");
                spParam[19] = db_obj.dbParameter("@BUDGET_VERSION_ID", "", "Int32", "In");
                spParam[20] = db_obj.dbParameter("@BALANCED_JE_FLAG", "N", "String", "In");
                spParam[21] = db_obj.dbParameter("@BALANCING_SEGMENT_VALUE", "", "String", "In");
                spParam[22] = db_obj.dbParameter("@JE_BATCH_ID", "0", "Int32", "In");
                spParam[23] = db_obj.dbParameter("@FROM_RECURRING_HEADER_ID", "0", "Int32", "In");
                spParam[24] = db_obj.dbParameter("@UNIQUE_DATE", "", "String", "In");
                spParam[25] = db_obj.dbParameter("@EARLIEST_POSTABLE_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[26] = db_obj.dbParameter("@POSTED_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[27] = db_obj.dbParameter("@ACCRUAL_REV_EFFECTIVE_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[28] = db_obj.dbParameter("@ACCRUAL_REV_PERIOD_NAME", "", "String", "In");
                spParam[29] = db_obj.dbParameter("@ACCRUAL_REV_STATUS", "", "String", "In");
                spParam[30] = db_obj.dbParameter("@ACCRUAL_REV_JE_HEADER_ID", "0", "Int32", "In");
                spParam[31] = db_obj.dbParameter("@ACCRUAL_REV_CHANGE_SIGN_FLAG", "", "String", "In");
                spParam[32] = db_obj.dbParameter("@DESCRIPTION", "RE: " + desc, "String", "In");
                spParam[33] = db_obj.dbParameter("@CONTROL_TOTAL", "0", "Int32", "In");
                // The same dr and cr strings fill both the entered and the accounted running
                // totals. They arrive already stripped of commas and .00 by the caller.
                spParam[34] = db_obj.dbParameter("@RUNNING_TOTAL_DR", dr, "Double", "In");
                spParam[35] = db_obj.dbParameter("@RUNNING_TOTAL_CR", cr, "Double", "In");
                spParam[36] = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_DR", dr, "Double", "In");
                spParam[37] = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_CR", cr, "Double", "In");
                spParam[38] = db_obj.dbParameter("@CURRENCY_CONVERSION_RATE", rate, "Double", "In");
                spParam[39] = db_obj.dbParameter("@CURRENCY_CONVERSION_TYPE", type, "String", "In");
                spParam[40] = db_obj.dbParameter("@CURRENCY_CONVERSION_DATE", Global.GetSysDate(), "DateTime", "In");
                // The JV reference from hid_vno. Generate_V_Code reads this column when the next
                // row is processed, so the stored value is what moves the count on.
                spParam[41] = db_obj.dbParameter("@EXTERNAL_REFERENCE", vno, "String", "In");
                // Links the reversal to the header it reverses, using the id from the grid's first
                // cell.
                spParam[42] = db_obj.dbParameter("@PARENT_JE_HEADER_ID", pr_hdr_id, "Int32", "In");
                spParam[43] = db_obj.dbParameter("@REVERSED_JE_HEADER_ID", "0", "Int32", "In");
                spParam[44] = db_obj.dbParameter("@ORIGINATING_BAL_SEG_VALUE", "", "String", "In");
                spParam[45] = db_obj.dbParameter("@INTERCOMPANY_MODE", "0", "Int32", "In");
                spParam[46] = db_obj.dbParameter("@DR_BAL_SEG_VALUE", "", "String", "In");
                spParam[47] = db_obj.dbParameter("@CR_BAL_SEG_VALUE", "", "String", "In");
                spParam[48] = db_obj.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[49] = db_obj.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[50] = db_obj.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[51] = db_obj.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[52] = db_obj.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[53] = db_obj.dbParameter("@ATTRIBUTE6", "", "String", "In");
                spParam[54] = db_obj.dbParameter("@ATTRIBUTE7", "", "String", "In");
                spParam[55] = db_obj.dbParameter("@ATTRIBUTE8", "", "String", "In");
                spParam[56] = db_obj.dbParameter("@ATTRIBUTE9", "", "String", "In");
                spParam[57] = db_obj.dbParameter("@ATTRIBUTE10", "", "String", "In");
                spParam[58] = db_obj.dbParameter("@CONTEXT", "", "String", "In");
                spParam[59] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
                spParam[60] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
                spParam[61] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
                spParam[62] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
                spParam[63] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
                spParam[64] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
                spParam[65] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
                spParam[66] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
                spParam[67] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
                spParam[68] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
                spParam[69] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
                spParam[70] = db_obj.dbParameter("@USSGL_TRANSACTION_CODE", "", "String", "In");
                spParam[71] = db_obj.dbParameter("@CONTEXT2", "", "String", "In");
                spParam[72] = db_obj.dbParameter("@DOC_SEQUENCE_ID", "0", "Int32", "In");
                spParam[73] = db_obj.dbParameter("@DOC_SEQUENCE_VALUE", doc_no, "Int32", "In");
                spParam[74] = db_obj.dbParameter("@JGZZ_RECON_CONTEXT", "", "String", "In");
                spParam[75] = db_obj.dbParameter("@JGZZ_RECON_REF", "", "String", "In");
                spParam[76] = db_obj.dbParameter("@REFERENCE_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[77] = db_obj.dbParameter("@LOCAL_DOC_SEQUENCE_ID", "0", "Int32", "In");
                spParam[78] = db_obj.dbParameter("@LOCAL_DOC_SEQUENCE_VALUE", "0", "Int32", "In");
                spParam[79] = db_obj.dbParameter("@DISPLAY_ALC_JOURNAL_FLAG", "", "String", "In");
                spParam[80] = db_obj.dbParameter("@JE_FROM_SLA_FLAG", "", "String", "In");
                spParam[81] = db_obj.dbParameter("@POSTING_ACCT_SEQ_VERSION_ID", "0", "Int32", "In");
                spParam[82] = db_obj.dbParameter("@POSTING_ACCT_SEQ_ASSIGN_ID", "0", "Int32", "In");
                spParam[83] = db_obj.dbParameter("@POSTING_ACCT_SEQ_VALUE", "0", "Int32", "In");
                spParam[84] = db_obj.dbParameter("@CLOSE_ACCT_SEQ_VERSION_ID", "0", "Int32", "In");
                spParam[85] = db_obj.dbParameter("@CLOSE_ACCT_SEQ_ASSIGN_ID", "0", "Int32", "In");
                spParam[86] = db_obj.dbParameter("@CLOSE_ACCT_SEQ_VALUE", "0", "Int32", "In");
                spParam[87] = db_obj.dbParameter("@PAYROLL_ID", payroll_id == "" ? "" : payroll_id, "Int32", "In");
                // The output slot sits at index 88, and the 88 passed in the call below matches
                // that position. Adding or moving a parameter means updating that number.
                spParam[88] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[89] = db_obj.dbParameter("@DML_TYPE", dml, "String", "In");
                hid.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_HEADERS", spParam, 88);
            }
            catch (Exception ex)
            {
                // The error panel also serves as the failure flag that btn_rev_Click reads.
                // hid.Value is left untouched on this path.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        /// <summary>
        /// Inserts one journal line through SP_DML_GL_JE_LINES. Inside this method, hid is the
        /// string header id argument, which hides the page's HiddenField of the same name. Entered
        /// amounts go in as given. Accounted amounts are the entered ones multiplied by rate when
        /// rate is set, or copied unchanged when it is empty. Failures are caught and shown in
        /// diverrmessage, the same way as in the header method.
        /// </summary>
        private void DML_Reverse_dtl(string dml_type, string hid, string period_name, string rate, string curr, string id, string acc_id, string desc, string debit, string credit, string ledger_id)
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[94];
                spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", hid, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@JE_LINE_NUM", id, "String", "In");
                spParam[2] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[3] = db_obj.dbParameter("@LEDGER_ID", ledger_id, "Int32", "In");
                // An empty account id is sent as 0.
                spParam[4] = db_obj.dbParameter("@CODE_COMBINATION_ID", acc_id == "" ? "0" : acc_id, "String", "In");
                spParam[5] = db_obj.dbParameter("@PERIOD_NAME", period_name, "String", "In");
                spParam[6] = db_obj.dbParameter("@EFFECTIVE_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[7] = db_obj.dbParameter("@STATUS", "", "String", "In");
                spParam[8] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[9] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[10] = db_obj.dbParameter("@ENTERED_DR", debit, "Double", "In");
                spParam[11] = db_obj.dbParameter("@ENTERED_CR", credit, "Double", "In");


                if (rate != "" && debit != "")
                {
                    double amt = Convert.ToDouble(debit) * Convert.ToDouble(rate);
                    spParam[12] = db_obj.dbParameter("@ACCOUNTED_DR", amt.ToString(), "Double", "In");
                    spParam[13] = db_obj.dbParameter("@ACCOUNTED_CR", credit, "Double", "In");
                }
                // This is a separate if, not an else. When debit and credit are both non-empty, it
                // runs after the block above, scales the credit and keeps the scaled debit.
                if (rate != "" && credit != "")
                {
                    // With no debit, the block above did not run, so the debit slot is filled here
                    // with the empty text.
                    if (debit == "")
                        spParam[12] = db_obj.dbParameter("@ACCOUNTED_DR", debit, "Double", "In");
                    // Example: credit 200 and rate 2 give ACCOUNTED_CR 400.
                    double amt = Convert.ToDouble(credit) * Convert.ToDouble(rate);
                    spParam[13] = db_obj.dbParameter("@ACCOUNTED_CR", amt.ToString(), "Double", "In");
                }
                else if (rate == "")
                {
                    // Without a rate, the accounted sides equal the entered sides and no
                    // conversion happens.
                    spParam[12] = db_obj.dbParameter("@ACCOUNTED_DR", debit, "Double", "In");
                    spParam[13] = db_obj.dbParameter("@ACCOUNTED_CR", credit, "Double", "In");
                }
                // Line descriptions get the same RE: prefix as the header's.
                spParam[14] = db_obj.dbParameter("@DESCRIPTION", "RE: " + desc, "String", "In");
                spParam[15] = db_obj.dbParameter("@LINE_TYPE_CODE", "", "String", "In");
                spParam[16] = db_obj.dbParameter("@REFERENCE_1", "", "String", "In");
                spParam[17] = db_obj.dbParameter("@REFERENCE_2", "", "String", "In");
                spParam[18] = db_obj.dbParameter("@REFERENCE_3", "", "String", "In");
                spParam[19] = db_obj.dbParameter("@REFERENCE_4", "", "String", "In");
                spParam[20] = db_obj.dbParameter("@REFERENCE_5", "", "String", "In");
                spParam[21] = db_obj.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[22] = db_obj.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[23] = db_obj.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[24] = db_obj.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[25] = db_obj.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[26] = db_obj.dbParameter("@ATTRIBUTE6", "", "String", "In");
                spParam[27] = db_obj.dbParameter("@ATTRIBUTE7", "", "String", "In");
                spParam[28] = db_obj.dbParameter("@ATTRIBUTE8", "", "String", "In");
                spParam[29] = db_obj.dbParameter("@ATTRIBUTE9", "", "String", "In");
                spParam[30] = db_obj.dbParameter("@ATTRIBUTE10", "", "String", "In");
                spParam[31] = db_obj.dbParameter("@ATTRIBUTE11", "", "String", "In");
                spParam[32] = db_obj.dbParameter("@ATTRIBUTE12", "", "String", "In");
                spParam[33] = db_obj.dbParameter("@ATTRIBUTE13", "", "String", "In");
                spParam[34] = db_obj.dbParameter("@ATTRIBUTE14", "", "String", "In");
                spParam[35] = db_obj.dbParameter("@ATTRIBUTE15", "", "String", "In");
                spParam[36] = db_obj.dbParameter("@ATTRIBUTE16", "", "String", "In");
                spParam[37] = db_obj.dbParameter("@ATTRIBUTE17", "", "String", "In");
                spParam[38] = db_obj.dbParameter("@ATTRIBUTE18", "", "String", "In");
                spParam[39] = db_obj.dbParameter("@ATTRIBUTE19", "", "String", "In");
                spParam[40] = db_obj.dbParameter("@ATTRIBUTE20", "", "String", "In");
                spParam[41] = db_obj.dbParameter("@CONTEXT", "", "String", "In");
                spParam[42] = db_obj.dbParameter("@CONTEXT2", "", "String", "In");
                spParam[43] = db_obj.dbParameter("@INVOICE_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[44] = db_obj.dbParameter("@TAX_CODE", "", "String", "In");
                spParam[45] = db_obj.dbParameter("@INVOICE_IDENTIFIER", "", "String", "In");
                spParam[46] = db_obj.dbParameter("@INVOICE_AMOUNT", "0", "Int32", "In");
                spParam[47] = db_obj.dbParameter("@NO1", "", "String", "In");
                spParam[48] = db_obj.dbParameter("@STAT_AMOUNT", "0", "Int32", "In");
                spParam[49] = db_obj.dbParameter("@IGNORE_RATE_FLAG", "", "String", "In");
                spParam[50] = db_obj.dbParameter("@CONTEXT3", "", "String", "In");
                spParam[51] = db_obj.dbParameter("@USSGL_TRANSACTION_CODE", "", "String", "In");
                spParam[52] = db_obj.dbParameter("@SUBLEDGER_DOC_SEQUENCE_ID", "0", "Int32", "In");
                spParam[53] = db_obj.dbParameter("@CONTEXT4", "", "String", "In");
                spParam[54] = db_obj.dbParameter("@SUBLEDGER_DOC_SEQUENCE_VALUE", "0", "Int32", "In");
                spParam[55] = db_obj.dbParameter("@REFERENCE_6", "", "String", "In");
                spParam[56] = db_obj.dbParameter("@REFERENCE_7", "", "String", "In");
                spParam[57] = db_obj.dbParameter("@GL_SL_LINK_ID", "0", "Int32", "In");
                spParam[58] = db_obj.dbParameter("@GL_SL_LINK_TABLE", "", "String", "In");

                spParam[59] = db_obj.dbParameter("@REFERENCE_8", "", "String", "In");
                spParam[60] = db_obj.dbParameter("@REFERENCE_9", "", "String", "In");
                spParam[61] = db_obj.dbParameter("@REFERENCE_10", "", "String", "In");
                spParam[62] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
                spParam[63] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");

                spParam[64] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
                spParam[65] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
                spParam[66] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
                spParam[67] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
                spParam[68] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");

                spParam[69] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
                spParam[70] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
                spParam[71] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
                spParam[72] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
                spParam[73] = db_obj.dbParameter("@JGZZ_RECON_STATUS_11I", "", "String", "In");
                spParam[74] = db_obj.dbParameter("@JGZZ_RECON_DATE_11I", Global.GetSysDate(), "DateTime", "In");
                spParam[75] = db_obj.dbParameter("@JGZZ_RECON_ID_11I", "0", "Int32", "In");
                spParam[76] = db_obj.dbParameter("@JGZZ_RECON_REF_11I", "", "String", "In");
                spParam[77] = db_obj.dbParameter("@JGZZ_RECON_CONTEXT_11I", "", "String", "In");
                spParam[78] = db_obj.dbParameter("@TAXABLE_LINE_FLAG", "", "String", "In");
                spParam[79] = db_obj.dbParameter("@TAX_TYPE_CODE", "", "String", "In");

                spParam[80] = db_obj.dbParameter("@TAX_CODE_ID", "", "Int32", "In");
                spParam[81] = db_obj.dbParameter("@TAX_ROUNDING_RULE_CODE", "", "String", "In");
                spParam[82] = db_obj.dbParameter("@AMOUNT_INCLUDES_TAX_FLAG", "", "String", "In");
                spParam[83] = db_obj.dbParameter("@TAX_DOCUMENT_IDENTIFIER", "", "String", "In");
                spParam[84] = db_obj.dbParameter("@TAX_DOCUMENT_DATE", Global.GetSysDate(), "DateTime", "In");

                spParam[85] = db_obj.dbParameter("@TAX_CUSTOMER_NAME", "", "String", "In");
                spParam[86] = db_obj.dbParameter("@TAX_CUSTOMER_REFERENCE", "", "String", "In");
                spParam[87] = db_obj.dbParameter("@TAX_REGISTRATION_NUMBER", "", "String", "In");
                spParam[88] = db_obj.dbParameter("@TAX_LINE_FLAG", "", "String", "In");
                spParam[89] = db_obj.dbParameter("@TAX_GROUP_ID", "0", "Int32", "In");

                spParam[90] = db_obj.dbParameter("@CO_THIRD_PARTY", "", "String", "In");
                spParam[91] = db_obj.dbParameter("@CO_PROCESSED_FLAG", "", "String", "In");

                // The output slot sits at index 92, the number passed to the call below.
                spParam[92] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[93] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                id = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_LINES", spParam, 92);
            }
            catch (Exception ex)
            {
                // Sets the same panel that the caller checks after its line loop to decide whether
                // to take the header back.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        #region Events

        /// <summary>
        /// Passes the raw text of both date boxes to GetAll, which does the parsing.
        /// </summary>
        protected void btn_get_Click(object sender, EventArgs e)
        {
            GetAll(txt_frm_date.Text, txt_todate.Text);
        }
        #endregion
        #region Generate Numbers
        /// <summary>
        /// Builds the next JV reference into hid_vno: JV-, then the yymm text, a dash and a
        /// four-digit number.
        /// </summary>
        private void Generate_V_Code(string yearmonth)
        {
            string ym = yearmonth;
            db_obj = new Database();
            ds = new System.Data.DataSet();
            // The query takes the text after the last dash of every EXTERNAL_REFERENCE, keeps the
            // largest, adds 10001 and keeps the last four digits. For JV-AB-0042 that gives 0042,
            // then 10043, then 0043. With no headers, isnull supplies 0 and the result is 0001.
            // The count covers every header in the table, not just the current month. MAX compares
            // text, so it follows numeric order only while every suffix has four digits. A top
            // suffix of 9999 gives 20000 and so 0000.
            ds = db_obj.Local_GetDataSet("select right(10001+ isnull(max(SUBSTRING(EXTERNAL_REFERENCE, LEN(EXTERNAL_REFERENCE) - CHARINDEX('-',REVERSE(EXTERNAL_REFERENCE)) + 2  , LEN(EXTERNAL_REFERENCE))),'0'),4) as EXTERNAL_REFERENCE  FROM gl_je_headers");
            hid_vno.Value = "JV-" + ym + "-" + ds.Tables[0].Rows[0]["EXTERNAL_REFERENCE"].ToString();
        }
        #endregion

        protected void btn_rev_Click(object sender, EventArgs e)
        {
            // yearmonth is the two-digit year followed by the two-digit month of the system date.
            // It is built once, so every reversal in one click shares the same prefix.
            string cur_date = Global.GetSysDate();
            diverrmessage.Visible = false;
            string yearmonth = DateTime.Parse(cur_date.ToString()).ToString("yy") + DateTime.Parse(cur_date.ToString()).ToString("MM");

            foreach (GridViewRow g1 in GridView1.Rows)
            {

                // Each grid row must hold a CheckBox with ID chk. FindControl returns null
                // otherwise, and the next line throws.
                CheckBox chk = (CheckBox)g1.FindControl("chk");

                if (chk.Checked)
                {
                    // Called inside the loop, once per ticked row, so each query sees the
                    // reference that the previous row's header insert stored.
                    Generate_V_Code(yearmonth);
                    // The cell indexes must follow the grid's column order. Moving a bound column
                    // shifts every value read here. An empty cell renders as "&nbsp;", so that
                    // text is removed to get an empty string.
                    string id = g1.Cells[0].Text.Replace("&nbsp;", "");
                    string ledgerid = g1.Cells[4].Text.Replace("&nbsp;", "");
                    string category = g1.Cells[5].Text.Replace("&nbsp;", "");
                    string source = g1.Cells[6].Text.Replace("&nbsp;", "");
                    string period_name = g1.Cells[7].Text.Replace("&nbsp;", "");
                    string name = g1.Cells[8].Text.Replace("&nbsp;", "");
                    string currancy = g1.Cells[9].Text.Replace("&nbsp;", "");
                    string status = g1.Cells[10].Text.Replace("&nbsp;", "");
                    string tax_code = g1.Cells[11].Text.Replace("&nbsp;", "");
                    string desc = g1.Cells[3].Text.Replace("&nbsp;", "");
                    string dr = g1.Cells[12].Text.Replace("&nbsp;", "");
                    string cr = g1.Cells[13].Text.Replace("&nbsp;", "");
                    string rate = g1.Cells[14].Text.Replace("&nbsp;", "");
                    string type = g1.Cells[15].Text.Replace("&nbsp;", "");
                    string org_vno = g1.Cells[17].Text.Replace("&nbsp;", "");
                    string payroll_id = g1.Cells[18].Text.Replace("&nbsp;", "");
                    // Header totals come from the formatted cells. Commas and a trailing ".00" are
                    // stripped so that a value like "1,250.00" reaches the Double parameter as
                    // "1250", and "1,250.50" as "1250.50". The original header id goes in as
                    // PARENT_JE_HEADER_ID, and the original voucher cell goes in as DOC_SEQUENCE_VALUE.
                    hid.Value = "";
                    DMLForReverse("I", "0", ledgerid, category, source, period_name, name, currancy, status, tax_code, desc, dr.Replace(",", "").Replace(".00", ""), cr.Replace(",", "").Replace(".00", ""), rate, type, hid_vno.Value, id, org_vno, payroll_id);
                    // An empty hid.Value means the header insert failed or returned nothing. The
                    // row is skipped, and any error message stays visible until the end of the
                    // run.
                    if (hid.Value == "")
                        continue;
                    // Lines are fetched by the original header id from the grid, not by the new
                    // reversal id.
                    GetAllDtl(id);
                    DataTable dt_de = (DataTable)ViewState["dt_gl"];
                    // Earlier errors are set aside and the panel is cleared. A visible panel after
                    // the loop then means one of this row's own lines failed.
                    bool failed = diverrmessage.Visible;
                    diverrmessage.Visible = false;
                    for (int i = 0; i < dt_de.Rows.Count; i++)
                    {
                        string acc_id = dt_de.Rows[i]["CODE_COMBINATION_ID"].ToString();
                        string ddes = dt_de.Rows[i]["des"].ToString();
                        string debit = dt_de.Rows[i]["ACCOUNTED_DR"].ToString();
                        string credit = dt_de.Rows[i]["ACCOUNTED_CR"].ToString();
                        string ldg_id = dt_de.Rows[i]["LEDGER_ID"].ToString();

                        // Each call passes the original line's credit as the debit argument and
                        // its debit as the credit argument, so every reversed line lands on the
                        // opposite side. The rate and currency come from the header row, and the
                        // amounts lose commas and .00 the same way as the header totals.
                        if (debit != "")
                            DML_Reverse_dtl("I", hid.Value, period_name, rate, currancy, "0", acc_id, ddes, credit.Replace(",", "").Replace(".00", ""), debit.Replace(",", "").Replace(".00", ""), ldg_id);
                        else if (debit == "")
                            DML_Reverse_dtl("I", hid.Value, period_name, rate, currancy, "0", acc_id, ddes, credit.Replace(",", "").Replace(".00", ""), debit.Replace(",", "").Replace(".00", ""), ldg_id);

                    }
                    // A line that could not be written takes this reversal back (its lines go with it), so that no
                    // unbalanced reversal is left and the journal stays in the list to be reversed again.
                    if (diverrmessage.Visible)
                        DMLForReverse("D", hid.Value, ledgerid, category, source, period_name, name, currancy, status, tax_code, desc, "", "", rate, type, "", id, org_vno, payroll_id);
                    // Errors from earlier rows are merged back, so the final panel still reflects
                    // the whole run.
                    diverrmessage.Visible |= failed;
                }
            }
            // The grid is reloaded with the same filters only after the loop, because binding
            // replaces the rows the loop reads.
            GetAll(txt_frm_date.Text, txt_todate.Text);
            // The success panel shows only if no row reported an error. lbl_msg gets
            // Global.save_msg either way.
            divmessage.Visible = !diverrmessage.Visible;
            lbl_msg.Text = Global.save_msg;
        }
    }
}
