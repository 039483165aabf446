/*
 * Edits one receiving options record. On first load it fills the lookup and organization drop-down
 * lists, and when an encrypted id arrives in the query string it decrypts that into hid_RecID and
 * loads the record into the controls. Three account pickers store the GL code combination list in
 * session and open the shared list-of-values popup, each pairing a hidden field for the account ID
 * with a text box for its description. Saving inserts when hid_RecID is empty and updates
 * otherwise, sending every control through one stored procedure. The value that procedure returns
 * is kept in hid_RecID and the record is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.Purcahsing
{
    public class Receiving_Options : System.Web.UI.Page
    {
        /// <summary>
        /// Scratch database helper, parameter array and data set that each method rebuilds on every
        /// call; they carry nothing between requests because a new page object handles each
        /// request.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected Button btn_save;
        protected Button btn_cancel;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        protected DropDownList ddl_Organizations;
        protected RequiredFieldValidator req_Organiztion;
        /// <summary>
        /// ID of the record being edited, where empty means a new record. It survives postbacks as
        /// a posted hidden field, and DML overwrites it with the value the procedure returns.
        /// </summary>
        protected HiddenField hid_RecID;
        /// <summary>
        /// These hidden fields hold the account IDs that DML sends as the receiving, clearing and
        /// retroactive-price-adjustment accounts, while the matching text boxes only display
        /// descriptions.
        /// </summary>
        protected HiddenField hid_RecAccount;
        protected HiddenField hid_clearing;
        protected HiddenField hid_hostaccounts;
        protected DropDownList ddl_Enforce;
        protected HtmlInputCheckBox chk_Unordered;
        protected DropDownList ddl_Asncontrol;
        protected HtmlInputCheckBox chk_allowextrans;
        protected HiddenField hid_content_owner_id;
        protected TextBox txt_Recdays;
        protected RequiredFieldValidator req_RecieptDays;
        protected HtmlInputCheckBox chk_Allowcastrans;
        protected HiddenField HiddenField1;
        protected TextBox txt_RecieptDayLate;
        protected RequiredFieldValidator req_Recdaylate;
        protected HtmlInputCheckBox chk_Allowblindrec;
        protected DropDownList ddl_Recdayexceed;
        protected HtmlInputCheckBox chk_valser;
        protected HiddenField HiddenField2;
        protected TextBox txt_overec;
        protected RequiredFieldValidator req_overrec;
        protected DropDownList ddl_Recnumbgen;
        protected HiddenField HiddenField3;
        protected DropDownList ddl_Overrecaction;
        protected DropDownList ddl_Recnumtype;
        protected DropDownList ddl_Alloerecrou;
        protected TextBox txt_NextrecNumber;
        protected RequiredFieldValidator req_Nextrec;
        protected DropDownList ddl_RecRouting;
        protected DropDownList ddl_Valilotsoff;
        protected HtmlInputCheckBox chk_Allowsubs;
        protected TextBox txt_recinventory;
        protected RequiredFieldValidator req_recinventory;
        protected HtmlButton btn_lov_recinventory;
        protected TextBox txt_retroactive;
        protected HtmlButton btn_lov_retroactive;
        protected TextBox txt_Cleaaccounts;
        protected RequiredFieldValidator req_ClearingAccounts;
        protected HtmlButton btn_lov_Cleaaccounts;
        protected HtmlInputCheckBox chk_Interfaceadvance;
        protected HtmlInputCheckBox chk_Interfacetrans;
        protected Label lbl_due;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the request, so nothing below runs without
            // both session keys.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // The lookup lists are bound before GetAll because GetAll selects stored values
                // through SelectedValue, which must match an item already in the list or the
                // assignment throws.
                Bind_RCV_OPT(ddl_Enforce);
                Bind_RCV_OPT(ddl_Asncontrol);
                Bind_RCV_OPT(ddl_Recdayexceed);
                Bind_RCV_OPT(ddl_Overrecaction);
                Bind_RMA_RR(ddl_Alloerecrou);
                Bind_RMA_RR(ddl_RecRouting);
                Bind_RCV_RNG();
                Bind_RCV_RNT();
                Bind_RCV_RMA();
                // Only a first request carrying an id loads a record; without one the form stays
                // blank and a save inserts.
                if (Request.QueryString["id"] != null)
                {
                    // The index page builds this value with Global.Encrypt, and the decrypted text
                    // becomes the record ID used by GetAll and DML.
                    hid_RecID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }
                Bind_Bus_Group();
            }
        }
        /// <summary>
        /// Account picker for the receiving inventory account. It loads every GL code combination
        /// (ID and description), keeps the data set in Session["lov_ds"] and writes a script that
        /// opens /Lov/lov.aspx in a popup whose query string names both session keys.
        /// </summary>
        protected void btn_lov_recinventory_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> obj = new Dictionary<string, int>();
                // Keys are the controls' ClientID values, the ids they render with in the browser.
                // The ID hidden field is paired with 1 and the display text box with 2, and the
                // query selects the ID column before the description.
                obj.Add(hid_RecAccount.ClientID, 1);
                obj.Add(txt_recinventory.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = obj;
            }
            else
            {
                // With no rows only the data set is stored, and lov_rtn_info is left as an earlier
                // picker set it.
                Session["lov_ds"] = ds;
            }
            String url, s;
            url = "/Lov/lov.aspx";
            s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script is written straight into the response, so the popup opens when the
            // browser loads the page this postback returns.
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_retroactive_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> obj = new Dictionary<string, int>();
                obj.Add(hid_hostaccounts.ClientID, 1);
                obj.Add(txt_retroactive.ClientID, 2);
                // All three pickers write the same session keys, so the most recently opened
                // picker decides which controls the stored map names.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = obj;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String url, s;
            url = "/Lov/lov.aspx";
            s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_Cleaaccounts_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> obj = new Dictionary<string, int>();
                obj.Add(hid_clearing.ClientID, 1);
                obj.Add(txt_Cleaaccounts.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = obj;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String url, s;
            url = "/Lov/lov.aspx";
            s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        /// <summary>
        /// Returns to the receiving options list without saving.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("ReceivingOptions_Index.aspx");
        }
        /// <summary>
        /// Chooses the operation from hid_RecID: empty inserts and anything else updates. DML
        /// stores the returned value in hid_RecID, and GetAll then reloads that row so the form
        /// shows what the database holds. Because of this, a second save on the same page updates
        /// instead of inserting again.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_RecID.Value == "")
            {
                DML("I");
                GetAll();
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_RecID.Value != "")
            {
                DML("U");
                GetAll();
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
        }

        private void DML(string dml_type)
        {
            obj_db = new Database();
            // The array size, the slot positions and the index handed to
            // ExecuteSP_GetReturnStringVal must stay in step. @POUT sits at slot 60 and 60 is
            // passed below, so adding a parameter means resizing the array and keeping that index
            // matched.
            spParams = new SqlParameter[62];
            spParams[0] = obj_db.dbParameter("@organization_id", ddl_Organizations.SelectedValue, "Int32", "In");
            // The session user ID fills both created_by and last_updated_by, and the session s_id
            // fills last_updated_login, on insert and update alike.
            spParams[1] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[2] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[3] = obj_db.dbParameter("@last_updated_login", Session["s_id"].ToString(), "Int32", "In");
            // Numeric settings are passed as the raw text box text tagged "Int32"; for example,
            // typing 10 into txt_overec sends the text "10" for @qty_rcv_tolerance.
            spParams[4] = obj_db.dbParameter("@qty_rcv_tolerance", txt_overec.Text, "Int32", "In");
            spParams[5] = obj_db.dbParameter("@qty_rcv_exception_code", ddl_Overrecaction.SelectedValue, "String", "In");
            spParams[6] = obj_db.dbParameter("@enforce_ship_to_location_code", ddl_Enforce.SelectedValue, "String", "In");
            // Each checkbox becomes "Y" when checked and "N" otherwise; GetAll reverses this by
            // checking a box only for "Y".
            spParams[7] = obj_db.dbParameter("@allow_express_delivery_flag", chk_allowextrans.Checked == true ? "Y" : "N", "String", "In");
            spParams[8] = obj_db.dbParameter("@days_early_receipt_allowed", txt_Recdays.Text, "Int32", "In");
            spParams[9] = obj_db.dbParameter("@days_late_receipt_allowed", txt_RecieptDayLate.Text, "Int32", "In");
            spParams[10] = obj_db.dbParameter("@receipt_days_exception_code", ddl_Recdayexceed.SelectedValue, "String", "In");
            spParams[11] = obj_db.dbParameter("@receiving_routing_id", ddl_RecRouting.SelectedValue, "Int32", "In");
            spParams[12] = obj_db.dbParameter("@allow_substitute_receipts_flag", chk_Allowsubs.Checked == true ? "Y" : "N", "String", "In");
            spParams[13] = obj_db.dbParameter("@allow_unordered_receipts_flag", chk_Unordered.Checked == true ? "Y" : "N", "String", "In");
            spParams[14] = obj_db.dbParameter("@blind_receiving_flag", chk_Allowblindrec.Checked == true ? "Y" : "N", "String", "In");
            // Parameters with no control on the form, such as the request and program fields,
            // global attributes and several account IDs, get Convert.DBNull turned into a string
            // rather than any form value.
            spParams[15] = obj_db.dbParameter("@request_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[16] = obj_db.dbParameter("@program_application_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[17] = obj_db.dbParameter("@program_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[18] = obj_db.dbParameter("@program_update_date", Convert.DBNull.ToString(), "DateTime", "In");
            // This is the ID the receiving inventory picker places in hid_RecAccount, not the
            // description shown in txt_recinventory.
            spParams[19] = obj_db.dbParameter("@receiving_account_id", hid_RecAccount.Value, "Int32", "In");
            spParams[20] = obj_db.dbParameter("@allow_cascade_transactions", chk_Allowcastrans.Checked == true ? "Y" : "N", "String", "In");
            spParams[21] = obj_db.dbParameter("@global_attribute1", Convert.DBNull.ToString(), "String", "In");
            spParams[22] = obj_db.dbParameter("@global_attribute2", Convert.DBNull.ToString(), "String", "In");
            spParams[23] = obj_db.dbParameter("@global_attribute3", Convert.DBNull.ToString(), "String", "In");
            spParams[24] = obj_db.dbParameter("@global_attribute4", Convert.DBNull.ToString(), "String", "In");
            spParams[25] = obj_db.dbParameter("@global_attribute5", Convert.DBNull.ToString(), "String", "In");
            spParams[26] = obj_db.dbParameter("@global_attribute6", Convert.DBNull.ToString(), "String", "In");
            spParams[27] = obj_db.dbParameter("@global_attribute7", Convert.DBNull.ToString(), "String", "In");
            spParams[28] = obj_db.dbParameter("@global_attribute8", Convert.DBNull.ToString(), "String", "In");
            spParams[29] = obj_db.dbParameter("@global_attribute9", Convert.DBNull.ToString(), "String", "In");
            spParams[30] = obj_db.dbParameter("@global_attribute10", Convert.DBNull.ToString(), "String", "In");
            spParams[31] = obj_db.dbParameter("@global_attribute11", Convert.DBNull.ToString(), "String", "In");
            spParams[32] = obj_db.dbParameter("@global_attribute12", Convert.DBNull.ToString(), "String", "In");
            spParams[33] = obj_db.dbParameter("@global_attribute13", Convert.DBNull.ToString(), "String", "In");
            spParams[34] = obj_db.dbParameter("@global_attribute14", Convert.DBNull.ToString(), "String", "In");
            spParams[35] = obj_db.dbParameter("@global_attribute15", Convert.DBNull.ToString(), "String", "In");
            spParams[36] = obj_db.dbParameter("@global_attribute16", Convert.DBNull.ToString(), "String", "In");
            spParams[37] = obj_db.dbParameter("@global_attribute17", Convert.DBNull.ToString(), "String", "In");
            spParams[38] = obj_db.dbParameter("@global_attribute18", Convert.DBNull.ToString(), "String", "In");
            spParams[39] = obj_db.dbParameter("@global_attribute19", Convert.DBNull.ToString(), "String", "In");
            spParams[40] = obj_db.dbParameter("@global_attribute20", Convert.DBNull.ToString(), "String", "In");
            spParams[41] = obj_db.dbParameter("@global_attribute_category", Convert.DBNull.ToString(), "String", "In");
            spParams[42] = obj_db.dbParameter("@receipt_asn_exists_code", Convert.DBNull.ToString(), "String", "In");
            spParams[43] = obj_db.dbParameter("@user_defined_receipt_num_code", ddl_Recnumbgen.SelectedValue, "String", "In");
            spParams[44] = obj_db.dbParameter("@manual_receipt_num_type", ddl_Recnumtype.SelectedValue, "String", "In");
            spParams[45] = obj_db.dbParameter("@next_receipt_num", txt_NextrecNumber.Text, "Int32", "In");
            spParams[46] = obj_db.dbParameter("@clearing_account_id", hid_clearing.Value, "Int32", "In");
            spParams[47] = obj_db.dbParameter("@retroprice_adj_account_id", hid_hostaccounts.Value, "Int32", "In");
            spParams[48] = obj_db.dbParameter("@enforce_rma_serial_num", chk_valser.Checked == true ? "Y" : "N", "String", "In");
            spParams[49] = obj_db.dbParameter("@rma_receipt_routing_id", ddl_Alloerecrou.SelectedValue, "Int32", "In");
            spParams[50] = obj_db.dbParameter("@enforce_rma_lot_num", ddl_Valilotsoff.SelectedValue, "String", "In");
            spParams[51] = obj_db.dbParameter("@advanced_pricing", chk_Interfaceadvance.Checked == true ? "Y" : "N", "String", "In");
            spParams[52] = obj_db.dbParameter("@transportation_execution", chk_Interfacetrans.Checked == true ? "Y" : "N", "String", "In");
            spParams[53] = obj_db.dbParameter("@pre_receive", ddl_Asncontrol.SelectedValue, "String", "In");
            spParams[54] = obj_db.dbParameter("@lcm_account_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[55] = obj_db.dbParameter("@inv_variance_account_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[56] = obj_db.dbParameter("@exchange_variance_account_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[57] = obj_db.dbParameter("@tax_variance_account_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[58] = obj_db.dbParameter("@def_charges_account_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[59] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[60] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // Empty on insert; on update it names the row to change.
            spParams[61] = obj_db.dbParameter("@ReceivingOption_ID", hid_RecID.Value, "Int32", "In");
            // The string returned for the output parameter at index 60 replaces hid_RecID, which
            // is what turns later saves into updates.
            hid_RecID.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_RCV_PARAMETERS", spParams, 60);

        }
        /// <summary>
        /// Loads the record named by hid_RecID through SP_GETALL_SLC_RCV_PARAMETERS and copies the
        /// first row into the controls. With no rows the controls keep their current values.
        /// </summary>
        void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            // The index page calls the same procedure with "%"; here it receives the single
            // decoded ID.
            spParams[0] = obj_db.dbParameter("@ReceivingOption_ID", hid_RecID.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_RCV_PARAMETERS", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_Organizations.SelectedValue = ds.Tables[0].Rows[0]["ORGANIZATION_ID"].ToString();
                    txt_overec.Text = ds.Tables[0].Rows[0]["QTY_RCV_TOLERANCE"].ToString();
                    ddl_Enforce.SelectedValue = ds.Tables[0].Rows[0]["enforce_ship_to_location_code"].ToString();
                    txt_Recdays.Text = ds.Tables[0].Rows[0]["days_early_receipt_allowed"].ToString();
                    txt_RecieptDayLate.Text = ds.Tables[0].Rows[0]["days_late_receipt_allowed"].ToString();
                    ddl_Recdayexceed.SelectedValue = ds.Tables[0].Rows[0]["receipt_days_exception_code"].ToString();
                    ddl_RecRouting.SelectedValue = ds.Tables[0].Rows[0]["receiving_routing_id"].ToString();
                    // Account columns come in pairs: the *_account_id value goes to the hidden
                    // field that DML sends, and the descriptive column (RceivingAccount,
                    // CLEARING_ACCOUNT, RETROPRICE_ADJ) goes to the visible text box.
                    hid_RecAccount.Value = ds.Tables[0].Rows[0]["receiving_account_id"].ToString();
                    txt_recinventory.Text = ds.Tables[0].Rows[0]["RceivingAccount"].ToString();
                    ddl_Recnumtype.SelectedValue = ds.Tables[0].Rows[0]["manual_receipt_num_type"].ToString();
                    txt_NextrecNumber.Text = ds.Tables[0].Rows[0]["next_receipt_num"].ToString();
                    hid_clearing.Value = ds.Tables[0].Rows[0]["clearing_account_id"].ToString();
                    txt_Cleaaccounts.Text = ds.Tables[0].Rows[0]["CLEARING_ACCOUNT"].ToString();
                    hid_hostaccounts.Value = ds.Tables[0].Rows[0]["retroprice_adj_account_id"].ToString();
                    txt_retroactive.Text = ds.Tables[0].Rows[0]["RETROPRICE_ADJ"].ToString();
                    ddl_Recnumbgen.SelectedValue = ds.Tables[0].Rows[0]["USER_DEFINED_RECEIPT_NUM_CODE"].ToString();
                    ddl_Alloerecrou.SelectedValue = ds.Tables[0].Rows[0]["rma_receipt_routing_id"].ToString();
                    ddl_Asncontrol.SelectedValue = ds.Tables[0].Rows[0]["pre_receive"].ToString();
                    ddl_Valilotsoff.SelectedValue = ds.Tables[0].Rows[0]["ENFORCE_RMA_LOT_NUM"].ToString();
                    ddl_Overrecaction.SelectedValue = ds.Tables[0].Rows[0]["QTY_RCV_EXCEPTION_CODE"].ToString();

                    // Only an exact "Y" checks a box; "N", null or any other value leaves it
                    // unchecked.
                    if (ds.Tables[0].Rows[0]["allow_express_delivery_flag"].ToString() == "Y")
                    {
                        chk_allowextrans.Checked = true;
                    }
                    else
                    {
                        chk_allowextrans.Checked = false;
                    }
                    if (ds.Tables[0].Rows[0]["allow_substitute_receipts_flag"].ToString() == "Y")
                    {
                        chk_Allowsubs.Checked = true;
                    }
                    else
                    {
                        chk_Allowsubs.Checked = false;
                    }
                    if (ds.Tables[0].Rows[0]["allow_unordered_receipts_flag"].ToString() == "Y")
                    {
                        chk_Unordered.Checked = true;
                    }
                    else
                    {
                        chk_Unordered.Checked = false;
                    }
                    if (ds.Tables[0].Rows[0]["blind_receiving_flag"].ToString() == "Y")
                    {
                        chk_Allowblindrec.Checked = true;
                    }
                    else
                    {
                        chk_Allowblindrec.Checked = false;
                    }
                    if (ds.Tables[0].Rows[0]["allow_cascade_transactions"].ToString() == "Y")
                    {
                        chk_Allowcastrans.Checked = true;
                    }
                    else
                    {
                        chk_Allowcastrans.Checked = false;
                    }
                    if (ds.Tables[0].Rows[0]["enforce_rma_serial_num"].ToString() == "Y")
                    {
                        chk_valser.Checked = true;
                    }
                    else
                    {
                        chk_valser.Checked = false;
                    }
                    if (ds.Tables[0].Rows[0]["advanced_pricing"].ToString() == "Y")
                    {
                        chk_Interfaceadvance.Checked = true;
                    }
                    else
                    {
                        chk_Interfaceadvance.Checked = false;
                    }
                    if (ds.Tables[0].Rows[0]["transportation_execution"].ToString() == "Y")
                    {
                        chk_Interfacetrans.Checked = true;
                    }
                    else
                    {
                        chk_Interfacetrans.Checked = false;
                    }
                }
            }
        }
        /// <summary>
        /// Binds the RCV_OPT lookup from SP_BIND_LOOKUP_DTL into the given list, using "desc" as
        /// text and "id" as value. Page_Load uses it for four lists, making one database call each.
        /// The placeholder with value "" is inserted after DataBind, because binding replaces
        /// existing items. When the lookup has no rows the list is left unbound and gets no
        /// placeholder.
        /// </summary>
        private void Bind_RCV_OPT(DropDownList ddl)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "RCV_OPT", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {

                ddl.DataTextField = "desc";
                ddl.DataValueField = "id";
                ddl.DataSource = ds;
                ddl.DataBind();
                ListItem li1 = new ListItem("--- Select ---", "");
                ddl.Items.Insert(0, li1);
            }
        }
        private void Bind_RCV_RNG()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "RCV_OPT_RNG", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {

                ddl_Recnumbgen.DataTextField = "desc";
                ddl_Recnumbgen.DataValueField = "id";
                ddl_Recnumbgen.DataSource = ds;
                ddl_Recnumbgen.DataBind();
                ListItem li1 = new ListItem("--- Select ---", "");
                ddl_Recnumbgen.Items.Insert(0, li1);
            }
        }
        private void Bind_RCV_RNT()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "RCV_OPT_RNT", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {

                ddl_Recnumtype.DataTextField = "desc";
                ddl_Recnumtype.DataValueField = "id";
                ddl_Recnumtype.DataSource = ds;
                ddl_Recnumtype.DataBind();
                ListItem li1 = new ListItem("--- Select ---", "");
                ddl_Recnumtype.Items.Insert(0, li1);
            }
        }
        private void Bind_RCV_RMA()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "RCV_OPT_RMA", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {

                ddl_Valilotsoff.DataTextField = "desc";
                ddl_Valilotsoff.DataValueField = "id";
                ddl_Valilotsoff.DataSource = ds;
                ddl_Valilotsoff.DataBind();
                ListItem li1 = new ListItem("--- Select ---", "");
                ddl_Valilotsoff.Items.Insert(0, li1);
            }
        }
        private void Bind_RMA_RR(DropDownList ddl)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "RCV_OPT_RR", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {

                ddl.DataTextField = "desc";
                ddl.DataValueField = "id";
                ddl.DataSource = ds;
                ddl.DataBind();
                ListItem li1 = new ListItem("--- Select ---", "");
                ddl.Items.Insert(0, li1);
            }
        }
        /// <summary>
        /// Fills ddl_Organizations from HR_ORGANIZATION_UNITS with Name as text and ORGANIZATION_ID
        /// as value. It then adds a placeholder whose value is "0", unlike the "" used by the
        /// lookup lists, so with nothing chosen SelectedValue is "0".
        /// </summary>
        protected void Bind_Bus_Group()
        {
            obj_db = new Database();
            string sql = "Select ORGANIZATION_ID,Name From HR_ORGANIZATION_UNITS B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Organizations.DataTextField = "Name";
                ddl_Organizations.DataValueField = "ORGANIZATION_ID";
                ddl_Organizations.DataSource = ds;
                ddl_Organizations.DataBind();
                ddl_Organizations.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                // With no rows the list is cleared by binding null and still receives the
                // placeholder, so after this method it always holds at least that item.
                ddl_Organizations.DataSource = null;
                ddl_Organizations.DataBind();
                ddl_Organizations.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            // Clears the shared fields once the list is bound; every other method creates fresh
            // instances before use.
            obj_db = null;
            ds = null;
        }
    }
}
