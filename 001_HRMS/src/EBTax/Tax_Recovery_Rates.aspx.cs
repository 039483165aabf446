/*
 * Backs an ASP.NET page that edits one tax recovery rate: a header with regime, tax, configuration
 * owner and rate code, plus a grid of percentage rows with effective dates. Page_Load checks the
 * session, decrypts the rate id from the query string into hid_tax_rate_id, then GetAll fills the
 * header and GetAllDetail binds the grid. The three lookup buttons put a DataSet and a
 * control-to-column map in session and open /Lov/lov.aspx in a popup for picking a value. Header
 * saves and grid "gadd" commands both go through TaxRate_DML, which calls one stored procedure for
 * insert or update and stores the returned id in hid_tax_rate_id.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace HRMS.EBTax
{
    public partial class Tax_Recovery_Rates : System.Web.UI.Page
    {
        /// <summary>
        /// Database helper, parameter array and result set are shared fields that each handler
        /// reassigns before use, so nothing in them carries over between requests.
        /// </summary>
        Database obj_db = null;
        SqlParameter[] spParam = null;
        DataSet ds = null;


        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session ids must be present; s_id is later sent as the creating and updating
            // user in TaxRate_DML, where its ToString call needs a value.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
                return;
            }
            // Loading happens only on the first request; on postbacks the controls keep their
            // posted values.
            if (!IsPostBack)
            {
                // Without an id the page opens empty, hid_tax_rate_id stays blank, and the first
                // save inserts.
                if (Request.QueryString["id"] != null)
                {
                    // The id arrives encrypted and is decrypted into the hidden field, which is
                    // the page's record key for GetAll, GetAllDetail and TaxRate_DML.
                    hid_tax_rate_id.Value = Global.Decrypt(Request.QueryString["id"].ToString());

                    // Header first, then the grid; both read the key set just above.
                    GetAll();
                    GetAllDetail();
               
                
                }
                
            }
        }
        /// <summary>
        /// Lists the tax regimes for picking in the popup.
        /// </summary>
        protected void btn_lov_regimecode_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            String strOwnSql = "Select  tax_Regime_id,tax_regime_code,tax_regime_Name  from  SLC_ZX_REGIMES_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strOwnSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Maps the client ids of the regime id, code and name controls to 1, 2 and 3, in
                // the same order as the three selected columns, so the popup knows which column
                // goes into which control.
                Dictionary<string, int> rtnColInfo = new Dictionary<string, int>();
                rtnColInfo.Add(hid_tax_regime_code.ClientID, 1);
                rtnColInfo.Add(txt_regimecode.ClientID, 2);
                rtnColInfo.Add(txt_RegimeName.ClientID, 3);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtnColInfo;
            }
            else
            {
                // With no rows only the data set is replaced; lov_rtn_info keeps whatever map an
                // earlier lookup left in session.
                Session["lov_ds"] = ds;
            }
            String pathInfo = "/Lov/lov.aspx";
            // The query string names the session keys, not the data, so the popup reads lov_ds and
            // lov_rtn_info from session; all three lookups use the same keys, so each click
            // overwrites the previous lookup's data.
            String script = "window.open('" + pathInfo + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script is written into the response so the browser opens the popup when it
            // renders this postback.
            Response.Write("<script language=javascript>" + script + "</script>");
        }
        protected void btn_lov_Configowner_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            String strOwnSql = "Select legal_Entity_ID,LEGAL_ENTITY_NAME From GL_LEGAL_ENTITY ";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strOwnSql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtnColInfo = new Dictionary<string, int>();
                rtnColInfo.Add(hid_configowner.ClientID, 1);
                rtnColInfo.Add(txt_Configowner.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtnColInfo;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String pathInfo = "/Lov/lov.aspx";
            String script = "window.open('" + pathInfo + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script + "</script>");
            ds = null;
            obj_db = null;
        }
        protected void btn_lov_tax_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            String strOwnSql = "Select Tax_id,TAx,Tax_Name  From slc_zx_taxes_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strOwnSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtnColInfo = new Dictionary<string, int>();
                rtnColInfo.Add(hid_tax.ClientID, 1);
                rtnColInfo.Add(txt_tax.ClientID, 2);
                rtnColInfo.Add(txt_TaxName.ClientID, 3);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtnColInfo;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String pathInfo = "/Lov/lov.aspx";
            String script = "window.open('" + pathInfo + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script + "</script>");
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Returns to the index page without saving.
            Response.Redirect("Tax_RecoveryRateIndex.aspx");
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_tax_rate_id.Value == "")
            {
                if (hid_tax_regime_code.Value != "")
                {
                    // Header save passes empty rate, date and flag values, so only the header
                    // controls supply data to the procedure.
                    TaxRate_DML("I", "0", "", "", "", "", "" , "", "");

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
            else if (hid_tax_rate_id.Value != "")
            {
                if (hid_tax_regime_code.Value != "")
                {
                    TaxRate_DML("U", "0", "", "", "", "", "" , "", "");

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
        protected void TaxRate_DML(String dml_type, String hid_rate_id, String PERCENTAGE_RATE, String EFFECTIVE_FROM, String EFFECTIVE_TO, String defEFFECTIVE_FROM, String defEFFECTIVE_TO, String Setasdefault, String allowadhoc)
        {
            obj_db = new Database();
            // The array size must match the indices below (0 to 70); adding a parameter means
            // growing it, and the output index passed at the end must keep pointing at @Pout.
            spParam = new SqlParameter[71];

            // On insert this is the empty hidden value; on update it is the decrypted or
            // previously returned id.
            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", hid_tax_rate_id.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@TAX_RATE_CODE", txt_taxRatecode.Text, "String", "In");
            // A blank date becomes DBNull.ToString(), which is the empty string; dbParameter
            // receives that text for the DateTime parameter.
            spParam[2] = obj_db.dbParameter("@EFFECTIVE_FROM", EFFECTIVE_FROM == "" ? System.Convert.DBNull.ToString() : EFFECTIVE_FROM, "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@EFFECTIVE_TO", EFFECTIVE_TO == "" ? System.Convert.DBNull.ToString() : EFFECTIVE_TO, "DateTime", "In");
            spParam[4] = obj_db.dbParameter("@TAX_REGIME_CODE",txt_regimecode.Text, "String", "In");
            spParam[5] = obj_db.dbParameter("@TAX", txt_tax.Text, "String", "In");
            spParam[6] = obj_db.dbParameter("@TAX_STATUS_CODE", "", "String", "In");
            spParam[7] = obj_db.dbParameter("@SCHEDULE_BASED_RATE_FLAG", "", "String", "In");
            // The rate-type dropdown feeds both @RATE_TYPE_CODE and @RECOVERY_TYPE_CODE at index
            // 13.
            spParam[8] = obj_db.dbParameter("@RATE_TYPE_CODE", ddl_Ratetype.SelectedValue, "String", "In");
            spParam[9] = obj_db.dbParameter("@PERCENTAGE_RATE", PERCENTAGE_RATE == ""?System.Convert.DBNull.ToString(): PERCENTAGE_RATE, "Double", "In");
            spParam[10] = obj_db.dbParameter("@QUANTITY_RATE", System.Convert.DBNull.ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@UOM_CODE", System.Convert.DBNull.ToString(), "String", "In");
            spParam[12] = obj_db.dbParameter("@TAX_JURISDICTION_CODE", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@RECOVERY_TYPE_CODE", ddl_Ratetype.SelectedValue, "String", "In");
            spParam[14] = obj_db.dbParameter("@ACTIVE_FLAG",  "", "String", "In");
            spParam[15] = obj_db.dbParameter("@DEFAULT_RATE_FLAG", Setasdefault, "String", "In");
            spParam[16] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_FROM", defEFFECTIVE_FROM == "" ? System.Convert.DBNull.ToString() : defEFFECTIVE_FROM, "DateTime", "In");
            spParam[17] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_TO", defEFFECTIVE_TO == "" ? System.Convert.DBNull.ToString() : defEFFECTIVE_TO, "DateTime", "In");
            spParam[18] = obj_db.dbParameter("@DEFAULT_REC_TYPE_CODE", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@DEFAULT_REC_RATE_CODE", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@OFFSET_TAX","", "String", "In");
            spParam[21] = obj_db.dbParameter("@OFFSET_STATUS_CODE", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@OFFSET_TAX_RATE_CODE", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@RECOVERY_RULE_CODE", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@DEF_REC_SETTLEMENT_OPTION_CODE", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@VAT_TRANSACTION_TYPE_CODE", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@RECORD_TYPE_CODE", "", "String", "In");
            // The session s_id is recorded as creator, last updater and update login; creation and
            // update timestamps both take the server's current time as text.
            spParam[27] = obj_db.dbParameter("@CREATED_BY" ,Session["s_id"].ToString(), "Int32", "In");
            spParam[28] = obj_db.dbParameter("@CREATION_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[29] = obj_db.dbParameter("@LAST_UPDATED_BY",Session["s_id"].ToString(), "Int32", "In");
            spParam[30] = obj_db.dbParameter("@LAST_UPDATE_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[31] = obj_db.dbParameter("@LAST_UPDATE_LOGIN",Session["s_id"].ToString(), "Int32", "In");
            spParam[32] = obj_db.dbParameter("@REQUEST_ID", System.Convert.DBNull.ToString(), "Int32", "In");
            spParam[33] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", System.Convert.DBNull.ToString(), "Int32", "In");
            spParam[34] = obj_db.dbParameter("@PROGRAM_ID", System.Convert.DBNull.ToString(), "Int32", "In");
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
            spParam[51] = obj_db.dbParameter("@PROGRAM_LOGIN_ID", System.Convert.DBNull.ToString(), "Int32", "In");
            spParam[52] = obj_db.dbParameter("@CONTENT_OWNER_ID", hid_configowner.Value, "Int32", "In");
            spParam[53] = obj_db.dbParameter("@ADJ_FOR_ADHOC_AMT_CODE", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@ALLOW_ADHOC_TAX_RATE_FLAG", allowadhoc, "String", "In");
            spParam[55] = obj_db.dbParameter("@TAX_CLASS", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@SOURCE_ID", System.Convert.DBNull.ToString(), "Int32", "In");
            spParam[57] = obj_db.dbParameter("@TAXABLE_BASIS_FORMULA_CODE", "", "String", "In");
            spParam[58] = obj_db.dbParameter("@INCLUSIVE_TAX_FLAG", "", "String", "In");
            spParam[59] = obj_db.dbParameter("@TAX_INCLUSIVE_OVERRIDE_FLAG", "", "String", "In");
            spParam[60] = obj_db.dbParameter("@ALLOW_EXEMPTIONS_FLAG", "", "String", "In");
            spParam[61] = obj_db.dbParameter("@ALLOW_EXCEPTIONS_FLAG", "", "String", "In");
            spParam[62] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", System.Convert.DBNull.ToString(), "Int32", "In");
            spParam[63] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
            // The fixed form type "TRJ" is sent on every call from this page.
            spParam[64] = obj_db.dbParameter("@Form_Type", "TRJ", "String", "In");
            spParam[65] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            // @Pout is the only output parameter; its index 66 is what
            // ExecuteSP_GetReturnStringVal receives below.
            spParam[66] = obj_db.dbParameter("@Pout", "0", "Int32", "Out");
            spParam[67] = obj_db.dbParameter("@TAX_ID",hid_tax.Value, "Int32", "In");
            spParam[68] = obj_db.dbParameter("@TAX_REGIME_ID", hid_tax_regime_code.Value, "Int32", "In");
            spParam[69] = obj_db.dbParameter("@TAX_JURISDICTION_ID",System.Convert.DBNull.ToString(), "Int32", "In");
            spParam[70] = obj_db.dbParameter("@TAX_STATUS_ID", System.Convert.DBNull.ToString(), "Int32", "In");

            // The returned string replaces hid_tax_rate_id, so once it is non-empty, later saves
            // on this page take the update path.
            hid_tax_rate_id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_ZX_RATES_B", spParam, 66);
           
        }
       
       
           
        /// <summary>
        /// Handles the grid's add command: reads the clicked row's rate and date boxes and saves
        /// them together with the header fields.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The row index comes from the LinkButton's naming container, so the command must come
            // from a LinkButton inside a grid row.
            int lnRow = ((GridViewRow)(((LinkButton)e.CommandSource).NamingContainer)).RowIndex;
            if (e.CommandName == "gadd")
            {
                // Rows can be saved only after the header record exists, that is, once
                // hid_tax_rate_id holds an id.
                if (hid_tax_rate_id.Value != "")
                {

                    String PERCENTAGE_RATE = (GridView2.Rows[lnRow].FindControl("txt_perrecovery") as TextBox).Text;
                    String EFFECTIVE_FROM = (GridView2.Rows[lnRow].FindControl("txt_efffrom") as TextBox).Text;
                    String EFFECTIVE_TO = (GridView2.Rows[lnRow].FindControl("txt_effto") as TextBox).Text;
                    String defEFFECTIVE_FROM = (GridView2.Rows[lnRow].FindControl("txt_defaultefffrom") as TextBox).Text;
                    // Controls are found by id in the row template; if one is missing or not a
                    // TextBox, the as-cast yields null and reading Text throws.
                    String defEFFECTIVE_TO = (GridView2.Rows[lnRow].FindControl("txt_defaultefffrto") as TextBox).Text;


                    if (hid_tax_rate_id.Value == "")
                    {
                        TaxRate_DML("I", hid_tax_rate_id.Value, PERCENTAGE_RATE, EFFECTIVE_FROM, EFFECTIVE_TO, defEFFECTIVE_FROM, defEFFECTIVE_TO, "", "");

                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                        GetAllDetail();
                    }
                    else if (hid_tax_rate_id.Value != "")
                    {
                        // Sends the row values with dml type "U" and empty default and ad hoc
                        // flags, then rebinds the grid so the saved row shows.
                        TaxRate_DML("U", hid_tax_rate_id.Value, PERCENTAGE_RATE, EFFECTIVE_FROM, EFFECTIVE_TO, defEFFECTIVE_FROM, defEFFECTIVE_TO, "", "");

                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                        GetAllDetail();
                    }
                    else
                    {

                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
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
        /// Loads the detail rows for the current rate id and binds them to GridView2.
        /// </summary>
        protected void GetAllDetail()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", hid_tax_rate_id.Value, "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_RATES_B_Per", spParam);
            // One empty row is appended after the loaded rows, giving the grid a blank line for
            // entering a new rate; for example, three saved rows bind as four.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView2.DataSource = ds;
                GridView2.DataBind();
            }
            else
            {
                GridView2.DataSource = null;
                GridView2.DataBind();
            }

        }
        /// <summary>
        /// Fills the header controls from the first row returned for the current rate id; with no
        /// rows the controls keep their current values.
        /// </summary>
        protected void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];

            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", hid_tax_rate_id.Value, "String", "In");
            spParam[1] = obj_db.dbParameter("@TAX_JURISDICTION_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_RATES_B", spParam);
           

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Hidden fields get the ids that TaxRate_DML sends back, and text boxes get the
                // display codes and names, matching what the lookups fill.
                hid_tax_regime_code.Value = ds.Tables[0].Rows[0]["TAX_REGIME_ID"].ToString();
                txt_RegimeName.Text = ds.Tables[0].Rows[0]["TAX_REGIME_NAME"].ToString();
                txt_regimecode.Text = ds.Tables[0].Rows[0]["TAX_REGIME_CODE"].ToString();
                hid_tax.Value = ds.Tables[0].Rows[0]["TAX_ID"].ToString();
                txt_tax.Text = ds.Tables[0].Rows[0]["TAX_CODE"].ToString();
                txt_TaxName.Text = ds.Tables[0].Rows[0]["TAX_NAME"].ToString();
                hid_configowner.Value = ds.Tables[0].Rows[0]["CONTENT_OWNER_ID"].ToString();
                txt_Configowner.Text = ds.Tables[0].Rows[0]["Content_Owner_Name"].ToString();
                // DropDownList.SelectedValue throws ArgumentOutOfRangeException if the list has
                // items and none matches the stored code.
                ddl_Ratetype.SelectedValue = ds.Tables[0].Rows[0]["RATE_TYPE_CODE"].ToString();
                txt_taxRatecode.Text = ds.Tables[0].Rows[0]["TAX_RATE_CODE"].ToString();
                
            }
        }
     
    }
}
