/*
 * Loads a payables invoice header, its lines, holds and payments into form controls and grids, and
 * writes header, line, account combination and hold rows through stored procedures. Page_Load
 * checks the session and fills every lookup dropdown. When an encrypted id arrives in the query
 * string, it then reads the stored invoice into those controls. Every database call builds a fresh
 * Database object and reuses the shared obj_db, spParam and ds fields, so each helper overwrites
 * what the previous one left there. The hidden field hid_inv_id ties the steps together: empty
 * means a new invoice, and a save writes the returned id back into it. Most methods catch their
 * own exceptions and show the message through diverrmessage and lbl_err_msg.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace HRMS
{
    public partial class Invoices : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by every data method. Each method assigns a new Database here before it issues a
        /// call, so nothing a previous call left in this field is relied on.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Rebuilt per call and sized to exactly the slots that call fills. The save methods also
        /// hand the index of their output slot to the executor as a separate argument.
        /// </summary>
        SqlParameter[] spParam;
        /// <summary>
        /// Holds the most recent query result. Helpers overwrite it, so a method must finish
        /// reading its rows before it calls another helper. GetAll calls BindSupplerSites only
        /// after every header field has been copied out.
        /// </summary>
        DataSet ds;
        /// <summary>
        /// Runs on every request. The session check comes first on every request. The lookups and
        /// the stored invoice are loaded only on the first request, not on postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The check also runs on postbacks. A session that expires between requests
                // therefore sends the user to the login page before any handler calls ToString on
                // Session["u_id"] or Session["s_id"], as the save methods do.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                // Dropdown sources are bound only on the first request. Later postbacks reuse the
                // items already held by the controls, so a selection made by the user is not reset
                // on each click.
                if (!IsPostBack)
                {
                    // Builds the account segment repeater first. During this call, each repeater
                    // item binds its own value dropdown through rpt_cost_OnItemDataBound.
                    get_add_fields_Cost();
                    BindOperatingUnit();
                    BindType();
                    BindSuppler();
                    // One currency query fills both the invoice currency and the payment currency
                    // dropdowns, each with its own "---- Select ----" item.
                    BindInvCurr(ddl_inv_curr);
                    BindInvCurr(ddl_pay_curr);
                    BindPaymentmethod();
                    // The lookups are bound before this branch so that GetAll can select stored
                    // values inside dropdowns that already have items. Without an id the page
                    // opens blank for a new invoice, and hid_inv_id stays empty, which
                    // btn_save_Click reads as an insert.
                    if (Request.QueryString["id"] != null)
                    {
                        // The query string value passes through Global.Decrypt. The result is the
                        // key that every later query and save on this page uses.
                        hid_inv_id.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        GetAll();
                        // Lines and holds are bound to their grids with one extra blank row each.
                        // Payments are bound only when rows exist.
                        GetAllDtl();
                        GetHold();
                        GetViewPayments();
                    }
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Reads the header through SP_GETALL_AP_INVOICES_ALL and copies each column into its
        /// control as text. Only the first row of the first table is used. When no row comes back,
        /// every control keeps the value it already had.
        /// </summary>
        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@INVOICE_ID", hid_inv_id.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_AP_INVOICES_ALL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ou.SelectedValue = ds.Tables[0].Rows[0]["LEGAL_ENTITY_ID"].ToString();
                    ddl_type.SelectedValue = ds.Tables[0].Rows[0]["INVOICE_TYPE_LOOKUP_CODE"].ToString();
                    // The supplier must be selected before BindSupplerSites runs at the end of
                    // this block, because that method loads the sites for
                    // ddl_supplier.SelectedValue.
                    ddl_supplier.SelectedValue = ds.Tables[0].Rows[0]["VENDOR_ID"].ToString();
                    ddl_sup_site.SelectedValue = ds.Tables[0].Rows[0]["VENDOR_SITE_ID"].ToString();
                    // Dates and the amount are shown as the plain ToString text of the column
                    // values. Their format follows the column type and the server culture, not the
                    // "#,##0.00" pattern that txt_inv_amt_TextChanged applies.
                    txt_date.Text = ds.Tables[0].Rows[0]["INVOICE_DATE"].ToString();
                    txt_inv_no.Text = ds.Tables[0].Rows[0]["INVOICE_NUM"].ToString();
                    ddl_inv_curr.SelectedValue = ds.Tables[0].Rows[0]["INVOICE_CURRENCY_CODE"].ToString();
                    txt_inv_amt.Text = ds.Tables[0].Rows[0]["INVOICE_AMOUNT"].ToString();
                    txt_gl_date.Text = ds.Tables[0].Rows[0]["GL_DATE"].ToString();
                    ddl_pay_curr.SelectedValue = ds.Tables[0].Rows[0]["PAYMENT_CURRENCY_CODE"].ToString();
                    txt_term_date.Text = ds.Tables[0].Rows[0]["TERMS_DATE"].ToString();
                    ddl_terms.SelectedValue = ds.Tables[0].Rows[0]["TERMS_ID"].ToString();
                    ddl_pay_method.SelectedValue = ds.Tables[0].Rows[0]["PAYMENT_METHOD_CODE"].ToString();
                    // Called last. It reads the supplier selected above and replaces the shared
                    // ds, which works only because every header field has already been read from
                    // the previous result.
                    BindSupplerSites();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        /// <summary>
        /// Binds the payments recorded for the current invoice to GridView3. With no rows the grid
        /// is not bound and keeps its earlier content. There is no catch here, so a failure
        /// propagates to the handler in Page_Load.
        /// </summary>
        private void GetViewPayments()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@INVOICE_ID", hid_inv_id.Value, "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VIEW_PAYMENT", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView3.DataSource = ds;
                GridView3.DataBind();
            }
        }

        #region Fill Dropdowns

        /// <summary>
        /// Fills ddl_ou from GL_LEGAL_ENTITY. Columns are aliased to id and desc, the pair every
        /// binder in this page uses for value and text. After binding, a "---- Select ----" item
        /// with an empty value goes in at index 0, so an untouched choice posts an empty string.
        /// With no rows the list is left unchanged.
        /// </summary>
        private void BindOperatingUnit()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                // desc is bracketed because DESC is a reserved word in SQL, and the alias must
                // match DataTextField exactly.
                ds = obj_db.Local_GetDataSet("select LEGAL_ENTITY_ID as id, LEGAL_ENTITY_NAME	as [desc] from GL_LEGAL_ENTITY");

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ou.DataTextField = "desc";
                    ddl_ou.DataValueField = "id";
                    ddl_ou.DataSource = ds;
                    ddl_ou.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_ou.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        private void BindType()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "INVOICE_TYPE", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_type.DataTextField = "desc";
                    ddl_type.DataValueField = "id";
                    ddl_type.DataSource = ds;
                    ddl_type.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_type.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        private void BindPaymentmethod()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PAYMENT_METHOD", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_pay_method.DataTextField = "desc";
                    ddl_pay_method.DataValueField = "id";
                    ddl_pay_method.DataSource = ds;
                    ddl_pay_method.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_pay_method.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Fills ddl_supplier from AP_SUPPLIERS. ddl_supplier_SelectedIndexChanged rebinds the site
        /// list from whatever supplier is then chosen here.
        /// </summary>
        private void BindSuppler()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet("select VENDOR_ID as id,VENDOR_NAME as [desc] from AP_SUPPLIERS");
              
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_supplier.DataTextField = "desc";
                    ddl_supplier.DataValueField = "id";
                    ddl_supplier.DataSource = ds;
                    ddl_supplier.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_supplier.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Takes the target dropdown as a parameter so one query can serve both currency lists.
        /// Only CURRENCY_CODE is selected, so the code is both the shown text and the posted value.
        /// </summary>
        private void BindInvCurr(DropDownList ddl)
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet("select CURRENCY_CODE as id from FND_CURRENCIES");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl.DataTextField = "id";
                    ddl.DataValueField = "id";
                    ddl.DataSource = ds;
                    ddl.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Loads the first address line of each site of the selected supplier into ddl_sup_site. It
        /// is called from GetAll after a stored supplier is selected and from
        /// ddl_supplier_SelectedIndexChanged.
        /// </summary>
        private void BindSupplerSites()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                long vendor_id;
                // TryParse leaves vendor_id at 0 when the selected value is empty or not numeric.
                // For example, with "---- Select ----" chosen, the query asks for VENDOR_ID=0. The
                // value placed in the query text is always the parsed number, never the raw
                // selected value.
                long.TryParse(ddl_supplier.SelectedValue, out vendor_id);
                ds = obj_db.Local_GetDataSet("select VENDOR_SITE_ID as id,ADDRESS_LINE1 AS [desc] from AP_SUPPLIER_SITES_ALL where VENDOR_ID=" + vendor_id);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_sup_site.DataTextField = "desc";
                    ddl_sup_site.DataValueField = "id";
                    ddl_sup_site.DataSource = ds;
                    ddl_sup_site.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_sup_site.Items.Insert(0, li);
                }
                else
                { 
                    // The empty result is still bound here, rather than only inserting an item.
                    // That rebinding removes the earlier supplier's sites before the "No Data
                    // Found" item with an empty value is added.
                    ddl_sup_site.DataSource = ds;
                    ddl_sup_site.DataBind();
                     ListItem li = new ListItem("No Data Found", "");
                     ddl_sup_site.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        #endregion

        #region Execute SP

        private void DML(String dml_type)
        {
            try
            {
                obj_db = new Database();
                // Length 192 covers slots 0 to 191, and each slot is assigned below before the
                // call.
                spParam = new SqlParameter[192];
                // For an insert, hid_inv_id is still empty at this point. The id reported back by
                // the procedure replaces it at the end of this method.
                spParam[0] = obj_db.dbParameter("@INVOICE_ID", hid_inv_id.Value, "Int32", "In");
                // Page_Load redirects before any handler runs when this session value is absent,
                // so ToString here always finds a value within the same request.
                spParam[1] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[2] = obj_db.dbParameter("@VENDOR_ID", ddl_supplier.SelectedValue, "Int32", "In");
                spParam[3] = obj_db.dbParameter("@INVOICE_NUM", txt_inv_no.Text, "String", "In");
                spParam[4] = obj_db.dbParameter("@SET_OF_BOOKS_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[5] = obj_db.dbParameter("@INVOICE_CURRENCY_CODE", ddl_inv_curr.SelectedValue, "String", "In");
                spParam[6] = obj_db.dbParameter("@PAYMENT_CURRENCY_CODE", ddl_pay_curr.SelectedValue, "String", "In");
                spParam[7] = obj_db.dbParameter("@PAYMENT_CROSS_RATE", DBNull.Value.ToString(), "Int32", "In");
                // Removes grouping commas and a ".00" suffix from the formatted text before it
                // goes out typed as Double. For example, "1,250.00" becomes "1250" and "1,250.50"
                // becomes "1250.50".
                spParam[8] = obj_db.dbParameter("@INVOICE_AMOUNT", txt_inv_amt.Text.Replace(",", "").Replace(".00", ""), "Double", "In");
                spParam[9] = obj_db.dbParameter("@VENDOR_SITE_ID", ddl_sup_site.SelectedValue, "Int32", "In");
                spParam[10] = obj_db.dbParameter("@AMOUNT_PAID", DBNull.Value.ToString(), "Int32", "In");
                spParam[11] = obj_db.dbParameter("@DISCOUNT_AMOUNT_TAKEN", DBNull.Value.ToString(), "Int32", "In");
                // The invoice date is passed as the text typed in the box, tagged with the type
                // name "DateTime". The terms and GL dates below are sent the same way.
                spParam[12] = obj_db.dbParameter("@INVOICE_DATE", txt_date.Text, "DateTime", "In");
                spParam[13] = obj_db.dbParameter("@SOURCE", "", "String", "In");
                spParam[14] = obj_db.dbParameter("@INVOICE_TYPE_LOOKUP_CODE", ddl_type.SelectedValue, "String", "In");
                spParam[15] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
                spParam[16] = obj_db.dbParameter("@BATCH_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[17] = obj_db.dbParameter("@AMOUNT_APPLICABLE_TO_DISCOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[18] = obj_db.dbParameter("@TAX_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[19] = obj_db.dbParameter("@TERMS_ID", ddl_terms.SelectedValue, "Int32", "In");
                spParam[20] = obj_db.dbParameter("@TERMS_DATE", txt_term_date.Text, "DateTime", "In");
                spParam[21] = obj_db.dbParameter("@PAYMENT_METHOD_LOOKUP_CODE", "", "String", "In");
                spParam[22] = obj_db.dbParameter("@PAY_GROUP_LOOKUP_CODE", "", "String", "In");
                spParam[23] = obj_db.dbParameter("@ACCTS_PAY_CODE_COMBINATION_ID", DBNull.Value.ToString(), "Int32", "In");
                // Every save sends payment status "U", on inserts and updates alike.
                spParam[24] = obj_db.dbParameter("@PAYMENT_STATUS_FLAG", "U", "String", "In");
                spParam[25] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[26] = obj_db.dbParameter("@BASE_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[27] = obj_db.dbParameter("@VAT_CODE", "", "String", "In");
                // @LAST_UPDATE_LOGIN takes the session id Session["s_id"], while the created-by
                // and updated-by slots take the user id.
                spParam[28] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[29] = obj_db.dbParameter("@EXCLUSIVE_PAYMENT_FLAG", "", "String", "In");
                spParam[30] = obj_db.dbParameter("@PO_HEADER_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[31] = obj_db.dbParameter("@FREIGHT_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                // This date slot, and the other date slots below that are not on the form, receive
                // the current server time. DateTime.ToString() formats it with the current
                // culture.
                spParam[32] = obj_db.dbParameter("@GOODS_RECEIVED_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[33] = obj_db.dbParameter("@INVOICE_RECEIVED_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[34] = obj_db.dbParameter("@VOUCHER_NUM", "", "String", "In");
                spParam[35] = obj_db.dbParameter("@APPROVED_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[36] = obj_db.dbParameter("@RECURRING_PAYMENT_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[37] = obj_db.dbParameter("RELATIONSHIP_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[38] = obj_db.dbParameter("@EXCHANGE_RATE", DBNull.Value.ToString(), "Int32", "In");
                spParam[39] = obj_db.dbParameter("@EXCHANGE_RATE_TYPE", "", "String", "In");
                spParam[40] = obj_db.dbParameter("@EXCHANGE_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[41] = obj_db.dbParameter("@EARLIEST_SETTLEMENT_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[42] = obj_db.dbParameter("@ORIGINAL_PREPAYMENT_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[43] = obj_db.dbParameter("@DOC_SEQUENCE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[44] = obj_db.dbParameter("@DOC_SEQUENCE_VALUE", DBNull.Value.ToString(), "Int32", "In");
                spParam[45] = obj_db.dbParameter("@DOC_CATEGORY_CODE", "", "String", "In");
                spParam[46] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[47] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[48] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[49] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[50] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[51] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
                spParam[52] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
                spParam[53] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
                spParam[54] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
                spParam[55] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
                spParam[56] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
                spParam[57] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
                spParam[58] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
                spParam[59] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
                spParam[60] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
                spParam[61] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
                spParam[62] = obj_db.dbParameter("@APPROVAL_STATUS", "", "String", "In");
                spParam[63] = obj_db.dbParameter("@APPROVAL_DESCRIPTION", "", "String", "In");
                spParam[64] = obj_db.dbParameter("@INVOICE_DISTRIBUTION_TOTAL", DBNull.Value.ToString(), "Int32", "In");
                spParam[65] = obj_db.dbParameter("@POSTING_STATUS", "", "String", "In");
                // Set to "U" only when the selected type's display text is exactly "Prepayment".
                // Renaming that lookup entry therefore changes what this slot saves.
                spParam[66] = obj_db.dbParameter("@PREPAY_FLAG", ddl_type.SelectedItem.Text == "Prepayment" ? "U" : "", "String", "In");
                spParam[67] = obj_db.dbParameter("@AUTHORIZED_BY", "", "String", "In");
                spParam[68] = obj_db.dbParameter("@CANCELLED_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[69] = obj_db.dbParameter("@CANCELLED_BY", DBNull.Value.ToString(), "Int32", "In");
                spParam[70] = obj_db.dbParameter("@CANCELLED_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[71] = obj_db.dbParameter("@TEMP_CANCELLED_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[72] = obj_db.dbParameter("@PROJECT_ACCOUNTING_CONTEXT", "", "String", "In");
                spParam[73] = obj_db.dbParameter("@USSGL_TRANSACTION_CODE", "", "String", "In");
                spParam[74] = obj_db.dbParameter("@USSGL_TRX_CODE_CONTEXT", "", "String", "In");
                spParam[75] = obj_db.dbParameter("@PROJECT_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[76] = obj_db.dbParameter("@TASK_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[77] = obj_db.dbParameter("@EXPENDITURE_TYPE", "", "String", "In");
                spParam[78] = obj_db.dbParameter("@EXPENDITURE_ITEM_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[79] = obj_db.dbParameter("@PA_QUANTITY", DBNull.Value.ToString(), "Int32", "In");
                spParam[80] = obj_db.dbParameter("@EXPENDITURE_ORGANIZATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[81] = obj_db.dbParameter("@PA_DEFAULT_DIST_CCID", DBNull.Value.ToString(), "Int32", "In");
                spParam[82] = obj_db.dbParameter("@VENDOR_PREPAY_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[83] = obj_db.dbParameter("@PAYMENT_AMOUNT_TOTAL", DBNull.Value.ToString(), "Int32", "In");
                spParam[84] = obj_db.dbParameter("@AWT_FLAG", "", "String", "In");
                spParam[85] = obj_db.dbParameter("@AWT_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[86] = obj_db.dbParameter("@REFERENCE_1", "", "String", "In");
                spParam[87] = obj_db.dbParameter("@REFERENCE_2", "", "String", "In");
                spParam[88] = obj_db.dbParameter("@ORG_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[89] = obj_db.dbParameter("@PRE_WITHHOLDING_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[90] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
                spParam[91] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
                spParam[92] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
                spParam[93] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
                spParam[94] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
                spParam[95] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
                spParam[96] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
                spParam[97] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
                spParam[98] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
                spParam[99] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
                spParam[100] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
                spParam[101] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE11", "", "String", "In");
                spParam[102] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE12", "", "String", "In");
                spParam[103] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE13", "", "String", "In");
                spParam[104] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE14", "", "String", "In");
                spParam[105] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE15", "", "String", "In");
                spParam[106] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE16", "", "String", "In");
                spParam[107] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE17", "", "String", "In");
                spParam[108] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE18", "", "String", "In");
                spParam[109] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE19", "", "String", "In");
                spParam[110] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE20", "", "String", "In");
                spParam[111] = obj_db.dbParameter("@AUTO_TAX_CALC_FLAG", "", "String", "In");
                spParam[112] = obj_db.dbParameter("@PAYMENT_CROSS_RATE_TYPE", "", "String", "In");
                spParam[113] = obj_db.dbParameter("@PAYMENT_CROSS_RATE_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[114] = obj_db.dbParameter("@PAY_CURR_INVOICE_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[115] = obj_db.dbParameter("@MRC_BASE_AMOUNT", "", "String", "In");
                spParam[116] = obj_db.dbParameter("@MRC_EXCHANGE_RATE", "", "String", "In");
                spParam[117] = obj_db.dbParameter("@MRC_EXCHANGE_RATE_TYPE", "", "String", "In");
                spParam[118] = obj_db.dbParameter("@MRC_EXCHANGE_DATE", "", "String", "In");
                spParam[119] = obj_db.dbParameter("@MRC_POSTING_STATUS", "", "String", "In");
                // The GL date is the only form date besides the invoice date and the terms date.
                spParam[120] = obj_db.dbParameter("@GL_DATE", txt_gl_date.Text, "DateTime", "In");
                spParam[121] = obj_db.dbParameter("@AWARD_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[122] = obj_db.dbParameter("@PAID_ON_BEHALF_EMPLOYEE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[123] = obj_db.dbParameter("@AMT_DUE_CCARD_COMPANY", DBNull.Value.ToString(), "Int32", "In");
                spParam[124] = obj_db.dbParameter("@AMT_DUE_EMPLOYEE", DBNull.Value.ToString(), "Int32", "In");
                spParam[125] = obj_db.dbParameter("@APPROVAL_READY_FLAG", "", "String", "In");
                spParam[126] = obj_db.dbParameter("@APPROVAL_ITERATION", DBNull.Value.ToString(), "Int32", "In");
                spParam[127] = obj_db.dbParameter("@WFAPPROVAL_STATUS", "", "String", "In");
                spParam[128] = obj_db.dbParameter("@REQUESTER_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[129] = obj_db.dbParameter("@VALIDATION_REQUEST_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[130] = obj_db.dbParameter("@VALIDATED_TAX_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[131] = obj_db.dbParameter("@QUICK_CREDIT", "", "String", "In");
                spParam[132] = obj_db.dbParameter("@CREDITED_INVOICE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[133] = obj_db.dbParameter("@DISTRIBUTION_SET_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[134] = obj_db.dbParameter("@APPLICATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[135] = obj_db.dbParameter("@PRODUCT_TABLE", "", "String", "In");
                spParam[136] = obj_db.dbParameter("@REFERENCE_KEY1", "", "String", "In");
                spParam[137] = obj_db.dbParameter("@REFERENCE_KEY2", "", "String", "In");
                spParam[138] = obj_db.dbParameter("@REFERENCE_KEY3", "", "String", "In");
                spParam[139] = obj_db.dbParameter("@REFERENCE_KEY4", "", "String", "In");
                spParam[140] = obj_db.dbParameter("@REFERENCE_KEY5", "", "String", "In");
                spParam[141] = obj_db.dbParameter("@TOTAL_TAX_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[142] = obj_db.dbParameter("@SELF_ASSESSED_TAX_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[143] = obj_db.dbParameter("@TAX_RELATED_INVOICE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[144] = obj_db.dbParameter("@TRX_BUSINESS_CATEGORY", "", "String", "In");
                spParam[145] = obj_db.dbParameter("@USER_DEFINED_FISC_CLASS", "", "String", "In");
                spParam[146] = obj_db.dbParameter("@TAXATION_COUNTRY", "", "String", "In");
                spParam[147] = obj_db.dbParameter("@DOCUMENT_SUB_TYPE", "", "String", "In");
                spParam[148] = obj_db.dbParameter("@SUPPLIER_TAX_INVOICE_NUMBER", "", "String", "In");
                spParam[149] = obj_db.dbParameter("@SUPPLIER_TAX_INVOICE_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[150] = obj_db.dbParameter("@SUPPLIER_TAX_EXCHANGE_RATE", DBNull.Value.ToString(), "Int32", "In");
                spParam[151] = obj_db.dbParameter("@TAX_INVOICE_RECORDING_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[152] = obj_db.dbParameter("@TAX_INVOICE_INTERNAL_SEQ", "", "String", "In");
                // The operating unit dropdown, bound from GL_LEGAL_ENTITY, supplies
                // @LEGAL_ENTITY_ID.
                spParam[153] = obj_db.dbParameter("@LEGAL_ENTITY_ID", ddl_ou.SelectedValue, "Int32", "In");
                spParam[154] = obj_db.dbParameter("@HISTORICAL_FLAG", "", "String", "In");
                spParam[155] = obj_db.dbParameter("@FORCE_REVALIDATION_FLAG", "", "String", "In");
                spParam[156] = obj_db.dbParameter("@BANK_CHARGE_BEARER", "", "String", "In");
                spParam[157] = obj_db.dbParameter("@REMITTANCE_MESSAGE1", "", "String", "In");
                spParam[158] = obj_db.dbParameter("@REMITTANCE_MESSAGE2", "", "String", "In");
                spParam[159] = obj_db.dbParameter("@REMITTANCE_MESSAGE3", "", "String", "In");
                spParam[160] = obj_db.dbParameter("@UNIQUE_REMITTANCE_IDENTIFIER", "", "String", "In");
                spParam[161] = obj_db.dbParameter("@URI_CHECK_DIGIT", "", "String", "In");
                spParam[162] = obj_db.dbParameter("@SETTLEMENT_PRIORITY", "", "String", "In");
                spParam[163] = obj_db.dbParameter("@PAYMENT_REASON_CODE", "", "String", "In");
                spParam[164] = obj_db.dbParameter("@PAYMENT_REASON_COMMENTS", "", "String", "In");
                // The chosen payment method goes into this slot. @PAYMENT_METHOD_LOOKUP_CODE above
                // is sent empty.
                spParam[165] = obj_db.dbParameter("@PAYMENT_METHOD_CODE", ddl_pay_method.SelectedValue, "String", "In");
                spParam[166] = obj_db.dbParameter("@DELIVERY_CHANNEL_CODE", "", "String", "In");
                spParam[167] = obj_db.dbParameter("@QUICK_PO_HEADER_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[168] = obj_db.dbParameter("@NET_OF_RETAINAGE_FLAG", "", "String", "In");
                spParam[169] = obj_db.dbParameter("@RELEASE_AMOUNT_NET_OF_TAX", DBNull.Value.ToString(), "Int32", "In");
                spParam[170] = obj_db.dbParameter("@CONTROL_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[171] = obj_db.dbParameter("@PARTY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[172] = obj_db.dbParameter("@PARTY_SITE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[173] = obj_db.dbParameter("@PAY_PROC_TRXN_TYPE_CODE", "", "String", "In");
                spParam[174] = obj_db.dbParameter("@PAYMENT_FUNCTION", "", "String", "In");
                spParam[175] = obj_db.dbParameter("@CUST_REGISTRATION_CODE", "", "String", "In");
                spParam[176] = obj_db.dbParameter("@CUST_REGISTRATION_NUMBER", "", "String", "In");
                spParam[177] = obj_db.dbParameter("@PORT_OF_ENTRY_CODE", "", "String", "In");
                spParam[178] = obj_db.dbParameter("@EXTERNAL_BANK_ACCOUNT_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[179] = obj_db.dbParameter("@VENDOR_CONTACT_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[180] = obj_db.dbParameter("@INTERNAL_CONTACT_EMAIL", "", "String", "In");
                spParam[181] = obj_db.dbParameter("@DISC_IS_INV_LESS_TAX_FLAG", "", "String", "In");
                spParam[182] = obj_db.dbParameter("@EXCLUDE_FREIGHT_FROM_DISCOUNT", "", "String", "In");
                spParam[183] = obj_db.dbParameter("@PAY_AWT_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[184] = obj_db.dbParameter("@ORIGINAL_INVOICE_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[185] = obj_db.dbParameter("@DISPUTE_REASON", "", "String", "In");
                spParam[186] = obj_db.dbParameter("@REMIT_TO_SUPPLIER_NAME", "", "String", "In");
                spParam[187] = obj_db.dbParameter("@REMIT_TO_SUPPLIER_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[188] = obj_db.dbParameter("@REMIT_TO_SUPPLIER_SITE", "", "String", "In");
                spParam[189] = obj_db.dbParameter("@REMIT_TO_SUPPLIER_SITE_ID", DBNull.Value.ToString(), "Int32", "In");
                // The output slot. Its index, 190, is the third argument handed to
                // ExecuteSP_GetReturnStringVal below.
                spParam[190] = obj_db.dbParameter("@P_OUT", DBNull.Value.ToString(), "Int32", "Out");
                spParam[191] = obj_db.dbParameter("@DML", dml_type, "String", "In");
                // The returned text becomes the page's invoice id, so after a first successful
                // insert the next click on Save takes the update branch. If the call throws,
                // hid_inv_id keeps its earlier value and the catch shows the message.
                hid_inv_id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_AP_INVOICES_ALL", spParam, 190);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Inserts or updates one invoice line through SP_DML_AP_INVOICE_LINES_ALL.
        /// GridView2_RowCommand reads the row's values and passes them in: line number (empty for a
        /// new line), type, amount, quantity, unit, unit price, description and code combination
        /// id. The header id comes from hid_inv_id, which is empty until a header has been saved or
        /// loaded.
        /// </summary>
        private void DML_DETAIL(String dml_type, string line_num, string type, string amount, string qty_inv, string uom, string unit_price, string desc, string cc_id)
        {
            try
            {
                obj_db = new Database();
                // 202 slots, indexes 0 to 201, each filled below.
                spParam = new SqlParameter[202];
                spParam[0] = obj_db.dbParameter("@INVOICE_ID", hid_inv_id.Value, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@LINE_NUMBER", line_num, "Int32", "In");
                spParam[2] = obj_db.dbParameter("@LINE_TYPE_LOOKUP_CODE", type, "Int32", "In");
                spParam[3] = obj_db.dbParameter("@REQUESTER_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[4] = obj_db.dbParameter("@DESCRIPTION", desc, "String", "In");
                spParam[5] = obj_db.dbParameter("@LINE_SOURCE", "", "String", "In");
                spParam[6] = obj_db.dbParameter("@ORG_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[7] = obj_db.dbParameter("@LINE_GROUP_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParam[8] = obj_db.dbParameter("@INVENTORY_ITEM_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[9] = obj_db.dbParameter("@ITEM_DESCRIPTION", "", "String", "In");
                spParam[10] = obj_db.dbParameter("@SERIAL_NUMBER", "", "String", "In");
                spParam[11] = obj_db.dbParameter("@MANUFACTURER", "", "String", "In");
                spParam[12] = obj_db.dbParameter("@MODEL_NUMBER", "", "String", "In");
                spParam[13] = obj_db.dbParameter("@WARRANTY_NUMBER", "", "String", "In");
                spParam[14] = obj_db.dbParameter("@GENERATE_DISTS", "", "String", "In");
                spParam[15] = obj_db.dbParameter("@MATCH_TYPE", "", "String", "In");
                spParam[16] = obj_db.dbParameter("@DISTRIBUTION_SET_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[17] = obj_db.dbParameter("@ACCOUNT_SEGMENT", "", "String", "In");
                spParam[18] = obj_db.dbParameter("@BALANCING_SEGMENT", "", "String", "In");
                spParam[19] = obj_db.dbParameter("@COST_CENTER_SEGMENT", "", "String", "In");
                spParam[20] = obj_db.dbParameter("@OVERLAY_DIST_CODE_CONCAT", "", "String", "In");
                // cc_id is the code combination id from the row's hid_acc field. Either it was
                // already there when the row was posted, or DMLCC created it just before this
                // call.
                spParam[21] = obj_db.dbParameter("@DEFAULT_DIST_CCID", cc_id, "Int32", "In");
                spParam[22] = obj_db.dbParameter("@PRORATE_ACROSS_ALL_ITEMS", "", "String", "In");
                // The accounting date is the moment of the save, not a value from the form.
                spParam[23] = obj_db.dbParameter("@ACCOUNTING_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParam[24] = obj_db.dbParameter("@PERIOD_NAME", "", "String", "In");
                spParam[25] = obj_db.dbParameter("@DEFERRED_ACCTG_FLAG", "", "String", "In");
                spParam[26] = obj_db.dbParameter("@DEF_ACCTG_START_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParam[27] = obj_db.dbParameter("@DEF_ACCTG_END_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParam[28] = obj_db.dbParameter("@DEF_ACCTG_NUMBER_OF_PERIODS", DBNull.Value.ToString(), "Int32", "In");
                spParam[29] = obj_db.dbParameter("@DEF_ACCTG_PERIOD_TYPE", "", "String", "In");
                spParam[30] = obj_db.dbParameter("@SET_OF_BOOKS_ID", DBNull.Value.ToString(), "Int32", "In");
                // The amount and the unit price are typed Double and the quantity Int32. The
                // caller has already removed grouping commas and a ".00" suffix from the amount.
                spParam[31] = obj_db.dbParameter("@AMOUNT", amount, "Double", "In");
                spParam[32] = obj_db.dbParameter("@BASE_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[33] = obj_db.dbParameter("@ROUNDING_AMT", DBNull.Value.ToString(), "Int32", "In");
                spParam[34] = obj_db.dbParameter("@QUANTITY_INVOICED", qty_inv, "Int32", "In");
                spParam[35] = obj_db.dbParameter("@UNIT_MEAS_LOOKUP_CODE", uom, "String", "In");
                spParam[36] = obj_db.dbParameter("@UNIT_PRICE", unit_price, "Double", "In");
                
                spParam[37] = obj_db.dbParameter("@WFAPPROVAL_STATUS", "", "String", "In");
                spParam[38] = obj_db.dbParameter("@USSGL_TRANSACTION_CODE", "", "String", "In");
                spParam[39] = obj_db.dbParameter("@DISCARDED_FLAG", "", "String", "In");
                spParam[40] = obj_db.dbParameter("@ORIGINAL_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[41] = obj_db.dbParameter("@ORIGINAL_BASE_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[42] = obj_db.dbParameter("@ORIGINAL_ROUNDING_AMT", DBNull.Value.ToString(), "Int32", "In");
                spParam[43] = obj_db.dbParameter("@CANCELLED_FLAG", "", "String", "In");
                spParam[44] = obj_db.dbParameter("@INCOME_TAX_REGION", "", "String", "In");
                spParam[45] = obj_db.dbParameter("@TYPE_1099", "", "String", "In");
                spParam[46] = obj_db.dbParameter("@STAT_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[47] = obj_db.dbParameter("@PREPAY_INVOICE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[48] = obj_db.dbParameter("@PREPAY_LINE_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParam[49] = obj_db.dbParameter("@INVOICE_INCLUDES_PREPAY_FLAG", "", "String", "In");
                spParam[50] = obj_db.dbParameter("@CORRECTED_INV_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[51] = obj_db.dbParameter("@CORRECTED_LINE_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParam[52] = obj_db.dbParameter("@PO_HEADER_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[53] = obj_db.dbParameter("@PO_LINE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[54] = obj_db.dbParameter("@PO_RELEASE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[55] = obj_db.dbParameter("@PO_LINE_LOCATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[56] = obj_db.dbParameter("@PO_DISTRIBUTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[57] = obj_db.dbParameter("@RCV_TRANSACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[58] = obj_db.dbParameter("@FINAL_MATCH_FLAG", "", "String", "In");
                spParam[59] = obj_db.dbParameter("@ASSETS_TRACKING_FLAG", "", "String", "In");
                spParam[60] = obj_db.dbParameter("@ASSET_BOOK_TYPE_CODE", "", "String", "In");
                spParam[61] = obj_db.dbParameter("@ASSET_CATEGORY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[62] = obj_db.dbParameter("@PROJECT_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[63] = obj_db.dbParameter("@TASK_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[64] = obj_db.dbParameter("@EXPENDITURE_TYPE", "", "String", "In");
                spParam[65] = obj_db.dbParameter("@EXPENDITURE_ITEM_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParam[66] = obj_db.dbParameter("@EXPENDITURE_ORGANIZATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[67] = obj_db.dbParameter("@PA_QUANTITY", DBNull.Value.ToString(), "Int32", "In");
                spParam[68] = obj_db.dbParameter("@PA_CC_AR_INVOICE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[69] = obj_db.dbParameter("@PA_CC_AR_INVOICE_LINE_NUM", DBNull.Value.ToString(), "Int32", "In");
                spParam[70] = obj_db.dbParameter("@PA_CC_PROCESSED_CODE", "", "String", "In");
                spParam[71] = obj_db.dbParameter("@AWARD_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[72] = obj_db.dbParameter("@AWT_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[73] = obj_db.dbParameter("@REFERENCE_1", "", "String", "In");
                spParam[74] = obj_db.dbParameter("@REFERENCE_2", "", "String", "In");
                spParam[75] = obj_db.dbParameter("@RECEIPT_VERIFIED_FLAG", "", "String", "In");
                spParam[76] = obj_db.dbParameter("@RECEIPT_REQUIRED_FLAG", "", "String", "In");
                spParam[77] = obj_db.dbParameter("@RECEIPT_MISSING_FLAG", "", "String", "In");
                spParam[78] = obj_db.dbParameter("@JUSTIFICATION", "", "String", "In");
                spParam[79] = obj_db.dbParameter("@EXPENSE_GROUP", "", "String", "In");
                spParam[80] = obj_db.dbParameter("@START_EXPENSE_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParam[81] = obj_db.dbParameter("@END_EXPENSE_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParam[82] = obj_db.dbParameter("@RECEIPT_CURRENCY_CODE", "", "String", "In");
                spParam[83] = obj_db.dbParameter("@RECEIPT_CONVERSION_RATE", DBNull.Value.ToString(), "Int32", "In");
                spParam[84] = obj_db.dbParameter("@RECEIPT_CURRENCY_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[85] = obj_db.dbParameter("@DAILY_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[86] = obj_db.dbParameter("@WEB_PARAMETER_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[87] = obj_db.dbParameter("@ADJUSTMENT_REASON", "", "String", "In");
                spParam[88] = obj_db.dbParameter("@MERCHANT_DOCUMENT_NUMBER", "", "String", "In");
                spParam[89] = obj_db.dbParameter("@MERCHANT_NAME", "", "String", "In");
                spParam[90] = obj_db.dbParameter("@MERCHANT_REFERENCE", "", "String", "In");
                spParam[91] = obj_db.dbParameter("@MERCHANT_TAX_REG_NUMBER", "", "String", "In");
                spParam[92] = obj_db.dbParameter("@MERCHANT_TAXPAYER_ID", "", "String", "In");
                spParam[93] = obj_db.dbParameter("@COUNTRY_OF_SUPPLY", "", "String", "In");
                spParam[94] = obj_db.dbParameter("@CREDIT_CARD_TRX_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[95] = obj_db.dbParameter("@COMPANY_PREPAID_INVOICE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[96] = obj_db.dbParameter("@CC_REVERSAL_FLAG", "", "String", "In");
                // Created-by and last-updated-by both receive the current user on every call,
                // inserts and updates alike.
                spParam[97] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[98] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[99] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[100] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[101] = obj_db.dbParameter("@PROGRAM_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[102] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParam[103] = obj_db.dbParameter("@REQUEST_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[104] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
                spParam[105] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[106] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[107] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[108] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[109] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[110] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
                spParam[111] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
                spParam[112] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
                spParam[113] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
                spParam[114] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
                spParam[115] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
                spParam[116] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
                spParam[117] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
                spParam[118] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
                spParam[119] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
                spParam[120] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
                spParam[121] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
                spParam[122] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
                spParam[123] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
                spParam[124] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
                spParam[125] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
                spParam[126] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
                spParam[127] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
                spParam[128] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
                spParam[129] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
                spParam[130] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
                spParam[131] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE11", "", "String", "In");
                spParam[132] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE12", "", "String", "In");
                spParam[133] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE13", "", "String", "In");
                spParam[134] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE14", "", "String", "In");
                spParam[135] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE15", "", "String", "In");
                spParam[136] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE16", "", "String", "In");
                spParam[137] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE17", "", "String", "In");
                spParam[138] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE18", "", "String", "In");
                spParam[139] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE19", "", "String", "In");
                spParam[140] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE20", "", "String", "In");
                spParam[141] = obj_db.dbParameter("@LINE_SELECTED_FOR_APPL_FLAG", "", "String", "In");
                spParam[142] = obj_db.dbParameter("@PREPAY_APPL_REQUEST_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[143] = obj_db.dbParameter("@APPLICATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[144] = obj_db.dbParameter("@PRODUCT_TABLE", "", "String", "In");
                spParam[145] = obj_db.dbParameter("@REFERENCE_KEY1", "", "String", "In");
                spParam[146] = obj_db.dbParameter("@REFERENCE_KEY2", "", "String", "In");
                spParam[147] = obj_db.dbParameter("@REFERENCE_KEY3", "", "String", "In");
                spParam[148] = obj_db.dbParameter("@REFERENCE_KEY4", "", "String", "In");
                spParam[149] = obj_db.dbParameter("@REFERENCE_KEY5", "", "String", "In");
                spParam[150] = obj_db.dbParameter("@PURCHASING_CATEGORY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[151] = obj_db.dbParameter("@COST_FACTOR_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[152] = obj_db.dbParameter("@CONTROL_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[153] = obj_db.dbParameter("@ASSESSABLE_VALUE", DBNull.Value.ToString(), "Int32", "In");
                spParam[154] = obj_db.dbParameter("@TOTAL_REC_TAX_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[155] = obj_db.dbParameter("@TOTAL_NREC_TAX_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[156] = obj_db.dbParameter("@TOTAL_REC_TAX_AMT_FUNCL_CURR", DBNull.Value.ToString(), "Int32", "In");
                spParam[157] = obj_db.dbParameter("@TOTAL_NREC_TAX_AMT_FUNCL_CURR", DBNull.Value.ToString(), "Int32", "In");
                spParam[158] = obj_db.dbParameter("@INCLUDED_TAX_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[159] = obj_db.dbParameter("@PRIMARY_INTENDED_USE", "", "String", "In");
                spParam[160] = obj_db.dbParameter("@TAX_ALREADY_CALCULATED_FLAG", "", "String", "In");
                spParam[161] = obj_db.dbParameter("@SHIP_TO_LOCATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[162] = obj_db.dbParameter("@PRODUCT_TYPE", "", "String", "In");
                spParam[163] = obj_db.dbParameter("@PRODUCT_CATEGORY", "", "String", "In");
                spParam[164] = obj_db.dbParameter("@PRODUCT_FISC_CLASSIFICATION", "", "String", "In");
                spParam[165] = obj_db.dbParameter("@USER_DEFINED_FISC_CLASS", "", "String", "In");
                spParam[166] = obj_db.dbParameter("@TRX_BUSINESS_CATEGORY", "", "String", "In");
                spParam[167] = obj_db.dbParameter("@SUMMARY_TAX_LINE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[168] = obj_db.dbParameter("@TAX_REGIME_CODE", "", "String", "In");
                spParam[169] = obj_db.dbParameter("@TAX", "", "String", "In");
                spParam[170] = obj_db.dbParameter("@TAX_JURISDICTION_CODE", "", "String", "In");
                spParam[171] = obj_db.dbParameter("@TAX_STATUS_CODE", "", "String", "In");
                spParam[172] = obj_db.dbParameter("@TAX_RATE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[173] = obj_db.dbParameter("@TAX_RATE_CODE", "", "String", "In");
                spParam[174] = obj_db.dbParameter("@TAX_RATE", DBNull.Value.ToString(), "Int32", "In");
                spParam[175] = obj_db.dbParameter("@TAX_CODE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[176] = obj_db.dbParameter("@HISTORICAL_FLAG", "", "String", "In");
                spParam[177] = obj_db.dbParameter("@TAX_CLASSIFICATION_CODE", "", "String", "In");
                spParam[178] = obj_db.dbParameter("@SOURCE_APPLICATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[179] = obj_db.dbParameter("@SOURCE_EVENT_CLASS_CODE", "", "String", "In");
                spParam[180] = obj_db.dbParameter("@SOURCE_ENTITY_CODE", "", "String", "In");
                spParam[181] = obj_db.dbParameter("@SOURCE_TRX_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[182] = obj_db.dbParameter("@SOURCE_LINE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[183] = obj_db.dbParameter("@SOURCE_TRX_LEVEL_TYPE", "", "String", "In");
                spParam[184] = obj_db.dbParameter("@RETAINED_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
                spParam[185] = obj_db.dbParameter("@RETAINED_AMOUNT_REMAINING", DBNull.Value.ToString(), "Int32", "In");
                spParam[186] = obj_db.dbParameter("@RETAINED_INVOICE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[187] = obj_db.dbParameter("@RETAINED_LINE_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParam[188] = obj_db.dbParameter("@LINE_SELECTED_FOR_RELEASE_FLAG", "", "String", "In");
                spParam[189] = obj_db.dbParameter("@LINE_OWNER_ROLE", "", "String", "In");
                spParam[190] = obj_db.dbParameter("@DISPUTABLE_FLAG", "", "String", "In");
                spParam[191] = obj_db.dbParameter("@RCV_SHIPMENT_LINE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[192] = obj_db.dbParameter("@AIL_INVOICE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[193] = obj_db.dbParameter("@AIL_DISTRIBUTION_LINE_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParam[194] = obj_db.dbParameter("@AIL_INVOICE_ID2", DBNull.Value.ToString(), "Int32", "In");
                spParam[195] = obj_db.dbParameter("@AIL_DISTRIBUTION_LINE_NUMBER2", DBNull.Value.ToString(), "Int32", "In");
                spParam[196] = obj_db.dbParameter("@AIL_INVOICE_ID3", DBNull.Value.ToString(), "Int32", "In");
                spParam[197] = obj_db.dbParameter("@AIL_DISTRIBUTION_LINE_NUMBER3", DBNull.Value.ToString(), "Int32", "In");
                spParam[198] = obj_db.dbParameter("@AIL_INVOICE_ID4", DBNull.Value.ToString(), "Int32", "In");
                spParam[199] = obj_db.dbParameter("@PAY_AWT_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                // The output slot at index 200, the same index handed to the executor below.
                spParam[200] = obj_db.dbParameter("@P_OUT", DBNull.Value.ToString(), "Int32", "Out");
                spParam[201] = obj_db.dbParameter("@DML", dml_type, "String", "In");
                // An exception from the procedure lands in the catch below and shows in
                // lbl_err_msg. The caller then sees diverrmessage visible and keeps its success
                // banner hidden.
                line_num = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_AP_INVOICE_LINES_ALL", spParam, 200);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        #endregion

        #region Button Click

        /// <summary>
        /// Saves the header. An empty hid_inv_id means insert, any other value means update, and
        /// DML writes the resulting id back into the field.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // Hidden first, so that only an error raised during this save can turn it back on.
                // The lines below read it to decide whether to show the success banner.
                diverrmessage.Visible = false;
                if (hid_inv_id.Value == "")
                {
                    DML("I");
                    // DML catches its own exceptions and makes diverrmessage visible. The success
                    // banner therefore appears only when that did not happen. The message text is
                    // assigned either way but stays hidden after a failure.
                    divmessage.Visible = !diverrmessage.Visible;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_inv_id.Value != "")
                {
                    DML("U");
                    divmessage.Visible = !diverrmessage.Visible;
                    lbl_msg.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Returns to the invoice list without saving anything on the page.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("~/Payables/Invoices/InvoiceIndex.aspx");
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }
       
        /// <summary>
        /// Rebinds ddl_sup_site for the newly chosen supplier. Choosing the "Select" item makes
        /// BindSupplerSites load sites for VENDOR_ID 0.
        /// </summary>
        protected void ddl_supplier_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                BindSupplerSites();
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Handles the line grid's commands. The row is found through the clicked LinkButton's
        /// NamingContainer, so the command must come from a LinkButton inside a GridView2 row. Any
        /// other source fails the cast, and the catch reports the error.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                int RowIndex = gvr.RowIndex;
                // hid_line holds the saved line number. The blank row appended by GetAllDtl has
                // none, which sends it down the insert branch below.
                HiddenField hid_line_num = (HiddenField)GridView2.Rows[RowIndex].FindControl("hid_line");
                HiddenField hid_acc = (HiddenField)GridView2.Rows[RowIndex].FindControl("hid_acc");
                DropDownList ddl_type = (DropDownList)GridView2.Rows[RowIndex].FindControl("ddl_type");
                TextBox txt_amount = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_amount");
                TextBox txt_acc = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_acc");
                TextBox txt_qty_inv = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_qty_inv");
                DropDownList ddl_uom = (DropDownList)GridView2.Rows[RowIndex].FindControl("ddl_uom");
                TextBox txt_u_price = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_u_price");
                TextBox txt_desc = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_desc");
                TextBox txt_acc_desc = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_acc_desc");
                 
                // gadd saves the row: insert when it has no line number yet, update otherwise.
                if (e.CommandName == "gadd")
                {
                    diverrmessage.Visible = false;
                    if (hid_line_num.Value == "")
                    {
                        // When account text is present but hid_acc is still empty, DMLCC first
                        // creates a code combination from the text. For example, txt_acc may have
                        // been filled from the repeater by btn_rpt_load_Click, which leaves
                        // hid_acc alone. The new id is then copied into hid_acc.
                        if (txt_acc.Text != "" && hid_acc.Value=="")
                        {
                            DMLCC("I", txt_acc.Text, "", txt_acc_desc.Text);
                            // DMLCC leaves the new id in Session["cc_id"]. An absent value becomes
                            // an empty string here instead of throwing.
                            hid_acc.Value = Session["cc_id"]?.ToString() ?? "";
                        }
                        // The amount and the unit price are sent with commas and a ".00" suffix
                        // removed, so "2,400.00" becomes "2400".
                        DML_DETAIL("I", hid_line_num.Value, ddl_type.SelectedValue, txt_amount.Text.Replace(",", "").Replace(".00", ""), txt_qty_inv.Text, ddl_uom.SelectedValue, txt_u_price.Text.Replace(",", "").Replace(".00", ""), txt_desc.Text, hid_acc.Value);
                        // Rebinding reloads the saved lines and appends a fresh blank row for the
                        // next entry.
                        GetAllDtl();
                        // Shown only when DML_DETAIL reported no error. An exception from DMLCC
                        // skips these lines entirely and goes straight to the catch.
                        divmessage.Visible = !diverrmessage.Visible;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (hid_line_num.Value != "")
                    {
                        if (txt_acc.Text != "" && hid_acc.Value == "")
                        {
                            DMLCC("I", txt_acc.Text, "", txt_acc_desc.Text);
                            hid_acc.Value = Session["cc_id"]?.ToString() ?? "";
                        }
                        // The same flow for an existing line, sent as "U" with its saved line
                        // number.
                        DML_DETAIL("U", hid_line_num.Value, ddl_type.SelectedValue, txt_amount.Text.Replace(",", "").Replace(".00", ""), txt_qty_inv.Text, ddl_uom.SelectedValue, txt_u_price.Text, txt_desc.Text, hid_acc.Value);
                        GetAllDtl();
                        divmessage.Visible = !diverrmessage.Visible;
                        lbl_msg.Text = Global.update_msg;
                    }
                }
                else if (e.CommandName == "gEdit")
                {
                    // gEdit re-enables the row's editors, which GridView2_RowDataBound disables
                    // for the type and unit of rows that already have saved values. The change
                    // lasts only until the grid is next bound, when RowDataBound locks those
                    // dropdowns again.
                    ddl_type.Enabled = true;
                    txt_amount.Enabled = true;
                    txt_qty_inv.Enabled = true;
                    ddl_uom.Enabled = true;
                    txt_u_price.Enabled = true;
                    txt_desc.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Inserts a GL code combination through SP_DML_GL_CODE_COMBINATIONS and leaves the
        /// reported id in Session["cc_id"], which GridView2_RowCommand copies into the row's
        /// hid_acc. Only the account string, type and description vary, and the callers pass an
        /// empty type. There is no catch, so a failure goes to the caller's handler.
        /// </summary>
        private void DMLCC(String dml, string account, string type,string desc)
        {
            obj_db = new Database();
            ds = new DataSet();
            // 116 slots, indexes 0 to 115. The assignments below cover every index, though not in
            // order.
            spParam = new SqlParameter[116];
            // The id slot is sent as "0", and the id comes back through @P_OUT.
            spParam[0] = obj_db.dbParameter("@CODE_COMBINATION_ID", "0", "Int32", "In");
            spParam[1] = obj_db.dbParameter("@CHART_OF_ACCOUNTS_ID", "0", "Int32", "In");
            spParam[2] = obj_db.dbParameter("@ACCOUNT_ID", account, "String", "In");
            spParam[3] = obj_db.dbParameter("@DETAIL_POSTING_ALLOWED_FLAG", "", "String", "In");
            spParam[4] = obj_db.dbParameter("@DETAIL_BUDGETING_ALLOWED_FLAG", "", "String", "In");
            spParam[5] = obj_db.dbParameter("@ACCOUNT_TYPE", type, "String", "In");
            spParam[6] = obj_db.dbParameter("@ENABLED_FLAG", "", "String", "In");
            spParam[7] = obj_db.dbParameter("@SUMMARY_FLAG", "", "String", "In");
            spParam[8] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
            spParam[9] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
            spParam[10] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
            spParam[11] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
            spParam[12] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@SEGMENT11", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@SEGMENT12", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@SEGMENT13", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@SEGMENT14", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@SEGMENT15", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@SEGMENT16", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@SEGMENT17", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@SEGMENT18", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@SEGMENT19", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@SEGMENT20", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@SEGMENT21", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@SEGMENT22", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@SEGMENT23", "", "String", "In");
            spParam[31] = obj_db.dbParameter("@SEGMENT24", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@SEGMENT25", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@SEGMENT26", "", "String", "In");
            spParam[34] = obj_db.dbParameter("@SEGMENT27", "", "String", "In");
            spParam[35] = obj_db.dbParameter("@SEGMENT28", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@SEGMENT29", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@SEGMENT30", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@DESCRIPTION", desc, "String", "In");
            spParam[39] = obj_db.dbParameter("@TEMPLATE_ID", "0", "Int32", "In");
            spParam[40] = obj_db.dbParameter("@ALLOCATION_CREATE_FLAG", "0", "String", "In");
            // The combination is marked active from the current server time, and the end date slot
            // is sent empty.
            spParam[41] = obj_db.dbParameter("@START_DATE_ACTIVE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[42] = obj_db.dbParameter("@END_DATE_ACTIVE", DBNull.Value.ToString(), "DateTime", "In");
            spParam[43] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[44] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[45] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[46] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[47] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[48] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[49] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[50] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[51] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[52] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[53] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE1", "", "String", "In");
            spParam[55] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE2", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE3", "", "String", "In");
            spParam[57] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE4", "", "String", "In");
            spParam[58] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE5", "", "String", "In");
            spParam[59] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE6", "", "String", "In");
            spParam[60] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE7", "", "String", "In");
            spParam[61] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE8", "", "String", "In");
            spParam[62] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE9", "", "String", "In");
            spParam[63] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE10", "", "String", "In");
            spParam[64] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE11", "", "String", "In");
            spParam[65] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE12", "", "String", "In");
            spParam[66] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE13", "", "String", "In");
            spParam[67] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE14", "", "String", "In");
            spParam[68] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE15", "", "String", "In");
            spParam[69] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE16", "", "String", "In");
            spParam[70] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE17", "", "String", "In");
            spParam[71] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE18", "", "String", "In");
            spParam[72] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE19", "", "String", "In");
            spParam[73] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE20", "", "String", "In");
            spParam[74] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE21", "", "String", "In");
            spParam[75] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE22", "", "String", "In");
            spParam[76] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE23", "", "String", "In");
            spParam[77] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE24", "", "String", "In");
            spParam[78] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE25", "", "String", "In");
            spParam[79] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE26", "", "String", "In");
            spParam[80] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE27", "", "String", "In");
            spParam[81] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE28", "", "String", "In");
            spParam[82] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE29", "", "String", "In");
            spParam[83] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE30", "", "String", "In");
            spParam[84] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE31", "", "String", "In");
            spParam[85] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE32", "", "String", "In");
            spParam[86] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE33", "", "String", "In");
            spParam[87] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE34", "", "String", "In");
            spParam[88] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE35", "", "String", "In");
            spParam[89] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE36", "", "String", "In");
            spParam[90] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE37", "", "String", "In");
            spParam[91] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE38", "", "String", "In");
            spParam[92] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE39", "", "String", "In");
            spParam[93] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE40", "", "String", "In");
            spParam[94] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE41", "", "String", "In");
            spParam[95] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE42", "", "String", "In");
            spParam[96] = obj_db.dbParameter("@REFERENCE1", "", "String", "In");
            spParam[97] = obj_db.dbParameter("@REFERENCE2", "", "String", "In");
            spParam[98] = obj_db.dbParameter("@REFERENCE3", "", "String", "In");
            spParam[99] = obj_db.dbParameter("@REFERENCE4", "", "String", "In");
            spParam[100] = obj_db.dbParameter("@REFERENCE5", "", "String", "In");
            spParam[101] = obj_db.dbParameter("@JGZZ_RECON_FLAG", "", "String", "In");
            spParam[102] = obj_db.dbParameter("@JGZZ_RECON_CONTEXT", "", "String", "In");
            spParam[103] = obj_db.dbParameter("@PRESERVE_FLAG", "", "String", "In");
            spParam[104] = obj_db.dbParameter("@REFRESH_FLAG", "", "String", "In");
            spParam[105] = obj_db.dbParameter("@IGI_BALANCED_BUDGET_FLAG", "", "String", "In");
            spParam[106] = obj_db.dbParameter("@COMPANY_COST_CENTER_ORG_ID", "0", "Int32", "In");
            spParam[107] = obj_db.dbParameter("@REVALUATION_ID", "0", "Int32", "In");
            spParam[108] = obj_db.dbParameter("@LEDGER_SEGMENT", "", "String", "In");
            spParam[109] = obj_db.dbParameter("@LEDGER_TYPE_CODE", "", "String", "In");

            // Slots 113 to 115 are filled before slots 110 to 112. Only the index matters, and
            // together the assignments reach every entry of the array.
            spParam[113] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[114] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[115] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[110] = obj_db.dbParameter("@ALTERNATE_CODE_COMBINATION_ID", DBNull.Value.ToString(), "Double", "In");
            spParam[111] = obj_db.dbParameter("@DML_TYPE", dml, "String", "In");
            // The output slot. Its index, 112, is passed to the executor on the next line.
            spParam[112] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
            // The reported id is stored in the session rather than returned, so the caller must
            // read Session["cc_id"] right after this call, before anything else replaces it.
            Session["cc_id"] = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_CODE_COMBINATIONS", spParam, 112);
        }

        /// <summary>
        /// Prepares each data row of the line grid as it is bound. It makes the account box
        /// read-only in the browser, fills the type and unit dropdowns, and selects and locks saved
        /// values taken from the row's hidden fields. Header and footer rows are skipped.
        /// </summary>
        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    DropDownList ddl_type = (DropDownList)e.Row.FindControl("ddl_type");
                    DropDownList ddl_uom = e.Row.FindControl("ddl_uom") as DropDownList;
                    HiddenField hid_type = (HiddenField)e.Row.FindControl("hid_type");
                    HiddenField hid_uom = (HiddenField)e.Row.FindControl("hid_uom");
                    TextBox txt_acc = (TextBox)e.Row.FindControl("txt_acc");
                    // Set as an HTML attribute rather than through the TextBox ReadOnly property.
                    // The browser blocks typing, but the text is still posted back and loaded, as
                    // after btn_rpt_load_Click fills it.
                    txt_acc.Attributes.Add("readonly", "readonly");
                    obj_db = new Database();
                    ds = new DataSet();
                    spParam = new SqlParameter[1];
                    // The lookup is queried once per data row. A grid with ten rows therefore
                    // makes ten identical calls here, plus ten more in BindUOM.
                    spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "INV_LINE_TYPE", "String", "In");
                    ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        ddl_type.DataValueField = "id";
                        ddl_type.DataTextField = "desc";
                        ddl_type.DataSource = ds;
                        ddl_type.DataBind();
                        ListItem li = new ListItem("--- Select ---", "");
                        ddl_type.Items.Insert(0, li);
                        // Rows loaded from the database carry their type in hid_type. Those rows
                        // get the saved type selected and the dropdown disabled until gEdit
                        // enables it. The blank new-line row has an empty hid_type and stays
                        // editable.
                        if (hid_type.Value != "")
                        {
                            ddl_type.SelectedValue = hid_type.Value;
                            ddl_type.Enabled = false;
                        }
                        // BindUOM runs only inside this branch, so when the INV_LINE_TYPE lookup
                        // returns no rows, the unit list stays unbound too. It also replaces the
                        // shared ds, which this handler no longer needs at this point.
                        BindUOM(ddl_uom);
                        if (hid_uom.Value != "")
                        {
                            ddl_uom.SelectedValue = hid_uom.Value;
                            ddl_uom.Enabled = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Reformats the header amount for display, so "1250.5" becomes "1,250.50". Parsing follows
        /// the current culture. Text that is not a number throws a FormatException, which this
        /// handler does not catch.
        /// </summary>
        protected void txt_inv_amt_TextChanged(object sender, EventArgs e)
        {
            if (txt_inv_amt.Text != "")
                txt_inv_amt.Text = Convert.ToDecimal(txt_inv_amt.Text).ToString("#,##0.00");
        }

        /// <summary>
        /// Formats the amount box of the row that raised the event. The sender's parent is taken as
        /// the grid cell and that cell's parent as the GridViewRow, so the cast holds only for a
        /// TextBox placed directly in a template cell.
        /// </summary>
        protected void txt_amount_TextChanged(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)((GridViewRow)((TextBox)sender).Parent.Parent).FindControl("txt_amount");
            if (txt.Text != "")
                txt.Text = Convert.ToDecimal(txt.Text).ToString("#,##0.00");
        }

        /// <summary>
        /// Compares the sum of the line amounts with the header amount and shows an error when the
        /// lines fall short. For example, lines of "500.00" and "700.00" total 1200, below an
        /// invoice amount of "1,250.00", so the message appears. When the total reaches or exceeds
        /// the invoice amount, this handler does nothing further.
        /// </summary>
        protected void btn_post_Click(object sender, EventArgs e)
        {
            if (GridView2.Rows.Count > 0)
            {
                double amt = 0;
                foreach (GridViewRow gvr in GridView2.Rows)
                {
                    TextBox txt_amount = (TextBox)gvr.FindControl("txt_amount");
                    // The blank new-line row and any row without an amount are skipped rather than
                    // counted as zero through Convert.
                    if (txt_amount.Text != "")
                    {
                        amt += Convert.ToDouble(txt_amount.Text);
                    }
                    
                }
                 
                if (amt < Convert.ToDouble(txt_inv_amt.Text))
                {
                    divmessage.Visible = false;
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "You cannot Post this Invoice ,Line's Total Amount should be Equal to Invoice Amount.";
                }
            }
           
        }
        #endregion

        #region Repeater

        /// <summary>
        /// Fills each item's ddl_r_value from the value set named in hid_vs_name, then selects the
        /// value held in hid_value. The selection must come after the bind, because before it the
        /// dropdown has no items to match.
        /// </summary>
        protected void rpt_cost_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                // Header, footer and separator items have no dropdown, so only item and
                // alternating item rows are handled.
                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    bind_cost_rpt_dropdoown((DropDownList)e.Item.FindControl("ddl_r_value"),
                        ((HiddenField)e.Item.FindControl("hid_vs_name")).Value.ToString());
                    ((DropDownList)e.Item.FindControl("ddl_r_value")).SelectedValue =
                        ((HiddenField)e.Item.FindControl("hid_value")).Value.ToString();
                }
            }

            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Joins the selected segment values of all repeater items, in repeater order, into one
        /// hyphen-separated account string. The item texts are joined the same way into a matching
        /// description. For example, selections "01", "100" and "5000" give "01-100-5000".
        /// get_add_fields_Cost orders the repeater by SEG_COLUMN, which fixes the segment order.
        /// </summary>
        private void get_rptr_ddl_value(TextBox txt_acc, TextBox txt_desc)
        {
            try
            {
                for (int itr = 0; itr < rpt_cost.Items.Count; itr++)
                {
                    DropDownList ddl = (DropDownList)rpt_cost.Items[itr].FindControl("ddl_r_value");
                    // The first item starts both strings, so the result has no leading hyphen.
                    // Every later item appends "-" followed by its value.
                    if (itr == 0)
                    {
                        txt_acc.Text = ddl.SelectedValue.ToString();
                        // SelectedItem?.ToString() gives the item's text, or null when no item is
                        // selected. The concatenation in later iterations treats null as empty.
                        txt_desc.Text = ddl.SelectedItem?.ToString();
                    }
                    else if (itr > 0)
                    {
                        txt_acc.Text = txt_acc.Text + "-" + ddl.SelectedValue.ToString();
                        txt_desc.Text = txt_desc.Text +"-"+ @ddl.SelectedItem?.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Copies the repeater's segment selections into the line grid row whose index is stored in
        /// row_id. hid_acc is not changed, so when it is empty the row's next gadd creates a new
        /// code combination for this text.
        /// </summary>
        protected void btn_rpt_load_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty or non-numeric row_id, or an index past the last row, throws here or on
                // the next lines and is shown through the catch.
                int g_row_index = Convert.ToInt32(row_id.Value);
                TextBox txt_acc = (TextBox)GridView2.Rows[g_row_index].FindControl("txt_acc");
                TextBox txt_desc = (TextBox)GridView2.Rows[g_row_index].FindControl("txt_acc_desc");
                get_rptr_ddl_value(txt_acc, txt_desc);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Fills one segment dropdown from SP_BIND_VS_DTL for the named value set. With no rows, it
        /// only inserts "No Data Found." with an empty value, so the SelectedValue assignment that
        /// follows in rpt_cost_OnItemDataBound can match only an empty saved value.
        /// </summary>
        private void bind_cost_rpt_dropdoown(DropDownList ddl, string value_set)
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@VS_NAME", value_set, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_BIND_VS_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl.DataValueField = "id";
                    ddl.DataTextField = "desc";
                    // Bound to the table itself. The other binders pass the whole DataSet, whose
                    // first table a list control uses when no DataMember is set.
                    ddl.DataSource = ds.Tables[0];
                    ddl.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl.Items.Insert(0, li);
                }

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion

        #region Select

        /// <summary>
        /// Loads the invoice's lines into GridView2 and appends one empty row, so the grid always
        /// shows a blank line for entering a new one.
        /// </summary>
        private void GetAllDtl()
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[2];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@INVOICE_ID", hid_inv_id.Value, "String", "In");
                // "%" is sent in place of a specific line number; GetHold does the same with the
                // hold id.
                spParam[1] = obj_db.dbParameter("@LINE_NUMBER", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_AP_INVOICE_LINES_ALL", spParam);
                // The appended row carries no values, so the hidden fields bound from it are
                // empty. RowDataBound leaves it editable, and RowCommand treats it as an insert.
                // It also keeps the grid from rendering empty when the invoice has no lines yet.
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
                GridView2.DataSource = ds;
                GridView2.DataBind();
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        /// <summary>
        /// Loads the invoice's holds into GridView1 and, like GetAllDtl, appends an empty row.
        /// GridView1_RowDataBound fills that row's hold-name list like any other row.
        /// </summary>
        private void GetHold()
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[2];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@INVOICE_ID", hid_inv_id.Value, "String", "In");
                spParam[1] = obj_db.dbParameter("@HOLD_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_AP_HOLDS_ALL", spParam);
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        /// <summary>
        /// Fills a row's unit dropdown from the UOM lookup. It is called once per grid row from
        /// GridView2_RowDataBound and overwrites the shared ds each time.
        /// </summary>
        private void BindUOM(DropDownList ddl_uom)
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "UOM", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_uom.DataValueField = "id";
                    ddl_uom.DataTextField = "desc";
                    ddl_uom.DataSource = ds;
                    ddl_uom.DataBind();
                    ListItem li = new ListItem("--- Select ---", "");
                    ddl_uom.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Builds the account segment repeater from the sys_flex_segments rows of qualifier type
        /// GL_QUAL_LST. Ordering by SEG_COLUMN keeps the segments, and the string
        /// get_rptr_ddl_value joins from them, in column order. Each row yields a prompt, a column
        /// name, a value set, an empty VALUE and two flags. With no segments the repeater is left
        /// unbound.
        /// </summary>
        private void get_add_fields_Cost()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                string qry =
                    "SELECT SEG_PROMPT AS PROMPT,SEG_COLUMN AS COL_NAME, SEG_VALUE_SET,''  AS VALUE,IS_ENABLE,IS_VISIBLE FROM sys_flex_segments AS  S where QUALIFIER_LOOKUP_TYPE='GL_QUAL_LST' order by SEG_COLUMN";
                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_cost.DataSource = ds.Tables[0];
                    rpt_cost.DataBind();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        #endregion
        /// <summary>
        /// Returns true only when the distributions stored for this invoice add up to more than the
        /// header amount; btn_validate_Click uses it to decide whether to place a hold. For
        /// example, distributions of 800 and 500 sum to 1300, above "1,250.00", so the result is
        /// true. Equal totals give false.
        /// </summary>
        public bool CheckAmount()
        {
           
                obj_db = new Database();
                ds = new DataSet();
                long invoice_id;
                // An empty or non-numeric id leaves invoice_id at 0, and that parsed number is
                // what goes into the query text.
                long.TryParse(hid_inv_id.Value, out invoice_id);
                ds = obj_db.Local_GetDataSet("select sum(AMOUNT) as amount from AP_INVOICE_DISTRIBUTIONS_ALL where INVOICE_ID=" + invoice_id);
                if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["amount"] != DBNull.Value)
                {
                    if (Convert.ToDouble(ds.Tables[0].Rows[0]["amount"].ToString()) > Convert.ToDouble(txt_inv_amt.Text))
                    {
                        return true;
                    }
                    return false;
                }
                return false;
        }

        private void DML_HOLD(String dml_type)
        {
            obj_db = new Database();
            // 37 slots, indexes 0 to 36, each assigned below.
            spParam = new SqlParameter[37];
            spParam[0] = obj_db.dbParameter("@INVOICE_ID", hid_inv_id.Value , "Int32", "In");
            spParam[1] = obj_db.dbParameter("@LINE_LOCATION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[2] = obj_db.dbParameter("@HOLD_LOOKUP_CODE", "", "String", "In");
            spParam[3] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[4] = obj_db.dbParameter("@HELD_BY", DBNull.Value.ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@HOLD_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[6] = obj_db.dbParameter("@HOLD_REASON", "", "String", "In");
            spParam[7] = obj_db.dbParameter("@RELEASE_LOOKUP_CODE", "", "String", "In");
            spParam[8] = obj_db.dbParameter("@RELEASE_REASON", "", "String", "In");
            spParam[9] = obj_db.dbParameter("@STATUS_FLAG", "", "String", "In");
            spParam[10] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[12] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@ORG_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[29] = obj_db.dbParameter("@RESPONSIBILITY_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[30] = obj_db.dbParameter("@RCV_TRANSACTION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[31] = obj_db.dbParameter("@HOLD_DETAILS", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@LINE_NUMBER", DBNull.Value.ToString(), "Int32", "In");
            spParam[33] = obj_db.dbParameter("@HOLD_ID", "0" , "Int32", "In");
            spParam[34] = obj_db.dbParameter("@WF_STATUS", "", "String", "In");
            spParam[35] = obj_db.dbParameter("@P_OUT", "0", "Out", "In");
            spParam[36] = obj_db.dbParameter("@DML", dml_type, "String", "In");
            // The index 35 passed here is the position of @P_OUT in the array.
            obj_db.ExecuteSP_GetReturnStringVal("SP_DML_AP_HOLDS_ALL", spParam, 35);
        }

        /// <summary>
        /// Fills each hold row's hold-name dropdown from the AMT_HOLD lookup and selects the saved
        /// value from hid_hold. Unlike the line grid, the dropdown is never disabled. The blank
        /// appended row gets a list with nothing selected.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if(e.Row.RowType== DataControlRowType.DataRow)
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[1];
                DropDownList ddl_hold_name = (DropDownList)e.Row.FindControl("ddl_hold_name");
                HiddenField hid_hold = (HiddenField)e.Row.FindControl("hid_hold");
                spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "AMT_HOLD", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_hold_name.DataValueField = "id";
                    ddl_hold_name.DataTextField = "desc";
                    ddl_hold_name.DataSource = ds;
                    ddl_hold_name.DataBind();
                    ListItem li = new ListItem("--- Select ---", "");
                    ddl_hold_name.Items.Insert(0, li);
                    if (hid_hold.Value != "")
                    {
                        ddl_hold_name.SelectedValue = hid_hold.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the distributions page for one line. The line amount, description, header amount
        /// and 1-based row number go into the session, so the third row stores RowNo "3". The line
        /// id from the button's CommandArgument and the invoice id go into the query string through
        /// Global.Encrypt.
        /// </summary>
        protected void lnk_dist_Click(object sender, EventArgs e)
        {
            LinkButton btn = sender as LinkButton;
            GridViewRow row = (GridViewRow)btn.NamingContainer;
            TextBox txt_amount = (TextBox)row.FindControl("txt_amount");
            TextBox txt_desc = (TextBox)row.FindControl("txt_desc");
            // Enb is "Y" when the row has no code combination id in hid_acc and "N" when it has
            // one.
            string enable = ((HiddenField)row.FindControl("hid_acc")).Value =="" ? "Y" : "N";
            int RowNo = row.RowIndex + 1;
            Session["Line_Amount"] = txt_amount.Text;
            Session["Desc"] = txt_desc.Text;
            Session["DistTotalAmt"] = this.txt_inv_amt.Text;
            Session["RowNo"] = RowNo.ToString();
            // The redirect ends this request, so the session values above must be written before
            // it.
            Response.Redirect("~/Payables/Invoices/Distributions.aspx?lid=" + Global.Encrypt(btn.CommandArgument) + "&id=" + Global.Encrypt(hid_inv_id.Value) + "&Enb="+enable);
        }

        /// <summary>
        /// Prepares the account picker for one line row. It lists the GL code combinations active
        /// now, stores them and a control map in the session, and writes a script that opens
        /// /Lov/lov.aspx in a popup window.
        /// </summary>
        protected void btn_lov_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();
            // A null END_DATE_ACTIVE is replaced by the current date, so a combination with no end
            // date counts as active once its start date has passed.
            String qry =
                    "select CODE_COMBINATION_ID, account_id,DESCRIPTION  from GL_CODE_COMBINATIONS where getdate() between START_DATE_ACTIVE and isnull(END_DATE_ACTIVE,getdate())";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The button's parent's parent is taken as the GridViewRow, so the button must sit
                // directly in a template cell of GridView2.
                int row_index = ((GridViewRow)(((Control)sender).Parent.Parent)).RowIndex;
                HiddenField hid_acc = (HiddenField)GridView2.Rows[row_index].FindControl("hid_acc");
                TextBox txt_acc = (TextBox)GridView2.Rows[row_index].FindControl("txt_acc");
                // Maps the client ids of the row's hid_acc and txt_acc to the numbers 1 and 2. The
                // popup receives the session key of this map through the rinfo argument.
                Dictionary<string, int> _lov_rtn_info = new Dictionary<string, int>();
                _lov_rtn_info.Add(hid_acc.ClientID, 1);
                _lov_rtn_info.Add(txt_acc.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = _lov_rtn_info;
            }
            else
            {
                // With no active combinations, only the empty result is stored. lov_rtn_info keeps
                // whatever an earlier click left there.
                Session["lov_ds"] = ds;
            }
            String s1 = "/Lov/lov.aspx";
            // The query string carries only the session key names; the popup page receives no data
            // through it.
            String s2 = "window.open('" + s1 + "?ds=lov_ds&rinfo=lov_rtn_info', '" + "popup_window" + "', 'width=500,height=400,left=100,top=100,resizable=yes');";

            // Written straight into the response, so the popup opens when the browser loads the
            // reply to this postback.
            Response.Write("<script language=javascript>" + s2 + "</script>");
        }

        /// <summary>
        /// Places a hold when the stored distributions exceed the invoice amount, then rebinds the
        /// holds grid so the new hold appears. When CheckAmount returns false, nothing changes.
        /// </summary>
        protected void btn_validate_Click(object sender, EventArgs e)
        {
            if (CheckAmount())
            {
                DML_HOLD("I");
                GetHold();
            }
        }

        /// <summary>
        /// Goes to the prepayment page, passing the encrypted supplier id and the invoice amount
        /// text exactly as shown, including any grouping commas from txt_inv_amt_TextChanged.
        /// </summary>
        protected void btn_app_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Invoices/Prepayment.aspx?vid=" + Global.Encrypt(ddl_supplier.SelectedValue) +"&amt="+Global.Encrypt(txt_inv_amt.Text));
        }
    }
}
