/*
 * Lets a user view, create or update one jurisdiction tax-account record, which holds a set of
 * ledger account code combinations, for the ledger, tax, rate and jurisdiction that earlier pages
 * put in session. On first load Page_Load copies those context ids from session into hidden fields
 * and, when an encrypted record id is in the query string, loads that record through
 * Jurd_TaxAct_GetAll. Each lookup button queries GL_CODE_COMBINATIONS and stores the result set,
 * plus a map of target control client ids, in session under fixed keys. It then writes a script
 * that opens the /Lov/lov.aspx popup with those key names. Save sends every hidden field to
 * Jurd_TaxAct_DML and reloads the record. Whether the hidden record key is empty decides between
 * insert and update.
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
using System.Collections.Generic;

namespace HRMS.EBTax
{
    public partial class Jurisdiction_Account : System.Web.UI.Page
    {
        /// <summary>
        /// Scratch state shared by every handler and both data methods; each call assigns fresh
        /// instances before use, so nothing carries from one handler to the next.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are needed because s_id is later written as the creator and
            // updater of the record. Response.Redirect with a single argument ends the response,
            // so nothing below runs for a user without a session.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // Runs only on the first GET. On postbacks the hidden fields keep the values the
            // browser posts back, which is how the context ids and the record key survive between
            // clicks.
            if (!IsPostBack)
            {
                // A query-string id means the page opens on an existing record; without one it
                // opens blank for a new record.
                if (Request.QueryString["id"] != null && Session["hid_ledger_id"].ToString() != null &&
                    Session["hid_taxrate_id"].ToString() != null && Session["hid_taxjurd_id"].ToString() != null)
                {
                    // A non-empty record key here makes the next save an update ("U") instead of
                    // an insert ("I").
                    hid_tax_act_id.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    hid_led_id.Value = Session["hid_ledger_id"].ToString();
                    hid_tax_id.Value = Session["hid_tax_id"].ToString();
                    hid_rat_id.Value = Session["hid_taxrate_id"].ToString();
                    hid_jur_id.Value = Session["hid_taxjurd_id"].ToString();

                    // Fills the hidden CCID fields and the description text boxes from the first
                    // matching row.
                    Jurd_TaxAct_GetAll();
                }
                // These run in both cases, so a new record gets its context ids too. In the edit
                // case they overwrite the ids Jurd_TaxAct_GetAll just read from the row, so the
                // session values win.
                hid_led_id.Value = Session["hid_ledger_id"].ToString();
                hid_tax_id.Value = Session["hid_tax_id"].ToString();
                hid_rat_id.Value = Session["hid_taxrate_id"].ToString();
                hid_jur_id.Value = Session["hid_taxjurd_id"].ToString();
            }
        }

        /// <summary>
        /// Chooses insert or update from the hidden record key, and requires the ledger and
        /// jurisdiction ids before touching the database. After either DML call it reloads the
        /// record, so the form shows what the procedure stored.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // Example: on a fresh page the key is empty and the click inserts. Jurd_TaxAct_DML
            // then stores the returned id in hid_tax_act_id, so a second click on the same page
            // takes the update branch.
            if (hid_tax_act_id.Value == "")
            {
                if (hid_led_id.Value != "" && hid_jur_id.Value != "")
                {
                    // Jurd_TaxAct_DML must run first, because it sets the record key that
                    // Jurd_TaxAct_GetAll then uses to find the row.
                    Jurd_TaxAct_DML("I");
                    Jurd_TaxAct_GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    // In this branch the message goes to lbl_msg inside divmessage; the update
                    // branch below shows diverrmessage instead.
                    divmessage.Visible = true;
                    lbl_msg.Text = "Indicate information is required...!";
                }
            }
            else
            {
                // Reached only when the record key is non-empty, so this test holds for every
                // request that gets here.
                if (hid_tax_act_id.Value != "")
                {
                    if (hid_led_id.Value != "" && hid_jur_id.Value != "")
                    {
                        Jurd_TaxAct_DML("U");
                        Jurd_TaxAct_GetAll();
                        diverrmessage.Visible = false;
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        diverrmessage.Visible = true;
                        lbl_msg.Text = "Indicate information is required...!";
                    }
                }
            }
        }
        /// <summary>
        /// Hands the jurisdiction id back through Session["hid_Jurd_ids"] and returns to the
        /// rate-jurisdiction page, passing the rate id encrypted with Global.Encrypt in the query
        /// string.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Session["hid_Jurd_ids"] = hid_jur_id.Value.ToString();
            Response.Redirect("TaxRate_jurisdiction.aspx?id=" + Global.Encrypt(hid_rat_id.Value));
        } 

        /// <summary>
        /// Lookup for the operating unit: reads every code combination, without a filter, as two
        /// columns, the id and then the description. The popup page receives only the session key
        /// names, not the data.
        /// </summary>
        protected void btn_lov_operatingunit_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strsql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            // With an empty result only lov_ds is replaced, and lov_rtn_info keeps whatever an
            // earlier lookup stored, or stays unset if none ran.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Pairs each target control's client id with a number: 1 for the hidden id field,
                // 2 for the text box. The selected columns are listed in that same order.
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_operatingunit.ClientID, 1);
                rtn.Add(txt_operatingunit.ClientID, 2);
                // Every lookup button reuses the same two session keys, so the most recent click
                // decides what the popup reads.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            // The window name popup_window is fixed, so browsers reuse one popup window across
            // lookups instead of opening a new one each time.
            string fuc = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Response.Write puts the script into the response ahead of the page markup, and it
            // runs when the browser loads the postback result.
            Response.Write("<script language=javascript>" + fuc + "</script>");
        }

        /// <summary>
        /// Tax expense lookup: only accounts whose account_Type is 'Expenses', selected as three
        /// columns. The third number maps to hid_Accountid. hid_taxexpense is the value later sent
        /// as TAX_ACCOUNT_CCID.
        /// </summary>
        protected void btn_lov_taxexpense_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strsql = "Select CODE_COMBINATION_ID,account_ID,DESCRIPTION From GL_CODE_COMBINATIONS where account_Type = 'Expenses'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_taxexpense.ClientID, 1);
                rtn.Add(txt_taxexpense.ClientID, 2);
                rtn.Add(hid_Accountid.ClientID, 3);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fuc = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fuc + "</script>");
        }

        /// <summary>
        /// Interim tax lookup: only 'Liabilities' accounts. Three columns are selected but only
        /// numbers 1 and 2 are mapped; hid_interimtax is sent as INTERIM_TAX_CCID.
        /// </summary>
        protected void btn_lov_interimtax_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strsql = "Select CODE_COMBINATION_ID,account_ID,DESCRIPTION From GL_CODE_COMBINATIONS where account_Type = 'Liabilities'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_interimtax.ClientID, 1);
                rtn.Add(txt_interimtax.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fuc = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fuc + "</script>");
        }

        /// <summary>
        /// Unfiltered lookup whose hidden field is sent as NON_REC_ACCOUNT_CCID.
        /// </summary>
        protected void btn_lov_liability_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strsql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_liability.ClientID, 1);
                rtn.Add(txt_liability.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fuc = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fuc + "</script>");
        }

        /// <summary>
        /// Unfiltered lookup whose hidden field is sent as FINCHRG_NON_REC_TAX_CCID.
        /// </summary>
        protected void btn_lov_financechargetax_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strsql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_financechargetax.ClientID, 1);
                rtn.Add(txt_financechargetax.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fuc = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fuc + "</script>");
        }

        /// <summary>
        /// Unfiltered lookup whose hidden field is sent as EDISC_NON_REC_TAX_CCID.
        /// </summary>
        protected void btn_lov_earneddiscount_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strsql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_earneddiscount.ClientID, 1);
                rtn.Add(txt_earneddiscount.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fuc = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fuc + "</script>");
        }

        /// <summary>
        /// Unfiltered lookup whose hidden field is sent as ADJ_NON_REC_TAX_CCID.
        /// </summary>
        protected void btn_lov_adjustment_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strsql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_adjustment.ClientID, 1);
                rtn.Add(txt_adjustment.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fuc = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fuc + "</script>");
        }

        /// <summary>
        /// Unfiltered lookup whose hidden field is sent as UNEDISC_NON_REC_TAX_CCID.
        /// </summary>
        protected void btn_lov_unearneddiscount_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strsql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_unearneddiscount.ClientID, 1);
                rtn.Add(txt_unearneddiscount.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fuc = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fuc + "</script>");
        }

        /// <summary>
        /// Unfiltered lookup whose hidden field is sent as EDISC_CCID.
        /// </summary>
        protected void btn_lov_expense_earned_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strsql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_expense_earned.ClientID, 1);
                rtn.Add(txt_expense_earned.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fuc = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fuc + "</script>");
        }

        /// <summary>
        /// Unfiltered lookup whose hidden field is sent as ADJ_CCID.
        /// </summary>
        protected void btn_lov_expense_adjustment_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strsql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_expense_adjustment.ClientID, 1);
                rtn.Add(txt_expense_adjustment.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fuc = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fuc + "</script>");
        }

        /// <summary>
        /// Unfiltered lookup whose hidden field is sent as UNEDISC_CCID.
        /// </summary>
        protected void btn_lov_expense_unearned_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strsql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_expense_unearned.ClientID, 1);
                rtn.Add(txt_expense_unearned.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fuc = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fuc + "</script>");
        }

        /// <summary>
        /// Unfiltered lookup whose hidden field is sent as FINCHRG_CCID.
        /// </summary>
        protected void btn_lov_expense_finance_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strsql = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_expense_finance.ClientID, 1);
                rtn.Add(txt_expense_finance.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fuc = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fuc + "</script>");
        }

        /// <summary>
        /// Builds the full parameter list for the insert/update procedure from the hidden fields,
        /// session and constants. It then stores the procedure's output value in hid_tax_act_id,
        /// which is how a new insert gets its key on the page.
        /// </summary>
        protected void Jurd_TaxAct_DML(string dml_type)
        {
            obj_db = new Database();
            spParam = new SqlParameter[49];
            // On insert this is the empty hidden value; on update it is the key loaded or returned
            // earlier.
            spParam[0] = obj_db.dbParameter("@TAX_ACCOUNT_ID", hid_tax_act_id.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@TAX_ACCOUNT_ENTITY_CODE", "", "String", "In");
            spParam[2] = obj_db.dbParameter("@TAX_ACCOUNT_CCID", hid_taxexpense.Value, "Int32", "In");
            spParam[3] = obj_db.dbParameter("@INTERIM_TAX_CCID", hid_interimtax.Value, "Int32", "In");
            spParam[4] = obj_db.dbParameter("@NON_REC_ACCOUNT_CCID", hid_liability.Value, "Int32", "In");
            spParam[5] = obj_db.dbParameter("@ADJ_CCID", hid_expense_adjustment.Value, "Int32", "In");
            spParam[6] = obj_db.dbParameter("@EDISC_CCID", hid_expense_earned.Value, "Int32", "In");
            spParam[7] = obj_db.dbParameter("@UNEDISC_CCID", hid_expense_unearned.Value, "Int32", "In");
            spParam[8] = obj_db.dbParameter("@FINCHRG_CCID", hid_expense_finance.Value, "Int32", "In");
            spParam[9] = obj_db.dbParameter("@ADJ_NON_REC_TAX_CCID", hid_adjustment.Value, "Int32", "In");
            spParam[10] = obj_db.dbParameter("@EDISC_NON_REC_TAX_CCID", hid_earneddiscount.Value, "Int32", "In");
            spParam[11] = obj_db.dbParameter("@UNEDISC_NON_REC_TAX_CCID", hid_unearneddiscount.Value, "Int32", "In");
            spParam[12] = obj_db.dbParameter("@FINCHRG_NON_REC_TAX_CCID", hid_financechargetax.Value, "Int32", "In");
            spParam[13] = obj_db.dbParameter("@RECORD_TYPE_CODE", "", "String", "In");
            // The session user id fills the created-by, last-updated-by and last-update-login
            // slots on every call, updates included.
            spParam[14] = obj_db.dbParameter("@CREATED_BY", Session["s_id"].ToString(), "Int32", "In");
            // Both timestamps come from the web server clock as text in the current culture's
            // format, not from the database.
            spParam[15] = obj_db.dbParameter("@CREATION_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[16] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["s_id"].ToString(), "Int32", "In");
            spParam[17] = obj_db.dbParameter("@LAST_UPDATE_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[18] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            // Convert.DBNull.ToString() yields an empty string, so each slot written this way
            // receives the same empty value as the "" string slots.
            spParam[19] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[20] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[21] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[31] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[34] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[35] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@PROGRAM_LOGIN_ID", Convert.DBNull.ToString(), "Int32", "In");
            // The same hid_tax_id value feeds both TAX_ACCOUNT_ENTITY_ID and TAX_ID.
            spParam[39] = obj_db.dbParameter("@TAX_ACCOUNT_ENTITY_ID", hid_tax_id.Value, "Int32", "In");
            spParam[40] = obj_db.dbParameter("@LEDGER_ID", hid_led_id.Value, "Int32", "In");
            spParam[41] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParam[42] = obj_db.dbParameter("@INTERNAL_ORGANIZATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[43] = obj_db.dbParameter("@FORM_TYPE", "JTA", "String", "In");
            spParam[44] = obj_db.dbParameter("@TAX_ID", hid_tax_id.Value, "Int32", "In");
            spParam[45] = obj_db.dbParameter("@TAX_JURISDICTION_ID", hid_jur_id.Value, "Int32", "In");
            spParam[46] = obj_db.dbParameter("@TAX_RATE_ID", hid_rat_id.Value, "Int32", "In");
            // "I" or "U", as chosen in btn_save_Click.
            spParam[47] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            // The single output slot. Its index, 48, is passed to ExecuteSP_GetReturnStringVal
            // below, so adding or moving parameters means changing the array size and that index
            // together.
            spParam[48] = obj_db.dbParameter("@Pout", "", "Int32", "Out");
            hid_tax_act_id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_ZX_ACCOUNTS_Jurd_TaxAct", spParam, 48);
        }
        /// <summary>
        /// Reads the record for the current key and jurisdiction and copies the first returned row
        /// into the form. An empty key is sent as "%" with a String type, not as an empty Int32.
        /// </summary>
        protected void Jurd_TaxAct_GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@TAX_ACCOUNT_ID", hid_tax_act_id.Value == "" ? "%" : hid_tax_act_id.Value, "String", "In");
            spParam[1] = obj_db.dbParameter("@TAX_JURISDICTION_ID", hid_jur_id.Value, "Int32", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_ACCOUNTS_Jurd_TaxAct", spParam);
            // With no rows every field keeps its current value, so a failed lookup leaves the form
            // as it was.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Each account appears as a pair: the CCID goes to a hidden field and its
                // description goes to the visible text box, the same pairing the lookup popups
                // fill.
                hid_taxexpense.Value = ds.Tables[0].Rows[0]["TAX_ACCOUNT_CCID"].ToString();
                // LEDGER_ID is written both here and into hid_led_id further down.
                hid_Ledger.Value = ds.Tables[0].Rows[0]["LEDGER_ID"].ToString();
                hid_tax_act_id.Value = ds.Tables[0].Rows[0]["TAX_ACCOUNT_ID"].ToString();
                txt_taxexpense.Text = ds.Tables[0].Rows[0]["TAX_ACCOUNT_DESC"].ToString();
                hid_interimtax.Value = ds.Tables[0].Rows[0]["INTERIM_TAX_CCID"].ToString();
                txt_interimtax.Text = ds.Tables[0].Rows[0]["INTERIM_TAX_DESC"].ToString();
                hid_liability.Value = ds.Tables[0].Rows[0]["NON_REC_ACCOUNT_CCID"].ToString();
                txt_liability.Text = ds.Tables[0].Rows[0]["NON_REC_ACCOUNT_DESC"].ToString();
                hid_financechargetax.Value = ds.Tables[0].Rows[0]["FINCHRG_NON_REC_TAX_CCID"].ToString();
                txt_financechargetax.Text = ds.Tables[0].Rows[0]["FINCHRG_NON_REC_TAX_DESC"].ToString();
                hid_earneddiscount.Value = ds.Tables[0].Rows[0]["EDISC_NON_REC_TAX_CCID"].ToString();
                txt_earneddiscount.Text = ds.Tables[0].Rows[0]["EDISC_NON_REC_TAX_DESC"].ToString();
                hid_adjustment.Value = ds.Tables[0].Rows[0]["ADJ_NON_REC_TAX_CCID"].ToString();
                txt_adjustment.Text = ds.Tables[0].Rows[0]["ADJ_NON_REC_TAX_DESC"].ToString();
                hid_unearneddiscount.Value = ds.Tables[0].Rows[0]["UNEDISC_NON_REC_TAX_CCID"].ToString();
                txt_unearneddiscount.Text = ds.Tables[0].Rows[0]["UNEDISC_NON_REC_TAX_DESC"].ToString();
                hid_expense_earned.Value = ds.Tables[0].Rows[0]["EDISC_CCID"].ToString();
                txt_expense_earned.Text = ds.Tables[0].Rows[0]["EDISC_DESC"].ToString();
                hid_expense_adjustment.Value = ds.Tables[0].Rows[0]["ADJ_CCID"].ToString();
                txt_expense_adjustment.Text = ds.Tables[0].Rows[0]["ADJ_DESC"].ToString();
                hid_expense_unearned.Value = ds.Tables[0].Rows[0]["UNEDISC_CCID"].ToString();
                txt_expense_unearned.Text = ds.Tables[0].Rows[0]["UNEDISC_DESC"].ToString();
                hid_expense_finance.Value = ds.Tables[0].Rows[0]["FINCHRG_CCID"].ToString();
                txt_expense_finance.Text = ds.Tables[0].Rows[0]["FINCHRG_DESC"].ToString();
                // The context ids are reset from the row. When called from Page_Load, the session
                // values copied right after replace them again; after a save these row values
                // stay.
                hid_led_id.Value = ds.Tables[0].Rows[0]["LEDGER_ID"].ToString();
                hid_tax_id.Value = ds.Tables[0].Rows[0]["TAX_ID"].ToString();
                hid_rat_id.Value = ds.Tables[0].Rows[0]["TAX_RATE_ID"].ToString();
                hid_jur_id.Value = ds.Tables[0].Rows[0]["TAX_JURISDICTION_ID"].ToString();
            }
        }
    }
}
