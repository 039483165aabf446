/*
 * Builds a general-ledger journal voucher from a stored template, saves it, posts it and prints it
 * as a PDF. Choosing a template fills the voucher number, ledger, period, currency, description
 * and template lines, and the user then edits the debit and credit lines in the grid. Saving
 * writes one header and its lines through stored procedures. The saved header id is kept in
 * hid_journal, which decides whether a save inserts or updates the header, and which posting and
 * printing read. The grid's starting rows are kept in ViewState["dt_gl"], and txt_dr and txt_cr
 * hold debit and credit totals that Sum recomputes whenever the grid changes.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.IO;
using System.Globalization;
using System.IO.Compression;
using System.Data.OleDb;
using System.Collections.Generic;
using Microsoft.Reporting.WebForms;


namespace HRMS
{
    public partial class Voucher : System.Web.UI.Page
    {
        /// <summary>
        /// Shared scratch fields: nearly every method replaces db_obj, ds and spParam before use,
        /// so none of them carries a value from one method to the next.
        /// </summary>
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds;
        DataTable dt=new DataTable();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are read later as the user id (u_id) and the login id (s_id) in
            // every header and line write, so a request without them is sent to the login page
            // before any handler runs.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Only the first request fills the template list. Postbacks keep the list from view
            // state, so rebinding here would also reset the user's selection.
            if (!IsPostBack)
            {
                GetVouchers();
                
            }
        }
        #region Methods
        /// <summary>
        /// Resolves fileName under the site's PDF folder and returns the full path, or null when
        /// the result does not sit directly in that folder. "voucher12.pdf" resolves to the folder
        /// plus that name and is accepted. "..\x.pdf" resolves outside the folder and "sub\x.pdf"
        /// resolves into a child folder, so both return null.
        /// </summary>
        private string GetPdfPath(string fileName)
        {
            string baseDir = Path.GetFullPath(Server.MapPath("~/PDF/"));
            // The trailing separator makes the StartsWith test compare whole folder names, so a
            // sibling folder whose name only begins with "PDF" does not pass as a prefix match.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            // The first test rejects any path outside the base folder. The second compares the
            // parent directory plus a separator with baseDir, so nested subfolders are rejected
            // too.
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || Path.GetDirectoryName(fullPath) + Path.DirectorySeparatorChar != baseDir)
            {
                return null;
            }
            return fullPath;
        }
        /// <summary>
        /// Turns text into a SQL numeric literal for concatenated queries. "42" stays "42", while
        /// "", "abc" or a value too large for a long becomes NULL, and a comparison with NULL
        /// matches no rows.
        /// </summary>
        private string ToSqlNumber(string value)
        {
            long number;
            return long.TryParse(value, out number) ? number.ToString() : "NULL";
        }
        /// <summary>
        /// Fills the template dropdown with ids as values and titles as text. The empty-valued
        /// placeholder goes in at index 0 after binding, so it is the default selection. When the
        /// table has no templates, nothing is bound and no placeholder is added.
        /// </summary>
        protected void GetVouchers() 
        {
            db_obj = new Database();
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet("select VOUCHER_TEMP_ID as id,VOUCHER_TEMP_TITLE as [desc] from VOUCHER_TEMPLATE_HEADERS as t");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_vch.DataTextField = "desc";
                ddl_vch.DataValueField = "id";
                ddl_vch.DataSource = ds;
                ddl_vch.DataBind();
                ListItem li_ddl = new ListItem("---- Select ----", "");
                ddl_vch.Items.Insert(0, li_ddl);
            }
        }
        /// <summary>
        /// Loads the selected template's header. It shows the voucher panel, stores the template id
        /// in hid_temp, and copies the template DESCRIPTION into both the description and journal
        /// name boxes. It then loads the template's lines. When no header row matches, the panel
        /// stays as it was and no lines are loaded.
        /// </summary>
        protected void GetTemplate_Header()
        {
            
                db_obj = new Database();
                ds = new DataSet();
                ds=db_obj.Local_GetDataSet("select VOUCHER_TEMP_ID,DESCRIPTION from VOUCHER_TEMPLATE_HEADERS where VOUCHER_TEMP_ID="+ddl_vch.SelectedValue);
                if (ds.Tables[0].Rows.Count>0)
                {
                    dv.Visible=true;
                    hid_temp.Value=ds.Tables[0].Rows[0]["VOUCHER_TEMP_ID"].ToString();
                    txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    txt_journal.Text =ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    GetTemplate_Lines(hid_temp.Value);
                }

            
        }
        /// <summary>
        /// Binds the template's lines to the grid in VOUCHER_TEMP_DETAIL_ID order, joined to their
        /// account combination. SQL FORMAT turns the amounts into text such as "1,250.00" before
        /// they reach the grid. The table is also kept in ViewState["dt_gl"] so lnk_dlt_Click can
        /// remove rows and rebind without another query.
        /// </summary>
        protected void GetTemplate_Lines(string v_temp_id)
        {
            db_obj = new Database();
            ds=new DataSet();
            ds=db_obj.Local_GetDataSet("select t.CODE_COMBINATION_ID,c.ACCOUNT_ID,c.DESCRIPTION as acc_desc,FORMAT(ACCOUNTED_DR, '#,#0.00') as ACCOUNTED_DR,FORMAT(ACCOUNTED_CR, '#,#0.00') as ACCOUNTED_CR,t.DESCRIPTION as des from VOUCHER_TEMPLATE_LINES as t inner join GL_CODE_COMBINATIONS as c on c.CODE_COMBINATION_ID=t.CODE_COMBINATION_ID where VOUCHER_TEMP_ID="+ v_temp_id+" order by VOUCHER_TEMP_DETAIL_ID");
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
                ViewState["dt_gl"] = ds.Tables[0];
            }
            // Runs whether or not rows came back, so the totals always match whatever the grid
            // currently holds.
            Sum();
        }
        protected void GetAllDtl()
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = db_obj.dbParameter("@ID", hid_journal.Value, "String", "In");
            spParam[1] = db_obj.dbParameter("@DTL_ID", "%", "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GETALL_GL_JE_DETAIL", spParam);
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }
        /// <summary>
        /// Builds a voucher number of the form JV-YYMM-NNNN. YYMM comes from the effective date
        /// when one is entered and from today's date otherwise.
        /// </summary>
        protected void Generate_V_Code()
        {
            string v_year = System.DateTime.Now.ToString("yy");
            string v_month = System.DateTime.Now.ToString("MM");
            // The entered date is parsed with DateTime.Parse under the current culture, while DML
            // parses the same box strictly as dd-MM-yyyy.
            string year_no = txt_effective_date.Text == "" ? (v_year + v_month) : (System.DateTime.Parse(txt_effective_date.Text).ToString("yy") + System.DateTime.Parse(txt_effective_date.Text).ToString("MM"));
            db_obj = new Database();
            ds = new DataSet();
            // The query takes the text after the last '-' of each EXTERNAL_REFERENCE, finds the
            // largest, adds 10001 and keeps the right four characters. A largest suffix of 0007
            // gives 10008 and then "0008". With no headers, ISNULL supplies '0', giving 10001 and
            // then "0001".
            ds = db_obj.Local_GetDataSet("select right(10001+ isnull(max(SUBSTRING(EXTERNAL_REFERENCE, LEN(EXTERNAL_REFERENCE) - CHARINDEX('-',REVERSE(EXTERNAL_REFERENCE)) + 2  , LEN(EXTERNAL_REFERENCE))),'0'),4) as EXTERNAL_REFERENCE  FROM gl_je_headers");
            txt_control_total.Text = "JV-" + year_no + "-" + ds.Tables[0].Rows[0]["EXTERNAL_REFERENCE"].ToString();
        }
        /// <summary>
        /// Binds the ledger list from GL_ACCOUNTING_SETUP. It stores the first row's
        /// PERIOD_SET_NAME in hid_pr_set_id, which Get_Period and the period popup then use to pick
        /// periods. Exceptions are rethrown unchanged.
        /// </summary>
        protected void bind_ledger()
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                ds = db_obj.Local_GetDataSet("select LDGER_ID as id,LEDGER_NAME as [desc],PERIOD_SET_NAME from GL_ACCOUNTING_SETUP");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    
                    hid_pr_set_id.Value = ds.Tables[0].Rows[0]["PERIOD_SET_NAME"].ToString();
                    ddl_ledger.DataSource = ds;
                    ddl_ledger.DataValueField = "id";
                    ddl_ledger.DataTextField = "desc";
                    
                    ddl_ledger.DataBind();
                    

                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Shows the currency of the selected ledger by joining the ledger setup to FND_CURRENCIES.
        /// If no row matches, the box keeps its previous text.
        /// </summary>
        protected void Get_Currency_Data() 
        {
            db_obj = new Database();
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet("select c.CURRENCY_CODE from FND_CURRENCIES as c inner join GL_ACCOUNTING_SETUP as a on a.CURRENCY_CODE=c.CURRENCY_CODE where a.LDGER_ID=" + ddl_ledger.SelectedValue);
            if ( ds.Tables[0].Rows.Count > 0)
            {
                txt_currency.Text = ds.Tables[0].Rows[0]["CURRENCY_CODE"].ToString();
            }
        }
        /// <summary>
        /// Finds the period in the stored period set whose start and end dates enclose
        /// Global.sysdate for the selected ledger. It shows that period's name and sets the
        /// effective date to Global.sysdate. When nothing matches, both boxes keep their previous
        /// values.
        /// </summary>
        protected void Get_Period() //Get Reporting Period
        {
                db_obj = new Database();
                ds = new DataSet();
                // An empty or non-numeric period set id becomes NULL through ToSqlNumber, so the
                // query returns no rows and no period is filled in.
                ds = db_obj.Local_GetDataSet("select period_id,PERIOD_NAME, CONVERT(DATE,START_DATE,105) as [date] from GL_PERIODS as p  inner join GL_ACCOUNTING_SETUP as s on s.PERIOD_SET_NAME=p.PERIOD_SET_ID where PERIOD_SET_ID=" + ToSqlNumber(hid_pr_set_id.Value) + " and '" + Global.sysdate + "' between START_DATE and END_DATE and s.LDGER_ID=" + ddl_ledger.SelectedValue);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_period.Text = ds.Tables[0].Rows[0]["PERIOD_NAME"].ToString();
                    txt_effective_date.Text = Global.sysdate;
                }
            
        }
        /// <summary>
        /// Adds up every grid row's debit and credit boxes, skipping blank ones, and writes the
        /// totals as text with thousands separators. Debits of "1,000.00" and "250.5" give 1250.5,
        /// shown as "1,250.50". Values are parsed with the current culture.
        /// </summary>
        protected void Sum() // Summation of Debit Credit Column
        {
            double dr = 0;
            double cr = 0;
            foreach (GridViewRow gv in GridView1.Rows)
            {
                TextBox txt_dr = (TextBox)gv.FindControl("txt_debit");
                TextBox txt_cr = (TextBox)gv.FindControl("txt_credit");
                if (txt_dr.Text != "")
                {
                    double a=Convert.ToDouble(txt_dr.Text);
                    dr = dr +a;
                }
                if (txt_cr.Text != "")
                {
                    double b=Convert.ToDouble(txt_cr.Text);
                    cr = cr + b;
                }
            }
            txt_dr.Text = Convert.ToDecimal(dr).ToString("#,##0.00");
            txt_cr.Text = Convert.ToDecimal(cr).ToString("#,##0.00");
        }
        /// <summary>
        /// Inserts or updates the journal header through SP_DML_GL_JE_HEADERS, depending on dml
        /// ("I" or "U"), using the page's boxes plus fixed defaults for the other columns. The id
        /// the call returns is stored in hid_journal, which DML_dtl, posting and printing all
        /// depend on. Any exception, including a date that is not dd-MM-yyyy, is shown in
        /// diverrmessage instead of being thrown. Callers check that panel's visibility to decide
        /// whether to continue.
        /// </summary>
        protected void DML(string dml)
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[90];
                // The box must hold exactly dd-MM-yyyy. The date is rewritten as yyyy-MM-dd before
                // it is passed as both the creation and the default effective date.
                DateTime date_eff = DateTime.ParseExact(txt_effective_date.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture);


                string f_date_eff = date_eff.ToString("yyyy-MM-dd");




                spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", hid_journal.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[2] = db_obj.dbParameter("@LEDGER_ID", ddl_ledger.SelectedValue, "Int32", "In");
                spParam[3] = db_obj.dbParameter("@JE_CATEGORY", txt_category.Text, "String", "In");
                spParam[4] = db_obj.dbParameter("@JE_SOURCE", "", "String", "In");
                spParam[5] = db_obj.dbParameter("@PERIOD_NAME", txt_period.Text, "String", "In");
                spParam[6] = db_obj.dbParameter("@NAME", txt_journal.Text, "String", "In");
                spParam[7] = db_obj.dbParameter("@CURRENCY_CODE", txt_currency.Text, "String", "In");
                spParam[8] = db_obj.dbParameter("@STATUS", "", "String", "In");
                spParam[9] = db_obj.dbParameter("@DATE_CREATED", f_date_eff, "DateTime", "In");
                spParam[10] = db_obj.dbParameter("@ACCRUAL_REV_FLAG", "", "String", "In");
                spParam[11] = db_obj.dbParameter("@MULTI_BAL_SEG_FLAG", "", "String", "In");
                spParam[12] = db_obj.dbParameter("@ACTUAL_FLAG", "", "String", "In");
                spParam[13] = db_obj.dbParameter("@DEFAULT_EFFECTIVE_DATE", f_date_eff, "DateTime", "In");
                spParam[14] = db_obj.dbParameter("@TAX_STATUS_CODE", txt_tax.Text, "String", "In");
                spParam[15] = db_obj.dbParameter("@CONVERSION_FLAG", "", "String", "In");
                spParam[16] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[17] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[18] = db_obj.dbParameter("@ENCUMBRANCE_TYPE_ID", "0", "Int32", "In");
                spParam[19] = db_obj.dbParameter("@BUDGET_VERSION_ID", "", "Int32", "In");
                // hid_post being empty or "No" gives "N", and any other value gives "Y".
                spParam[20] = db_obj.dbParameter("@BALANCED_JE_FLAG", hid_post.Value == "" ? "N" : hid_post.Value == "No" ? "N" : "Y", "String", "In"); ;
                spParam[21] = db_obj.dbParameter("@BALANCING_SEGMENT_VALUE", "", "String", "In");
                spParam[22] = db_obj.dbParameter("@JE_BATCH_ID", "0", "Int32", "In");
                spParam[23] = db_obj.dbParameter("@FROM_RECURRING_HEADER_ID", "0", "Int32", "In");
                spParam[24] = db_obj.dbParameter("@UNIQUE_DATE", "", "String", "In");
                spParam[25] = db_obj.dbParameter("@EARLIEST_POSTABLE_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
                spParam[26] = db_obj.dbParameter("@POSTED_DATE", Convert.DBNull.ToString(), "DateTime", "In");
                spParam[27] = db_obj.dbParameter("@ACCRUAL_REV_EFFECTIVE_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
                spParam[28] = db_obj.dbParameter("@ACCRUAL_REV_PERIOD_NAME", "", "String", "In");
                spParam[29] = db_obj.dbParameter("@ACCRUAL_REV_STATUS", "", "String", "In");
                spParam[30] = db_obj.dbParameter("@ACCRUAL_REV_JE_HEADER_ID", "0", "Int32", "In");
                spParam[31] = db_obj.dbParameter("@ACCRUAL_REV_CHANGE_SIGN_FLAG", "", "String", "In");
                spParam[32] = db_obj.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
                spParam[33] = db_obj.dbParameter("@CONTROL_TOTAL", "0", "Int32", "In");
                // Totals are stripped of thousands separators and of a ".00" ending before being
                // sent as numbers. "1,250.00" becomes "1250", and "1,250.50" becomes "1250.50".
                spParam[34] = db_obj.dbParameter("@RUNNING_TOTAL_DR", txt_dr.Text.Replace(",", "").Replace(".00",""), "Double", "In");
                spParam[35] = db_obj.dbParameter("@RUNNING_TOTAL_CR", txt_cr.Text.Replace(",", "").Replace(".00", ""), "Double", "In");
                spParam[36] = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_DR", txt_dr.Text.Replace(",", "").Replace(".00", ""), "Double", "In");
                spParam[37] = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_CR", txt_cr.Text.Replace(",", "").Replace(".00", ""), "Double", "In");
                spParam[38] = db_obj.dbParameter("@CURRENCY_CONVERSION_RATE", "0", "Double", "In");
                spParam[39] = db_obj.dbParameter("@CURRENCY_CONVERSION_TYPE", "", "String", "In");
                spParam[40] = db_obj.dbParameter("@CURRENCY_CONVERSION_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
                spParam[41] = db_obj.dbParameter("@EXTERNAL_REFERENCE", txt_control_total.Text, "String", "In");
                spParam[42] = db_obj.dbParameter("@PARENT_JE_HEADER_ID", "0", "Int32", "In");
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
                spParam[73] = db_obj.dbParameter("@DOC_SEQUENCE_VALUE", txt_doc_no.Text, "Int32", "In");
                spParam[74] = db_obj.dbParameter("@JGZZ_RECON_CONTEXT", "", "String", "In");
                spParam[75] = db_obj.dbParameter("@JGZZ_RECON_REF", "", "String", "In");
                spParam[76] = db_obj.dbParameter("@REFERENCE_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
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
                spParam[87] = db_obj.dbParameter("@PAYROLL_ID", "", "Int32", "In");
                spParam[88] = db_obj.dbParameter("@P_OUT",  "0", "Int32", "Out");
                spParam[89] = db_obj.dbParameter("@DML_TYPE", dml, "String", "In");
                // Index 88 is the @P_OUT entry in the array, and the string this call returns
                // replaces hid_journal.
                hid_journal.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_HEADERS", spParam, 88);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        /// <summary>
        /// Inserts or updates one journal line through SP_DML_GL_JE_LINES. It reads the header id
        /// from hid_journal, so DML must already have run. Both entered and accounted amounts take
        /// the same debit and credit values. An empty account id is sent as "0". Unlike DML, the
        /// effective date box text is passed without reformatting. Errors go to diverrmessage in
        /// the same way as DML.
        /// </summary>
        protected void DML_dtl(string dml_type, string id,string acc_id,string desc,string debit,string credit,string ledger_id)
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[94];

                spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", hid_journal.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@JE_LINE_NUM", id, "String", "In");
                spParam[2] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[3] = db_obj.dbParameter("@LEDGER_ID", ledger_id, "Int32", "In");
                spParam[4] = db_obj.dbParameter("@CODE_COMBINATION_ID", acc_id == "" ? "0" : acc_id, "String", "In");
                spParam[5] = db_obj.dbParameter("@PERIOD_NAME", txt_period.Text, "String", "In");
                spParam[6] = db_obj.dbParameter("@EFFECTIVE_DATE", txt_effective_date.Text, "DateTime", "In");
                spParam[7] = db_obj.dbParameter("@STATUS", "", "String", "In");
                spParam[8] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[9] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[10] = db_obj.dbParameter("@ENTERED_DR", debit, "Double", "In");
                spParam[11] = db_obj.dbParameter("@ENTERED_CR", credit, "Double", "In");
                spParam[12] = db_obj.dbParameter("@ACCOUNTED_DR", debit, "Double", "In");
                spParam[13] = db_obj.dbParameter("@ACCOUNTED_CR", credit, "Double", "In");
                spParam[14] = db_obj.dbParameter("@DESCRIPTION", desc, "String", "In");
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
                spParam[43] = db_obj.dbParameter("@INVOICE_DATE", DateTime.Now.ToString(), "DateTime", "In");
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
                spParam[74] = db_obj.dbParameter("@JGZZ_RECON_DATE_11I", DateTime.Now.ToString(), "DateTime", "In");
                spParam[75] = db_obj.dbParameter("@JGZZ_RECON_ID_11I", "0", "Int32", "In");
                spParam[76] = db_obj.dbParameter("@JGZZ_RECON_REF_11I", "", "String", "In");
                spParam[77] = db_obj.dbParameter("@JGZZ_RECON_CONTEXT_11I", "", "String", "In");
                spParam[78] = db_obj.dbParameter("@TAXABLE_LINE_FLAG", "", "String", "In");
                spParam[79] = db_obj.dbParameter("@TAX_TYPE_CODE", "", "String", "In");
                spParam[80] = db_obj.dbParameter("@TAX_CODE_ID", "", "Int32", "In");
                spParam[81] = db_obj.dbParameter("@TAX_ROUNDING_RULE_CODE", "", "String", "In");
                spParam[82] = db_obj.dbParameter("@AMOUNT_INCLUDES_TAX_FLAG", "", "String", "In");
                spParam[83] = db_obj.dbParameter("@TAX_DOCUMENT_IDENTIFIER", "", "String", "In");
                spParam[84] = db_obj.dbParameter("@TAX_DOCUMENT_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[85] = db_obj.dbParameter("@TAX_CUSTOMER_NAME", "", "String", "In");
                spParam[86] = db_obj.dbParameter("@TAX_CUSTOMER_REFERENCE", "", "String", "In");
                spParam[87] = db_obj.dbParameter("@TAX_REGISTRATION_NUMBER", "", "String", "In");
                spParam[88] = db_obj.dbParameter("@TAX_LINE_FLAG", "", "String", "In");
                spParam[89] = db_obj.dbParameter("@TAX_GROUP_ID", "0", "Int32", "In");
                spParam[90] = db_obj.dbParameter("@CO_THIRD_PARTY", "", "String", "In");
                spParam[91] = db_obj.dbParameter("@CO_PROCESSED_FLAG", "", "String", "In");
                spParam[92] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[93] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // Index 92 is the @P_OUT entry in this larger parameter array.
                id = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_LINES", spParam, 92);
                }
                    catch (Exception ex)
                    {
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = ex.Message;
                    }
            
        }
        #endregion
        /// <summary>
        /// Walks every grid row and saves the rows with no line id that have a description,
        /// provided both totals are above zero. The first saved row inserts the header, which fills
        /// hid_journal. Every later row then falls into the update branch, rewriting the header
        /// before adding its own line. Rows that fail a check only set a message, and the last
        /// row's outcome is what the user sees.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
           
                    // The error panel is cleared first because DML and DML_dtl report failure only
                    // by making it visible.
                    diverrmessage.Visible = false;
                    foreach (GridViewRow g1 in GridView1.Rows)
                    {
                        string id = (g1.FindControl("lbl_id") as Label).Text;
                        string combination_id= (g1.FindControl("hid_comb") as HiddenField).Value;
                        string deb = (g1.FindControl("txt_debit") as TextBox).Text;
                        string cred = (g1.FindControl("txt_credit") as TextBox).Text;
                        string des = (g1.FindControl("txt_a_desc") as TextBox).Text;
                        if (hid_journal.Value == "")
                        {
                            if (id == "" && des != "" && Convert.ToDecimal(txt_cr.Text) > 0 && Convert.ToDecimal(txt_dr.Text) > 0)
                            {
                                DML("I");
                                // The line is written only when the header call raised no error,
                                // so a line is never attempted without a header id.
                                if (!diverrmessage.Visible)
                                    DML_dtl("I", id, combination_id, des, deb.Replace(",", "").Replace(".00", ""), cred.Replace(",", "").Replace(".00", ""), ddl_ledger.SelectedValue);
                                GetAllDtl();
                                divmessage.Visible = !diverrmessage.Visible;
                                lbl_msg.Text = Global.save_msg;
                                // After a clean save the button is disabled; after an error it
                                // stays enabled so the user can retry.
                                btn_save.Enabled = diverrmessage.Visible;

                            }
                            else if (des == "")
                            {
                                divmessage.Visible = true;
                                lbl_msg.Text = "All fields are Required...!";
                            }
                            else if (Convert.ToDecimal(txt_cr.Text) <= 0 || Convert.ToDecimal(txt_dr.Text) <= 0)
                            {
                                divmessage.Visible = true;
                                lbl_msg.Text = "Values must be greater than 0...!";
                            }

                        }
                        else if (hid_journal.Value != "")
                        {
                            // The header is updated here rather than inserted because hid_journal
                            // already holds an id, from an earlier save or from an earlier row in
                            // this same loop.
                            if (id == "" && des != "" && Convert.ToDecimal(txt_cr.Text) > 0 && Convert.ToDecimal(txt_dr.Text) > 0)
                            {
                                DML("U");
                                if (!diverrmessage.Visible)
                                    DML_dtl("I", id, combination_id, des, deb.Replace(",", "").Replace(".00", ""), cred.Replace(",", "").Replace(".00", ""), ddl_ledger.SelectedValue);
                                GetAllDtl();
                                divmessage.Visible = !diverrmessage.Visible;
                                lbl_msg.Text = Global.save_msg;
                                btn_save.Enabled = diverrmessage.Visible;

                            }
                            else if (deb != "" && cred != "" && des == "")
                            {
                                divmessage.Visible = true;
                                lbl_msg.Text = "All fields are Required...!";
                            }
                            else if (Convert.ToDecimal(txt_cr.Text) <= 0 || Convert.ToDecimal(txt_dr.Text) <= 0)
                            {
                                divmessage.Visible = true;
                                lbl_msg.Text = "Values must be greater than 0...!";
                            }
                        }
                        // Printing becomes available once any row has been looked at, whatever the
                        // outcome for that row.
                        btn_prnt.Enabled = true;
                    }
              
        }
        protected void ddl_ledger_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Runs the loaders in dependency order. bind_ledger must come before Get_Period and
        /// Get_Currency_Data, which read hid_pr_set_id and the selected ledger. Generate_V_Code
        /// runs before Get_Period fills the effective date, so it uses whatever that box held
        /// beforehand, or today's date when it is empty. The template list is then hidden and its
        /// title becomes the page header.
        /// </summary>
        protected void ddl_vch_SelectedIndexChanged(object sender, EventArgs e)
        {
            Generate_V_Code();
            bind_ledger();
            Get_Period();
            Get_Currency_Data();
            GetTemplate_Header();
            div_ddl.Visible = false;
            lbl_header.Text = ddl_vch.SelectedItem.Text;

        }
        /// <summary>
        /// Lists all periods in the stored period set and opens the list popup in a new window. The
        /// DataSet and a map of client control ids to column positions are handed over through
        /// session keys named in the query string. hid_date and txt_effective_date share position
        /// 3, so one pick fills both.
        /// </summary>
        protected void btn_lov_per_Click(object sender, EventArgs e) // Period List
        {
            db_obj = new Database();
            string qry = "select period_id,PERIOD_NAME, CONVERT(VARCHAR(10),START_DATE,105) as [date] from GL_PERIODS where PERIOD_SET_ID=" + ToSqlNumber(hid_pr_set_id.Value);


            ds = new DataSet();
            ds = db_obj.Local_GetDataSet(qry);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_per.ClientID, 1);
                rtn_info.Add(txt_period.ClientID, 2);
                rtn_info.Add(hid_date.ClientID, 3);
                rtn_info.Add(txt_effective_date.ClientID, 3);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                // With no periods, the popup still gets the empty DataSet, but lov_rtn_info is
                // left as it was from any earlier request.
                Session["lov_ds"] = ds;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Registering through ScriptManager lets the window.open script run after a partial
            // postback inside the update panel.
            ScriptManager.RegisterStartupScript(btn_lov_per, this.GetType(), "Print", s, true);


        }
        /// <summary>
        /// Recomputes the totals, then finds the row that owns the edited box: the box's parent is
        /// the cell and the cell's parent is the GridViewRow. Any text in the debit box disables
        /// that row's credit box, and clearing the debit re-enables it, so a line carries either a
        /// debit or a credit. Focus moves to the row's description.
        /// </summary>
        protected void txt_debit_TextChanged(object sender, EventArgs e)
        {
            Sum();

            
            GridViewRow gv = (GridViewRow)((TextBox)sender).Parent.Parent;
            TextBox txt_debit = (TextBox)gv.FindControl("txt_debit");
            TextBox txt_credit = (TextBox)gv.FindControl("txt_credit");
            TextBox txt_a_desc = (TextBox)gv.FindControl("txt_a_desc");
            TextBox txt_tb = (TextBox)gv.FindControl("txt_a_desc");
            if (txt_debit.Text != "")
            {
                txt_credit.Enabled = false;
            }
            else if (txt_debit.Text == "0")
            {
                txt_debit.Enabled = false;
                txt_credit.Enabled = true;
            }
            else if (txt_debit.Text == "")
            {
                txt_credit.Enabled = true;
            }
            Page.SetFocus(txt_a_desc.ClientID);
        }
        /// <summary>
        /// Mirrors the debit handler. Text in the credit box disables the row's debit box, and an
        /// empty credit re-enables it, after the totals are recomputed.
        /// </summary>
        protected void txt_credit_TextChanged(object sender, EventArgs e)
        {
            Sum();

           
            GridViewRow gv = (GridViewRow)((TextBox)sender).Parent.Parent;
            TextBox txt_debit = (TextBox)gv.FindControl("txt_debit");
            TextBox txt_credit = (TextBox)gv.FindControl("txt_credit");
            TextBox txt_a_desc = (TextBox)gv.FindControl("txt_a_desc");
            if (txt_credit.Text != "")
            {
                txt_debit.Enabled = false;
            }
            else if (txt_credit.Text == "")
            {
                txt_debit.Enabled = true;
            }
            Page.SetFocus(txt_a_desc.ClientID);
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {


        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }
        /// <summary>
        /// Posts a saved journal only when the formatted totals match exactly as text, such as
        /// "1,250.00" on both sides. The update sets BALANCED_JE_FLAG to 'Y' only where it is still
        /// 'N', so an already posted header is left unchanged. The post button is then disabled.
        /// </summary>
        protected void btn_post_Click(object sender, EventArgs e)
        {
            if (hid_journal.Value != "")
            {
                if (txt_dr.Text == txt_cr.Text)
                {

                    db_obj = new Database();
                    ds = new DataSet();
                    string qry = "update GL_JE_HEADERS set BALANCED_JE_FLAG = 'Y',POSTED_DATE='" + System.DateTime.Now.ToString() + "',LAST_UPDATE_DATE='" + System.DateTime.Now.ToString() + "',LAST_UPDATED_BY=" + Session["u_id"].ToString() + ",LAST_UPDATE_LOGIN=" + Session["s_id"].ToString() + " where BALANCED_JE_FLAG='N' and JE_HEADER_ID=" + ToSqlNumber(hid_journal.Value);
                    db_obj.ExecuteNonQuery(qry);
                    divmessage.Visible = true;
                    lbl_msg.Text = "Transaction Posted Successfully";
                    btn_post.Enabled = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Credit Balance must be Equal to Debit Balance";
                }
            }
        }
        /// <summary>
        /// Looks up the description of the account number typed in the clicked row's txt_acc,
        /// doubling single quotes in the typed text. The description is shown in the one shared
        /// txt_acc_desc box rather than in the row, and that box is left unchanged when no account
        /// matches. Focus then returns to the row's account box.
        /// </summary>
        protected void btn_desc_Click(object sender, EventArgs e)
        {
            

            db_obj = new Database();
            ds = new DataSet();
            int row_index = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
            TextBox txt_acc = (TextBox)GridView1.Rows[row_index].Cells[0].FindControl("txt_acc");
            string qry = "select DESCRIPTION as [desc] from GL_CODE_COMBINATIONS where account_id='" + txt_acc.Text.Replace("'", "''") + "'";
            ds = db_obj.Local_GetDataSet(qry);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_acc_desc.Text = ds.Tables[0].Rows[0]["desc"].ToString();
            }
            Page.SetFocus(GridView1.Rows[row_index].Cells[0].FindControl("txt_acc").ClientID);
        }
        /// <summary>
        /// Returns to template selection and clears hid_journal, so the next save inserts a new
        /// header instead of updating the previous one.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            dv.Visible = false;
            div_ddl.Visible = true;
            btn_save.Enabled = true;
            hid_journal.Value = "";
            divmessage.Visible = false;
            GetVouchers();
        }
        /// <summary>
        /// Removes the clicked row from the stored template table and rebinds the grid and totals.
        /// The grid row index is used as the table row index, so the two must stay in the same
        /// order. The last remaining row is never removed, so the grid always keeps at least one
        /// line.
        /// </summary>
        protected void lnk_dlt_Click(object sender, EventArgs e)
        {
            LinkButton lnk_dlt = (LinkButton)sender;
            GridViewRow currentRow = (GridViewRow)lnk_dlt.NamingContainer;

            int val = currentRow.RowIndex;

            if (ViewState["dt_gl"] != null)
            {
                DataTable dt = (DataTable)ViewState["dt_gl"];
                if (dt.Rows.Count > 1)
                {
                    dt.Rows.Remove(dt.Rows[currentRow.RowIndex]);
                }
                ViewState["dt_gl"] = dt;
                GridView1.DataSource = dt;
                GridView1.DataBind();
                Sum();
            }
        }
        /// <summary>
        /// Prints the saved journal. It fetches the rows from SP_GENERATE_VOUCHERS for hid_journal,
        /// renders the JV_Voucher report to PDF bytes in memory, and writes them to voucher plus
        /// the header id plus .pdf in the PDF folder. The browser is then redirected to that file.
        /// </summary>
        protected void btn_prnt_Click(object sender, EventArgs e)
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam=new SqlParameter[1];
            spParam[0]=db_obj.dbParameter("@HEADER_ID",hid_journal.Value,"String","In");
            ds = db_obj.Local_GetDataSetSP("SP_GENERATE_VOUCHERS", spParam);

            ReportViewer rpt=new ReportViewer();
            rpt.Visible = true;
            rpt.ProcessingMode = ProcessingMode.Local;
            string path = rpt.LocalReport.ReportPath = (Server.MapPath("~/Report/GL/JV_Voucher.rdlc"));
            rpt.LocalReport.ReportPath = path;
            // The name "DataSet1" must match the dataset name inside the report definition, or the
            // report cannot find its rows.
            ReportDataSource RDS1 = new ReportDataSource("DataSet1", ds.Tables[0]);
            ReportParameter[] rptParam = new ReportParameter[3];
            // The date, voucher number and currency come from the page boxes, not from the
            // database rows, so they show what is currently on screen.
            rptParam[0] = new ReportParameter("date", txt_effective_date.Text);
            rptParam[1] = new ReportParameter("v_no", txt_control_total.Text);
            rptParam[2] = new ReportParameter("currency", txt_currency.Text);
            rpt.LocalReport.SetParameters(rptParam);
            rpt.LocalReport.DataSources.Clear();
            rpt.LocalReport.DataSources.Add(RDS1);
            Warning[] warnings;
            string[] streamIds;
            string mimeType = string.Empty;
            string encoding = string.Empty;
            string extension = string.Empty;
            byte[] bytes = rpt.LocalReport.Render("PDF", "<DeviceInfo><OutputFormat>PDF</OutputFormat><HumanReadablePDF>False</HumanReadablePDF></DeviceInfo>", out mimeType, out encoding, out extension, out streamIds, out warnings);

            string pdfPath = GetPdfPath("voucher" + hid_journal.Value + ".pdf");
            // When the file name does not resolve directly inside the PDF folder, nothing is
            // written and no redirect happens.
            if (pdfPath == null)
            {
                return;
            }
            using (FileStream fs = File.Create(pdfPath))
            {
                fs.Write(bytes, 0, bytes.Length);
            }
            string fileName = Server.MapPath("~/PDF/myfilename.pdf");
            string url = "http://" + Request.ServerVariables["http_host"] + "/PDF/" + "voucher" + hid_journal.Value + ".pdf";

            // Passing false lets the request finish normally instead of ending the response at
            // once.
            Response.Redirect(url, false);

        }
    }
}
