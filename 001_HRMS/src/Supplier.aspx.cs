/*
 * Edits a single supplier record. On the first request it fills the country list and, when an
 * encrypted "id" is in the query string, decrypts it into hid_supp and loads that supplier's name,
 * alias and tax numbers plus its grid of sites. The save button sends the form through DML, which
 * uses the insert path while hid_supp is empty and the update path once it holds an id. Because
 * DML writes the procedure's output back into hid_supp, a second save on the same page updates the
 * row the first save created. The row command, detail button and cancel button only redirect,
 * passing the supplier id re-encrypted.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace HRMS
{
    public partial class Supplier : System.Web.UI.Page
    {
        #region DECLARATION
        /// <summary>
        /// Each data method replaces this with a new instance before use, so no connection or state
        /// carries from one call to the next.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Rebuilt with the exact size each call needs; DML's array length and out-parameter index
        /// must stay matched to the procedure's parameter list.
        /// </summary>
        System.Data.SqlClient.SqlParameter[] spParam;
        /// <summary>
        /// Holds only the last query's result; GetAll and GetSupplierAddress each overwrite it, so
        /// no method may rely on an earlier call's data.
        /// </summary>
        DataSet ds;
        #endregion

        #region PAGE LOAD
        /// <summary>
        /// Runs before any click or grid event on a postback, so the session check here also guards
        /// the Session reads inside DML.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region Check_Authentication
            // Both s_id and u_id are needed later: u_id is saved as creator and last updater, s_id
            // as the last update login.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Response.Redirect with a single argument ends the request by throwing, so none
                // of the loading below runs for a user without a session.
                Response.Redirect("/Login1.aspx");
            }
            #endregion
            // Loading only on the first request keeps the user's edits on postback; rebinding here
            // would overwrite the text boxes before btn_save_Click reads them.
            if (!IsPostBack)
            {
                // Filled first and on every first load, whether or not a supplier id was passed,
                // so the dropdown is ready for new and existing records alike.
                BindCountry();
                if (Request.QueryString["id"] != null)
                {
                    // The decrypted id is kept in the hidden field so it survives postbacks and
                    // later decides between insert and update in btn_save_Click.
                    hid_supp.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    // Loads the header fields, then the site grid, for the same id; both read
                    // hid_supp, so the assignment above must come first.
                    GetAll();
                    GetSupplierAddress();
                }
            }
        }
        #endregion

        #region EVENTS

        #region btn_save_Click
        /// <summary>
        /// Picks insert or update from hid_supp, then shows the matching success message; any
        /// failure inside DML skips the success lines and lands in the catch.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty hidden field means no supplier has been saved yet, as on a page opened
                // without an "id" query value.
                if (hid_supp.Value == "")
                {
                    // After this call hid_supp holds the value returned by the procedure, so the
                    // next click on save takes the update branch.
                    DML("I");
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                    // Shown only after a successful insert, since the sites page needs the
                    // supplier id now held in hid_supp.
                    btn_dtl.Visible = true;
                }
                else
                {
                    // The message differs from the insert branch but the same DML path runs, with
                    // "U" passed as the DML type.
                    DML("U");
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                // DML has already set the error panel before rethrowing; this sets it again and
                // leaves the success panel as it was.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        #region btn_cancel_Click
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Leaves the page without saving; anything typed since the last save is dropped.
            Response.Redirect("~/Payables/SupplierIndex.aspx");
        }
        #endregion

        #endregion

        #region FUNCTION

        #region BindCountry
        /// <summary>
        /// Has no try block, so a failed lookup call escapes to Page_Load and is not shown in the
        /// error panel.
        /// </summary>
        private void BindCountry()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            // A single input parameter selects which lookup list SP_BIND_LOOKUP_DTL returns.
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "COUNTRY_LIST", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            // With no rows the dropdown is neither bound nor given its placeholder, so it stays
            // with whatever items the markup declares.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The result table must have columns named "id" and "desc", or DataBind throws.
                ddl_country.DataValueField = "id";
                ddl_country.DataTextField = "desc";
                ddl_country.DataSource = ds.Tables[0];
                ddl_country.DataBind();
                // Inserted after DataBind so binding does not clear it; index 0 makes "---- Select
                // ----" the default, with an empty value.
                ListItem item = new ListItem("---- Select ----", "");
                ddl_country.Items.Insert(0, item);
            }
        }
        #endregion

        #region GetAll
        /// <summary>
        /// Fills the header text boxes from the first row only; if the id matches nothing the boxes
        /// stay empty and btn_dtl keeps its markup visibility.
        /// </summary>
        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new System.Data.SqlClient.SqlParameter[1];

                // The id goes in as text here, while DML sends the same hid_supp value typed as
                // Int32.
                spParam[0] = obj_db.dbParameter("@VENDOR_ID", hid_supp.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_AP_SUPPLIERS", spParam);
                // Column names must match the procedure's result exactly; a missing column makes
                // the indexer throw and the catch shows that message.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_supp.Text = ds.Tables[0].Rows[0]["VENDOR_NAME"].ToString();
                    txt_alias.Text = ds.Tables[0].Rows[0]["VENDOR_NAME_ALT"].ToString();
                    txt_taxpayer_id.Text = ds.Tables[0].Rows[0]["NUM_1099"].ToString();
                    txt_tax_reg_no.Text = ds.Tables[0].Rows[0]["VAT_REGISTRATION_NUM"].ToString();
                    // An existing supplier can open its sites page straight away, without saving
                    // first.
                    btn_dtl.Visible = true;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in the page rather than rethrown, so Page_Load still goes on to
                // load the site grid.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        #region GetSupplierAddress
        /// <summary>
        /// Loads every site of the supplier in hid_supp into grd, whose first cell per row
        /// grd_RowCommand reads as the site id.
        /// </summary>
        private void GetSupplierAddress()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new System.Data.SqlClient.SqlParameter[2];

                // "%" is sent instead of a specific site id; the index page sends the same value
                // to SP_GETALL_AP_SUPPLIERS for its full list.
                spParam[0] = obj_db.dbParameter("@VENDOR_SITE_ID", "%", "String", "In");
                spParam[1] = obj_db.dbParameter("@VENDOR_ID", hid_supp.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_AP_SUPPLIER_SITES_ALL", spParam);
                // The grid is bound only when rows come back; with none it is never bound and
                // shows no site rows.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd.DataSource = ds;
                    grd.DataBind();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion

        #region DML
        /// <summary>
        /// Sends the whole supplier row to SP_DML_AP_SUPPLIER and stores the procedure's output
        /// value in hid_supp; dml_type is "I" or "U" from btn_save_Click.
        /// </summary>
        private void DML(string dml_type)
        {
            try
            {
                obj_db = new Database();

                // 180 slots are indices 0 to 179; every slot is filled below, though 179 is set
                // out of sequence, and the out parameter sits at 178.
                spParam = new System.Data.SqlClient.SqlParameter[180];

                // On insert hid_supp is empty, so this Int32 parameter is given an empty string.
                spParam[0] = obj_db.dbParameter("@VENDOR_ID", hid_supp.Value, "Int32", "In");
                // Page_Load has already redirected when u_id is missing, so this ToString does not
                // meet a null session value on a normal postback.
                spParam[1] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[2] = obj_db.dbParameter("@VENDOR_NAME", txt_supp.Text, "String", "In");
                spParam[3] = obj_db.dbParameter("@VENDOR_NAME_ALT", txt_alias.Text, "String", "In");
                spParam[4] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
                spParam[5] = obj_db.dbParameter("@SUMMARY_FLAG", "", "String", "In");
                spParam[6] = obj_db.dbParameter("@ENABLED_FLAG", "", "String", "In");
                spParam[7] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
                spParam[8] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
                spParam[9] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
                spParam[10] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
                // s_id, the other session value checked in Page_Load, is stored as the last update
                // login.
                spParam[11] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[12] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // DBNull.Value.ToString() yields an empty string, so every parameter written this
                // way is passed as empty text tagged Int32 or DateTime, with the conversion left
                // to dbParameter.
                spParam[13] = obj_db.dbParameter("@EMPLOYEE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[14] = obj_db.dbParameter("@VENDOR_TYPE_LOOKUP_CODE", "", "String", "In");
                spParam[15] = obj_db.dbParameter("@CUSTOMER_NUM", "", "String", "In");
                spParam[16] = obj_db.dbParameter("@ONE_TIME_FLAG", "", "String", "In");
                spParam[17] = obj_db.dbParameter("@PARENT_VENDOR_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[18] = obj_db.dbParameter("@MIN_ORDER_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[19] = obj_db.dbParameter("@SHIP_TO_LOCATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[20] = obj_db.dbParameter("@BILL_TO_LOCATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[21] = obj_db.dbParameter("@SHIP_VIA_LOOKUP_CODE", "", "String", "In");
                spParam[22] = obj_db.dbParameter("@FREIGHT_TERMS_LOOKUP_CODE", "", "String", "In");
                spParam[23] = obj_db.dbParameter("@FOB_LOOKUP_CODE", "", "String", "In");
                spParam[24] = obj_db.dbParameter("@TERMS_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[25] = obj_db.dbParameter("@SET_OF_BOOKS_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[26] = obj_db.dbParameter("@CREDIT_STATUS_LOOKUP_CODE", "", "String", "In");
                spParam[27] = obj_db.dbParameter("@CREDIT_LIMIT", DBNull.Value.ToString(), "Int32", "In");
                spParam[28] = obj_db.dbParameter("@ALWAYS_TAKE_DISC_FLAG", "", "String", "In");
                spParam[29] = obj_db.dbParameter("@PAY_DATE_BASIS_LOOKUP_CODE", "", "String", "In");
                spParam[30] = obj_db.dbParameter("@PAY_GROUP_LOOKUP_CODE", "", "String", "In");
                spParam[31] = obj_db.dbParameter("@PAYMENT_PRIORITY", DBNull.Value.ToString(), "Int32", "In");
                spParam[32] = obj_db.dbParameter("@INVOICE_CURRENCY_CODE", "", "String", "In");
                spParam[33] = obj_db.dbParameter("@PAYMENT_CURRENCY_CODE", "", "String", "In");
                spParam[34] = obj_db.dbParameter("@INVOICE_AMOUNT_LIMIT", DBNull.Value.ToString(), "Int32", "In");
                spParam[35] = obj_db.dbParameter("@EXCHANGE_DATE_LOOKUP_CODE", "", "String", "In");
                spParam[36] = obj_db.dbParameter("@HOLD_ALL_PAYMENTS_FLAG", "", "String", "In");
                spParam[37] = obj_db.dbParameter("@HOLD_FUTURE_PAYMENTS_FLAG", "", "String", "In");
                spParam[38] = obj_db.dbParameter("@HOLD_REASON", "", "String", "In");
                spParam[39] = obj_db.dbParameter("@DISTRIBUTION_SET_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[40] = obj_db.dbParameter("@ACCTS_PAY_CODE_COMBINATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[41] = obj_db.dbParameter("@DISC_LOST_CODE_COMBINATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[42] = obj_db.dbParameter("@DISC_TAKEN_CODE_COMBINATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[43] = obj_db.dbParameter("@EXPENSE_CODE_COMBINATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[44] = obj_db.dbParameter("@PREPAY_CODE_COMBINATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[45] = obj_db.dbParameter("@NUM_1099", txt_taxpayer_id.Text, "String", "In");
                spParam[46] = obj_db.dbParameter("@TYPE_1099", "", "String", "In");
                spParam[47] = obj_db.dbParameter("@WITHHOLDING_STATUS_LOOKUP_CODE", "", "String", "In");
                // DateTime.Now.ToString() formats with the server's current culture, so these date
                // parameters carry the time of the save as text in that format.
                spParam[48] = obj_db.dbParameter("@WITHHOLDING_START_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[49] = obj_db.dbParameter("@ORGANIZATION_TYPE_LOOKUP_CODE", "", "String", "In");
                spParam[50] = obj_db.dbParameter("@VAT_CODE", "", "String", "In");
                spParam[51] = obj_db.dbParameter("@START_DATE_ACTIVE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[52] = obj_db.dbParameter("@END_DATE_ACTIVE", DBNull.Value.ToString(), "DateTime", "In");
                spParam[53] = obj_db.dbParameter("@MINORITY_GROUP_LOOKUP_CODE", "", "String", "In");
                // Sits at the last slot, 179, rather than between 53 and 54; a newly added
                // parameter needs a free index and a larger array, not this slot.
                spParam[179] = obj_db.dbParameter("@PAYMENT_METHOD_LOOKUP_CODE", "", "String", "In");
                spParam[54] = obj_db.dbParameter("@BANK_ACCOUNT_NAME", "", "String", "In");
                spParam[55] = obj_db.dbParameter("@BANK_ACCOUNT_NUM", "", "String", "In");
                spParam[56] = obj_db.dbParameter("@BANK_NUM", "", "String", "In");
                spParam[57] = obj_db.dbParameter("@BANK_ACCOUNT_TYPE", "", "String", "In");
                spParam[58] = obj_db.dbParameter("@WOMEN_OWNED_FLAG", "", "String", "In");
                spParam[59] = obj_db.dbParameter("@SMALL_BUSINESS_FLAG", "", "String", "In");
                spParam[60] = obj_db.dbParameter("@STANDARD_INDUSTRY_CLASS", "", "String", "In");
                spParam[61] = obj_db.dbParameter("@HOLD_FLAG", "", "String", "In");
                spParam[62] = obj_db.dbParameter("@PURCHASING_HOLD_REASON", "", "String", "In");
                spParam[63] = obj_db.dbParameter("@HOLD_BY", DBNull.Value.ToString(), "Int32", "In");
                spParam[64] = obj_db.dbParameter("@HOLD_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[65] = obj_db.dbParameter("@TERMS_DATE_BASIS", "", "String", "In");
                spParam[66] = obj_db.dbParameter("@PRICE_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
                spParam[67] = obj_db.dbParameter("@INSPECTION_REQUIRED_FLAG", "", "String", "In");
                spParam[68] = obj_db.dbParameter("@RECEIPT_REQUIRED_FLAG", "", "String", "In");
                spParam[69] = obj_db.dbParameter("@QTY_RCV_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
                spParam[70] = obj_db.dbParameter("@QTY_RCV_EXCEPTION_CODE", "", "String", "In");
                spParam[71] = obj_db.dbParameter("@ENFORCE_SHIP_TO_LOCATION_CODE", "", "String", "In");
                spParam[72] = obj_db.dbParameter("@DAYS_EARLY_RECEIPT_ALLOWED", DBNull.Value.ToString(), "Int32", "In");
                spParam[73] = obj_db.dbParameter("@DAYS_LATE_RECEIPT_ALLOWED", DBNull.Value.ToString(), "Int32", "In");
                spParam[74] = obj_db.dbParameter("@RECEIPT_DAYS_EXCEPTION_CODE", "", "String", "In");
                spParam[75] = obj_db.dbParameter("@RECEIVING_ROUTING_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[76] = obj_db.dbParameter("@ALLOW_SUBSTITUTE_RECEIPTS_FLAG", "", "String", "In");
                spParam[77] = obj_db.dbParameter("@ALLOW_UNORDERED_RECEIPTS_FLAG", "", "String", "In");
                spParam[78] = obj_db.dbParameter("@HOLD_UNMATCHED_INVOICES_FLAG", "", "String", "In");
                spParam[79] = obj_db.dbParameter("@EXCLUSIVE_PAYMENT_FLAG", "", "String", "In");
                spParam[80] = obj_db.dbParameter("@AP_TAX_ROUNDING_RULE", "", "String", "In");
                spParam[81] = obj_db.dbParameter("@AUTO_TAX_CALC_FLAG", "", "String", "In");
                spParam[82] = obj_db.dbParameter("@AUTO_TAX_CALC_OVERRIDE", "", "String", "In");
                spParam[83] = obj_db.dbParameter("@AMOUNT_INCLUDES_TAX_FLAG", "", "String", "In");
                spParam[84] = obj_db.dbParameter("@TAX_VERIFICATION_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[85] = obj_db.dbParameter("@NAME_CONTROL", "", "String", "In");
                spParam[86] = obj_db.dbParameter("@STATE_REPORTABLE_FLAG", "", "String", "In");
                spParam[87] = obj_db.dbParameter("@FEDERAL_REPORTABLE_FLAG", "", "String", "In");
                spParam[88] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
                spParam[89] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[90] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[91] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[92] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[93] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[94] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
                spParam[95] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
                spParam[96] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
                spParam[97] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
                spParam[98] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
                spParam[99] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
                spParam[100] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
                spParam[101] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
                spParam[102] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
                spParam[103] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
                spParam[104] = obj_db.dbParameter("@REQUEST_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[105] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[106] = obj_db.dbParameter("@PROGRAM_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[107] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[108] = obj_db.dbParameter("@OFFSET_VAT_CODE", "", "String", "In");
                spParam[109] = obj_db.dbParameter("@VAT_REGISTRATION_NUM", txt_tax_reg_no.Text, "String", "In");
                spParam[110] = obj_db.dbParameter("@AUTO_CALCULATE_INTEREST_FLAG", "", "String", "In");
                spParam[111] = obj_db.dbParameter("@VALIDATION_NUMERIC", DBNull.Value.ToString(), "Int32", "In");
                spParam[112] = obj_db.dbParameter("@EXCLUDE_FREIGHT_FROM_DISCOUNT", "", "String", "In");
                spParam[113] = obj_db.dbParameter("@TAX_REPORTING_NAME", "", "String", "In");
                spParam[114] = obj_db.dbParameter("@CHECK_DIGITS", "", "String", "In");
                spParam[115] = obj_db.dbParameter("@BANK_NUMERIC", "", "String", "In");
                spParam[116] = obj_db.dbParameter("@ALLOW_AWT_FLAG", "", "String", "In");
                spParam[117] = obj_db.dbParameter("@AWT_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[118] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
                spParam[119] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
                spParam[120] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
                spParam[121] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
                spParam[122] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
                spParam[123] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
                spParam[124] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
                spParam[125] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
                spParam[126] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
                spParam[127] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
                spParam[128] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE11", "", "String", "In");
                spParam[129] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE12", "", "String", "In");
                spParam[130] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE13", "", "String", "In");
                spParam[131] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE14", "", "String", "In");
                spParam[132] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE15", "", "String", "In");
                spParam[133] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE16", "", "String", "In");
                spParam[134] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE17", "", "String", "In");
                spParam[135] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE18", "", "String", "In");
                spParam[136] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE19", "", "String", "In");
                spParam[137] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE20", "", "String", "In");
                spParam[138] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
                spParam[139] = obj_db.dbParameter("@EDI_TRANSACTION_HANDLING", "", "String", "In");
                spParam[140] = obj_db.dbParameter("@EDI_PAYMENT_METHOD", "", "String", "In");
                spParam[141] = obj_db.dbParameter("@EDI_PAYMENT_FORMAT", "", "String", "In");
                spParam[142] = obj_db.dbParameter("@EDI_REMITTANCE_METHOD", "", "String", "In");
                spParam[143] = obj_db.dbParameter("@EDI_REMITTANCE_INSTRUCTION", "", "String", "In");
                spParam[144] = obj_db.dbParameter("@BANK_CHARGE_BEARER", "", "String", "In");
                spParam[145] = obj_db.dbParameter("@BANK_BRANCH_TYPE", "", "String", "In");
                spParam[146] = obj_db.dbParameter("@MATCH_OPTION", "", "String", "In");
                spParam[147] = obj_db.dbParameter("@FUTURE_DATED_PAYMENT_CCID", DBNull.Value.ToString(), "Int32", "In");
                spParam[148] = obj_db.dbParameter("@CREATE_DEBIT_MEMO_FLAG", "", "String", "In");
                spParam[149] = obj_db.dbParameter("@OFFSET_TAX_FLAG", "", "String", "In");
                spParam[150] = obj_db.dbParameter("@PARTY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[151] = obj_db.dbParameter("@PARENT_PARTY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[152] = obj_db.dbParameter("@NI_NUMERIC", "", "String", "In");
                spParam[153] = obj_db.dbParameter("@TCA_SYNC_NUM_1099", "", "String", "In");
                spParam[154] = obj_db.dbParameter("@TCA_SYNC_VENDOR_NAME", "", "String", "In");
                spParam[155] = obj_db.dbParameter("@TCA_SYNC_VAT_REG_NUM", "", "String", "In");
                spParam[156] = obj_db.dbParameter("@INDIVIDUAL_1099", "", "String", "In");
                spParam[157] = obj_db.dbParameter("@UNIQUE_TAX_REFERENCE_NUM", DBNull.Value.ToString(), "Int32", "In");
                spParam[158] = obj_db.dbParameter("@PARTNERSHIP_UTR", DBNull.Value.ToString(), "Int32", "In");
                spParam[159] = obj_db.dbParameter("@PARTNERSHIP_NAME", "", "String", "In");
                spParam[160] = obj_db.dbParameter("@CIS_ENABLED_FLAG", "", "String", "In");
                spParam[161] = obj_db.dbParameter("@FIRST_NAME", "", "String", "In");
                spParam[162] = obj_db.dbParameter("@SECOND_NAME", "", "String", "In");
                spParam[163] = obj_db.dbParameter("@LAST_NAME", "", "String", "In");
                spParam[164] = obj_db.dbParameter("@SALUTATION", "", "String", "In");
                spParam[165] = obj_db.dbParameter("@TRADING_NAME", "", "String", "In");
                spParam[166] = obj_db.dbParameter("@WORK_REFERENCE", "", "String", "In");
                spParam[167] = obj_db.dbParameter("@COMPANY_REGISTRATION_NUMERIC", "", "String", "In");
                spParam[168] = obj_db.dbParameter("@NATIONAL_INSURANCE_NUMERIC", "", "String", "In");
                spParam[169] = obj_db.dbParameter("@VERIFICATION_NUMERIC", "", "String", "In");
                spParam[170] = obj_db.dbParameter("@VERIFICATION_REQUEST_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[171] = obj_db.dbParameter("@MATCH_STATUS_FLAG", "", "String", "In");
                spParam[172] = obj_db.dbParameter("@CIS_VERIFICATION_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[173] = obj_db.dbParameter("@PAY_AWT_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[174] = obj_db.dbParameter("@CIS_PARENT_VENDOR_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[175] = obj_db.dbParameter("@BUS_CLASS_LAST_CERTIFIED_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[176] = obj_db.dbParameter("@BUS_CLASS_LAST_CERTIFIED_BY", DBNull.Value.ToString(), "Int32", "In");
                // Tells the procedure which branch to take, using the value btn_save_Click chose
                // from hid_supp.
                spParam[177] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // The only output parameter; its position, 178, is the index passed to
                // ExecuteSP_GetReturnStringVal on the next line.
                spParam[178] = obj_db.dbParameter("@P_OUT", DBNull.Value.ToString(), "Int32", "Out");
                // The returned string replaces hid_supp on both insert and update, and that is how
                // a freshly inserted supplier keeps its id across later postbacks.
                hid_supp.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_AP_SUPPLIER", spParam, 178);

            }
            catch (Exception ex)
            {
                // Shows the message here and then rethrows so btn_save_Click skips its success
                // message.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                throw;
            }
        }
        #endregion

        #endregion

        #region GRID EVENT
        /// <summary>
        /// Handles grid commands on the site rows; only "gEdit" does anything, sending both the
        /// supplier id and the clicked site id to the sites page.
        /// </summary>
        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            #region Get Grid Values
            // Assumes the command came from a LinkButton; any other control raising a row command
            // would make this cast throw.
            GridViewRow clickedspIRow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            // Reads the first cell's text as the site id, so column 0 of the grid must stay the
            // site id column.
            string VenID = (clickedspIRow.Cells[0].Text).ToString();
            #endregion
            #region grid edit event
            if (e.CommandName == "gEdit")
            {
                // Both ids are encrypted again for the query string, as "id" for the supplier and
                // "did" for the site.
                Response.Redirect("~/Payables/Supplier_Sites.aspx?id=" + Global.Encrypt(hid_supp.Value) + "&did=" + Global.Encrypt(VenID));
            }
            #endregion 
        }
        /// <summary>
        /// Opens the sites page for this supplier with no "did", which is how that page is reached
        /// without a chosen site.
        /// </summary>
        protected void btn_dtl_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Supplier_Sites.aspx?id=" + Global.Encrypt(hid_supp.Value));
        }
        #endregion

       }
}
