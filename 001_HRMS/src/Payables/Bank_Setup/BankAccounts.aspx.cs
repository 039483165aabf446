/*
 * Maintains a single bank account record in a web form. On first load it fills the bank, legal
 * entity, currency and ledger-segment lists, and when an encrypted id arrives in the query string
 * it decrypts it and loads that account for editing. Save sends every column of the account
 * through one stored procedure, choosing insert or update by whether hid_bnkacc already holds an
 * id, then writes the procedure's return back into hid_bnkacc. The cash account in txt_acc and
 * hid_cash_acc comes either from a popup lookup list fed through session keys, or from the segment
 * repeater, whose selections are joined into a code and saved as a new code combination. The
 * fields ds, spParams and type are shared by the methods within one request, so each call
 * overwrites what the previous one left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;

namespace HRMS.Payables.Bank_Setup
{
    public partial class BankAccounts : System.Web.UI.Page
    {
        /// <summary>
        /// Every method that queries replaces this with a new Database first, so each call works on
        /// its own instance.
        /// </summary>
        Database obj_db = new Database();
        /// <summary>
        /// Shared parameter array rebuilt for each stored-procedure call; its size and slot order
        /// must match what that procedure expects, and the index of the output slot is passed
        /// separately to the executor.
        /// </summary>
        private SqlParameter[] spParams;
        /// <summary>
        /// Holds the result of whichever query ran last; every binder overwrites it, so nothing
        /// should read it after calling another data method.
        /// </summary>
        DataSet ds;
        string type = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session values are read later as the user and login ids in DML and DMLCC, so
            // any request without either is sent to the login page; this check also runs on
            // postbacks, and the one-argument Redirect ends the response so no handler runs after
            // it.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Lists are filled only on the first request; on postbacks their items come back from
            // view state, which keeps the user's selections.
            if (!IsPostBack)
            {
                get_add_fields_Cost();
                BindCurrency();
                bind_Bank();
                bind_LegalEntity();
                // The id arrives encrypted; after Global.Decrypt it is kept in hid_bnkacc, which
                // GetAll uses as its key and btn_save_Click uses to choose update over insert. The
                // lists are bound above first so the values GetAll selects already exist.
                if (Request.QueryString["id"] != null)
                {
                    // For an existing account the masked text box is shown in place of the plain
                    // account number box; GetAll still fills both.
                    txt_acc_enc.Visible = true;
                    txt_acC_no.Visible = false;
                    hid_bnkacc.Value = Global.Decrypt(Request.QueryString["id"]);
                    GetAll();
                }
            }
        }
        /// <summary>
        /// Fills the bank list with banks of type GL, a blank-valued placeholder first; with no
        /// rows only a blank-valued 'No Data Found.' item is added. Errors are shown in
        /// diverrmessage instead of propagating.
        /// </summary>
        private void bind_Bank()
        {
            try
            {
                obj_db = new Database();
                ds = obj_db.Local_GetDataSet("select BANK_ID as id,BANK_NAME as [desc] from PER_BANKS where TYPE='GL'");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_bnk.DataValueField = "id";
                    ddl_bnk.DataTextField = "desc";
                    ddl_bnk.DataSource = ds.Tables[0];
                    ddl_bnk.DataBind();
                    // The placeholder has an empty value, so SelectedIndex 0 means no bank chosen,
                    // which ddl_bnk_SelectedIndexChanged relies on.
                    ListItem l = new ListItem("---- Select ----", "");
                    ddl_bnk.Items.Insert(0, l);
                }
                else
                {
                    ListItem lst = new ListItem("No Data Found.", "");
                    ddl_bnk.Items.Insert(0, lst);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;            
            }
        }
        /// <summary>
        /// Loads one account by the id in hid_bnkacc through SP_GET_BANK_ACCOUNTS and copies the
        /// first row into the form; with no row the form keeps its defaults. It has no try/catch,
        /// so a failure surfaces from Page_Load.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@BANK_ACCOUNT_ID",hid_bnkacc.Value,"String","In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_BANK_ACCOUNTS",spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // On a list that already has items, setting SelectedValue to a value it lacks
                // throws, so these assignments depend on Page_Load having bound the lists before
                // this call.
                ddl_bnk.SelectedValue = ds.Tables[0].Rows[0]["BANK_ID"].ToString();
                // ddl_branch is filled only by bind_Branch at the end of this method; a list
                // control with no items keeps the assigned value and applies it when it is later
                // bound.
                ddl_branch.SelectedValue = ds.Tables[0].Rows[0]["BANK_BRANCH_ID"].ToString();
                ddl_bk_acc_owner.SelectedValue = ds.Tables[0].Rows[0]["ACCOUNT_OWNER_ORG_ID"].ToString();
                txt_acc_name.Text = ds.Tables[0].Rows[0]["BANK_ACCOUNT_NAME"].ToString();
                txt_acC_no.Text = ds.Tables[0].Rows[0]["BANK_ACCOUNT_NUM"].ToString();
                txt_acc_enc.Text = ds.Tables[0].Rows[0]["MASKED_ACCOUNT_NUM"].ToString();
                ddl_curr.SelectedValue = ds.Tables[0].Rows[0]["CURRENCY_CODE"].ToString();
                txt_iban_no.Text = ds.Tables[0].Rows[0]["IBAN_NUMBER"].ToString();
                // Dates are shown with the column value's default ToString, so the text format
                // follows the column type and server culture, and that same text is sent back as
                // DateTime on save.
                txt_strt_date.Text = ds.Tables[0].Rows[0]["START_DATE"].ToString();
                txt_end_date.Text = ds.Tables[0].Rows[0]["END_DATE"].ToString();
                // hid_cash_acc keeps the combination id that DML saves; txt_acc only shows its
                // code.
                hid_cash_acc.Value = ds.Tables[0].Rows[0]["ASSET_CODE_COMBINATION_ID"].ToString();
                txt_acc.Text = ds.Tables[0].Rows[0]["ASSET_CODE_COMBINATION"].ToString();
                // Only an exact 'Y' checks a box; 'N', null or any other value leaves it
                // unchecked, matching the Y/N that DML writes.
                chk_payable.Checked = ds.Tables[0].Rows[0]["AP_USE_ALLOWED_FLAG"].ToString() == "Y" ? true : false;
                chk_payroll.Checked = ds.Tables[0].Rows[0]["PAY_USE_ALLOWED_FLAG"].ToString() == "Y" ? true : false;
                chk_rcvable.Checked = ds.Tables[0].Rows[0]["AR_USE_ALLOWED_FLAG"].ToString() == "Y" ? true : false;
                // Called last because it reads ddl_bnk.SelectedValue, which was set from this row
                // above.
                bind_Branch();
            }
        }
        /// <summary>
        /// Binds one repeater item per ledger segment with qualifier lookup GL_QUAL_LST, ordered by
        /// SEG_COLUMN; that order decides both the join order in get_rptr_ddl_value and which item
        /// GetAccountType reads. Each item's drop-down is filled as it binds, in
        /// rpt_cost_OnItemDataBound. The query returns an empty-string VALUE column for every row.
        /// </summary>
        private void get_add_fields_Cost()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                string strg = "SELECT SEG_PROMPT AS PROMPT,SEG_COLUMN AS COL_NAME, SEG_VALUE_SET,''  AS VALUE,IS_ENABLE,IS_VISIBLE "
                            + "FROM sys_flex_segments AS  S where QUALIFIER_LOOKUP_TYPE='GL_QUAL_LST' order by SEG_COLUMN";
                ds = obj_db.Local_GetDataSet(strg);
                // With no segment rows the repeater is left unbound and has no items, so the
                // joined code and the account type stay empty.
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
        /// <summary>
        /// Builds the account code by joining the selected value of every segment drop-down with
        /// '-', in repeater order, then looks up the account type. For example, selections 01, 110
        /// and 5000 give '01-110-5000'; a segment left on the placeholder adds an empty part, as in
        /// '01--5000'.
        /// </summary>
        private void get_rptr_ddl_value()
        {
            try
            {
                // Cleared first so a repeated click does not append to the previous code.
                txt_acc.Text = "";
                for (int i = 0; i < rpt_cost.Items.Count; i++)
                {
                    DropDownList ddl_r = (DropDownList)rpt_cost.Items[i].FindControl("ddl_r_value");
                    
                    // The first part gets no leading separator; every later one is prefixed with
                    // '-'.
                    if (i == 0)
                    {
                        txt_acc.Text = txt_acc.Text + ddl_r.SelectedValue.ToString();
                    }
                    else if (i > 0)
                    {
                        txt_acc.Text = txt_acc.Text + "-" + ddl_r.SelectedValue.ToString();                       
                    }
                }
                // Runs after txt_acc is built, since both the code and the shared type field feed
                // DMLCC.
                GetAccountType();
            }
            catch (Exception ex)
            {
                // An error here is caught and shown, so the caller still goes on to DMLCC with
                // whatever txt_acc and type hold.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;            
            }
        }
       
        /// <summary>
        /// Creates a code combination from the current segment selections: the code and type are
        /// gathered first, then DMLCC inserts it and stores the returned value in hid_cash_acc,
        /// which the next Save sends as the asset account.
        /// </summary>
        protected void btn_rpt_load_Click(object sender, EventArgs e)
        {
            try
            {
                get_rptr_ddl_value();
                DMLCC("I");
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;           
            }
        }
        
        /// <summary>
        /// Fills one segment drop-down from SP_BIND_VS_DTL for the given value set name, expecting
        /// id and desc columns; a placeholder with an empty value goes first, or a single 'No Data
        /// Found.' item when the set is empty. Errors go to the shared message label.
        /// </summary>
        private void bind_cost_rpt_dropdoown(DropDownList ddl,string value_set)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@VS_NAME", value_set, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_VS_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl.DataValueField = "id";
                    ddl.DataTextField = "desc";
                    ddl.DataSource = ds.Tables[0];
                    ddl.DataBind();
                    ListItem l = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, l);
                }
                else
                {
                    ListItem lst = new ListItem("No Data Found.", "");
                    ddl.Items.Insert(0, lst);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        protected void rpt_cost_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
             try
            {
                 // Runs once per repeater item during DataBind; header, footer and separator items
                 // are skipped because only data items hold the drop-down and hidden fields.
                 if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // The list is filled before its SelectedValue is set; a hid_value not among the
                // filled items makes the setter throw, which the catch below reports.
                bind_cost_rpt_dropdoown((DropDownList)e.Item.FindControl("ddl_r_value"),((HiddenField)e.Item.FindControl("hid_vs_name")).Value.ToString());
                ((DropDownList)e.Item.FindControl("ddl_r_value")).SelectedValue = ((HiddenField)e.Item.FindControl("hid_value")).Value.ToString();
            }
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;           
        }
       }
        /// <summary>
        /// Prepares the lookup popup for the cash account: all GL code combinations go into
        /// Session['lov_ds'], a map from the client ids of hid_cash_acc and txt_acc to numbers goes
        /// into Session['lov_rtn_info'], and a startup script opens /Lov/lov.aspx. When no rows
        /// come back only lov_ds is replaced, so lov_rtn_info keeps whatever an earlier lookup left
        /// in the session.
        /// </summary>
        protected void btn_lov_lgl_add_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strg = "select CODE_COMBINATION_ID as id,ACCOUNT_ID,DESCRIPTION as [desc] from GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strg);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rinfo = new Dictionary<string, int>();
                rinfo.Add(hid_cash_acc.ClientID, 1);
                rinfo.Add(txt_acc.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rinfo;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            // The query string passes session key names, not data, so the popup reads the dataset
            // and return map from the shared session.
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Registered against the button with script tags added, so it runs in the browser once
            // the postback response loads.
            ScriptManager.RegisterStartupScript(btn_lov_lgl_add, this.GetType(), "Print", s, true);
        }
        /// <summary>
        /// Writes the whole bank account row through SP_DML_SYS_CE_BANK_ACCOUNTS with dml_type 'I'
        /// or 'U'; only the form fields, the audit ids from session and the three usage flags carry
        /// values, while the rest are passed as empty strings or DBNull.Value.ToString(). The
        /// string returned for output slot 118 replaces hid_bnkacc.
        /// </summary>
        private void DML(string dml_type)
        {
            obj_db = new Database();
            // The array has 119 slots, 0 to 118; adding or removing a parameter means changing
            // this size, the slot numbers and the output index passed at the end together.
            spParams= new SqlParameter[119];
            // On insert hid_bnkacc is empty, and turning that text into Int32 is left to
            // dbParameter.
            spParams[0]=obj_db.dbParameter("@BANK_ACCOUNT_ID",hid_bnkacc.Value,"Int32","In");
            spParams[1]=obj_db.dbParameter("@BANK_ACCOUNT_NAME",txt_acc_name.Text,"String","In");
            // Page_Load redirects on every request without these session values, so they are
            // present whenever a button handler reaches this point.
            spParams[2]=obj_db.dbParameter("@LAST_UPDATED_BY",Session["u_id"].ToString(),"Int32","In");
            spParams[3]=obj_db.dbParameter("@LAST_UPDATE_LOGIN",Session["s_id"].ToString(),"Int32","In");
            spParams[4]=obj_db.dbParameter("@CREATED_BY",Session["u_id"].ToString(),"Int32","In");
            spParams[5]=obj_db.dbParameter("@BANK_ACCOUNT_NUM",txt_acC_no.Text,"String","In");
            spParams[6]=obj_db.dbParameter("@BANK_BRANCH_ID",ddl_branch.SelectedValue,"Int32","In");
            spParams[7]=obj_db.dbParameter("@BANK_ID",ddl_bnk.SelectedValue,"Int32","In");
            spParams[8]=obj_db.dbParameter("@CURRENCY_CODE",ddl_curr.SelectedValue,"String","In");
            spParams[9]=obj_db.dbParameter("@DESCRIPTION","","String","In");
            spParams[10]=obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParams[11]=obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParams[12]=obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParams[13]=obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParams[14]=obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParams[15]=obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParams[16]=obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParams[17]=obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParams[18]=obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParams[19]=obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParams[20]=obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParams[21]=obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParams[22]=obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParams[23]=obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParams[24]=obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParams[25]=obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParams[26]=obj_db.dbParameter("@REQUEST_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[27]=obj_db.dbParameter("@PROGRAM_APPLICATION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[28]=obj_db.dbParameter("@PROGRAM_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[29]=obj_db.dbParameter("@PROGRAM_UPDATE_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[30]=obj_db.dbParameter("@CHECK_DIGITS", "", "String", "In");
            spParams[31]=obj_db.dbParameter("@BANK_ACCOUNT_NAME_ALT", "", "String", "In");
            spParams[32]=obj_db.dbParameter("@ACCOUNT_HOLDER_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[33]=obj_db.dbParameter("@EFT_REQUESTER_IDENTIFIER", "", "String", "In");
            spParams[34]=obj_db.dbParameter("@SECONDARY_ACCOUNT_REFERENCE", "", "String", "In");
            spParams[35]=obj_db.dbParameter("@ACCOUNT_SUFFIX", "", "String", "In");
            spParams[36]=obj_db.dbParameter("@DESCRIPTION_CODE1", "", "String", "In");
            spParams[37]=obj_db.dbParameter("@DESCRIPTION_CODE2", "", "String", "In");
            spParams[38]=obj_db.dbParameter("@IBAN_NUMBER",txt_iban_no.Text,"String", "In");
            spParams[39]=obj_db.dbParameter("@SHORT_ACCOUNT_NAME", "", "String", "In");
            spParams[40]=obj_db.dbParameter("@ACCOUNT_OWNER_PARTY_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[41]=obj_db.dbParameter("@ACCOUNT_OWNER_ORG_ID",ddl_bk_acc_owner.SelectedValue , "Int32", "In");
            spParams[42]=obj_db.dbParameter("@ACCOUNT_CLASSIFICATION", "", "String", "In");
            // Checkboxes become 'Y' or 'N', the values GetAll maps back.
            spParams[43]=obj_db.dbParameter("@AP_USE_ALLOWED_FLAG", chk_payable.Checked ? "Y" : "N", "String", "In");
            spParams[44]=obj_db.dbParameter("@AR_USE_ALLOWED_FLAG", chk_rcvable.Checked ? "Y" : "N", "String", "In");
            spParams[45]=obj_db.dbParameter("@XTR_USE_ALLOWED_FLAG", "", "String", "In");
            spParams[46]=obj_db.dbParameter("@PAY_USE_ALLOWED_FLAG", chk_payroll.Checked ? "Y" : "N", "String", "In");
            spParams[47]=obj_db.dbParameter("@MULTI_CURRENCY_ALLOWED_FLAG", "", "String", "In");
            spParams[48]=obj_db.dbParameter("@PAYMENT_MULTI_CURRENCY_FLAG", "", "String", "In");
            spParams[49]=obj_db.dbParameter("@RECEIPT_MULTI_CURRENCY_FLAG", "", "String", "In");
            spParams[50]=obj_db.dbParameter("@ZERO_AMOUNT_ALLOWED", "", "String", "In");
            spParams[51]=obj_db.dbParameter("@MAX_OUTLAY", DBNull.Value.ToString(), "Int32", "In");
            spParams[52]=obj_db.dbParameter("@MAX_CHECK_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
            spParams[53]=obj_db.dbParameter("@MIN_CHECK_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
            spParams[54]=obj_db.dbParameter("@AP_AMOUNT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[55]=obj_db.dbParameter("@AR_AMOUNT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[56]=obj_db.dbParameter("@XTR_AMOUNT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[57]=obj_db.dbParameter("@PAY_AMOUNT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[58]=obj_db.dbParameter("@AP_PERCENT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[59]=obj_db.dbParameter("@AR_PERCENT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[60]=obj_db.dbParameter("@XTR_PERCENT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[61]=obj_db.dbParameter("@PAY_PERCENT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[62]=obj_db.dbParameter("@BANK_ACCOUNT_TYPE", "", "String", "In");
            spParams[63]=obj_db.dbParameter("@AGENCY_LOCATION_CODE", "", "String", "In");
            // Dates go in as the raw text box text typed as DateTime; parsing is left to
            // dbParameter and the procedure.
            spParams[64]=obj_db.dbParameter("@START_DATE", txt_strt_date.Text, "DateTime", "In");
            spParams[65]=obj_db.dbParameter("@END_DATE", txt_end_date.Text, "DateTime", "In");
            spParams[66]=obj_db.dbParameter("@ACCOUNT_HOLDER_NAME_ALT", "", "String", "In");
            spParams[67]=obj_db.dbParameter("@ACCOUNT_HOLDER_NAME", "", "String", "In");
            spParams[68]=obj_db.dbParameter("@CASHFLOW_DISPLAY_ORDER", DBNull.Value.ToString(), "Int32", "In");
            spParams[69]=obj_db.dbParameter("@POOLED_FLAG", "", "String", "In");
            spParams[70]=obj_db.dbParameter("@MIN_TARGET_BALANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[71]=obj_db.dbParameter("@MAX_TARGET_BALANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[72]=obj_db.dbParameter("@EFT_USER_NUM", "", "String", "In");
            // The masked column stores Global.Encrypt of the plain number, and this is what
            // txt_acc_enc shows when an existing account is loaded.
            spParams[73]=obj_db.dbParameter("@MASKED_ACCOUNT_NUM",Global.Encrypt(txt_acC_no.Text), "String", "In");
            spParams[74]=obj_db.dbParameter("@MASKED_IBAN", "", "String", "In");
            spParams[75]=obj_db.dbParameter("@INTEREST_SCHEDULE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[76]=obj_db.dbParameter("@CASHPOOL_MIN_PAYMENT_AMT", DBNull.Value.ToString(), "Int32", "In");
            spParams[77]=obj_db.dbParameter("@CASHPOOL_MIN_RECEIPT_AMT", DBNull.Value.ToString(), "Int32", "In");
            spParams[78]=obj_db.dbParameter("@CASHPOOL_ROUND_FACTOR", DBNull.Value.ToString(), "Int32", "In");
            spParams[79]=obj_db.dbParameter("@CASHPOOL_ROUND_RULE", "", "String", "In");
            spParams[80]=obj_db.dbParameter("@CE_AMOUNT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[81]=obj_db.dbParameter("@CE_PERCENT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            // The cash account id comes from hid_cash_acc, set either by the lookup popup or by
            // DMLCC.
            spParams[82]=obj_db.dbParameter("@ASSET_CODE_COMBINATION_ID",hid_cash_acc.Value, "Int32", "In");
            spParams[83]=obj_db.dbParameter("@CASH_CLEARING_CCID", DBNull.Value.ToString(), "Int32", "In");
            spParams[84]=obj_db.dbParameter("@BANK_CHARGES_CCID", DBNull.Value.ToString(), "Int32", "In");
            spParams[85]=obj_db.dbParameter("@BANK_ERRORS_CCID",DBNull.Value.ToString(), "Int32", "In");
            spParams[86]=obj_db.dbParameter("@OBJECT_VERSION_NUMBER", DBNull.Value.ToString(), "Int32", "In");
            spParams[87]=obj_db.dbParameter("@NETTING_ACCT_FLAG", "", "String", "In");
            spParams[88]=obj_db.dbParameter("@POOL_PAYMENT_METHOD_CODE", "", "String", "In");
            spParams[89]=obj_db.dbParameter("@POOL_BANK_CHARGE_BEARER_CODE", "", "String", "In");
            spParams[90]=obj_db.dbParameter("@POOL_PAYMENT_REASON_CODE", "", "String", "In");
            spParams[91]=obj_db.dbParameter("@POOL_PAYMENT_REASON_COMMENTS", "", "String", "In");
            spParams[92]=obj_db.dbParameter("@POOL_REMITTANCE_MESSAGE1", "", "String", "In");
            spParams[93]=obj_db.dbParameter("@POOL_REMITTANCE_MESSAGE2", "", "String", "In");
            spParams[94]=obj_db.dbParameter("@POOL_REMITTANCE_MESSAGE3", "", "String", "In");
            spParams[95]=obj_db.dbParameter("@FX_CHARGE_CCID", DBNull.Value.ToString(), "Int32", "In");
            spParams[96]=obj_db.dbParameter("@BANK_ACCOUNT_NUM_ELECTRONIC", "", "String", "In");
            spParams[97]=obj_db.dbParameter("@STMT_LINE_FLOAT_HANDLING_FLAG", "", "String", "In");
            spParams[98]=obj_db.dbParameter("@AUTORECON_AP_MATCHING_ORDER", "", "String", "In");
            spParams[99]=obj_db.dbParameter("@AUTORECON_AR_MATCHING_ORDER", "", "String", "In");
            spParams[100]=obj_db.dbParameter("@RECON_FOREIGN_BANK_XRATE_TYPE", "", "String", "In");
            spParams[101]=obj_db.dbParameter("@RECON_FOR_BANK_XRATE_DATE_TYPE", "", "String", "In");
            spParams[102]=obj_db.dbParameter("@RECON_ENABLE_OI_FLAG", "", "String", "In");
            spParams[103]=obj_db.dbParameter("@RECON_OI_FLOAT_STATUS", "", "String", "In");
            spParams[104]=obj_db.dbParameter("@RECON_OI_CLEARED_STATUS", "", "String", "In");
            spParams[105]=obj_db.dbParameter("@RECON_OI_MATCHING_CODE", "", "String", "In");
            spParams[106]=obj_db.dbParameter("@RECON_OI_AMOUNT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[107]=obj_db.dbParameter("@RECON_OI_PERCENT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[108]=obj_db.dbParameter("@MANUAL_RECON_AMOUNT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[109]=obj_db.dbParameter("@MANUAL_RECON_PERCENT_TOLERANCE", DBNull.Value.ToString(), "Int32", "In");
            spParams[110]=obj_db.dbParameter("@RECON_AP_FOREIGN_DIFF_HANDLING", "", "String", "In");
            spParams[111]=obj_db.dbParameter("@RECON_AR_FOREIGN_DIFF_HANDLING", "", "String", "In");
            spParams[112]=obj_db.dbParameter("@RECON_CE_FOREIGN_DIFF_HANDLING", "", "String", "In");
            spParams[113]=obj_db.dbParameter("@RECON_AP_TOLERANCE_DIFF_ACCT", "", "String", "In");
            spParams[114]=obj_db.dbParameter("@RECON_CE_TOLERANCE_DIFF_ACCT", "", "String", "In");
            spParams[115]=obj_db.dbParameter("@XTR_BANK_ACCOUNT_REFERENCE", "", "String", "In");
            spParams[116]=obj_db.dbParameter("@AUTORECON_AP_MATCHING_ORDER2", "", "String", "In");
            // 'I' or 'U' from btn_save_Click decides whether the procedure inserts or updates.
            spParams[117]=obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParams[118]=obj_db.dbParameter("@POUT", DBNull.Value.ToString(), "Int32", "Out");
            // Slot 118 is the @POUT output whose value comes back as a string and becomes the
            // account id used by the next save.
            hid_bnkacc.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_CE_BANK_ACCOUNTS", spParams, 118);
        }
        /// <summary>
        /// Inserts a GL code combination through SP_DML_GL_CODE_COMBINATIONS using the joined code
        /// in txt_acc and the shared type field; ids are sent as '0', segments and attributes
        /// empty, and the start date as the current server time. The value returned for output slot
        /// 112 replaces hid_cash_acc.
        /// </summary>
        private void DMLCC(string dml)
        {
            obj_db = new Database();
            ds = new DataSet();
            // 116 slots, 0 to 115; slots 110 to 115 are filled out of order below, but every index
            // is assigned before the call.
            spParams = new SqlParameter[116];
            spParams[0] = obj_db.dbParameter("@CODE_COMBINATION_ID", "0", "Int32", "In");
            spParams[1] = obj_db.dbParameter("@CHART_OF_ACCOUNTS_ID", "0", "Int32", "In");
            // The whole dashed code goes into @ACCOUNT_ID while SEGMENT1 to SEGMENT30 stay empty.
            spParams[2] = obj_db.dbParameter("@ACCOUNT_ID", txt_acc.Text, "String", "In");
            spParams[3] = obj_db.dbParameter("@DETAIL_POSTING_ALLOWED_FLAG", "", "String", "In");
            spParams[4] = obj_db.dbParameter("@DETAIL_BUDGETING_ALLOWED_FLAG", "", "String", "In");
            // Empty unless GetAccountType found a match earlier in this same request, since page
            // fields reset on every postback.
            spParams[5] = obj_db.dbParameter("@ACCOUNT_TYPE", type, "String", "In");
            spParams[6] = obj_db.dbParameter("@ENABLED_FLAG", "", "String", "In");
            spParams[7] = obj_db.dbParameter("@SUMMARY_FLAG", "", "String", "In");
            spParams[8] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
            spParams[9] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
            spParams[10] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
            spParams[11] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
            spParams[12] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
            spParams[13] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
            spParams[14] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
            spParams[15] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
            spParams[16] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
            spParams[17] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
            spParams[18] = obj_db.dbParameter("@SEGMENT11", "", "String", "In");
            spParams[19] = obj_db.dbParameter("@SEGMENT12", "", "String", "In");
            spParams[20] = obj_db.dbParameter("@SEGMENT13", "", "String", "In");
            spParams[21] = obj_db.dbParameter("@SEGMENT14", "", "String", "In");
            spParams[22] = obj_db.dbParameter("@SEGMENT15", "", "String", "In");
            spParams[23] = obj_db.dbParameter("@SEGMENT16", "", "String", "In");
            spParams[24] = obj_db.dbParameter("@SEGMENT17", "", "String", "In");
            spParams[25] = obj_db.dbParameter("@SEGMENT18", "", "String", "In");
            spParams[26] = obj_db.dbParameter("@SEGMENT19", "", "String", "In");
            spParams[27] = obj_db.dbParameter("@SEGMENT20", "", "String", "In");
            spParams[28] = obj_db.dbParameter("@SEGMENT21", "", "String", "In");
            spParams[29] = obj_db.dbParameter("@SEGMENT22", "", "String", "In");
            spParams[30] = obj_db.dbParameter("@SEGMENT23", "", "String", "In");
            spParams[31] = obj_db.dbParameter("@SEGMENT24", "", "String", "In");
            spParams[32] = obj_db.dbParameter("@SEGMENT25", "", "String", "In");
            spParams[33] = obj_db.dbParameter("@SEGMENT26", "", "String", "In");
            spParams[34] = obj_db.dbParameter("@SEGMENT27", "", "String", "In");
            spParams[35] = obj_db.dbParameter("@SEGMENT28", "", "String", "In");
            spParams[36] = obj_db.dbParameter("@SEGMENT29", "", "String", "In");
            spParams[37] = obj_db.dbParameter("@SEGMENT30", "", "String", "In");
            spParams[38] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
            spParams[39] = obj_db.dbParameter("@TEMPLATE_ID", "0", "Int32", "In");
            spParams[40] = obj_db.dbParameter("@ALLOCATION_CREATE_FLAG", "0", "String", "In");
            // DateTime.Now.ToString uses the server's culture, so the text handed to dbParameter
            // follows that format.
            spParams[41] = obj_db.dbParameter("@START_DATE_ACTIVE", DateTime.Now.ToString(), "DateTime", "In");
            spParams[42] = obj_db.dbParameter("@END_DATE_ACTIVE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[43] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParams[44] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParams[45] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParams[46] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParams[47] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParams[48] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParams[49] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParams[50] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParams[51] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParams[52] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParams[53] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
            spParams[54] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE1", "", "String", "In");
            spParams[55] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE2", "", "String", "In");
            spParams[56] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE3", "", "String", "In");
            spParams[57] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE4", "", "String", "In");
            spParams[58] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE5", "", "String", "In");
            spParams[59] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE6", "", "String", "In");
            spParams[60] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE7", "", "String", "In");
            spParams[61] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE8", "", "String", "In");
            spParams[62] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE9", "", "String", "In");
            spParams[63] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE10", "", "String", "In");
            spParams[64] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE11", "", "String", "In");
            spParams[65] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE12", "", "String", "In");
            spParams[66] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE13", "", "String", "In");
            spParams[67] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE14", "", "String", "In");
            spParams[68] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE15", "", "String", "In");
            spParams[69] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE16", "", "String", "In");
            spParams[70] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE17", "", "String", "In");
            spParams[71] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE18", "", "String", "In");
            spParams[72] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE19", "", "String", "In");
            spParams[73] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE20", "", "String", "In");
            spParams[74] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE21", "", "String", "In");
            spParams[75] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE22", "", "String", "In");
            spParams[76] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE23", "", "String", "In");
            spParams[77] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE24", "", "String", "In");
            spParams[78] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE25", "", "String", "In");
            spParams[79] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE26", "", "String", "In");
            spParams[80] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE27", "", "String", "In");
            spParams[81] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE28", "", "String", "In");
            spParams[82] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE29", "", "String", "In");
            spParams[83] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE30", "", "String", "In");
            spParams[84] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE31", "", "String", "In");
            spParams[85] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE32", "", "String", "In");
            spParams[86] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE33", "", "String", "In");
            spParams[87] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE34", "", "String", "In");
            spParams[88] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE35", "", "String", "In");
            spParams[89] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE36", "", "String", "In");
            spParams[90] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE37", "", "String", "In");
            spParams[91] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE38", "", "String", "In");
            spParams[92] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE39", "", "String", "In");
            spParams[93] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE40", "", "String", "In");
            spParams[94] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE41", "", "String", "In");
            spParams[95] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE42", "", "String", "In");
            spParams[96] = obj_db.dbParameter("@REFERENCE1", "", "String", "In");
            spParams[97] = obj_db.dbParameter("@REFERENCE2", "", "String", "In");
            spParams[98] = obj_db.dbParameter("@REFERENCE3", "", "String", "In");
            spParams[99] = obj_db.dbParameter("@REFERENCE4", "", "String", "In");
            spParams[100] = obj_db.dbParameter("@REFERENCE5", "", "String", "In");
            spParams[101] = obj_db.dbParameter("@JGZZ_RECON_FLAG", "", "String", "In");
            spParams[102] = obj_db.dbParameter("@JGZZ_RECON_CONTEXT", "", "String", "In");
            spParams[103] = obj_db.dbParameter("@PRESERVE_FLAG", "", "String", "In");
            spParams[104] = obj_db.dbParameter("@REFRESH_FLAG", "", "String", "In");
            spParams[105] = obj_db.dbParameter("@IGI_BALANCED_BUDGET_FLAG", "", "String", "In");
            spParams[106] = obj_db.dbParameter("@COMPANY_COST_CENTER_ORG_ID", "0", "Int32", "In");
            spParams[107] = obj_db.dbParameter("@REVALUATION_ID", "0", "Int32", "In");
            spParams[108] = obj_db.dbParameter("@LEDGER_SEGMENT", "", "String", "In");
            spParams[109] = obj_db.dbParameter("@LEDGER_TYPE_CODE", "", "String", "In");
            spParams[113] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[114] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[115] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[110] = obj_db.dbParameter("@ALTERNATE_CODE_COMBINATION_ID", DBNull.Value.ToString(), "Double", "In");
            spParams[111] = obj_db.dbParameter("@DML_TYPE", dml, "String", "In");
            // Output slot; its index 112 is passed to the executor so the returned value can be
            // read.
            spParams[112] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
            hid_cash_acc.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_CODE_COMBINATIONS", spParams,112);           
        }
        /// <summary>
        /// Sets type from the fifth segment only: its selected value is looked up as a FLEX_VALUE,
        /// joined to FND_LOOKUP_VALUES by ACCOUNT_TYPE, and the first MEANING returned is kept.
        /// With fewer than five segments or no matching row, type keeps its previous value.
        /// </summary>
        private void GetAccountType()
        {
             obj_db = new Database();
            ds = new DataSet();
             for (int i = 0; i < rpt_cost.Items.Count; i++)
            {
                if (i == 4)
                {
                    string type_id = ((DropDownList)rpt_cost.Items[i].FindControl("ddl_r_value")).SelectedValue.ToString();
                    // The selected value is embedded in the SQL text with each single quote
                    // doubled so it stays inside the string literal.
                    ds = obj_db.Local_GetDataSet("select l.MEANING as meaning from FND_FLEX_VALUES as v inner join FND_LOOKUP_VALUES as l on l.LOOKUP_CODE=v.ACCOUNT_TYPE where FLEX_VALUE='"+type_id.Replace("'", "''")+"'");
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        type = ds.Tables[0].Rows[0]["meaning"].ToString();
                    }
                 }
            }
        }
        /// <summary>
        /// Fills the branch list for the bank selected in ddl_bnk. A placeholder or unparsable bank
        /// value makes TryParse leave 0, so the query asks for BANK_ID=0; because the id is an int,
        /// only digits reach the SQL text.
        /// </summary>
        private void bind_Branch()
        {
            try
            {
                obj_db = new Database();
                int bank_id;
                int.TryParse(ddl_bnk.SelectedValue, out bank_id);
                ds = obj_db.Local_GetDataSet("select BRANCH_ID as id,BRANCH_NAME as [desc] from PER_BANKS_BRANCH where BANK_ID="+bank_id);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_branch.DataValueField = "id";
                    ddl_branch.DataTextField = "desc";
                    ddl_branch.DataSource = ds.Tables[0];
                    ddl_branch.DataBind();
                    ListItem l = new ListItem("---- Select ----", "");
                    ddl_branch.Items.Insert(0, l);
                }
                else
                {
                    // Cleared first because DataBind is skipped here, and otherwise the branches
                    // of the previously chosen bank would remain under the new message.
                    ddl_branch.Items.Clear();
                    ListItem lst = new ListItem("No Data Found.", "");
                    ddl_branch.Items.Insert(0, lst);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;                
            }
        }
        /// <summary>
        /// Fills the account owner list from all legal entities with the same placeholder and
        /// empty-result handling as bind_Bank; its value is saved as ACCOUNT_OWNER_ORG_ID.
        /// </summary>
        private void bind_LegalEntity()
        {
            try
            {
                obj_db = new Database();
                ds = obj_db.Local_GetDataSet("select LEGAL_ENTITY_ID as id,LEGAL_ENTITY_NAME as [desc] from GL_LEGAL_ENTITY");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_bk_acc_owner.DataValueField = "id";
                    ddl_bk_acc_owner.DataTextField = "desc";
                    ddl_bk_acc_owner.DataSource = ds.Tables[0];
                    ddl_bk_acc_owner.DataBind();
                    ListItem l = new ListItem("---- Select ----", "");
                    ddl_bk_acc_owner.Items.Insert(0, l);
                }
                else
                {
                    ListItem lst = new ListItem("No Data Found.", "");
                    ddl_bk_acc_owner.Items.Insert(0, lst);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;                
            }
        }
        /// <summary>
        /// Fills the currency list from FND_CURRENCIES, keyed by currency code. It has no
        /// try/catch, so a failure stops Page_Load, and with no rows the list is left without even
        /// a placeholder.
        /// </summary>
        private void BindCurrency()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select CURRENCY_CODE as id,name as [desc] from FND_CURRENCIES");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_curr.DataTextField = "desc";
                ddl_curr.DataValueField = "id";
                // Binding to the DataSet uses its first table, the same one checked above.
                ddl_curr.DataSource = ds;
                ddl_curr.DataBind();
                ListItem lst = new ListItem("--- Select ---", "");
                ddl_curr.Items.Insert(0, lst);
            }
        }
        /// <summary>
        /// Inserts when hid_bnkacc is empty, otherwise updates that id; after an insert DML stores
        /// the returned value there, so a non-empty return turns the next save on this page into an
        /// update instead of a second insert.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                if (hid_bnkacc.Value == "")
                {
                        DML("I");
                        // The success message is set only after DML returns, so a failing call
                        // shows just the error panel.
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                }
                else if (hid_bnkacc.Value != "")
                {
                        DML("U");
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                // Errors from either path are shown with an 'Application Error :' prefix.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "Application Error :" + ex.Message;               
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Leaves the form without saving anything.
            Response.Redirect("~/Payables/Bank Setup/BankAccIndex.aspx");
        }
        protected void ddl_bnk_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the blank placeholder, so choosing it leaves the branch list as it was;
            // any real bank reloads its branches.
            if (ddl_bnk.SelectedIndex > 0)
            {
                bind_Branch();
            }
        }
    }
}
