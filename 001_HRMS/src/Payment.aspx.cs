/*
 * Creates or edits one supplier payment record. Page_Load binds the lookup lists, and when an id
 * is passed GetAll loads the record into them; from then on the id lives in hid_check.
 * btn_save_Click sends an insert or update through DML, treats a visible error panel as failure,
 * and on success records the used cheque number with UpdateLastIssueNo. Choosing a supplier
 * reloads its sites, and choosing processing profile "2" proposes the next document number for the
 * selected bank account. btn_inv_payment_Click hands the vendor, payment id and amount to
 * InvPayment so the amount can be split across invoices.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
namespace HRMS
{
    public partial class Payment : System.Web.UI.Page
    {
        /// <summary>
        /// Shared working objects; each helper replaces them with new instances before use.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        String bank_Acc_id = "";
        String bank_Acc_name = "";
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Response.Redirect ends the response here, so a request without both session
                // values never reaches the binding below.
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // Every list is bound before GetAll because GetAll selects values in them.
                // Supplier sites are the exception: GetAll binds them itself once the vendor is
                // known.
                BindPayment_Method();
                BindPayment_Type();
                BindOperatingUnit();
                BindSuppler();
                BindCurrency();
                BindBank();
                BindProcessingType();
                if (Request.QueryString["id"] != null)
                {
                    // hid_check carries the decrypted payment id across postbacks. btn_save_Click
                    // uses it to choose insert or update, and btn_inv_payment_Click passes it on.
                    hid_check.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }
            }
        }
        /// <summary>
        /// Turns a list value into text that is spliced into SQL. A value that parses as a 64-bit
        /// integer is re-printed from the parsed number; anything else becomes the literal NULL.
        /// Examples: "42" gives "42", " 42 " gives "42", and "" or "abc" give "NULL". Under SQL
        /// Server's default null handling a "= NULL" filter matches no row, so an unselected list
        /// yields an empty result.
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            long number;
            return long.TryParse(value, out number) ? number.ToString() : "NULL";
        }
        /// <summary>
        /// Loads one payment by id and pushes each column into its control.
        /// </summary>
        private void GetAll()
        {
            
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@CHECK_ID", hid_check.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SYS_AP_CHECKS_ALL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_ou.SelectedValue = ds.Tables[0].Rows[0]["LEGAL_ENTITY_ID"].ToString();
                ddl_partner.SelectedValue = ds.Tables[0].Rows[0]["VENDOR_ID"].ToString();
                ddl_supplier_site.SelectedValue = ds.Tables[0].Rows[0]["VENDOR_SITE_ID"].ToString();
                // The box shows CHECK_DATE as text, but DML sends the current time as CHECK_DATE
                // on every save.
                txt_pay_date.Text = ds.Tables[0].Rows[0]["CHECK_DATE"].ToString();
                txt_pay_amt.Text = ds.Tables[0].Rows[0]["AMOUNT"].ToString();
                ddl_pay_curr.SelectedValue = ds.Tables[0].Rows[0]["CURRENCY_CODE"].ToString();
                ddl_pay_method.SelectedValue = ds.Tables[0].Rows[0]["PAYMENT_METHOD_LOOKUP_CODE"].ToString();
                txt_doc_co.Text= ds.Tables[0].Rows[0]["CHECK_NUMBER"].ToString();
                txt_pay_doc.Text = ds.Tables[0].Rows[0]["CHECKRUN_NAME"].ToString();
                ddl_bank_acc.SelectedValue = ds.Tables[0].Rows[0]["BANK_ACCOUNT_ID"].ToString();
                // The processing profile id is stored as PAYMENT_TYPE_FLAG; DML writes it back
                // from the same list.
                ddl_pay_proc_prof.SelectedValue = ds.Tables[0].Rows[0]["PAYMENT_TYPE_FLAG"].ToString();
                // BindSupplerSites filters on ddl_partner.SelectedValue, so it has to run after
                // the vendor has been selected above.
                BindSupplerSites();
                // The invoice split button is shown only once a saved payment exists, either on
                // load here or after a successful save.
                btn_inv_payment.Visible = true;
            }
        }
        /// <summary>
        /// Lists every payment processing profile. Its ids are the values that
        /// ddl_pay_proc_prof_SelectedIndexChanged compares against.
        /// </summary>
        private void BindProcessingType()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            ds = obj_db.Local_GetDataSet("select SYSTEM_PROFILE_ID as id,SYSTEM_PROFILE_NAME as [desc] from SYS_PMT_PROFILES_TL");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_pay_proc_prof.DataValueField = "id";
                ddl_pay_proc_prof.DataTextField = "desc";
                ddl_pay_proc_prof.DataSource = ds.Tables[0];
                ddl_pay_proc_prof.DataBind();
                ListItem item = new ListItem("---- Select ----", "");
                ddl_pay_proc_prof.Items.Insert(0, item);

            }
        }
        /// <summary>
        /// Fills ddl_type from the PAYABLE_PAYMENT_TYPE lookup.
        /// </summary>
        private void BindPayment_Type()
        {

            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PAYABLE_PAYMENT_TYPE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "desc";
                ddl_type.DataValueField = "id";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
                ListItem item = new ListItem("---- Select ----", "");
                ddl_type.Items.Insert(0, item);
            }
        }
        /// <summary>
        /// The PAYMENT_TYPE lookup feeds the payment method list, and its ids are saved as
        /// PAYMENT_METHOD_LOOKUP_CODE.
        /// </summary>
        private void BindPayment_Method()
        {

            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PAYMENT_TYPE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_pay_method.DataTextField = "desc";
                ddl_pay_method.DataValueField = "id";
                ddl_pay_method.DataSource = ds;
                ddl_pay_method.DataBind();
                ListItem item = new ListItem("---- Select ----", "");
                ddl_pay_method.Items.Insert(0, item);
            }
        }
        /// <summary>
        /// A failure in this query shows its message in the error panel instead of stopping the
        /// page, and the remaining lists still bind.
        /// </summary>
        private void BindOperatingUnit()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                ds = obj_db.Local_GetDataSet("select LEGAL_ENTITY_ID as id, LEGAL_ENTITY_NAME	as [desc] from GL_LEGAL_ENTITY");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ou.DataTextField = "desc";
                    ddl_ou.DataValueField = "id";
                    ddl_ou.DataSource = ds;
                    ddl_ou.DataBind();
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_ou.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        private void BindBank()
        {
            obj_db = new Database();
            ds = new DataSet();
           // Each account is shown as the first seven characters of its name, a dash, and the last
           // four characters of its number. Example: the name "Operating Funds" with the number
           // "0012345678" gives "Operati-5678". The account id is the value that BindChqNo and
           // UpdateLastIssueNo filter on.
           ds = obj_db.Local_GetDataSet("SELECT BANK_ACCOUNT_ID as id,left(BANK_ACCOUNT_NAME, 7)+'-'+RIGHT(BANK_ACCOUNT_NUM, 4) as [desc] FROM SYS_CE_BANK_ACCOUNTS");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_bank_acc.DataTextField = "desc";
                ddl_bank_acc.DataValueField = "id";
                ddl_bank_acc.DataSource = ds;
                ddl_bank_acc.DataBind();
                ListItem item = new ListItem("--- Select ---", "");
                ddl_bank_acc.Items.Insert(0, item);
            }
        }
        private void BindSuppler()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                ds = obj_db.Local_GetDataSet("select VENDOR_ID as id,VENDOR_NAME as [desc] from AP_SUPPLIERS");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_partner.DataTextField = "desc";
                    ddl_partner.DataValueField = "id";
                    ddl_partner.DataSource = ds;
                    ddl_partner.DataBind();
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_partner.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        /// <summary>
        /// Proposes the document name and the next document number for the selected bank account.
        /// If several documents share the account, only the first returned row is used, and if none
        /// match, both boxes keep what they held. Example: a first available number of 1001 with
        /// nothing issued yet gives 1001; a last issued number of 1005 with a last available number
        /// of 2000 gives 1006.
        /// </summary>
        private void BindChqNo()
        {
            obj_db = new Database();
            ds = new DataSet();
            // Doc_No is only computed for a row whose last issued number (null read as 0) is at or
            // below LAST_AVAILABLE_DOCUMENT_NUMBER. When the row does not meet that, Doc_No comes back null
            // and the textbox is left empty.
            ds = obj_db.Local_GetDataSet("select PAYMENT_DOCUMENT_NAME,case when isnull(LAST_ISSUED_DOCUMENT_NUMBER,0) <= LAST_AVAILABLE_DOCUMENT_NUMBER then (case when LAST_ISSUED_DOCUMENT_NUMBER is null then FIRST_AVAILABLE_DOCUMENT_NUM else LAST_ISSUED_DOCUMENT_NUMBER+1 end) end as Doc_No from SYS_CE_PAYMENT_DOCUMENTS where INTERNAL_BANK_ACCOUNT_ID=" + ToSqlNumber(ddl_bank_acc.SelectedValue) + "");
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_pay_doc.Text = ds.Tables[0].Rows[0]["PAYMENT_DOCUMENT_NAME"].ToString();
                txt_doc_co.Text = ds.Tables[0].Rows[0]["Doc_No"].ToString();
            }
        }
        /// <summary>
        /// Fills the site list for the selected supplier, showing each site by its first address
        /// line. With no sites the list is rebound empty and shows one "No Data Found" entry with
        /// an empty value, so no sites from an earlier supplier remain.
        /// </summary>
        private void BindSupplerSites()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet("select VENDOR_SITE_ID as id,ADDRESS_LINE1 AS [desc] from AP_SUPPLIER_SITES_ALL where VENDOR_ID=" + ToSqlNumber(ddl_partner.SelectedValue) + ""); 
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_supplier_site.DataTextField = "desc";
                    ddl_supplier_site.DataValueField = "id";
                    ddl_supplier_site.DataSource = ds;
                    ddl_supplier_site.DataBind();
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_supplier_site.Items.Insert(0, item);

                }
                else
                {
                    ddl_supplier_site.DataSource = ds;
                    ddl_supplier_site.DataBind();
                    ListItem item = new ListItem("No Data Found", "");
                    ddl_supplier_site.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
         /// <summary>
         /// Currency codes are the values and names the display text; GetAll and DML both work with
         /// the code.
         /// </summary>
         private void BindCurrency()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select CURRENCY_CODE as id,NAME as [desc] from FND_CURRENCIES");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_pay_curr.DataTextField = "desc";
                ddl_pay_curr.DataValueField = "id";
                ddl_pay_curr.DataSource = ds;
                ddl_pay_curr.DataBind();
                ListItem item = new ListItem("---- Select ----", "");
                ddl_pay_curr.Items.Insert(0, item);
            }
        }
        /// <summary>
        /// Records the cheque number just used as the account's last issued number, unless a higher
        /// number was already issued, so the next BindChqNo for this account offers the number after it.
        /// </summary>
        private void UpdateLastIssueNo()
        {
            obj_db = new Database();
            long docNo;
            long bankAccountId;
            // Nothing is written unless both the document number box and the bank account hold
            // whole numbers, so a payment saved without a numeric document number leaves the
            // counter alone.
            if (!long.TryParse(txt_doc_co.Text, out docNo) || !long.TryParse(ddl_bank_acc.SelectedValue, out bankAccountId))
            {
                return;
            }
            // The condition only ever raises the counter. Example: with 1005 stored, a payment
            // numbered 1006 sets 1006, while re-saving an older payment numbered 1003 leaves 1005.
            // A document row with no issued number yet takes this number.
            obj_db.ExecuteNonQuery("update SYS_CE_PAYMENT_DOCUMENTS set LAST_ISSUED_DOCUMENT_NUMBER =" + docNo + " where INTERNAL_BANK_ACCOUNT_ID=" + bankAccountId + " and (LAST_ISSUED_DOCUMENT_NUMBER is null or LAST_ISSUED_DOCUMENT_NUMBER < " + docNo + ")");
        }
        /// <summary>
        /// Sends the whole form to SP_DML_SYS_AP_CHECKS_ALL as an insert ("I") or an update ("U").
        /// The amount, bank account, payment id, cheque number, currency, method, profile, document
        /// name, vendor, site, legal entity, user and session ids and two timestamps come from the
        /// form or the runtime; the other parameters are empty strings or
        /// Convert.DBNull.ToString(). Any exception is shown in the error panel, and hid_check
        /// keeps its previous value.
        /// </summary>
        private void DML(string dml_type)
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[155];
                // The amount box is shown as "#,##0.00" after txt_pay_amt_TextChanged runs. Commas
                // and a trailing ".00" are stripped before the value is sent as a number. For
                // example, "1,250.00" becomes "1250" and "1,250.50" becomes "1250.50".
                spParam[0] = obj_db.dbParameter("@AMOUNT", txt_pay_amt.Text.Replace(",", "").Replace(".00", ""), "Double", "In");
                spParam[1] = obj_db.dbParameter("@BANK_ACCOUNT_ID", ddl_bank_acc.SelectedValue, "Int32", "In");
                spParam[2] = obj_db.dbParameter("@BANK_ACCOUNT_NAME", "", "String", "In");
                // CHECK_DATE and ANTICIPATED_VALUE_DATE are both sent as the server's current
                // time, in its default string format, on updates as well as inserts.
                spParam[3] = obj_db.dbParameter("@CHECK_DATE", DateTime.Now.ToString(), "DateTime", "In");
                // Empty on an insert. On an update it is the id loaded in Page_Load or returned by
                // an earlier insert.
                spParam[4] = obj_db.dbParameter("@CHECK_ID", hid_check.Value, "Int32", "In");
                // The cheque number is whatever txt_doc_co holds, whether typed or proposed by
                // BindChqNo.
                spParam[5] = obj_db.dbParameter("@CHECK_NUMBER", txt_doc_co.Text, "Int32", "In");
                spParam[6] = obj_db.dbParameter("@CURRENCY_CODE", ddl_pay_curr.SelectedValue, "String", "In");
                spParam[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[8] = obj_db.dbParameter("@PAYMENT_METHOD_LOOKUP_CODE", ddl_pay_method.SelectedValue, "String", "In");
                // The processing profile id goes into PAYMENT_TYPE_FLAG, which GetAll reads back
                // into the same list.
                spParam[9] = obj_db.dbParameter("@PAYMENT_TYPE_FLAG", ddl_pay_proc_prof.SelectedValue, "String", "In");
                spParam[10] = obj_db.dbParameter("@ADDRESS_LINE1",  "" , "String", "In");
                spParam[11] = obj_db.dbParameter("@ADDRESS_LINE2", "" , "String", "In");
                spParam[12] = obj_db.dbParameter("@ADDRESS_LINE3", "", "String", "In");
                spParam[13] = obj_db.dbParameter("@CHECKRUN_NAME", txt_pay_doc.Text, "String", "In");
                spParam[14] = obj_db.dbParameter("@CHECK_FORMAT_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[15] = obj_db.dbParameter("@CHECK_STOCK_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[16] = obj_db.dbParameter("@CITY", "", "String", "In");
                spParam[17] = obj_db.dbParameter("@COUNTRY",  "", "String", "In");
                spParam[18] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[19] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[20] = obj_db.dbParameter("@STATUS_LOOKUP_CODE",  "", "String", "In");
                spParam[21] = obj_db.dbParameter("@VENDOR_NAME", "" , "String", "In");
                spParam[22] = obj_db.dbParameter("@VENDOR_SITE_CODE", "", "String", "In");
                spParam[23] = obj_db.dbParameter("@ZIP", "" , "String", "In");
                spParam[24] = obj_db.dbParameter("@BANK_ACCOUNT_NUM", "", "String", "In");
                spParam[25] = obj_db.dbParameter("@BANK_ACCOUNT_TYPE",  "", "String", "In");
                spParam[26] = obj_db.dbParameter("@BANK_NUM", "", "String", "In");
                spParam[27] = obj_db.dbParameter("@CHECK_VOUCHER_NUM", Convert.DBNull.ToString(), "Int32", "In");
                spParam[28] = obj_db.dbParameter("@CLEARED_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
                spParam[29] = obj_db.dbParameter("@CLEARED_DATE", Convert.DBNull.ToString(), "DateTime", "In");
                spParam[30] = obj_db.dbParameter("@DOC_CATEGORY_CODE", "", "String", "In");
                spParam[31] = obj_db.dbParameter("@DOC_SEQUENCE_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[32] = obj_db.dbParameter("@DOC_SEQUENCE_VALUE", Convert.DBNull.ToString(), "Int32", "In");
                spParam[33] = obj_db.dbParameter("@PROVINCE", "", "String", "In");
                spParam[34] = obj_db.dbParameter("@RELEASED_AT",  "", "String", "In");
                spParam[35] = obj_db.dbParameter("@RELEASED_BY", Convert.DBNull.ToString(), "Int32", "In");
                spParam[36] = obj_db.dbParameter("@STATE", "" , "String", "In");
                spParam[37] = obj_db.dbParameter("@STOPPED_AT", "", "String", "In");
                spParam[38] = obj_db.dbParameter("@STOPPED_BY", Convert.DBNull.ToString(), "Int32", "In");
                spParam[39] = obj_db.dbParameter("@VOID_DATE", Convert.DBNull.ToString(), "DateTime", "In");
                spParam[40] = obj_db.dbParameter("@ATTRIBUTE1","" , "String", "In");
                spParam[41] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
                spParam[42] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
                spParam[43] = obj_db.dbParameter("@ATTRIBUTE12",  "", "String", "In");
                spParam[44] = obj_db.dbParameter("@ATTRIBUTE13",  "", "String", "In");
                spParam[45] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
                spParam[46] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
                spParam[47] = obj_db.dbParameter("@ATTRIBUTE2", "" , "String", "In");
                spParam[48] = obj_db.dbParameter("@ATTRIBUTE3",  "", "String", "In");
                spParam[49] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[50] = obj_db.dbParameter("@ATTRIBUTE5", "" , "String", "In");
                spParam[51] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
                spParam[52] = obj_db.dbParameter("@ATTRIBUTE7","" , "String", "In");
                spParam[53] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
                spParam[54] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
                spParam[55] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "" , "String", "In");
                spParam[56] = obj_db.dbParameter("@FUTURE_PAY_DUE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
                spParam[57] = obj_db.dbParameter("@TREASURY_PAY_DATE", Convert.DBNull.ToString(), "DateTime", "In");
                spParam[58] = obj_db.dbParameter("@TREASURY_PAY_NUMBER",  Convert.DBNull.ToString(), "Int32", "In");
                spParam[59] = obj_db.dbParameter("@USSGL_TRANSACTION_CODE",  "", "String", "In");
                spParam[60] = obj_db.dbParameter("@USSGL_TRX_CODE_CONTEXT",  "", "String", "In");
                spParam[61] = obj_db.dbParameter("@WITHHOLDING_STATUS_LOOKUP_CODE",  "", "String", "In");
                spParam[62] = obj_db.dbParameter("@RECONCILIATION_BATCH_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[63] = obj_db.dbParameter("@CLEARED_BASE_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
                spParam[64] = obj_db.dbParameter("@CLEARED_EXCHANGE_RATE", Convert.DBNull.ToString(), "Int32", "In");
                spParam[65] = obj_db.dbParameter("@CLEARED_EXCHANGE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
                spParam[66] = obj_db.dbParameter("@CLEARED_EXCHANGE_RATE_TYPE", "" , "String", "In");
                spParam[67] = obj_db.dbParameter("@ADDRESS_LINE4",  "" , "String", "In");
                spParam[68] = obj_db.dbParameter("@COUNTY", "", "String", "In");
                spParam[69] = obj_db.dbParameter("@ADDRESS_STYLE", "", "String", "In");
                spParam[70] = obj_db.dbParameter("@ORG_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[71] = obj_db.dbParameter("@VENDOR_ID", ddl_partner.SelectedValue, "Int32", "In");
                spParam[72] = obj_db.dbParameter("@VENDOR_SITE_ID", ddl_supplier_site.SelectedValue, "Int32", "In");
                spParam[73] = obj_db.dbParameter("@EXCHANGE_RATE", Convert.DBNull.ToString(), "Int32", "In");
                spParam[74] = obj_db.dbParameter("@EXCHANGE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
                spParam[75] = obj_db.dbParameter("@EXCHANGE_RATE_TYPE", "" , "String", "In");
                spParam[76] = obj_db.dbParameter("@BASE_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
                spParam[77] = obj_db.dbParameter("@CHECKRUN_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[78] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[79] = obj_db.dbParameter("@CLEARED_ERROR_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
                spParam[80] = obj_db.dbParameter("@CLEARED_CHARGES_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
                spParam[81] = obj_db.dbParameter("@CLEARED_ERROR_BASE_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
                spParam[82] = obj_db.dbParameter("@CLEARED_CHARGES_BASE_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
                spParam[83] = obj_db.dbParameter("@POSITIVE_PAY_STATUS_CODE", "" , "String", "In");
                spParam[84] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "" , "String", "In");
                spParam[85] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1",  "", "String", "In");
                spParam[86] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", "" , "String", "In");
                spParam[87] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", "" , "String", "In");
                spParam[88] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", "" , "String", "In");
                spParam[89] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", "" , "String", "In");
                spParam[90] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6",  "" , "String", "In");
                spParam[91] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
                spParam[92] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
                spParam[93] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", "" , "String", "In");
                spParam[94] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10", "" , "String", "In");
                spParam[95] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE11", "" , "String", "In");
                spParam[96] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE12", "" , "String", "In");
                spParam[97] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE13",  "", "String", "In");
                spParam[98] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE14",  "", "String", "In");
                spParam[99] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE15", "", "String", "In");
                spParam[100] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE16",  "", "String", "In");
                spParam[101] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE17",  "", "String", "In");
                spParam[102] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE18",  "", "String", "In");
                spParam[103] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE19",  "", "String", "In");
                spParam[104] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE20", "" , "String", "In");
                spParam[105] = obj_db.dbParameter("@TRANSFER_PRIORITY", "" , "String", "In");
                spParam[106] = obj_db.dbParameter("@EXTERNAL_BANK_ACCOUNT_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[107] = obj_db.dbParameter("@STAMP_DUTY_AMT", Convert.DBNull.ToString(), "Int32", "In");
                spParam[108] = obj_db.dbParameter("@STAMP_DUTY_BASE_AMT", Convert.DBNull.ToString(), "Int32", "In");
                spParam[109] = obj_db.dbParameter("@MRC_CLEARED_BASE_AMOUNT",  "", "String", "In");
                spParam[110] = obj_db.dbParameter("@MRC_CLEARED_EXCHANGE_RATE",  "", "String", "In");
                spParam[111] = obj_db.dbParameter("@MRC_CLEARED_EXCHANGE_DATE", "" , "String", "In");
                spParam[112] = obj_db.dbParameter("@MRC_CLEARED_EXCHANGE_RATE_TYPE", "" , "String", "In");
                spParam[113] = obj_db.dbParameter("@MRC_EXCHANGE_RATE", "" , "String", "In");
                spParam[114] = obj_db.dbParameter("@MRC_EXCHANGE_DATE",  "", "String", "In");
                spParam[115] = obj_db.dbParameter("@MRC_EXCHANGE_RATE_TYPE", "" , "String", "In");
                spParam[116] = obj_db.dbParameter("@MRC_BASE_AMOUNT", "" , "String", "In");
                spParam[117] = obj_db.dbParameter("@MRC_CLEARED_ERROR_BASE_AMOUNT",  "", "String", "In");
                spParam[118] = obj_db.dbParameter("@MRC_CLEARED_CHARGES_BASE_AMT",  "", "String", "In");
                spParam[119] = obj_db.dbParameter("@MRC_STAMP_DUTY_BASE_AMT", "" , "String", "In");
                spParam[120] = obj_db.dbParameter("@MATURITY_EXCHANGE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
                spParam[121] = obj_db.dbParameter("@MATURITY_EXCHANGE_RATE_TYPE", "" , "String", "In");
                spParam[122] = obj_db.dbParameter("@MATURITY_EXCHANGE_RATE", Convert.DBNull.ToString(), "Int32", "In");
                spParam[123] = obj_db.dbParameter("@DESCRIPTION", "" , "String", "In");
                spParam[124] = obj_db.dbParameter("@ACTUAL_VALUE_DATE",  Convert.DBNull.ToString(), "DateTime", "In");
                spParam[125] = obj_db.dbParameter("@ANTICIPATED_VALUE_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[126] = obj_db.dbParameter("@RELEASED_DATE", Convert.DBNull.ToString(), "DateTime", "In");
                spParam[127] = obj_db.dbParameter("@STOPPED_DATE", Convert.DBNull.ToString(), "DateTime", "In");
                spParam[128] = obj_db.dbParameter("@MRC_MATURITY_EXG_DATE",  "", "String", "In");
                spParam[129] = obj_db.dbParameter("@MRC_MATURITY_EXG_RATE", "" , "String", "In");
                spParam[130] = obj_db.dbParameter("@MRC_MATURITY_EXG_RATE_TYPE", "" , "String", "In");
                spParam[131] = obj_db.dbParameter("@IBAN_NUMBER",  "", "String", "In");
                spParam[132] = obj_db.dbParameter("@VOID_CHECK_ID",  Convert.DBNull.ToString(), "Int32", "In");
                spParam[133] = obj_db.dbParameter("@VOID_CHECK_NUMBER",  Convert.DBNull.ToString(), "Int32", "In");
                spParam[134] = obj_db.dbParameter("@CE_BANK_ACCT_USE_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[135] = obj_db.dbParameter("@PAYMENT_METHOD_CODE", "" , "String", "In");
                spParam[136] = obj_db.dbParameter("@PARTY_ID",  Convert.DBNull.ToString(), "Int32", "In");
                spParam[137] = obj_db.dbParameter("@PARTY_SITE_ID",  Convert.DBNull.ToString(), "Int32", "In");
                spParam[138] = obj_db.dbParameter("@PAYMENT_PROFILE_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[139] = obj_db.dbParameter("@SETTLEMENT_PRIORITY", "", "String", "In");
                spParam[140] = obj_db.dbParameter("@BANK_CHARGE_BEARER", "" , "String", "In");
                spParam[141] = obj_db.dbParameter("@LEGAL_ENTITY_ID", ddl_ou.SelectedValue, "Int32", "In");
                spParam[142] = obj_db.dbParameter("@PAYMENT_DOCUMENT_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[143] = obj_db.dbParameter("@COMPLETED_PMTS_GROUP_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[144] = obj_db.dbParameter("@PAYMENT_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[145] = obj_db.dbParameter("@PAYMENT_INSTRUCTION_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[146] = obj_db.dbParameter("@REMIT_TO_SUPPLIER_NAME",  "", "String", "In");
                spParam[147] = obj_db.dbParameter("@REMIT_TO_SUPPLIER_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[148] = obj_db.dbParameter("@REMIT_TO_SUPPLIER_SITE", "", "String", "In");
                spParam[149] = obj_db.dbParameter("@REMIT_TO_SUPPLIER_SITE_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[150] = obj_db.dbParameter("@RELATIONSHIP_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[151] = obj_db.dbParameter("@PAYCARD_AUTHORIZATION_NUMBER", "" , "String", "In");
                spParam[152] = obj_db.dbParameter("@PAYCARD_REFERENCE_ID", Convert.DBNull.ToString(), "Int32", "In");
                spParam[153] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[154] = obj_db.dbParameter("@DML", dml_type, "String", "In");
                // Index 153 is @P_OUT, sent with "0". The value returned for it replaces
                // hid_check, which turns later saves into updates and gives btn_inv_payment_Click
                // an id to pass on.
                hid_check.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_AP_CHECKS_ALL", spParam, 153);
            }
            catch (Exception ex)
            {
                // The panel's visibility is the failure signal that btn_save_Click checks after
                // calling DML.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Payment/PaymentIndex.aspx");
        }
        /// <summary>
        /// Insert and update follow the same steps and differ only in the operation letter and the
        /// message shown.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_check.Value == "")
            {
                // The error panel is hidden before DML so that a message left from an earlier
                // request is not mistaken for a failure of this save.
                diverrmessage.Visible = false;
                DML("I");
                if (diverrmessage.Visible)
                {
                    return;
                }
                // The counter advances only after the payment row has been written, so a failed
                // save does not use up a number.
                UpdateLastIssueNo();
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
                btn_inv_payment.Visible = true;

            }
            else if (hid_check.Value != "")
            {
                diverrmessage.Visible = false;
                DML("U");
                if (diverrmessage.Visible)
                {
                    return;
                }
                UpdateLastIssueNo();
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
                btn_inv_payment.Visible = true;
            }

        }

        /// <summary>
        /// Index 0 is the placeholder; picking it leaves the site list as it was.
        /// </summary>
        protected void ddl_partner_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddl_partner.SelectedIndex >0)
            {
                BindSupplerSites();
            }
            
        }

        /// <summary>
        /// Reformats the amount for display. For example, "1250.5" becomes "1,250.50". A
        /// non-numeric entry is left as typed.
        /// </summary>
        protected void txt_pay_amt_TextChanged(object sender, EventArgs e)
        {
            decimal amount;
            if (txt_pay_amt.Text != "" && decimal.TryParse(txt_pay_amt.Text, out amount))
            {
                txt_pay_amt.Text = amount.ToString("#,##0.00");
            }
        }

        protected void btn_inv_payment_Click(object sender, EventArgs e)
        {
            // The vendor id, payment id and amount text (as displayed, possibly with grouping)
            // each go through Global.Encrypt, and InvPayment's Page_Load reads them back with
            // Global.Decrypt. The button is made visible only after a load or a successful save,
            // which is when hid_check is set.
            Response.Redirect("~/Payables/Payment/InvPayment.aspx?vid=" + Global.Encrypt(ddl_partner.SelectedValue) + "&id=" + Global.Encrypt(hid_check.Value) + "&pmt=" + Global.Encrypt(txt_pay_amt.Text) + "");
        }

        protected void ddl_pay_proc_prof_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddl_pay_proc_prof.SelectedIndex > 0)
            {
                // Only the profile whose id is "2" triggers a proposed document number; other
                // profiles leave the boxes as they are. BindChqNo filters on the bank account, so
                // the account should be chosen first.
                if (ddl_pay_proc_prof.SelectedValue == "2")
                {
                    BindChqNo();
                }
            }
        }
    }
}
