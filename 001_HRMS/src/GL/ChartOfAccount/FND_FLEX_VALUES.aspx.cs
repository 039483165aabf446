/*
 * Edits one flex value set belonging to a structure and lists its flex values. Two encrypted query
 * values drive it. id is the structure and is passed on unchanged to every page it links to. d_id
 * is the set and is decrypted into hid_flx_value_set_id on first load. An empty hidden field means
 * Save inserts after a duplicate-name check, and the id the insert returns is stored there so
 * later saves update. Grid commands open FND_FLEX_VALUES_detail.aspx for a value, or delete the
 * value and reload.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace HRMS.GL.ChartOfAccount
{
    public class FND_FLEX_VALUES : System.Web.UI.Page
    {
        Database obj_db; SqlParameter[] spParam; DataSet ds;
        protected ScriptManager scriptManager;
        protected UpdatePanel upMain;
        protected Button btn_save;
        protected Button btn_cancel;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        /// <summary>
        /// Holds the decrypted set id across postbacks; empty means the set has not been saved yet.
        /// </summary>
        protected HiddenField hid_flx_value_set_id;
        protected TextBox txt_name;
        protected RequiredFieldValidator req_name;
        protected TextBox txt_desc;
        protected RequiredFieldValidator req_desc;
        protected TextBox Textbox1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox Textbox2;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected DropDownList ddl_type;
        protected TextBox txt;
        protected TextBox TextBox3;
        protected TextBox TextBox4;
        protected TextBox TextBox5;
        protected Button btn_seg;
        protected Button btn_add_detail;
        protected GridView GridView1;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // Without d_id the page opens empty for a new set and the grid stays unbound.
                if (Request.QueryString["d_id"] != null)
                {
                    hid_flx_value_set_id.Value = Global.Decrypt(Request.QueryString["d_id"]);
                    GetAll();
                }
            }
        }
        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[2];
                // The structure id is decrypted from the query string on every call rather than
                // stored, so id must stay in the URL across postbacks.
                spParam[0] = obj_db.dbParameter("@structure_id", Global.Decrypt(Request.QueryString["id"]), "String", "In");
                spParam[1] = obj_db.dbParameter("@FLEX_VALUE_SET_ID", hid_flx_value_set_id.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_GL_FND_FLEX_VALUE_SETS", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_name.Text = ds.Tables[0].Rows[0]["FLEX_VALUE_SET_NAME"].ToString();
                    txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    // Values are loaded only when the set itself was found.
                    GetAll_Detail();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        /// <summary>
        /// Has no try block; when called from GetAll, its exceptions land in GetAll's catch.
        /// </summary>
        private void GetAll_Detail()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            // '%' goes where a single value id would, with the set id as the other filter.
            spParam[0] = obj_db.dbParameter("FLEX_VALUE_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("FLEX_VALUE_SET_ID", hid_flx_value_set_id.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_FND_FLEX_VALUES", spParam);
            // With no rows the grid is not bound on this call.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
        }
        private void dml(String dml_type)
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[12];
                spParam[0] = obj_db.dbParameter("@FLEX_VALUE_SET_ID", hid_flx_value_set_id.Value, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@FLEX_VALUE_SET_NAME", txt_name.Text, "String", "In");
                spParam[2] = obj_db.dbParameter("@VALIDATION_TYPE", "", "String", "In");
                spParam[3] = obj_db.dbParameter("@PROTECTED_FLAG", "", "String", "In");
                spParam[4] = obj_db.dbParameter("@FORMAT_TYPE", "", "String", "In");
                spParam[5] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
                // Slot 11 takes the structure id decrypted from the query string; slots 0 to 11
                // are all filled before the call.
                spParam[11] = obj_db.dbParameter("@STRUCTURE_ID", Global.Decrypt(Request.QueryString["id"]), "Int32", "In");
                spParam[6] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[9] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[10] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // 9 is the index of @POUT. The returned string becomes the set id, so the next
                // Save updates instead of inserting.
                hid_flx_value_set_id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_FND_FLEX_VALUE_SETS", spParam, 9);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // Only inserts check for a duplicate name. The lookup covers every row of
                // FND_FLEX_VALUE_SETS, not just this structure's, and quotes in the name are
                // doubled to stay inside the string literal.
                if (hid_flx_value_set_id.Value == "")
                {
                    obj_db = new Database();
                    ds = new DataSet();
                    ds = obj_db.Local_GetDataSet("select FLEX_VALUE_SET_NAME from FND_FLEX_VALUE_SETS where FLEX_VALUE_SET_NAME='" + txt_name.Text.Replace("'", "''") + "'");
                    // Example: if any set already uses the typed name, one row comes back, the
                    // message is shown and dml is never called.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Name Cannot Duplicated";
                    }
                    else
                    {
                        dml("I");
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                }
                else if (hid_flx_value_set_id.Value != "")
                {
                    dml("U");
                    // The update message is set whatever dml's outcome, since dml reports its own
                    // errors through diverrmessage.
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void btn_add_detail_Click(object sender, EventArgs e)
        {
            // id is forwarded as received, still encrypted, while the set id is encrypted again
            // from the hidden field.
            Response.Redirect("FND_FLEX_VALUES_detail.aspx?id=" + Request.QueryString["id"] + "&d_id=" + Global.Encrypt(hid_flx_value_set_id.Value));
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Returns to the structure page, which reloads that structure from the same encrypted
            // id.
            Response.Redirect("COA_structure.aspx?id=" + Request.QueryString["id"]);
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Assumes the command came from a LinkButton in a row; the row's first cell holds the
            // flex value id.
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "gEdit")
            {
                string strFLEX_VALUE_ID = row.Cells[0].Text;
                // d_did carries the value to edit; the detail page also receives the structure and
                // set ids unchanged.
                Response.Redirect("FND_FLEX_VALUES_detail.aspx?id=" + Request.QueryString["id"] + "&d_id=" + Request.QueryString["d_id"] + "&d_did=" + Global.Encrypt(strFLEX_VALUE_ID));
            }
            if (e.CommandName == "gDelete")
            {
                try
                {
                    obj_db = new Database();
                    // Apart from the value id and DML_TYPE "D", all 28 slots receive blank or "0"
                    // values; index 0 is passed as the position argument and the return is
                    // ignored.
                    spParam = new SqlParameter[28];
                    string strSEGMENT_ID = row.Cells[0].Text;
                    spParam[0] = obj_db.dbParameter("@FLEX_VALUE_ID", strSEGMENT_ID, "Int32", "In");
                    spParam[1] = obj_db.dbParameter("@FLEX_VALUE_SET_ID", "", "Int32", "In");
                    spParam[2] = obj_db.dbParameter("@FLEX_VALUE", "", "String", "In");
                    spParam[3] = obj_db.dbParameter("@FLEX_VALUE_MEANING", "", "String", "In");
                    spParam[4] = obj_db.dbParameter("@description", "", "String", "In");
                    spParam[5] = obj_db.dbParameter("@ENABLED_FLAG", "", "String", "In");
                    spParam[6] = obj_db.dbParameter("@SUMMARY_FLAG", "", "String", "In");
                    spParam[7] = obj_db.dbParameter("@START_DATE_ACTIVE", "", "DateTime", "In");
                    spParam[8] = obj_db.dbParameter("@END_DATE_ACTIVE", "", "DateTime", "In");
                    spParam[9] = obj_db.dbParameter("@PARENT_FLEX_VALUE_LOW", "", "String", "In");
                    spParam[10] = obj_db.dbParameter("@PARENT_FLEX_VALUE_HIGH", "", "String", "In");
                    spParam[11] = obj_db.dbParameter("@HIERARCHY_LEVEL", "", "String", "In");
                    spParam[12] = obj_db.dbParameter("@ALLOW_BUDGETING", "", "String", "In");
                    spParam[13] = obj_db.dbParameter("@ALLOW_POSTING", "", "String", "In");
                    spParam[14] = obj_db.dbParameter("@ACCOUNT_TYPE", "", "Int32", "In");
                    spParam[15] = obj_db.dbParameter("@THIRD_PARTY_CONTROL_ACCOUNT", "", "String", "In");
                    spParam[16] = obj_db.dbParameter("@RECONCILE", "", "String", "In");
                    spParam[17] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParam[18] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                    spParam[19] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                    spParam[20] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                    spParam[21] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                    spParam[22] = obj_db.dbParameter("@LAST_UPDATED_BY", "", "Int32", "In");
                    spParam[23] = obj_db.dbParameter("@CREATED_BY", "", "Int32", "In");
                    spParam[24] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "", "Int32", "In");
                    spParam[25] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    spParam[26] = obj_db.dbParameter("@parent_account", "", "String", "In");
                    spParam[27] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                    obj_db.ExecuteSP_GetReturnStringVal("SP_DML_FND_FLEX_VALUES", spParam, 0);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    // GetAll reloads the set and then its values to refresh the grid.
                    GetAll();
                }
                catch (Exception ex)
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = ex.Message;
                }
            }
        }
        protected void btn_seg_Click(object sender, EventArgs e)
        {
            // ToString on the id value throws if the query string has no id; d_id is appended as
            // received.
            Response.Redirect("~/SYS/Segment/GL_Index.aspx?id=" + Request.QueryString["id"].ToString()+"&d_id="+Request.QueryString["d_id"]);
        }
    }
}
