/*
 * Runs the web page for entering and editing one general-ledger journal: a header form plus an
 * editable grid of debit and credit lines. On the first request it fills the lookup dropdowns. If
 * the query string carries an encrypted id, it loads that header and its lines; otherwise it shows
 * one blank line. Between postbacks the grid rows live in a DataTable kept in ViewState under
 * "dt_gl", and the add and delete handlers copy control values back into that table before
 * rebinding. Saving sends the header through one stored procedure, then each line through another.
 * The header call writes the new header id into hid_journal, and every line call reads it, so the
 * header must be written first. Posting, reversing, payroll rollback and PDF voucher printing each
 * have their own button handler.
 */
using System;
using System.IO;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;

namespace HRMS
{
    public partial class Journal : System.Web.UI.Page
    {
        /// <summary>
        /// Database helper. Each method assigns a fresh instance before use, so no connection or
        /// command state passes from one method to the next.
        /// </summary>
        Database db_obj;
        /// <summary>
        /// Parameter array. Each method reallocates it, sized to the exact number of parameters its
        /// stored procedure expects.
        /// </summary>
        SqlParameter[] spParam;
        /// <summary>
        /// Shared result holder. Almost every query method overwrites it, so its contents are only
        /// meaningful right after the call that filled it.
        /// </summary>
        DataSet ds;
        /// <summary>
        /// Set only during the first load. A new Page instance handles each request, so on
        /// postbacks this field is default(DateTime); the methods that need a date parse their own
        /// local copy from txt_effective_date.
        /// </summary>
        DateTime date;
        /// <summary>
        /// Static field: one value shared by every request and user in the application domain. Each
        /// Page_Load overwrites it with the current ledger selection.
        /// </summary>
        public static string ledger;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Both session keys are needed later: u_id as the user for audit parameters and s_id
            // as the login id. Response.Redirect(string) ends the response, so nothing below runs
            // for an expired session.
            if ((Session["s_id"] == null) || (Session["u_id"] == null))//if session time out redirect to login page
            {
                Response.Redirect("/Login1.aspx");
            }
            // Runs only on the first GET. After that, the bound lists and text values survive
            // postbacks through ViewState.
            if (!IsPostBack)//Intial page load... meaning page refreshed only once
            {
                // Global.GetSysDate must return yyyy-MM-dd text or ParseExact throws. The value is
                // shown as dd-MM-yyyy, the format every later ParseExact in this class expects.
                date = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", CultureInfo.InvariantCulture);

                txt_effective_date.Text = date.ToString("dd-MM-yyyy");
                // The lists are bound before GetAll because GetAll assigns SelectedValue on them,
                // and that setter throws ArgumentOutOfRangeException when the value is not yet in
                // the list.
                BindCategory();
                BindSource();
                // Besides the ledger list, this stores the period set of the first ledger row in
                // hid_pr_set_id, which both period lookups filter on.
                bind_ledger();
                // txt_currency is still empty here, so the filter drops only blank codes and every
                // other currency is listed, including the ledger's own.
                BindCurrency();
                BindConvo_Type();
                // Builds the account-segment repeater. Its order fixes the order of segments that
                // get_rptr_ddl_value joins with hyphens.
                get_add_fields_Cost();
                BindBatch();
                // Edit mode. Both id and date arrive encrypted and are decrypted with the Global
                // helpers.
                if (Request.QueryString["id"] != null)
                {
                    hid_journal.Value = Global.Decrypt(Request.QueryString["id"]);
                    // A missing "date" key makes ToString throw on null. The decrypted text must
                    // be dd-MM-yyyy or ParseExact throws.
                    date = DateTime.ParseExact(Global.Decrypt(Request.QueryString["date"].ToString()), "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    txt_effective_date.Text = date.ToString("dd-MM-yyyy");

                    // Order matters. GetAll selects the saved ledger, Get_Currency_Data reads that
                    // selection to find the ledger's base currency, and HideDfltCurr then compares
                    // the journal's currency with it.
                    GetAll();
                    Get_Currency_Data();
                    HideDfltCurr();
                }
                // In edit mode GetAll has already bound the saved lines, so the totals reflect
                // them. For a new journal the grid has no rows yet and both totals become 0.00.
                Sum();//t get Sum balance over leoad
                // Rebinds the lines and refreshes ViewState "dt_gl". For a new journal this adds
                // the single blank input row.
                GetAllDtl();
                // Overrides whatever GetAll put in the box from DEFAULT_EFFECTIVE_DATE, so the
                // query-string date (or the system date) is what shows.
                txt_effective_date.Text = date.ToString("dd-MM-yyyy");

            }
            // Runs on every request, postbacks included, so the static field tracks the most
            // recent selection of whichever request ran last.
            ledger = ddl_ledger.SelectedValue;
            DisableFields();
            // Every request sets the Debit/Credit column captions to the active currency code, for
            // example "Debit(USD)".
            BindCurrInGridHeader();
        }

