/*
 * Edits one personal payment method for a person's assignment. On first load it fills the type,
 * currency, account-type and bank lists. When an encrypted record id arrives in the query string,
 * it loads that record into the form and binds the branches of its bank. The hidden record id
 * drives saving: empty means insert, otherwise update, and the procedure's output id is written
 * back so a second save updates the new row. Dates are shown as day-month-year and converted to
 * year-month-day only around the database call, while person, assignment and business-group ids
 * arrive encrypted and are decrypted before use.
 */
namespace HRMS.HR.People
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class personal_payment_method : System.Web.UI.Page
    {
        /// <summary>
        /// Every data method reassigns these three, so they hold only the last call's database
        /// wrapper, parameters and result.
        /// </summary>
        Database db_obj;
        System.Data.SqlClient.SqlParameter[] spParam;
        System.Data.DataSet ds;

        /// <summary>
        /// Today's system date, parsed in Page_Load from Global.GetSysDate in yyyy-MM-dd form; it
        /// is used only to prefill the start date.
        /// </summary>
        System.DateTime dt;

        protected HtmlAnchor home;
        protected HtmlAnchor assgn_url;
        protected HtmlAnchor ppl;
        protected HtmlAnchor ppl_index;
        protected Button btn_save;
        protected Button btn_cancel;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        /// <summary>
        /// Holds the decrypted record id and is empty for a new record; btn_save_Click branches on
        /// it, and DML overwrites it with the id the procedure returns.
        /// </summary>
        protected HiddenField hid_per_pay_method;
        protected TextBox txt_org_pay_name;
        protected HtmlGenericControl Label1;
        protected DropDownList ddl_type;
        protected HtmlGenericControl Label2;
        protected TextBox txt_priority;
        protected HtmlGenericControl Label3;
        protected TextBox TextBox1;
        protected HtmlGenericControl Label4;
        protected TextBox txt_d_amount;
        protected HtmlGenericControl Label5;
        protected TextBox txt_d_percentage;
        protected HtmlGenericControl Label6;
        protected DropDownList ddl_pay_curr;
        protected HtmlGenericControl Label7;
        protected DropDownList ddl_bnk;
        protected HtmlGenericControl Label8;
        protected DropDownList ddl_bnk_branch;
        protected HtmlGenericControl Label12;
        protected TextBox txt_acc_no;
        protected HtmlGenericControl Label13;
        protected TextBox txt_acc_name;
        protected HtmlGenericControl Label14;
        protected DropDownList ddl_acc_type;
        protected HtmlGenericControl Label9;
        protected DropDownList ddl_paye_type;
        protected HtmlGenericControl Label10;
        protected TextBox txt_payee_name;
        protected TextBox txt_frm_date;
        protected HtmlGenericControl Label11;
        protected TextBox txt_to_date;
        protected TextBox txt_develop_of;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Without both session ids the user is sent to the login page; DML later reads
                // both as the updater and login ids.
                if ((Session["s_id"] == null) || (Session["u_id"] == null))
                {
                    Response.Redirect("/Login1.aspx");
                }

                // ParseExact throws unless the system date is exactly yyyy-MM-dd. The catch then
                // shows the message, and on the first request the lookups and links below are
                // skipped.
                dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

                if (!IsPostBack)
                {
                    // Prefills the start date in dd-MM-yyyy, the form DML converts from; GetAll
                    // overwrites it when an existing record is loaded.
                    txt_frm_date.Text = dt.ToString("dd-MM-yyyy");

                    // Lookups are bound only on the first request, and view state carries their
                    // items across postbacks. They must be filled before GetAll so its
                    // SelectedValue assignments find matching items.
                    Get_Payment_Type();
                    Get_Payment_Currency();
                    Get_Account_Type();
                    Get_Bank();

                    if (Request.QueryString["id"] != null)
                    {
                        // The decrypted id marks the page as an edit. Without it the hidden field
                        // stays empty and a save inserts.
                        this.hid_per_pay_method.Value = Global.Decrypt(Request.QueryString["id"]);
                        GetAll();
                    }

                    // For a new record no bank is chosen, so the branch list stays disabled until
                    // ddl_bnk_SelectedIndexChanged enables it. An edited record with a bank leaves
                    // it enabled.
                    if (ddl_bnk.SelectedIndex == 0)
                    {
                        ddl_bnk_branch.Enabled = false;
                    }

                    // The p_id value is passed on as received, still encrypted, and
                    // JavaScriptStringEncode keeps it inside the quoted script string.
                    string str_script1 = "PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"];
                    ppl.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(str_script1) + "'");

                    ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");

                    // If p_id, a_id or bg_id is missing, ToString on the null value throws, and
                    // the catch shows the error instead of wiring this link.
                    assgn_url.Attributes.Add("onclick", "return document.location.href='PER_ALL_ASSIGNMENTS.aspx?p_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["p_id"].ToString()) + "&a_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["a_id"].ToString()) + "&bg_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["bg_id"].ToString()) + "'");
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Loads one record by the hidden id and the decrypted person id and copies the first row
        /// into the form. With no rows the form keeps its defaults.
        /// </summary>
        private void GetAll()
        {
            try
            {
                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[2];
                ds = new System.Data.DataSet();
                spParam[0] = db_obj.dbParameter("@personal_payment_method_id", this.hid_per_pay_method.Value, "String", "In");

                spParam[1] = db_obj.dbParameter("@person_id", Global.Decrypt(Request.QueryString["p_id"]), "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_GET_Personal_Payment_Method", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.txt_org_pay_name.Text = ds.Tables[0].Rows[0]["org_payment_method_name"].ToString();
                    // Dropdown values come straight from the row. A value missing from the bound
                    // list makes the assignment throw, and the catch reports it, leaving the later
                    // fields unfilled.
                    ddl_type.SelectedValue = ds.Tables[0].Rows[0]["payment_type_name"].ToString();
                    this.txt_priority.Text = ds.Tables[0].Rows[0]["priority"].ToString();
                    this.txt_d_amount.Text = ds.Tables[0].Rows[0]["amount"].ToString();
                    this.txt_d_percentage.Text = ds.Tables[0].Rows[0]["percentage"].ToString();
                    ddl_paye_type.SelectedValue = ds.Tables[0].Rows[0]["payee_type"].ToString();
                    this.txt_payee_name.Text = ds.Tables[0].Rows[0]["payee_name"].ToString();
                    ddl_pay_curr.SelectedValue = ds.Tables[0].Rows[0]["currency_code"].ToString();

                    // The dates are copied as the column's text without reformatting.
                    this.txt_frm_date.Text = ds.Tables[0].Rows[0]["effective_start_date"].ToString();
                    this.txt_to_date.Text = ds.Tables[0].Rows[0]["effective_end_date"].ToString();
                    this.txt_acc_no.Text = ds.Tables[0].Rows[0]["account_number"].ToString();
                    this.txt_acc_name.Text = ds.Tables[0].Rows[0]["account_name"].ToString();
                    ddl_acc_type.SelectedValue = ds.Tables[0].Rows[0]["account_type"].ToString();
                    // The bank must be selected before Get_Bank_Branch, which filters by
                    // ddl_bnk.SelectedValue. The branch list is still empty here, so its
                    // SelectedValue is held and applied when Get_Bank_Branch binds the items.
                    ddl_bnk.SelectedValue = ds.Tables[0].Rows[0]["bank_name"].ToString();
                    ddl_bnk_branch.SelectedValue = ds.Tables[0].Rows[0]["bank_branch"].ToString();
                    Get_Bank_Branch();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Fills ddl_type from the PAYMENT_TYPE lookup. The currency and account-type lists use the
        /// same pattern: bound id/desc pairs with a '--- Select ---' item of empty value at index
        /// 0, or a single 'No Data Found' item when the lookup is empty. Errors go to the error
        /// label.
        /// </summary>
        private void Get_Payment_Type()
        {
            try
            {
                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[1];
                ds = new System.Data.DataSet();
                spParam[0] = db_obj.dbParameter("@LOOKUP_TYPE", "PAYMENT_TYPE", "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_type.DataValueField = "id";
                    ddl_type.DataTextField = "desc";
                    ddl_type.DataSource = ds.Tables[0];
                    ddl_type.DataBind();
                    // The empty-valued placeholder is inserted after DataBind, which would
                    // otherwise replace it. DML's TryParse turns its empty value into 0.
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem("--- Select ---", "");
                    ddl_type.Items.Insert(0, item);

                }
                else
                {
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem("No Data Found", "");
                    ddl_type.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Uses the same pattern as Get_Payment_Type for the CURRENCY_LIST lookup; DML sends the
        /// chosen id as the currency code.
        /// </summary>
        private void Get_Payment_Currency()
        {
            try
            {
                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[1];
                ds = new System.Data.DataSet();
                spParam[0] = db_obj.dbParameter("@LOOKUP_TYPE", "CURRENCY_LIST", "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_pay_curr.DataValueField = "id";
                    ddl_pay_curr.DataTextField = "desc";
                    ddl_pay_curr.DataSource = ds.Tables[0];
                    ddl_pay_curr.DataBind();
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem("--- Select ---", "");
                    ddl_pay_curr.Items.Insert(0, item);

                }
                else
                {
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem("No Data Found", "");
                    ddl_pay_curr.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Uses the same pattern for the BNK_ACC_TYPE lookup; DML sends the chosen value as an
        /// Int32 account type.
        /// </summary>
        private void Get_Account_Type()
        {
            try
            {
                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[1];
                ds = new System.Data.DataSet();
                spParam[0] = db_obj.dbParameter("@LOOKUP_TYPE", "BNK_ACC_TYPE", "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_acc_type.DataValueField = "id";
                    ddl_acc_type.DataTextField = "desc";
                    ddl_acc_type.DataSource = ds.Tables[0];
                    ddl_acc_type.DataBind();
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem("--- Select ---", "");
                    ddl_acc_type.Items.Insert(0, item);

                }
                else
                {
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem("No Data Found", "");
                    ddl_acc_type.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Lists every bank from PER_BANKS with the same placeholder rule. Index 0 is what
        /// Page_Load and ddl_bnk_SelectedIndexChanged test to keep branches disabled.
        /// </summary>
        private void Get_Bank()
        {
            try
            {
                db_obj = new Database();
                ds = new System.Data.DataSet();
                ds = db_obj.Local_GetDataSet("select BANK_ID as id ,BANK_NAME as [desc] from PER_BANKS");

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_bnk.DataValueField = "id";
                    ddl_bnk.DataTextField = "desc";
                    ddl_bnk.DataSource = ds.Tables[0];
                    ddl_bnk.DataBind();
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem("--- Select ---", "");
                    ddl_bnk.Items.Insert(0, item);

                }
                else
                {
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem("No Data Found", "");
                    ddl_bnk.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Rebinds ddl_bnk_branch to the branches of the selected bank; it is called from GetAll
        /// and whenever the bank changes.
        /// </summary>
        private void Get_Bank_Branch()
        {
            try
            {
                db_obj = new Database();
                ds = new System.Data.DataSet();
                // Single quotes are doubled so the id stays inside the quoted SQL literal, and a
                // null selection becomes an empty string.
                string bank_id = (this.ddl_bnk.SelectedValue ?? "").Replace("'", "''");
                ds = db_obj.Local_GetDataSet("select BRANCH_ID as id,BRANCH_NAME as [desc] from PER_BANKS_BRANCH where BANK_ID='" + bank_id + "'");

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_bnk_branch.DataValueField = "id";
                    ddl_bnk_branch.DataTextField = "desc";
                    ddl_bnk_branch.DataSource = ds.Tables[0];
                    ddl_bnk_branch.DataBind();
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem("--- Select ---", "");
                    ddl_bnk_branch.Items.Insert(0, item);

                }
                else
                {
                    // Clear is needed only here. DataBind in the other branch replaces the items,
                    // but Insert alone would leave the previous bank's branches below 'No Data
                    // Found'.
                    ddl_bnk_branch.Items.Clear();
                    System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem("No Data Found", "");
                    ddl_bnk_branch.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Sends the whole form to SP_DML_pay_paersonal_payment_method with the given DML type ('I'
        /// or 'U' from btn_save_Click) and stores the returned id in the hidden field. It rethrows
        /// after showing the error so the caller skips its success message.
        /// </summary>
        private void DML(string dml_type)
        {
            try
            {
                // Converts both date boxes in place to year-month-day for the DateTime parameters.
                // btn_save_Click converts them back afterwards, on success and on failure.
                this.txt_frm_date.Text = Global.DMYtoYMD(this.txt_frm_date.Text);
                this.txt_to_date.Text = Global.DMYtoYMD(this.txt_to_date.Text);

                db_obj = new Database();

                // The slots' order must match the procedure call, since slot 41 is read back as
                // the output.
                spParam = new System.Data.SqlClient.SqlParameter[48];
                spParam[0] = db_obj.dbParameter("@personal_payment_method_id", this.hid_per_pay_method.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@effective_start_date", this.txt_frm_date.Text, "DateTime", "In");
                spParam[2] = db_obj.dbParameter("@effective_end_date", this.txt_to_date.Text, "DateTime", "In");
                spParam[3] = db_obj.dbParameter("@business_group_id", Global.Decrypt(Request.QueryString["bg_id"].ToString()), "Int32", "In");

                // Fields the form does not edit are sent as fixed zeros or empty strings.
                spParam[4] = db_obj.dbParameter("@external_account_id", "0", "Int32", "In");
                spParam[5] = db_obj.dbParameter("@assignment_id", Global.Decrypt(Request.QueryString["a_id"].ToString()), "Int32", "In");

                spParam[6] = db_obj.dbParameter("@org_payment_method_id", "0", "Int32", "In");
                // A blank amount or percentage is sent as 0, and other text is passed as typed, so
                // '12.5' stays '12.5'.
                spParam[7] = db_obj.dbParameter("@amount", this.txt_d_amount.Text.Trim() == "" ? "0" : this.txt_d_amount.Text.Trim(), "Double", "In");
                spParam[8] = db_obj.dbParameter("@comment_id", "0", "Int32", "In");
                spParam[9] = db_obj.dbParameter("@percentage", this.txt_d_percentage.Text.Trim() == "" ? "0" : this.txt_d_percentage.Text.Trim(), "Double", "In");
                spParam[10] = db_obj.dbParameter("@priority", this.txt_priority.Text, "Int32", "In");
                spParam[11] = db_obj.dbParameter("@payee_type", this.ddl_paye_type.SelectedValue, "String", "In");
                spParam[12] = db_obj.dbParameter("@payee_id", "0", "Int32", "In");
                spParam[13] = db_obj.dbParameter("@payee_name", this.txt_payee_name.Text, "String", "In");
                spParam[14] = db_obj.dbParameter("@attribute_category", "", "String", "In");
                spParam[15] = db_obj.dbParameter("@attribute1", "", "String", "In");
                spParam[16] = db_obj.dbParameter("@attribute2", "", "String", "In");
                spParam[17] = db_obj.dbParameter("@attribute3", "", "String", "In");
                spParam[18] = db_obj.dbParameter("@attribute4", "", "String", "In");
                spParam[19] = db_obj.dbParameter("@attribute5", "", "String", "In");
                // The logged-in user id fills both updater and creator, and the session id fills
                // the login field; Page_Load redirects when either is missing.
                spParam[20] = db_obj.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
                spParam[21] = db_obj.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
                spParam[22] = db_obj.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
                spParam[23] = db_obj.dbParameter("@org_payment_method_name", this.txt_org_pay_name.Text, "String", "In");
                int payment_type_id;
                // Numeric selections pass through and anything else becomes '0': '7' stays '7',
                // and the placeholder's empty value becomes '0'. The raw selection is also sent as
                // payment_type_name below.
                spParam[24] = db_obj.dbParameter("@payment_type_id", int.TryParse(this.ddl_type.SelectedValue, out payment_type_id) ? this.ddl_type.SelectedValue : "0", "Int32", "In");
                spParam[25] = db_obj.dbParameter("@currency_code", this.ddl_pay_curr.SelectedValue, "String", "In");
                spParam[26] = db_obj.dbParameter("@defined_balance_id", "0", "Int32", "In");
                spParam[27] = db_obj.dbParameter("@payment_type_name", this.ddl_type.SelectedValue, "String", "In");
                spParam[28] = db_obj.dbParameter("@territory_code", "", "String", "In");
                spParam[29] = db_obj.dbParameter("@category", "", "String", "In");
                spParam[30] = db_obj.dbParameter("@pre_validation_required", "", "String", "In");
                spParam[31] = db_obj.dbParameter("@comment_text", "", "String", "In");
                spParam[32] = db_obj.dbParameter("@prenote_date", "", "DateTime", "In");
                spParam[33] = db_obj.dbParameter("@id_flex_num", "0", "Int32", "In");
                spParam[34] = db_obj.dbParameter("@balance_type_id", "0", "Int32", "In");
                spParam[35] = db_obj.dbParameter("@person_id", Global.Decrypt(Request.QueryString["p_id"].ToString()), "Int32", "In");
                spParam[36] = db_obj.dbParameter("@run_type_id", "0", "Int32", "In");
                spParam[37] = db_obj.dbParameter("@c_bank_structure", "", "String", "In");
                spParam[38] = db_obj.dbParameter("@payroll_id", "0", "Int32", "In");
                spParam[39] = db_obj.dbParameter("@effective_date", "", "DateTime", "In");
                spParam[40] = db_obj.dbParameter("@object_version_number", "0", "Int32", "In");

                // Bank, branch and account type are sent as Int32 values of the selected ids.
                spParam[43] = db_obj.dbParameter("@bank_name", this.ddl_bnk.SelectedValue, "Int32", "In");
                spParam[44] = db_obj.dbParameter("@bank_branch", this.ddl_bnk_branch.SelectedValue, "Int32", "In");

                spParam[45] = db_obj.dbParameter("@account_number", this.txt_acc_no.Text, "String", "In");
                spParam[46] = db_obj.dbParameter("@account_name", this.txt_acc_name.Text, "String", "In");
                spParam[47] = db_obj.dbParameter("@account_type", this.ddl_acc_type.SelectedValue, "Int32", "In");

                // Slots 41 and 42 are filled after 43 to 47, but only the array position matters.
                // Slot 41 is the output parameter whose value the call below returns, and the
                // call's last argument names that index.
                spParam[41] = db_obj.dbParameter("@p_out", "0", "Int32", "Out");
                spParam[42] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // The returned id replaces the hidden value, so after an insert the next save
                // takes the update branch.
                this.hid_per_pay_method.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_pay_paersonal_payment_method", spParam, 41);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
                throw;
            }
        }

        /// <summary>
        /// Chooses insert or update from the hidden id, shows the matching message, then restores
        /// the date boxes to day-month-year.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.hid_per_pay_method.Value == "")
                {
                    DML("I");
                    this.divmessage.Visible = true;
                    this.lbl_msg.Text = Global.save_msg;
                }
                else if (this.hid_per_pay_method.Value != "")
                {
                    DML("U");
                    this.divmessage.Visible = true;
                    this.lbl_msg.Text = Global.update_msg;
                }

                // Undoes DML's date conversion so the form shows day-month-year again.
                this.txt_frm_date.Text = Global.YMDtoDMY(this.txt_frm_date.Text);
                this.txt_to_date.Text = Global.YMDtoDMY(this.txt_to_date.Text);
            }
            catch (Exception ex)
            {
                // Also restores the dates when DML rethrows, since its conversion has already run.
                this.txt_frm_date.Text = Global.YMDtoDMY(this.txt_frm_date.Text);
                this.txt_to_date.Text = Global.YMDtoDMY(this.txt_to_date.Text);
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns to the list page, forwarding the three query values unchanged. The
                // ThreadAbortException raised by Response.Redirect is caught here but rethrown by
                // the runtime at the end of the catch, so the redirect still completes.
                Response.Redirect("personal_payment_method_Index.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"] + "&a_id=" + Request.QueryString["a_id"]);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Choosing a real bank enables the branch list and reloads it. Choosing the placeholder
        /// again leaves the branch list as it was.
        /// </summary>
        protected void ddl_bnk_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddl_bnk.SelectedIndex > 0)
            {
                ddl_bnk_branch.Enabled = true;
                Get_Bank_Branch();
            }
        }
    }
}
