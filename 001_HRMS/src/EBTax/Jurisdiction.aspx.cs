/*
 * Edits one tax jurisdiction record and lists the tax rates attached to it. On first load, an
 * encrypted id from the query string is decrypted into the hidden jurisdiction id. GetAll then
 * fills the form from that id and Jurd_TaxRate_GetAll binds the rate grid. Saving calls Jurd_DML
 * with "I" when the hidden id is empty and "U" otherwise; the procedure's output replaces the
 * hidden id and the form is reloaded from the database. Lookup buttons put a DataSet and a map of
 * client control ids to column positions in session, then open a popup list page that is told
 * those session key names.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;

namespace HRMS.EBTax
{
    public partial class Jurisdiction : System.Web.UI.Page
    {
        /// <summary>
        /// Working objects shared by the handlers. Each handler assigns fresh instances before
        /// using them, so nothing in these fields is relied on from one handler call to the next.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included. Response.Redirect with only a URL ends
            // the response, so nothing below runs for a user without both session keys.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Loading only on the first request keeps postbacks from overwriting what the user has
            // typed or picked, since control values survive between requests.
            if (!Page.IsPostBack)
            {
                // Without an id the form opens blank and hid_jurd_Id stays empty, which
                // btn_save_Click treats as a new record to insert.
                if (Request.QueryString["id"] != null)
                {
                    // The id must be in hid_jurd_Id before the two calls below, because both read
                    // it from there rather than taking a parameter.
                    hid_jurd_Id.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                    Jurd_TaxRate_GetAll();
                }
            }
        }
        /// <summary>
        /// The hidden id decides the branch: empty means insert, anything else means update. The
        /// tax regime check reads the hidden regime id, filled by GetAll or by the lookup popup,
        /// not the visible text box.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_jurd_Id.Value == "")
            {
                if (hid_taxregime.Value != "")
                {
                    Jurd_DML("I");
                    // Jurd_DML has just replaced hid_jurd_Id with the procedure's output.
                    // Reloading by that id shows the stored row, and a second click on Save takes
                    // the update branch.
                    GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Tax Regime is required...!";
                }
            }
            else if (hid_jurd_Id.Value != "")
            {
                if (hid_taxregime.Value != "")
                {
                    Jurd_DML("U");
                    GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_msg.Text = "Tax Regime is required...!";
                }
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("JurdIndex.aspx");
        }
        /// <summary>
        /// A rate can only be created for a jurisdiction that already has an id, so an unsaved form
        /// gets a message instead of a redirect.
        /// </summary>
        protected void btn_create_Click(object sender, EventArgs e)
        {
            if (hid_jurd_Id.Value != "" && hid_jurd_Id.Value != null)
            {
                // No id goes in this URL; the jurisdiction id travels in session under the key
                // hid_Jurd_ids.
                Session["hid_Jurd_ids"] = hid_jurd_Id.Value.ToString();
                Response.Redirect("TaxRate_jurisdiction.aspx");
            }
            else
            {
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = "Jurisdiction is required...!";
            }
        }
        protected void btn_lov_geographyname_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strSQL = "";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_colmns = new Dictionary<string, int>();
                rtn_colmns.Add(hid_geographyname.ClientID, 1);
                rtn_colmns.Add(txt_taxjurdcode.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_colmns;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?" + 
                      "ds=" + "lov_ds" + "&" + "rinfo=" + "lov_rtn_info" +    
                      "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        /// <summary>
        /// Every lookup handler follows this pattern: run a query, store the DataSet in session,
        /// record which page controls receive which result columns, then open the popup list.
        /// </summary>
        protected void btn_lov_taxregime_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // The select returns id, code and name in that order. The map below sends positions 1,
            // 2 and 3 to hid_taxregime, hid_taxregime_code and txt_taxregime to match.
            string strSQL = "Select tax_regime_id,tax_regime_code,tax_regime_name From SLC_ZX_REGIMES_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            // With no rows only lov_ds is replaced. lov_rtn_info keeps whatever an earlier lookup
            // in the same session stored.
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_colmns = new Dictionary<string, int>();
                rtn_colmns.Add(hid_taxregime.ClientID, 1);
                rtn_colmns.Add(hid_taxregime_code.ClientID, 2);
                rtn_colmns.Add(txt_taxregime.ClientID, 3);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_colmns;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            // The popup URL carries only the session key names, not the data, so the popup must
            // run in the same session to find the DataSet and the map.
            string s = "window.open('" + url + "?" +
                      "ds=" + "lov_ds" + "&" + "rinfo=" + "lov_rtn_info" +
                      "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script is written straight into the response and runs when the browser parses
            // it, opening the window after the postback returns.
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_tax_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // TAX_ID goes to hid_tax and TAX to hid_tax_code. Jurd_DML later sends hid_tax as
            // @TAX_ID and hid_tax_code as @TAX.
            string strSQL = "Select TAX_ID,TAX,TAX_NAME From SLC_ZX_TAXES_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_colmns = new Dictionary<string, int>();
                rtn_colmns.Add(hid_tax.ClientID, 1);
                rtn_colmns.Add(hid_tax_code.ClientID, 2);
                rtn_colmns.Add(txt_tax.ClientID, 3);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_colmns;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?" +
                      "ds=" + "lov_ds" + "&" + "rinfo=" + "lov_rtn_info" +
                      "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_colltaxauth_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strSQL = "";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // hid_colltaxauth is what Jurd_DML sends as @COLL_TAX_AUTHORITY_ID. The text box
                // only shows the chosen name.
                Dictionary<string, int> rtn_colmns = new Dictionary<string, int>();
                rtn_colmns.Add(hid_colltaxauth.ClientID, 1);
                rtn_colmns.Add(txt_colltaxauth.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_colmns;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?" + 
                      "ds=" + "lov_ds" + "&" + "rinfo=" + "lov_rtn_info" +    
                      "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_goegraphytype_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strSQL = "";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // hid_goegraphytype is sent by Jurd_DML as @ZONE_GEOGRAPHY_ID, and GetAll fills it
                // from ZONE_GEOGRAPHY_ID.
                Dictionary<string, int> rtn_colmns = new Dictionary<string, int>();
                rtn_colmns.Add(hid_goegraphytype.ClientID, 1);
                rtn_colmns.Add(txt_goegraphytype.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_colmns;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?" +
                      "ds=" + "lov_ds" + "&" + "rinfo=" + "lov_rtn_info" +
                      "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_repttaxauth_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strSQL = "";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_colmns = new Dictionary<string, int>();
                // The display box for this lookup is named tax_repttaxauth, not txt_, and GetAll
                // fills it under that name. hid_repttaxauth feeds @REP_TAX_AUTHORITY_ID.
                rtn_colmns.Add(hid_repttaxauth.ClientID, 1);
                rtn_colmns.Add(tax_repttaxauth.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_colmns;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?" +
                      "ds=" + "lov_ds" + "&" + "rinfo=" + "lov_rtn_info" +
                      "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_parentgeographytype_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strSQL = "";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_colmns = new Dictionary<string, int>();
                rtn_colmns.Add(hid_parentgeographytype.ClientID, 1);
                rtn_colmns.Add(txt_parentgeographytype.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_colmns;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?" + 
                      "ds=" + "lov_ds" + "&" + "rinfo=" + "lov_rtn_info" +    
                      "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_parentgeographyname_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strSQL = "";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_colmns = new Dictionary<string, int>();
                rtn_colmns.Add(hid_parentgeographyname.ClientID, 1);
                rtn_colmns.Add(txt_parentgeographyname.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_colmns;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?" + 
                      "ds=" + "lov_ds" + "&" + "rinfo=" + "lov_rtn_info" +    
                      "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        /// <summary>
        /// Builds all fifty procedure parameters from form controls, session and fixed values, then
        /// runs one insert-or-update procedure chosen by dml_type. The array size must match the
        /// highest index used, here 49.
        /// </summary>
        protected void Jurd_DML(string dml_type)
        {
            obj_db = new Database();
            spParam = new SqlParameter[50];
            //From UI
            spParam[0] = obj_db.dbParameter("@TAX_JURISDICTION_CODE", txt_taxjurdcode.Text, "String", "In");
            spParam[1] = obj_db.dbParameter("@TAX_JURISDICTION_NAME", txt_taxjurdname.Text, "String", "In");
            spParam[2] = obj_db.dbParameter("@EFFECTIVE_FROM", txt_effectivefrom.Text, "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@EFFECTIVE_TO", txt_effectiveto.Text, "DateTime", "In");
            spParam[4] = obj_db.dbParameter("@TAX_REGIME_CODE", hid_taxregime_code.Value, "String", "In");
            spParam[5] = obj_db.dbParameter("@TAX", hid_tax_code.Value, "String", "In");
            // Checkbox state is stored as "Y" or "N", the same codes GetAll compares against when
            // it reloads.
            spParam[6] = obj_db.dbParameter("@DEFAULT_JURISDICTION_FLAG", chkbox_setasdefaulttaxjurd.Checked ? "Y" : "N", "String", "In");
            spParam[7] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_FROM", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[8] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_TO", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[9] = obj_db.dbParameter("@RECORD_TYPE_CODE", "", "String", "In");
            //Audit columns
            spParam[10] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            // DateTime.Now is server local time, turned into text in the server's current culture
            // format.
            spParam[11] = obj_db.dbParameter("@CREATION_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[12] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[13] = obj_db.dbParameter("@LAST_UPDATE_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[14] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
            
            //fixed values/Given by developer
            spParam[15] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[16] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[17] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[31] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[34] = obj_db.dbParameter("@PROGRAM_LOGIN_ID", Convert.DBNull.ToString(), "Int32", "In");
            // Empty on insert and the existing id on update; the procedure receives it together
            // with @DML_TYPE.
            spParam[35] = obj_db.dbParameter("@TAX_JURISDICTION_ID", hid_jurd_Id.Value, "Int32", "In");
            spParam[36] = obj_db.dbParameter("@REP_TAX_AUTHORITY_ID", hid_repttaxauth.Value == "" ? Convert.DBNull.ToString() : hid_repttaxauth.Value, "Int32", "In");
            spParam[37] = obj_db.dbParameter("@COLL_TAX_AUTHORITY_ID", hid_colltaxauth.Value == "" ? Convert.DBNull.ToString() : hid_colltaxauth.Value, "Int32", "In");
            spParam[38] = obj_db.dbParameter("@ZONE_GEOGRAPHY_ID", hid_goegraphytype.Value == "" ? Convert.DBNull.ToString() : hid_goegraphytype.Value, "Int32", "In");
            spParam[39] = obj_db.dbParameter("@INNER_CITY_JURISDICTION_FLAG", chkbox_innercityjurd.Checked ? "Y" : "N", "String", "In");
            spParam[40] = obj_db.dbParameter("@PRECEDENCE_LEVEL", txt_precedencelevel.Text == "" ? Convert.DBNull.ToString() : txt_precedencelevel.Text, "Int32", "In");
            spParam[41] = obj_db.dbParameter("@ALLOW_TAX_REGISTRATIONS_FLAG", "", "String", "In");
            spParam[42] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParam[43] = obj_db.dbParameter("@TAX_ACCT_SRC_JURISDICT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[44] = obj_db.dbParameter("@TAX_EXMPT_SRC_JURISDICT_ID", Convert.DBNull.ToString(), "Int32", "In");
           
            // Either "I" or "U", as passed by btn_save_Click.
            spParam[45] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            // The only output parameter. Its index, 46, is the number passed to
            // ExecuteSP_GetReturnStringVal below, so moving this entry means changing that
            // argument too.
            spParam[46] = obj_db.dbParameter("@Pout", "", "Int32", "Out");
            spParam[47] = obj_db.dbParameter("@TAX_ID", hid_tax.Value, "Int32", "In");
            spParam[48] = obj_db.dbParameter("@TAX_REGIME_ID", hid_taxregime.Value, "Int32", "In");
            spParam[49] = obj_db.dbParameter("@TAX_STATUS_ID", Convert.DBNull.ToString(), "Int32", "In");
            // The returned value becomes the page's jurisdiction id. For an insert, this is how
            // the form learns the new record's id before GetAll reloads it.
            hid_jurd_Id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_ZX_JURISDICTIONS_B", spParam, 46);
        }
        protected void Bind_Rounding_Role()
        {
        }
        /// <summary>
        /// Reads one jurisdiction by hid_jurd_Id and copies its first row into the form. It also
        /// keeps the whole table in session under TableJurdData.
        /// </summary>
        protected void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@TAX_JURISDICTION_ID", hid_jurd_Id.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_JURISDICTIONS_B", spParam);
            DataTable table = ds.Tables[0];
            Session["TableJurdData"] = table;
            // With no matching row every control keeps its current value, so a stale or empty id
            // leaves the form as it was.
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_taxjurdcode.Text = ds.Tables[0].Rows[0]["TAX_JURISDICTION_CODE"].ToString();
                txt_taxjurdname.Text = ds.Tables[0].Rows[0]["TAX_JURISDICTION_NAME"].ToString();
                hid_taxregime.Value = ds.Tables[0].Rows[0]["TAX_REGIME_ID"].ToString();
                hid_taxregime_code.Value = ds.Tables[0].Rows[0]["TAX_REGIME_CODE"].ToString();
                // DataRow lookup by column name falls back to a case-insensitive match, so names
                // like TAX_REGIME_Name find their column even with different casing.
                txt_taxregime.Text = ds.Tables[0].Rows[0]["TAX_REGIME_Name"].ToString();
                txt_precedencelevel.Text = ds.Tables[0].Rows[0]["PRECEDENCE_LEVEL"].ToString();
                hid_tax.Value = ds.Tables[0].Rows[0]["Tax_ID"].ToString();
                hid_tax_code.Value = ds.Tables[0].Rows[0]["TAX_CODE"].ToString();
                txt_tax.Text = ds.Tables[0].Rows[0]["TAX_Name"].ToString();
                hid_colltaxauth.Value = ds.Tables[0].Rows[0]["COLL_TAX_AUTHORITY_ID"].ToString();
                txt_colltaxauth.Text = ds.Tables[0].Rows[0]["COLL_TAX_AUTHORITY_Name"].ToString();
                // The dates show as the database value's ToString in the server culture. Save
                // sends this same text back as @EFFECTIVE_FROM and @EFFECTIVE_TO.
                txt_effectivefrom.Text = ds.Tables[0].Rows[0]["EFFECTIVE_FROM"].ToString();
                txt_effectiveto.Text = ds.Tables[0].Rows[0]["EFFECTIVE_TO"].ToString();
                hid_goegraphytype.Value = ds.Tables[0].Rows[0]["ZONE_GEOGRAPHY_ID"].ToString();
                txt_goegraphytype.Text = ds.Tables[0].Rows[0]["ZONE_GEOGRAPHY_Name"].ToString();
                hid_repttaxauth.Value = ds.Tables[0].Rows[0]["REP_TAX_AUTHORITY_ID"].ToString();
                tax_repttaxauth.Text = ds.Tables[0].Rows[0]["REP_TAX_AUTHORITY_Name"].ToString();
                // Any value other than "Y", including a database null (which ToString turns into
                // an empty string), leaves the box unchecked.
                if (ds.Tables[0].Rows[0]["INNER_CITY_JURISDICTION_FLAG"].ToString() == "Y")
                {
                    chkbox_innercityjurd.Checked = true;
                }
                else
                {
                    chkbox_innercityjurd.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["DEFAULT_JURISDICTION_FLAG"].ToString() == "Y")
                {
                    chkbox_setasdefaulttaxjurd.Checked = true;
                }
                else
                {
                    chkbox_setasdefaulttaxjurd.Checked = false;
                }
            }
        }
        /// <summary>
        /// Lists the rates of the current jurisdiction in GridView1, passing "%" as the rate id
        /// alongside the jurisdiction id. GridView1_RowCommand repeats the same call.
        /// </summary>
        protected void Jurd_TaxRate_GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@TAX_JURISDICTION_ID", hid_jurd_Id.Value, "Int32", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_RATES_B", spParam);
            // With no rows the grid is not bound, so it keeps its previous contents; on a first
            // load that means it stays empty.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }
        /// <summary>
        /// The rate id is read from the clicked row before the command name is tested. Any grid
        /// command therefore has to come from a LinkButton in a row that holds hid_jurdtaxrate_Id.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string gid = GridViewMethod(e);

            if (e.CommandName == "gedit")
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[2];
                spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", "%", "String", "In");
                spParam[1] = obj_db.dbParameter("@TAX_JURISDICTION_ID", hid_jurd_Id.Value, "Int32", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_RATES_B", spParam);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The rate page gets the jurisdiction id through session and the rate id
                    // through the encrypted query string. With no rows the session key keeps its
                    // earlier value.
                    Session["hid_Jurd_ids"] = ds.Tables[0].Rows[0]["TAX_JURISDICTION_ID"].ToString();
                }
                Response.Redirect("TaxRate_jurisdiction.aspx?id=" + Global.Encrypt(gid));
            }
        }
        /// <summary>
        /// Walks from the clicked LinkButton to its GridViewRow through NamingContainer, then finds
        /// the row's hidden rate id. A command from another control type throws
        /// InvalidCastException.
        /// </summary>
        private static string GridViewMethod(GridViewCommandEventArgs e)
        {
            // Grid cells render empty values as "&nbsp;". Stripping that text keeps an empty rate
            // id from coming back as the literal entity.
            return (((HiddenField)(((GridViewRow)((LinkButton)e.CommandSource).NamingContainer)).FindControl("hid_jurdtaxrate_Id")).Value.Replace("&nbsp;", ""));
        }
        
        
    }
}
