/*
 * Edits a single tax rate record through a web form: an encrypted id in the query string loads an
 * existing rate, and Save either inserts or updates it through one stored procedure. Each lookup
 * button runs a fixed query, stores the result and a control mapping in session state, and opens a
 * popup page whose query string names those session keys. The hidden field hid_taxrate carries the
 * rate id across postbacks. An empty value means a new record; after a save it holds the id the
 * procedure returns, so later saves become updates. Every handler depends on Session["s_id"],
 * which Page_Load checks first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using HRMS;


namespace HRMS.EBTax
{
    public partial class TaxRate : System.Web.UI.Page
    {
        /// <summary>
        /// Each handler reassigns these before use; a page instance serves only one request, so
        /// nothing held here survives to the next postback.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        /// <summary>
        /// Runs on every request, including the postbacks raised by the lookup and save buttons.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must exist, because TaxRate_DML reads s_id for the audit columns
            // and would throw on a null session value. Response.Redirect with one argument ends
            // the response, so nothing below runs for a user without a session.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // The record loads only on the first request. On postbacks the controls keep their
            // values through view state, so calling GetAll again here would overwrite what the
            // user changed.
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    // Global.Decrypt decrypts the id from the query string. With no id, the hidden
                    // field stays empty and the form acts as a new-record form.
                    hid_taxrate.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                   
                }

            }
        }

        /// <summary>
        /// Regime lookup: fetches every row of the regime table and hands it to the shared popup
        /// page. Unlike the other lookups, it uses the session keys lov_ds and lov_rtn_info.
        /// </summary>
        protected void btn_lov_regimecode_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select  tax_Regime_id,tax_regime_code,tax_regime_Name  from  VALVIVEL_ZX_REGIMES_B";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Pairs each target control's client ID with a number. The numbers 1 to 3 run in
                // the same order as the three selected columns: id, code, name. The hidden field
                // tax_regime_code is the value btn_save tests before saving.
                Dictionary<string, int> dic = new Dictionary<string, int>();

                dic.Add(tax_regime_code.ClientID, 1);
                dic.Add(txt_regimecode.ClientID, 2);
                dic.Add(txt_RegimeName.ClientID, 3);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                // With no rows, only the data set is stored, and the mapping key keeps whatever an
                // earlier lookup in this session put there.
                Session["lov_ds"] = ds;
            }
            string path = "/Lov/lov.aspx";
            // The query string carries only the session key names, not the data, so the popup must
            // read them within the same session. Because every lookup reuses the window name
            // popup_window, a second lookup loads into the same browser window.
            string s = "window.open('" + path + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Response.Write puts the script ahead of the page markup, so the popup opens as the
            // postback response loads.
            Response.Write("<script language=javascript>" + s + "</script>");

        }
        /// <summary>
        /// Content owner lookup over legal entities. It selects only two columns, so the mapping
        /// has entries 1 and 2: the id goes to the hidden content_owner_id and the name to
        /// txt_Configowner. This and the later lookups share the keys lovs_ds and lovs_rtn_info, so
        /// each replaces the previous one's data.
        /// </summary>
        protected void btn_lov_Country_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select LEGAL_ENTITY_ID,LEGAL_ENTITY_NAME From GL_LEGAL_ENTITY";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();

                dic.Add(content_owner_id.ClientID, 1);
                dic.Add(txt_Configowner.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = dic;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            string path = "/Lov/lov.aspx";
            string s = "window.open('" + path + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_taxstauscode_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select TAX_STATUS_ID,TAX_STATUS_CODE,TAX_STATUS_NAME From VALVIVEL_ZX_STATUS_B";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();

                dic.Add(hid_taxcode.ClientID, 1);
                dic.Add(txt_taxstauscode.ClientID, 2);
                dic.Add(txt_taxstatusName.ClientID, 3);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = dic;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            string path = "/Lov/lov.aspx";
            string s = "window.open('" + path + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_Jurisdiction_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select TAX_JURISDICTION_ID,TAX_JURISDICTION_CODE,TAX_JURISDICTION_NAME From VALVIVEL_ZX_JURISDICTIONS_B";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();

                dic.Add(hid_Juris.ClientID, 1);
                dic.Add(txt_Jurisdiction.ClientID, 2);
                dic.Add(lbl_JurisdictionName.ClientID, 3);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = dic;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            string path = "/Lov/lov.aspx";
            string s = "window.open('" + path + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_tax_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select TAX_ID,Tax,TAX_NAME From VALVIVEL_ZX_TAXES_B";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();

                dic.Add(hid_Tax.ClientID, 1);
                dic.Add(txt_tax.ClientID, 2);
                dic.Add(txt_taxName.ClientID, 3);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = dic;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            string path = "/Lov/lov.aspx";
            string s = "window.open('" + path + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }

        /// <summary>
        /// Currency lookup with two selected columns, so its mapping has entries 1 and 2 only.
        /// </summary>
        protected void btn_lov_taxCur_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select CURRENCY_CODE,DESCRIPTION From FND_CURRENCIES";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();

                dic.Add(hid_taxrate.ClientID, 1);
                dic.Add(txt_taxRatecode.ClientID, 2);
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = dic;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            string path = "/Lov/lov.aspx";
            string s = "window.open('" + path + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }

        /// <summary>
        /// Leaves the form without saving, so any unsaved edits are discarded.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Tax_RateIndex.aspx");
        }
        protected void btn_lov_partname_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Chooses insert or update by whether hid_taxrate is empty. Both branches require
        /// tax_regime_code, the hidden regime id, to be set.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_taxrate.Value == "")
            {
                if (tax_regime_code.Value != "")
                {
                    // The insert passes empty strings for the dates and percentage, so TaxRate_DML
                    // takes its DBNull.Value.ToString() branch for each. After the call,
                    // hid_taxrate holds the returned id: if @Pout comes back as 42, hid_taxrate
                    // becomes "42" and the next click takes the update branch.
                    TaxRate_DML("I", "0", "", "", "");

                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Rate is required...!";

                }
            }
            else if (hid_taxrate.Value != "")
            {
                if (tax_regime_code.Value != "")
                {
                    TaxRate_DML("U", hid_taxrate.Value, "", "", "");
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_msg.Text = "Rate is required...!";

                }
            }
        }

        /// <summary>
        /// This sends one call to SP_DML_VALVIVEL_ZX_RATES_B for both insert and update, with
        /// DML_TYPE choosing the action. Values come from the page controls and the session as much
        /// as from the arguments.
        /// </summary>
        protected void TaxRate_DML(string dml_type, string hid_rate_id, string PERCENTAGE_RATE, string EFFECTIVE_FROM, string EFFECTIVE_TO)
        {
            obj_db = new Database();
            // The array has 71 entries, indices 0 to 70. The output parameter @Pout sits at index
            // 66, the index passed to ExecuteSP_GetReturnStringVal below, so inserting a parameter
            // before it means changing both the array size and that index.
            spParam = new SqlParameter[71];
            // On insert the hidden field is empty, so @TAX_RATE_ID is sent as an empty Int32
            // value. On update it carries the id loaded through Page_Load or returned by an
            // earlier save.
            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", hid_taxrate.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@TAX_RATE_CODE", txt_taxRatecode.Text, "String", "In");
            // An empty argument is replaced with DBNull.Value.ToString() before dbParameter
            // receives it. btn_save passes empty strings here and for the percentage on both
            // insert and update.
            spParam[2] = obj_db.dbParameter("@EFFECTIVE_FROM", EFFECTIVE_FROM == "" ? DBNull.Value.ToString() : EFFECTIVE_FROM, "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@EFFECTIVE_TO", EFFECTIVE_TO == "" ? DBNull.Value.ToString() : EFFECTIVE_TO, "DateTime", "In");
            spParam[4] = obj_db.dbParameter("@TAX_REGIME_CODE", txt_regimecode.Text, "String", "In");
            spParam[5] = obj_db.dbParameter("@TAX", txt_tax.Text, "String", "In");
            spParam[6] = obj_db.dbParameter("@TAX_STATUS_CODE", txt_taxstauscode.Text, "String", "In");
            // From here, most columns are fixed blanks or DBNull.Value.ToString(). Only the
            // parameters that read page controls or the session carry values from the form.
            spParam[7] = obj_db.dbParameter("@SCHEDULE_BASED_RATE_FLAG", "", "String", "In");
            spParam[8] = obj_db.dbParameter("@RATE_TYPE_CODE", ddl_Ratetype.SelectedValue, "String", "In");
            spParam[9] = obj_db.dbParameter("@PERCENTAGE_RATE", PERCENTAGE_RATE == "" ? DBNull.Value.ToString() : PERCENTAGE_RATE, "Int32", "In");
            spParam[10] = obj_db.dbParameter("@QUANTITY_RATE", DBNull.Value.ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@UOM_CODE", DBNull.Value.ToString(), "String", "In");
            spParam[12] = obj_db.dbParameter("@TAX_JURISDICTION_CODE", txt_Jurisdiction.Text, "String", "In");
            spParam[13] = obj_db.dbParameter("@RECOVERY_TYPE_CODE", ddl_Ratetype.SelectedValue, "String", "In");
            spParam[14] = obj_db.dbParameter("@ACTIVE_FLAG", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@DEFAULT_RATE_FLAG", DBNull.Value.ToString(), "String", "In");
            spParam[16] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_FROM", DBNull.Value.ToString(), "DateTime", "In");
            spParam[17] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_TO", DBNull.Value.ToString(), "DateTime", "In");
            spParam[18] = obj_db.dbParameter("@DEFAULT_REC_TYPE_CODE", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@DEFAULT_REC_RATE_CODE", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@OFFSET_TAX", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@OFFSET_STATUS_CODE", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@OFFSET_TAX_RATE_CODE", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@RECOVERY_RULE_CODE", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@DEF_REC_SETTLEMENT_OPTION_CODE", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@VAT_TRANSACTION_TYPE_CODE", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@RECORD_TYPE_CODE", "", "String", "In");
            // The same session id fills the creator, last updater and login columns. Page_Load's
            // session check keeps these ToString calls from running on null.
            spParam[27] = obj_db.dbParameter("@CREATED_BY", Session["s_id"].ToString(), "Int32", "In");
            // Both the creation and update stamps come from the web server's clock at call time,
            // formatted as text in the server's culture.
            spParam[28] = obj_db.dbParameter("@CREATION_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
            spParam[29] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["s_id"].ToString(), "Int32", "In");
            spParam[30] = obj_db.dbParameter("@LAST_UPDATE_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
            spParam[31] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[32] = obj_db.dbParameter("@REQUEST_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[33] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[34] = obj_db.dbParameter("@PROGRAM_ID", DBNull.Value.ToString(), "Int32", "In");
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
            spParam[51] = obj_db.dbParameter("@PROGRAM_LOGIN_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[52] = obj_db.dbParameter("@CONTENT_OWNER_ID", content_owner_id.Value, "Int32", "In");
            spParam[53] = obj_db.dbParameter("@ADJ_FOR_ADHOC_AMT_CODE", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@ALLOW_ADHOC_TAX_RATE_FLAG", DBNull.Value.ToString(), "String", "In");
            spParam[55] = obj_db.dbParameter("@TAX_CLASS", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@SOURCE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[57] = obj_db.dbParameter("@TAXABLE_BASIS_FORMULA_CODE", "", "String", "In");
            spParam[58] = obj_db.dbParameter("@INCLUSIVE_TAX_FLAG", "", "String", "In");
            spParam[59] = obj_db.dbParameter("@TAX_INCLUSIVE_OVERRIDE_FLAG", "", "String", "In");
            spParam[60] = obj_db.dbParameter("@ALLOW_EXEMPTIONS_FLAG", "", "String", "In");
            spParam[61] = obj_db.dbParameter("@ALLOW_EXCEPTIONS_FLAG", "", "String", "In");
            spParam[62] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", DBNull.Value.ToString(), "Int32", "In");
            spParam[63] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
            spParam[64] = obj_db.dbParameter("@Form_Type", "TRJ", "String", "In");
            // dml_type is "I" or "U" from btn_save and selects the action inside the single
            // procedure.
            spParam[65] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            // Output parameter whose result is read back through index 66 in the call below.
            spParam[66] = obj_db.dbParameter("@Pout", "0", "Int32", "Out");
            // These four ids come from the hidden fields set by the lookups or GetAll, not from
            // the visible text boxes. Typing into a text box therefore changes only the code
            // parameters, not these ids.
            spParam[67] = obj_db.dbParameter("@TAX_ID", hid_Tax.Value, "Int32", "In");
            spParam[68] = obj_db.dbParameter("@TAX_REGIME_ID", tax_regime_code.Value, "Int32", "In");
            spParam[69] = obj_db.dbParameter("@TAX_JURISDICTION_ID", hid_Juris.Value, "Int32", "In");
            spParam[70] = obj_db.dbParameter("@TAX_STATUS_ID", hid_taxcode.Value, "Int32", "In");


            // The string read back from parameter 66 overwrites hid_taxrate, which is how a newly
            // inserted record turns the next save into an update.
            hid_taxrate.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_ZX_RATES_B", spParam, 66);


        }
        /// <summary>
        /// Loads the record named by hid_taxrate into the form. It reads only the first row of the
        /// first table; with no rows, every control keeps its current value.
        /// </summary>
        protected void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            // The id is sent as a String parameter here, while TaxRate_DML sends it as Int32.
            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", hid_taxrate.Value, "String", "In");
            // A literal "%" is sent in place of a jurisdiction id.
            spParam[1] = obj_db.dbParameter("@TAX_JURISDICTION_ID",  "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_ZX_RATES_B", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Each hidden id is restored alongside its visible code and name, leaving the same
                // state the lookups would. A save straight after loading therefore sends the
                // stored ids back unchanged.
                tax_regime_code.Value = ds.Tables[0].Rows[0]["TAX_REGIME_ID"].ToString();
                txt_RegimeName.Text = ds.Tables[0].Rows[0]["TAX_REGIME_NAME"].ToString();
                txt_regimecode.Text = ds.Tables[0].Rows[0]["TAX_REGIME_CODE"].ToString();
                hid_Tax.Value = ds.Tables[0].Rows[0]["TAX_ID"].ToString();
                txt_tax.Text = ds.Tables[0].Rows[0]["TAX_CODE"].ToString();
                txt_taxName.Text = ds.Tables[0].Rows[0]["TAX_NAME"].ToString();
                content_owner_id.Value = ds.Tables[0].Rows[0]["CONTENT_OWNER_ID"].ToString();
                txt_Configowner.Text = ds.Tables[0].Rows[0]["Content_Owner_Name"].ToString();
                // Assigning a RATE_TYPE_CODE that is not among the drop-down's items makes ASP.NET
                // throw, so the list must contain every code stored for a rate.
                ddl_Ratetype.SelectedValue = ds.Tables[0].Rows[0]["RATE_TYPE_CODE"].ToString();
                txt_taxRatecode.Text = ds.Tables[0].Rows[0]["TAX_RATE_CODE"].ToString();
                hid_taxcode.Value = ds.Tables[0].Rows[0]["TAX_STATUS_ID"].ToString();
                txt_taxstauscode.Text = ds.Tables[0].Rows[0]["TAX_STATUS_CODE"].ToString();
                txt_taxstatusName.Text = ds.Tables[0].Rows[0]["TAX_STATUS_NAME"].ToString();
                hid_Juris.Value = ds.Tables[0].Rows[0]["TAX_JURISDICTION_ID"].ToString();
                txt_Jurisdiction.Text = ds.Tables[0].Rows[0]["TAX_JURISDICTION_CODE"].ToString();
                lbl_JurisdictionName.Text = ds.Tables[0].Rows[0]["TAX_JURISDICTION_NAME"].ToString();


            }
        }
     

    }



}
