/*
 * Web Forms page that creates and edits one distribution set header and its lines. On the first
 * request it checks the session, fills the legal entity list and the account segment repeater,
 * and, when an encrypted id is in the query string, decrypts it into hid_dist_set and loads the
 * header and then its lines. Saving sends "I" or "U" depending on whether hid_dist_set is empty,
 * and the stored procedure's output value becomes the new hid_dist_set. A line's account string is
 * built by joining the repeater's selected segment values, and the matching code combination id is
 * kept in that row's hidden field. hid_dist_set ties the header and the line calls to the same
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class DistSet : System.Web.UI.Page
    {
        /// <summary>
        /// Shared working fields; each method assigns fresh values before use, so nothing in them
        /// carries meaning from one call to the next.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are read later as user and login ids by DML and DMLDTL, so a
            // missing key sends the user to the login page; Redirect(url) ends the response, so no
            // later line runs.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Binding only on the first request keeps the user's dropdown and text entries across
            // postbacks instead of overwriting them.
            if (!IsPostBack)
            {
                BindOperatingUnit();
                get_add_fields_Cost();
                if (Request.QueryString["id"] != null)
                {
                    // The decrypted id is kept in a hidden field so it survives postbacks and
                    // feeds every later header and line call.
                    hid_dist_set.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAllMst();
                }
            }

        }

        /// <summary>
        /// Fills the legal entity dropdown from GL_LEGAL_ENTITY, with a "---- Select ----" item of
        /// empty value at index 0; if the table has no rows, the list stays unbound and has no
        /// placeholder.
        /// </summary>
        private void BindOperatingUnit()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                ds = obj_db.Local_GetDataSet("select LEGAL_ENTITY_ID as id, LEGAL_ENTITY_NAME	as [desc] from GL_LEGAL_ENTITY");
                if (ds.Tables[0].Rows.Count > 0)
                {

                    ddl_legal_entity.DataTextField = "desc";
                    ddl_legal_entity.DataValueField = "id";
                    ddl_legal_entity.DataSource = ds;
                    ddl_legal_entity.DataBind();
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_legal_entity.Items.Insert(0, item);


                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Loads the header for hid_dist_set into the form fields and then loads its lines; when
        /// the procedure returns no rows, the form is left as it was and the lines are not loaded.
        /// </summary>
        private void GetAllMst()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@DISTRIBUTION_SET_ID", hid_dist_set.Value, DbType.String.ToString(), "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_AP_DISTRIBUTION_SETS_ALL", spParam);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // The legal entity list must already be bound by BindOperatingUnit for this value
                // to be selectable.
                ddl_legal_entity.SelectedValue = ds.Tables[0].Rows[0]["ORG_ID"].ToString();
                txt_name.Text = ds.Tables[0].Rows[0]["DISTRIBUTION_SET_NAME"].ToString();
                txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();              
                // A DBNull date gives an empty string here, since DBNull.ToString() returns "".
                txt_date.Text = ds.Tables[0].Rows[0]["INACTIVE_DATE"].ToString();
                GetAll();


            }
        }

        /// <summary>
        /// Loads the lines of the current set into GridView2, passing "%" as the line number
        /// together with the set id.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@DISTRIBUTION_SET_LINE_NUMBER", "%", DbType.String.ToString(), "In");
            spParam[1] = obj_db.dbParameter("@DISTRIBUTION_SET_ID", hid_dist_set.Value.ToString(), DbType.String.ToString(), "In");

            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_AP_DISTRIBUTION_SET_LINES_ALL", spParam);

            // One extra row with every column DBNull is appended, so the grid always shows a blank
            // row; with zero lines the grid still renders that single row.
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());

            GridView2.DataSource = ds;
            GridView2.DataBind();
        }

        private void DML(string dml_type)
        {
            obj_db = new Database();
            spParam = new SqlParameter[27];
            spParam[0] = obj_db.dbParameter("@DISTRIBUTION_SET_ID", hid_dist_set.Value, DbType.Int32.ToString(), "In");
            spParam[1] = obj_db.dbParameter("@DISTRIBUTION_SET_NAME", txt_name.Text, DbType.String.ToString(), "In");
            spParam[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), DbType.Int32.ToString(), "In");
            spParam[3] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, DbType.String.ToString(), "In");
            // DBNull.Value.ToString() is the empty string, so this parameter receives "" rather
            // than a DBNull value; the same holds for every such argument below.
            spParam[4] = obj_db.dbParameter("@TOTAL_PERCENT_DISTRIBUTION", System.DBNull.Value.ToString(), DbType.Int32.ToString(), "In");
            spParam[5] = obj_db.dbParameter("@INACTIVE_DATE", txt_date.Text, DbType.DateTime.ToString(), "In");
            spParam[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), DbType.Int32.ToString(), "In");
            spParam[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), DbType.Int32.ToString(), "In");
            spParam[8] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", DbType.String.ToString(), "In");
            spParam[9] = obj_db.dbParameter("@ATTRIBUTE1", "", DbType.String.ToString(), "In");
            spParam[10] = obj_db.dbParameter("@ATTRIBUTE2", "", DbType.String.ToString(), "In");
            spParam[11] = obj_db.dbParameter("@ATTRIBUTE3", "", DbType.String.ToString(), "In");
            spParam[12] = obj_db.dbParameter("@ATTRIBUTE4", "", DbType.String.ToString(), "In");
            spParam[13] = obj_db.dbParameter("@ATTRIBUTE5", "", DbType.String.ToString(), "In");
            spParam[14] = obj_db.dbParameter("@ATTRIBUTE6", "", DbType.String.ToString(), "In");
            spParam[15] = obj_db.dbParameter("@ATTRIBUTE7", "", DbType.String.ToString(), "In");
            spParam[16] = obj_db.dbParameter("@ATTRIBUTE8", "", DbType.String.ToString(), "In");
            spParam[17] = obj_db.dbParameter("@ATTRIBUTE9", "", DbType.String.ToString(), "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE10", "", DbType.String.ToString(), "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE11", "", DbType.String.ToString(), "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE12", "", DbType.String.ToString(), "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE13", "", DbType.String.ToString(), "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE14", "", DbType.String.ToString(), "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE15", "", DbType.String.ToString(), "In");
            spParam[24] = obj_db.dbParameter("@ORG_ID", ddl_legal_entity.SelectedValue, DbType.Int32.ToString(), "In");
            spParam[25] = obj_db.dbParameter("@P_OUT", System.DBNull.Value.ToString(), DbType.Int32.ToString(), "Out");              
            spParam[26] = obj_db.dbParameter("@DML", dml_type, DbType.String.ToString(), "In");

            // The returned string replaces hid_dist_set, so after an insert the page holds the new
            // id and the next save takes the "U" branch.
            hid_dist_set.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_AP_DISTRIBUTION_SETS_ALL", spParam, 25);
        }

        private void DMLDTL(string dml_type, string id, string percent, string acc_id, string desc)
        {
            obj_db = new Database();
            spParam = new SqlParameter[36];
            spParam[0] = obj_db.dbParameter("@DISTRIBUTION_SET_ID", hid_dist_set.Value, DbType.Int32.ToString(), "In");
            spParam[1] = obj_db.dbParameter("@DIST_CODE_COMBINATION_ID", acc_id, DbType.Int32.ToString(), "In");
            spParam[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), DbType.Int32.ToString(), "In");
             spParam[3] = obj_db.dbParameter("@SET_OF_BOOKS_ID", System.DBNull.Value.ToString(), DbType.Int32.ToString(), "In");
            spParam[4] = obj_db.dbParameter("@PERCENT_DISTRIBUTION", percent, DbType.Int32.ToString(), "In");
            spParam[5] = obj_db.dbParameter("@TYPE_1099", "", DbType.String.ToString(), "In");
            spParam[6] = obj_db.dbParameter("@VAT_CODE", "", DbType.String.ToString(), "In");
            spParam[7] = obj_db.dbParameter("@DESCRIPTION", desc, DbType.String.ToString(), "In");
            spParam[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), DbType.Int32.ToString(), "In");
            spParam[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), DbType.Int32.ToString(), "In");
            spParam[10] = obj_db.dbParameter("@DISTRIBUTION_SET_LINE_NUMBER", id, DbType.Int32.ToString(), "In");
            spParam[11] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", DbType.String.ToString(), "In");
            spParam[12] = obj_db.dbParameter("@ATTRIBUTE1", "", DbType.String.ToString(), "In");
            spParam[13] = obj_db.dbParameter("@ATTRIBUTE2", "", DbType.String.ToString(), "In");
            spParam[14] = obj_db.dbParameter("@ATTRIBUTE3", "", DbType.String.ToString(), "In");
            spParam[15] = obj_db.dbParameter("@ATTRIBUTE4", "", DbType.String.ToString(), "In");
            spParam[16] = obj_db.dbParameter("@ATTRIBUTE5", "", DbType.String.ToString(), "In");
            spParam[17] = obj_db.dbParameter("@ATTRIBUTE6", "", DbType.String.ToString(), "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE7", "", DbType.String.ToString(), "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE8", "", DbType.String.ToString(), "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE9", "", DbType.String.ToString(), "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE10", "", DbType.String.ToString(), "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE11", "", DbType.String.ToString(), "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE12", "", DbType.String.ToString(), "In");
            spParam[24] = obj_db.dbParameter("@ATTRIBUTE13", "", DbType.String.ToString(), "In");
            spParam[25] = obj_db.dbParameter("@ATTRIBUTE14", "", DbType.String.ToString(), "In");
            spParam[26] = obj_db.dbParameter("@ATTRIBUTE15", "", DbType.String.ToString(), "In");
            spParam[27] = obj_db.dbParameter("@PROJECT_ACCOUNTING_CONTEXT", "", DbType.String.ToString(), "In");
            spParam[28] = obj_db.dbParameter("@TASK_ID", System.DBNull.Value.ToString(), DbType.Int32.ToString(), "In");
            spParam[29] = obj_db.dbParameter("@PROJECT_ID", System.DBNull.Value.ToString(), DbType.Int32.ToString(), "In");
            spParam[30] = obj_db.dbParameter("@EXPENDITURE_ORGANIZATION_ID", System.DBNull.Value.ToString(), DbType.Int32.ToString(), "In");
            spParam[31] = obj_db.dbParameter("@EXPENDITURE_TYPE", "", DbType.String.ToString(), "In");
            // Unlike the header, the line's ORG_ID is sent as an empty string rather than the
            // selected legal entity.
            spParam[32] = obj_db.dbParameter("@ORG_ID", System.DBNull.Value.ToString(), DbType.Int32.ToString(), "In");
            spParam[33] = obj_db.dbParameter("@AWARD_ID", System.DBNull.Value.ToString(), DbType.Int32.ToString(), "In");
            spParam[34] = obj_db.dbParameter("@P_OUT", System.DBNull.Value.ToString(), DbType.Int32.ToString(), "Out");
            spParam[35] = obj_db.dbParameter("@DML", dml_type, DbType.String.ToString(), "In");

            

            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_AP_DISTRIBUTION_SET_LINES_ALL", spParam, 34);
         
        }

        /// <summary>
        /// Binds one segment dropdown from the value set named by value_set; the procedure's rows
        /// must have "id" and "desc" columns. Whether data is found or not, index 0 holds an item
        /// with empty value, so an untouched segment reads as "".
        /// </summary>
        private void bind_cost_rpt_dropdoown(DropDownList ddl, string value_set)
        {
            try
            {
                obj_db = new Database();

                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@VS_NAME", value_set, DbType.String.ToString(), "In");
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
        /// Rebuilds txt_acc by joining each repeater item's selected value with "-", in repeater
        /// order; for example, selections "01", "100" and "5000" give "01-100-5000", and an
        /// unselected middle segment gives "01--5000".
        /// </summary>
        private void get_rptr_ddl_value(TextBox txt_acc)
        {
            try
            {


                for (int i = 0; i < rpt_cost.Items.Count; i++)
                {

                    DropDownList d2 = (DropDownList)rpt_cost.Items[i].FindControl("ddl_r_value");


                    // The first item overwrites the textbox, so text from an earlier click is
                    // discarded rather than appended to.
                    if (i == 0)
                    {
                        txt_acc.Text = d2.SelectedValue.ToString();
                    }
                    else if (i > 0)
                    {
                        txt_acc.Text = txt_acc.Text + "-" + d2.SelectedValue.ToString();

                    }
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Loads the segment definitions for qualifier type GL_QUAL_LST into the repeater, ordered
        /// by SEG_COLUMN; that order is the order of segments in the joined account string, and
        /// VALUE is selected as an empty string for every row.
        /// </summary>
        private void get_add_fields_Cost()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                string str = "SELECT SEG_PROMPT AS PROMPT,SEG_COLUMN AS COL_NAME, SEG_VALUE_SET,''  AS VALUE,IS_ENABLE,IS_VISIBLE FROM sys_flex_segments AS  S where QUALIFIER_LOOKUP_TYPE='GL_QUAL_LST' order by SEG_COLUMN";


                ds = obj_db.Local_GetDataSet(str);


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
        /// row_id holds the index of the grid row being edited; the segments are joined into that
        /// row's txt_acc and the matching CODE_COMBINATION_ID is stored in its hid_acc.
        /// </summary>
        protected void btn_rpt_load_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty or non-numeric row_id makes Convert.ToInt32 throw; the catch shows the
                // message in the error panel.
                int line_id = Convert.ToInt32(row_id.Value);
                HiddenField hid_acc = (HiddenField)GridView2.Rows[line_id].FindControl("hid_acc");
                TextBox txt_acc = (TextBox)GridView2.Rows[line_id].FindControl("txt_acc");

                get_rptr_ddl_value(txt_acc);
                SqlCommand cmd = new SqlCommand("select CODE_COMBINATION_ID from GL_CODE_COMBINATIONS where account_id = @ACCOUNT_ID", new Database().GetConnection());
                cmd.Parameters.AddWithValue("@ACCOUNT_ID", txt_acc.Text);
                // ExecuteScalar returns null when no account matches, and Convert.ToString(null)
                // gives "", so hid_acc is then cleared.
                cmd.Connection.Open(); hid_acc.Value = Convert.ToString(cmd.ExecuteScalar()); cmd.Connection.Close();

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        /// <summary>
        /// Runs for each repeater data item (header and footer are skipped): binds its dropdown
        /// from the value set in hid_vs_name, then selects the value in hid_value.
        /// </summary>
        protected void rpt_cost_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
                {


                    // Setting SelectedValue to a value missing from the list throws
                    // ArgumentOutOfRangeException, which the catch reports in the error panel.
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
        /// An empty hid_dist_set means the set is not saved yet; after DML the hidden field holds
        /// the returned id, so GetAllMst reloads the header and its lines from the database.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_dist_set.Value == "")
            {
                DML("I");
                GetAllMst();
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;

            }
            else if (hid_dist_set.Value != "")
            {
                // Hiding the error panel here clears any message left from an earlier failed
                // action before the success text shows.
                DML("U");
                GetAllMst();
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
           // Returns to the distribution set index page without saving anything.
           Response.Redirect("~/Payables/Distribution Set/DistIndex.aspx");
        }

        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The cast assumes every command in the grid comes from a LinkButton placed directly
            // in a grid row.
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "gadd")
            {

                HiddenField hid_line = (HiddenField)row.FindControl("hid_line");
                TextBox txt_per = (TextBox)row.FindControl("txt_per");
                HiddenField hid_acc = (HiddenField)row.FindControl("hid_acc");
                TextBox txt_desc = (TextBox)row.FindControl("txt_desc");

                // Only a row with an empty line id is inserted; a "gadd" on a row that already has
                // a line id does nothing.
                if (hid_line.Value == "")
                {
                    DMLDTL("I", hid_line.Value, txt_per.Text, hid_acc.Value, txt_desc.Text);
                    // Rebinding reloads the lines and appends a new blank row for the next entry.
                    GetAll();
                }
            }

        }

        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }
        /// <summary>
        /// Opens the account list popup for one grid row: loads the active code combinations, where
        /// the current date lies between START_DATE_ACTIVE and END_DATE_ACTIVE or there is no end
        /// date, and passes them through the session.
        /// </summary>
        protected void btn_lov_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();
            string str = "select CODE_COMBINATION_ID, account_id,DESCRIPTION  from GL_CODE_COMBINATIONS where getdate() between START_DATE_ACTIVE and isnull(END_DATE_ACTIVE,getdate())";


            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(str);
            if (ds.Tables[0].Rows.Count > 0)
            {

                // The button's parent's parent is taken to be its GridViewRow, which gives the row
                // index for the target controls.
                int gvr = ((GridViewRow)((Control)sender).Parent.Parent).RowIndex;
                HiddenField hid_acc = (HiddenField)GridView2.Rows[gvr].FindControl("hid_acc");
                TextBox txt_acc = (TextBox)GridView2.Rows[gvr].FindControl("txt_acc");
                Dictionary<string, int> list = new Dictionary<string, int>();
                // Pairs each target control's client id with an integer; the popup page reads this
                // dictionary from the session key named in its query string.
                list.Add(hid_acc.ClientID, 1);
                list.Add(txt_acc.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = list;

            }
            else
            {
                // With no active accounts, only the dataset is stored, and lov_rtn_info keeps
                // whatever an earlier click left in the session.
                Session["lov_ds"] = ds;
            }


            string url = "/Lov/lov.aspx";




            // The query string carries only the names of the session keys, not the data, so
            // lov.aspx must run in the same session.
            string click = "window.open('" + url + "?ds=" + "lov_ds" + "&rinfo=" + "lov_rtn_info" + "', 'popup_window', '" + ("width=500,height=400,left=100,top=100,resizable=yes") + "');";


            // The script is written straight into the response output, so the popup opens as soon
            // as the returned page loads in the browser.
            Response.Write("<script language=javascript>" + click + "</script>");

        }
    }
}
