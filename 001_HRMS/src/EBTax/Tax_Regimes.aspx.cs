/*
 * Backs a page that creates or edits one tax regime record and lists that regime's usage rows in
 * an editable grid. On first load it fills three lookup dropdowns. When the query string carries
 * an encrypted id, it decrypts the id into hid_regimeid and GetAll copies the stored regime into
 * the form; the usage grid is bound in either case. Each lookup button stores a query result and a
 * map of target control ids in Session, then opens /Lov/lov.aspx in a popup. Save sends all form
 * values to one stored procedure as an insert or an update. Grid commands do the same for usage
 * rows, and both choices rest on whether hid_regimeid is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;



namespace HRMS.EBTax
{
    public class Tax_Regimes : System.Web.UI.Page
    {
        /// <summary>
        /// A new page object serves each request, so obj_db, spParam and ds only pass values
        /// between methods within one request. Each method that uses them assigns fresh instances
        /// first. Values that must survive a postback live in the hidden fields below or in
        /// Session.
        /// </summary>
        private Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        /// <summary>
        /// These protected fields are matched by ID to the controls declared in the page markup, so
        /// renaming one here means renaming the control there as well.
        /// </summary>
        protected Button btn_save;
        protected Button btn_cancel;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        /// <summary>
        /// hid_regimeid holds the decrypted regime id of an existing record and stays empty for a
        /// new one. btn_save_Click and GridView2_RowCommand branch on it, and GetAll, GetAllDetail,
        /// DML and DML_DETAIL all send it to their procedures.
        /// </summary>
        protected HiddenField hid_regimeid;
        /// <summary>
        /// Receives whatever string the save procedure's helper call returns at the end of DML.
        /// </summary>
        protected HiddenField hid_taxregimecode;
        /// <summary>
        /// Each hidden field paired with a text box holds the code or id picked in a lookup popup,
        /// while the text box holds its display text. For country, parent regime, currency,
        /// exchange rate type and collecting authority, DML sends the hidden value, not the text.
        /// hid_countryId must be non-empty before btn_save_Click will write anything.
        /// </summary>
        protected HiddenField hid_countryId;
        protected TextBox txt_regimecode;
        protected RequiredFieldValidator req_taxregime;
        protected TextBox txt_Country;
        protected RequiredFieldValidator req_Country;
        protected HtmlButton btn_lov_Country;
        protected HiddenField hid_parentCode;
        protected TextBox txt_Name;
        protected RequiredFieldValidator req_Name;
        protected TextBox txt_PregimeCode;
        protected HtmlButton btn_lov_PregimeCode;
        protected DropDownList ddl_Rlevel;
        protected TextBox txt_Efrom;
        protected RequiredFieldValidator req_Efrom;
        protected TextBox txt_Eto;
        protected HtmlInputCheckBox ContentPlaceHolder1_chkbox_Usedregime;
        protected HtmlInputCheckBox ContentPlaceHolder1_chkbox_Allrec;
        protected HtmlInputCheckBox ContentPlaceHolder1_chkbox_allow_exemptions;
        protected HtmlInputCheckBox ContentPlaceHolder1_chkbox_Allow_override;
        protected HtmlInputCheckBox ContentPlaceHolder1_chkbox_Allow_Exeptions;
        protected HiddenField hid_taxcurId;
        protected TextBox txt_taxCur;
        protected HtmlButton btn_lov_taxCur;
        protected HtmlInputCheckBox ContentPlaceHolder1_chkbox_Rounding;
        protected HiddenField hid_exchraId;
        protected TextBox txt_minaccunit;
        protected TextBox txt_exchratype;
        protected HtmlButton btn_lov_exchratype;
        protected HiddenField hid_reptaxauthId;
        protected DropDownList ddl_RoundingRole;
        protected TextBox txt_reptaxauth;
        protected HtmlButton btn_lov_reptaxauth;
        protected HiddenField hid_ColltaxauthId;
        protected TextBox txt_taxpercision;
        protected TextBox txt_Colltaxauth;
        protected HtmlButton btn_lov_Colltaxauth;
        protected DropDownList ddl_Allowtaxinclu;
        protected DropDownList ddl_Defrecstat;
        protected HtmlInputCheckBox chkbox_Allow_Jurisdictions;
        protected HtmlInputCheckBox chkbox_Registration_number;
        protected HtmlInputCheckBox chkbox_Compounding;
        protected GridView GridView2;
        protected Label lbl_due;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are required. Response.Redirect with only a URL ends the current
            // response, so nothing below runs for a request without them, and later handlers can
            // read Session["u_id"] and Session["s_id"] directly.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Dropdowns and the stored record are loaded only on the first request. On postbacks
            // the controls keep their values through view state, and rebinding here would
            // overwrite what the user typed or picked before the click handlers run.
            if (!IsPostBack)
            {
                // Each bind leaves a "--- Select ---" item with value "0" at the top, so a new
                // record starts on that choice, and saving it untouched sends "0".
                Bind_Rounding_Role();
                Bind_Allow_Tax_Inc();
                Bind_Defl_Rec_Setel();
                if(Request.QueryString["id"]!=null)
                {
                    // The plain id is the key for loading, saving and the usage grid for the rest
                    // of the page's life, because hid_regimeid carries it across postbacks.
                    hid_regimeid.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                
                    GetAll();
                }
                // This runs for new and existing regimes alike; for a new one, hid_regimeid is
                // still empty when it is passed to the usage procedure.
                GetAllDetail();
            }

        }
        /// <summary>
        /// Builds the 79 positional parameters of SP_DML_SLC_ZX_REGIMES_B from the form and runs
        /// the procedure. dml_type is "I" from the insert branch or "U" from the update branch of
        /// btn_save_Click. Checkbox flags go as "Y" or "N", and dropdowns send their selected
        /// value, which is "0" when the placeholder is chosen. Slots with no form field pass
        /// DBNull.Value.ToString(). The array size and indexes must agree: adding a parameter means
        /// raising the size and using the next free index.
        /// </summary>
        private void DML(string dml_type)
        {
            obj_db = new Database();
            
            spParam = new SqlParameter[79];
            spParam[0] = obj_db.dbParameter("@tax_regime_code", txt_regimecode.Text, "String", "In");
            spParam[1] = obj_db.dbParameter("@parent_regime_code", hid_parentCode.Value , "String", "In");
            spParam[2] = obj_db.dbParameter("@has_sub_regime_flag", ContentPlaceHolder1_chkbox_Usedregime.Checked ? "Y" : "N", "String", "In");
            // ddl_Rlevel is not filled in this class, so its items come from elsewhere; GetAll
            // sets it back from country_or_group_code.
            spParam[3] = obj_db.dbParameter("@country_or_group_code", ddl_Rlevel.SelectedValue.ToString(), "String", "In");
            spParam[4] = obj_db.dbParameter("@country_code", hid_countryId.Value, "String", "In");
            spParam[5] = obj_db.dbParameter("@geography_type", System.DBNull.Value.ToString(), "String", "In");
            // Both dates pass the raw text of their boxes with type "datetime", so the conversion
            // happens in the Database helper, and the entry must be text that helper accepts.
            spParam[6] = obj_db.dbParameter("@effective_from", txt_Efrom.Text, "datetime", "In");
            spParam[7] = obj_db.dbParameter("@effective_to", txt_Eto.Text, "datetime", "In");
            spParam[8] = obj_db.dbParameter("@exchange_rate_type", hid_exchraId.Value.ToString(), "String", "In");
            spParam[9] = obj_db.dbParameter("@tax_currency_code", hid_taxcurId.Value, "String", "In");
            spParam[10] = obj_db.dbParameter("@thrshld_grouping_lvl_code", System.DBNull.Value.ToString(), "String", "In");
            spParam[11] = obj_db.dbParameter("@rounding_rule_code", ddl_RoundingRole.SelectedValue.ToString(), "String", "In");
            // Precision and minimum unit pass the typed text with type Int32, so a non-numeric
            // entry reaches the helper unchanged.
            spParam[12] = obj_db.dbParameter("@tax_precision", txt_taxpercision.Text, "Int32", "In");
            spParam[13] = obj_db.dbParameter("@minimum_accountable_unit", txt_minaccunit.Text, "Int32", "In");
            spParam[14] = obj_db.dbParameter("@tax_status_rule_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[15] = obj_db.dbParameter("@def_place_of_supply_type_code", System.DBNull.Value.ToString(), "String", "In");
            spParam[16] = obj_db.dbParameter("@applicability_rule_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[17] = obj_db.dbParameter("@place_of_supply_rule_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[18] = obj_db.dbParameter("@tax_calc_rule_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[19] = obj_db.dbParameter("@taxable_basis_thrshld_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[20] = obj_db.dbParameter("@tax_rate_thrshld_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[21] = obj_db.dbParameter("@tax_amt_thrshld_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[22] = obj_db.dbParameter("@tax_rate_rule_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[23] = obj_db.dbParameter("@taxable_basis_rule_flag", System.DBNull.Value.ToString(), "String", "In");
            // This checkbox is sent twice. Here it goes as a Y/N flag, and at index 65 it goes as
            // "1"/"0". GetAll reads tax_inclusive_override_flag back by comparing it with "1".
            spParam[24] = obj_db.dbParameter("@def_inclusive_tax_flag", ContentPlaceHolder1_chkbox_Allow_override.Checked ? "Y" : "N", "String", "In");
            spParam[25] = obj_db.dbParameter("@has_other_jurisdictions_flag", chkbox_Allow_Jurisdictions.Checked ? "Y" : "N", "String", "In");
            spParam[26] = obj_db.dbParameter("@allow_rounding_override_flag", ContentPlaceHolder1_chkbox_Rounding.Checked ? "Y" : "N", "String", "In");
            spParam[27] = obj_db.dbParameter("@allow_exemptions_flag", ContentPlaceHolder1_chkbox_allow_exemptions.Checked ? "Y" : "N", "String", "In");
            spParam[28] = obj_db.dbParameter("@allow_exceptions_flag", ContentPlaceHolder1_chkbox_Allow_Exeptions.Checked ? "Y" : "N", "String", "In");
            spParam[29] = obj_db.dbParameter("@allow_recoverability_flag", ContentPlaceHolder1_chkbox_Allrec.Checked ? "Y" : "N", "String", "In");
            spParam[30] = obj_db.dbParameter("@auto_prvn_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[31] = obj_db.dbParameter("@has_tax_det_date_rule_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[32] = obj_db.dbParameter("@has_exch_rate_date_rule_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[33] = obj_db.dbParameter("@has_tax_point_date_rule_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[34] = obj_db.dbParameter("@use_legal_msg_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[35] = obj_db.dbParameter("@regn_num_same_as_le_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[36] = obj_db.dbParameter("@def_rec_settlement_option_code", ddl_Defrecstat.SelectedValue, "String", "In");
            spParam[37] = obj_db.dbParameter("@record_type_code", System.DBNull.Value.ToString(), "String", "In");
            // Audit slots take the user id from Session["u_id"] and the session id from
            // Session["s_id"], both checked by Page_Load on every request. Creation and update
            // times are both stamped with the current server time on inserts and updates alike.
            spParam[38] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[39] = obj_db.dbParameter("@creation_date", System.DateTime.Now.ToString(), "datetime", "In");
            spParam[40] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[41] = obj_db.dbParameter("@last_update_date", System.DateTime.Now.ToString(), "datetime", "In");
            spParam[42] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParam[43] = obj_db.dbParameter("@request_id", System.DBNull.Value.ToString(), "Int32", "In");
            spParam[44] = obj_db.dbParameter("@program_application_id", System.DBNull.Value.ToString(), "Int32", "In");
            spParam[45] = obj_db.dbParameter("@program_id", System.DBNull.Value.ToString(), "Int32", "In");
            spParam[46] = obj_db.dbParameter("@program_login_id", System.DBNull.Value.ToString(), "Int32", "In");
            // attribute1 to attribute15 and attribute_category have no form fields on this page,
            // and every one is sent as DBNull.Value.ToString().
            spParam[47] = obj_db.dbParameter("@attribute1", System.DBNull.Value.ToString(), "String", "In");
            spParam[48] = obj_db.dbParameter("@attribute2", System.DBNull.Value.ToString(), "String", "In");
            spParam[49] = obj_db.dbParameter("@attribute3", System.DBNull.Value.ToString(), "String", "In");
            spParam[50] = obj_db.dbParameter("@attribute4", System.DBNull.Value.ToString(), "String", "In");
            spParam[51] = obj_db.dbParameter("@attribute5", System.DBNull.Value.ToString(), "String", "In");
            spParam[52] = obj_db.dbParameter("@attribute6", System.DBNull.Value.ToString(), "String", "In");
            spParam[53] = obj_db.dbParameter("@attribute7", System.DBNull.Value.ToString(), "String", "In");
            spParam[54] = obj_db.dbParameter("@attribute8", System.DBNull.Value.ToString(), "String", "In");
            spParam[55] = obj_db.dbParameter("@attribute9", System.DBNull.Value.ToString(), "String", "In");
            spParam[56] = obj_db.dbParameter("@attribute10", System.DBNull.Value.ToString(), "String", "In");
            spParam[57] = obj_db.dbParameter("@attribute11", System.DBNull.Value.ToString(), "String", "In");
            spParam[58] = obj_db.dbParameter("@attribute12", System.DBNull.Value.ToString(), "String", "In");
            spParam[59] = obj_db.dbParameter("@attribute13", System.DBNull.Value.ToString(), "String", "In");
            spParam[60] = obj_db.dbParameter("@attribute14", System.DBNull.Value.ToString(), "String", "In");
            spParam[61] = obj_db.dbParameter("@attribute15", System.DBNull.Value.ToString(), "String", "In");
            spParam[62] = obj_db.dbParameter("@attribute_category", System.DBNull.Value.ToString(), "String", "In");
            spParam[63] = obj_db.dbParameter("@def_registr_party_type_code", chkbox_Registration_number.Checked ? "Y" : "N", "String", "In");
            spParam[64] = obj_db.dbParameter("@registration_type_rule_flag", System.DBNull.Value.ToString(), "String", "In");
            spParam[65] = obj_db.dbParameter("@tax_inclusive_override_flag", ContentPlaceHolder1_chkbox_Allow_override.Checked ? "1": "0", "String", "In");
            spParam[66] = obj_db.dbParameter("@regime_precedence", System.DBNull.Value.ToString(), "Int32", "In");
            spParam[67] = obj_db.dbParameter("@cross_regime_compounding_flag", chkbox_Compounding.Checked ? "Y"  : "N", "String", "In");
            // This is empty on insert, because hid_regimeid is only filled when the page was
            // opened with an id; on update it selects the row to change.
            spParam[68] = obj_db.dbParameter("@tax_regime_id", hid_regimeid.Value, "Int32", "In");  
            spParam[69] = obj_db.dbParameter("@geography_id", System.DBNull.Value.ToString(), "Int32", "In");
            spParam[70] = obj_db.dbParameter("@thrshld_chk_tmplt_code", System.DBNull.Value.ToString(), "String", "In");
            spParam[71] = obj_db.dbParameter("@period_set_name", System.DBNull.Value.ToString(), "String", "In");
            // This slot takes the selected value of ddl_Allowtaxinclu. The collecting-authority
            // slot below takes the hidden field filled by its lookup popup.
            spParam[72] = obj_db.dbParameter("@rep_tax_authority_id", ddl_Allowtaxinclu.SelectedValue, "Int32", "In");
            spParam[73] = obj_db.dbParameter("@coll_tax_authority_id", hid_ColltaxauthId.Value, "Int32", "In");
            spParam[74] = obj_db.dbParameter("@tax_account_precedence_code", System.DBNull.Value.ToString() , "String", "In");
            spParam[75] = obj_db.dbParameter("@object_version_number", System.DBNull.Value.ToString(), "Int32", "In");
            // The value is "I" or "U", typed Char here, whereas DML_DETAIL sends its own DML_TYPE
            // as String.
            spParam[76] = obj_db.dbParameter("@DML_TYPE", dml_type, "Char", "In");
            spParam[77] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParam[78] = obj_db.dbParameter("@tax_regime_name", txt_Name.Text, "String", "In");
            
            // The third argument is a position in spParam handed to the helper. The returned
            // string is kept in hid_taxregimecode, and hid_regimeid itself is not changed here.
            hid_taxregimecode.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_ZX_REGIMES_B", spParam, 78);
        }
        /// <summary>
        /// The operation is chosen from hid_regimeid: empty means the page was opened without an
        /// id, so the record is inserted; otherwise it is updated. In both branches hid_countryId
        /// must already be set, by the country lookup or by GetAll. When it is empty, DML is not
        /// called and only a message is shown.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_regimeid.Value == "")
            {
                if (hid_countryId.Value != "")
                {
                    DML("I");
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    // The success text goes into lbl_msg inside divmessage, and the error panel is
                    // hidden so an earlier error does not stay on screen next to it.
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Employee is required...!";
                }
            }
            else
            {
                if (hid_countryId.Value != "")
                {
                    DML("U");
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
        /// This leaves without saving; the relative URL resolves against this page's folder.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("TaxregimesIndex.aspx");
        }
        protected void GridView2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Runs SP_DML_SLC_zx_regimes_usages for one usage row of the current regime.
        /// GridView2_RowCommand passes the row's usage id as id, which is empty for the blank row
        /// and paired with "I". It passes the chosen legal entity id as PartyName and empty strings
        /// for the remaining arguments. confitaxrule is sent as record_type_code, and the regime
        /// code comes from txt_regimecode.
        /// </summary>
        private void DML_DETAIL(string dml_type, string id,string PartyName,string confitaxrule,string confProduct,string efffrom,string effto)
        {
            obj_db = new Database();
           
            spParam = new SqlParameter[13];
            // hid_regimeid is non-empty here, because GridView2_RowCommand only calls this when it
            // is set, which ties each usage row to a regime that already has an id.
            spParam[0] = obj_db.dbParameter("@tax_regime_id", hid_regimeid.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@regime_usage_id", id, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@first_pty_org_id", PartyName, "Int32", "In");
            spParam[3] = obj_db.dbParameter("@tax_regime_code", txt_regimecode.Text, "String", "In");
            spParam[4] = obj_db.dbParameter("@record_type_code", confitaxrule, "String", "In");
            spParam[5] = obj_db.dbParameter("@creation_date", DateTime.Now.ToString(), "DateTime", "In");
            spParam[6] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[8] = obj_db.dbParameter("@last_update_date", DateTime.Now.ToString(), "DateTime", "In");
            // object_version_number takes Session["s_id"], the same value sent as
            // LAST_UPDATE_LOGIN.
            spParam[9] = obj_db.dbParameter("@object_version_number", Session["s_id"].ToString(), "Int32", "In");        
            spParam[10] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[12] = obj_db.dbParameter("@Pout", "0", "Int32", "Out");
             id= obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_zx_regimes_usages", spParam, 12);
        }
        /// <summary>
        /// Opens the shared lookup popup for countries. The query result goes into
        /// Session["lov_ds"]. The map in Session["lov_rtn_info"] pairs each target control's
        /// ClientID with a column position of that result: 1 for the hidden id and 2 for the
        /// visible name. The query string names both keys so the popup can find them. The other
        /// lookup buttons repeat this pattern, changing the query, the targets and, for currency,
        /// the key names.
        /// </summary>
        protected void btn_lov_Country_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            String strSQL = "Select COUNTRY_ID,COUNTRY_NAME From country";			
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();

                // ClientID is the id the control carries in the rendered HTML, which can differ
                // from its server ID inside naming containers, so it is the id the popup's script
                // can address.
                rtn_info.Add(hid_countryId.ClientID, 1);
                rtn_info.Add(txt_Country.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url;
            url = "/Lov/lov.aspx";
            string strScript_av;
            // The script is written with Response.Write during the postback event, so it goes out
            // ahead of the page markup and runs as the response loads. It opens a window named
            // popup_window, which later lookups reuse instead of opening another.
            strScript_av = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + strScript_av + "</script>");
           
            // Clearing these drops only the page's references; the data set stays reachable
            // through Session for the popup.
            ds = null;
            obj_db = null;
        }
        /// <summary>
        /// The parent lookup reads the same table this page saves to with no filter, so any saved
        /// regime can be picked, including the one being edited. Its code lands in hid_parentCode,
        /// which DML sends as parent_regime_code.
        /// </summary>
        protected void btn_lov_PregimeCode_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            String strSQL = "Select tax_regime_code, tax_regime_name From SLC_ZX_REGIMES_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();

                rtn_info.Add(hid_parentCode.ClientID, 1);
                rtn_info.Add(txt_PregimeCode.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url;
            url = "/Lov/lov.aspx";
            string strScript_av;
            strScript_av = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + strScript_av + "</script>");
            
        }
        /// <summary>
        /// The currency lookup uses the keys lovs_ds and lovs_rtn_info instead of lov_ds and
        /// lov_rtn_info. The Session keys and the names in the query string must change together,
        /// or the popup reads a different entry.
        /// </summary>
        protected void btn_lov_taxCur_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            String strSQL = "Select CURRENCY_CODE,DESCRIPTION From FND_CURRENCIES";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();

                rtn_info.Add(hid_taxcurId.ClientID, 1);
                rtn_info.Add(txt_taxCur.ClientID, 2);

                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            string url;
            url = "/Lov/lov.aspx";
            string strScript_av;
            strScript_av = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + strScript_av + "</script>");

        }
        /// <summary>
        /// The picked conversion type lands in hid_exchraId, which DML sends as exchange_rate_type
        /// and GetAll refills from the stored row.
        /// </summary>
        protected void btn_lov_exchratype_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            String strSQL = "Select CONVERSION_TYPE,DESCRIPTION From GL_DAILY_CONVERSION_TYPES";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();

                rtn_info.Add(hid_exchraId.ClientID, 1);
                rtn_info.Add(txt_exchratype.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url;
            url = "/Lov/lov.aspx";
            string strScript_av;
            strScript_av = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + strScript_av + "</script>");
            
        }
        /// <summary>
        /// This uses the same query as the collecting-authority lookup below; only the two target
        /// controls differ.
        /// </summary>
        protected void btn_lov_reptaxauth_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            String strSQL = "Select LOOKUP_CODE, MEANING  From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'TAX_AUTHORITY'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();

                rtn_info.Add(hid_reptaxauthId.ClientID, 1);
                rtn_info.Add(txt_reptaxauth.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url;
            url = "/Lov/lov.aspx";
            string strScript_av;
            strScript_av = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + strScript_av + "</script>");

        }
        /// <summary>
        /// The picked LOOKUP_CODE is stored in hid_ColltaxauthId, which DML sends as
        /// coll_tax_authority_id with type Int32.
        /// </summary>
        protected void btn_lov_Colltaxauth_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            String strSQL = "Select LOOKUP_CODE, MEANING  From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'TAX_AUTHORITY'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();

                rtn_info.Add(hid_ColltaxauthId.ClientID, 1);
                rtn_info.Add(txt_Colltaxauth.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url;
            url = "/Lov/lov.aspx";
            string strScript_av;
            strScript_av = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + strScript_av + "</script>");
        }
        /// <summary>
        /// Fills ddl_RoundingRole from FND_LOOKUP_VALUES rows of one lookup type, showing MEANING
        /// and submitting LOOKUP_CODE. Both branches end with a "--- Select ---" item of value "0"
        /// at index 0, so the list is never empty, and an untouched choice reaches DML as "0". The
        /// two sibling methods below follow the same pattern for their own lookup types.
        /// </summary>
        protected void Bind_Rounding_Role()
        {
            obj_db = new Database();
            String strSQL = "Select LOOKUP_CODE,MEANING From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'RR_ROUNDINGRU'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_RoundingRole.DataTextField = "MEANING";
                ddl_RoundingRole.DataValueField = "LOOKUP_CODE";
                ddl_RoundingRole.DataSource = ds;
                ddl_RoundingRole.DataBind();
                // The placeholder is inserted after DataBind, because the bind replaces the list's
                // items and would drop anything added before it.
                ddl_RoundingRole.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                ddl_RoundingRole.DataSource = null;
                ddl_RoundingRole.DataBind();
                ddl_RoundingRole.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            obj_db = null;
            ds = null;
        }
        /// <summary>
        /// The TAX_INCLUSION lookup feeds ddl_Allowtaxinclu. DML sends its selected value as
        /// rep_tax_authority_id, and GetAll restores it from that column.
        /// </summary>
        protected void Bind_Allow_Tax_Inc()
        {
            obj_db = new Database();
            String strSQL = "Select LOOKUP_CODE,MEANING From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'TAX_INCLUSION'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Allowtaxinclu.DataTextField = "MEANING";
                ddl_Allowtaxinclu.DataValueField = "LOOKUP_CODE";
                ddl_Allowtaxinclu.DataSource = ds;
                ddl_Allowtaxinclu.DataBind();
                ddl_Allowtaxinclu.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                ddl_Allowtaxinclu.DataSource = null;
                ddl_Allowtaxinclu.DataBind();
                ddl_Allowtaxinclu.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            obj_db = null;
            ds = null;
        }
        /// <summary>
        /// ddl_Defrecstat's value is saved as def_rec_settlement_option_code and restored by GetAll
        /// from the same column.
        /// </summary>
        protected void Bind_Defl_Rec_Setel()
        {
            obj_db = new Database();
            String strSQL = "Select LOOKUP_CODE,MEANING From FND_LOOKUP_VALUES where LOOKUP_TYPE = 'RS_RECOVEYSET'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Defrecstat.DataTextField = "MEANING";
                ddl_Defrecstat.DataValueField = "LOOKUP_CODE";
                ddl_Defrecstat.DataSource = ds;
                ddl_Defrecstat.DataBind();
                ddl_Defrecstat.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                ddl_Defrecstat.DataSource = null;
                ddl_Defrecstat.DataBind();
                ddl_Defrecstat.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            obj_db = null;
            ds = null;
        }
        /// <summary>
        /// Handles the grid's commands, and only "gadd" acts. The row index comes from the
        /// LinkButton's naming container, so a command raised by any other control type makes the
        /// cast throw. The row's hidden usage id picks the operation: empty, as on the blank row
        /// from GetAllDetail, means insert, and filled means update. With two saved usages the grid
        /// shows three rows: add on the third, after picking an entity, inserts, while add on the
        /// first updates that usage.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;

            if (e.CommandName == "gadd")
            {
                if (hid_regimeid.Value != "")
                {
                    string confid = ((HiddenField)GridView2.Rows[index].FindControl("hid_Regimedtl")).Value;
                    // The name is only checked for being non-empty to confirm an entity was
                    // picked; the id in hid_partcode is what gets saved.
                    string CompanyName = ((TextBox)GridView2.Rows[index].FindControl("txt_partname")).Text;
                    
                    string CompanyId = ((HiddenField)GridView2.Rows[index].FindControl("hid_partcode")).Value;
                   
                   
                    if (confid == "" && CompanyName != "")
                    {
                        DML_DETAIL("I", confid,CompanyId , "", "", "", "");
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                        // Rebinding reloads the saved rows and appends a fresh blank row, so the
                        // new entry now shows as a saved row and another empty line is offered.
                        GetAllDetail();
                    }
                    else if (confid != "" && CompanyName !="")
                    {
                        DML_DETAIL("U", confid, CompanyId, "", "", "", "");
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                        GetAllDetail();
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
                    // This is cleared after every outcome of the inner branch, so an earlier
                    // "master record first" warning does not linger.
                    diverrmessage.Visible = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
        }
        /// <summary>
        /// Loads the usage rows of the current regime into GridView2 and always appends exactly one
        /// empty row as the entry line. That row has no usage id, which GridView2_RowCommand reads
        /// as an insert. Because the row is added to the data set before binding, the grid shows it
        /// even when the procedure returns nothing; for a new regime the grid shows a single blank
        /// row.
        /// </summary>
        private void GetAllDetail()
        {
            obj_db = new Database();
         
            spParam = new SqlParameter[2];
            // The usage id is sent as "%" and the regime id as hid_regimeid, which is empty when
            // the page was opened without an id.
            spParam[0] = obj_db.dbParameter("@regime_usage_id", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("tax_regime_id", hid_regimeid.Value, "Int32", "In");
          
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_REGIMES_USAGES", spParam);
            // The loop body runs once; raising the bound would add more blank entry rows.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView2.DataSource = ds;
            GridView2.DataBind();
             
        }
        /// <summary>
        /// Lookup for the legal entity of one grid row. The clicked button's parent's parent is
        /// cast to GridViewRow, which holds while the button sits directly in a template cell;
        /// wrapping it in another container breaks that chain and the cast throws. The hidden id
        /// and name box are then found in that same row, so the ClientIDs in the return map belong
        /// to the clicked row, not to the first one.
        /// </summary>
        protected void btn_lov_partname_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            String strSQL = "Select LEGAL_ENTITY_ID,LEGAL_ENTITY_NAME From GL_LEGAL_ENTITY";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            int s = ((GridViewRow)(((Control)sender).Parent.Parent)).RowIndex;
          
            // FindControl on the cell searches within the row's naming container, so each row's
            // hid_partcode and txt_partname resolve to distinct ClientIDs.
            HiddenField hidtxtpatner = (HiddenField)(GridView2.Rows[s].Cells[1].FindControl("hid_partcode"));
            TextBox txtpatname = (TextBox)(GridView2.Rows[s].Cells[1].FindControl("txt_partname"));
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();

                rtn_info.Add(hidtxtpatner.ClientID, 1);
                rtn_info.Add(txtpatname.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url;
            url = "/Lov/lov.aspx";
            string strScript_av;
            strScript_av = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + strScript_av + "</script>");
        }

        /// <summary>
        /// Copies the first row returned for hid_regimeid into the form; any further rows are
        /// ignored, and an empty result leaves the controls as they were. Hidden fields get the
        /// stored codes and text boxes the display columns, so a save right after loading sends the
        /// same codes back. Flag columns check a box only when equal to "Y", so any other value,
        /// null included, leaves it unchecked.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@TaxregimeID", hid_regimeid.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_REGIMES_B", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_regimecode.Text = ds.Tables[0].Rows[0]["RegimeCode"].ToString();
                // Filling hid_countryId here lets btn_save_Click take the update branch without
                // the user reopening the country lookup.
                hid_countryId.Value = ds.Tables[0].Rows[0]["country_code"].ToString();
                txt_Country.Text = ds.Tables[0].Rows[0]["country"].ToString();
                txt_Name.Text = ds.Tables[0].Rows[0]["Name"].ToString();
                hid_parentCode.Value = ds.Tables[0].Rows[0]["parent_regime_code"].ToString();
                txt_PregimeCode.Text = ds.Tables[0].Rows[0]["regimedesc"].ToString();
                // The stored value must already be one of ddl_Rlevel's items, since setting
                // SelectedValue to a value not in the list throws.
                ddl_Rlevel.SelectedValue  = ds.Tables[0].Rows[0]["country_or_group_code"].ToString();
                
                // The dates are copied as the column's string form, which follows the server's
                // culture when the column is a date; DML later sends that same text back as the
                // date.
                txt_Efrom.Text = ds.Tables[0].Rows[0]["effectivefrom"].ToString();
                txt_Eto.Text = ds.Tables[0].Rows[0]["effectiveto"].ToString();
                if (ds.Tables[0].Rows[0]["regimeGroup"].ToString() == "Y")
                {
                    ContentPlaceHolder1_chkbox_Usedregime.Checked = true;
                }
                else
                {
                    ContentPlaceHolder1_chkbox_Usedregime.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["allow_recoverability_flag"].ToString() == "Y")
                {
                    ContentPlaceHolder1_chkbox_Allrec.Checked = true;
                }
                else
                {
                    ContentPlaceHolder1_chkbox_Allrec.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["allow_exemptions_flag"].ToString() == "Y")
                {
                    ContentPlaceHolder1_chkbox_allow_exemptions.Checked = true;
                }
                else
                {
                    ContentPlaceHolder1_chkbox_allow_exemptions.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["tax_inclusive_override_flag"].ToString() == "1")
                {
                    ContentPlaceHolder1_chkbox_Allow_override.Checked = true;
                }
                else
                {
                    ContentPlaceHolder1_chkbox_Allow_override.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["allow_exceptions_flag"].ToString() == "Y")
                {
                    ContentPlaceHolder1_chkbox_Allow_Exeptions.Checked = true;
                }
                else
                {
                    ContentPlaceHolder1_chkbox_Allow_Exeptions.Checked = false;
                }
                hid_taxcurId.Value = ds.Tables[0].Rows[0]["tax_currency_code"].ToString();
                txt_taxCur.Text = ds.Tables[0].Rows[0]["curName"].ToString();
                if (ds.Tables[0].Rows[0]["allow_rounding_override_flag"].ToString() == "Y")
                {
                    ContentPlaceHolder1_chkbox_Rounding.Checked = true;
                }
                else
                {
                    ContentPlaceHolder1_chkbox_Rounding.Checked = false;
                }
                txt_minaccunit.Text= ds.Tables[0].Rows[0]["minimum_accountable_unit"].ToString();
                hid_exchraId.Value = ds.Tables[0].Rows[0]["exchange_rate_type"].ToString();
                txt_exchratype.Text  = ds.Tables[0].Rows[0]["exchDesc"].ToString();
                // These dropdowns are filled before GetAll runs, so the stored codes must be among
                // their items.
                ddl_RoundingRole.SelectedValue  = ds.Tables[0].Rows[0]["rounding_rule_code"].ToString();
                txt_taxpercision.Text  = ds.Tables[0].Rows[0]["tax_precision"].ToString();
                ddl_Allowtaxinclu.SelectedValue  = ds.Tables[0].Rows[0]["rep_tax_authority_id"].ToString();
                ddl_Defrecstat.SelectedValue = ds.Tables[0].Rows[0]["def_rec_settlement_option_code"].ToString();
                if (ds.Tables[0].Rows[0]["has_other_jurisdictions_flag"].ToString() == "Y")
                {
                    chkbox_Allow_Jurisdictions.Checked = true;
                }
                else
                {
                    chkbox_Allow_Jurisdictions.Checked = false;
                }
                // def_registr_party_type_code is read as a Y/N flag, matching how DML writes it
                // from chkbox_Registration_number.
                if (ds.Tables[0].Rows[0]["def_registr_party_type_code"].ToString() == "Y")
                {
                    chkbox_Registration_number.Checked = true;
                }
                else
                {
                    chkbox_Registration_number.Checked = false;
                }
                
                if (ds.Tables[0].Rows[0]["cross_regime_compounding_flag"].ToString() == "Y")
                {
                    chkbox_Compounding.Checked = true;
                }
                else
                {
                    chkbox_Compounding.Checked = false;
                }
            }
        }
    }
}
