/*
 * Lets a signed-in user create or edit one supplier site record: three address lines, country,
 * state and city, three phone numbers, email, fax, and the pay, purchasing and RFQ-only flags. On
 * the first request it fills the status and country lists. When a did query value is present, it
 * also loads the existing site through SP_GETALL_AP_SUPPLIER_SITES_ALL and then fills the
 * dependent state and city lists. Saving sends every field through SP_DML_AP_SUPPLIER_SITES_ALL as
 * an insert or an update, chosen by whether the hidden site id is empty, and writes the id the
 * procedure returns back into that hidden field. The hidden field is the page's only state kept
 * across postbacks; obj_db, ds and spParams are scratch values that each method overwrites.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace HRMS
{
    public partial class Supplier_Sites : System.Web.UI.Page
    {
        /// <summary>
        /// Scratch fields shared by every method; each method assigns fresh instances before it
        /// reads them, so no method depends on what another left behind.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;


        protected void Page_Load(object sender, EventArgs e)
        {
            // DML later needs both the u_id and s_id session values for its audit parameters, so a
            // missing one sends the user to the login page; Redirect(url) ends the response, so
            // the rest of the load does not run.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Lists are filled only on the first request; on postbacks the drop-downs keep their
            // items through view state, and rebinding here would wipe the user's current
            // selections.
            if (!IsPostBack)
            {
                bind_Status();
                // Countries must be bound before GetAll runs, because GetAll selects the stored
                // country among these items.
                BindCountry();
                
                // A did value means edit mode: the decrypted site id goes into the hidden field,
                // which btn_save_Click later reads to choose an update over an insert.
                if (Request.QueryString["did"] != null)
                {
                    hid_sup_address.Value = Global.Decrypt(Request.QueryString["did"].ToString());
                    GetAll();
                }
            }
        }




        /// <summary>
        /// Fills ddl_status from the STATUS_LIST lookup through SP_BIND_LOOKUP_DTL, whose result
        /// must expose id and desc columns for the binding below.
        /// </summary>
        private void bind_Status()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "STATUS_LIST", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);

                // With rows, a blank-valued "---- Select ----" item goes in front of the bound
                // items; with none, only a blank "No Data Found." item appears, so either way
                // index 0 carries an empty value.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_status.DataValueField = "id";
                    ddl_status.DataTextField = "desc";
                    ddl_status.DataSource = ds;
                    ddl_status.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_status.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_status.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                // Errors go to the page's error panel instead of being thrown, so a failed lookup
                // leaves the list without its items but still lets the page load.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        /// <summary>
        /// Loads every COUNTRY row, aliasing the columns to id and desc, the names the drop-down
        /// binding expects.
        /// </summary>
        private void BindCountry()
        {
            try
            {
                string qry = "";
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[1];

                qry += "select COUNTRY_ID as id , COUNTRY_NAME as [desc] from COUNTRY";

                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_country.DataValueField = "id";
                    ddl_country.DataTextField = "desc";
                    ddl_country.DataSource = ds;
                    ddl_country.DataBind();
                    // Index 0 is this placeholder; ddl_country_SelectedIndexChanged depends on
                    // that by ignoring index 0.
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_country.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_country.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        /// <summary>
        /// Reloads ddl_state with the states whose COUNTRY_ID equals the selected country value, so
        /// ddl_country must already hold the wanted selection.
        /// </summary>
        private void BindState()
        {
            try
            {
                string qry = "";
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[1];

                // Single quotes in the selected value are doubled so the value stays inside the
                // quoted literal; for example, O'X becomes 'O''X'.
                qry += "select STATE_ID as id , STATE_NAME as [desc] from STATE where COUNTRY_ID='" + ddl_country.SelectedValue.Replace("'", "''") + "'";

                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_state.DataValueField = "id";
                    ddl_state.DataTextField = "desc";
                    ddl_state.DataSource = ds;
                    ddl_state.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_state.Items.Insert(0, li);
                }
                else
                {
                    // Binding the empty result clears the states left over from a previously
                    // chosen country before the "No Data Found." item is added.
                    ddl_state.DataSource = ds;
                    ddl_state.DataBind();
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_state.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        /// <summary>
        /// Same pattern as BindState, one level down: reloads ddl_city with the cities of the
        /// selected ddl_state value, so the state must be chosen first.
        /// </summary>
        private void BindCity()
        {
            try
            {
                string qry = "";
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[1];

                qry += "select CITY_ID as id , CITY_NAME as [desc] from CITY where STATE_ID='" + ddl_state.SelectedValue.Replace("'", "''") + "'";

                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_city.DataValueField = "id";
                    ddl_city.DataTextField = "desc";
                    ddl_city.DataSource = ds;
                    ddl_city.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_city.Items.Insert(0, li);
                }
                else
                {
                    // Clears the cities of a previously chosen state when the new state has none.
                    ddl_city.DataSource = ds;
                    ddl_city.DataBind();
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_city.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }



        /// <summary>
        /// Loads one existing site, keyed by the site id in the hidden field and the decrypted
        /// vendor id from the id query value, and copies its first row into the form. The id query
        /// parameter must be present, and any exception here escapes to the page because there is
        /// no catch.
        /// </summary>
        private void GetAll() //for updation
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@VENDOR_SITE_ID", hid_sup_address.Value, "String", "In");
            spParams[1] = obj_db.dbParameter("@VENDOR_ID", Global.Decrypt(Request.QueryString["id"].ToString()), "String", "In"); 

            ds = obj_db.Local_GetDataSetSP("SP_GETALL_AP_SUPPLIER_SITES_ALL", spParams);

            // With no matching row the form stays blank, but the hidden field still holds the site
            // id, so Save would run an update.
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_add1.Text = ds.Tables[0].Rows[0]["ADDRESS_LINE1"].ToString();
                txt_add2.Text = ds.Tables[0].Rows[0]["ADDRESS_LINE2"].ToString();
                txt_add3.Text = ds.Tables[0].Rows[0]["ADDRESS_LINE3"].ToString();

                // ddl_country is already bound, so this value must match one of its items.
                // ddl_state and ddl_city are still empty at this point; the list control holds
                // these values and applies them when BindState and BindCity bind the lists below.
                ddl_country.SelectedValue = ds.Tables[0].Rows[0]["COUNTRY"].ToString();
                ddl_state.SelectedValue = ds.Tables[0].Rows[0]["STATE"].ToString();
                ddl_city.SelectedValue = ds.Tables[0].Rows[0]["CITY"].ToString();

                txt_phn1.Text = ds.Tables[0].Rows[0]["PHONE"].ToString();
                // The second and third phone numbers live in the generic ATTRIBUTE1 and ATTRIBUTE2
                // columns; DML writes them back to the same columns.
                txt_phn2.Text = ds.Tables[0].Rows[0]["ATTRIBUTE1"].ToString();
                txt_phn3.Text = ds.Tables[0].Rows[0]["ATTRIBUTE2"].ToString();

                txt_email.Text = ds.Tables[0].Rows[0]["EMAIL_ADDRESS"].ToString();
                txt_fax.Text = ds.Tables[0].Rows[0]["FAX"].ToString();

                // Only an exact "Y" checks the box; "N", an empty value or DBNull (whose ToString
                // is empty) all leave it unchecked.
                if (ds.Tables[0].Rows[0]["PAY_SITE_FLAG"].ToString() == "Y")
                {
                    chk_pay.Checked = true;
                }
                else
                {
                    chk_pay.Checked = false;

                }
                if (ds.Tables[0].Rows[0]["PURCHASING_SITE_FLAG"].ToString() == "Y")
                {
                    chk_purchase.Checked = true;
                }
                else
                {
                    chk_purchase.Checked = false;

                }
                if (ds.Tables[0].Rows[0]["RFQ_ONLY_SITE_FLAG"].ToString() == "Y")
                {
                    chk_rfq.Checked = true;
                }
                else
                {
                    chk_rfq.Checked = false;

                }
                // BindState must run first, so that ddl_state holds the stored state when BindCity
                // reads it to filter cities. Both methods replace ds and obj_db, which is why they
                // come after every read of the loaded row.
                BindState();
                BindCity();
            }
        }

        /// <summary>
        /// Builds the full parameter set and runs SP_DML_AP_SUPPLIER_SITES_ALL with dml_type "I" or
        /// "U" as passed by btn_save_Click. Only the form fields, the three flags, the session ids
        /// and the two record ids carry data; every other slot gets fixed empty text or the current
        /// time.
        /// </summary>
        private void DML(string dml_type)
        {
            try
            {
                obj_db = new Database();
                // 164 slots cover indices 0 to 163, and each is assigned exactly once below, even
                // though ATTRIBUTE1 and ATTRIBUTE2 sit out of order at 115 and 163; adding a
                // parameter means growing the array and using a free index.
                spParams = new SqlParameter[164];


                spParams[0] = obj_db.dbParameter("@VENDOR_SITE_ID", hid_sup_address.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@VENDOR_ID", Global.Decrypt(Request.QueryString["id"].ToString()), "Int32", "In");
                // Session u_id fills both LAST_UPDATED_BY and CREATED_BY, and session s_id fills
                // LAST_UPDATE_LOGIN; Page_Load has already sent users without them to the login
                // page.
                spParams[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@VENDOR_SITE_CODE", "", "String", "In");
                spParams[4] = obj_db.dbParameter("@VENDOR_SITE_CODE_ALT", "", "String", "In");
                spParams[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // A checked box sends "Y" and an unchecked one sends "N", the same encoding GetAll
                // reads back.
                spParams[7] = obj_db.dbParameter("@PURCHASING_SITE_FLAG", chk_purchase.Checked==true ?"Y":"N", "String", "In");
                spParams[8] = obj_db.dbParameter("@RFQ_ONLY_SITE_FLAG", chk_rfq.Checked == true ? "Y" : "N", "String", "In");
                spParams[9] = obj_db.dbParameter("@PAY_SITE_FLAG", chk_pay.Checked == true ? "Y" : "N", "String", "In");
                spParams[10] = obj_db.dbParameter("@ATTENTION_AR_FLAG", "", "String", "In");
                spParams[11] = obj_db.dbParameter("@ADDRESS_LINE1", txt_add1.Text, "String", "In");
                spParams[12] = obj_db.dbParameter("@ADDRESS_LINES_ALT", "", "String", "In");
                spParams[13] = obj_db.dbParameter("@ADDRESS_LINE2", txt_add2.Text, "String", "In");
                spParams[14] = obj_db.dbParameter("@ADDRESS_LINE3", txt_add3.Text, "String", "In");
                // The drop-downs send their selected values, which are the ids bound from CITY,
                // STATE and COUNTRY; a placeholder selection sends an empty string.
                spParams[15] = obj_db.dbParameter("@CITY", ddl_city.SelectedValue, "String", "In");
                spParams[16] = obj_db.dbParameter("@STATE", ddl_state.SelectedValue, "String", "In");
                spParams[17] = obj_db.dbParameter("@ZIP", "", "String", "In");
                spParams[18] = obj_db.dbParameter("@PROVINCE", "", "String", "In");
                spParams[19] = obj_db.dbParameter("@COUNTRY", ddl_country.SelectedValue, "String", "In");
                spParams[20] = obj_db.dbParameter("@AREA_CODE", "", "String", "In");
                spParams[21] = obj_db.dbParameter("@PHONE", txt_phn1.Text , "String", "In");
                spParams[22] = obj_db.dbParameter("@CUSTOMER_NUM", "", "String", "In");
                // DBNull.Value.ToString() returns empty text, so these Int32 slots receive the
                // same empty text as the blank string slots, and dbParameter decides how to
                // convert it.
                spParams[23] = obj_db.dbParameter("@SHIP_TO_LOCATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[24] = obj_db.dbParameter("@BILL_TO_LOCATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[25] = obj_db.dbParameter("@SHIP_VIA_LOOKUP_CODE", "", "String", "In");
                spParams[26] = obj_db.dbParameter("@FREIGHT_TERMS_LOOKUP_CODE", "", "String", "In");
                spParams[27] = obj_db.dbParameter("@FOB_LOOKUP_CODE", "", "String", "In");
                // Date slots receive the current server time as text formatted in the current
                // culture, and dbParameter turns that text into a DateTime.
                spParams[28] = obj_db.dbParameter("@INACTIVE_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParams[29] = obj_db.dbParameter("@FAX", txt_fax.Text, "String", "In");
                spParams[30] = obj_db.dbParameter("@FAX_AREA_CODE", "", "String", "In");
                spParams[31] = obj_db.dbParameter("@TELEX", "", "String", "In");
                spParams[32] = obj_db.dbParameter("@PAYMENT_METHOD_LOOKUP_CODE", "", "String", "In");
                spParams[33] = obj_db.dbParameter("@BANK_ACCOUNT_NAME", "", "String", "In");
                spParams[34] = obj_db.dbParameter("@BANK_ACCOUNT_NUM", "", "String", "In");
                spParams[35] = obj_db.dbParameter("@BANK_NUM", "", "String", "In");
                spParams[36] = obj_db.dbParameter("@BANK_ACCOUNT_TYPE", "", "String", "In");
                spParams[37] = obj_db.dbParameter("@TERMS_DATE_BASIS", "", "String", "In");
                spParams[38] = obj_db.dbParameter("@CURRENT_CATALOG_NUM", "", "String", "In");
                spParams[39] = obj_db.dbParameter("@VAT_CODE", "", "String", "In");
                spParams[40] = obj_db.dbParameter("@DISTRIBUTION_SET_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[41] = obj_db.dbParameter("@ACCTS_PAY_CODE_COMBINATION_ID",DBNull.Value.ToString(), "Int32", "In");
                spParams[42] = obj_db.dbParameter("@PREPAY_CODE_COMBINATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[43] = obj_db.dbParameter("@PAY_GROUP_LOOKUP_CODE", "", "String", "In");
                spParams[44] = obj_db.dbParameter("@PAYMENT_PRIORITY", DBNull.Value.ToString(), "Int32", "In");
                spParams[45] = obj_db.dbParameter("@TERMS_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[46] = obj_db.dbParameter("@INVOICE_AMOUNT_LIMIT", DBNull.Value.ToString(), "Int32", "In");
                spParams[47] = obj_db.dbParameter("@PAY_DATE_BASIS_LOOKUP_CODE", "", "String", "In");
                spParams[48] = obj_db.dbParameter("@ALWAYS_TAKE_DISC_FLAG", "", "String", "In");
                spParams[49] = obj_db.dbParameter("@INVOICE_CURRENCY_CODE","", "String", "In");
                spParams[50] = obj_db.dbParameter("@PAYMENT_CURRENCY_CODE", "", "String", "In");
                spParams[51] = obj_db.dbParameter("@HOLD_ALL_PAYMENTS_FLAG", "", "String", "In");
                spParams[52] = obj_db.dbParameter("@HOLD_FUTURE_PAYMENTS_FLAG", "", "String", "In");
                spParams[53] = obj_db.dbParameter("@HOLD_REASON", "", "String", "In");
                spParams[54] = obj_db.dbParameter("@HOLD_UNMATCHED_INVOICES_FLAG", "", "String", "In");
                spParams[55] = obj_db.dbParameter("@AP_TAX_ROUNDING_RULE", "", "String", "In");
                spParams[56] = obj_db.dbParameter("@AUTO_TAX_CALC_FLAG", "", "String", "In");
                spParams[57] = obj_db.dbParameter("@AUTO_TAX_CALC_OVERRIDE", "", "String", "In");
                spParams[58] = obj_db.dbParameter("@AMOUNT_INCLUDES_TAX_FLAG", "", "String", "In");
                spParams[59] = obj_db.dbParameter("@EXCLUSIVE_PAYMENT_FLAG", "", "String", "In");
                spParams[60] = obj_db.dbParameter("@TAX_REPORTING_SITE_FLAG", "", "String", "In");
                spParams[61] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "","String", "In");
                // Paired with GetAll, which fills txt_phn2 from ATTRIBUTE1 and txt_phn3 from
                // ATTRIBUTE2.
                spParams[115] = obj_db.dbParameter("@ATTRIBUTE1", txt_phn2.Text, "String", "In");
                spParams[163] = obj_db.dbParameter("@ATTRIBUTE2", txt_phn3.Text, "String", "In");
                spParams[62] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParams[63] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParams[64] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParams[65] = obj_db.dbParameter("@ATTRIBUTE6","", "String", "In");
                spParams[66] = obj_db.dbParameter("@ATTRIBUTE7","", "String", "In");
                spParams[67] = obj_db.dbParameter("@ATTRIBUTE8","", "String", "In");
                spParams[68] = obj_db.dbParameter("@ATTRIBUTE9","", "String", "In");
                spParams[69] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
                spParams[70] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
                spParams[71] = obj_db.dbParameter("@ATTRIBUTE12","", "String", "In");
                spParams[72] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
                spParams[73] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
                spParams[74] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
                spParams[75] = obj_db.dbParameter("@REQUEST_ID",DBNull.Value.ToString(), "Int32", "In");
                spParams[76] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID",DBNull.Value.ToString(), "Int32", "In");
                spParams[77] = obj_db.dbParameter("@PROGRAM_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[78] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParams[79] = obj_db.dbParameter("@VALIDATION_NUMBER",DBNull.Value.ToString(), "Int32", "In");
                spParams[80] = obj_db.dbParameter("@EXCLUDE_FREIGHT_FROM_DISCOUNT", "", "String", "In");
                spParams[81] = obj_db.dbParameter("@VAT_REGISTRATION_NUM", "", "String", "In");
                spParams[82] = obj_db.dbParameter("@OFFSET_VAT_CODE", "", "String", "In");
                spParams[83] = obj_db.dbParameter("@ORG_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[84] = obj_db.dbParameter("@CHECK_DIGITS", "", "String", "In");
                spParams[85] = obj_db.dbParameter("@BANK_NUMBER", "", "String", "In");
                spParams[86] = obj_db.dbParameter("@ADDRESS_LINE4", "", "String", "In");
                spParams[87] = obj_db.dbParameter("@COUNTY", "", "String", "In");
                spParams[88] = obj_db.dbParameter("@ADDRESS_STYLE","", "String", "In");
                spParams[89] = obj_db.dbParameter("@LANGUAGE","", "String", "In");
                spParams[90] = obj_db.dbParameter("@ALLOW_AWT_FLAG", "", "String", "In");
                spParams[91] = obj_db.dbParameter("@AWT_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[92] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
                spParams[93] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
                spParams[94] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
                spParams[95] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
                spParams[96] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
                spParams[97] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
                spParams[98] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7","", "String", "In");
                spParams[99] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8","", "String", "In");
                spParams[100] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
                spParams[101] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
                spParams[102] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE11","", "String", "In");
                spParams[103] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE12","", "String", "In");
                spParams[104] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE13", "", "String", "In");
                spParams[105] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE14", "", "String", "In");
                spParams[106] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE15", "", "String", "In");
                spParams[107] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE16", "", "String", "In");
                spParams[108] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE17", "", "String", "In");
                spParams[109] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE18", "", "String", "In");
                spParams[110] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE19", "", "String", "In");
                spParams[111] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE20", "", "String", "In");
                spParams[112] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
                spParams[113] = obj_db.dbParameter("@EDI_TRANSACTION_HANDLING", "", "String", "In");
                spParams[114] = obj_db.dbParameter("@EDI_ID_NUMBER", "", "String", "In");
                spParams[116] = obj_db.dbParameter("@EDI_PAYMENT_METHOD", "", "String", "In");
                spParams[117] = obj_db.dbParameter("@EDI_PAYMENT_FORMAT", "", "String", "In");
                spParams[118] = obj_db.dbParameter("@EDI_REMITTANCE_METHOD", "", "String", "In");
                spParams[119] = obj_db.dbParameter("@BANK_CHARGE_BEARER", "", "String", "In");
                spParams[120] = obj_db.dbParameter("@EDI_REMITTANCE_INSTRUCTION", "", "String", "In");
                spParams[121] = obj_db.dbParameter("@BANK_BRANCH_TYPE", "", "String", "In");
                spParams[122] = obj_db.dbParameter("@PAY_ON_CODE", "", "String", "In");
                spParams[123] = obj_db.dbParameter("@DEFAULT_PAY_SITE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[124] = obj_db.dbParameter("@PAY_ON_RECEIPT_SUMMARY_CODE", "", "String", "In");
                spParams[125] = obj_db.dbParameter("@TP_HEADER_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[126] = obj_db.dbParameter("@ECE_TP_LOCATION_CODE", "", "String", "In");
                spParams[127] = obj_db.dbParameter("@PCARD_SITE_FLAG", "", "String", "In");
                spParams[128] = obj_db.dbParameter("@MATCH_OPTION", "", "String", "In");
                spParams[129] = obj_db.dbParameter("@COUNTRY_OF_ORIGIN_CODE","", "String", "In");
                spParams[130] = obj_db.dbParameter("@FUTURE_DATED_PAYMENT_CCID", DBNull.Value.ToString(), "Int32", "In");
                spParams[131] = obj_db.dbParameter("@CREATE_DEBIT_MEMO_FLAG", "", "String", "In");
                spParams[132] = obj_db.dbParameter("@OFFSET_TAX_FLAG", "", "String", "In");
                spParams[133] = obj_db.dbParameter("@SUPPLIER_NOTIF_METHOD", "", "String", "In");
                spParams[134] = obj_db.dbParameter("@EMAIL_ADDRESS", txt_email.Text, "String", "In");
                spParams[135] = obj_db.dbParameter("@REMITTANCE_EMAIL", "", "String", "In");
                spParams[136] = obj_db.dbParameter("@PRIMARY_PAY_SITE_FLAG", "", "String", "In");
                spParams[137] = obj_db.dbParameter("@SHIPPING_CONTROL", "", "String", "In");
                spParams[138] = obj_db.dbParameter("@SELLING_COMPANY_IDENTIFIER", "", "String", "In");
                spParams[139] = obj_db.dbParameter("@GAPLESS_INV_NUM_FLAG", "", "String", "In");
                spParams[140] = obj_db.dbParameter("@DUNS_NUMBER", "", "String", "In");
                spParams[141] = obj_db.dbParameter("@TOLERANCE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[142] = obj_db.dbParameter("@LOCATION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[143] = obj_db.dbParameter("@PARTY_SITE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[144] = obj_db.dbParameter("@SERVICES_TOLERANCE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[145] = obj_db.dbParameter("@RETAINAGE_RATE", DBNull.Value.ToString(), "Int32", "In");
                spParams[146] = obj_db.dbParameter("@TCA_SYNC_STATE","", "String", "In");
                spParams[147] = obj_db.dbParameter("@TCA_SYNC_PROVINCE","", "String", "In");
                spParams[148] = obj_db.dbParameter("@TCA_SYNC_COUNTY","", "String", "In");
                spParams[149] = obj_db.dbParameter("@TCA_SYNC_CITY","", "String", "In");
                spParams[150] = obj_db.dbParameter("@TCA_SYNC_ZIP","", "String", "In");
                spParams[151] = obj_db.dbParameter("@TCA_SYNC_COUNTRY","", "String", "In");
                spParams[152] = obj_db.dbParameter("@PAY_AWT_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[153] = obj_db.dbParameter("@CAGE_CODE", "", "String", "In");
                spParams[154] = obj_db.dbParameter("@LEGAL_BUSINESS_NAME", "", "String", "In");
                spParams[155] = obj_db.dbParameter("@DOING_BUS_AS_NAME", "", "String", "In");
                spParams[156] = obj_db.dbParameter("@DIVISION_NAME", "", "String", "In");
                spParams[157] = obj_db.dbParameter("@SMALL_BUSINESS_CODE", "", "String", "In");
                spParams[158] = obj_db.dbParameter("@CCR_COMMENTS", "", "String", "In");
                spParams[159] = obj_db.dbParameter("@DEBARMENT_START_DATE", DateTime.Now.ToString(), "DateTime", "In");
                spParams[160] = obj_db.dbParameter("@DEBARMENT_END_DATE", DateTime.Now.ToString(), "DateTime", "In");
                // @P_OUT occupies slot 161, the index passed to ExecuteSP_GetReturnStringVal after
                // the array is filled, so the two must change together. The string read back from
                // that slot replaces the hidden site id, which means that after a first insert,
                // further saves on the same page run as updates.
                spParams[161] = obj_db.dbParameter("@P_OUT", DBNull.Value.ToString(), "Int32", "In");
                // Carries the "I" or "U" mode chosen by btn_save_Click.
                spParams[162] = obj_db.dbParameter("@DML", dml_type, "String", "In");

                //Executing PROCEDURE ----------------------
                hid_sup_address.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_AP_SUPPLIER_SITES_ALL", spParams, 161);

            }
            catch (Exception ex)
            {
                // Shows the message and then rethrows, so btn_save_Click skips its success message
                // and does not report a failed save as saved.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                throw;
            }
        }

        /// <summary>
        /// An empty hidden site id means a new record (insert "I"); any other value means an update
        /// ("U") of that id.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                if (hid_sup_address.Value == "")
                {
                    DML("I");

                    // Reached only when DML returned normally: the error panel is hidden and the
                    // save text from Global is shown.
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_sup_address.Value != "")
                {

                    // Same as the insert branch, but with the update text from Global.
                    DML("U");
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }

            }
            catch (Exception ex)
            {
                // Catches the exception that DML rethrows and shows its message in the error
                // panel.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Returns to the supplier page, passing the id query value on unchanged, in the same
            // form it arrived here.
            Response.Redirect("~/Payables/Supplier.aspx?id="+Request.QueryString["id"].ToString() + "");
        }
        protected void ddl_country_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder, so choosing it leaves ddl_state and ddl_city as they
            // were.
            if (ddl_country.SelectedIndex > 0)
            {
                BindState();
                
            }
        }
        protected void ddl_state_SelectedIndexChanged(object sender, EventArgs e)
        {
            // There is no index check here, so choosing the state placeholder runs BindCity with
            // an empty state id.
            BindCity();
        }
    }
}
