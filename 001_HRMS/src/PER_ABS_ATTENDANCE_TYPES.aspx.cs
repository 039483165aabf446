/*
 * Creates or edits one absence or attendance type. A first load fills the element, category,
 * business group, unit and balance lists. When the query string carries an id, it decodes that id
 * into the hidden id field and loads the record with get_all, then fetches the extra attribute
 * fields with get_add_fields. The hidden id drives both loading and saving: empty means insert,
 * filled means update, and DML writes the procedure's return value back into it. Choosing another
 * element refills the input value list for that element.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS
{
    public class PER_ABS_ATTENDANCE_TYPES : System.Web.UI.Page
    {
        /// <summary>
        /// Every method replaces obj_db and ds with its own instances, so these fields only hold
        /// values within one request.
        /// </summary>
        Database obj_db = new Database();
        string PageName = "PER_ABS_ATTENDANCE_TYPES.aspx";

        SqlParameter[] spParams;
        DataSet ds;

        protected Panel main_pnl;
        protected Button btnSave;
        protected HtmlAnchor aCancel;
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected DropDownList ddl_BUSINESS_GROUP_ID;
        protected RequiredFieldValidator req_ddl_BUSINESS_GROUP_ID;
        protected TextBox txt_NAME;
        protected HiddenField hid_ABSENCE_ATTENDANCE_TYPE_ID;
        protected RequiredFieldValidator Req_txt_NAME;
        protected DropDownList ddl_ABSENCE_CATEGORY;
        protected RadioButton rdo_allow_absence_yes;
        protected RadioButton rdo_allow_absence_no;
        protected DropDownList ddl_ELEMENT_TYPE_ID;
        protected DropDownList ddl_INPUT_VALUE_ID;
        protected RadioButtonList rdo_uom;
        protected RadioButtonList rdo_balance;
        protected TextBox txt_EFFECTIVE_START_DATE;
        protected RequiredFieldValidator Req_txt_EFFECTIVE_START_DATE;
        protected TextBox txt_EFFECTIVE_END_DATE;
        protected Repeater add_info;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The session user and login ids become parameters on every save, so a request
                // without them is sent to the login page.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }

                if (!IsPostBack)
                {
                    // The lists are bound before get_all because get_all selects stored values in
                    // them. A value missing from a list makes ASP.NET throw, and get_all's catch
                    // reports that error.
                    bind_element();
                    bind_Category();
                    bind_businessGroup();
                    bind_uom();
                    bind_balance();
                    string str = "Index.aspx";
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + str + "'");
                    if (Request.QueryString["id"] != null)
                    {
                        // The id arrives from the list page through Global.Encrypt and is stored
                        // decoded. From here on the hidden field, not the query string, identifies
                        // the record across postbacks.
                        hid_ABSENCE_ATTENDANCE_TYPE_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());

                        get_all();
                    }
                    // This also runs for new records; with an empty hidden id, get_add_fields
                    // reads attribute values for id '0'.
                    get_add_fields();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text ="Application Error :" +  ex.Message;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {


                // Only the hidden id tells insert and update apart. After a successful insert it
                // holds whatever the procedure returned, so a later save on the same page runs as
                // an update when that value is non-empty.
                if (string.IsNullOrEmpty(hid_ABSENCE_ATTENDANCE_TYPE_ID.Value))
                {
                    // If DML throws, it has already shown the error and rethrown, so the success
                    // message below is skipped.
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;


                }
                else if (!string.IsNullOrEmpty(hid_ABSENCE_ATTENDANCE_TYPE_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
            finally
            {
                // DML rewrote both date boxes from day-month-year to year-month-day for the
                // database. This turns them back so the user sees the form they typed, whether the
                // save succeeded or failed.
                txt_EFFECTIVE_START_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_END_DATE.Text);
            }

        }

        private void DML(string DML_Type)
        {
            try
            {
                // The conversion writes back into the text boxes rather than into locals, which is
                // why btnSave_Click restores them in its finally block.
                txt_EFFECTIVE_START_DATE.Text= Global.DMYtoYMD(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_END_DATE.Text);
#region PER_ABS_ATTENDANCE_TYPES
                obj_db = new Database();
                spParams = new SqlParameter[26];
                ds = new DataSet();
                // The same 26 parameters serve insert and update here and delete on the list page;
                // only @DML_TYPE ('I' or 'U' here) changes what the procedure does.
                spParams[0] = obj_db.dbParameter("@ABSENCE_ATTENDANCE_TYPE_ID", hid_ABSENCE_ATTENDANCE_TYPE_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@INPUT_VALUE_ID", ddl_INPUT_VALUE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@NAME", txt_NAME.Text, "String", "In");
                spParams[4] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[5] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");
                spParams[6] = obj_db.dbParameter("@ABSENCE_CATEGORY", ddl_ABSENCE_CATEGORY.SelectedValue.ToString(), "String", "In");
                spParams[7] = obj_db.dbParameter("@COMMENTS","", "String", "In");
                // The unit list fills both @HOURS_OR_DAYS and @VALUE_UOM, so the two are always
                // sent equal.
                spParams[8] = obj_db.dbParameter("@HOURS_OR_DAYS", rdo_uom.SelectedValue.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@INCREASING_OR_DECREASING_FLAG", rdo_balance.SelectedValue.ToString(), "String", "In");
                spParams[10] = obj_db.dbParameter("@ELEMENT_TYPE_ID", ddl_ELEMENT_TYPE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@VALUE_UOM", rdo_uom.SelectedValue.ToString(), "String", "In");
                spParams[12] = obj_db.dbParameter("@USER_ROLE", "", "String", "In");
                spParams[13] = obj_db.dbParameter("@ASSIGNMENT_STATUS_TYPE_ID", "0", "Int32", "In");
                spParams[14] = obj_db.dbParameter("@ADVANCE_PAY", "", "String", "In");
                // Any state other than the Yes button checked, including neither button checked,
                // sends 'N'.
                spParams[15] = obj_db.dbParameter("@ABSENCE_OVERLAP_FLAG", rdo_allow_absence_yes.Checked ? "Y" : "N", "String", "In");
                // Attribute values come from the repeater built by get_add_fields; a field with no
                // matching repeater row sends an empty string.
                spParams[16] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[17] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[18] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[19] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[20] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                spParams[21] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[22] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[23] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[24] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[25] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                // The 25 is the position of @POUT in the array. The string returned replaces the
                // hidden id, which is what turns a first insert into later updates.
                hid_ABSENCE_ATTENDANCE_TYPE_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_ABS_ATTENDANCE_TYPES", spParams, Convert.ToDouble(25));
#endregion


            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Rethrowing lets btnSave_Click skip its success message; its own catch then sets
                // the same label again.
                throw;
            }
        }


        
      

        /// <summary>
        /// Searches the repeater items in order for the one whose hidden field name equals field
        /// and returns that item's text box value. No match gives an empty string. An exception,
        /// such as an item without those controls, writes the label and returns null.
        /// </summary>
        private string get_rptr_field_value(string field)
        {
            try
            {
                string value = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {

                        value = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return value;

                    }
                }


                return value;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;

            }

        }
        #region Fill_Methods

        private void get_all()
        {

            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // The decoded id is sent as a string, where the list page sends '%', and only the
                // first row returned is read.
                spParams[0] = obj_db.dbParameter("@ABSENCE_ATTENDANCE_TYPE_ID", hid_ABSENCE_ATTENDANCE_TYPE_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_ABS_ATTENDANCE_TYPES", spParams);
                // Tables[0] is read without checking the table count, so a result with no tables
                // throws and ends in the catch below.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    txt_NAME.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                    txt_EFFECTIVE_START_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txt_EFFECTIVE_END_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                    ddl_ABSENCE_CATEGORY.SelectedValue = ds.Tables[0].Rows[0]["ABSENCE_CATEGORY"].ToString();
                    rdo_uom.SelectedValue = ds.Tables[0].Rows[0]["HOURS_OR_DAYS"].ToString();
                    rdo_balance.SelectedValue = ds.Tables[0].Rows[0]["INCREASING_OR_DECREASING_FLAG"].ToString();
                    // The element must be selected before bind_input_value, which reads
                    // ddl_ELEMENT_TYPE_ID.SelectedValue to choose which input values to list.
                    ddl_ELEMENT_TYPE_ID.SelectedValue = ds.Tables[0].Rows[0]["ELEMENT_TYPE_ID"].ToString();
                    // A stored flag other than Y or N leaves both radio buttons unchecked, and DML
                    // would then save 'N'.
                    rdo_allow_absence_yes.Checked = (ds.Tables[0].Rows[0]["ABSENCE_OVERLAP_FLAG"].ToString() == "Y") ? true : false;
                    rdo_allow_absence_no.Checked = (ds.Tables[0].Rows[0]["ABSENCE_OVERLAP_FLAG"].ToString() == "N") ? true : false;
                    // bind_input_value refills ds, so the loaded row is read before it
                    string input_value_id = ds.Tables[0].Rows[0]["INPUT_VALUE_ID"].ToString();
                    bind_input_value();
                    ddl_INPUT_VALUE_ID.SelectedValue = input_value_id;
                }

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Fixed unit choices. Stored HOURS_OR_DAYS values must be H, D or N for get_all to select
        /// them, since any other value makes the SelectedValue assignment throw.
        /// </summary>
        private void bind_uom()
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("display", typeof(string)));
                dt.Columns.Add(new DataColumn("value", typeof(string)));
                DataRow dr = null;
                dr = dt.NewRow();
                dr["display"] = "Hours";
                dr["value"] = "H";
                dt.Rows.Add(dr);
                dr = dt.NewRow();
                dr["display"] = "Days";
                dr["value"] = "D";
                dt.Rows.Add(dr);
                dr = dt.NewRow();
                dr["display"] = "None";
                dr["value"] = "N";
                dt.Rows.Add(dr);
                rdo_uom.DataValueField = "value";
                rdo_uom.DataTextField = "display";
                rdo_uom.DataSource = dt;
                rdo_uom.DataBind();

            }
            catch (Exception ex)
            {

                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Fixed balance choices I, D and N, which get_all matches against
        /// INCREASING_OR_DECREASING_FLAG in the same way.
        /// </summary>
        private void bind_balance()
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("display", typeof(string)));
                dt.Columns.Add(new DataColumn("value", typeof(string)));
                DataRow dr = null;
                dr = dt.NewRow();
                dr["display"] = "Increasing";
                dr["value"] = "I";
                dt.Rows.Add(dr);
                dr = dt.NewRow();
                dr["display"] = "Decreasing";
                dr["value"] = "D";
                dt.Rows.Add(dr);
                dr = dt.NewRow();
                dr["display"] = "None";
                dr["value"] = "N";
                dt.Rows.Add(dr);
                rdo_balance.DataValueField = "value";
                rdo_balance.DataTextField = "display";
                rdo_balance.DataSource = dt;
                rdo_balance.DataBind();

            }
            catch (Exception ex)
            {

                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :"+ex.Message;
            }
        }

        private void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();
                // Single quotes in the user id are doubled before it is placed inside the literal.
                // The function's result must have id and desc columns for the binding below.
                string st = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString().Replace("'", "''") + "','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(st);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    // The placeholder is inserted after DataBind with an empty value, so it sits
                    // first and an unchosen list posts an empty value.
                    ListItem lt = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, lt);
                }
                else
                {
                    // With no rows the list holds this item, whose value is also empty.
                    ListItem lt = new ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, lt);
                }
            }
            catch (Exception err)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = err.Message;
            }
        }

        private void bind_Category()
        {

            try
            {
                obj_db = new Database();

                spParams = new SqlParameter[1];
                // ABS_CATEGORY selects which lookup list the procedure returns. The result follows
                // the same id/desc and placeholder pattern as the business groups.
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "ABS_CATEGORY", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ABSENCE_CATEGORY.DataValueField = "id";
                    ddl_ABSENCE_CATEGORY.DataTextField = "desc";
                    ddl_ABSENCE_CATEGORY.DataSource = ds.Tables[0];
                    ddl_ABSENCE_CATEGORY.DataBind();
                    ListItem lt = new ListItem("---- Select ----", "");
                    ddl_ABSENCE_CATEGORY.Items.Insert(0, lt);
                }
                else
                {
                    ListItem lt = new ListItem("No Data Found.", "");
                    ddl_ABSENCE_CATEGORY.Items.Insert(0, lt);
                }
            }
            
            catch (Exception err)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = err.Message;
            }
        }

        private void bind_element()
        {

            try
            {
                // The aliases match the id and desc field names that every list on this page binds
                // to.
                string stmt = "SELECT ELEMENT_TYPE_ID as id, REPORTING_NAME as [desc] " + 
                 "FROM PAY_ELEMENT_TYPES ";
                obj_db = new Database();
                ds = obj_db.Local_GetDataSet(stmt);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ELEMENT_TYPE_ID.DataValueField = "id";
                    ddl_ELEMENT_TYPE_ID.DataTextField = "desc";
                    ddl_ELEMENT_TYPE_ID.DataSource = ds.Tables[0];
                    ddl_ELEMENT_TYPE_ID.DataBind();
                    ListItem lt = new ListItem("---- Select ----", "");
                    ddl_ELEMENT_TYPE_ID.Items.Insert(0, lt);
                }
                else
                {
                    ListItem lt = new ListItem("No Data Found.", "");
                    ddl_ELEMENT_TYPE_ID.Items.Insert(0, lt);
                }
            }
            catch (Exception err)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = err.Message;
            }
        }

        private void bind_input_value()
        {

            try
            {
                int element_type_id;
                // TryParse leaves 0 when the placeholder or nothing is selected, so the query then
                // asks for element 0. Only an integer ever reaches the SQL text.
                int.TryParse(ddl_ELEMENT_TYPE_ID.SelectedValue, out element_type_id);
                string stmt = "select INPUT_VALUE_ID as id , NAME as [desc] from PAY_INPUT_VALUES where ELEMENT_TYPE_ID = " + element_type_id + " ";
                obj_db = new Database();
                ds = obj_db.Local_GetDataSet(stmt);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_INPUT_VALUE_ID.DataValueField = "id";
                    ddl_INPUT_VALUE_ID.DataTextField = "desc";
                    ddl_INPUT_VALUE_ID.DataSource = ds.Tables[0];
                    ddl_INPUT_VALUE_ID.DataBind();
                    ListItem lt = new ListItem("---- Select ----", "");
                    ddl_INPUT_VALUE_ID.Items.Insert(0, lt);
                }
                else
                {
                    ListItem lt = new ListItem("No Data Found.", "");
                    ddl_INPUT_VALUE_ID.Items.Insert(0, lt);
                }
            }
            catch (Exception err)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = err.Message;
            }
        }


      

        /// <summary>
        /// Loads the extra attribute fields defined for the table, with the current value of each.
        /// SP_BIND_ADD_FIELD lists the fields, with a COL_NAME column and a writable value column.
        /// For each row a scalar query reads that column for the current record. The table is then
        /// bound to add_info, whose items get_rptr_field_value reads back when saving.
        /// </summary>
        private void get_add_fields()
        {

            try
            {
                string qry_ss = "";
                string tablename = "PER_ABS_ATTENDANCE_TYPES";
                // A new record has no id yet, so the attribute columns are read for id '0' and
                // take whatever that row holds, if any.
                String whr_clause = " WHERE ABSENCE_ATTENDANCE_TYPE_ID = '0'";
                if (!string.IsNullOrEmpty(hid_ABSENCE_ATTENDANCE_TYPE_ID.Value))
                {

                    whr_clause = " WHERE ABSENCE_ATTENDANCE_TYPE_ID = '" + hid_ABSENCE_ATTENDANCE_TYPE_ID.Value.Replace("'", "''") + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", tablename, "String", "In");


                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);


                #region Columnvalue
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // One query runs per field row, each selecting the single column named by
                    // COL_NAME.
                    qry_ss = "SELECT " + dr["COL_NAME"].ToString() + " as col_value FROM " + tablename + whr_clause;

                    dr["value"] = obj_db.ExecuteScalar(qry_ss);

                }
                #endregion



                // With no field rows the repeater is not bound, so get_rptr_field_value finds
                // nothing and returns empty strings.
                if (ds.Tables[0].Rows.Count > 0)
                {

                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();

                }


                obj_db = null;
                ds = null;

            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        #endregion

        #region events

        /// <summary>
        /// Rebinding replaces the input value choices with those of the newly chosen element, so
        /// any input value picked earlier has to be chosen again.
        /// </summary>
        protected void ddl_ELEMENT_TYPE_ID_SelectedIndexChanged(object sender, EventArgs e)
        {
            bind_input_value();
        }
        #endregion
    }

}
