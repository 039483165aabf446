/*
 * Maintains the tax rates of one jurisdiction. On first load it reads the jurisdiction and its
 * regime, tax and jurisdiction labels from session, can load a rate header from an encrypted query
 * id, and binds a rate grid that ends in one blank row for new entries. Lookup buttons put a query
 * result and a control-to-column map in session, then open a shared popup page. Rate grid commands
 * insert, update or delete through one stored procedure and then rebind. A second grid lists the
 * jurisdiction's tax accounts and hands ids to the account page through session.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient; 


namespace HRMS.EBTax
{
    /// <summary>
    /// Code-behind page that keeps ids in hidden fields between postbacks and in session between
    /// pages. Its protected fields are matched to markup controls by id.
    /// </summary>
    public class TaxRate_jurisdiction : System.Web.UI.Page
    {
        /// <summary>
        /// These fields are shared by every handler and helper, and each method creates a fresh
        /// instance before use. A page instance lives for one request only, so nothing carries from
        /// one postback to the next.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Rebuilt by each stored-procedure call. The array length must match the number of slots
        /// filled, because an unfilled slot would stay null.
        /// </summary>
        SqlParameter[] spParam;
        /// <summary>
        /// Reassigned by nearly every method, including Bind_Rounding_Role, which runs during grid
        /// binding and sets it to null at the end.
        /// </summary>
        DataSet ds;
        DataTable dt;
        protected Button btn_taxact;
        protected Button btn_cancel;
        /// <summary>
        /// The normal message panel. Validation failures and success messages both use it, and the
        /// handlers toggle its Visible flag.
        /// </summary>
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        /// <summary>
        /// The error panel. GridView2_RowCommand shows it when no jurisdiction or rate type is set,
        /// and hides it after a save attempt.
        /// </summary>
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        /// <summary>
        /// Holds the rate id decrypted from the query string. It is blank when the page opens
        /// without one, and GetAll, GetAllDetail and btn_taxact_Click read it from here.
        /// </summary>
        protected HiddenField hid_taxrateid;
        protected HiddenField hid_taxregimecode;
        protected TextBox txt_taxregimecode;
        protected HtmlButton btn_lov_taxregimecode;
        protected TextBox txt_taxregimename;
        protected HiddenField hid_configowner;
        protected TextBox txt_configowner;
        protected RequiredFieldValidator req_configowner;
        protected HtmlButton btn_lov_configowner;
        /// <summary>
        /// The rate type for every row saved on the page. Index 0 counts as no choice, and the
        /// values "1" and "2" switch GridView2 column visibility.
        /// </summary>
        protected DropDownList ddl_Ratetype;
        protected HiddenField hid_geographytype;
        protected HiddenField hid_geographytypename;
        protected TextBox txt_geographytype;
        protected HtmlButton btn_lov_geographytype;
        protected TextBox txt_geographytypename;
        protected HtmlButton btn_lov_geographytypename;
        protected HiddenField hid_geographycode;
        protected HiddenField hid_geographyname;
        protected TextBox txt_geographycode;
        protected HtmlButton btn_lov_geographycode;
        protected TextBox txt_geographyname;
        protected HtmlButton btn_lov_geographyname;
        protected HiddenField hid_tax;
        protected TextBox txt_taxcode;
        protected HtmlButton btn_lov_taxcode;
        protected TextBox txt_taxname;
        protected HiddenField hid_taxstatuscode;
        protected TextBox txt_taxstatuscode;
        protected RequiredFieldValidator req_taxstatuscode;
        protected HtmlButton btn_lov_taxstatuscode;
        protected TextBox txt_taxstatusname;
        /// <summary>
        /// Scopes every save, grid load and account list on this page. Page_Load fills it from
        /// session, then GetDataBind overwrites it, and the jurisdiction lookup can change it
        /// again.
        /// </summary>
        protected HiddenField hid_jurisdictioncode;
        protected TextBox txt_jurisdictioncode;
        protected RequiredFieldValidator req_jurisdictioncode;
        protected HtmlButton btn_lov_jurisdictioncode;
        protected TextBox txt_jurisdictionname;
        protected TextBox txt_taxratecode;
        protected RequiredFieldValidator req_taxratecode;
        /// <summary>
        /// The rate grid. It is bound by GetAllDetail with one extra blank row, and its row
        /// commands call TaxRate_DML or TaxRate_Delete.
        /// </summary>
        protected GridView GridView2;
        /// <summary>
        /// The ledger id, filled by the ledger lookup. btn_taxact_Click requires it before moving
        /// to the account page.
        /// </summary>
        protected HiddenField hid_ledger;
        protected TextBox txt_ledger;
        protected HtmlButton btn_lov_ledger;
        /// <summary>
        /// The tax account grid. It is bound only on first load of an existing rate, and only when
        /// the account procedure returns rows.
        /// </summary>
        protected GridView GridView3;
        protected Label lbl_due;
        /// <summary>
        /// Runs the session check on every request, but fills the page only on the first GET;
        /// postbacks rely on view state and hidden fields. Order matters: GetAllDetail reads the
        /// jurisdiction id taken from session before GetDataBind replaces it with the id from the
        /// session table.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must exist. Response.Redirect with one argument ends the response,
            // so nothing below runs for a request without them.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // An id in the query string opens an existing rate. Without one, the header fields
                // stay blank and GetAllDetail sends a wildcard in place of the rate id.
                if (Request.QueryString["id"] != null)
                {
                    // The id arrives encrypted and is stored decrypted, because GetAll and
                    // GetAllDetail pass this field straight to their procedures.
                    hid_taxrateid.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    // Session["hid_Jurd_ids"] must be set before this page loads, since ToString
                    // on a missing entry throws. It is read here because GetAll and
                    // Jurd_TaxAct_GetAll filter by it.
                    hid_jurisdictioncode.Value = Session["hid_Jurd_ids"].ToString();
                    GetAll();
                    Jurd_TaxAct_GetAll();

                }
                // Repeated outside the id branch so that a visit for a new rate also has the
                // jurisdiction before GetAllDetail binds the grid.
                hid_jurisdictioncode.Value = Session["hid_Jurd_ids"].ToString();
                GetAllDetail();
                // Runs last and replaces hid_jurisdictioncode with TAX_JURISDICTION_ID from the
                // session table, so later postbacks use that value.
                GetDataBind();
            }
        }
        /// <summary>
        /// Content owner lookup: the first query column goes to the hidden id and the second to the
        /// visible name.
        /// </summary>
        protected void btn_lov_configowner_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qry_str = "Select LEGAL_ENTITY_ID,LEGAL_ENTITY_NAME From GL_LEGAL_ENTITY";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry_str);
            string url = "", script;
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Pairs each target control's client id with a 1-based column position in the
                // query result. The popup page finds this map and the dataset through the session
                // keys named in its URL.
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_configowner.ClientID, 1);
                rtn_info.Add(txt_configowner.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = rtn_info;
            }
            else
            {
                // With no rows, only the dataset is stored and the map key keeps whatever an
                // earlier lookup put there.
                Session["lovs_ds"] = ds;
            }
            url = "/Lov/lov.aspx";
            // The window name 'popup_window' makes every lookup reuse the same browser window
            // instead of opening a new one each time.
            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Written to the response during event handling, so the script block comes ahead of
            // the page markup in the postback reply.
            Response.Write("<script language=javascript>" + script + "</script>");
        }
        /// <summary>
        /// Three-column lookup that sends the id to the hidden field and the code and name to the
        /// two text boxes, in the query's column order. GetDataBind normally fills these same
        /// fields from the session table.
        /// </summary>
        protected void btn_lov_taxregimecode_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qry_str = "Select tax_regime_id,tax_regime_code,tax_regime_name From SLC_ZX_REGIMES_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry_str);
            string url, script;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_taxregimecode.ClientID, 1);
                rtn_info.Add(txt_taxregimecode.ClientID, 2);
                rtn_info.Add(txt_taxregimename.ClientID, 3);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            url = "/Lov/lov.aspx";
            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script + "</script>");
        }
        /// <summary>
        /// Same popup flow as the other lookups, with a hidden id and one text box taking columns 1
        /// and 2.
        /// </summary>
        protected void btn_lov_geographytype_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qry_str = "";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry_str);
            string url, script;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_geographytype.ClientID, 1);
                rtn_info.Add(txt_geographytype.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            url = "/Lov/lov.aspx";
            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script + "</script>");
        }
        /// <summary>
        /// Same two-column pattern, aimed at the geography type name fields.
        /// </summary>
        protected void btn_lov_geographytypename_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qry_str = "";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry_str);
            string url, script;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_geographytypename.ClientID, 1);
                rtn_info.Add(txt_geographytypename.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            url = "/Lov/lov.aspx";
            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script + "</script>");
        }
        /// <summary>
        /// Same two-column pattern, filling the geography code pair.
        /// </summary>
        protected void btn_lov_geographycode_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qry_str = "";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry_str);
            string url, script;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_geographycode.ClientID, 1);
                rtn_info.Add(txt_geographycode.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            url = "/Lov/lov.aspx";
            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script + "</script>");
        }
        /// <summary>
        /// Same two-column pattern, filling the geography name pair.
        /// </summary>
        protected void btn_lov_geographyname_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qry_str = "";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry_str);
            string url, script;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_geographyname.ClientID, 1);
                rtn_info.Add(txt_geographyname.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            url = "/Lov/lov.aspx";
            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_lov_taxcode_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qry_str = "Select TAX_ID,TAX_REGIME_CODE,TAX_NAME From SLC_ZX_TAXES_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry_str);
            string url, script;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_tax.ClientID, 1);
                rtn_info.Add(txt_taxcode.ClientID, 2);
                rtn_info.Add(txt_taxname.ClientID, 3);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            url = "/Lov/lov.aspx";
            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script + "</script>");
        }
        /// <summary>
        /// A tax status is needed before a grid row can be saved, because GridView2_RowCommand
        /// checks hid_taxstatuscode, which this lookup fills from column 1.
        /// </summary>
        protected void btn_lov_taxstatuscode_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qry_str = "Select TAX_STATUS_ID,TAX_STATUS_CODE,TAX_STATUS_NAME From SLC_ZX_STATUS_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry_str);
            string url, script;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_taxstatuscode.ClientID, 1);
                rtn_info.Add(txt_taxstatuscode.ClientID, 2);
                rtn_info.Add(txt_taxstatusname.ClientID, 3);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            url = "/Lov/lov.aspx";
            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script + "</script>");
        }
        /// <summary>
        /// Filling hid_jurisdictioncode here changes the scope of later saves and of the next
        /// GetAllDetail call, since both read that field.
        /// </summary>
        protected void btn_lov_jurisdictioncode_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qry_str = "Select TAX_JURISDICTION_ID,TAX_JURISDICTION_CODE,TAX_JURISDICTION_NAME From SLC_ZX_JURISDICTIONS_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry_str);
            string url, script;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_jurisdictioncode.ClientID, 1);
                rtn_info.Add(txt_jurisdictioncode.ClientID, 2);
                rtn_info.Add(txt_jurisdictionname.ClientID, 3);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            url = "/Lov/lov.aspx";
            script = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script + "</script>");
        }
        /// <summary>
        /// Leaves the page. Anything typed since the last grid command is not saved.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("JurdIndex.aspx");
        }
        protected void btn_lov_partname_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Fills a rounding dropdown from FND_LOOKUP_VALUES for one fixed lookup type, showing
        /// MEANING and posting LOOKUP_CODE. GridView2_RowDataBound calls it once per data row, so
        /// each row costs one query.
        /// </summary>
        protected void Bind_Rounding_Role(DropDownList ddl)
        {
            obj_db = new Database();
            string QryStr = "Select LOOKUP_CODE,MEANING From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'RR_ROUNDINGRU'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(QryStr);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl.DataTextField = "MEANING";
                ddl.DataValueField = "LOOKUP_CODE";
                ddl.DataSource = ds;
                ddl.DataBind();
                // Inserted after DataBind because binding replaces the item list. The placeholder
                // posts "0", which tells "no choice" apart from any code.
                ddl.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                // With no lookup rows the list is still reset, leaving only the placeholder.
                ddl.DataSource = null;
                ddl.DataBind();
                ddl.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            // Clears the shared fields. GridView2 already holds its own reference to the dataset
            // it is binding, so setting ds to null mid-bind does not affect its rows.
            obj_db = null;
            ds = null;
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Passes the ids the account page needs through session, using the same keys
        /// GridView3_RowCommand sets for editing, then redirects without a query id.
        /// </summary>
        protected void btn_taxact_Click(object sender, EventArgs e)
        {
            // Checks the jurisdiction first and then the ledger. Each failure shows its text in
            // the normal message panel and stays on this page.
            if (hid_jurisdictioncode.Value != "") 
            {
                if (hid_ledger.Value != "" && hid_ledger.Value != null)
                {
                
                    // hid_taxrateid is blank when the page was opened without an id, and is then
                    // passed on as an empty string.
                    Session["hid_ledger_id"] = hid_ledger.Value.ToString();
                    Session["hid_tax_id"] = hid_tax.Value.ToString();
                    Session["hid_taxrate_id"] = hid_taxrateid.Value.ToString();
                    Session["hid_taxjurd_id"] = hid_jurisdictioncode.Value.ToString();
                    Response.Redirect("Jurisdiction_Account.aspx");

                }
                else
                {
                    this.diverrmessage.Visible = false;
                    this.divmessage.Visible = true;
                    this.lbl_msg.Text = "Ledger is required...!";
                    return;
                }
            }
            else
            {
                this.diverrmessage.Visible = false;
                this.divmessage.Visible = true;
                this.lbl_msg.Text = "Indicate required information...!";
                return;
            }
        }
        /// <summary>
        /// Uses the keys lov_ds and lov_rtn_info instead of the lovs_ keys of the other lookups.
        /// The URL names this pair, so the popup reads it and not the other.
        /// </summary>
        protected void btn_lov_ledger_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qry_str = "Select LDGER_ID,LEDGER_DESCRIPTION From GL_ACCOUNTING_SETUP";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry_str);
            string url, script;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_ledger.ClientID, 1);
                rtn_info.Add(txt_ledger.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            url = "/Lov/lov.aspx";
            script = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script + "</script>");
        }
        /// <summary>
        /// Builds the full parameter list for SP_DML_SLC_ZX_RATES_B from the header fields and one
        /// grid row's values, then runs it with dml_type "I" or "U" as chosen by
        /// GridView2_RowCommand. Most columns are sent blank; only rate, tax, status, jurisdiction,
        /// owner and audit values come from the page or session.
        /// </summary>
        protected void TaxRate_DML(string dml_type, string hid_rate_id, string PERCENTAGE_RATE, string EFFECTIVE_FROM, string EFFECTIVE_TO, string QUANTITY_RATE, string UOM_CODE)
        {
            obj_db = new Database();
            // Has 71 slots, and the call below reads @Pout by index 66. Adding or reordering
            // parameters must keep @Pout at the index passed to the call.
            spParam = new SqlParameter[71];
            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", hid_rate_id, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@TAX_RATE_CODE", txt_taxratecode.Text, "String", "In");
            // Each optional value gets the same test: blank input is swapped for
            // Convert.DBNull.ToString() and keeps the type name given to dbParameter. The end
            // dates and both rate amounts follow the same rule.
            spParam[2] = obj_db.dbParameter("@EFFECTIVE_FROM", EFFECTIVE_FROM == "" ? Convert.DBNull.ToString() : EFFECTIVE_FROM, "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@EFFECTIVE_TO", EFFECTIVE_TO == "" ? Convert.DBNull.ToString() : EFFECTIVE_TO, "DateTime", "In");
            spParam[4] = obj_db.dbParameter("@TAX_REGIME_CODE", txt_taxregimecode.Text, "String", "In");
            spParam[5] = obj_db.dbParameter("@TAX", txt_taxcode.Text, "String", "In");
            spParam[6] = obj_db.dbParameter("@TAX_STATUS_CODE", txt_taxstatuscode.Text, "String", "In");
            spParam[7] = obj_db.dbParameter("@SCHEDULE_BASED_RATE_FLAG", "", "String", "In");
            // The rate type comes from the page-level dropdown, not from the row, so every row
            // saved gets the type selected at that moment.
            spParam[8] = obj_db.dbParameter("@RATE_TYPE_CODE", ddl_Ratetype.SelectedValue.ToString(), "String", "In");
            spParam[9] = obj_db.dbParameter("@PERCENTAGE_RATE", PERCENTAGE_RATE == "" ? Convert.DBNull.ToString() : PERCENTAGE_RATE, "Double", "In");
            spParam[10] = obj_db.dbParameter("@QUANTITY_RATE", QUANTITY_RATE == "" ? Convert.DBNull.ToString() : QUANTITY_RATE, "Double", "In");
            // For UOM, the no-choice test is the value "0" rather than a blank string.
            spParam[11] = obj_db.dbParameter("@UOM_CODE", UOM_CODE == "0" ? Convert.DBNull.ToString() : UOM_CODE, "String", "In");
            spParam[12] = obj_db.dbParameter("@TAX_JURISDICTION_CODE", txt_jurisdictioncode.Text, "String", "In");
            spParam[13] = obj_db.dbParameter("@RECOVERY_TYPE_CODE", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@ACTIVE_FLAG", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@DEFAULT_RATE_FLAG", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_FROM", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[17] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_TO", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[18] = obj_db.dbParameter("@DEFAULT_REC_TYPE_CODE", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@DEFAULT_REC_RATE_CODE", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@OFFSET_TAX", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@OFFSET_STATUS_CODE", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@OFFSET_TAX_RATE_CODE", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@RECOVERY_RULE_CODE", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@DEF_REC_SETTLEMENT_OPTION_CODE", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@VAT_TRANSACTION_TYPE_CODE", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@RECORD_TYPE_CODE", "", "String", "In");
            // Audit columns take the user id from Session["s_id"], the same key Page_Load checks,
            // and the server's current time as formatted by DateTime.ToString for the current
            // culture.
            spParam[27] = obj_db.dbParameter("@CREATED_BY", Session["s_id"].ToString(), "Int32", "In");
            spParam[28] = obj_db.dbParameter("@CREATION_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[29] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["s_id"].ToString(), "Int32", "In");
            spParam[30] = obj_db.dbParameter("@LAST_UPDATE_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[31] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[32] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[33] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[34] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[35] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[39] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[40] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[41] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[42] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[43] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[44] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[45] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[46] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[47] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[48] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[49] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[50] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[51] = obj_db.dbParameter("@PROGRAM_LOGIN_ID", Convert.DBNull.ToString(), "Int32", "In");
            // The id placed by the content owner lookup or by GetAll.
            spParam[52] = obj_db.dbParameter("@CONTENT_OWNER_ID", hid_configowner.Value, "Int32", "In");
            spParam[53] = obj_db.dbParameter("@ADJ_FOR_ADHOC_AMT_CODE", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@ALLOW_ADHOC_TAX_RATE_FLAG", "", "String", "In");
            spParam[55] = obj_db.dbParameter("@TAX_CLASS", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@SOURCE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[57] = obj_db.dbParameter("@TAXABLE_BASIS_FORMULA_CODE", "", "String", "In");
            spParam[58] = obj_db.dbParameter("@INCLUSIVE_TAX_FLAG", "", "String", "In");
            spParam[59] = obj_db.dbParameter("@TAX_INCLUSIVE_OVERRIDE_FLAG", "", "String", "In");
            spParam[60] = obj_db.dbParameter("@ALLOW_EXEMPTIONS_FLAG", "", "String", "In");
            spParam[61] = obj_db.dbParameter("@ALLOW_EXCEPTIONS_FLAG", "", "String", "In");
            spParam[62] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParam[63] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
            // Fixed form type sent on insert and update from this page; TaxRate_Delete sends a
            // blank one instead.
            spParam[64] = obj_db.dbParameter("@Form_Type", "JTR", "String", "In");
            spParam[65] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            // The only output parameter, read back by index 66 below.
            spParam[66] = obj_db.dbParameter("@Pout", "0", "Int32", "Out");
            // The four trailing ids come from hidden fields filled by GetDataBind, GetAll or the
            // lookups. TaxRate_Delete does not send them.
            spParam[67] = obj_db.dbParameter("@TAX_ID", hid_tax.Value, "Int32", "In");
            spParam[68] = obj_db.dbParameter("@TAX_REGIME_ID", hid_taxregimecode.Value, "Int32", "In");
            spParam[69] = obj_db.dbParameter("@TAX_JURISDICTION_ID", hid_jurisdictioncode.Value, "Int32", "In");
            spParam[70] = obj_db.dbParameter("@TAX_STATUS_ID", hid_taxstatuscode.Value, "Int32", "In");

            // The value read from @Pout stays inside this method; GridView2_RowCommand reloads the
            // grid to show the new or changed row.
            hid_rate_id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_ZX_RATES_B", spParam, 66);
        }
        /// <summary>
        /// Copies the regime, tax and jurisdiction of the first row of Session["TableJurdData"]
        /// into the header. The cast needs that entry to hold a DataTable, and an empty table
        /// leaves the fields unchanged.
        /// </summary>
        protected void GetDataBind()
        {
            DataTable jurdata = (DataTable)Session["TableJurdData"];
            if (jurdata.Rows.Count > 0)
            {
                hid_taxregimecode.Value = jurdata.Rows[0]["TAX_REGIME_ID"].ToString();
                txt_taxregimecode.Text = jurdata.Rows[0]["TAX_REGIME_CODE"].ToString();
                txt_taxregimename.Text = jurdata.Rows[0]["TAX_REGIME_NAME"].ToString();
                hid_tax.Value = jurdata.Rows[0]["Tax_ID"].ToString();
                txt_taxcode.Text = jurdata.Rows[0]["TAX_CODE"].ToString();
                txt_taxname.Text = jurdata.Rows[0]["TAX_Name"].ToString();
                // Overwrites the jurisdiction id that Page_Load read from Session["hid_Jurd_ids"].
                hid_jurisdictioncode.Value = jurdata.Rows[0]["TAX_JURISDICTION_ID"].ToString();
                txt_jurisdictioncode.Text = jurdata.Rows[0]["TAX_JURISDICTION_CODE"].ToString();
                txt_jurisdictionname.Text = jurdata.Rows[0]["TAX_JURISDICTION_NAME"].ToString();
            }
        }
        /// <summary>
        /// Loads the rates for the current rate id and jurisdiction into GridView2 and appends one
        /// empty row. With three stored rates the grid shows four rows; the fourth has a blank
        /// hid_rate_id, which GridView2_RowCommand treats as an insert.
        /// </summary>
        protected void GetAllDetail()
        {

            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            // With no rate id the procedure receives "%" instead of a blank string. Both ids are
            // sent typed as strings.
            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", hid_taxrateid.Value == "" ? "%" : hid_taxrateid.Value, "String", "In");
            spParam[1] = obj_db.dbParameter("@TAX_JURISDICTION_ID", hid_jurisdictioncode.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_RATES_B",spParam);
            // Runs exactly once. The added row has every column null, so its bound controls render
            // empty.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView2.DataSource = ds;
            GridView2.DataBind();
        }
        /// <summary>
        /// Handles GridView2's row buttons. The command source must be a LinkButton inside a
        /// GridViewRow; otherwise the as-casts give null and reading RowIndex throws.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int rowIndex = ((e.CommandSource as LinkButton).NamingContainer as GridViewRow).RowIndex;
            // gadd saves the row: a blank hid_rate_id inserts and a filled one updates. Both need
            // a jurisdiction id, a tax status id and a rate type past the first dropdown item.
            if (e.CommandName == "gadd")
            {
                // SelectedIndex 0 is the first dropdown entry, which counts as no rate type
                // chosen.
                if (hid_jurisdictioncode.Value != "" && ddl_Ratetype.SelectedIndex > 0)
                {
                    // These are the posted values, because Page_Load does not rebind the grid on
                    // postback and the rows are restored from view state.
                    string hid_rate_id = (GridView2.Rows[rowIndex].FindControl("hid_rate_id") as HiddenField).Value;
                    string UOM_CODE = (GridView2.Rows[rowIndex].FindControl("ddl_uom") as DropDownList).SelectedValue;
                    string QUANTITY_RATE = (GridView2.Rows[rowIndex].FindControl("txt_qntyrate") as TextBox).Text;
                    string PERCENTAGE_RATE = (GridView2.Rows[rowIndex].FindControl("txt_pertgerate") as TextBox).Text;
                    string EFFECTIVE_FROM = (GridView2.Rows[rowIndex].FindControl("txt_efffrom") as TextBox).Text;
                    string EFFECTIVE_TO = (GridView2.Rows[rowIndex].FindControl("txt_efffrto") as TextBox).Text;
                    // For example, the trailing blank row from GetAllDetail with a status chosen
                    // takes this branch and calls TaxRate_DML with "I".
                    if (hid_rate_id == "" && hid_jurisdictioncode.Value != "" && hid_taxstatuscode.Value != "")
                    {
                        TaxRate_DML("I", hid_rate_id, PERCENTAGE_RATE, EFFECTIVE_FROM, EFFECTIVE_TO, QUANTITY_RATE, UOM_CODE);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (hid_rate_id != "" && hid_jurisdictioncode.Value != "" && hid_taxstatuscode.Value != "")
                    {
                        TaxRate_DML("U", hid_rate_id, PERCENTAGE_RATE, EFFECTIVE_FROM, EFFECTIVE_TO, QUANTITY_RATE, UOM_CODE);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        // Reached only when hid_taxstatuscode is blank, since the jurisdiction was
                        // already checked above.
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
                    // Rebinding after any outcome discards the typed values and restores the
                    // trailing blank row.
                    GetAllDetail();
                    diverrmessage.Visible = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
            else if (e.CommandName == "gDelete")
            {
                // Delete uses only the row's hidden rate id; the trailing blank row has an empty
                // one.
                string hid_rate_id = (GridView2.Rows[rowIndex].FindControl("hid_rate_id") as HiddenField).Value;
                TaxRate_Delete(hid_rate_id, "D");
                // Reloaded so the grid reflects the table after the delete call.
                GetAllDetail();
                divmessage.Visible = true;
                lbl_msg.Text = Global.delete_msg;
            }
        }
        /// <summary>
        /// Runs for each row while GridView2 binds. Only data rows are touched; header and footer
        /// rows pass through unchanged.
        /// </summary>
        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                HiddenField p = (HiddenField)e.Row.FindControl("hid_uom_id");
                DropDownList q = (DropDownList)e.Row.FindControl("ddl_uom");
                DropDownList r = (DropDownList)e.Row.FindControl("ddl_rolebounding");

                // The hidden UOM id is copied into the dropdown only when set. The blank row from
                // GetAllDetail has none, so its dropdown keeps its default item.
                if (p.Value != null && p.Value != "")
                {
                    q.SelectedValue = p.Value;
                }
                // The rounding dropdown is optional in the row template. When found, it is rebound
                // through Bind_Rounding_Role on every row.
                if (r != null)
                {
                    Bind_Rounding_Role(r);
                }
            }
        }
        /// <summary>
        /// Sets which rate columns of GridView2 are visible from the rate type value: "1" shows
        /// columns 0 and 1 and hides 2, "2" shows only column 2, and any other value shows all
        /// three.
        /// </summary>
        protected void ddl_Ratetype_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Visibility is set inside the row loop, so it changes only when the grid has at least
            // one data row. Every pass sets the same values.
            foreach (GridViewRow row in GridView2.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    row.FindControl("txt_pertgerate");
                    row.FindControl("txt_qntyrate");
                    row.FindControl("ddl_uom");

                    if (ddl_Ratetype.SelectedValue == "1")
                    {
                        GridView2.Columns[2].Visible = false;
                        GridView2.Columns[0].Visible = true;
                        GridView2.Columns[1].Visible = true;
                    }
                    else if (ddl_Ratetype.SelectedValue == "2")
                    {
                        GridView2.Columns[0].Visible = false;
                        GridView2.Columns[1].Visible = false;
                        GridView2.Columns[2].Visible = true;
                    }
                    else
                    {
                        GridView2.Columns[0].Visible = true;
                        GridView2.Columns[1].Visible = true;
                        GridView2.Columns[2].Visible = true;
                    }
                }
            }
        }
        /// <summary>
        /// Calls the same procedure as TaxRate_DML with the dml_type passed by GridView2_RowCommand
        /// ("D"). It sends only the rate id, with blanks or DBNull strings for the rest, builds 67
        /// parameters without the four trailing ids, and reads no result.
        /// </summary>
        protected void TaxRate_Delete(string TaxRate_ID, string dml_type)
        {
            obj_db = new Database();
            spParam = new SqlParameter[67];
            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", TaxRate_ID, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@TAX_RATE_CODE", "", "String", "In");
            spParam[2] = obj_db.dbParameter("@EFFECTIVE_FROM", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@EFFECTIVE_TO", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[4] = obj_db.dbParameter("@TAX_REGIME_CODE", "", "String", "In");
            spParam[5] = obj_db.dbParameter("@TAX", "", "String", "In");
            spParam[6] = obj_db.dbParameter("@TAX_STATUS_CODE", "", "String", "In");
            spParam[7] = obj_db.dbParameter("@SCHEDULE_BASED_RATE_FLAG", "", "String", "In");
            spParam[8] = obj_db.dbParameter("@RATE_TYPE_CODE", "", "String", "In");
            spParam[9] = obj_db.dbParameter("@PERCENTAGE_RATE", Convert.DBNull.ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@QUANTITY_RATE", Convert.DBNull.ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@UOM_CODE", Convert.DBNull.ToString(), "String", "In");
            spParam[12] = obj_db.dbParameter("@TAX_JURISDICTION_CODE", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@RECOVERY_TYPE_CODE", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@ACTIVE_FLAG", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@DEFAULT_RATE_FLAG", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_FROM", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[17] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_TO", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[18] = obj_db.dbParameter("@DEFAULT_REC_TYPE_CODE", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@DEFAULT_REC_RATE_CODE", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@OFFSET_TAX", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@OFFSET_STATUS_CODE", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@OFFSET_TAX_RATE_CODE", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@RECOVERY_RULE_CODE", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@DEF_REC_SETTLEMENT_OPTION_CODE", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@VAT_TRANSACTION_TYPE_CODE", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@RECORD_TYPE_CODE", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@CREATED_BY", Convert.DBNull.ToString(), "Int32", "In");
            spParam[28] = obj_db.dbParameter("@CREATION_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[29] = obj_db.dbParameter("@LAST_UPDATED_BY", Convert.DBNull.ToString(), "Int32", "In");
            spParam[30] = obj_db.dbParameter("@LAST_UPDATE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[31] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Convert.DBNull.ToString(), "Int32", "In");
            spParam[32] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[33] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[34] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[35] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[39] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[40] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[41] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[42] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[43] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[44] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[45] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[46] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[47] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[48] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[49] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[50] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[51] = obj_db.dbParameter("@PROGRAM_LOGIN_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[52] = obj_db.dbParameter("@CONTENT_OWNER_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[53] = obj_db.dbParameter("@ADJ_FOR_ADHOC_AMT_CODE", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@ALLOW_ADHOC_TAX_RATE_FLAG", "", "String", "In");
            spParam[55] = obj_db.dbParameter("@TAX_CLASS", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@SOURCE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[57] = obj_db.dbParameter("@TAXABLE_BASIS_FORMULA_CODE", "", "String", "In");
            spParam[58] = obj_db.dbParameter("@INCLUSIVE_TAX_FLAG", "", "String", "In");
            spParam[59] = obj_db.dbParameter("@TAX_INCLUSIVE_OVERRIDE_FLAG", "", "String", "In");
            spParam[60] = obj_db.dbParameter("@ALLOW_EXEMPTIONS_FLAG", "", "String", "In");
            spParam[61] = obj_db.dbParameter("@ALLOW_EXCEPTIONS_FLAG", "", "String", "In");
            spParam[62] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParam[63] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
            spParam[64] = obj_db.dbParameter("@Form_Type", "", "String", "In");
            spParam[65] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParam[66] = obj_db.dbParameter("@Pout", "", "Int32", "In");
            obj_db.ExecuteSP_NoReturnVal("SP_DML_SLC_ZX_RATES_B", spParam);
        }
        /// <summary>
        /// Fills the header fields (owner, rate type, rate code, status) from the first row
        /// returned for the decrypted rate id. It uses the same procedure as GetAllDetail, and
        /// nothing changes if no row matches.
        /// </summary>
        protected void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", hid_taxrateid.Value, "String", "In");
            spParam[1] = obj_db.dbParameter("@TAX_JURISDICTION_ID", hid_jurisdictioncode.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_RATES_B",spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                hid_configowner.Value = ds.Tables[0].Rows[0]["CONTENT_OWNER_ID"].ToString();
                txt_configowner.Text = ds.Tables[0].Rows[0]["Content_Owner_Name"].ToString();
                // RATE_TYPE_CODE must be one of the dropdown's values, because DropDownList throws
                // when SelectedValue is set to a value missing from its items.
                ddl_Ratetype.SelectedValue = ds.Tables[0].Rows[0]["RATE_TYPE_CODE"].ToString();
                txt_taxratecode.Text = ds.Tables[0].Rows[0]["TAX_RATE_CODE"].ToString();
                hid_taxstatuscode.Value = ds.Tables[0].Rows[0]["TAX_STATUS_ID"].ToString();
                txt_taxstatuscode.Text = ds.Tables[0].Rows[0]["TAX_STATUS_CODE"].ToString();
                txt_taxstatusname.Text = ds.Tables[0].Rows[0]["TAX_STATUS_NAME"].ToString();
            }
        }
        /// <summary>
        /// Lists every tax account of the jurisdiction in GridView3, passing "%" as the account id.
        /// Here the jurisdiction id is typed Int32, unlike the string-typed ids in GetAll.
        /// </summary>
        protected void Jurd_TaxAct_GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();        
            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@TAX_ACCOUNT_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@TAX_JURISDICTION_ID", hid_jurisdictioncode.Value, "Int32", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_ACCOUNTS_Jurd_TaxAct",spParam);
            // With no rows, GridView3 is left unbound.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView3.DataSource = ds;
                GridView3.DataBind();
            }
        }
        /// <summary>
        /// Builds the clicked row's ids for any command but acts only on gedit. That command opens
        /// the account page for the row through session values and an encrypted query id.
        /// </summary>
        protected void GridView3_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            DataTable table = GridviewMethod(e);

            string taxact_id = table.Rows[0]["TaxActID"].ToString();
            if (e.CommandName == "gedit")
            {
                // Same session keys as btn_taxact_Click, so the new-account and edit routes fill
                // the same entries.
                Session["hid_ledger_id"] = table.Rows[0]["TaxLegID"].ToString();
                Session["hid_taxrate_id"] = table.Rows[0]["TaxRatID"].ToString();
                Session["hid_taxjurd_id"] = table.Rows[0]["TaxJrdID"].ToString();
                Session["hid_tax_id"] = table.Rows[0]["TaxID"].ToString();
                Response.Redirect("Jurisdiction_Account.aspx?id=" + Global.Encrypt(taxact_id));
            }
        }
        /// <summary>
        /// Turns the hidden fields of the clicked GridView3 row into a one-row DataTable with five
        /// string columns. The command source must be a LinkButton, or the cast throws.
        /// </summary>
        private static  DataTable GridviewMethod(GridViewCommandEventArgs e)
        {
            // These column names are the ones GridView3_RowCommand reads back.
            DataTable table = new DataTable()
            {
                Columns =
                            {
                               { "TaxActID", typeof(string) },
                               { "TaxJrdID", typeof(string) },
                               { "TaxRatID", typeof(string) },
                               { "TaxLegID", typeof(string) },
                               { "TaxID", typeof(string) }
                                                                          
                            }
            };

            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            // Removes any literal "&nbsp;" text from each value, so a field holding only that text
            // yields an empty string.
            string hidtaxactID = ((HiddenField)row.FindControl("hid_taxAct_id")).Value.Replace("&nbsp;", "");
            string hidtaxjurdID = ((HiddenField)row.FindControl("hid_taxJud_id")).Value.Replace("&nbsp;", "");
            string hidtaxratID = ((HiddenField)row.FindControl("hid_taxRat_id")).Value.Replace("&nbsp;", "");
            string hidtaxlegID = ((HiddenField)row.FindControl("hid_taxLeg_id")).Value.Replace("&nbsp;", "");
            string hidtaxID = ((HiddenField)row.FindControl("hid_tax_id")).Value.Replace("&nbsp;", "");
            DataRow prow = table.NewRow();
            prow["TaxActID"] = hidtaxactID;
            prow["TaxJrdID"] = hidtaxjurdID;
            prow["TaxRatID"] = hidtaxratID;
            prow["TaxLegID"] = hidtaxlegID;
            prow["TaxID"] = hidtaxID;
            table.Rows.Add(prow);
            return table;
        }
    }
}
