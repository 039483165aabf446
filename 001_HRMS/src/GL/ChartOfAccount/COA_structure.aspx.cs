/*
 * Edits one chart-of-accounts structure record and lists the flex value sets under it. On first
 * load the page fills the business group and status lists. If an encrypted id is in the query
 * string, it decrypts it into hid_str_id and loads the header fields and the grid. hid_str_id is
 * the shared state: empty means Save inserts, and the id the insert returns is written back so
 * later saves update. Grid commands either open FND_FLEX_VALUES.aspx for a set, or delete the set
 * and reload the page data.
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
    public class COA_structure : System.Web.UI.Page
    {
        /// <summary>
        /// Every helper puts a fresh Database, parameter array and DataSet into these fields, so
        /// GetAll must finish reading its row before calling GetAll_Detail, which overwrites ds.
        /// </summary>
        Database obj_db; SqlParameter[] spParam; DataSet ds;
        /// <summary>
        /// Set only in DML's catch block and read by btn_save_Click to hide the success message;
        /// ASP.NET creates a new page instance per request, so it starts false on every postback.
        /// </summary>
        private bool dml_failed;
        protected ScriptManager scriptManager;
        protected UpdatePanel upMain;
        protected Button btn_save;
        protected Button btn_cancel;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        protected HiddenField HiddenField1;
        protected HtmlGenericControl Label7;
        protected DropDownList DropDownList1;
        protected HtmlGenericControl Label8;
        protected DropDownList DropDownList2;
        protected HiddenField hid_str_id;
        protected DropDownList ddl_business_grp;
        protected HtmlGenericControl Label1;
        protected DropDownList ddl_status;
        protected HtmlGenericControl Label2;
        protected TextBox txt_str_code;
        protected RequiredFieldValidator req_str_code;
        protected HtmlGenericControl Label3;
        protected TextBox txt_title;
        protected HtmlGenericControl Label4;
        protected TextBox txt_desc;
        protected RequiredFieldValidator req_desc;
        protected HtmlGenericControl Label5;
        protected TextBox txt_strt_date;
        protected RequiredFieldValidator req_strt_date;
        protected HtmlGenericControl Label6;
        protected TextBox txt_end_date;
        protected Button btn_add_dtl;
        protected GridView GridView1;
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing user or session key sends the user to the login page; Response.Redirect
            // ends the request here, so nothing below runs without both keys.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Lists are bound only on the first request; on postbacks their items and selections
            // come back from view state.
            if (!IsPostBack)
            {
                // Both lists must be bound before GetAll, because GetAll sets SelectedValue and a
                // value missing from a bound list raises an exception, which GetAll's catch shows
                // as an error message.
                bind_business_group();
                bind_Status();
                if (Request.QueryString["id"] != null)
                {
                    // The decrypted id is kept in a hidden field so it survives postbacks and
                    // decides insert versus update in btn_save_Click.
                    hid_str_id.Value = Global.Decrypt(Request.QueryString["id"]);
                    GetAll();
                }
            }
        }

        private void bind_business_group()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                // The user id and Global.sysdate go into string literals for FN_GET_BG_USERS;
                // single quotes in the user id are doubled so they stay inside the literal. The
                // function's id and desc columns feed the list below.
                ds = obj_db.Local_GetDataSet("select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString().Replace("'", "''") + "','" + Global.sysdate + "')");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_business_grp.DataValueField = "id";
                    ddl_business_grp.DataTextField = "desc";
                    ddl_business_grp.DataSource = ds;
                    ddl_business_grp.DataBind();
                    // The prompt item has an empty value, so a list left on it posts back an empty
                    // SelectedValue.
                    ListItem lst = new ListItem("---- Select ----", "");
                    ddl_business_grp.Items.Insert(0, lst);
                }
                else
                {
                    // With no rows the list holds only this message item, also with an empty
                    // value.
                    ListItem lst = new ListItem("No Data Found.", "");
                    ddl_business_grp.Items.Insert(0, lst);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown on the page rather than rethrown, so the page still renders.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@structure_id", hid_str_id.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_GL_STRUCTURE", spParam);
                // Only the first row is read; if the id matches nothing the form stays blank and
                // the grid is not loaded.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_business_grp.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    ddl_status.SelectedValue = ds.Tables[0].Rows[0]["status"].ToString();
                    txt_str_code.Text = ds.Tables[0].Rows[0]["STRUCTURE_CODE"].ToString();
                    txt_title.Text = ds.Tables[0].Rows[0]["STRUCTURE_TITLE"].ToString();
                    txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    txt_strt_date.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txt_end_date.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                    GetAll_Detail();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        private void GetAll_Detail()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[2];
                spParam[0] = obj_db.dbParameter("@structure_id", hid_str_id.Value, "String", "In");
                // Sends '%' where FND_FLEX_VALUES.GetAll sends a single set id, with the structure
                // id as the other filter.
                spParam[1] = obj_db.dbParameter("@FLEX_VALUE_SET_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_GL_FND_FLEX_VALUE_SETS", spParam);
                GridView1.DataSource = ds;
                GridView1.DataBind();

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        private void bind_Status()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                // Status choices come from the STATUS_LIST lookup, aliased to id and desc so the
                // binding matches the business group list.
                ds = obj_db.Local_GetDataSet("select LOOKUP_CODE as id,MEANING as [desc] from FND_LOOKUP_VALUES where LOOKUP_TYPE='STATUS_LIST'");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_status.DataValueField = "id";
                    ddl_status.DataTextField = "desc";
                    ddl_status.DataSource = ds;
                    ddl_status.DataBind();
                    ListItem lst = new ListItem("---- Select ----", "");
                    ddl_status.Items.Insert(0, lst);
                }
                else
                {
                    ListItem lst = new ListItem("No Data Found.", "");
                    ddl_status.Items.Insert(0, lst);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        private void DML(String dml_type)
        {
            try
            {
                // The text boxes are rewritten in place from day-month-year to year-month-day
                // before being sent as DateTime values; btn_save_Click converts them back
                // afterwards so the user sees the original format.
                txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);
                txt_end_date.Text = Global.DMYtoYMD(txt_end_date.Text);
                obj_db = new Database();
                spParam = new SqlParameter[13];
                // The value is whatever hid_str_id holds, which is empty for an insert.
                spParam[0] = obj_db.dbParameter("@STRUCTURE_ID", hid_str_id.Value, "Int32", "In");
                // Slots are filled out of name order, with the business group at index 12; all 13
                // slots, 0 to 12, are assigned before the call.
                spParam[12] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_business_grp.SelectedValue, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@STRUCTURE_CODE", txt_str_code.Text, "String", "In");
                spParam[2] = obj_db.dbParameter("@STRUCTURE_TITLE", txt_title.Text, "String", "In");
                spParam[3] = obj_db.dbParameter("@STATUS", ddl_status.SelectedValue, "String", "In");
                spParam[4] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
                spParam[5] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_strt_date.Text, "DateTime", "In");
                spParam[6] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_end_date.Text, "DateTime", "In");
                // The same session user id goes to both last-updated-by and created-by; the
                // session id goes to @LAST_UPDATE_LOGIN.
                spParam[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[8] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[10] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[11] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // The last argument, 10, is the index of @P_OUT in the array. The returned string
                // replaces hid_str_id, so after a first insert the next Save takes the update
                // branch.
                hid_str_id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_STRUCTURE", spParam, 10);
            }
            catch (Exception ex)
            {
                // The flag lets btn_save_Click hide the success message after a failed insert or
                // update.
                dml_failed = true;
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // Example: for a new structure hid_str_id is empty, so DML("I") runs; if it
                // returns 42, the field now holds 42 and the next click calls DML("U").
                if (hid_str_id.Value == "")
                {
                    DML("I");
                    divmessage.Visible = !dml_failed;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_str_id.Value != "")
                {
                    DML("U");
                    divmessage.Visible = !dml_failed;
                    lbl_msg.Text = Global.update_msg;
                }

                // Runs after either branch, even after a failed DML, because DML converts the
                // dates before any database call.
                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
                txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void btn_add_dtl_Click(object sender, EventArgs e)
        {
            // Nothing happens until the structure has been saved and has an id.
            if (hid_str_id.Value != "")
            {
                Response.Redirect("FND_FLEX_VALUES.aspx?id=" + Global.Encrypt(hid_str_id.Value));
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("FND_FLEX_VALUES_Index.aspx");
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Every command must come from a LinkButton inside a grid row; its NamingContainer is
            // the row, whose first cell holds the set id.
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "iedit")
            {
                string strSEGMENT_ID = row.Cells[0].Text;
                // Both ids are encrypted again; FND_FLEX_VALUES.aspx reads id as the structure and
                // d_id as the set to load.
                Response.Redirect("FND_FLEX_VALUES.aspx?id=" + Global.Encrypt(hid_str_id.Value) + "&d_id=" + Global.Encrypt(strSEGMENT_ID));
            }
            if (e.CommandName == "idelete")
            {
                try
                {
                    obj_db = new Database();
                    // Apart from the set id and DML_TYPE "D", every slot gets a blank or "0"
                    // value, so all 12 positions are filled.
                    spParam = new SqlParameter[12];
                    string strSEGMENT_ID = row.Cells[0].Text;
                    spParam[0] = obj_db.dbParameter("@FLEX_VALUE_SET_ID", strSEGMENT_ID, "Int32", "In");
                    spParam[1] = obj_db.dbParameter("@FLEX_VALUE_SET_NAME", "0", "String", "In");
                    spParam[2] = obj_db.dbParameter("@VALIDATION_TYPE", "", "String", "In");
                    spParam[3] = obj_db.dbParameter("@PROTECTED_FLAG", "", "String", "In");
                    spParam[4] = obj_db.dbParameter("@FORMAT_TYPE", "", "String", "In");
                    spParam[5] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
                    spParam[11] = obj_db.dbParameter("@STRUCTURE_ID","0", "Int32", "In");
                    spParam[6] = obj_db.dbParameter("@LAST_UPDATED_BY", "", "Int32", "In");
                    spParam[7] = obj_db.dbParameter("@CREATED_BY", "", "Int32", "In");
                    spParam[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "", "Int32", "In");
                    spParam[9] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    spParam[10] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                    // Index 0 is passed as the position argument, and the returned value is not
                    // used.
                    obj_db.ExecuteSP_GetReturnStringVal("SP_DML_FND_FLEX_VALUE_SETS", spParam,0);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    // GetAll reloads the header and then the grid, so the deleted set drops out of
                    // the list.
                    GetAll();
                }
                catch (Exception ex)
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = ex.Message;
                }
            }
        }

    }
}
