/*
 * Edits one tax code header and its rate rows through stored procedures, and fills the lookup
 * dropdowns with direct queries. Page_Load sends users without both session ids to the login page.
 * On first load it fills the operating unit, vendor and period type lists before GetAll picks
 * stored values in them. An id arriving encrypted in the query string is decrypted into
 * hid_taxcode, which is the key shared by every method: empty means the header is new, so Save
 * inserts and writes the returned id back, and rate rows are then saved against it. The rate grid
 * is rebound after each rate save with one blank entry row appended, and the popup account lookup
 * gets its data and return targets through session keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class TaxCode : System.Web.UI.Page
    {
        /// <summary>
        /// Each helper method puts a new Database, parameter array or DataSet in these fields
        /// before use, so no method reads a value another method left here.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the request, so the rest of Page_Load does
            // not run when either session id is missing.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Binding runs only on the first load, so on a postback the dropdown choices and grid
            // rows come from view state and are not reset.
            if (!IsPostBack)
            {
                // The three lists are bound first so that GetAll, called below, can select the
                // stored values in them.
                Bindvendor();
                BindOUnit();
                BindCalender();
                if (Request.QueryString["id"] != null)
                {
                    // The id is encrypted by TaxcodeIndex, and Global.Decrypt turns it back into
                    // the plain key used by GetAll, GetAllDtl, DML and DML_DTL.
                    hid_taxcode.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                    GridView1.Visible = true;
                  
                }
                // This runs for a new code as well, while hid_taxcode is still empty; the grid
                // still gets its blank entry row.
                GetAllDtl();
            }

        }
        /// <summary>
        /// Saves the header through one stored procedure call; dml_type is "I" or "U", as chosen by
        /// btn_save_Click. Every parameter takes a fixed slot, values come from the form controls
        /// and the session, and columns the form does not edit are sent as empty text. The
        /// procedure's output value ends up in hid_taxcode, so after an insert the page holds the
        /// new id and the next save becomes an update.
        /// </summary>
        private void DML(String dml_type)
        {
            obj_db = new Database();
            // The array size has to equal the number of slots filled below, because slot 66 is the
            // output parameter named in the final call.
            spParam = new SqlParameter[67];
            // Empty on an insert, because hid_taxcode is only set after a record exists.
            spParam[0] = obj_db.dbParameter("@TAX_CODE_ID", hid_taxcode.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@NAME", txt_taxcode.Text, "String", "In");
            // The user id fills both the created-by and updated-by slots, and the session id fills
            // the update-login slot.
            spParam[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[3] = obj_db.dbParameter("@TAX_TYPE",  "", "String", "In");
            // Convert.DBNull.ToString() is an empty string, so these slots get the same text as
            // the "" ones.
            spParam[4] = obj_db.dbParameter("@SET_OF_BOOKS_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
            spParam[6] = obj_db.dbParameter("@TAX_RATE", Convert.DBNull.ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@TAX_CODE_COMBINATION_ID", hid_account.Value, "Int32", "In");
            spParam[8] = obj_db.dbParameter("@INACTIVE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[12] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            // Vendor, site and period type come from the dropdown values, and the "---- Select
            // ----" entry has the value "".
            spParam[27] = obj_db.dbParameter("@AWT_VENDOR_ID", ddl_vendor.SelectedValue, "Int32", "In");
            spParam[28] = obj_db.dbParameter("@AWT_VENDOR_SITE_ID", ddl_site.SelectedValue, "Int32", "In");
            spParam[29] = obj_db.dbParameter("@AWT_PERIOD_TYPE", ddl_calender.SelectedValue, "String", "In");
            // The period limit text is passed as a Double parameter, so it may carry paisas or be
            // empty.
            spParam[30] = obj_db.dbParameter("@AWT_PERIOD_LIMIT", txt_pr_limit.Text, "Double", "In");
            spParam[31] = obj_db.dbParameter("@RANGE_AMOUNT_BASIS", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@RANGE_PERIOD_BASIS", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@ORG_ID", ddl_ou.SelectedValue, "Int32", "In");
            spParam[34] = obj_db.dbParameter("@VAT_TRANSACTION_TYPE", "", "String", "In");
            spParam[35] = obj_db.dbParameter("@TAX_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[36] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
            spParam[39] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
            spParam[40] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
            spParam[41] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
            spParam[42] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
            spParam[43] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
            spParam[44] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
            spParam[45] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
            spParam[46] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
            spParam[47] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE11", "", "String", "In");
            spParam[48] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE12", "", "String", "In");
            spParam[49] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE13", "", "String", "In");
            spParam[50] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE14", "", "String", "In");
            spParam[51] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE20", "", "String", "In");
            spParam[52] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE19", "", "String", "In");
            spParam[53] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE18", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE17", "", "String", "In");
            spParam[55] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE15", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE16", "", "String", "In");
            spParam[57] = obj_db.dbParameter("@WEB_ENABLED_FLAG", "", "String", "In");
            spParam[58] = obj_db.dbParameter("@TAX_RECOVERY_RULE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[59] = obj_db.dbParameter("@TAX_RECOVERY_RATE", Convert.DBNull.ToString(), "Int32", "In");
            spParam[60] = obj_db.dbParameter("@START_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[61] = obj_db.dbParameter("@ENABLED_FLAG", "", "String", "In");
            spParam[62] = obj_db.dbParameter("@AWT_RATE_TYPE", "", "String", "In");
            spParam[63] = obj_db.dbParameter("@OFFSET_TAX_CODE_ID", Convert.DBNull.ToString(), "Int32", "In");
            // The checkbox is stored as the flag "Y" or "N".
            spParam[64] = obj_db.dbParameter("@SUPPRESS_ZERO_AMOUNT_FLAG", chk_cr_zero.Checked == true ? "Y" : "N", "String", "In");
            spParam[65] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            // Output slot whose value is read back through index 66 below.
            spParam[66] = obj_db.dbParameter("@P_OUT", Convert.DBNull.ToString(), "Int32", "Out");
            // The returned string overwrites hid_taxcode; on an insert this is where the new
            // header id first appears on the page.
            hid_taxcode.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_AP_TAX_CODES_ALL", spParam, 66);
        }
        /// <summary>
        /// Inserts or updates one rate row. The arguments are the text of the grid row's controls,
        /// and rate_id is "" for a new row. Vendor, site and org come from the header dropdowns and
        /// TAX_CODE_ID from hid_taxcode, so every rate is tied to the header currently on the page.
        /// The procedure's return value is discarded, and the caller refreshes the grid.
        /// </summary>
        private void DML_DTL(String dml_type, string type, string date_from, string date_to, string amt_frm, string amt_to, string rate, string cmnt, string rate_id)
        {
            obj_db = new Database();
            spParam = new SqlParameter[59];
            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", rate_id, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@TAX_NAME",  "", "String", "In");
            // Rate and both amount bounds are sent as Double, so fractional input such as 2.5 keeps
            // its decimals.
            spParam[2] = obj_db.dbParameter("@TAX_RATE", rate, "Double", "In");
            spParam[3] = obj_db.dbParameter("@RATE_TYPE",type, "String", "In");
            // Dates and amounts are passed as the raw text typed in the row, with the type name
            // telling dbParameter how to treat them.
            spParam[4] = obj_db.dbParameter("@START_DATE", date_from, "DateTime", "In");
            spParam[5] = obj_db.dbParameter("@END_DATE", date_to, "DateTime", "In");
            spParam[6] = obj_db.dbParameter("@START_AMOUNT",amt_frm, "Double", "In");
            spParam[7] = obj_db.dbParameter("@END_AMOUNT",amt_to, "Double", "In");
            spParam[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            // These are taken from the page header, not from the grid row.
            spParam[11] = obj_db.dbParameter("@VENDOR_ID", ddl_vendor.SelectedValue, "Int32", "In");
            spParam[12] = obj_db.dbParameter("@VENDOR_SITE_ID", ddl_site.SelectedValue, "Int32", "In");
            spParam[13] = obj_db.dbParameter("@INVOICE_NUM", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@CERTIFICATE_NUMBER", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@CERTIFICATE_TYPE", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@COMMENTS", cmnt, "String", "In");
            spParam[17] = obj_db.dbParameter("@PRIORITY", Convert.DBNull.ToString(), "Int32", "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[31] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[34] = obj_db.dbParameter("@ORG_ID", ddl_ou.SelectedValue, "Int32", "In");
            spParam[35] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
            spParam[39] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
            spParam[40] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
            spParam[41] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
            spParam[42] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
            spParam[43] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
            spParam[44] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
            spParam[45] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
            spParam[46] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE11", "", "String", "In");
            spParam[47] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE12", "", "String", "In");
            spParam[48] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE13", "", "String", "In");
            spParam[49] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE14", "", "String", "In");
            spParam[50] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE15", "", "String", "In");
            spParam[51] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE16", "", "String", "In");
            spParam[52] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE17", "", "String", "In");
            spParam[53] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE18", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE19", "", "String", "In");
            spParam[55] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE20", "", "String", "In");
            // The header key sits near the end of the array, not in slot 0 as in DML.
            spParam[56] = obj_db.dbParameter("@TAX_CODE_ID", hid_taxcode.Value, "Int32", "In");
            spParam[57] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParam[58] = obj_db.dbParameter("@P_OUT", Convert.DBNull.ToString(), "Int32", "Out");
            // Slot 58 is the output parameter; its value is not used here.
            obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_AP_AWT_TAX_RATES_ALL", spParam, 58);
        }
        /// <summary>
        /// Loads one header by hid_taxcode and copies its columns into the form. Vendor is selected
        /// before BindvendorSite because the site list is built from the selected vendor, and the
        /// site is selected only after that list is rebuilt.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            // TaxcodeIndex calls the same procedure with "%" to get all codes; here it is a single
            // id.
            spParam[0] = obj_db.dbParameter("@TAX_CODE_ID", hid_taxcode.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_AP_TAX_CODES_ALL", spParam);
            // When no row comes back, the form stays as the bind methods left it.
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                ddl_ou.SelectedValue = row["ORG_ID"].ToString();
                ddl_vendor.SelectedValue = row["AWT_VENDOR_ID"].ToString();             
                // Index 0 is the "---- Select ----" entry, so only a real vendor triggers the site
                // lookup.
                if (ddl_vendor.SelectedIndex > 0)
                {
                    BindvendorSite();
                }
                ddl_site.SelectedValue = row["AWT_VENDOR_SITE_ID"].ToString();
                txt_taxcode.Text = row["NAME"].ToString();
                txt_desc.Text = row["DESCRIPTION"].ToString();
                // The readable ACCOUNT_ID goes into the text box and the combination id into the
                // hidden field, the same pair the account lookup popup fills.
                txt_account.Text = row["account_id"].ToString();
                hid_account.Value = row["TAX_CODE_COMBINATION_ID"].ToString();
                txt_pr_limit.Text = row["AWT_PERIOD_LIMIT"].ToString();
                ddl_calender.SelectedValue = row["AWT_PERIOD_TYPE"].ToString();
            }
        }
        /// <summary>
        /// Rebinds the rate grid with every rate of the current tax code ("%" as rate id) plus one
        /// empty row for entering a new rate.
        /// </summary>
        private void GetAllDtl()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@TAX_CODE_ID", hid_taxcode.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_AP_AWT_TAX_RATES_ALL", spParam);
            // The loop body runs exactly once, adding one empty DataRow at the end of the table.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            // DataBind raises GridView1_RowDataBound for each data row, including the blank one.
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }
        /// <summary>
        /// Fills the operating unit list with legal entities, value from LEGAL_ENTITY_ID and text
        /// from LEGAL_ENTITY_NAME.
        /// </summary>
        private void BindOUnit()
        {
            obj_db = new Database();
            ds = new DataSet();
            // desc is bracketed because DESC is a SQL keyword.
            string s = "select LEGAL_ENTITY_ID as id, LEGAL_ENTITY_NAME	as [desc] from GL_LEGAL_ENTITY";
            ds = obj_db.Local_GetDataSet(s);

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_ou.DataTextField = "desc";
                ddl_ou.DataValueField = "id";
                ddl_ou.DataSource = ds;
                ddl_ou.DataBind();
                ListItem lst = new ListItem("---- Select ----", "");
                // The placeholder is inserted after DataBind so it stays at index 0; if the query
                // returns no rows the list gets no placeholder.
                ddl_ou.Items.Insert(0, lst);
            }
        }
        /// <summary>
        /// Fills the vendor list from AP_SUPPLIERS, with a "---- Select ----" entry at index 0 when
        /// there are rows.
        /// </summary>
        private void Bindvendor()
        {
            obj_db = new Database();
            ds = new DataSet();
            string s = "select VENDOR_ID as id, VENDOR_NAME as [desc] from AP_SUPPLIERS";
            ds = obj_db.Local_GetDataSet(s);

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_vendor.DataTextField = "desc";
                ddl_vendor.DataValueField = "id";
                ddl_vendor.DataSource = ds;
                ddl_vendor.DataBind();
                ListItem lst = new ListItem("---- Select ----", "");
                ddl_vendor.Items.Insert(0, lst);
            }
        }
        /// <summary>
        /// Rebuilds the site list for the selected vendor. Only a parsed integer is put into the
        /// query text, so a value such as "" from the placeholder makes the method return early and
        /// leaves the site list unchanged.
        /// </summary>
        private void BindvendorSite()
        {
            int vendorId;
            if (!int.TryParse(ddl_vendor.SelectedValue, out vendorId))
            {
                return;
            }
            obj_db = new Database();
            ds = new DataSet();
            string s = "select VENDOR_SITE_ID as id,ADDRESS_LINE1 as [desc] from AP_SUPPLIER_SITES_ALL where VENDOR_ID=" + vendorId.ToString();
            ds = obj_db.Local_GetDataSet(s);

            // Clearing first drops the previous vendor's sites; a vendor with no sites leaves the
            // list empty, without even the placeholder.
            ddl_site.Items.Clear();
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_site.DataTextField = "desc";
                ddl_site.DataValueField = "id";
                ddl_site.DataSource = ds;
                ddl_site.DataBind();
                ListItem lst = new ListItem("---- Select ----", "");
                ddl_site.Items.Insert(0, lst);
            }
        }
        /// <summary>
        /// Fills the period type list, whose value is PERIOD_TYPE_ID and is saved as
        /// AWT_PERIOD_TYPE.
        /// </summary>
        private void BindCalender()
        {
            obj_db = new Database();
            ds = new DataSet();
            string s = "select PERIOD_TYPE_ID as id, PERIOD_TYPE as [desc] from SYS_AP_OTHER_PERIOD_TYPES";
            ds = obj_db.Local_GetDataSet(s);

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_calender.DataTextField = "desc";
                ddl_calender.DataValueField = "id";
                ddl_calender.DataSource = ds;
                ddl_calender.DataBind();
                ListItem lst = new ListItem("---- Select ----", "");
                ddl_calender.Items.Insert(0, lst);
            }
        }

        /// <summary>
        /// Only a real vendor (index above 0) rebuilds the sites; picking the placeholder keeps the
        /// previous site list.
        /// </summary>
        protected void ddl_vendor_SelectedIndexChanged(object sender, EventArgs e)
        {
              if (ddl_vendor.SelectedIndex > 0)
                {
                   BindvendorSite(); 
                } 
        }
        /// <summary>
        /// Prepares the account lookup popup. It loads all code combinations into session under
        /// "lov_ds" and opens /Lov/lov.aspx, passing the session key names in the query string. The
        /// return map in "lov_rtn_info" pairs each target control's client id with a number: 1 for
        /// the hidden field and 2 for the text box. The query lists the id first and ACCOUNT_ID
        /// second.
        /// </summary>
        protected void btn_lov_lgl_add_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();

            String VQ = "select CODE_COMBINATION_ID as id, ACCOUNT_ID,DESCRIPTION from GL_CODE_COMBINATIONS";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(VQ);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Client ids are used because the popup works on the browser page, where server
                // control ids may be changed by naming containers.
                Dictionary<string, int> V_LOV = new Dictionary<string, int>();


                V_LOV.Add(hid_account.ClientID, 1);
                V_LOV.Add(txt_account.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = V_LOV;
            }
            else
            {
                // With no rows only the data set is stored, so "lov_rtn_info" keeps whatever an
                // earlier call left in session.
                Session["lov_ds"] = ds;
            }
            string sName;

            sName = "/Lov/lov.aspx";

            string s = "window.open('" + sName + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // ScriptManager.RegisterStartupScript emits the window.open call in the response to
            // this postback, including partial-page postbacks.
            ScriptManager.RegisterStartupScript(btn_lov_lgl_add, this.GetType(), "Print", s, true);
        }
        /// <summary>
        /// An empty hid_taxcode means nothing has been saved yet, so the first click inserts. DML
        /// then writes the new id into hid_taxcode, so a later click takes the update branch.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_taxcode.Value == "")
            {
                DML("I");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
                // The rate grid is shown once a header exists to attach rates to.
                GridView1.Visible = true;
            }
            else if(hid_taxcode.Value != "")
            {
                DML("U");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
                
            }         
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Returns to the tax code list page without saving.
            Response.Redirect("~/Payables/TaxCode/TaxcodeIndex.aspx");
        }

        /// <summary>
        /// Handles the "gAdd" command from a grid row's LinkButton; NamingContainer is the
        /// GridViewRow that holds the clicked button. The row's hidden rate id decides the action:
        /// empty inserts (as on the blank entry row) and non-empty updates. A row with no rate type
        /// chosen does nothing and shows no message.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;

            if (e.CommandName == "gAdd")
            {
                HiddenField hid_tax_dtl = (HiddenField)row.FindControl("hid_tax_dtl");
                DropDownList ddl_type = (DropDownList)row.FindControl("ddl_type");
                TextBox txt_frm_date = (TextBox)row.FindControl("txt_frm_date");
                TextBox txt_to_date = (TextBox)row.FindControl("txt_to_date");
                TextBox txt_amt_rng_frm = (TextBox)row.FindControl("txt_amt_rng_frm");
                TextBox txt_amt_rng_to = (TextBox)row.FindControl("txt_amt_rng_to");
                TextBox txt_rate = (TextBox)row.FindControl("txt_rate");
                TextBox txt_cmnt = (TextBox)row.FindControl("txt_cmnt");

                // Example: on the blank row hid_tax_dtl is "", so with a type selected this calls
                // DML_DTL("I", ...) and then rebinds, which adds a fresh blank row.
                if (hid_tax_dtl.Value == "" && ddl_type.SelectedValue != "")
                {
                    DML_DTL("I", ddl_type.SelectedValue, txt_frm_date.Text, txt_to_date.Text, txt_amt_rng_frm.Text, txt_amt_rng_to.Text, txt_rate.Text, txt_cmnt.Text, hid_tax_dtl.Value);
                    GetAllDtl();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_tax_dtl.Value != "" && ddl_type.SelectedValue != "")
                {
                    DML_DTL("U", ddl_type.SelectedValue, txt_frm_date.Text, txt_to_date.Text, txt_amt_rng_frm.Text, txt_amt_rng_to.Text, txt_rate.Text, txt_cmnt.Text, hid_tax_dtl.Value);
                    GetAllDtl();

                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;

                }
            }
        }

        /// <summary>
        /// Runs for every data row during GridView1.DataBind. It fills the row's rate type list
        /// from the AP_RATE_TYPE lookup, running the query once per row, and then selects the row's
        /// stored type.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if(e.Row.RowType==DataControlRowType.DataRow)
            {
                  DropDownList ddl_type = (DropDownList)e.Row.FindControl("ddl_type");
                  obj_db = new Database();
                  ds = new DataSet();
                  string s = "select LOOKUP_CODE as id,MEANING as [desc] from FND_LOOKUP_VALUES where LOOKUP_TYPE='AP_RATE_TYPE'";
                  ds = obj_db.Local_GetDataSet(s);

                  if (ds.Tables[0].Rows.Count > 0)
                  {
                      ddl_type.DataTextField = "desc";
                      ddl_type.DataValueField = "id";
                      ddl_type.DataSource = ds;
                      ddl_type.DataBind();
                      ListItem lst = new ListItem("--- Select ---", "");
                      ddl_type.Items.Insert(0, lst);
                  }
                  // The dropdown is rebuilt on every bind, so the saved type is read back from the
                  // row's hidden field.
                  HiddenField hid_type = e.Row.FindControl("hid_type") as HiddenField;

                  // An empty value, such as on a new row, leaves the placeholder selected.
                  if (hid_type.Value != "")
                  {
                      ddl_type.SelectedValue = hid_type.Value;
                  }
            }
            
        }
    }
}