        /// <summary>
        /// Turns any value into a T-SQL string literal by doubling embedded quotes and wrapping it
        /// in single quotes; null becomes ''. For example O'Neil becomes 'O''Neil'. It is also used
        /// for ids compared with numeric columns, which SQL Server converts implicitly.
        /// </summary>
        private static string SqlStr(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

        /// <summary>
        /// Runs when a loaded journal's stored currency (hid_fr_cur) differs from the ledger's base
        /// currency. It switches the form to foreign-currency mode: selects that currency, hides
        /// the base-currency label and box, and shows the currency panel with its reset link. When
        /// the two match, the default display stays. Setting SelectedValue throws if the code is
        /// not in ddl_curr.
        /// </summary>
        private void HideDfltCurr()
        {
            if(hid_fr_cur.Value!=txt_currency.Text)
            {
                ddl_curr.SelectedValue = hid_fr_cur.Value;
                lbl_cur.Attributes.Add("style", "display:none");
                txt_currency.Attributes.Add("style", "display:none");

                curr.Attributes.Add("style", "display:block");
                div_chng_cur.Attributes.Add("style", "display:none");
                div_rst_cur.Attributes.Add("style", "display:block");
            }
        }
        private void DisableFields()
        {
            foreach (GridViewRow row in GridView1.Rows)
            {
                TextBox ins = (TextBox)row.FindControl("txt_acc");
            }
        }
        /// <summary>
        /// Same display switch as HideDfltCurr, without selecting a value. The currency-change and
        /// rate-lookup handlers call it so the foreign-currency panel stays open after their
        /// postback.
        /// </summary>
        private void Visible_Div_Currency()
        {
            curr.Attributes.Add("style", "display:block");
            div_chng_cur.Attributes.Add("style", "display:none");
            div_rst_cur.Attributes.Add("style", "display:block");

            txt_currency.Attributes.Add("style", "display:none");
            lbl_cur.Attributes.Add("style", "display:none");

        }
        /// <summary>
        /// Builds the voucher number "JV-&lt;yymm&gt;-&lt;nnnn&gt;" into txt_control_total, which
        /// DML later sends as EXTERNAL_REFERENCE.
        /// </summary>
        private void Generate_V_Code(string yearmonth)
        {
            db_obj = new Database();
            ds = new DataSet();
            // For every header the query takes the text after the last '-' (REVERSE plus CHARINDEX
            // find it), takes the maximum over all headers, adds 10001 and keeps the right four
            // characters. A maximum suffix of 0042 gives 10043, so "0043". An empty table gives
            // isnull '0' → 10001 → "0001". The counter runs across all headers, not per month.
            ds = db_obj.Local_GetDataSet("select right(10001+ isnull(max(SUBSTRING(EXTERNAL_REFERENCE, LEN(EXTERNAL_REFERENCE) - CHARINDEX('-',REVERSE(EXTERNAL_REFERENCE)) + 2  , LEN(EXTERNAL_REFERENCE))),'0'),4) as EXTERNAL_REFERENCE  FROM gl_je_headers");

            txt_control_total.Text = "JV-" + yearmonth + "-" + ds.Tables[0].Rows[0]["EXTERNAL_REFERENCE"];
        }
        /// <summary>
        /// Fills the ledger list. Index 0 is a placeholder with value "", so handlers treat
        /// SelectedIndex &gt; 0 as a real choice. With no rows the list holds only a "No Data
        /// Found." item.
        /// </summary>
        private void bind_ledger()
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                    ds = db_obj.Local_GetDataSet(@"select LDGER_ID as id,LEDGER_NAME as [desc],PERIOD_SET_NAME from GL_ACCOUNTING_SETUP");
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row's period set is kept. BindPeriod and
                        // btn_lov_per_Click compare it to PERIOD_SET_ID.
                        hid_pr_set_id.Value = ds.Tables[0].Rows[0]["PERIOD_SET_NAME"].ToString();
                        ddl_ledger.DataSource = ds;
                        ddl_ledger.DataValueField = "id";
                        ddl_ledger.DataTextField = "desc";
                        ddl_ledger.DataBind();
                        ListItem liSel = new ListItem("---- Select ----", "");
                        ddl_ledger.Items.Insert(0, liSel);

                    }
                    else   //if DataTable doesnt contains rows...
                    {
                        ListItem liSel = new ListItem("No Data Found.", "");
                        ddl_ledger.Items.Insert(0, liSel);
                    }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace and sends the error up to Page_Load.
                throw;
            }

        }

        /// <summary>
        /// Reads the base currency of the selected ledger into txt_currency. With no match, the box
        /// keeps its previous text.
        /// </summary>
        private void Get_Currency_Data()
        {
            db_obj = new Database();
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet("select c.CURRENCY_CODE from FND_CURRENCIES as c inner join GL_ACCOUNTING_SETUP as a on a.CURRENCY_CODE=c.CURRENCY_CODE where a.LDGER_ID=" + SqlStr(ddl_ledger.SelectedValue));
            if (ds.Tables[0].Rows.Count > 0)
            {

                txt_currency.Text = ds.Tables[0].Rows[0]["CURRENCY_CODE"].ToString();
            }

        }
        /// <summary>
        /// Lists every currency except the base one so a foreign currency can be chosen. DataBind
        /// replaces the existing items. With no rows the method leaves the list as it was.
        /// </summary>
        private void BindCurrency()
        {
            db_obj = new Database();
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet("select CURRENCY_CODE from FND_CURRENCIES where CURRENCY_CODE!=" + SqlStr(txt_currency.Text));
            if (ds.Tables[0].Rows.Count > 0)
            {                
                ddl_curr.DataTextField = "CURRENCY_CODE";               
                ddl_curr.DataValueField = "CURRENCY_CODE";
                ddl_curr.DataSource = ds;
                ddl_curr.DataBind();
                ListItem liSel = new ListItem("---- Select ----", "");
                ddl_curr.Items.Insert(0, liSel);
            }

        }
        /// <summary>
        /// Batch list. The id ends up in the header's JE_BATCH_ID, and GetAll selects it when
        /// loading.
        /// </summary>
        private void BindBatch()
        {
            db_obj = new Database();
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet("select je_batch_id as id,name as [desc] from GL_JE_BATCHES");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_batch.DataTextField = "desc";
                ddl_batch.DataValueField = "id";
                ddl_batch.DataSource = ds;
                ddl_batch.DataBind();
                ListItem liSel = new ListItem("---- Select ----", "");
                ddl_batch.Items.Insert(0, liSel);
            }

        }

        /// <summary>
        /// Conversion-type list. The id is saved as CURRENCY_CONVERSION_TYPE and restored by
        /// GetAll, which maps a stored "0" to the placeholder.
        /// </summary>
        private void BindConvo_Type()
        {
            db_obj = new Database();
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet(@"select CONVERSION_TYPE as id,USER_CONVERSION_TYPE as [desc] from GL_DAILY_CONVERSION_TYPES");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "desc";
                ddl_type.DataValueField = "id";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
                ListItem liSel = new ListItem("---- Select ----", "");
                ddl_type.Items.Insert(0, liSel);
            }
        }
        /// <summary>
        /// Loads the lines of the current header (hid_journal, with "%" passed as the line id) into
        /// the grid. The table is stored as ViewState "dt_gl", which AddNewRowToGrid, lnk_dlt_Click
        /// and btn_rev_Click read back.
        /// </summary>
        private void GetAllDtl()
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = db_obj.dbParameter("@ID", hid_journal.Value, "String", "In");
            spParam[1] = db_obj.dbParameter("@DTL_ID", "%", "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GETALL_GL_JE_DETAIL", spParam);
            if (hid_journal.Value == "")
            {
                // New journal: one row with every column DBNull, so the grid renders one empty
                // input line.
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView1.DataSource = ds;
            GridView1.DataBind();
            ViewState["dt_gl"] = ds.Tables[0];
        }
        #region get lov category
        /// <summary>
        /// Journal-category list with a "" placeholder at index 0. The id is saved as JE_CATEGORY.
        /// </summary>
        private void BindCategory()
        {
            db_obj = new Database();
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet("select JE_CATEGORY_ID as id,JE_CATEGORY_NAME as [desc] from GL_JE_CATEGORIES");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_cat.DataValueField = "id";
                ddl_cat.DataTextField = "desc";
                ddl_cat.DataSource = ds.Tables[0];
                ddl_cat.DataBind();
                ListItem liSel = new ListItem("---- Select ----", "");
                ddl_cat.Items.Insert(0, liSel);

            }


        }
        #endregion

        /// <summary>
        /// Loads the header whose id is in hid_journal, passing a date window from the effective
        /// date up to now, and copies its columns into the form. It then rebinds the lines and sets
        /// which action buttons show. When no row comes back, the form is left untouched.
        /// </summary>
        private void GetAll()//GET VALUES FROM QUERY
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[3];
            string date_from = Global.DMYtoYMD(txt_effective_date.Text);
            spParam[0] = db_obj.dbParameter("@JE_HEADER_ID",hid_journal.Value,"String","In");
            spParam[1] = db_obj.dbParameter("@DATE_FROM", date_from, "DateTime", "In");
            // DateTime.Now.ToString() uses the server culture's format. The helper receives it as
            // a DateTime-typed parameter.
            spParam[2] = db_obj.dbParameter("@DATE_TO", DateTime.Now.ToString(), "DateTime", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GET_GL_JE_HEADERS",spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_journal.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                txt_desc.Text= ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                // Each SelectedValue assignment needs the stored id to exist in the list bound
                // during the first load, otherwise it throws.
                ddl_ledger.SelectedValue= ds.Tables[0].Rows[0]["LEDGER_ID"].ToString();
                ddl_cat.SelectedValue = ds.Tables[0].Rows[0]["JE_CATEGORY"].ToString();
                ddl_source.SelectedValue = ds.Tables[0].Rows[0]["JE_SOURCE"].ToString();
                txt_period.Text = ds.Tables[0].Rows[0]["PERIOD_NAME"].ToString();
                txt_date.Text= ds.Tables[0].Rows[0]["CURRENCY_CONVERSION_DATE"].ToString();
                // A stored conversion type of "0" means none, so the placeholder is selected
                // instead.
                ddl_type.SelectedValue = ds.Tables[0].Rows[0]["CURRENCY_CONVERSION_TYPE"].ToString() =="0"?"": ds.Tables[0].Rows[0]["CURRENCY_CONVERSION_TYPE"].ToString();
                txt_rate.Text= ds.Tables[0].Rows[0]["CURRENCY_CONVERSION_RATE"].ToString();
                // The journal's own currency. HideDfltCurr compares it with the ledger currency to
                // decide whether to show foreign-currency mode.
                hid_fr_cur.Value = ds.Tables[0].Rows[0]["CURRENCY_CODE"].ToString();
                txt_status.Text= ds.Tables[0].Rows[0]["STATUS"].ToString();
                // The DBNull check prevents Convert.ToDateTime from failing on an unset date. When
                // a date is stored, it replaces the box text as dd-MM-yyyy.
                if (ds.Tables[0].Rows[0]["DEFAULT_EFFECTIVE_DATE"] != DBNull.Value)
                {
                    txt_effective_date.Text = Convert.ToDateTime(ds.Tables[0].Rows[0]["DEFAULT_EFFECTIVE_DATE"]).ToString("dd-MM-yyyy");
                }
                txt_tax.Text= ds.Tables[0].Rows[0]["TAX_STATUS_CODE"].ToString();
                txt_doc_no.Text= ds.Tables[0].Rows[0]["DOC_SEQUENCE_VALUE"].ToString();
                // The voucher number is kept in txt_control_total, both after loading and after
                // Generate_V_Code.
                txt_control_total.Text = ds.Tables[0].Rows[0]["EXTERNAL_REFERENCE"].ToString();
                // Read as "Yes"/"No" text. The button rules below and DML's BALANCED_JE_FLAG
                // mapping compare against those words.
                hid_post.Value= ds.Tables[0].Rows[0]["BALANCED_JE_FLAG"].ToString();
                hid_payroll.Value= ds.Tables[0].Rows[0]["PAYROLL_ID"].ToString();
                 ddl_batch.SelectedValue = ds.Tables[0].Rows[0]["JE_BATCH_ID"].ToString();
                string parent_je_id = ds.Tables[0].Rows[0]["PARENT_JE_HEADER_ID"].ToString();

                string isrev_chk = ds.Tables[0].Rows[0]["REV_CHK"].ToString();

                // Rebinds the lines only after hid_journal is set, so the detail procedure
                // receives the loaded id.
                GetAllDtl();

                // These checks run in order, so later ones override earlier ones. Posted: save and
                // rollback hidden, reverse shown. A reversal (parent id not "0") never offers
                // reverse. Rollback shows only for an unposted payroll journal that is not a
                // reversal. Unposted: post shown, reverse hidden. REV_CHK "Y" hides reverse.
                // Example: posted, parent "0", REV_CHK "N" → only reverse stays visible among
                // these.
                if (hid_post.Value == "Yes")
                {
                    btn_save.Visible = false;
                    btn_roll_bck.Visible = false;
                    btn_rev.Visible = true;
                }
                if (parent_je_id != "0")
                {
                    btn_rev.Visible = false;
                }
                if (hid_payroll.Value != "" && hid_post.Value== "No" && parent_je_id == "0")
                {
                    btn_roll_bck.Visible = true;
                }
                if(hid_post.Value=="No")
                {
                    btn_post.Visible = true;
                    btn_rev.Visible = false;
                }
                if(isrev_chk=="Y")
                {
                    btn_rev.Visible = false;
                }

            }
        }
        #region get lov source
        /// <summary>
        /// Source list. Unlike bind_ledger, a failure here is shown in the error panel instead of
        /// being rethrown.
        /// </summary>
        private void BindSource()
        {
            try
            {
                db_obj = new Database();
                ds = new DataSet();
                ds = db_obj.Local_GetDataSet("select je_source_id as id,je_source_name as [desc] from GL_JE_SOURCES");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_source.DataValueField = "id";
                    ddl_source.DataTextField = "desc";
                    ddl_source.DataSource = ds.Tables[0];
                    ddl_source.DataBind();
                    ListItem liSel = new ListItem("---- Select ----", "");
                    ddl_source.Items.Insert(0, liSel);

                }
            }
            catch (Exception x)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = x.Message;
            }

        }
        #endregion 

        /// <summary>
        /// Index 0 (placeholder) shows the base currency and a positive index shows the chosen
        /// foreign code, e.g. "Credit(EUR)". An empty list (index -1) changes neither caption.
        /// </summary>
        private void BindCurrInGridHeader()
        {
            if (ddl_curr.SelectedIndex == 0)
            {
                Label dbt = GridView1.HeaderRow.FindControl("dbt") as Label;
                Label crdt = GridView1.HeaderRow.FindControl("crdt") as Label;
                dbt.Text = "Debit" + "(" + txt_currency.Text + ")";
                crdt.Text = "Credit" + "(" + txt_currency.Text + ")";
            }
            else if(ddl_curr.SelectedIndex > 0)
            {
                Label dbt = GridView1.HeaderRow.FindControl("dbt") as Label;
                Label crdt = GridView1.HeaderRow.FindControl("crdt") as Label;
                dbt.Text = "Debit" + "(" + ddl_curr.SelectedValue + ")";
                crdt.Text = "Credit" + "(" + ddl_curr.SelectedValue + ")";
            }


        }

        #region DML FOR HEADER
        /// <summary>
        /// Writes the header through SP_DML_GL_JE_HEADERS, with dml "I" to insert or "U" to update.
        /// Most of the 90 parameters are fixed defaults. The value returned for the output
        /// parameter at index 88 goes into hid_journal, so after an insert the lines that follow
        /// attach to the new header. On an exception the message is shown and hid_journal keeps its
        /// old value.
        /// </summary>
        private void DML(string dml)
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[90];
                // The box must hold dd-MM-yyyy. It is converted to yyyy-MM-dd text, which feeds
                // every DateTime parameter below.
                DateTime date = DateTime.ParseExact(txt_effective_date.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                string effective_date = date.ToString("yyyy-MM-dd");
                spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", hid_journal.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[2] = db_obj.dbParameter("@LEDGER_ID", ddl_ledger.SelectedValue, "Int32", "In");
                spParam[3] = db_obj.dbParameter("@JE_CATEGORY", ddl_cat.SelectedValue, "String", "In");
                spParam[4] = db_obj.dbParameter("@JE_SOURCE", ddl_source.SelectedValue, "String", "In");
                spParam[5] = db_obj.dbParameter("@PERIOD_NAME", txt_period.Text, "String", "In");
                spParam[6] = db_obj.dbParameter("@NAME", txt_journal.Text, "String", "In");
                // The chosen foreign currency when one is selected, otherwise the ledger's base
                // currency.
                spParam[7] = db_obj.dbParameter("@CURRENCY_CODE", ddl_curr.SelectedIndex > 0 ? ddl_curr.SelectedValue : txt_currency.Text, "String", "In");
                spParam[8] = db_obj.dbParameter("@STATUS", txt_status.Text, "String", "In");
                spParam[9] = db_obj.dbParameter("@DATE_CREATED", effective_date, "DateTime", "In");
                spParam[10] = db_obj.dbParameter("@ACCRUAL_REV_FLAG", "", "String", "In");
                spParam[11] = db_obj.dbParameter("@MULTI_BAL_SEG_FLAG", "", "String", "In");
                spParam[12] = db_obj.dbParameter("@ACTUAL_FLAG","", "String", "In");
                spParam[13] = db_obj.dbParameter("@DEFAULT_EFFECTIVE_DATE", effective_date, "DateTime", "In");
                spParam[14] = db_obj.dbParameter("@TAX_STATUS_CODE", txt_tax.Text, "String", "In");
                spParam[15] = db_obj.dbParameter("@CONVERSION_FLAG", "", "String", "In");
                spParam[16] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[17] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[18] = db_obj.dbParameter("@ENCUMBRANCE_TYPE_ID", "0", "Int32", "In");
                spParam[19] = db_obj.dbParameter("@BUDGET_VERSION_ID", "", "Int32", "In");
                // "" or "No" becomes "N" and anything else becomes "Y". A new journal therefore
                // starts as "N", the state btn_post_Click looks for.
                spParam[20] = db_obj.dbParameter("@BALANCED_JE_FLAG", hid_post.Value=="" ?"N": hid_post.Value == "No" ? "N" : "Y", "String", "In");
                spParam[21] = db_obj.dbParameter("@BALANCING_SEGMENT_VALUE", "", "String", "In");
                spParam[22] = db_obj.dbParameter("@JE_BATCH_ID", ddl_batch.SelectedValue, "Int32", "In");
                spParam[23] = db_obj.dbParameter("@FROM_RECURRING_HEADER_ID","0", "Int32", "In");
                spParam[24] = db_obj.dbParameter("@UNIQUE_DATE", "", "String", "In");
                spParam[25] = db_obj.dbParameter("@EARLIEST_POSTABLE_DATE", effective_date, "DateTime", "In");
                spParam[26] = db_obj.dbParameter("@POSTED_DATE", effective_date, "DateTime", "In");
                spParam[27] = db_obj.dbParameter("@ACCRUAL_REV_EFFECTIVE_DATE",effective_date, "DateTime", "In");
                spParam[28] = db_obj.dbParameter("@ACCRUAL_REV_PERIOD_NAME","", "String", "In");
                spParam[29] = db_obj.dbParameter("@ACCRUAL_REV_STATUS","", "String", "In");
                spParam[30] = db_obj.dbParameter("@ACCRUAL_REV_JE_HEADER_ID","0", "Int32", "In");
                spParam[31] = db_obj.dbParameter("@ACCRUAL_REV_CHANGE_SIGN_FLAG", "", "String", "In");
                spParam[32] = db_obj.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
                spParam[33] = db_obj.dbParameter("@CONTROL_TOTAL","0", "Int32", "In");
                // Strips thousands separators and the literal ".00" from the formatted totals:
                // "1,250.00" becomes "1250". The same debit and credit totals fill both the
                // entered and the accounted running totals; no conversion rate is applied here.
                spParam[34] = db_obj.dbParameter("@RUNNING_TOTAL_DR", txt_dr.Text.Replace(",","").Replace(".00",""), "Double", "In");
                spParam[35] = db_obj.dbParameter("@RUNNING_TOTAL_CR", txt_cr.Text.Replace(",", "").Replace(".00", ""), "Double", "In");
                spParam[36] = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_DR", txt_dr.Text.Replace(",", "").Replace(".00", ""), "Double", "In");
                spParam[37] = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_CR", txt_cr.Text.Replace(",", "").Replace(".00", ""), "Double", "In");
                spParam[38] = db_obj.dbParameter("@CURRENCY_CONVERSION_RATE", txt_rate.Text, "Double", "In");
                spParam[39] = db_obj.dbParameter("@CURRENCY_CONVERSION_TYPE",ddl_type.SelectedValue, "String", "In");
                spParam[40] = db_obj.dbParameter("@CURRENCY_CONVERSION_DATE", effective_date, "DateTime", "In");
                // The voucher number, either generated by Generate_V_Code for a new journal or
                // loaded by GetAll.
                spParam[41] = db_obj.dbParameter("@EXTERNAL_REFERENCE",txt_control_total.Text, "String", "In");
                spParam[42] = db_obj.dbParameter("@PARENT_JE_HEADER_ID","0", "Int32", "In");
                spParam[43] = db_obj.dbParameter("@REVERSED_JE_HEADER_ID", "0", "Int32", "In");
                spParam[44] = db_obj.dbParameter("@ORIGINATING_BAL_SEG_VALUE", "", "String", "In");
                spParam[45] = db_obj.dbParameter("@INTERCOMPANY_MODE", "0", "Int32", "In");
                spParam[46] = db_obj.dbParameter("@DR_BAL_SEG_VALUE", "", "String", "In");
                spParam[47] = db_obj.dbParameter("@CR_BAL_SEG_VALUE", "", "String", "In");
                // Extra header attributes come from the add_info repeater by field name. A name
                // with no matching row yields "".
                spParam[48] = db_obj.dbParameter("@ATTRIBUTE1", get_repeater_field_value("ATTRIBUTE1"), "String", "In");
                spParam[49] = db_obj.dbParameter("@ATTRIBUTE2", get_repeater_field_value("ATTRIBUTE2"), "String", "In");
                spParam[50] = db_obj.dbParameter("@ATTRIBUTE3", get_repeater_field_value("ATTRIBUTE3"), "String", "In");
                spParam[51] = db_obj.dbParameter("@ATTRIBUTE4", get_repeater_field_value("ATTRIBUTE4"), "String", "In");
                spParam[52] = db_obj.dbParameter("@ATTRIBUTE5", get_repeater_field_value("ATTRIBUTE5"), "String", "In");
                spParam[53] = db_obj.dbParameter("@ATTRIBUTE6", get_repeater_field_value("ATTRIBUTE6"), "String", "In");
                spParam[54] = db_obj.dbParameter("@ATTRIBUTE7", get_repeater_field_value("ATTRIBUTE7"), "String", "In");
                spParam[55] = db_obj.dbParameter("@ATTRIBUTE8", get_repeater_field_value("ATTRIBUTE8"), "String", "In");
                spParam[56] = db_obj.dbParameter("@ATTRIBUTE9", get_repeater_field_value("ATTRIBUTE9"), "String", "In");
                spParam[57] = db_obj.dbParameter("@ATTRIBUTE10", get_repeater_field_value("ATTRIBUTE10"), "String", "In");
                spParam[58] = db_obj.dbParameter("@CONTEXT", "", "String", "In");
                spParam[59] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY","", "String", "In");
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
                spParam[71] = db_obj.dbParameter("@CONTEXT2","", "String", "In");
                spParam[72] = db_obj.dbParameter("@DOC_SEQUENCE_ID", "0", "Int32", "In");
                // Document number text sent as an Int32 parameter.
                spParam[73] = db_obj.dbParameter("@DOC_SEQUENCE_VALUE", txt_doc_no.Text, "Int32", "In");
                spParam[74] = db_obj.dbParameter("@JGZZ_RECON_CONTEXT", "", "String", "In");
                spParam[75] = db_obj.dbParameter("@JGZZ_RECON_REF", "", "String", "In");
                spParam[76] = db_obj.dbParameter("@REFERENCE_DATE", effective_date, "DateTime", "In");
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
                spParam[87] = db_obj.dbParameter("@PAYROLL_ID",hid_payroll.Value=="" ?"": hid_payroll.Value, "Int32", "In");


                // The index passed to ExecuteSP_GetReturnStringVal below matches this @P_OUT
                // position. The header id that comes back is what the method returns.
                spParam[88] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[89] = db_obj.dbParameter("@DML_TYPE", dml, "String", "In");
                hid_journal.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_HEADERS", spParam, 88);
            }
            catch (Exception x)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = x.Message;
            }
        }
        #endregion
        #region DML FOR DETAIls
        private void DML_dtl(string dml_type, string id, string acc_id, string desc, string debit, string credit, string ledger_id)
        {
            try
            {
                // Same dd-MM-yyyy requirement as DML. The line's effective, invoice, recon and tax
                // dates all use this converted value.
                DateTime date = DateTime.ParseExact(txt_effective_date.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                string effective_date = date.ToString("yyyy-MM-dd");
                db_obj = new Database();
                spParam = new SqlParameter[94];

                spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", hid_journal.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@JE_LINE_NUM", id, "String", "In");
                spParam[2] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[3] = db_obj.dbParameter("@LEDGER_ID", ledger_id, "Int32", "In");
                // An empty account id is sent as "0".
                spParam[4] = db_obj.dbParameter("@CODE_COMBINATION_ID", acc_id == "" ? "0" : acc_id, "String", "In");

                spParam[5] = db_obj.dbParameter("@PERIOD_NAME", txt_period.Text, "String", "In");
                spParam[6] = db_obj.dbParameter("@EFFECTIVE_DATE", effective_date, "DateTime", "In");
                spParam[7] = db_obj.dbParameter("@STATUS", "", "String", "In");

                spParam[8] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[9] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[10] = db_obj.dbParameter("@ENTERED_DR", debit, "Double", "In");
                spParam[11] = db_obj.dbParameter("@ENTERED_CR", credit, "Double", "In");

                // Foreign debit line: accounted debit = entered debit × rate. With debit "100" and
                // rate "3.5", ACCOUNTED_DR is "350" and ACCOUNTED_CR keeps the raw credit.
                if(ddl_curr.SelectedIndex>0  && debit !="")
                {
                    double amt=Convert.ToDouble(debit) * Convert.ToDouble(txt_rate.Text);

                    spParam[12] = db_obj.dbParameter("@ACCOUNTED_DR", amt.ToString(), "Double", "In");
                    spParam[13] = db_obj.dbParameter("@ACCOUNTED_CR", credit, "Double", "In");
                }
                // Foreign credit line: accounted credit = credit × rate, e.g. 200 × 3.5 → 700, and
                // the raw debit is passed through. In base currency both accounted amounts equal
                // the entered ones. The grid handlers disable the opposite box, so a line normally
                // carries only one side.
                if (ddl_curr.SelectedIndex > 0 && credit != "")
                {
                    spParam[12] = db_obj.dbParameter("@ACCOUNTED_DR", debit, "Double", "In");
                    double amt = Convert.ToDouble(credit) * Convert.ToDouble(txt_rate.Text);

                    spParam[13] = db_obj.dbParameter("@ACCOUNTED_CR", amt.ToString(), "Double", "In");
                }
                else if( ddl_curr.SelectedIndex <= 0)
                {
                    spParam[12] = db_obj.dbParameter("@ACCOUNTED_DR", debit, "Double", "In");
                    spParam[13] = db_obj.dbParameter("@ACCOUNTED_CR", credit, "Double", "In");
                }
                spParam[14] = db_obj.dbParameter("@DESCRIPTION",desc, "String", "In");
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

                spParam[43] = db_obj.dbParameter("@INVOICE_DATE", effective_date, "DateTime", "In");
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
                spParam[74] = db_obj.dbParameter("@JGZZ_RECON_DATE_11I", effective_date, "DateTime", "In");
                spParam[75] = db_obj.dbParameter("@JGZZ_RECON_ID_11I", "0", "Int32", "In");
                spParam[76] = db_obj.dbParameter("@JGZZ_RECON_REF_11I", "", "String", "In");
                spParam[77] = db_obj.dbParameter("@JGZZ_RECON_CONTEXT_11I", "", "String", "In");
                spParam[78] = db_obj.dbParameter("@TAXABLE_LINE_FLAG", "", "String", "In");
                spParam[79] = db_obj.dbParameter("@TAX_TYPE_CODE", "", "String", "In");
                spParam[80] = db_obj.dbParameter("@TAX_CODE_ID", "", "Int32", "In");
                spParam[81] = db_obj.dbParameter("@TAX_ROUNDING_RULE_CODE", "", "String", "In");
                spParam[82] = db_obj.dbParameter("@AMOUNT_INCLUDES_TAX_FLAG", "", "String", "In");
                spParam[83] = db_obj.dbParameter("@TAX_DOCUMENT_IDENTIFIER", "", "String", "In");
                spParam[84] = db_obj.dbParameter("@TAX_DOCUMENT_DATE", effective_date, "DateTime", "In");
                spParam[85] = db_obj.dbParameter("@TAX_CUSTOMER_NAME", "", "String", "In");
                spParam[86] = db_obj.dbParameter("@TAX_CUSTOMER_REFERENCE", "", "String", "In");
                spParam[87] = db_obj.dbParameter("@TAX_REGISTRATION_NUMBER", "", "String", "In");
                spParam[88] = db_obj.dbParameter("@TAX_LINE_FLAG", "", "String", "In");
                spParam[89] = db_obj.dbParameter("@TAX_GROUP_ID", "0", "Int32", "In");
                spParam[90] = db_obj.dbParameter("@CO_THIRD_PARTY", "", "String", "In");
                spParam[91] = db_obj.dbParameter("@CO_PROCESSED_FLAG", "", "String", "In");
                spParam[92] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[93] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                id = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_LINES", spParam, 92);
            }
            catch (Exception x)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = x.Message;
            }
        }
        #endregion
        /// <summary>
        /// Builds a reversing header from the current form through the same header procedure. Name
        /// and description get a "RE: " prefix, every date is the system date, the posted flag is
        /// "N", the batch is 0 and the parent id is the current journal. The returned id replaces
        /// hid_journal, so the page then refers to the reversal.
        /// </summary>
        private void DMLForReverse(string dml)
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[90];
                DateTime date = DateTime.ParseExact(txt_effective_date.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                string effective_date = date.ToString("yyyy-MM-dd");
                spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", hid_journal.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[2] = db_obj.dbParameter("@LEDGER_ID", ddl_ledger.SelectedValue, "Int32", "In");
                spParam[3] = db_obj.dbParameter("@JE_CATEGORY", ddl_cat.SelectedValue, "String", "In");
                spParam[4] = db_obj.dbParameter("@JE_SOURCE", ddl_source.SelectedValue, "String", "In");
                spParam[5] = db_obj.dbParameter("@PERIOD_NAME", txt_period.Text, "String", "In");
                // The "RE: " prefix on name and description marks the new header as a reversal.
                spParam[6] = db_obj.dbParameter("@NAME", "RE: "+ txt_journal.Text, "String", "In");
                spParam[7] = db_obj.dbParameter("@CURRENCY_CODE", ddl_curr.SelectedIndex > 0 ? ddl_curr.SelectedValue : txt_currency.Text, "String", "In");
                spParam[8] = db_obj.dbParameter("@STATUS", txt_status.Text, "String", "In");
                // Global.GetSysDate text is used for all DateTime parameters instead of the form's
                // effective date.
                spParam[9] = db_obj.dbParameter("@DATE_CREATED", Global.GetSysDate(), "DateTime", "In");
                spParam[10] = db_obj.dbParameter("@ACCRUAL_REV_FLAG", "", "String", "In");
                spParam[11] = db_obj.dbParameter("@MULTI_BAL_SEG_FLAG", "", "String", "In");
                spParam[12] = db_obj.dbParameter("@ACTUAL_FLAG", "", "String", "In");
                spParam[13] = db_obj.dbParameter("@DEFAULT_EFFECTIVE_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[14] = db_obj.dbParameter("@TAX_STATUS_CODE", txt_tax.Text, "String", "In");
                spParam[15] = db_obj.dbParameter("@CONVERSION_FLAG", "", "String", "In");
                spParam[16] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[17] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[18] = db_obj.dbParameter("@ENCUMBRANCE_TYPE_ID", "0", "Int32", "In");
                spParam[19] = db_obj.dbParameter("@BUDGET_VERSION_ID", "", "Int32", "In");
                // A reversal always starts unposted, so it has to be posted separately.
                spParam[20] = db_obj.dbParameter("@BALANCED_JE_FLAG", "N", "String", "In");
                spParam[21] = db_obj.dbParameter("@BALANCING_SEGMENT_VALUE", "", "String", "In");
                // Batch 0: the reversal is not placed in the original's batch.
                spParam[22] = db_obj.dbParameter("@JE_BATCH_ID", "0", "Int32", "In");
                spParam[23] = db_obj.dbParameter("@FROM_RECURRING_HEADER_ID", "0", "Int32", "In");
                spParam[24] = db_obj.dbParameter("@UNIQUE_DATE", "", "String", "In");
                spParam[25] = db_obj.dbParameter("@EARLIEST_POSTABLE_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[26] = db_obj.dbParameter("@POSTED_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[27] = db_obj.dbParameter("@ACCRUAL_REV_EFFECTIVE_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[28] = db_obj.dbParameter("@ACCRUAL_REV_PERIOD_NAME", "", "String", "In");
                spParam[29] = db_obj.dbParameter("@ACCRUAL_REV_STATUS", "", "String", "In");
                spParam[30] = db_obj.dbParameter("@ACCRUAL_REV_JE_HEADER_ID", "0", "Int32", "In");
                spParam[31] = db_obj.dbParameter("@ACCRUAL_REV_CHANGE_SIGN_FLAG", "", "String", "In");
                spParam[32] = db_obj.dbParameter("@DESCRIPTION", "RE: " + txt_desc.Text, "String", "In");
                spParam[33] = db_obj.dbParameter("@CONTROL_TOTAL", "0", "Int32", "In");
                spParam[34] = db_obj.dbParameter("@RUNNING_TOTAL_DR", txt_dr.Text.Replace(",", "").Replace(".00", ""), "Double", "In");
                spParam[35] = db_obj.dbParameter("@RUNNING_TOTAL_CR", txt_cr.Text.Replace(",", "").Replace(".00", ""), "Double", "In");
                spParam[36] = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_DR", txt_dr.Text.Replace(",", "").Replace(".00", ""), "Double", "In");
                spParam[37] = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_CR", txt_cr.Text.Replace(",", "").Replace(".00", ""), "Double", "In");
                spParam[38] = db_obj.dbParameter("@CURRENCY_CONVERSION_RATE", txt_rate.Text, "Double", "In");
                spParam[39] = db_obj.dbParameter("@CURRENCY_CONVERSION_TYPE", ddl_type.SelectedValue, "String", "In");
                spParam[40] = db_obj.dbParameter("@CURRENCY_CONVERSION_DATE",Global.GetSysDate(), "DateTime", "In");
                // Carries the number Generate_V_Code just wrote into txt_control_total, since
                // btn_rev_Click calls it first.
                spParam[41] = db_obj.dbParameter("@EXTERNAL_REFERENCE", txt_control_total.Text, "String", "In");
                // Links the reversal to its source. When GetAll later loads the reversal, a
                // non-"0" parent hides the reverse button.
                spParam[42] = db_obj.dbParameter("@PARENT_JE_HEADER_ID", hid_journal.Value, "Int32", "In");
                spParam[43] = db_obj.dbParameter("@REVERSED_JE_HEADER_ID", "0", "Int32", "In");
                spParam[44] = db_obj.dbParameter("@ORIGINATING_BAL_SEG_VALUE", "", "String", "In");
                spParam[45] = db_obj.dbParameter("@INTERCOMPANY_MODE", "0", "Int32", "In");
                spParam[46] = db_obj.dbParameter("@DR_BAL_SEG_VALUE", "", "String", "In");
                spParam[47] = db_obj.dbParameter("@CR_BAL_SEG_VALUE", "", "String", "In");
                spParam[48] = db_obj.dbParameter("@ATTRIBUTE1", get_repeater_field_value("ATTRIBUTE1"), "String", "In");
                spParam[49] = db_obj.dbParameter("@ATTRIBUTE2", get_repeater_field_value("ATTRIBUTE2"), "String", "In");
                spParam[50] = db_obj.dbParameter("@ATTRIBUTE3", get_repeater_field_value("ATTRIBUTE3"), "String", "In");
                spParam[51] = db_obj.dbParameter("@ATTRIBUTE4", get_repeater_field_value("ATTRIBUTE4"), "String", "In");
                spParam[52] = db_obj.dbParameter("@ATTRIBUTE5", get_repeater_field_value("ATTRIBUTE5"), "String", "In");
                spParam[53] = db_obj.dbParameter("@ATTRIBUTE6", get_repeater_field_value("ATTRIBUTE6"), "String", "In");
                spParam[54] = db_obj.dbParameter("@ATTRIBUTE7", get_repeater_field_value("ATTRIBUTE7"), "String", "In");
                spParam[55] = db_obj.dbParameter("@ATTRIBUTE8", get_repeater_field_value("ATTRIBUTE8"), "String", "In");
                spParam[56] = db_obj.dbParameter("@ATTRIBUTE9", get_repeater_field_value("ATTRIBUTE9"), "String", "In");
                spParam[57] = db_obj.dbParameter("@ATTRIBUTE10", get_repeater_field_value("ATTRIBUTE10"), "String", "In");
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
                spParam[76] = db_obj.dbParameter("@REFERENCE_DATE", Global.GetSysDate(), "DateTime", "In");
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
                spParam[87] = db_obj.dbParameter("@PAYROLL_ID", hid_payroll.Value == "" ? "" : hid_payroll.Value, "Int32", "In");


                spParam[88] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[89] = db_obj.dbParameter("@DML_TYPE", dml, "String", "In");
                hid_journal.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_HEADERS", spParam, 88);
            }
            catch (Exception x)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = x.Message;
            }
        }
        /// <summary>
        /// Writes one reversal line. It matches DML_dtl except that the description gets the "RE: "
        /// prefix and the system date is used for the effective, invoice, recon and tax dates. The
        /// caller passes the original credit as debit and the original debit as credit, and the
        /// foreign-currency conversion then works as in DML_dtl.
        /// </summary>
        private void DML_Reverse_dtl(string dml_type, string id, string acc_id, string desc, string debit, string credit, string ledger_id)
        {
            try
            {
                DateTime date = DateTime.ParseExact(txt_effective_date.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                string effective_date = date.ToString("yyyy-MM-dd");
                db_obj = new Database();
                spParam = new SqlParameter[94];

                spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", hid_journal.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@JE_LINE_NUM", id, "String", "In");
                spParam[2] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[3] = db_obj.dbParameter("@LEDGER_ID", ledger_id, "Int32", "In");
                spParam[4] = db_obj.dbParameter("@CODE_COMBINATION_ID", acc_id == "" ? "0" : acc_id, "String", "In");

                spParam[5] = db_obj.dbParameter("@PERIOD_NAME", txt_period.Text, "String", "In");
                spParam[6] = db_obj.dbParameter("@EFFECTIVE_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[7] = db_obj.dbParameter("@STATUS", "", "String", "In");

                spParam[8] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[9] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[10] = db_obj.dbParameter("@ENTERED_DR", debit, "Double", "In");
                spParam[11] = db_obj.dbParameter("@ENTERED_CR", credit, "Double", "In");
                if (ddl_curr.SelectedIndex > 0 && debit !="")
                {
                    Double amt = Convert.ToDouble(debit) * Convert.ToDouble(txt_rate.Text);

                    spParam[12] = db_obj.dbParameter("@ACCOUNTED_DR", amt.ToString(), "Double", "In");
                    spParam[13] = db_obj.dbParameter("@ACCOUNTED_CR", credit, "Double", "In");
                }
                if (ddl_curr.SelectedIndex > 0 && credit != "")
                {
                    spParam[12] = db_obj.dbParameter("@ACCOUNTED_DR", debit, "Double", "In");
                    Double amt = Convert.ToDouble(credit) * Convert.ToDouble(txt_rate.Text);

                    spParam[13] = db_obj.dbParameter("@ACCOUNTED_CR", amt.ToString(), "Double", "In");
                }
                else if (ddl_curr.SelectedIndex <= 0)
                {
                    spParam[12] = db_obj.dbParameter("@ACCOUNTED_DR", debit, "Double", "In");
                    spParam[13] = db_obj.dbParameter("@ACCOUNTED_CR", credit, "Double", "In");
                }
                spParam[14] = db_obj.dbParameter("@DESCRIPTION","RE: "+ desc, "String", "In");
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

                spParam[43] = db_obj.dbParameter("@INVOICE_DATE", Global.GetSysDate(), "DateTime", "In");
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
                spParam[74] = db_obj.dbParameter("@JGZZ_RECON_DATE_11I", Global.GetSysDate(), "DateTime", "In");
                spParam[75] = db_obj.dbParameter("@JGZZ_RECON_ID_11I", "0", "Int32", "In");
                spParam[76] = db_obj.dbParameter("@JGZZ_RECON_REF_11I", "", "String", "In");
                spParam[77] = db_obj.dbParameter("@JGZZ_RECON_CONTEXT_11I", "", "String", "In");
                spParam[78] = db_obj.dbParameter("@TAXABLE_LINE_FLAG", "", "String", "In");
                spParam[79] = db_obj.dbParameter("@TAX_TYPE_CODE", "", "String", "In");
                spParam[80] = db_obj.dbParameter("@TAX_CODE_ID", "", "Int32", "In");
                spParam[81] = db_obj.dbParameter("@TAX_ROUNDING_RULE_CODE", "", "String", "In");
                spParam[82] = db_obj.dbParameter("@AMOUNT_INCLUDES_TAX_FLAG", "", "String", "In");
                spParam[83] = db_obj.dbParameter("@TAX_DOCUMENT_IDENTIFIER", "", "String", "In");
                spParam[84] = db_obj.dbParameter("@TAX_DOCUMENT_DATE", Global.GetSysDate(), "DateTime", "In");
                spParam[85] = db_obj.dbParameter("@TAX_CUSTOMER_NAME", "", "String", "In");
                spParam[86] = db_obj.dbParameter("@TAX_CUSTOMER_REFERENCE", "", "String", "In");
                spParam[87] = db_obj.dbParameter("@TAX_REGISTRATION_NUMBER", "", "String", "In");
                spParam[88] = db_obj.dbParameter("@TAX_LINE_FLAG", "", "String", "In");
                spParam[89] = db_obj.dbParameter("@TAX_GROUP_ID", "0", "Int32", "In");
                spParam[90] = db_obj.dbParameter("@CO_THIRD_PARTY", "", "String", "In");
                spParam[91] = db_obj.dbParameter("@CO_PROCESSED_FLAG", "", "String", "In");
                spParam[92] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[93] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                id = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_LINES", spParam, 92);
            }
            catch (Exception x)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = x.Message;
            }
        }



        /// <summary>
        /// For each extra header field that SP_BIND_ADD_FIELD lists for GL_JE_HEADERS, it runs a
        /// scalar SELECT of that column for the current header (id '0' when new) and stores the
        /// result in the row's "value" column. It then binds the add_info repeater, whose text
        /// boxes get_repeater_field_value reads when saving.
        /// </summary>
        private void GetAllFields()
        {
            try
            {
                string comm = "";
                string table = "GL_JE_HEADERS";
                string whr = " where JE_HEADER_ID ='0'";
                if (!string.IsNullOrEmpty(hid_journal.Value))
                {
                    whr = " where JE_HEADER_ID = " + SqlStr(hid_journal.Value);
                }

                db_obj = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                spParam[0] = db_obj.dbParameter("@TABLE", table, "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParam);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // The column name from the configuration row is placed straight into the
                    // SELECT text; the where clause is the one prepared above.
                    comm = "Select " + row["col_name"].ToString() + " as col_value from " + table + whr;
                    row["value"] = db_obj.ExecuteScalar(comm);
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }
            }
            catch (Exception)
            {
                throw;
            }
                    
        }
        /// <summary>
        /// Puts the last day of hid_date's month into the effective date. DATEDIFF counts months
        /// from 0, +1 then DATEADD gives the first day of the next month, and -1 day gives the
        /// month's end; for a February date in a leap year the result is the 29th. CONVERT style
        /// 121 yields yyyy-mm-dd text.
        /// </summary>
        private void GetEnd_Date()
        {
            db_obj = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet("select CONVERT(varchar(10),DATEADD(d, -1, DATEADD(m, DATEDIFF(m, 0, " + SqlStr(hid_date.Value) + ") + 1, 0)),121) As EndDateOfMonth");
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_effective_date.Text = ds.Tables[0].Rows[0]["EndDateOfMonth"].ToString();  
            }
        }

        /// <summary>
        /// Blanks GL_STATUS on the payroll action row for this payroll and the time period whose
        /// start date equals the start of the GL period named in txt_period. SQL Server raises an
        /// error if that subquery returns more than one row.
        /// </summary>
        private void Update_GL_Status()
        {
            
            db_obj = new Database();
            string comm_upd = "update PAY_PAYROLL_ACTIONS set GL_STATUS='' where" +

                " PAYROLL_ID=" + SqlStr(hid_payroll.Value) + " and"+

                " TIME_PERIOD_ID=(select t.TIME_PERIOD_ID from PER_TIME_PERIODS as t "+

                " inner join GL_PERIODS as p on p.START_DATE=t.START_DATE "+

                " where p.PERIOD_NAME=" + SqlStr(txt_period.Text) + " and t.PAYROLL_ID="+ SqlStr(hid_payroll.Value) + ")";

            db_obj.ExecuteNonQuery(comm_upd);

        }
        /// <summary>
        /// For a journal with a payroll id, it deletes the header through the header procedure (DML
        /// type "D"; only the id carries data, the rest are placeholders) and then clears the
        /// payroll's GL status. The redirect to the index page happens in both cases, and it ends
        /// the request.
        /// </summary>
        private void Rollback_process()
        {
            if (hid_payroll.Value != "")
            {
                db_obj = new Database();
                spParam = new SqlParameter[90];

                spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", hid_journal.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                spParam[2] = db_obj.dbParameter("@LEDGER_ID", "0", "Int32", "In");
                spParam[3] = db_obj.dbParameter("@JE_CATEGORY", "", "String", "In");
                spParam[4] = db_obj.dbParameter("@JE_SOURCE", "", "String", "In");
                spParam[5] = db_obj.dbParameter("@PERIOD_NAME", "", "String", "In");
                spParam[6] = db_obj.dbParameter("@NAME", "", "String", "In");
                spParam[7] = db_obj.dbParameter("@CURRENCY_CODE", "", "String", "In");
                spParam[8] = db_obj.dbParameter("@STATUS", "", "String", "In");
                spParam[9] = db_obj.dbParameter("@DATE_CREATED", "", "DateTime", "In");
                spParam[10] = db_obj.dbParameter("@ACCRUAL_REV_FLAG", "", "String", "In");
                spParam[11] = db_obj.dbParameter("@MULTI_BAL_SEG_FLAG", "", "String", "In");
                spParam[12] = db_obj.dbParameter("@ACTUAL_FLAG", "", "String", "In");
                spParam[13] = db_obj.dbParameter("@DEFAULT_EFFECTIVE_DATE", "", "DateTime", "In");
                spParam[14] = db_obj.dbParameter("@TAX_STATUS_CODE", "", "String", "In");
                spParam[15] = db_obj.dbParameter("@CONVERSION_FLAG", "", "String", "In");
                spParam[16] = db_obj.dbParameter("@CREATED_BY", "0", "Int32", "In");
                spParam[17] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                spParam[18] = db_obj.dbParameter("@ENCUMBRANCE_TYPE_ID", "0", "Int32", "In");
                spParam[19] = db_obj.dbParameter("@BUDGET_VERSION_ID", "0", "Int32", "In");
                spParam[20] = db_obj.dbParameter("@BALANCED_JE_FLAG", "", "String", "In");
                spParam[21] = db_obj.dbParameter("@BALANCING_SEGMENT_VALUE", "", "String", "In");
                spParam[22] = db_obj.dbParameter("@JE_BATCH_ID", "0", "Int32", "In");
                spParam[23] = db_obj.dbParameter("@FROM_RECURRING_HEADER_ID", "0", "Int32", "In");
                spParam[24] = db_obj.dbParameter("@UNIQUE_DATE", "", "String", "In");
                spParam[25] = db_obj.dbParameter("@EARLIEST_POSTABLE_DATE", "", "DateTime", "In");
                spParam[26] = db_obj.dbParameter("@POSTED_DATE", "", "DateTime", "In");
                spParam[27] = db_obj.dbParameter("@ACCRUAL_REV_EFFECTIVE_DATE", "", "DateTime", "In");
                spParam[28] = db_obj.dbParameter("@ACCRUAL_REV_PERIOD_NAME", "", "String", "In");
                spParam[29] = db_obj.dbParameter("@ACCRUAL_REV_STATUS", "", "String", "In");
                spParam[30] = db_obj.dbParameter("@ACCRUAL_REV_JE_HEADER_ID", "0", "Int32", "In");
                spParam[31] = db_obj.dbParameter("@ACCRUAL_REV_CHANGE_SIGN_FLAG", "", "String", "In");
                spParam[32] = db_obj.dbParameter("@DESCRIPTION", "", "String", "In");
                spParam[33] = db_obj.dbParameter("@CONTROL_TOTAL", "0", "Int32", "In");
                spParam[34] = db_obj.dbParameter("@RUNNING_TOTAL_DR", "0", "Int32", "In");
                spParam[35] = db_obj.dbParameter("@RUNNING_TOTAL_CR", "0", "Int32", "In");
                spParam[36] = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_DR", "0", "Int32", "In");
                spParam[37] = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_CR", "0", "Int32", "In");
                spParam[38] = db_obj.dbParameter("@CURRENCY_CONVERSION_RATE", "0", "Int32", "In");
                spParam[39] = db_obj.dbParameter("@CURRENCY_CONVERSION_TYPE", "", "String", "In");
                spParam[40] = db_obj.dbParameter("@CURRENCY_CONVERSION_DATE", "", "DateTime", "In");
                spParam[41] = db_obj.dbParameter("@EXTERNAL_REFERENCE", "", "String", "In");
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
                spParam[73] = db_obj.dbParameter("@DOC_SEQUENCE_VALUE", "0", "Int32", "In");
                spParam[74] = db_obj.dbParameter("@JGZZ_RECON_CONTEXT", "", "String", "In");
                spParam[75] = db_obj.dbParameter("@JGZZ_RECON_REF", "", "String", "In");
                spParam[76] = db_obj.dbParameter("@REFERENCE_DATE", "", "DateTime", "In");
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
                spParam[87] = db_obj.dbParameter("PAYROLL_ID", "0", "Int32", "In");

                spParam[88] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[89] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                // Output index 0 here, unlike the 88 used by DML. The return value is not used.
                db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_HEADERS", spParam, 0);
                Update_GL_Status();
            }

            Response.Redirect("Journal_Index.aspx");
        }

        /// <summary>
        /// Period list for the ledger's period set. The id is period_id and the text is
        /// PERIOD_NAME.
        /// </summary>
        private void BindPeriod()
        {
            db_obj = new Database();
            string comm_pr = "select period_id as id,PERIOD_NAME as [desc], CONVERT(VARCHAR(10),START_DATE,121) as [date] from GL_PERIODS where PERIOD_SET_ID=" + SqlStr(hid_pr_set_id.Value);
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet(comm_pr);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_periods.DataValueField = "id";
                ddl_periods.DataTextField = "desc";
                ddl_periods.DataSource = ds.Tables[0];
                ddl_periods.DataBind();
                ListItem liSel = new ListItem("---- Select ----", "");
                ddl_periods.Items.Insert(0, liSel);
            }
            else
            {
                ListItem liSel = new ListItem("No Data Found.", "");
                ddl_periods.Items.Insert(0, liSel);
            }
        }
        /// <summary>
        /// Joins the selected values of all segment dropdowns in rpt_cost with hyphens into the
        /// row's account box. The selected texts go the same way into the page-level description
        /// box and the row's hidden description. Values "01", "100", "5000" give "01-100-5000". An
        /// unselected segment contributes "", giving "01--5000".
        /// </summary>
        private void get_rptr_ddl_value(TextBox txt_acc, HiddenField hid_acc_desc)
        {
            try
            {
                txt_acc.Text = "";
                txt_acc_desc.Text = "";
                hid_acc_desc.Value = "";
                for (int i = 0; i < rpt_cost.Items.Count; i++)
                {
                    DropDownList ddl = (DropDownList)rpt_cost.Items[i].FindControl("ddl_r_value");
                    // SelectedItem is null for an empty list, so the text falls back to "".
                    // SelectedValue is "" in that case as well.
                    string item_text = ddl.SelectedItem == null ? "" : ddl.SelectedItem.ToString();
                    if (i == 0)
                    {
                        txt_acc.Text = txt_acc.Text + ddl.SelectedValue.ToString();
                        txt_acc_desc.Text = txt_acc_desc.Text + item_text;
                        hid_acc_desc.Value = hid_acc_desc.Value + item_text;
                    }
                    else if (i > 0)
                    {
                        txt_acc.Text = txt_acc.Text + "-" + ddl.SelectedValue.ToString();
                        txt_acc_desc.Text = txt_acc_desc.Text + "-" + item_text;
                        hid_acc_desc.Value = hid_acc_desc.Value + "-" + item_text;
                    }
                }
            }
            catch (Exception x)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = x.Message;
            }
        }
        /// <summary>
        /// Inserts a new account code combination, with the account string, type and description as
        /// the only real values, through SP_DML_GL_CODE_COMBINATIONS. The returned id (output at
        /// index 112) goes into Session["cc_id"], which GridView1_RowCommand reads straight after.
        /// Slot layout: 8–37 are SEGMENT1–30, 43–52 are ATTRIBUTE1–10, 54–95 are
        /// SEGMENT_ATTRIBUTE1–42, for 116 slots in total.
        /// </summary>
        private void DMLCC(string dml, string account, string type, string desc)
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[116];
            spParam[0] = db_obj.dbParameter("@CODE_COMBINATION_ID", "0", "Int32", "In");
            spParam[1] = db_obj.dbParameter("@CHART_OF_ACCOUNTS_ID", "0", "Int32", "In");
            spParam[2] = db_obj.dbParameter("@ACCOUNT_ID", account, "String", "In");
            spParam[3] = db_obj.dbParameter("@DETAIL_POSTING_ALLOWED_FLAG", "", "String", "In");
            spParam[4] = db_obj.dbParameter("@DETAIL_BUDGETING_ALLOWED_FLAG", "", "String", "In");
            spParam[5] = db_obj.dbParameter("@ACCOUNT_TYPE", type, "String", "In");
            spParam[6] = db_obj.dbParameter("@ENABLED_FLAG", "", "String", "In");
            spParam[7] = db_obj.dbParameter("@SUMMARY_FLAG", "", "String", "In");
            for (int i = 1; i <= 30; i++)
            {
                spParam[7 + i] = db_obj.dbParameter("@SEGMENT" + i, "", "String", "In");
            }
            spParam[38] = db_obj.dbParameter("@DESCRIPTION", desc, "String", "In");
            spParam[39] = db_obj.dbParameter("@TEMPLATE_ID", "0", "Int32", "In");
            spParam[40] = db_obj.dbParameter("@ALLOCATION_CREATE_FLAG", "0", "String", "In");
            spParam[41] = db_obj.dbParameter("@START_DATE_ACTIVE", DateTime.Now.ToString(), "DateTime", "In");
            // Convert.DBNull.ToString() returns an empty string, so the end date goes in as "".
            spParam[42] = db_obj.dbParameter("@END_DATE_ACTIVE", Convert.DBNull.ToString(), "DateTime", "In");
            for (int i = 1; i <= 10; i++)
            {
                spParam[42 + i] = db_obj.dbParameter("@ATTRIBUTE" + i, "", "String", "In");
            }
            spParam[53] = db_obj.dbParameter("@CONTEXT", "", "String", "In");
            for (int i = 1; i <= 42; i++)
            {
                spParam[53 + i] = db_obj.dbParameter("@SEGMENT_ATTRIBUTE" + i, "", "String", "In");
            }
            spParam[96] = db_obj.dbParameter("@REFERENCE1", "", "String", "In");
            spParam[97] = db_obj.dbParameter("@REFERENCE2", "", "String", "In");
            spParam[98] = db_obj.dbParameter("@REFERENCE3", "", "String", "In");
            spParam[99] = db_obj.dbParameter("@REFERENCE4", "", "String", "In");
            spParam[100] = db_obj.dbParameter("@REFERENCE5", "", "String", "In");
            spParam[101] = db_obj.dbParameter("@JGZZ_RECON_FLAG", "", "String", "In");
            spParam[102] = db_obj.dbParameter("@JGZZ_RECON_CONTEXT", "", "String", "In");
            spParam[103] = db_obj.dbParameter("@PRESERVE_FLAG", "", "String", "In");
            spParam[104] = db_obj.dbParameter("@REFRESH_FLAG", "", "String", "In");
            spParam[105] = db_obj.dbParameter("@IGI_BALANCED_BUDGET_FLAG", "", "String", "In");
            spParam[106] = db_obj.dbParameter("@COMPANY_COST_CENTER_ORG_ID", "0", "Int32", "In");
            spParam[107] = db_obj.dbParameter("@REVALUATION_ID", "0", "Int32", "In");
            spParam[108] = db_obj.dbParameter("@LEDGER_SEGMENT", "", "String", "In");
            spParam[109] = db_obj.dbParameter("@LEDGER_TYPE_CODE", "", "String", "In");
            spParam[110] = db_obj.dbParameter("@ALTERNATE_CODE_COMBINATION_ID", Convert.DBNull.ToString(), "Double", "In");
            spParam[111] = db_obj.dbParameter("@DML_TYPE", dml, "String", "In");
            spParam[112] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
            spParam[113] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[114] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[115] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            Session["cc_id"] = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_CODE_COMBINATIONS", spParam, 112);
        }
        /// <summary>
        /// Linear search of the add_info items for the hidden field name. It returns the first
        /// match's text box value, "" when none matches, or null when reading a control throws.
        /// </summary>
        public string get_repeater_field_value(string field)
        {
            try
            {
                string value = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        value = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return value;
                    }
                }
                return value;
            }
            catch (Exception x)
            {
                lbl_err_msg.Text = x.Message;
                return null;
            }
        }
        /// <summary>
        /// Opens the shared lookup popup for periods. The result set and a map from client id to
        /// column position go into Session under "lov_ds" and "lov_rtn_info", and the popup URL
        /// names those two keys. Position 1 (period_id) goes to hid_per, 2 (name) to txt_period,
        /// and 3 (start date) to both hid_date and txt_effective_date.
        /// </summary>
        protected void btn_lov_per_Click(object sender, EventArgs e)
        {
            db_obj = new Database();
            // CONVERT style 105 gives dd-mm-yyyy text, the same format the page parses from
            // txt_effective_date.
            string comm = "select period_id,PERIOD_NAME, CONVERT(VARCHAR(10),START_DATE,105) as [date] from GL_PERIODS where PERIOD_SET_ID=" + SqlStr(hid_pr_set_id.Value);

            ds = new DataSet();
            ds = db_obj.Local_GetDataSet(comm);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> ret_info = new Dictionary<string, int>();
                ret_info.Add(hid_per.ClientID, 1);
                ret_info.Add(txt_period.ClientID, 2);
                ret_info.Add(hid_date.ClientID, 3);
                ret_info.Add(txt_effective_date.ClientID, 3);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = ret_info;
            }
            else
            {
                // With no rows only the data set is replaced. Any earlier "lov_rtn_info" map stays
                // in Session.
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fun = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // ScriptManager.RegisterStartupScript also runs the script after partial (UpdatePanel)
            // postbacks. btn_lov_Click reuses the same "Print" key.
            ScriptManager.RegisterStartupScript(btn_lov_per, this.GetType(), "Print", fun, true);

        }
        protected void btn_save_Click(object sender, System.EventArgs e)
        {
            try
            {
                    DateTime date = DateTime.ParseExact(txt_effective_date.Text, "dd-MM-yyyy", null);
                    string conf_date = date.ToString("yyyy-MM-dd");
                    // Two-digit year followed by two-digit month, four characters in all. It goes
                    // into the middle of the voucher number.
                    string yearmonth = DateTime.Parse(date.ToString()).ToString("yy") + DateTime.Parse(date.ToString()).ToString("MM");

                    foreach (GridViewRow gr in GridView1.Rows)
                    {
                        string id = ((Label)gr.FindControl("lbl_id")).Text;
                        HiddenField hid_acc = (HiddenField)gr.FindControl("hid_acc");
                        string debit = ((TextBox)gr.FindControl("txt_debit")).Text;
                        string credit = ((TextBox)gr.FindControl("txt_credit")).Text;
                        string desc = ((TextBox)gr.FindControl("txt_a_desc")).Text;
                        if (hid_journal.Value == "")
                        {
                            // Only reached while hid_journal is empty, which in practice means the
                            // first qualifying row of a new journal.
                            if (id == "" && desc != "")
                            {
                                Generate_V_Code(yearmonth);
                                DML("I");
                                // Amounts are stripped of separators and ".00" the same way as the
                                // header totals.
                                DML_dtl("I", id, hid_acc.Value, desc, debit.Replace(",", "").Replace(".00", ""), credit.Replace(",", "").Replace(".00", ""), ddl_ledger.SelectedValue);
                                divmessage.Visible = true;
                                lbl_msg.Text = Global.save_msg;
                                diverrmessage.Visible = false;
                                lbl_err_msg.Text = "";
                            }
                            else if (desc == "")
                            {
                                divmessage.Visible = true;
                                lbl_msg.Text = "All fields are Required...!";
                            }
                        }
                        else if (hid_journal.Value != "")
                        {
                            // hid_journal here comes either from the load or from the insert done
                            // for an earlier row in this same loop.
                            if (id == "" && desc != "")
                            {
                                DML("U");

                                DML_dtl("I", id, hid_acc.Value, desc, debit.Replace(",", "").Replace(".00", ""), credit.Replace(",", "").Replace(".00", ""), ddl_ledger.SelectedValue);
                                divmessage.Visible = true;
                                lbl_msg.Text = Global.save_msg;
                                diverrmessage.Visible = false;
                                lbl_err_msg.Text = "";
                            }
                            else if (id != "" && desc != "")
                            {
                                DML("U");
                                DML_dtl("U", id, hid_acc.Value, desc, debit.Replace(",", "").Replace(".00", ""), credit.Replace(",", "").Replace(".00", ""), ddl_ledger.SelectedValue);
                                divmessage.Visible = true;
                                lbl_msg.Text = Global.update_msg;
                            }
                            else if (debit != "" && credit != "" && desc == "")
                            {
                                divmessage.Visible = true;
                                lbl_msg.Text = "All fields are Required...!";
                            }
                        }

                    }
                    // Rebinding from the database replaces any grid edits not written above. The
                    // captions are reapplied afterwards.
                    GetAll();
                    BindCurrInGridHeader();
                           
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }
        /// <summary>
        /// When editing, the frm and to query values are passed back to the index page. Absent keys
        /// become empty strings in the concatenation.
        /// </summary>
        protected void btn_cancel_Click(object sender, System.EventArgs e)
        {
            if (Request.QueryString["id"] != null)
            {
                Response.Redirect("Journal_Index.aspx?frm=" + Request.QueryString["frm"] + "&to=" + Request.QueryString["to"]);
            }
            else
            {
                Response.Redirect("Journal_Index.aspx");
            }
        }

        /// <summary>
        /// Passes the header id and effective date encrypted, the same way this page receives them.
        /// </summary>
        protected void btn_detail_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("journal_detail.aspx?id=" + Global.Encrypt(hid_journal.Value) + "&date=" + Global.Encrypt(txt_effective_date.Text));
        }
        /// <summary>
        /// Opens the lookup popup for accounts active today: START_DATE_ACTIVE ≤ today ≤
        /// END_DATE_ACTIVE, where a null end counts as today. Column 1 (id) goes to the row's
        /// hid_acc, 2 (account string) to txt_acc, 3 (description) to hf_desc, and focus moves to
        /// the row's debit box.
        /// </summary>
        protected void btn_lov_Click(object sender, System.EventArgs e)//LOV DESC
        {
            db_obj = new Database();
            string comm = "select CODE_COMBINATION_ID, account_id,DESCRIPTION  from GL_CODE_COMBINATIONS where getdate() between START_DATE_ACTIVE and isnull(END_DATE_ACTIVE,getdate())";

            ds = new DataSet();
            ds = db_obj.Local_GetDataSet(comm);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // The button sits in a cell whose parent is the GridViewRow, hence two Parent
                // hops.
                GridViewRow gr = (GridViewRow)(((Control)sender).Parent.Parent);
                int index = gr.RowIndex;
                HiddenField hid_acc = (HiddenField)GridView1.Rows[index].Cells[0].FindControl("hid_acc");
                TextBox txt_debit = (TextBox)GridView1.Rows[index].Cells[0].FindControl("txt_debit");
                HiddenField hf_desc = (HiddenField)GridView1.Rows[index].Cells[0].FindControl("hf_desc");
                TextBox txt_acc = (TextBox)GridView1.Rows[index].Cells[0].FindControl("txt_acc");

                Dictionary<string, int> ret_info = new Dictionary<string, int>();
                ret_info.Add(hid_acc.ClientID, 1);
                ret_info.Add(txt_acc.ClientID, 2);
                ret_info.Add(hf_desc.ClientID, 3);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = ret_info;
                Page.SetFocus(txt_debit.ClientID);
                
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string fun = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "Print", fun, true);

        }
        /// <summary>
        /// Looks up the description for the account string typed in the clicked row. It shows the
        /// first match in the page-level txt_acc_desc, not in the row, then returns focus to the
        /// row's account box.
        /// </summary>
        protected void btn_desc_Click(object sender, System.EventArgs e)//GET DESC
        {
            db_obj = new Database();
            ds = new DataSet();
            GridViewRow gr = (GridViewRow)(((Control)sender).Parent.Parent);
            int index = gr.RowIndex;
            TextBox txt_acc = (TextBox)GridView1.Rows[index].Cells[0].FindControl("txt_acc");

            string acc_desc = "select DESCRIPTION as [desc] from GL_CODE_COMBINATIONS where account_id=" + SqlStr(txt_acc.Text);
            ds = db_obj.Local_GetDataSet(acc_desc);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_acc_desc.Text = ds.Tables[0].Rows[0]["desc"].ToString();


            }
            Page.SetFocus(GridView1.Rows[index].Cells[0].FindControl("txt_acc").ClientID);
        }
        /// <summary>
        /// row_id holds the grid row index set on the client. A non-numeric or out-of-range value
        /// throws and ends up in the error panel.
        /// </summary>
        protected void btn_rpt_load_Click(object sender, System.EventArgs e)
        {
            try
            {
                int index = Convert.ToInt32(row_id.Value);
                TextBox txt_acc = (TextBox)GridView1.Rows[index].FindControl("txt_acc");
                HiddenField hid_acc_desc = (HiddenField)GridView1.Rows[index].FindControl("hid_acc_desc");
                get_rptr_ddl_value(txt_acc, hid_acc_desc);
            }
            catch (Exception g)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = g.Message;
            }
        }
        /// <summary>
        /// For each data item, binds the segment dropdown to the value set named in hid_vs_name,
        /// then selects hid_value. get_add_fields_Cost sets VALUE to '', so the placeholder is
        /// selected. A value missing from the list throws and is shown in the error panel.
        /// </summary>
        protected void rpt_cost_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {

                    bind_cost_rpt_dropdoown(((DropDownList)e.Item.FindControl("ddl_r_value")), ((HiddenField)e.Item.FindControl("hid_vs_name")).Value.ToString());
                    ((DropDownList)e.Item.FindControl("ddl_r_value")).SelectedValue = ((HiddenField)e.Item.FindControl("hid_value")).Value.ToString();



                }
            }
            catch (Exception d)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = d.Message;
            }
        }
        /// <summary>
        /// Fills one segment dropdown from SP_BIND_VS_DTL (id/desc columns) with a "" placeholder
        /// at index 0. With no rows it gets a "No Data Found." item instead.
        /// </summary>
        private void bind_cost_rpt_dropdoown(DropDownList ddl, string value_set)
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[1];
                spParam[0] = db_obj.dbParameter("@VS_NAME", value_set, "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_BIND_VS_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl.DataValueField = "id";
                    ddl.DataTextField = "desc";
                    ddl.DataSource = ds.Tables[0];
                    ddl.DataBind();
                    ListItem liSel = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, liSel);
                }
                else
                {

                    ListItem liSel = new ListItem("No Data Found.", "");
                    ddl.Items.Insert(0, liSel);
                }
            }
            catch (Exception f)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = f.Message;
            }

        }
        /// <summary>
        /// Loads the segment definitions for qualifier type GL_QUAL_LST, sorted by SEG_COLUMN, with
        /// an empty VALUE column. Binding rpt_cost raises rpt_cost_OnItemDataBound once per
        /// segment.
        /// </summary>
        private void get_add_fields_Cost()
        {
            try
            {
                db_obj = new Database();
                ds = new DataSet();



                string qry = @"SELECT SEG_PROMPT AS PROMPT,SEG_COLUMN AS COL_NAME, SEG_VALUE_SET,''  AS VALUE,IS_ENABLE,IS_VISIBLE FROM sys_flex_segments AS  S where QUALIFIER_LOOKUP_TYPE='GL_QUAL_LST' order by SEG_COLUMN";
                ds = db_obj.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {

                    rpt_cost.DataSource = ds.Tables[0];
                    rpt_cost.DataBind();
                }

            }
            catch (Exception d)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = d.Message;
            }
        }
        protected void btn_roll_bck_Click(object sender, EventArgs e)
        {
            Rollback_process();
        }
        /// <summary>
        /// Only moves focus to the description after a date change.
        /// </summary>
        protected void txt_effective_date_TextChanged(object sender, EventArgs e)
        {
            Page.SetFocus(txt_desc.ClientID);
        }
        /// <summary>
        /// Clears the header fields and flags and re-enables save and post. With hid_journal now
        /// empty, GetAllDtl returns a grid with a single blank row.
        /// </summary>
        protected void btn_cl_Click(object sender, EventArgs e)
        {
            hid_journal.Value="";
            txt_balancetype.Text="";
            txt_journal.Text="";
            // SelectedValue "" selects the placeholder item that the binders insert at index 0.
            ddl_ledger.SelectedValue="";
            txt_period.Text="";
            txt_effective_date.Text="";
            txt_currency.Text="";
            ddl_cat.SelectedValue="";
            txt_doc_no.Text="";
            txt_balancetype.Text="";
            txt_tax.Text="";
            txt_clearing_company.Text="";
            txt_desc.Text="";
            ddl_curr.SelectedValue = "";
            ddl_type.SelectedValue="";
            txt_date.Text="";
            txt_rate.Text="";
            txt_dr.Text="";
            txt_cr.Text="";
            txt_acc_desc.Text="";
            hid_post.Value="";
            txt_control_total.Text="";

            btn_save.Enabled = true;
            btn_post.Enabled = true;

            GridView1.DataSource = null;
            GridView1.DataBind();
            GetAllDtl();

        }
        private void Sum()
        {
            Double s_amt=0;
            Double cr_amt=0;
            foreach(GridViewRow gr in GridView1.Rows)
            {
                TextBox dbt = (TextBox)gr.FindControl("txt_debit");
                TextBox cdt = (TextBox)gr.FindControl("txt_credit");
                if(dbt.Text!="")
                {
                    Double amt = Convert.ToDouble(dbt.Text);
                    s_amt = s_amt + amt;
                }
                if (cdt.Text != "")
                {
                    Double amt = Convert.ToDouble(cdt.Text);
                    cr_amt = cr_amt + amt;
                }
            }
            // btn_post_Click and btn_save_dtl_Click compare these two formatted strings directly,
            // so both must go through the same format.
            txt_dr.Text = Convert.ToDecimal(s_amt).ToString("#,##0.00");
            txt_cr.Text = Convert.ToDecimal(cr_amt).ToString("#,##0.00");
        }
        /// <summary>
        /// Looks up the rate from the chosen foreign currency to the base currency for the selected
        /// type and the typed date, and puts show_inverse_conversion_rate into txt_rate. Foreign
        /// currency, base currency and type must all be set first; otherwise the date is cleared.
        /// Each outcome keeps the foreign-currency panel open.
        /// </summary>
        protected void txt_date_TextChanged(object sender, EventArgs e)
        {
            db_obj = new Database();
            ds = new DataSet();
            if(ddl_curr.SelectedValue !="" && txt_currency.Text!="" && ddl_type.SelectedValue !="")
            {
                // The date is compared as the typed text against CONVERSION_DATE, so it depends on
                // SQL Server converting that text.
                ds = db_obj.Local_GetDataSet("select show_inverse_conversion_rate from GL_DAILY_CONVERSION_RATE where FROM_CURRENCY = " + SqlStr(ddl_curr.SelectedValue) + " and TO_CURRENCY = " + SqlStr(txt_currency.Text) + " and CONVERSION_TYPE=" + SqlStr(ddl_type.SelectedValue) + " and CONVERSION_DATE=" + SqlStr(txt_date.Text));

                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_rate.Text = ds.Tables[0].Rows[0]["show_inverse_conversion_rate"].ToString();
                    Visible_Div_Currency();
                    divmessage.Visible = false;
                    lbl_msg.Text = "";
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Conversion Rate does not Exist in this Date";
                    Visible_Div_Currency();
                    txt_rate.Text = "";
                }
            }
            else
            {
                txt_date.Text = "";
                divmessage.Visible = true;
                lbl_msg.Text = "Please select Currency and Type first";
                Visible_Div_Currency();
            }
           
        }

        /// <summary>
        /// Recomputes the totals, then reformats the changed debit as "#,##0.00". Any non-empty
        /// debit disables the row's credit box and an empty one re-enables it, so a line holds only
        /// one side. Focus then moves to the description.
        /// </summary>
        protected void txt_debit_TextChanged(object sender, EventArgs e)
        {
            Sum();
            // A TextBox inside a template cell: Parent is the cell and Parent.Parent is the
            // GridViewRow.
            GridViewRow gr = (GridViewRow)((TextBox)sender).Parent.Parent;
            TextBox dbt = (TextBox)gr.FindControl("txt_debit");
            TextBox cdt = (TextBox)gr.FindControl("txt_credit");
            TextBox des = (TextBox)gr.FindControl("txt_a_desc");
            TextBox act = (TextBox)gr.FindControl("txt_a_desc");
            if (dbt.Text != "")
            {
                cdt.Enabled = false;
                dbt.Text = Convert.ToDecimal(dbt.Text).ToString("#,##0.00");
            }
            else if (dbt.Text == "0")
            {
                dbt.Enabled = false;
                cdt.Enabled = true;
            }
            else if (dbt.Text == "")
            {
                cdt.Enabled = true;
            }

            Page.SetFocus(des.ClientID);
        }
        /// <summary>
        /// Mirror of the debit handler: a non-empty credit is formatted and disables the debit box,
        /// an empty one re-enables it.
        /// </summary>
        protected void txt_credit_TextChanged(object sender, EventArgs e)
        {
            Sum();
            GridViewRow gr = (GridViewRow)((TextBox)sender).Parent.Parent;
            TextBox dbt = (TextBox)gr.FindControl("txt_debit");
            TextBox cdt = (TextBox)gr.FindControl("txt_credit");
            TextBox des = (TextBox)gr.FindControl("txt_a_desc");
            if (cdt.Text != "")
            {
                dbt.Enabled = false;
                cdt.Text = Convert.ToDecimal(cdt.Text).ToString("#,##0.00");
            }
            else if (cdt.Text == "")
            {
                dbt.Enabled = true;
            }
            Page.SetFocus(des.ClientID);
        }
        /// <summary>
        /// Handles the row "g_add" command. If the row has no code-combination id, it looks one up
        /// by account string or, when none exists, creates one through DMLCC and reads the new id
        /// from Session["cc_id"]. It then appends an empty row and updates the captions.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow gr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            int index = gr.RowIndex;
            if (e.CommandName == "g_add")
            {
                HiddenField hid_acc_desc = (HiddenField)gr.FindControl("hid_acc_desc");
                HiddenField hid_acc = (HiddenField)gr.FindControl("hid_acc");
                TextBox txt_acc = (TextBox)gr.FindControl("txt_acc");
                if (hid_acc.Value == "")
                {
                    db_obj = new Database();
                    ds = new DataSet();
                    ds = db_obj.Local_GetDataSet("select CODE_COMBINATION_ID as id,account_id  from gl_code_combinations where account_id=" + SqlStr(txt_acc.Text));

                    if (ds.Tables[0].Rows.Count > 0)
                    {

                        hid_acc.Value = ds.Tables[0].Rows[0]["id"].ToString();
                    }
                    else
                    {
                        DMLCC("I", txt_acc.Text, "", hid_acc_desc.Value);
                        hid_acc.Value = Session["cc_id"] == null ? "" : Session["cc_id"].ToString();
                    }
                }
                AddNewRowToGrid();
                BindCurrInGridHeader();
                // With a source chosen, the credit box of the row after the clicked one is
                // disabled. That is the new row when add is clicked on the last row, and it
                // matches how ddl_source_SelectedIndexChanged locks credits.
                if(ddl_source.SelectedIndex>0)
                {
                    TextBox txt_acc2 = (TextBox)GridView1.Rows[index + 1].FindControl("txt_credit");
                    txt_acc2.Enabled = false;
                    cmp_dr.Visible = false;
                    txt_cr.Text = "";
                }
                else
                {
                    cmp_dr.Visible = true;
                }
                

            }
        }
        /// <summary>
        /// Applies the same source-based credit locking as ddl_source_SelectedIndexChanged: with a
        /// source, every credit box is emptied and disabled; without one, all are enabled.
        /// </summary>
        private void CheckInSource()
        {
            if(ddl_source.SelectedIndex>0)
            {
                foreach(GridViewRow gr in GridView1.Rows)
                {
                    TextBox ec_dr = (TextBox)gr.FindControl("txt_credit");
                    ec_dr.Text = "";
                    ec_dr.Enabled = false;
                }
            }
            else
            {
                foreach (GridViewRow gr in GridView1.Rows)
                {
                    TextBox ec_dr = (TextBox)gr.FindControl("txt_credit");
                    ec_dr.Enabled = true;
                }
            }
        }
        private DataTable dt = new DataTable();
        /// <summary>
        /// The grid's text boxes hold edits the ViewState table lacks. This copies each row's
        /// controls back into "dt_gl" by position, appends one empty row, saves the table and
        /// rebinds. Column mapping: "des" is the visible line description and "desc" is the hidden
        /// account description. An empty table is left unchanged.
        /// </summary>
        private void AddNewRowToGrid()
        {
            int rowIndex = 0;

            DataTable dtCurrentTable1 = (DataTable)ViewState["dt_gl"];
            DataRow drCurrentRow = null;

                if (dtCurrentTable1.Rows.Count > 0)
                {
                  
                    // Walks the table rows by position and reads the grid row at the same index,
                    // so the grid must have at least as many rows as the table.
                    for (int i = 1; i <= dtCurrentTable1.Rows.Count; i++)
                    {
                     
                        Label lbl_id = (Label)GridView1.Rows[rowIndex].Cells[0].FindControl("lbl_id");
                        HiddenField hid_acc = (HiddenField)GridView1.Rows[rowIndex].Cells[0].FindControl("hid_acc");

                        HiddenField hid_desc = (HiddenField)GridView1.Rows[rowIndex].Cells[0].FindControl("hf_desc");
                        TextBox acc = (TextBox)GridView1.Rows[rowIndex].Cells[0].FindControl("txt_acc");
                        TextBox acc_desc = (TextBox)GridView1.Rows[rowIndex].Cells[3].FindControl("txt_a_desc");
                        TextBox debit = (TextBox)GridView1.Rows[rowIndex].Cells[1].FindControl("txt_debit");
                        TextBox credit = (TextBox)GridView1.Rows[rowIndex].Cells[2].FindControl("txt_credit");

                        string lid = lbl_id.Text == "" ? "" : lbl_id.Text;


                        string acc_id = hid_acc.Value == "" ? "" : hid_acc.Value;
                        string des = hid_desc.Value == "" ? "" : hid_desc.Value;
                        string a_no = acc.Text == "" ? "" : acc.Text;
                        string desc = acc_desc.Text == "" ? "" : acc_desc.Text;
                        string debit_amt = debit.Text == "" ? "" : debit.Text;
                        string credit_amt = credit.Text == "" ? "" : credit.Text;

                        dtCurrentTable1.Rows[rowIndex]["JE_LINE_NUM"] = lid;

                        dtCurrentTable1.Rows[rowIndex]["CODE_COMBINATION_ID"] = acc_id;
                        dtCurrentTable1.Rows[rowIndex]["ACCOUNT_ID"] = a_no;
                        dtCurrentTable1.Rows[rowIndex]["des"] = desc;
                        dtCurrentTable1.Rows[rowIndex]["desc"] = des;
                        dtCurrentTable1.Rows[rowIndex]["ACCOUNTED_DR"] = debit_amt;
                        dtCurrentTable1.Rows[rowIndex]["ACCOUNTED_CR"] = credit_amt;
                         // A fresh row is made on each pass. Only the one from the last pass is
                         // added below, so exactly one row is appended.
                         drCurrentRow = dtCurrentTable1.NewRow();
                        rowIndex++;
                    }
                    dtCurrentTable1.Rows.Add(drCurrentRow);
                    ViewState["dt_gl"] = dtCurrentTable1;
                    GridView1.DataSource = dtCurrentTable1;
                    GridView1.DataBind();
                }
        }
        /// <summary>
        /// Copies the controls back into "dt_gl" for as many rows as both the grid and the table
        /// have, removes the clicked row unless it is the only one, rebinds and recomputes the
        /// totals. This changes only the ViewState table; no database row is deleted here. With
        /// rows 0, 1, 2 and row 1 clicked, the old rows 0 and 2 remain and are rebound as 0 and 1.
        /// </summary>
        protected void lnk_dlt_Click(object sender, System.EventArgs e)
        {

            GridViewRow gr = (GridViewRow)((LinkButton)sender).NamingContainer;
            int index = gr.RowIndex;
            if (ViewState["dt_gl"] != null)
            {
                DataTable dt = (DataTable)ViewState["dt_gl"];
                for (int i = 0; i < GridView1.Rows.Count && i < dt.Rows.Count; i++)
                {
                    GridViewRow row = GridView1.Rows[i];
                    dt.Rows[i]["JE_LINE_NUM"] = ((Label)row.FindControl("lbl_id")).Text;
                    dt.Rows[i]["CODE_COMBINATION_ID"] = ((HiddenField)row.FindControl("hid_acc")).Value;
                    dt.Rows[i]["ACCOUNT_ID"] = ((TextBox)row.FindControl("txt_acc")).Text;
                    dt.Rows[i]["des"] = ((TextBox)row.FindControl("txt_a_desc")).Text;
                    dt.Rows[i]["desc"] = ((HiddenField)row.FindControl("hf_desc")).Value;
                    dt.Rows[i]["ACCOUNTED_DR"] = ((TextBox)row.FindControl("txt_debit")).Text;
                    dt.Rows[i]["ACCOUNTED_CR"] = ((TextBox)row.FindControl("txt_credit")).Text;
                }
                if (dt.Rows.Count > 1)
                {
                    dt.Rows.Remove(dt.Rows[gr.RowIndex]);
                }
                ViewState["dt_gl"] = dt;
                GridView1.DataSource = dt;
                GridView1.DataBind();
                Sum();
            }
            BindCurrInGridHeader();
        }

        /// <summary>
        /// A real ledger choice enables the period box, fetches the ledger's base currency, rebinds
        /// the foreign list without it, and puts the base code in the captions when one was found.
        /// The placeholder disables the period box.
        /// </summary>
        protected void ddl_ledger_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddl_ledger.SelectedIndex > 0)
            {
                txt_period.Enabled = true;
                Get_Currency_Data();
                // Must run after Get_Currency_Data, because the filter excludes the currency it
                // has just written into txt_currency.
                BindCurrency();
                if (txt_currency.Text != "")
                {
                    Label dbt = GridView1.HeaderRow.FindControl("dbt") as Label;
                    Label crdt = GridView1.HeaderRow.FindControl("crdt") as Label;
                    dbt.Text = "Debit" + "(" + txt_currency.Text + ")";
                    crdt.Text = "Credit" + "(" + txt_currency.Text + ")";
                }
            }
            else
            {
                txt_period.Enabled = false;
            }

            Page.SetFocus(ddl_ledger.ClientID);
        }

        /// <summary>
        /// With a source chosen, every credit box is emptied and disabled, cmp_dr is hidden and the
        /// credit total is cleared. Choosing the placeholder re-enables the credits and shows
        /// cmp_dr again.
        /// </summary>
        protected void ddl_source_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(ddl_source.SelectedIndex>0)
            {
                foreach(GridViewRow gr in GridView1.Rows)
                {
                    TextBox txt_acc2 = (TextBox)gr.FindControl("txt_credit");
                    txt_acc2.Text = "";
                    txt_acc2.Enabled = false;
                    cmp_dr.Visible = false;
                    txt_cr.Text = "";
                }
            }
            else
            {
                foreach (GridViewRow gr in GridView1.Rows)
                {
                    TextBox txt_acc2 = (TextBox)gr.FindControl("txt_credit");
                    txt_acc2.Enabled = true;                   
                }
                cmp_dr.Visible = true;
            }
        }

        /// <summary>
        /// Picking a foreign currency clears the date and rate, so a new rate has to be fetched
        /// through the date box, and switches the captions to that code. Choosing the placeholder
        /// does nothing here.
        /// </summary>
        protected void ddl_curr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddl_curr.SelectedIndex > 0)
            {
                txt_date.Text = "";
                txt_rate.Text = "";

                Label dbt = GridView1.HeaderRow.FindControl("dbt") as Label;
                Label crdt = GridView1.HeaderRow.FindControl("crdt") as Label;
                dbt.Text = "Debit" + "(" + ddl_curr.SelectedValue + ")";
                crdt.Text = "Credit" + "(" + ddl_curr.SelectedValue + ")";
                Visible_Div_Currency();
                Page.SetFocus(ddl_curr.ClientID);
            }
        }

        /// <summary>
        /// Returns to base-currency mode: hides the foreign panel, shows the base label and box,
        /// resets the currency and type to their placeholders, clears rate and date, and sets the
        /// captions back to the base code.
        /// </summary>
        protected void btn_reset_curr_Click(object sender, EventArgs e)
        {
            curr.Attributes.Add("style", "display:none");
            lbl_cur.Attributes.Add("style", "display:block");
            txt_currency.Attributes.Add("style", "display:block");
            div_rst_cur.Attributes.Add("style", "display:none");
            div_chng_cur.Attributes.Add("style", "display:block");

           ddl_curr.SelectedIndex=0;
            txt_rate.Text = "";
            txt_date.Text = "";
            ddl_type.SelectedIndex = 0;

            Label dbt = GridView1.HeaderRow.FindControl("dbt") as Label;
            Label crdt = GridView1.HeaderRow.FindControl("crdt") as Label;
            dbt.Text = "Debit" + "(" + txt_currency.Text + ")";
            crdt.Text = "Credit" + "(" + txt_currency.Text + ")";
        }

        /// <summary>
        /// For each data row, copies the bound id in hid_comb into hid_acc when present, then
        /// disables the opposite amount box. Debit is checked first, so a row with both amounts
        /// ends up with credit disabled.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                HiddenField hid_acc = e.Row.FindControl("hid_acc") as HiddenField;
                HiddenField hid_comb = e.Row.FindControl("hid_comb") as HiddenField;
                if (hid_comb.Value != "")
                {
                    hid_acc.Value = hid_comb.Value;
                }
                TextBox txt_debit = e.Row.FindControl("txt_debit") as TextBox;
                TextBox txt_credit = e.Row.FindControl("txt_credit") as TextBox;
                if(txt_debit.Text !="" || txt_debit.Text == "0")
                {
                    txt_credit.Enabled = false;
                }
                else if(txt_credit.Text!="" || txt_credit.Text == "0")
                {
                    txt_debit.Enabled = false;
                }
            }

        }
        /// <summary>
        /// Writes nothing to the database. For every row with an account id, it checks that the
        /// formatted debit and credit totals match, e.g. "1,250.00" against "1,250.00". New-line
        /// rows reload the lines, saved rows reload the header and lines, and a mismatch shows the
        /// error. The last qualifying row decides which message stays on screen.
        /// </summary>
        protected void btn_save_dtl_Click(object sender, System.EventArgs e)
        {

            foreach (GridViewRow gr in GridView1.Rows)
            {
                string id = ((Label)gr.FindControl("lbl_id")).Text;
                string acc_id = ((HiddenField)gr.FindControl("hid_acc")).Value;               
                string debit = ((TextBox)gr.FindControl("txt_debit")).Text;
                string credit = ((TextBox)gr.FindControl("txt_credit")).Text;
                string ledger_id = ((HiddenField)gr.FindControl("hid_ldgr")).Value;
                if (id == "" && acc_id != "")
                {
                    if(txt_dr.Text==txt_cr.Text)
                    {
                        GetAllDtl();
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                        diverrmessage.Visible = false;
                        lbl_err_msg.Text = "";
                    }
                    else
                    {
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = "Credit value must be equal to Debit value";
                    }
                   
                }
                else if (id != "" && acc_id != "")
                {
                    if (txt_dr.Text == txt_cr.Text)
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                        GetAll();
                    }
                    else
                    {
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = "Credit value must be equal to Debit value";
                    }
                }
            }
            
        }
        /// <summary>
        /// An empty handler is enough for GridView not to raise its unhandled RowDeleting error
        /// when a Delete command fires.
        /// </summary>
        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

        }
        /// <summary>
        /// Renders the voucher report as a PDF and sends the browser to it. Rows come from
        /// SP_GENERATE_VOUCHERS for the current header, and the local report JV_Voucher.rdlc
        /// receives date, voucher number and currency parameters. The bytes are written to
        /// ~/PDF/voucher&lt;id&gt;.pdf.
        /// </summary>
        protected void btn_prnt_Click(object sender, EventArgs e)
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = db_obj.dbParameter("@HEADER_ID", hid_journal.Value, "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GENERATE_VOUCHERS", spParam);
            Microsoft.Reporting.WebForms.ReportViewer ReportViewer1 = new Microsoft.Reporting.WebForms.ReportViewer();
            ReportViewer1.Visible = true;
            ReportViewer1.ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local;
            // The chained assignment sets ReportPath and graph to the same mapped path; the next
            // line assigns it again.
            string graph = ReportViewer1.LocalReport.ReportPath = Server.MapPath("~/Report/GL/JV_Voucher.rdlc");
            ReportViewer1.LocalReport.ReportPath = graph;
            Microsoft.Reporting.WebForms.ReportDataSource rds = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", ds.Tables[0]);


            Microsoft.Reporting.WebForms.ReportParameter[] param = new Microsoft.Reporting.WebForms.ReportParameter[3];
            param[0] = new Microsoft.Reporting.WebForms.ReportParameter("date", txt_effective_date.Text);
            param[1] = new Microsoft.Reporting.WebForms.ReportParameter("v_no", txt_control_total.Text);
            // The base currency is used when no foreign currency is selected (value "").
            param[2] = new Microsoft.Reporting.WebForms.ReportParameter("currency",ddl_curr.SelectedValue==""? txt_currency.Text : ddl_curr.SelectedValue);

            ReportViewer1.LocalReport.SetParameters(param);
            ReportViewer1.LocalReport.DataSources.Clear();
            ReportViewer1.LocalReport.DataSources.Add(rds);

            Microsoft.Reporting.WebForms.Warning[] warnings;
            string[] streamids;
            string mimeType;
            string encoding;
            string extension;

            // Local rendering to PDF returns the file as a byte array. The out values for MIME
            // type, encoding, extension, streams and warnings are not used afterwards.
            byte[] bytes = ReportViewer1.LocalReport.Render("PDF", "<DeviceInfo><OutputFormat>PDF</OutputFormat><HumanReadablePDF>False</HumanReadablePDF></DeviceInfo>", out mimeType, out encoding, out extension, out streamids, out warnings);
            string pdfFolder = Path.GetFullPath(HttpContext.Current.Server.MapPath("~/PDF/"));
            // Path.GetFileName drops any directory part from the built name before it is combined
            // with the PDF folder.
            string voucherFile = Path.GetFileName("voucher" + hid_journal.Value + ".pdf");
            string voucherPath = Path.GetFullPath(Path.Combine(pdfFolder, voucherFile));
            // The full path has to lie directly under the PDF folder (case-insensitive prefix plus
            // separator); anything else throws before a file is created.
            if (!voucherPath.StartsWith(pdfFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid voucher file name.");
            }
            // File.Create overwrites an existing voucher for the same header id.
            using (var fs = File.Create(voucherPath))
            {
                fs.Write(bytes, 0, bytes.Length);
            }
            string fileName = Server.MapPath("~/PDF/myfilename.pdf");
            // The URL is built from the request's host header with an http scheme. The file name
            // is escaped with Uri.EscapeDataString.
            string path = "http://" + Request.ServerVariables["http_host"] + "/PDF/" + Uri.EscapeDataString(voucherFile);
            // Passing false does not end the response, so the rest of the page lifecycle still
            // runs after the redirect is set.
            Response.Redirect(path, false);
        }

        /// <summary>
        /// Posts a saved journal when the formatted debit and credit totals match. The update sets
        /// BALANCED_JE_FLAG to 'Y' and stamps the posted date, update date, user id and login id.
        /// Its where clause only touches a header still flagged 'N'. GetAll then reloads the
        /// header, which hides save and rollback and shows reverse.
        /// </summary>
        protected void btn_post_Click(object sender, EventArgs e)
        {
            if (hid_journal.Value != "")
            {
                if(txt_dr.Text==txt_cr.Text)
                {
                    db_obj = new Database();
                    ds = new DataSet();
                    string order_cond = "update GL_JE_HEADERS set BALANCED_JE_FLAG = 'Y'," +

                        "POSTED_DATE='" + DateTime.Now.ToString("yyyy-MM-dd") + "'," +
                    "LAST_UPDATE_DATE='" + DateTime.Now.ToString("yyyy-MM-dd") + "'," +
                    "LAST_UPDATED_BY=" + Session["u_id"].ToString() + ","+
                        "LAST_UPDATE_LOGIN=" +Session["s_id"].ToString() + 
                        

                        " where BALANCED_JE_FLAG='N' and JE_HEADER_ID=" + SqlStr(hid_journal.Value);
                    
                    db_obj.ExecuteNonQuery(order_cond);
                    GetAll();
                    divmessage.Visible = true;
                    lbl_msg.Text = "Transaction Posted Successfully";

                    btn_post.Enabled = false;

                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Credit Balance must be Equal to Debit Balance";
                }
                BindCurrInGridHeader();
            }
        }

        /// <summary>
        /// Reloads the page without a query string, which starts a new journal.
        /// </summary>
        protected void btn_clear_Click(object sender, EventArgs e)
        {
            Response.Redirect("Journal.aspx");
        }

        /// <summary>
        /// Creates the reversing journal. It generates a voucher number from the system date's
        /// yymm, inserts the reversal header (hid_journal becomes the new id), then inserts one
        /// line per row of the original's "dt_gl" table with debit and credit swapped: an original
        /// debit of 500 becomes a credit of 500. Finally GetAll loads the reversal, whose non-zero
        /// parent hides its reverse button.
        /// </summary>
        protected void btn_rev_Click(object sender, EventArgs e)
        {
            string current_date = Global.GetSysDate();

            string yearmonth = DateTime.Parse(current_date.ToString()).ToString("yy") + DateTime.Parse(current_date.ToString()).ToString("MM");



            // The table is read before the new header is created, so it still holds the lines of
            // the original journal as last bound.
            DataTable m_dt = (DataTable)ViewState["dt_gl"];
            Generate_V_Code(yearmonth);
            string orig_header_id = hid_journal.Value;
            DMLForReverse("I");
            // An unchanged id means no new header came back (DMLForReverse shows its own error and
            // keeps the old id), so no lines are written.
            if (hid_journal.Value == orig_header_id)
            {
                return;
            }
            for (int i = 0; i < m_dt.Rows.Count; i++)
            {

                string acc_id = m_dt.Rows[i]["CODE_COMBINATION_ID"].ToString();                
                string desc = m_dt.Rows[i]["des"].ToString();
                string debit = m_dt.Rows[i]["ACCOUNTED_DR"].ToString();
                string credit = m_dt.Rows[i]["ACCOUNTED_CR"].ToString();
                // This local shadows the static ledger field. Each line keeps the ledger it was
                // saved with.
                string ledger = m_dt.Rows[i]["LEDGER_ID"].ToString();
                if (debit != "")
                {
                    // Arguments are passed in swapped order: the original credit becomes the
                    // reversal's debit and the original debit its credit, after the same separator
                    // and ".00" stripping as a normal save.
                    DML_Reverse_dtl("I", "0", acc_id, desc, credit.Replace(",", "").Replace(".00", ""), debit.Replace(",", "").Replace(".00", ""), ledger);
                }
                else if (debit == "")
                {
                    DML_Reverse_dtl("I", "0", acc_id, desc, credit.Replace(",", "").Replace(".00", ""), debit.Replace(",", "").Replace(".00", ""), ledger);
                }
            }
            divmessage.Visible = true;
            lbl_msg.Text = Global.save_msg;
            GetAll();
        }
    }

}
