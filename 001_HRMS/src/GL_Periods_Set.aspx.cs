/*
 * Edits one GL period set and the periods that belong to it. On the first request the set id is
 * decrypted from the query string into hid_period_set_id, and every later step reads it: the
 * header load, the period grid, the additional-field repeater and each save. Saving the header
 * sends "I" or "U" to SP_DML_GL_PERIOD_SETS and stores the returned id back in the hidden field,
 * so a second save updates instead of inserting. Periods are edited inline in GridView2; each row
 * is saved or deleted through SP_DML_GL_PERIODS, and the grid is rebound afterwards.
 */
namespace HRMS
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    public class GL_Periods_Set : System.Web.UI.Page
    {
        Database obj_db ;
        DataSet ds;
        SqlParameter[] spParam ;
        protected ScriptManager scriptManager;
        protected UpdatePanel upMain;
        protected Button btn_save;
        protected Button btn_cancel;
        protected Button btn_clear;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        /// <summary>
        /// Holds the current set id as text. An empty value means the set is not stored yet, which
        /// btn_save_Click treats as an insert.
        /// </summary>
        protected HiddenField hid_period_set_id;
        protected TextBox txt_cal;
        protected RequiredFieldValidator RequiredFieldValidator_txt_cal;
        protected TextBox txt_desc;
        protected RequiredFieldValidator req_desc;
        protected CheckBox chk_enable_sec;
        protected Label Label2;
        /// <summary>
        /// Repeater of additional fields. Each item carries hid_field_name and txt_r_value, and
        /// get_repeater_field_value searches items by the field name.
        /// </summary>
        protected Repeater add_info;
        protected Button btn_add_detail;
        protected GridView GridView1;
        protected GridView GridView2;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // DML_Detail and the grid deletes read u_id and s_id from the session, so a
                // request missing either one goes to the login page first.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                if (!(IsPostBack))
                {
                    btn_add_detail.Visible = false;
                    if (Request.QueryString["id"] != null)
                    {
                        // The id must be set here before getdata_GL_periods and GetAllFields run,
                        // because both read it. Without an id in the query string, both run with
                        // an empty value.
                        hid_period_set_id.Value = Global.Decrypt(Request.QueryString["id"]);
                        obj_db = new Database();
                        ds = new DataSet();
                        spParam = new SqlParameter[1];
                        spParam[0] = obj_db.dbParameter("@period_set_id", hid_period_set_id.Value, "String", "In");
                        ds = obj_db.Local_GetDataSetSP("SP_GET_GL_PERIOD_SETS", spParam);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            txt_cal.Text = ds.Tables[0].Rows[0]["PERIOD_SET_NAME"].ToString();
                            txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                            // Only a SECURITY_FLAG of exactly "Y" checks the box; "N", an empty
                            // value or any other text leaves it unchecked.
                            chk_enable_sec.Checked = ds.Tables[0].Rows[0]["SECURITY_FLAG"].ToString() == "Y" ? chk_enable_sec.Checked = true : false;
                            
                        }
                    }
                    // These run for both new and existing sets. For a new set the grid shows only
                    // the blank entry row, and the field values are read for PERIOD_SET_ID '0'.
                    getdata_GL_periods();
                    GetAllFields();

                }

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Binds add_info with one row per additional field of GL_PERIOD_SETS. It fills each row's
        /// value column by running a separate scalar query for that row's column name. Exceptions
        /// are rethrown to Page_Load, which displays them.
        /// </summary>
        private void GetAllFields()
        {
            try
            {
                string ColumnValue = "";
                string TABLECOLUMNNAME = "GL_PERIOD_SETS"; string where_clause = " where PERIOD_SET_ID ='0'";
                int period_set_id;
                // The where clause embeds only the parsed integer. A hidden value of "42" gives "
                // where PERIOD_SET_ID = '42'", while an empty or non-numeric value keeps the '0'
                // default.
                if (!string.IsNullOrEmpty(hid_period_set_id.Value) && int.TryParse(hid_period_set_id.Value, out period_set_id))
                { where_clause = " where PERIOD_SET_ID = '" + period_set_id + "'"; }

                obj_db = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();

                spParam[0] = obj_db.dbParameter("@TABLE", TABLECOLUMNNAME, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParam);

                foreach (DataRow drow in ds.Tables[0].Rows)
                {
                    // For col_name ATTRIBUTE1 and id 42 this builds "Select ATTRIBUTE1 as
                    // col_value from GL_PERIOD_SETS where PERIOD_SET_ID = '42'". One query runs
                    // per field row.
                    ColumnValue = "Select " + drow["col_name"].ToString() + " as col_value from " + TABLECOLUMNNAME + "" + where_clause + "";
                    // The result goes into the row's value column before binding, so each bound
                    // repeater item carries its stored value.
                    drow["value"] = obj_db.ExecuteScalar(ColumnValue);
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
       
        /// <summary>
        /// Loads the periods of the current set into GridView2 and appends one empty row. The grid
        /// therefore always ends with a row for entering a new period, even when the set has none.
        /// </summary>
        private void getdata_GL_periods()
        {
             try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[2];
                spParam[0] = obj_db.dbParameter("@PERIOD_SET_ID", hid_period_set_id.Value, "String", "In");
                spParam[1] = obj_db.dbParameter("@period_id", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_GL_PERIODS", spParam);
               
                // An empty DataRow gives the grid a trailing blank row. In GridView2_RowCommand, a
                // row whose hid_per is empty is inserted rather than updated.
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
               
                GridView2.DataSource = ds.Tables[0];
                GridView2.DataBind();
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        /// <summary>
        /// Fills a status dropdown from lookup type AP_PERIODS_STATUS, using desc as the text and
        /// id as the value. The "--- Select ---" item, whose value is empty, is added only when the
        /// lookup returns rows, so an empty lookup leaves the list with no items.
        /// </summary>
        private void Bind_PR_Status(DropDownList ddl_status)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "AP_PERIODS_STATUS", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_status.DataTextField = "desc";
                ddl_status.DataValueField = "id";
                ddl_status.DataSource = ds;
                ddl_status.DataBind();
                ListItem li0 = new ListItem("--- Select ---", "");
                ddl_status.Items.Insert(0, li0);
            }
        }

        /// <summary>
        /// Inserts ("I") or updates ("U") the set header through SP_DML_GL_PERIOD_SETS. ATTRIBUTE1
        /// to ATTRIBUTE5 are read from the add_info repeater through get_repeater_field_value. An
        /// error is shown and also rethrown, so btn_save_Click skips its success message.
        /// </summary>
        private void dml(string dml_type)
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[15];
                spParam[0] = obj_db.dbParameter("@PERIOD_SET_NAME", txt_cal.Text, "String", "In");
                spParam[1] = obj_db.dbParameter("@CREATED_BY", "0", "Int32", "In");
                spParam[2] = obj_db.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                spParam[3] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                spParam[4] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
                spParam[5] = obj_db.dbParameter("@ATTRIBUTE1",this.get_repeater_field_value("ATTRIBUTE1") , "String", "In");
                spParam[6] = obj_db.dbParameter("@ATTRIBUTE2", this.get_repeater_field_value("ATTRIBUTE2"), "String", "In");
                spParam[7] = obj_db.dbParameter("@ATTRIBUTE3", this.get_repeater_field_value("ATTRIBUTE3"), "String", "In");
                spParam[8] = obj_db.dbParameter("@ATTRIBUTE4", this.get_repeater_field_value("ATTRIBUTE4"), "String", "In");
                spParam[9] = obj_db.dbParameter("@ATTRIBUTE5", this.get_repeater_field_value("ATTRIBUTE5"), "String", "In");
                spParam[10] = obj_db.dbParameter("@CONTEXT", "0", "String", "In");
                spParam[11] = obj_db.dbParameter("@PERIOD_SET_ID", hid_period_set_id.Value, "Int32", "In");
                spParam[12] = obj_db.dbParameter("@SECURITY_FLAG", chk_enable_sec.Checked ? "Y" : "N", "String", "In");
                spParam[13] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
                spParam[14] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // 14 is the index of @POUT in spParam. The returned string replaces the hidden id,
                // so after an insert the next save on this page takes the update path.
                hid_period_set_id.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_PERIOD_SETS", spParam,14);


            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                throw;
            }
        }

        /// <summary>
        /// Inserts or updates one period row of the current set through SP_DML_GL_PERIODS. Every
        /// argument arrives as raw text from the grid row and is passed on with the declared type
        /// named beside it. This method has no catch, so any failure goes straight to the caller.
        /// </summary>
        private void DML_Detail(string dml_type,string id,string name,string type,string year,string quat,string num ,string frm_date,string to_date, string adj, string status)
        {
            // Both entered dates go through Global.DMYtoYMD before being passed as DateTime
            // values. The year and quarter start dates are sent as empty strings.
            frm_date = Global.DMYtoYMD(frm_date);
            to_date = Global.DMYtoYMD(to_date);
            
            obj_db = new Database();
            spParam = new SqlParameter[28];
            // The parent set comes from the hidden field, not from the row, so every period saved
            // here belongs to the set loaded on this page.
            spParam[0] = obj_db.dbParameter("@PERIOD_SET_ID", hid_period_set_id.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@PERIOD_NAME", name, "String", "In");
            spParam[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[3] = obj_db.dbParameter("@START_DATE",frm_date, "DateTime", "In");
            spParam[4] = obj_db.dbParameter("@END_DATE",to_date, "DateTime", "In");
            spParam[5] = obj_db.dbParameter("@YEAR_START_DATE", "", "DateTime", "In");
            spParam[6] = obj_db.dbParameter("@QUARTER_START_DATE", "", "DateTime", "In");
            spParam[7] = obj_db.dbParameter("@PERIOD_TYPE", type, "Double", "In");
            spParam[8] = obj_db.dbParameter("@PERIOD_YEAR",year, "Int32", "In");
            spParam[9] = obj_db.dbParameter("@PERIOD_NUM",num, "Int32", "In");
            spParam[10] = obj_db.dbParameter("@QUARTER_NUM",quat, "Int32", "In");
            spParam[11] = obj_db.dbParameter("@ADJUSTMENT_PERIOD_FLAG",adj, "String", "In");

            spParam[12] = obj_db.dbParameter("@CREATED_BY",Session["u_id"].ToString(), "Int32", "In");
            spParam[13] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[14] = obj_db.dbParameter("@DESCRIPTION","", "String", "In");
            spParam[15] = obj_db.dbParameter("@ATTRIBUTE1","", "String", "In");
            spParam[16] = obj_db.dbParameter("@ATTRIBUTE2","", "String", "In");
            spParam[17] = obj_db.dbParameter("@ATTRIBUTE3","", "String", "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[25] = obj_db.dbParameter("@POUT", "0", "Int32", "In");
            spParam[26] = obj_db.dbParameter("@PERIOD_ID", id, "Int32", "In");
            spParam[27] = obj_db.dbParameter("@STATUS", status, "String", "In");
            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_PERIODS", spParam, 25);

        }
        /// <summary>
        /// Returns the text entered for the first repeater item whose hid_field_name equals field.
        /// No match gives an empty string. An exception, such as an item lacking one of the two
        /// controls, sets the error label and returns null.
        /// </summary>
        public string get_repeater_field_value(string field)
        {
            try
            {
                string aop_value = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    HiddenField hid_add_field_name = (HiddenField)add_info.Items[i].FindControl("hid_field_name");
                    if (hid_add_field_name.Value == field)
                    {
                        TextBox txt_value = (TextBox)add_info.Items[i].FindControl("txt_r_value");
                        aop_value = txt_value.Text;
                        break;

                    }
                }
                return aop_value;

            }
            catch (Exception ex)
            {
                lbl_err_msg.Text = ex.Message;
                return null;
            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                
                // An empty hidden id means no stored set yet, so the header is inserted. Any
                // value, including one returned by an earlier insert, means an update. Because dml
                // rethrows on failure, the message lines are skipped and the catch below shows the
                // error.
                if (hid_period_set_id.Value == "")
                {
                    dml("I");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_period_set_id.Value != "")
                {
                    dml("U");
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

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {

                Response.Redirect("GL_Period_Set_Index.aspx");
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        protected void btn_add_detail_Click(object sender, EventArgs e)
        {
            try
            {
                // Periods open in GL_Periods.aspx only after the set has an id, which is passed
                // encrypted in the id query value.
                if (hid_period_set_id.Value != "")
                {
                    Response.Redirect("GL_Periods.aspx?id=" + Global.Encrypt(hid_period_set_id.Value));

                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// gEdit opens GL_Periods.aspx with both the set id and the clicked period id encrypted.
        /// gDelete removes the period whose id is in the first cell and then rebinds GridView2.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                if (e.CommandName == "gEdit")
                {

                    string det_ID = gvr.Cells[0].Text.ToString();
                    string set_ID = hid_period_set_id.Value;
                    Response.Redirect("GL_Periods.aspx?id=" + Global.Encrypt(set_ID) + "&d_id=" + Global.Encrypt(det_ID));
                }
                else if (e.CommandName == "gDelete")
                {
                    string id = gvr.Cells[0].Text.ToString();
                    obj_db = new Database();
                    spParam = new SqlParameter[27];
                    spParam[0] = obj_db.dbParameter("@PERIOD_ID", id, "Int32", "In");
                    spParam[1] = obj_db.dbParameter("@PERIOD_TYPE", "0", "Double", "In");
                    spParam[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParam[3] = obj_db.dbParameter("@START_DATE", "", "DateTime", "In");
                    spParam[4] = obj_db.dbParameter("@END_DATE", "", "DateTime", "In");
                    spParam[5] = obj_db.dbParameter("@YEAR_START_DATE", "", "DateTime", "In");
                    spParam[6] = obj_db.dbParameter("@QUARTER_START_DATE", "", "DateTime", "In");
                    spParam[7] = obj_db.dbParameter("@PERIOD_NAME", "", "String", "In");
                    spParam[8] = obj_db.dbParameter("@PERIOD_YEAR", "0", "Int32", "In");
                    spParam[9] = obj_db.dbParameter("@PERIOD_NUM", "0", "Int32", "In");
                    spParam[10] = obj_db.dbParameter("@QUARTER_NUM", "0", "Int32", "In");
                    spParam[11] = obj_db.dbParameter("@ADJUSTMENT_PERIOD_FLAG", "0", "String", "In");

                    spParam[12] = obj_db.dbParameter("@CREATED_BY", "0", "Int32", "In");
                    spParam[13] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    spParam[14] = obj_db.dbParameter("@DESCRIPTION", "0", "String", "In");
                    spParam[15] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParam[16] = obj_db.dbParameter("@ATTRIBUTE2", "0", "String", "In");
                    spParam[17] = obj_db.dbParameter("@ATTRIBUTE3", "0", "String", "In");
                    spParam[18] = obj_db.dbParameter("@ATTRIBUTE4", "0", "String", "In");
                    spParam[19] = obj_db.dbParameter("@ATTRIBUTE5", "0", "String", "In");
                    spParam[20] = obj_db.dbParameter("@ATTRIBUTE6", "0", "String", "In");
                    spParam[21] = obj_db.dbParameter("@ATTRIBUTE7", "0", "String", "In");
                    spParam[22] = obj_db.dbParameter("@ATTRIBUTE8", "0", "String", "In");
                    spParam[23] = obj_db.dbParameter("@CONTEXT", "0", "String", "In");
                    // Slots 24 to 26 are filled out of order, but every index from 0 to 26 is set
                    // before the call.
                    spParam[25] = obj_db.dbParameter("@PERIOD_SET_ID", "0", "Int32", "In");
                    spParam[26] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    spParam[24] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                    obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_PERIODS", spParam, 0);
                    // Rebinding reloads GridView2 from the database, which also restores the
                    // trailing blank row.
                    getdata_GL_periods();
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;

                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        
        }
        /// <summary>
        /// For each data row, including the trailing blank one, fills ddl_type from GL_PERIOD_TYPES
        /// and ddl_status from the lookup. It then restores the row's stored choices from hid_type
        /// and hid_status. Each row runs its own two queries.
        /// </summary>
        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_type = e.Row.FindControl("ddl_type") as DropDownList;
                DropDownList ddl_status = e.Row.FindControl("ddl_status") as DropDownList;

                obj_db = new Database();
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet("select PERIOD_TYPE_ID, PERIOD_TYPE  from GL_PERIOD_TYPES");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_type.DataValueField = "PERIOD_TYPE_ID";
                    ddl_type.DataTextField = "PERIOD_TYPE";
                    ddl_type.DataSource = ds.Tables[0];
                    ddl_type.DataBind();
                    // The placeholder's value "0" is what DML_Detail receives as PERIOD_TYPE when
                    // no type is chosen.
                    ListItem li = new ListItem("----Select----", "0");
                    ddl_type.Items.Insert(0, li);
                }

                HiddenField hid_type = e.Row.FindControl("hid_type") as HiddenField;
                // An empty hidden value, as on the blank row, keeps the placeholder selected. A
                // non-empty value must match a list item, or setting SelectedValue throws.
                if (hid_type.Value != "")
                {
                    ddl_type.SelectedValue = hid_type.Value;
                }

                HiddenField hid_status = e.Row.FindControl("hid_status") as HiddenField;
                // The list must be bound before the selection below, because SelectedValue can
                // only pick an item already in the list.
                Bind_PR_Status(ddl_status);
                if (hid_status.Value != "")
                {
                    ddl_status.SelectedValue = hid_status.Value;
                }
            }
        }
        /// <summary>
        /// Handles the inline period grid. gAdd saves the clicked row, gEdit only enables that
        /// row's controls, and gDelete removes the period held in the row's hid_per. The row is
        /// found through the clicked LinkButton's NamingContainer, and each control is looked up by
        /// ID inside that row.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;

            int RowIndex = gvr.RowIndex;

                if (e.CommandName == "gAdd")
                {
                  HiddenField hid = (HiddenField)GridView2.Rows[RowIndex].FindControl("hid_per");
                  TextBox txt_name = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_namee");
                  DropDownList ddl_type = (DropDownList)GridView2.Rows[RowIndex].FindControl("ddl_type");
                  TextBox txt_year = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_year");
                  TextBox txt_quat = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_quat");
                  TextBox txt_num = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_num");
                  TextBox txt_frm_date = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_frm_date");
                  TextBox txt_to_date = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_to_date");
                  CheckBox chk = (CheckBox)GridView2.Rows[RowIndex].FindControl("chk");
                  DropDownList ddl_status = (DropDownList)GridView2.Rows[RowIndex].FindControl("ddl_status");

                  // The row's hid_per decides the action. An empty value, as on the trailing blank
                  // row, inserts and passes an empty id; any other value updates the stored
                  // period.
                  if (hid.Value == "")
                  {
                      // The arguments follow DML_Detail's order. The adjustment checkbox becomes
                      // "Y" or "N", and the status is the dropdown value, which is empty when the
                      // placeholder is selected.
                      DML_Detail("I", hid.Value,txt_name.Text,ddl_type.SelectedValue,txt_year.Text,txt_quat.Text,txt_num.Text,txt_frm_date.Text,txt_to_date.Text,chk.Checked? "Y" : "N",ddl_status.SelectedValue);
                      divmessage.Visible = true;
                      lbl_msg.Text = Global.save_msg;
                  }
                  else if (hid.Value != "")
                  {
                      DML_Detail("U", hid.Value,txt_name.Text,ddl_type.SelectedValue,txt_year.Text,txt_quat.Text,txt_num.Text,txt_frm_date.Text,txt_to_date.Text,chk.Checked ? "Y" : "N",ddl_status.SelectedValue);
                      divmessage.Visible = true;
                      lbl_msg.Text = Global.update_msg;
                  }
                  // Rebinding shows the saved period and adds a fresh blank row at the end.
                  getdata_GL_periods();
                }
                else if (e.CommandName == "gEdit")
                {
                    HiddenField hid = (HiddenField)GridView2.Rows[RowIndex].FindControl("hid_per");
                    TextBox txt_name = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_namee");
                    DropDownList ddl_type = (DropDownList)GridView2.Rows[RowIndex].FindControl("ddl_type");
                    TextBox txt_year = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_year");
                    TextBox txt_quat = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_quat");
                    TextBox txt_num = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_num");
                    TextBox txt_frm_date = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_frm_date");
                    TextBox txt_to_date = (TextBox)GridView2.Rows[RowIndex].FindControl("txt_to_date");
                    CheckBox chk = (CheckBox)GridView2.Rows[RowIndex].FindControl("chk");
                    DropDownList ddl_status = (DropDownList)GridView2.Rows[RowIndex].FindControl("ddl_status");

                    // Only the controls' Enabled flags change here; nothing is written until gAdd
                    // is raised on the same row.
                    txt_name.Enabled = true;
                    ddl_type.Enabled = true;
                    txt_year.Enabled = true;
                    txt_quat.Enabled = true;
                    txt_num.Enabled = true;
                    txt_frm_date.Enabled = true;
                    txt_to_date.Enabled = true;
                    chk.Enabled = true;
                    ddl_status.Enabled = true;
                }
                else if (e.CommandName == "gDelete")
                {
                    HiddenField hid = (HiddenField)GridView2.Rows[RowIndex].FindControl("hid_per");
                    obj_db = new Database();
                    spParam = new SqlParameter[27];
                    // Unlike GridView1's delete, this takes the period id from hid_per rather than
                    // from the first cell.
                    spParam[0] = obj_db.dbParameter("@PERIOD_ID", hid.Value, "Int32", "In");
                    spParam[1] = obj_db.dbParameter("@PERIOD_TYPE", "0", "Double", "In");
                    spParam[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParam[3] = obj_db.dbParameter("@START_DATE", "", "DateTime", "In");
                    spParam[4] = obj_db.dbParameter("@END_DATE", "", "DateTime", "In");
                    spParam[5] = obj_db.dbParameter("@YEAR_START_DATE", "", "DateTime", "In");
                    spParam[6] = obj_db.dbParameter("@QUARTER_START_DATE", "", "DateTime", "In");
                    spParam[7] = obj_db.dbParameter("@PERIOD_NAME", "", "String", "In");
                    spParam[8] = obj_db.dbParameter("@PERIOD_YEAR", "0", "Int32", "In");
                    spParam[9] = obj_db.dbParameter("@PERIOD_NUM", "0", "Int32", "In");
                    spParam[10] = obj_db.dbParameter("@QUARTER_NUM", "0", "Int32", "In");
                    spParam[11] = obj_db.dbParameter("@ADJUSTMENT_PERIOD_FLAG", "0", "String", "In");

                    spParam[12] = obj_db.dbParameter("@CREATED_BY", "0", "Int32", "In");
                    spParam[13] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    spParam[14] = obj_db.dbParameter("@DESCRIPTION", "0", "String", "In");
                    spParam[15] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParam[16] = obj_db.dbParameter("@ATTRIBUTE2", "0", "String", "In");
                    spParam[17] = obj_db.dbParameter("@ATTRIBUTE3", "0", "String", "In");
                    spParam[18] = obj_db.dbParameter("@ATTRIBUTE4", "0", "String", "In");
                    spParam[19] = obj_db.dbParameter("@ATTRIBUTE5", "0", "String", "In");
                    spParam[20] = obj_db.dbParameter("@ATTRIBUTE6", "0", "String", "In");
                    spParam[21] = obj_db.dbParameter("@ATTRIBUTE7", "0", "String", "In");
                    spParam[22] = obj_db.dbParameter("@ATTRIBUTE8", "0", "String", "In");
                    spParam[23] = obj_db.dbParameter("@CONTEXT", "0", "String", "In");
                    spParam[25] = obj_db.dbParameter("@PERIOD_SET_ID", "0", "Int32", "In");
                    spParam[26] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    spParam[24] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                    obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_PERIODS", spParam, 0);
                    getdata_GL_periods();
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;

                }
           
        }


        protected void btn_clear_Click(object sender, EventArgs e)
        {
            // Reloading the page without a query string drops the id and all entries, leaving an
            // empty form whose save inserts a new set.
            Response.Redirect("GL_Periods_Set.aspx");
        }
    }
}
