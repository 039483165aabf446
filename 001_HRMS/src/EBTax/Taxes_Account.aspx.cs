/*
 * Code-behind for a form that links a tax entity and a ledger to a set of general-ledger code
 * combinations and saves them through stored procedures. Page_Load checks the session, then on
 * first load takes the tax and ledger ids from the session and, when an encrypted id is in the
 * query string, loads the existing record. Each lookup button queries GL_CODE_COMBINATIONS, puts
 * the result and a control-to-column map into the shared session keys lov_ds and lov_rtn_info, and
 * writes script that opens /Lov/lov.aspx to fill a hidden id field and its visible text box.
 * Saving sends the hidden account ids to SP_DML_SLC_ZX_ACCOUNTS as an insert or an update, chosen
 * by whether hid_tax_act_id is empty. It then reloads the row with SP_GETALL_SLC_ZX_ACCOUNTS.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS.EBTax
{
    public partial class Taxes_Account : System.Web.UI.Page
    {
        #region "Variables"
        /// <summary>
        /// Every handler and data method assigns a new Database here, so nothing from an earlier
        /// call is reused through this field.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Rebuilt by each data method with exactly as many slots as that procedure takes: 49 for
        /// the save and 2 for the fetch.
        /// </summary>
        SqlParameter[] spParam;
        /// <summary>
        /// Shared by the lookup handlers and TaxAct_GetAll, and overwritten on each use, so it
        /// holds only the latest result within one request.
        /// </summary>
        DataSet ds;
        #endregion

        #region "Events"

        #region "Page Events"

        /// <summary>
        /// Runs on every request, but it only fills the hidden key fields on the first load. On
        /// postbacks those fields keep their posted values, which the save and cancel buttons rely
        /// on.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session ids are required. s_id is later written into the created-by and
            // updated-by columns by TaxAct_DML.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Response.Redirect with one argument ends the response, so the rest of the
                // handler does not run for a missing session.
                Response.Redirect("/Login1.aspx");
            }

            // Skipped on postbacks so that values the lookup popups or a previous save put into
            // the hidden fields are not overwritten by session values.
            if (!IsPostBack)
            {
                // Edit path. Besides the query-string id, the caller must have stored
                // hid_ledger_ids and TaxID in the session, because both are read with ToString.
                if (Request.QueryString["id"] != null && (Session["hid_ledger_ids"].ToString() != null && Session["TaxID"].ToString() != null))
                {
                    // The decrypted query-string id goes into hid_Accountid. The tax expense
                    // lookup can later overwrite this field with the account_ID column.
                    hid_Accountid.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    hid_led_id.Value = Session["hid_ledger_ids"].ToString();
                    hid_tax_id.Value = Session["TaxID"].ToString();
                    // Loads the saved account row for this tax entity. If hid_tax_act_id is still
                    // empty, TaxAct_GetAll sends '%' for the account id, and the row is found by
                    // the tax entity id.
                    TaxAct_GetAll();
                }
                else
                {
                    // New-record path. It reads different session keys (hid_ledger_id and
                    // hid_taxes_id) from the edit path. btn_cancel_Click writes hid_ledger_id back
                    // before leaving.
                    hid_led_id.Value = Session["hid_ledger_id"].ToString();
                    hid_tax_id.Value = Session["hid_taxes_id"].ToString();
                }
            }

        }

        #endregion

        #region "Buttons"

        /// <summary>
        /// An empty hid_tax_act_id means no row exists yet, so the record is inserted; otherwise it
        /// is updated. Because TaxAct_DML stores the returned id in hid_tax_act_id, a second click
        /// after an insert takes the update branch.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_tax_act_id.Value == "")
            {
                // Both the ledger id and the tax entity id must be present. They become
                // @LEDGER_ID, @TAX_ACCOUNT_ENTITY_ID and @TAX_ID in the save.
                if (hid_led_id.Value != "" && hid_tax_id.Value != "")
                {
                    // Insert comes first and the reload second, so that TaxAct_GetAll can use the
                    // id the insert returned and refill every text box with the stored
                    // descriptions.
                    TaxAct_DML("I");
                    TaxAct_GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    // On success the error panel is hidden and the message panel shows the shared
                    // save text from Global.
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Ledger is required...!";
                }
            }
            else if (hid_tax_act_id.Value != "")
            {
                // The same key check as the insert branch, applied before an update.
                if (hid_led_id.Value != "" && hid_tax_id.Value != "")
                {
                    // Update with the current hid_tax_act_id, followed by a reload so the controls
                    // show what the procedure stored.
                    TaxAct_DML("U");
                    TaxAct_GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_msg.Text = "Employee is required...!";
                }
            }
        }

        /// <summary>
        /// Returns to the parent Taxes page. The ledger id goes back into the session under
        /// hid_ledger_id, and the tax id goes back encrypted in the query string, which is how that
        /// page is reached again.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Session["hid_ledger_id"] = hid_led_id.Value.ToString();
            Response.Redirect("Taxes.aspx" + "?id=" + Global.Encrypt(hid_tax_id.Value));

        }

        #endregion "Buttons"

        #region "LOV"

        /// <summary>
        /// Lookup pattern shared by every btn_lov handler. Query the code combinations, store the
        /// DataSet and a map from client control id to column position in the session, then open
        /// the popup, passing the two session key names. With this two-column query, position 1
        /// (CODE_COMBINATION_ID) goes to hid_operatingunit and position 2 (DESCRIPTION) goes to
        /// txt_operatingunit.
        /// </summary>
        protected void btn_lov_operatingunit_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            #region "SQL"
            String qry = @"Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            #endregion

            string link_page, script_text;
            // With no rows, only lov_ds is replaced. lov_rtn_info keeps whatever an earlier lookup
            // stored, or stays absent.
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new
                Dictionary<string, int>();
                rtn_info.Add(hid_operatingunit.ClientID, 1);
                rtn_info.Add(txt_operatingunit.ClientID, 2);
                // All lookups use the same two session keys, so the popup always reads the data
                // from the most recent lookup click.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            link_page = "/Lov/lov.aspx";
            // The popup gets the names of the session keys, not the data itself. The same window
            // name means a later lookup reuses an open popup window.
            script_text = "window.open('" + link_page + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script is written straight into the response, so it runs when the browser
            // renders the postback result.
            Response.Write("<script language=javascript>" + script_text + "</script>");
        }

        /// <summary>
        /// Tax expense lookup. It is limited to rows whose account_Type is 'Expenses' and returns
        /// three columns, so the positions shift compared with the two-column lookups.
        /// </summary>
        protected void btn_lov_taxexpense_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            #region "SQL"
            String qry = @"Select CODE_COMBINATION_ID,account_ID,DESCRIPTION From GL_CODE_COMBINATIONS where account_Type = 'Expenses'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            #endregion

            string link_page, script_text;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_taxexpense.ClientID, 1);
                // In this three-column query, position 3 is DESCRIPTION, so the text box shows the
                // description while hid_taxexpense gets the CODE_COMBINATION_ID that TaxAct_DML
                // sends as @TAX_ACCOUNT_CCID.
                rtn_info.Add(txt_taxexpense.ClientID, 3);
                // Column position 2 is account_ID from this query. It is copied into
                // hid_Accountid, the same field Page_Load fills from the decrypted query-string
                // id.
                rtn_info.Add(hid_Accountid.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            link_page = "/Lov/lov.aspx";
            script_text = "window.open('" + link_page + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script_text + "</script>");
        }

        protected void btn_lov_interimtax_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            #region "SQL"
            String qry = @"Select CODE_COMBINATION_ID,account_ID,DESCRIPTION From GL_CODE_COMBINATIONS where account_Type = 'Liabilities'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            #endregion

            string link_page, script_text;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new
                Dictionary<string, int>();
                rtn_info.Add(hid_interimtax.ClientID, 1);
                rtn_info.Add(txt_interimtax.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            link_page = "/Lov/lov.aspx";
            script_text = "window.open('" + link_page + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script_text + "</script>");
        }

        protected void btn_lov_liability_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            #region "SQL"
            String qry = @"Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            #endregion

            string link_page, script_text;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_liability.ClientID, 1);
                rtn_info.Add(txt_liability.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            link_page = "/Lov/lov.aspx";
            script_text = "window.open('" + link_page + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script_text + "</script>");
        }

        protected void btn_lov_financechargetax_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            #region "SQL"
            String qry = @"Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            #endregion

            string link_page, script_text;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_financechargetax.ClientID, 1);
                rtn_info.Add(txt_financechargetax.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            link_page = "/Lov/lov.aspx";
            script_text = "window.open('" + link_page + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script_text + "</script>");
        }

        protected void btn_lov_earneddiscount_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            #region "SQL"
            String qry = @"Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            #endregion

            string link_page, script_text;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_earneddiscount.ClientID, 1);
                rtn_info.Add(txt_earneddiscount.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            link_page = "/Lov/lov.aspx";
            script_text = "window.open('" + link_page + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script_text + "</script>");
        }

        protected void btn_lov_adjustment_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            #region "SQL"
            String qry = @"Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            #endregion

            string link_page, script_text;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_adjustment.ClientID, 1);
                rtn_info.Add(txt_adjustment.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            link_page = "/Lov/lov.aspx";
            script_text = "window.open('" + link_page + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script_text + "</script>");
        }

        protected void btn_lov_unearneddiscount_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            #region "SQL"
            String qry = @"Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            #endregion

            string link_page, script_text;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_unearneddiscount.ClientID, 1);
                rtn_info.Add(txt_unearneddiscount.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            link_page = "/Lov/lov.aspx";
            script_text = "window.open('" + link_page + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script_text + "</script>");
        }

        protected void btn_lov_expense_earned_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            #region "SQL"
            String qry = @"Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            #endregion

            string link_page, script_text;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_expense_earned.ClientID, 1);
                rtn_info.Add(txt_expense_earned.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            link_page = "/Lov/lov.aspx";
            script_text = "window.open('" + link_page + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script_text + "</script>");
        }

        protected void btn_lov_expense_adjustment_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            #region "SQL"
            String qry = @"Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            #endregion

            string link_page, script_text;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_expense_adjustment.ClientID, 1);
                rtn_info.Add(txt_expense_adjustment.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            link_page = "/Lov/lov.aspx";
            script_text = "window.open('" + link_page + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script_text + "</script>");
        }

        protected void btn_lov_expense_unearned_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            #region "SQL"
            String qry = @"Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            #endregion

            string link_page, script_text;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_expense_unearned.ClientID, 1);
                rtn_info.Add(txt_expense_unearned.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            link_page = "/Lov/lov.aspx";
            script_text = "window.open('" + link_page + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script_text + "</script>");
        }

        protected void btn_lov_expense_finance_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            #region "SQL"
            String qry = @"Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            #endregion

            string link_page, script_text;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_expense_finance.ClientID, 1);
                rtn_info.Add(txt_expense_finance.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            link_page = "/Lov/lov.aspx";
            script_text = "window.open('" + link_page + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script_text + "</script>");
        }
        #endregion

        #endregion

        #region "Data"

        /// <summary>
        /// Builds the full parameter list for SP_DML_SLC_ZX_ACCOUNTS from the hidden fields and the
        /// session, then runs it. dml_type is "I" for insert or "U" for update, as chosen in
        /// btn_save_Click.
        /// </summary>
        protected void TaxAct_DML(string dml_type)
        {
            obj_db = new Database();

            // The length must equal the highest index used plus one. Adding a parameter means
            // growing this array as well as filling a new slot.
            spParam = new SqlParameter[49];
            // Empty on an insert. On an update it holds the id set by the last save or reload.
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
            // The logged-in session id checked in Page_Load is used for the creator, the last
            // updater and the update login.
            spParam[14] = obj_db.dbParameter("@CREATED_BY", Session["s_id"].ToString(), "Int32", "In");
            // The timestamp is passed as text in the server's current culture format, not as a
            // DateTime value.
            spParam[15] = obj_db.dbParameter("@CREATION_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[16] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["s_id"].ToString(), "Int32", "In");
            spParam[17] = obj_db.dbParameter("@LAST_UPDATE_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[18] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            // Columns the form does not capture are passed the text form of DBNull, with the Int32
            // type still declared.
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
            // The tax entity id is sent twice, here and as @TAX_ID below. TaxAct_GetAll also
            // filters by this same value.
            spParam[39] = obj_db.dbParameter("@TAX_ACCOUNT_ENTITY_ID", hid_tax_id.Value, "Int32", "In");
            spParam[40] = obj_db.dbParameter("@LEDGER_ID", hid_led_id.Value, "Int32", "In");
            spParam[41] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParam[42] = obj_db.dbParameter("@INTERNAL_ORGANIZATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            // The "I" or "U" flag passed in from btn_save_Click.
            spParam[43] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            // Declared as an output parameter. Its value is not read from spParam in this page.
            spParam[44] = obj_db.dbParameter("@Pout", "", "Int32", "Out");
            spParam[45] = obj_db.dbParameter("@FORM_TYPE", "TTA", "String", "In");
            spParam[46] = obj_db.dbParameter("@TAX_ID", hid_tax_id.Value, "Int32", "In");
            spParam[47] = obj_db.dbParameter("@TAX_JURISDICTION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[48] = obj_db.dbParameter("@TAX_RATE_ID", Convert.DBNull.ToString(), "Int32", "In");
            // The string the call returns becomes the current account id, which switches later
            // saves to the update branch and lets TaxAct_GetAll fetch by id.
            hid_tax_act_id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_ZX_ACCOUNTS", spParam, 48);

        }

        /// <summary>
        /// Fetches the account row for the current tax entity and copies only the first row into
        /// the form. Each code combination id goes into its hidden field and the matching
        /// description into its text box. The same pairs are what TaxAct_DML later reads back.
        /// </summary>
        protected void TaxAct_GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            // Declared as a String so that '%' can stand in when no account id is held yet;
            // otherwise the stored id is sent as text.
            spParam[0] = obj_db.dbParameter("@TAX_ACCOUNT_ID", hid_tax_act_id.Value == "" ? "%" : hid_tax_act_id.Value, "String", "In");
            spParam[1] = obj_db.dbParameter("@TAX_ACCOUNT_ENTITY_ID", hid_tax_id.Value, "Int32", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_ACCOUNTS", spParam);
            // With no rows, every control keeps its current value, so a first visit with no saved
            // record leaves the form blank.
            if (ds.Tables[0].Rows.Count > 0)
            {
                hid_taxexpense.Value = ds.Tables[0].Rows[0]["TAX_ACCOUNT_CCID"].ToString();
                // The ledger from the row goes into hid_Ledger. The save still sends hid_led_id,
                // which comes from the session.
                hid_Ledger.Value = ds.Tables[0].Rows[0]["LEDGER_ID"].ToString();
                // Refreshing the account id here means an edit-mode first load leaves
                // hid_tax_act_id set, so the next save takes the update branch.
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
            }
        }

        #endregion
    }
}
