/*
 * Edits one approval control group and its control rules on a single page. The group header
 * (operating unit, name, description, enabled flag) is loaded and saved through stored procedures,
 * and the rules are edited inline in GridView2, whose last row is always blank for adding a new
 * rule. hid_controlgroupid links everything: it is set from the query string or from the insert
 * result, and every rule query and rule save reads it, so the header must be saved before any
 * rule. Lookup buttons store a DataSet and a column map in session and open a popup page that
 * fills a hidden field and a text box. The rpt_cost repeater builds an account string from segment
 * dropdowns, and btn_add_low_Click registers it as a code combination and puts the resulting id
 * into a rule row's low value.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Linq;


namespace HRMS.Purchase
{
    public partial class Approval_Groups : System.Web.UI.Page
    {
        /// <summary>
        /// Shared database helper, recreated at the start of every method that queries, so no
        /// method relies on one left by another.
        /// </summary>
        private Database obj_db;
        /// <summary>
        /// Parameter array reused by each stored-procedure call. Its length must match the number
        /// of slots filled, and the position of the output parameter is passed to the call that
        /// reads it.
        /// </summary>
        private System.Data.SqlClient.SqlParameter[] spParam;
        /// <summary>
        /// Result holder reused by every query method; each one overwrites it before reading.
        /// </summary>
        private DataSet ds;
        string type = "";

        /// <summary>
        /// Runs on every request. Users without both session ids are sent to the login page;
        /// Response.Redirect with one argument ends the response, so nothing below runs for them.
        /// Everything else happens on the first request only, since the repeater and grid keep
        /// their contents in view state across postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        { 
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // The segment repeater is built first, then the group is loaded if an id was passed.
            // The rules grid is bound last because its query filters by hid_controlgroupid, which
            // must already hold the group id; with no id, the grid shows just the blank entry row.
            if (!(IsPostBack))
            {
                get_add_fields_Cost();
                if (Request.QueryString["id"] != null)
                {
                    // The query-string id goes through Global.Decrypt before it is used as the
                    // group key; no id means a new group.
                    hid_controlgroupid.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }
                GetAllDetail();
            }
        }

        /// <summary>
        /// Opens the lookup popup for the operating unit. The query returns business groups as id
        /// and desc, and the map tells the popup to use 1 for hid_operatingunit and 2 for
        /// txt_operatingunit, keyed by their rendered client ids.
        /// </summary>
        protected void btn_lov_operatingunit_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strquery = "select BUSINESS_GROUP_ID id,BUSINESS_GROUP_NAME as [desc] from HR_BUSINESS_GROUP";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strquery);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rvalues = new Dictionary<string, int>();
                rvalues.Add(hid_operatingunit.ClientID, 1);
                rvalues.Add(txt_operatingunit.ClientID, 2);
                // The popup is told these two session keys through its query string, ds=lov_ds and
                // rinfo=lov_rtn_info, so the keys here and in the URL must stay the same.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rvalues;
            }
            else
            {
                // With no rows only the dataset is stored, so lov_rtn_info keeps whatever an
                // earlier lookup left in the session.
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info" + "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script is written into the postback response ahead of the page markup, so the
            // browser opens the popup as it loads the reply.
            Response.Write("<script language=javascript>" + s + "</script>");
            // Both shared fields are cleared; the DataSet itself stays referenced from session for
            // the popup.
            ds = null;
            obj_db = null;
        }

        /// <summary>
        /// Same popup flow for a rule row's object: organization id and name are mapped to that
        /// row's hid_object and txt_object.
        /// </summary>
        protected void btn_lov_object_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strquery = "Select O.ORGANIZATION_ID,O.NAME From HR_ORGANIZATION_UNITS O";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strquery);
            // The button sits in a template cell, so Parent is the cell and Parent.Parent the
            // GridViewRow; moving the button into another container would break this cast and the
            // row index.
            int rowIndex = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
            // The controls are searched in the row's first cell. The map uses their client ids, so
            // the popup fills the right row even when the grid has several.
            HiddenField hid_object = (HiddenField)GridView2.Rows[rowIndex].Cells[0].FindControl("hid_object");
            TextBox txt_object = (TextBox)GridView2.Rows[rowIndex].Cells[0].FindControl("txt_object");
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rvalues = new Dictionary<string, int>();
                rvalues.Add(hid_object.ClientID, 1);
                rvalues.Add(txt_object.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rvalues;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info" + "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
            ds = null;
            obj_db = null;
        }

        /// <summary>
        /// Lookup for a rule's low value, listing code combinations as id and account; the map
        /// points at the fourth cell's hid_lowvalue and txt_lowvalue.
        /// </summary>
        protected void btn_lov_lowvalue_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strquery = "Select O.CODE_COMBINATION_ID,O.ACCOUNT_ID From GL_CODE_COMBINATIONS O";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strquery);
            int rowIndex = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
            HiddenField hid_lowvalue = (HiddenField)GridView2.Rows[rowIndex].Cells[3].FindControl("hid_lowvalue");
            TextBox txt_lowvalue = (TextBox)GridView2.Rows[rowIndex].Cells[3].FindControl("txt_lowvalue");
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rvalues = new Dictionary<string, int>();
                rvalues.Add(hid_lowvalue.ClientID, 1);
                rvalues.Add(txt_lowvalue.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rvalues;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info" + "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
            ds = null;
            obj_db = null;
        }

        /// <summary>
        /// Mirror of the low-value lookup over the same code combination list, mapped to the fifth
        /// cell's hid_highvalue and txt_highvalue.
        /// </summary>
        protected void btn_lov_highvalue_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string strquery = "Select O.CODE_COMBINATION_ID,O.ACCOUNT_ID From GL_CODE_COMBINATIONS O";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strquery);
            int rowIndex = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
            HiddenField hid_highvalue = (HiddenField)GridView2.Rows[rowIndex].Cells[4].FindControl("hid_highvalue");
            TextBox txt_highvalue = (TextBox)GridView2.Rows[rowIndex].Cells[4].FindControl("txt_highvalue");
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rvalues = new Dictionary<string, int>();
                rvalues.Add(hid_highvalue.ClientID, 1);
                rvalues.Add(txt_highvalue.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rvalues;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info" + "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
            ds = null;
            obj_db = null;
        }

        /// <summary>
        /// Leaves without saving by redirecting to the groups index page.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("ApprovalGroupsIndex.aspx");
        }

        /// <summary>
        /// Saves the group header. An empty hid_controlgroupid means no group has been stored yet,
        /// so the call inserts; otherwise it updates the stored group. Either path needs
        /// hid_operatingunit, which only the operating-unit lookup fills. After saving, GetAll
        /// reloads the header by the id the procedure returned.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {

            if (hid_controlgroupid.Value == "")
            {
                if (hid_operatingunit.Value != "")
                {
                    // ApprovalGroupDML writes the returned id into hid_controlgroupid, so the next
                    // save on this page takes the update branch and rule rows can now be added.
                    ApprovalGroupDML("I");
                    GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    // Only the operating unit is checked in code before saving.
                    divmessage.Visible = true;
                    lbl_msg.Text = "Employee is required...!";
                }
            }
            else if (hid_controlgroupid.Value != "")
            {
                if (hid_operatingunit.Value != "")
                {
                    ApprovalGroupDML("U");
                    GetAll();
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

        protected void ApprovalGroupDML(string dml_type)
        {
            obj_db = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[32];
            // Empty on insert; the current hidden id is sent either way.
            spParam[0] = obj_db.dbParameter("@CONTROL_GROUP_ID", hid_controlgroupid.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@CONTROL_GROUP_NAME", txt_name.Text, "String", "In");
            // Both dates are the server's current time, passed as text with the DateTime type
            // name.
            spParam[2] = obj_db.dbParameter("@LAST_UPDATE_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
            // The three user columns all take Session u_id, which Page_Load has already required
            // on this request.
            spParam[3] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[4] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@CREATION_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
            spParam[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[8] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[9] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            // The checkbox is stored as Y or N.
            spParam[11] = obj_db.dbParameter("@ENABLED_FLAG", chkbox_enabled.Checked ? "Y" : "N", "String", "In");
            spParam[12] = obj_db.dbParameter("@DESCRIPTION", txt_description.Text, "String", "In");
            // The descriptive attributes and their category are all sent blank.
            spParam[13] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            // The operating unit id chosen through the lookup.
            spParam[29] = obj_db.dbParameter("@ORG_ID", hid_operatingunit.Value, "Int32", "In");
            spParam[30] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParam[31] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // The value read back from index 31 is stored as the group id, which GetAll,
            // GetAllDetail and the rule saves all read next.
            hid_controlgroupid.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_PO_CONTROL_GROUPS_ALL", spParam, 31);
        }

        /// <summary>
        /// Loads the header for hid_controlgroupid through SP_GETALL_SLC_PO_CONTROL_GROUPS_ALL and
        /// copies the first returned row into the form. With no row the controls keep their current
        /// values.
        /// </summary>
        protected void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            // The group id is sent with the String type name here, while the save calls send it as
            // Int32.
            spParam[0] = obj_db.dbParameter("@CONTROL_GROUP_ID", hid_controlgroupid.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_PO_CONTROL_GROUPS_ALL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                hid_controlgroupid.Value = ds.Tables[0].Rows[0]["CONTROL_GROUP_ID"].ToString();
                hid_operatingunit.Value = ds.Tables[0].Rows[0]["ORG_ID"].ToString();
                // The unit's display text comes from the Organization column, while its id comes
                // from ORG_ID.
                txt_operatingunit.Text = ds.Tables[0].Rows[0]["Organization"].ToString();
                txt_name.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                txt_description.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                // The checkbox is ticked only when the column text is exactly Yes; any other
                // value, including an empty one, clears it.
                if (ds.Tables[0].Rows[0]["ENABLED_FLAG"].ToString() == "Yes")
                {
                    chkbox_enabled.Checked = true;
                }
                else
                {
                    chkbox_enabled.Checked = false;
                }
            }
        }

        protected void ObjectTypeCode(DropDownList ddl_type)
        {
            var items = new[] { 

            new { Text = "-----Select-----", Value = "0" },
            new { Text = "Include", Value = "1" }, 
            new { Text = "Exclude", Value = "2" }};

            // Cleared first so binding twice does not duplicate the items. The anonymous objects
            // expose Text and Value, which the two field names below refer to.
            ddl_type.Items.Clear();
            ddl_type.DataTextField = "Text";
            ddl_type.DataValueField = "Value";
            ddl_type.DataSource = items;
            ddl_type.DataBind();
        }

        protected void GetAllDetail()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@CONTROL_RULE_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@CONTROL_GROUP_ID", hid_controlgroupid.Value, "Int32", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_PO_CONTROL_RULES", spParam);
            // The loop runs once and appends one empty row, so the grid always ends with a blank
            // line for a new rule: three saved rules give four grid rows. The blank row's hidden
            // rule id is empty, which is how RowCommand treats it as an insert.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView2.DataSource = ds;
            GridView2.DataBind();
        }
        
        protected void ApprovalRuleDML(string dmltype, string ruleid, string objectcode, string ruletypecode, string amountlimit, string segment1low, string segment1high, string inactivedate)
        {
            obj_db = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[94];
            // Empty on insert, the row's stored id on update.
            spParam[0] = obj_db.dbParameter("@CONTROL_RULE_ID", ruleid, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@CONTROL_GROUP_ID", hid_controlgroupid.Value, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@LAST_UPDATE_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[4] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@CREATION_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
            spParam[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[8] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[9] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@RULE_TYPE_CODE", ruletypecode, "String", "In");
            spParam[12] = obj_db.dbParameter("@OBJECT_CODE", objectcode, "String", "In");
            // The amount limit is the text box content as typed, passed with the Int32 type name.
            spParam[13] = obj_db.dbParameter("@AMOUNT_LIMIT", amountlimit, "Int32", "In");
            spParam[14] = obj_db.dbParameter("@LOCATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[15] = obj_db.dbParameter("@SEGMENT14_HIGH", "", "String", "In");
            // The inactive date is the raw text box content, passed with the DateTime type name.
            spParam[16] = obj_db.dbParameter("@INACTIVE_DATE", inactivedate, "DateTime", "In");
            spParam[17] = obj_db.dbParameter("@SEGMENT12_LOW", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@SEGMENT12_HIGH", "", "String", "In");
            // The low and high values are the ids that the code combination lookups or
            // btn_add_low_Click put in the row's hidden fields, not the displayed account text.
            spParam[19] = obj_db.dbParameter("@SEGMENT1_LOW", segment1low, "String", "In");
            spParam[20] = obj_db.dbParameter("@SEGMENT13_LOW", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@SEGMENT1_HIGH", segment1high, "String", "In");
            spParam[22] = obj_db.dbParameter("@SEGMENT13_HIGH", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@SEGMENT2_LOW", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@SEGMENT14_LOW", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@SEGMENT2_HIGH", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@SEGMENT3_LOW", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@SEGMENT15_LOW", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@SEGMENT3_HIGH", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@SEGMENT15_HIGH", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@SEGMENT4_LOW", "", "String", "In");
            spParam[31] = obj_db.dbParameter("@SEGMENT16_LOW", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@SEGMENT4_HIGH", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@SEGMENT16_HIGH", "", "String", "In");
            spParam[34] = obj_db.dbParameter("@SEGMENT5_LOW", "", "String", "In");
            spParam[35] = obj_db.dbParameter("@SEGMENT17_LOW", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@SEGMENT5_HIGH", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@SEGMENT17_HIGH", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@SEGMENT6_LOW", "", "String", "In");
            spParam[39] = obj_db.dbParameter("@SEGMENT18_LOW", "", "String", "In");
            spParam[40] = obj_db.dbParameter("@SEGMENT6_HIGH", "", "String", "In");
            spParam[41] = obj_db.dbParameter("@SEGMENT18_HIGH", "", "String", "In");
            spParam[42] = obj_db.dbParameter("@SEGMENT7_LOW", "", "String", "In");
            spParam[43] = obj_db.dbParameter("@SEGMENT19_LOW", "", "String", "In");
            spParam[44] = obj_db.dbParameter("@SEGMENT7_HIGH", "", "String", "In");
            spParam[45] = obj_db.dbParameter("@SEGMENT19_HIGH", "", "String", "In");
            spParam[46] = obj_db.dbParameter("@SEGMENT8_LOW", "", "String", "In");
            spParam[47] = obj_db.dbParameter("@SEGMENT20_LOW", "", "String", "In");
            spParam[48] = obj_db.dbParameter("@SEGMENT8_HIGH", "", "String", "In");
            spParam[49] = obj_db.dbParameter("@SEGMENT20_HIGH", "", "String", "In");
            spParam[50] = obj_db.dbParameter("@SEGMENT9_LOW", "", "String", "In");
            spParam[51] = obj_db.dbParameter("@SEGMENT21_LOW", "", "String", "In");
            spParam[52] = obj_db.dbParameter("@SEGMENT9_HIGH", "", "String", "In");
            spParam[53] = obj_db.dbParameter("@SEGMENT10_LOW", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@SEGMENT21_HIGH", "", "String", "In");
            spParam[55] = obj_db.dbParameter("@SEGMENT10_HIGH", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@SEGMENT22_LOW", "", "String", "In");
            spParam[57] = obj_db.dbParameter("@SEGMENT11_LOW", "", "String", "In");
            spParam[58] = obj_db.dbParameter("@SEGMENT22_HIGH", "", "String", "In");
            spParam[59] = obj_db.dbParameter("@SEGMENT11_HIGH", "", "String", "In");
            spParam[60] = obj_db.dbParameter("@SEGMENT23_LOW", "", "String", "In");
            spParam[61] = obj_db.dbParameter("@SEGMENT23_HIGH", "", "String", "In");
            spParam[62] = obj_db.dbParameter("@SEGMENT24_LOW", "", "String", "In");
            spParam[63] = obj_db.dbParameter("@SEGMENT24_HIGH", "", "String", "In");
            spParam[64] = obj_db.dbParameter("@SEGMENT25_LOW", "", "String", "In");
            spParam[65] = obj_db.dbParameter("@SEGMENT25_HIGH", "", "String", "In");
            spParam[66] = obj_db.dbParameter("@SEGMENT26_LOW", "", "String", "In");
            spParam[67] = obj_db.dbParameter("@SEGMENT26_HIGH", "", "String", "In");
            spParam[68] = obj_db.dbParameter("@SEGMENT27_LOW", "", "String", "In");
            spParam[69] = obj_db.dbParameter("@SEGMENT27_HIGH", "", "String", "In");
            spParam[70] = obj_db.dbParameter("@SEGMENT28_LOW", "", "String", "In");
            spParam[71] = obj_db.dbParameter("@SEGMENT28_HIGH", "", "String", "In");
            spParam[72] = obj_db.dbParameter("@SEGMENT29_LOW", "", "String", "In");
            spParam[73] = obj_db.dbParameter("@SEGMENT29_HIGH", "", "String", "In");
            spParam[74] = obj_db.dbParameter("@SEGMENT30_LOW", "", "String", "In");
            spParam[75] = obj_db.dbParameter("@SEGMENT30_HIGH", "", "String", "In");
            spParam[76] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[77] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[78] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[79] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[80] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[81] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[82] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[83] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[84] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[85] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[86] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[87] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[88] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[89] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[90] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[91] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[92] = obj_db.dbParameter("@DML_TYPE", dmltype, "String", "In");
            spParam[93] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            ruleid = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_PO_CONTROL_RULES", spParam, 93);
           
        }

        /// <summary>
        /// Handles the row's save link, command name gadd. The row comes from the LinkButton's
        /// NamingContainer. Saving needs a stored group because each rule is written under
        /// hid_controlgroupid.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int rowIndex = ((e.CommandSource as LinkButton).NamingContainer as GridViewRow).RowIndex;
            if (e.CommandName == "gadd")
            {
                if (hid_controlgroupid.Value != "")
                {
                    // All values come from the row's controls: the hidden fields hold ids, the
                    // dropdown holds the rule type code, and the text boxes hold the raw amount
                    // and date.
                    string controlruleid = (GridView2.Rows[rowIndex].FindControl("hid_CONTROL_RULE_ID") as HiddenField).Value;
                    string objectcode = (GridView2.Rows[rowIndex].FindControl("hid_object") as HiddenField).Value;
                    string ruletypecode = (GridView2.Rows[rowIndex].FindControl("ddl_type") as DropDownList).SelectedValue;
                    string amountlimit = (GridView2.Rows[rowIndex].FindControl("txt_amountlimit") as TextBox).Text;
                    string lowvalue = (GridView2.Rows[rowIndex].FindControl("hid_lowvalue") as HiddenField).Value;
                    string highvalue = (GridView2.Rows[rowIndex].FindControl("hid_highvalue") as HiddenField).Value;
                    string inactivedate = (GridView2.Rows[rowIndex].FindControl("txt_inactivedate") as TextBox).Text;
                    // An empty rule id marks the blank entry row, so it is inserted; a filled one
                    // marks an existing rule, so it is updated. Both need an object. For example,
                    // a row with rule id 12 and an object chosen updates rule 12, while a row with
                    // no object shows the required message and writes nothing.
                    if (controlruleid == "" && objectcode != "")
                    {
                        ApprovalRuleDML("I", controlruleid, objectcode, ruletypecode, amountlimit, lowvalue, highvalue, inactivedate);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (controlruleid != "" && objectcode != "")
                    {
                        ApprovalRuleDML("U", controlruleid, objectcode, ruletypecode, amountlimit, lowvalue, highvalue, inactivedate);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
                    // Rebinding reloads the saved rules and adds a fresh blank row, so unsaved
                    // edits in other rows are replaced by stored values.
                    GetAllDetail();
                    diverrmessage.Visible = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
        }
        protected void ApprovalRuleDelete(string dmltype, string ruleid, string controlgroupid)
        {
            obj_db = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[94];
            spParam[0] = obj_db.dbParameter("@CONTROL_RULE_ID", ruleid, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@CONTROL_GROUP_ID", controlgroupid, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@LAST_UPDATE_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[4] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@CREATION_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
            spParam[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[8] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[9] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@RULE_TYPE_CODE", "", "String", "In");
            spParam[12] = obj_db.dbParameter("@OBJECT_CODE", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@AMOUNT_LIMIT", Convert.DBNull.ToString(), "Int32", "In");
            spParam[14] = obj_db.dbParameter("@LOCATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[15] = obj_db.dbParameter("@SEGMENT14_HIGH", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@INACTIVE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[17] = obj_db.dbParameter("@SEGMENT12_LOW", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@SEGMENT12_HIGH", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@SEGMENT1_LOW", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@SEGMENT13_LOW", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@SEGMENT1_HIGH", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@SEGMENT13_HIGH", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@SEGMENT2_LOW", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@SEGMENT14_LOW", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@SEGMENT2_HIGH", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@SEGMENT3_LOW", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@SEGMENT15_LOW", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@SEGMENT3_HIGH", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@SEGMENT15_HIGH", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@SEGMENT4_LOW", "", "String", "In");
            spParam[31] = obj_db.dbParameter("@SEGMENT16_LOW", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@SEGMENT4_HIGH", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@SEGMENT16_HIGH", "", "String", "In");
            spParam[34] = obj_db.dbParameter("@SEGMENT5_LOW", "", "String", "In");
            spParam[35] = obj_db.dbParameter("@SEGMENT17_LOW", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@SEGMENT5_HIGH", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@SEGMENT17_HIGH", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@SEGMENT6_LOW", "", "String", "In");
            spParam[39] = obj_db.dbParameter("@SEGMENT18_LOW", "", "String", "In");
            spParam[40] = obj_db.dbParameter("@SEGMENT6_HIGH", "", "String", "In");
            spParam[41] = obj_db.dbParameter("@SEGMENT18_HIGH", "", "String", "In");
            spParam[42] = obj_db.dbParameter("@SEGMENT7_LOW", "", "String", "In");
            spParam[43] = obj_db.dbParameter("@SEGMENT19_LOW", "", "String", "In");
            spParam[44] = obj_db.dbParameter("@SEGMENT7_HIGH", "", "String", "In");
            spParam[45] = obj_db.dbParameter("@SEGMENT19_HIGH", "", "String", "In");
            spParam[46] = obj_db.dbParameter("@SEGMENT8_LOW", "", "String", "In");
            spParam[47] = obj_db.dbParameter("@SEGMENT20_LOW", "", "String", "In");
            spParam[48] = obj_db.dbParameter("@SEGMENT8_HIGH", "", "String", "In");
            spParam[49] = obj_db.dbParameter("@SEGMENT20_HIGH", "", "String", "In");
            spParam[50] = obj_db.dbParameter("@SEGMENT9_LOW", "", "String", "In");
            spParam[51] = obj_db.dbParameter("@SEGMENT21_LOW", "", "String", "In");
            spParam[52] = obj_db.dbParameter("@SEGMENT9_HIGH", "", "String", "In");
            spParam[53] = obj_db.dbParameter("@SEGMENT10_LOW", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@SEGMENT21_HIGH", "", "String", "In");
            spParam[55] = obj_db.dbParameter("@SEGMENT10_HIGH", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@SEGMENT22_LOW", "", "String", "In");
            spParam[57] = obj_db.dbParameter("@SEGMENT11_LOW", "", "String", "In");
            spParam[58] = obj_db.dbParameter("@SEGMENT22_HIGH", "", "String", "In");
            spParam[59] = obj_db.dbParameter("@SEGMENT11_HIGH", "", "String", "In");
            spParam[60] = obj_db.dbParameter("@SEGMENT23_LOW", "", "String", "In");
            spParam[61] = obj_db.dbParameter("@SEGMENT23_HIGH", "", "String", "In");
            spParam[62] = obj_db.dbParameter("@SEGMENT24_LOW", "", "String", "In");
            spParam[63] = obj_db.dbParameter("@SEGMENT24_HIGH", "", "String", "In");
            spParam[64] = obj_db.dbParameter("@SEGMENT25_LOW", "", "String", "In");
            spParam[65] = obj_db.dbParameter("@SEGMENT25_HIGH", "", "String", "In");
            spParam[66] = obj_db.dbParameter("@SEGMENT26_LOW", "", "String", "In");
            spParam[67] = obj_db.dbParameter("@SEGMENT26_HIGH", "", "String", "In");
            spParam[68] = obj_db.dbParameter("@SEGMENT27_LOW", "", "String", "In");
            spParam[69] = obj_db.dbParameter("@SEGMENT27_HIGH", "", "String", "In");
            spParam[70] = obj_db.dbParameter("@SEGMENT28_LOW", "", "String", "In");
            spParam[71] = obj_db.dbParameter("@SEGMENT28_HIGH", "", "String", "In");
            spParam[72] = obj_db.dbParameter("@SEGMENT29_LOW", "", "String", "In");
            spParam[73] = obj_db.dbParameter("@SEGMENT29_HIGH", "", "String", "In");
            spParam[74] = obj_db.dbParameter("@SEGMENT30_LOW", "", "String", "In");
            spParam[75] = obj_db.dbParameter("@SEGMENT30_HIGH", "", "String", "In");
            spParam[76] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[77] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[78] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[79] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[80] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[81] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[82] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[83] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[84] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[85] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[86] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[87] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[88] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[89] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[90] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[91] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[92] = obj_db.dbParameter("@DML_TYPE", dmltype, "String", "In");
            spParam[93] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_PO_CONTROL_RULES", spParam, 0);
        }

        /// <summary>
        /// Builds C# parameter lines for SP_DML_SLC_PO_LOCATIONS_ALL from the SQL Server catalog,
        /// in the same dbParameter form used throughout this page. The catalog join pairs each
        /// parameter of that procedure with its type name.
        /// </summary>
        public void GenDmlScript()
        {
            List<string> listprs_param = new List<string>();
            DataTable dtCloned = new DataTable();
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select sys.parameters.name as param,sys.types.name as type from sys.parameters  inner join sys.procedures on parameters.object_id = procedures.object_id inner join sys.types on parameters.system_type_id = types.system_type_id AND parameters.user_type_id = types.user_type_id where procedures.name = 'SP_DML_SLC_PO_LOCATIONS_ALL'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string param = ds.Tables[0].Rows[i]["param"].ToString();
                    // This local type hides the page field of the same name, so running this
                    // method leaves the account type used by DMLCC untouched.
                    string type = ds.Tables[0].Rows[i]["type"].ToString();
                    // SQL type names map to the type strings dbParameter receives here: varchar to
                    // String, numeric to Int32, datetime to DateTime. Any other name, such as int,
                    // passes through unchanged and takes the else branch with an empty default.
                    if (type == "varchar")
                    {
                        type = "String";
                    }
                    else if (type == "numeric")
                    {
                        type = "Int32";
                    }
                    else if (type == "datetime")
                    {
                        type = "DateTime";
                    }

                    // For example, row 3 named @ORG_ID of type numeric yields spParam[3] =
                    // obj_db.dbParameter("@ORG_ID",Convert.DBNull.ToString(),"Int32","In"); the
                    // index is the row's position in the query result.
                    if (type == "Int32" || type == "DateTime")
                    {
                        listprs_param.Add("spParam[" + i + "] = obj_db.dbParameter(\"" + param + "\",Convert.DBNull.ToString(),\"" + type + "\",\"In\");");
                    }

                    else
                    {
                        listprs_param.Add("spParam[" + i + "] = obj_db.dbParameter(\"" + param + "\",\"\",\"" + type + "\",\"In\");");
                    }
                }
                // Each generated line becomes one row of a single-column table.
                dtCloned = new DataTable();
                dtCloned.Columns.Add("column1", typeof(string));
                foreach (var data in listprs_param)
                {
                    DataRow dr = dtCloned.NewRow();
                    dr["column1"] = data;
                    dtCloned.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// For each data row, including the blank entry row, fills the type dropdown and selects
        /// the stored code from hid_ruletypecode, so saved rules show Include or Exclude. The row
        /// type test skips header and footer rows.
        /// </summary>
        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_type = (DropDownList)e.Row.FindControl("ddl_type");
                HiddenField hid_ruletypecode = (HiddenField)e.Row.FindControl("hid_ruletypecode");
                if (ddl_type != null)
                {
                    ObjectTypeCode(ddl_type);
                }
                ddl_type.SelectedValue = Convert.ToString(hid_ruletypecode.Value);
            }
        }

        /// <summary>
        /// Registers the account built from the segment dropdowns as a code combination and puts it
        /// into this row's low value. get_rptr_ddl_value must run first: it builds the dash-joined
        /// account into hid_low_acc and sets the type field, and DMLCC sends both. If the insert
        /// throws, the message is shown and the row is left unchanged.
        /// </summary>
        protected void btn_add_low_Click(object sender, EventArgs e)
        {
            // Same parent chain as the lookup buttons: the button's parent is the cell, and the
            // cell's parent is the row.
            int rowIndex = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
            HiddenField hid_approvalholdid = (HiddenField)GridView2.Rows[rowIndex].Cells[3].FindControl("hid_lowvalue");
            TextBox txt_lowvalue = (TextBox)GridView2.Rows[rowIndex].Cells[3].FindControl("txt_lowvalue");
            get_rptr_ddl_value();
            try
            {
                DMLCC("I", hid_low_acc.Value, "");
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                return;
            }
            // The hidden field gets the id DMLCC stored in hid_cash_acc and the text box gets the
            // account string, the same id-and-text pair the low-value lookup fills.
            hid_approvalholdid.Value = hid_cash_acc.Value;
            txt_lowvalue.Text = hid_low_acc.Value;
        }

        /// <summary>
        /// Loads the GL account segment definitions whose QUALIFIER_LOOKUP_TYPE is GL_QUAL_LST,
        /// ordered by SEG_COLUMN, and binds them into rpt_cost with one item per segment. VALUE is
        /// always selected as an empty string. The order matters because get_rptr_ddl_value joins
        /// segments in this order and GetAccountType reads the fifth item.
        /// </summary>
        private void get_add_fields_Cost()
        {

            try
            {

                obj_db = new Database();
                ds = new DataSet();
                string strquery = "SELECT SEG_PROMPT AS PROMPT,SEG_COLUMN AS COL_NAME, SEG_VALUE_SET,''  AS VALUE,IS_ENABLE,IS_VISIBLE FROM sys_flex_segments AS  S where QUALIFIER_LOOKUP_TYPE='GL_QUAL_LST' order by SEG_COLUMN";
                ds = obj_db.Local_GetDataSet(strquery);

                // With no segment rows the repeater is left unbound, and the account string built
                // later is empty.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_cost.DataSource = ds.Tables[0];
                    rpt_cost.DataBind();
                }

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Fills a segment dropdown from SP_BIND_VS_DTL for the given value set name, binding its
        /// id and desc columns, then puts a placeholder with an empty value at the top. An empty
        /// result gets only a No Data Found item, also with an empty value, so the selected value
        /// is empty either way until the user picks.
        /// </summary>
        private void bind_cost_rpt_dropdoown(DropDownList ddl, String value_set)
        {
            try
            {
                obj_db = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@VS_NAME", value_set, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_VS_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl.DataValueField = "id";
                    ddl.DataTextField = "desc";
                    ddl.DataSource = ds.Tables[0];
                    ddl.DataBind();

                    ListItem li = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, li);
                }
                else
                {

                    ListItem li = new ListItem("No Data Found.", "");
                    ddl.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Runs for each repeater item as rpt_cost binds; only item and alternating item rows are
        /// handled. The dropdown is bound first, then set to the item's hid_value.
        /// </summary>
        protected void rpt_cost_OnItemDataBound(Object sender, RepeaterItemEventArgs e)
        {
            try
            {
                if (((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem)))
                {
                    bind_cost_rpt_dropdoown((DropDownList)e.Item.FindControl("ddl_r_value"), ((HiddenField)e.Item.FindControl("hid_vs_name")).Value.ToString());
                    ((DropDownList)e.Item.FindControl("ddl_r_value")).SelectedValue = ((HiddenField)e.Item.FindControl("hid_value")).Value.ToString();
                }



            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }


        }

        /// <summary>
        /// Looks up the account type for the account being built. Only the fifth repeater item,
        /// index 4, is used: its selected value is matched against FLEX_VALUE, and the joined
        /// lookup's MEANING goes into the type field. With fewer than five segments or no match,
        /// type keeps its earlier value.
        /// </summary>
        private void GetAccountType()
        {
            obj_db = new Database();
            ds = new DataSet();
            for (int cnt = 0; cnt < rpt_cost.Items.Count; cnt++)
            {
                if (cnt == 4)
                {
                    string b = ((DropDownList)rpt_cost.Items[cnt].FindControl("ddl_r_value")).SelectedValue.ToString();
                    // Single quotes in the value are doubled so they stay inside the SQL string
                    // literal.
                    ds = obj_db.Local_GetDataSet("select l.MEANING as meaning from FND_FLEX_VALUES as v inner join FND_LOOKUP_VALUES as l on l.LOOKUP_CODE=v.ACCOUNT_TYPE where FLEX_VALUE='" + b.Replace("'", "''") + "'");
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        type = ds.Tables[0].Rows[0]["meaning"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Joins the selected values of all segment dropdowns, in repeater order, with dashes into
        /// hid_low_acc, then refreshes the account type. For example, segments 01, 110 and 5000
        /// give 01-110-5000, and an unselected middle segment contributes an empty value, as in
        /// 01--5000.
        /// </summary>
        private void get_rptr_ddl_value()
        {
            try
            {
                // Cleared first so repeated clicks rebuild the string instead of appending to the
                // last one.
                hid_low_acc.Value = "";
                for (int cnt = 0; cnt < rpt_cost.Items.Count; cnt++)
                {
                    DropDownList ddl = (DropDownList)rpt_cost.Items[cnt].FindControl("ddl_r_value");
                    // The first segment has no leading dash; every later one is prefixed with one.
                    if (cnt == 0)
                    {
                        hid_low_acc.Value = hid_low_acc.Value + ddl.SelectedValue.ToString();
                    }
                    else if (cnt > 0)
                    {
                        hid_low_acc.Value = hid_low_acc.Value + '-' + ddl.SelectedValue.ToString();
                    }
                }
                // The account type is looked up right after the string is built, so both describe
                // the same dropdown selection.
                GetAccountType();
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }


        /// <summary>
        /// Rebuilds hid_low_acc and the account type without saving anything. get_rptr_ddl_value
        /// already reports its own errors, so this catch only sees failures outside it.
        /// </summary>
        protected void btn_rpt_load_Click(object sender, EventArgs e)
        {

            try
            {
                get_rptr_ddl_value();
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        private void DMLCC(string dml, string hid_low_acc, string hid_cash_acc)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[116];
            spParam[0] = obj_db.dbParameter("@CODE_COMBINATION_ID", "0", "Int32", "In");
            spParam[1] = obj_db.dbParameter("@CHART_OF_ACCOUNTS_ID", "0", "Int32", "In");
            // The parameter named hid_low_acc hides the hidden field of the same name, so this is
            // the argument: the dash-joined account string.
            spParam[2] = obj_db.dbParameter("@ACCOUNT_ID", hid_low_acc, "String", "In");
            spParam[3] = obj_db.dbParameter("@DETAIL_POSTING_ALLOWED_FLAG", "", "String", "In");
            spParam[4] = obj_db.dbParameter("@DETAIL_BUDGETING_ALLOWED_FLAG", "", "String", "In");
            // The type field filled by GetAccountType, which is empty when no lookup matched in
            // this request.
            spParam[5] = obj_db.dbParameter("@ACCOUNT_TYPE", type, "String", "In");
            spParam[6] = obj_db.dbParameter("@ENABLED_FLAG", "", "String", "In");
            spParam[7] = obj_db.dbParameter("@SUMMARY_FLAG", "", "String", "In");
            spParam[8] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
            spParam[9] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
            spParam[10] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
            spParam[11] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
            spParam[12] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@SEGMENT11", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@SEGMENT12", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@SEGMENT13", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@SEGMENT14", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@SEGMENT15", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@SEGMENT16", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@SEGMENT17", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@SEGMENT18", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@SEGMENT19", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@SEGMENT20", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@SEGMENT21", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@SEGMENT22", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@SEGMENT23", "", "String", "In");
            spParam[31] = obj_db.dbParameter("@SEGMENT24", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@SEGMENT25", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@SEGMENT26", "", "String", "In");
            spParam[34] = obj_db.dbParameter("@SEGMENT27", "", "String", "In");
            spParam[35] = obj_db.dbParameter("@SEGMENT28", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@SEGMENT29", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@SEGMENT30", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
            spParam[39] = obj_db.dbParameter("@TEMPLATE_ID", "0", "Int32", "In");
            spParam[40] = obj_db.dbParameter("@ALLOCATION_CREATE_FLAG", "0", "String", "In");
            spParam[41] = obj_db.dbParameter("@START_DATE_ACTIVE", System.DateTime.Now.ToString(), "DateTime", "In");
            spParam[42] = obj_db.dbParameter("@END_DATE_ACTIVE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[43] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[44] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[45] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[46] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[47] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[48] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[49] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[50] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[51] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[52] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[53] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE1", "", "String", "In");
            spParam[55] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE2", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE3", "", "String", "In");
            spParam[57] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE4", "", "String", "In");
            spParam[58] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE5", "", "String", "In");
            spParam[59] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE6", "", "String", "In");
            spParam[60] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE7", "", "String", "In");
            spParam[61] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE8", "", "String", "In");
            spParam[62] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE9", "", "String", "In");
            spParam[63] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE10", "", "String", "In");
            spParam[64] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE11", "", "String", "In");
            spParam[65] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE12", "", "String", "In");
            spParam[66] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE13", "", "String", "In");
            spParam[67] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE14", "", "String", "In");
            spParam[68] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE15", "", "String", "In");
            spParam[69] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE16", "", "String", "In");
            spParam[70] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE17", "", "String", "In");
            spParam[71] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE18", "", "String", "In");
            spParam[72] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE19", "", "String", "In");
            spParam[73] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE20", "", "String", "In");
            spParam[74] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE21", "", "String", "In");
            spParam[75] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE22", "", "String", "In");
            spParam[76] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE23", "", "String", "In");
            spParam[77] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE24", "", "String", "In");
            spParam[78] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE25", "", "String", "In");
            spParam[79] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE26", "", "String", "In");
            spParam[80] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE27", "", "String", "In");
            spParam[81] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE28", "", "String", "In");
            spParam[82] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE29", "", "String", "In");
            spParam[83] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE30", "", "String", "In");
            spParam[84] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE31", "", "String", "In");
            spParam[85] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE32", "", "String", "In");
            spParam[86] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE33", "", "String", "In");
            spParam[87] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE34", "", "String", "In");
            spParam[88] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE35", "", "String", "In");
            spParam[89] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE36", "", "String", "In");
            spParam[90] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE37", "", "String", "In");
            spParam[91] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE38", "", "String", "In");
            spParam[92] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE39", "", "String", "In");
            spParam[93] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE40", "", "String", "In");
            spParam[94] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE41", "", "String", "In");
            spParam[95] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE42", "", "String", "In");
            spParam[96] = obj_db.dbParameter("@REFERENCE1", "", "String", "In");
            spParam[97] = obj_db.dbParameter("@REFERENCE2", "", "String", "In");
            spParam[98] = obj_db.dbParameter("@REFERENCE3", "", "String", "In");
            spParam[99] = obj_db.dbParameter("@REFERENCE4", "", "String", "In");
            spParam[100] = obj_db.dbParameter("@REFERENCE5", "", "String", "In");
            spParam[101] = obj_db.dbParameter("@JGZZ_RECON_FLAG", "", "String", "In");
            spParam[102] = obj_db.dbParameter("@JGZZ_RECON_CONTEXT", "", "String", "In");
            spParam[103] = obj_db.dbParameter("@PRESERVE_FLAG", "", "String", "In");
            spParam[104] = obj_db.dbParameter("@REFRESH_FLAG", "", "String", "In");
            spParam[105] = obj_db.dbParameter("@IGI_BALANCED_BUDGET_FLAG", "", "String", "In");
            spParam[106] = obj_db.dbParameter("@COMPANY_COST_CENTER_ORG_ID", "0", "Int32", "In");
            spParam[107] = obj_db.dbParameter("@REVALUATION_ID", "0", "Int32", "In");
            spParam[108] = obj_db.dbParameter("@LEDGER_SEGMENT", "", "String", "In");
            spParam[109] = obj_db.dbParameter("@LEDGER_TYPE_CODE", "", "String", "In");
            // Slots 113 to 115 are filled before 110 to 112. Only the index matters, and all 116
            // slots from 0 to 115 end up set. The last login column takes Session s_id, while the
            // user columns take u_id.
            spParam[113] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[114] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[115] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[110] = obj_db.dbParameter("@ALTERNATE_CODE_COMBINATION_ID", Convert.DBNull.ToString(), "Double", "In");
            spParam[111] = obj_db.dbParameter("@DML_TYPE", dml, "String", "In");
            spParam[112] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
            // this is needed because the parameter hid_cash_acc hides the page's hidden field. The
            // returned value goes into the control, where btn_add_low_Click reads it.
            this.hid_cash_acc.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_CODE_COMBINATIONS", spParam, 112);
        }
    }
}
