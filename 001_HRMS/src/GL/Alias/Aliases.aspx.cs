/*
 * Edits one shorthand flex alias: a name, a dash-joined string of segment values and a matching
 * description. Segments come from sys_flex_segments and are bound to rpt_cost, and each row's
 * dropdown is filled from its own value set as that row binds. When an encrypted id arrives on
 * first load, GetAll fills the text boxes and get() splits the stored string back onto the
 * dropdowns, so the repeater must be bound before get() runs. btn_rpt_load rebuilds the string
 * from the dropdowns, and btn_save sends it to SP_DML_FND_SHORTHAND_FLEX_ALIASES as an insert or
 * an update.
 */
#region NameSpaces
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
#endregion
namespace HRMS.GL.Alias
{
    public partial class Alias : System.Web.UI.Page
    {
        #region Object Declaration
        /// <summary>
        /// Shared by every method, and each call replaces them, so they only ever hold the latest
        /// call's database object, parameters and result.
        /// </summary>
        Database obj_db;
        System.Data.SqlClient.SqlParameter[] spParam;
        System.Data.DataSet ds;
        #endregion
        #region Page Load Method
        protected void Page_Load(object sender, EventArgs e)
        {
            #region SESSION CHECK
            // Response.Redirect(url) ends the response, so the page stops here when either session
            // value is missing.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            #endregion
            if (!IsPostBack)
            {
                get_add_fields_Cost();

                if (Request.QueryString["id"] != null)
                {
                    // hid_app_id alone tells btn_save_Click whether to insert or update, and it
                    // posts back with the form.
                    hid_app_id.Value = Global.Decrypt(Request.QueryString["id"]);
                    // GetAll must run before get(), because get() splits the concatenated segments
                    // that GetAll puts into txt_temp.
                    GetAll();
                    get();
                }

            }
        }
        #endregion
        #region methods
        protected void rpt_cost_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows hold a dropdown; header, footer and separator rows are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // hid_vs_name names the value set that fills this row's dropdown, and the row's
                // hid_value is selected afterwards. An empty hid_value matches the placeholder
                // inserted at index 0.
                bind_cost_rpt_dropdoown((DropDownList)e.Item.FindControl("ddl_r_value"), ((HiddenField)e.Item.FindControl("hid_vs_name")).Value.ToString());
                ((DropDownList)e.Item.FindControl("ddl_r_value")).SelectedValue = ((HiddenField)e.Item.FindControl("hid_value")).Value.ToString();

            }
        }
        protected void btn_rpt_load_Click(object sender, EventArgs e)
        {
            get_rptr_ddl_value();
        }
        private void get_rptr_ddl_value()
        {
            // Both boxes are cleared first so they reflect only the current choices. Values are
            // joined with "-" in repeater order: selections 01, 100 and 5000 give "01-100-5000". A
            // segment left on the placeholder adds an empty part, as in "01--5000".
            txt_temp.Text = "";
            txt_desc.Text = "";
            for (int i = 0; i < rpt_cost.Items.Count; i++)
            {
                DropDownList ddl_rpt_value = ((DropDownList)rpt_cost.Items[i].FindControl("ddl_r_value"));
                if (i == 0)
                {
                    txt_temp.Text += ddl_rpt_value.SelectedValue.ToString();
                    // Appending a ListItem to a string uses its text, so txt_desc gets the visible
                    // texts joined the same way.
                    txt_desc.Text += ddl_rpt_value.SelectedItem;
                }
                else if (i > 0)
                {
                    txt_temp.Text += "-" + ddl_rpt_value.SelectedValue.ToString();
                    txt_desc.Text += "-" + ddl_rpt_value.SelectedItem;
                }
            }
        }


        private void bind_cost_rpt_dropdoown(DropDownList ddl, string value_set)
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
                    // The placeholder goes in after DataBind, which clears existing items. Its
                    // empty value makes an unchosen segment read as "".
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, item);
                }
                else
                {
                    ListItem item = new ListItem("No Data Found.", "");
                    ddl.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                // The error is shown rather than thrown, so a failing value set leaves only its
                // own dropdown unfilled.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        #region Method For GetAll
        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[1];
                ds = new System.Data.DataSet();
                spParam[0] = obj_db.dbParameter("@allias_id", hid_app_id.Value, "String", "In");
                // Only the first row is read; an id that matches nothing leaves the boxes as they
                // were.
                ds = obj_db.Local_GetDataSetSP("SP_GETDATA_FND_SHORTHAND_FLEX_ALIASES", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_alias.Text = ds.Tables[0].Rows[0]["alias_name"].ToString();
                    txt_temp.Text = ds.Tables[0].Rows[0]["concatenated_segments"].ToString();
                    txt_desc.Text = ds.Tables[0].Rows[0]["description"].ToString();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        #region Method For Add field Cost
        private void get_add_fields_Cost()
        {
            try
            {
                obj_db = new Database();
                ds = new System.Data.DataSet();
                // The row order of this result fixes which position in the dash-joined string each
                // segment takes, both when building the string and when splitting it in get().
                string query = "SELECT SEG_PROMPT AS PROMPT,SEG_COLUMN AS COL_NAME, SEG_VALUE_SET,''  AS VALUE,IS_ENABLE,IS_VISIBLE FROM sys_flex_segments AS  S";
                ds = obj_db.Local_GetDataSet(query);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_cost.DataSource = ds.Tables[0];
                    rpt_cost.DataBind();
                }
            }
            catch (Exception ex)
            {
                lbl_err_msg.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        #region Method For Get
        private void get()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();
            // Single quotes are doubled so the text stays inside the SQL literal, and the rows of
            // the split are read in order as segment values.
            ds = obj_db.Local_GetDataSet("select value from dbo.Split('" + txt_temp.Text.Replace("'", "''") + "','-')");
            // Parts and repeater rows are paired by position and the loop stops at the shorter
            // list. "01-100" with three segments sets the first two and leaves the third on its
            // placeholder. A part missing from its dropdown leaves that dropdown unchanged.
            for (int i = 0; i < rpt_cost.Items.Count && i < ds.Tables[0].Rows.Count; i++)
            {
                DropDownList ddl_r_value = ((DropDownList)rpt_cost.Items[i].FindControl("ddl_r_value"));
                string seg_value = ds.Tables[0].Rows[i]["value"].ToString();
                if (ddl_r_value.Items.FindByValue(seg_value) != null)
                {
                    ddl_r_value.SelectedValue = seg_value;
                }
            }
        }
        #endregion
        #region Method For DML
        private void dml(string dml_type)
        {
            obj_db = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[20];
            spParam[0] = obj_db.dbParameter("@allias_id", hid_app_id.Value, "Int32", "In");
            // Columns this page does not edit, such as flex code, flags, dates, attributes and
            // security group, are sent as "" or "0".
            spParam[1] = obj_db.dbParameter("@id_flex_code", "", "String", "In");
            spParam[2] = obj_db.dbParameter("@id_flex_num", "0", "Int32", "In");
            spParam[3] = obj_db.dbParameter("@alias_name", txt_alias.Text, "String", "In");
            spParam[4] = obj_db.dbParameter("@concatenated_segments", txt_temp.Text, "String", "In");
            spParam[5] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[6] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParam[8] = obj_db.dbParameter("@enabled_flag", "", "String", "In");
            spParam[9] = obj_db.dbParameter("@description", txt_desc.Text, "String", "In");
            spParam[10] = obj_db.dbParameter("@start_date_active", "", "DateTime", "In");
            spParam[11] = obj_db.dbParameter("@end_date_active", "", "DateTime", "In");
            spParam[12] = obj_db.dbParameter("@attribute1", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@attribute2", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@attribute3", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@attribute4", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@attribute5", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@security_group_id", "", "Int32", "In");
            spParam[18] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
            spParam[19] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            // Index 18 is @P_OUT, and the string read from it replaces hid_app_id, so after an
            // insert the next save takes the update path.
            hid_app_id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_FND_SHORTHAND_FLEX_ALIASES", spParam, 18);

        }
        #endregion
        #region Save Btn
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_app_id.Value == "")
            {
                // The return below is needed because dml("I") sets hid_app_id. Without it the
                // second check would also pass and run an update right after the insert.
                dml("I");
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
                return;
            }
            if (hid_app_id.Value != "")
            {
                dml("U");
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
        }
        #endregion
        #region Cancel Btn
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Aliases_Index.aspx");
        }
        #endregion
    }
}
