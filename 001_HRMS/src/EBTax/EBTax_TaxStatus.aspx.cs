/*
 * Edits one tax status record. On first load with an encrypted id it decrypts the id and fills the
 * form from a stored procedure, and on save it sends every field to one insert-or-update
 * procedure. Three lookup buttons each run a query, park the result and a column-to-control map in
 * session, and open a popup at /Lov/lov.aspx whose query string names those session keys. The
 * hidden fields carry ids between these steps: lookups fill them, GetAll restores them for an
 * existing record, and DML reads them and writes back the record id. An empty hid_TAX_STATUS_ID
 * therefore means a new record until the first save.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace HRMS.EBTax
{
    public class TaxStatus : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        private DataSet ds;
        protected Button btn_save;
        protected Button btn_cancel;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        /// <summary>
        /// Empty for a new record. It holds the decrypted id from the query string or the value
        /// returned by the last save, and it decides between insert and update.
        /// </summary>
        protected HiddenField hid_TAX_STATUS_ID;
        /// <summary>
        /// Filled only by the regime lookup or GetAll. Save refuses to run DML while it is empty.
        /// </summary>
        protected HiddenField hid_tax_regime_code;
        protected HiddenField hid_tax_regimeid;
        protected TextBox txt_regimecode;
        protected RequiredFieldValidator req_taxregime;
        protected HtmlButton btn_lov_regimecode;
        protected TextBox txt_Efrom;
        protected RequiredFieldValidator reqtxt_Efrom;
        protected HiddenField hid_content_owner_id;
        protected TextBox txt_ConfigOwner;
        protected RequiredFieldValidator req_txt_ConfigOwner;
        protected HtmlButton btn_lov_ConfigOwner;
        protected TextBox txt_Eto;
        protected HiddenField hid_tax;
        protected HiddenField hid_tax_Title;
        protected TextBox txt_tax;
        protected RequiredFieldValidator req_txt_tax;
        protected HtmlButton btn_lov_tax;
        protected HtmlInputCheckBox chk_setas;
        protected HiddenField hid_taxcurId;
        protected TextBox txt_taxstatus;
        protected RequiredFieldValidator req_txt_taxstatus;
        protected TextBox txt_defaultefffrom;
        protected TextBox txt_Name;
        protected RequiredFieldValidator reqtxt_Name;
        protected TextBox txt_defaultssefto;
        protected DropDownList ddl_defrecsat;
        protected HtmlInputCheckBox chk_AllowTaxExemptions;
        protected HtmlInputCheckBox chk_AllowTaxExceptions;
        protected HtmlInputCheckBox chk_Allow_taxrate;
        protected Label lbl_due;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the response, so nothing below runs without both session
            // values. DML later reads them for its audit parameters.
            if (Session["s_id"] == null || Session["u_id"] == null )
            {
                Response.Redirect("/Login1.aspx");
            }
            // Only a first request carrying an id loads data, so postbacks keep the user's edits
            // and the hidden ids instead of reloading them. Without an id the form starts blank
            // and the first save inserts.
            if (!IsPostBack && Request.QueryString["id"] != null)
            {
                hid_TAX_STATUS_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                GetAll();
            }
        }
        protected void btn_lov_regimecode_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            // The numbers 1 to 3 in ReturnInfo line up with these three selected columns, in
            // order.
            String asql = "Select tax_regime_id,TAX_REGIME_CODE,tax_regime_Name  from  SLC_ZX_REGIMES_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(asql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Pairs tax_regime_id with hid_tax_regimeid, TAX_REGIME_CODE with
                // hid_tax_regime_code and tax_regime_Name with txt_regimecode, keyed by each
                // control's client id.
                Dictionary<string, int> ReturnInfo = new Dictionary<string, int>();
                ReturnInfo.Add(hid_tax_regimeid.ClientID, 1);
                ReturnInfo.Add(hid_tax_regime_code.ClientID, 2);
                ReturnInfo.Add(txt_regimecode.ClientID,3);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = ReturnInfo;
            }
            else
            {
                // With no rows only the DataSet is replaced. "lov_rtn_info" keeps whatever map an
                // earlier lookup stored under that key.
                Session["lov_ds"] = ds;
            }
            String path = "/Lov/lov.aspx";
            // The query string names session keys, not data, so the popup and this page must agree
            // on those names.
            String fpath = "window.open('" + path + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Response.Write puts the script ahead of the rendered page markup, so the popup opens
            // when the postback response loads.
            Response.Write("<script language=javascript>" + fpath + "</script>");
           
        }
        protected void btn_lov_ConfigOwner_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            String asql = "Select LEGAL_ENTITY_ID,LEGAL_ENTITY_NAME From GL_LEGAL_ENTITY";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(asql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // LEGAL_ENTITY_ID is paired with hid_content_owner_id (1) and LEGAL_ENTITY_NAME
                // with txt_ConfigOwner (2). DML sends the hidden one as @CONTENT_OWNER_ID.
                Dictionary<string, int> ReturnInfo = new Dictionary<string, int>();
                ReturnInfo.Add(hid_content_owner_id.ClientID, 1);
                ReturnInfo.Add(txt_ConfigOwner.ClientID, 2);
                // This lookup uses its own "lovs_" keys. The regime and tax lookups share "lov_ds"
                // and "lov_rtn_info", so whichever of those two runs last overwrites the other's
                // session data.
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = ReturnInfo;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            String path = "/Lov/lov.aspx";
            String fpath = "window.open('" + path + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fpath + "</script>");

        }
        protected void btn_lov_tax_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            String asql = "Select Tax_id,Tax_Name,TAX  From slc_zx_taxes_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(asql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Tax_id goes to hid_tax, Tax_Name to txt_tax and the TAX column to hid_tax_Title,
                // which DML later sends as @TAX.
                Dictionary<string, int> ReturnInfo = new Dictionary<string, int>();
                ReturnInfo.Add(hid_tax.ClientID, 1);
                ReturnInfo.Add(txt_tax.ClientID, 2);
                ReturnInfo.Add(hid_tax_Title.ClientID, 3);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = ReturnInfo;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String path = "/Lov/lov.aspx";
            String fpath = "window.open('" + path + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fpath + "</script>");
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("TaxStatus_Index.aspx");
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // The hidden id decides the operation: empty means insert and anything else means
            // update. A missing regime code blocks both branches and only shows a message.
            if (hid_TAX_STATUS_ID.Value == "")
            {
                if (hid_tax_regime_code.Value != "")
                {
                    // DML writes the procedure's @Pout value into hid_TAX_STATUS_ID. When that
                    // value is non-empty, a second click takes the update branch.
                    DML("I");
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Employee is required...!";
                }
            }
            else if (hid_TAX_STATUS_ID.Value != "")
            {
                if (hid_tax_regime_code.Value != "")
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
        /// Builds all 47 parameters for SP_DML_SLC_ZX_STATUS_B and runs it, with dml_type "I" or
        /// "U" from btn_save_Click. Controls are read as they stand at the call, so the lookups or
        /// GetAll must already have filled the hidden ids.
        /// </summary>
        private void DML(string dml_type)
        {
            obj_db = new Database();
            spParam = new SqlParameter[47];
            spParam[0] = obj_db.dbParameter("@TAX_STATUS_CODE", txt_taxstatus.Text, "String", "In");
            // Dates go in as the text typed into the boxes with a "DateTime" type; dbParameter
            // does any conversion.
            spParam[1] = obj_db.dbParameter("@EFFECTIVE_FROM", txt_Efrom.Text, "DateTime", "In");
            spParam[2] = obj_db.dbParameter("@EFFECTIVE_TO", txt_Eto.Text, "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@TAX", hid_tax_Title.Value, "String", "In");
            spParam[4] = obj_db.dbParameter("@TAX_REGIME_CODE", hid_tax_regime_code.Value, "String", "In");
            // Columns that have no control on the form are all given DBNull.Value.ToString()
            // instead of a form value.
            spParam[5] = obj_db.dbParameter("@RULE_BASED_RATE_FLAG", DBNull.Value.ToString(), "String", "In");
            // Each checkbox becomes "Y" or "N". GetAll ticks a box only when the stored value is
            // exactly "Y".
            spParam[6] = obj_db.dbParameter("@ALLOW_RATE_OVERRIDE_FLAG", (chk_Allow_taxrate.Checked == true) ? "Y" : "N", "String", "In");
            spParam[7] = obj_db.dbParameter("@ALLOW_EXEMPTIONS_FLAG", (chk_AllowTaxExemptions.Checked == true) ? "Y" : "N", "String", "In");
            spParam[8] = obj_db.dbParameter("@ALLOW_EXCEPTIONS_FLAG", (chk_AllowTaxExceptions.Checked == true) ? "Y" : "N", "String", "In");
            spParam[9] = obj_db.dbParameter("@DEFAULT_STATUS_FLAG", (chk_setas.Checked == true) ? "Y" : "N", "String", "In");
            spParam[10] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_FROM", txt_defaultefffrom.Text, "DateTime", "In");
            spParam[11] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_TO", txt_defaultssefto.Text, "DateTime", "In");
            spParam[12] = obj_db.dbParameter("@DEF_REC_SETTLEMENT_OPTION_CODE", ddl_defrecsat.SelectedValue, "String", "In");
            spParam[13] = obj_db.dbParameter("@RECORD_TYPE_CODE", DBNull.Value.ToString(), "String", "In");
            // On insert and update alike, both creator and last updater are the session's s_id and
            // the login is u_id. Both timestamps are the server's current time as text.
            spParam[14] = obj_db.dbParameter("@CREATED_BY", Session["s_id"].ToString(), "Int32", "In");   
            spParam[15] = obj_db.dbParameter("@CREATION_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[16] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["s_id"].ToString(), "Int32", "In");
            spParam[17] = obj_db.dbParameter("@LAST_UPDATE_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[18] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
            spParam[19] = obj_db.dbParameter("@REQUEST_ID", DBNull.Value.ToString(), "Int32", "In"); 
            spParam[20] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[21] = obj_db.dbParameter("@PROGRAM_ID", DBNull.Value.ToString(), "Int32", "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE1", DBNull.Value.ToString(), "String", "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE2", DBNull.Value.ToString(), "String", "In");
            spParam[24] = obj_db.dbParameter("@ATTRIBUTE3", DBNull.Value.ToString(), "String", "In");
            spParam[25] = obj_db.dbParameter("@ATTRIBUTE4", DBNull.Value.ToString(), "String", "In");
            spParam[26] = obj_db.dbParameter("@ATTRIBUTE5", DBNull.Value.ToString(), "String", "In");
            spParam[27] = obj_db.dbParameter("@ATTRIBUTE6", DBNull.Value.ToString(), "String", "In");
            spParam[28] = obj_db.dbParameter("@ATTRIBUTE7", DBNull.Value.ToString(), "String", "In");
            spParam[29] = obj_db.dbParameter("@ATTRIBUTE8", DBNull.Value.ToString(), "String", "In");
            spParam[30] = obj_db.dbParameter("@ATTRIBUTE9", DBNull.Value.ToString(), "String", "In");
            spParam[31] = obj_db.dbParameter("@ATTRIBUTE10", DBNull.Value.ToString(), "String", "In");
            spParam[32] = obj_db.dbParameter("@ATTRIBUTE11", DBNull.Value.ToString(), "String", "In");
            spParam[33] = obj_db.dbParameter("@ATTRIBUTE12", DBNull.Value.ToString(), "String", "In");
            spParam[34] = obj_db.dbParameter("@ATTRIBUTE13", DBNull.Value.ToString(), "String", "In");
            spParam[35] = obj_db.dbParameter("@ATTRIBUTE14", DBNull.Value.ToString(), "String", "In");
            spParam[36] = obj_db.dbParameter("@ATTRIBUTE15", DBNull.Value.ToString(), "String", "In");
            spParam[37] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", DBNull.Value.ToString(), "String", "In");
            spParam[38] = obj_db.dbParameter("@PROGRAM_LOGIN_ID", Session["s_id"].ToString(), "Int32", "In");
            // Empty on insert; on update it is the id that was loaded or returned earlier.
            spParam[39] = obj_db.dbParameter("@TAX_STATUS_ID", hid_TAX_STATUS_ID.Value, "Int32", "In");
            spParam[40] = obj_db.dbParameter("@CONTENT_OWNER_ID", hid_content_owner_id.Value, "Int32", "In");
            spParam[41] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", DBNull.Value.ToString(), "Int32", "In");
            spParam[42] = obj_db.dbParameter("@TAX_STATUS_NAME", txt_Name.Text, "String", "In");
            spParam[43] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            // @Pout is the output parameter. Its index, 44, is the number passed to
            // ExecuteSP_GetReturnStringVal below, so inserting or reordering parameters must keep
            // the two in step.
            spParam[44] = obj_db.dbParameter("@Pout", "0", "Int32", "Out");
            spParam[45] = obj_db.dbParameter("@TAX_ID", hid_tax.Value, "Int32", "In");
            spParam[46] = obj_db.dbParameter("@TAX_REGIME_ID", hid_tax_regimeid.Value, "Int32", "In");               
            // The output value replaces the hidden id, which ties this call to the insert/update
            // choice in btn_save_Click.
            hid_TAX_STATUS_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_ZX_STATUS_B", spParam, 44); 
        }       
        /// <summary>
        /// Loads one record by the decrypted id and is called only from Page_Load. Only the first
        /// row is read. With no rows the form stays blank while hid_TAX_STATUS_ID keeps the id, so
        /// a later save takes the update branch.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@TaxstatusID", hid_TAX_STATUS_ID.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_STATUS_B", spParam);
            if (ds.Tables[0].Rows.Count >0 && ds.Tables[0].Rows.Count > 0)
            {                
                txt_regimecode.Text = ds.Tables[0].Rows[0]["RegimeCode"].ToString();
                txt_taxstatus.Text = ds.Tables[0].Rows[0]["StatusCode"].ToString();
                txt_Efrom.Text = ds.Tables[0].Rows[0]["effectivefrom"].ToString();
                txt_Name.Text = ds.Tables[0].Rows[0]["Name"].ToString();
                txt_Eto.Text = ds.Tables[0].Rows[0]["effectiveto"].ToString();
                txt_tax.Text  = ds.Tables[0].Rows[0]["Tax"].ToString();
                txt_ConfigOwner.Text = ds.Tables[0].Rows[0]["Configowner"].ToString();
                txt_defaultefffrom.Text  = ds.Tables[0].Rows[0]["DEFAULT_FLG_EFFECTIVE_FROM"].ToString();
                txt_defaultssefto.Text   = ds.Tables[0].Rows[0]["DEFAULT_FLG_EFFECTIVE_TO"].ToString();
                // The hidden ids are restored along with the visible text, so saving without using
                // a lookup sends the stored ids back unchanged.
                hid_tax_Title.Value = ds.Tables[0].Rows[0]["taxid"].ToString(); 
                hid_tax.Value  = ds.Tables[0].Rows[0]["Tax_ID"].ToString();
                hid_tax_regimeid.Value  = ds.Tables[0].Rows[0]["TAX_REGIME_ID"].ToString();
                hid_tax_regime_code.Value = ds.Tables[0].Rows[0]["TAX_REGIME_CODE"].ToString();
                hid_content_owner_id.Value  = ds.Tables[0].Rows[0]["CONTENT_OWNER_ID"].ToString();
               
                txt_defaultssefto.Text  = ds.Tables[0].Rows[0]["DEFAULT_FLG_EFFECTIVE_TO"].ToString();
                // Any value other than "Y", including an empty or null column, leaves the box
                // unchecked.
                if (ds.Tables[0].Rows[0]["default_status_flag"].ToString() == "Y")
                {
                    chk_setas.Checked = true;
                }
                else
                {
                    chk_setas.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["allow_exemptions_flag"].ToString() == "Y")
                {
                    chk_AllowTaxExemptions.Checked = true;
                }
                else
                {
                    chk_AllowTaxExemptions.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["allow_rate_override_flag"].ToString() == "Y")
                {
                    chk_Allow_taxrate.Checked = true;
                }
                else
                {
                    chk_Allow_taxrate.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["allow_exceptions_flag"].ToString() == "Y")
                {
                    chk_AllowTaxExceptions.Checked = true;
                }
                else
                {
                    chk_AllowTaxExceptions.Checked = false;
                }

                // The stored settlement code picks the matching item of the list.
                ddl_defrecsat.SelectedValue = ds.Tables[0].Rows[0]["def_rec_settlement_option_code"].ToString();

            }

        }
    }
}
