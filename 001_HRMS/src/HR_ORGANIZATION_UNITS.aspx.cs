/*
 * Runs a page for creating and editing one organization unit. On first load it fills the lookup
 * dropdowns, loads an existing record when an encrypted id arrives in the query string, and binds
 * three repeaters of configurable fields whose columns and value sets come from stored procedures.
 * On save it first writes the cost allocation keyflex row through DML_Costing, whose returned id
 * lands in hid_cost. It then writes the unit through DML, which reads hid_cost and stores the
 * returned unit id in hid_ORGANIZATION_ID. Those two hidden fields tie the steps together,
 * deciding insert versus update and which rows the repeaters read values from.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Globalization;

namespace HRMS
{
    public partial class HR_ORGANIZATION_UNITS : System.Web.UI.Page
    {
        /// <summary>
        /// Each data method replaces this with a fresh Database before use, and the repeater
        /// loaders set it to null when done, so no method relies on an instance left behind by
        /// another.
        /// </summary>
        Database obj_db = new Database();
        private string PageName = "HR_ORGANIZATION_UNITS.aspx";

        /// <summary>
        /// Shared scratch fields: every data method assigns its own parameter array and result set
        /// before reading them, so nothing is carried from one method to the next.
        /// </summary>
        SqlParameter[] spParams;
        DataSet ds;
        DateTime dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both session keys are required, because u_id and s_id are sent as the audit user
                // and login ids in DML and DML_Costing and passed to the user-scoped functions; a
                // request without them is sent to the login page.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }

                // The system date must come back exactly as yyyy-MM-dd; any other shape throws and
                // is reported in the error panel.
                dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", CultureInfo.InvariantCulture);

                // Everything below runs only on the first request; on postbacks the controls and
                // repeater rows are rebuilt from view state, which is what the repeater lookups
                // read during save.
                if (!IsPostBack)
                {
                    // Users cannot type the location code; it and hid_location_id are filled only
                    // through the picker opened by btn_lov_loc_Click.
                    txt_locationCode.Attributes.Add("Readonly", "Readonly");

                    // Defaults the start date to the system date in day-month-year form, the form
                    // DML later converts with Global.DMYtoYMD.
                    Txtfdate.Text = dt.ToString("dd-MM-yyyy");
                    bind_balance_account();

                    // The dropdowns are filled before get_all runs, so the SelectedValue
                    // assignments it makes have items to match.
                    bind_businessGroup();
                    bind_type();
                    bind_grp();

                    string back_url = "Index.aspx";
                    // The cancel anchor navigates to Index.aspx on the client without posting
                    // back.
                    this.aCancel.Attributes.Add("onclick", "return document.location.href='" + back_url.ToString() + "'");

                    if ((Request.QueryString["id"] != null))
                    {
                        // The id travels encrypted in the URL. Its decrypted form is kept in the
                        // hidden field, which get_all and the repeater loaders read and which
                        // marks the page as editing an existing unit.
                        hid_ORGANIZATION_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }


                    // These must run after get_all, because they read hid_ORGANIZATION_ID and
                    // hid_cost to decide which row each field's current value comes from; for a
                    // new unit the id is empty and they query ORGANIZATION_ID '0'.
                    get_add_fields(); get_add_fields_Cost(); get_add_fields_Bal();


                }
            }
            catch (Exception ex)
            {
                // A failure during load is shown in the error panel instead of propagating, so the
                // page still renders with whatever was bound before the exception.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Sends the whole unit to Sp_DML_HR_ORGANIZATION_UNITS with DML_Type "I" or "U". The date
        /// textboxes are converted to year-month-day in place before the parameters read them, and
        /// btnSave_Click converts them back afterwards. Exceptions are caught here and only raise
        /// diverrorMessage, which the caller checks.
        /// </summary>
        private void DML(string DML_Type)
        {
            try
            {
                Txtfdate.Text = Global.DMYtoYMD(Txtfdate.Text);
                Txttdate.Text = Global.DMYtoYMD(Txttdate.Text);

                obj_db = new Database();
                // The array must hold exactly 42 entries, one per procedure parameter, and @POUT
                // must stay at index 41 because that index is passed to
                // ExecuteSP_GetReturnStringVal below.
                spParams = new SqlParameter[42];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@ORGANIZATION_ID", hid_ORGANIZATION_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@NAME", txt_NAME.Text, "String", "In");
                spParams[2] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                // hid_cost holds the keyflex id that DML_Costing returned moments earlier in the
                // same save; that call order is what links the unit to its cost row.
                spParams[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", hid_cost.Value, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@LOCATION_ID", hid_location_id.Value.ToString(), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@DATE_FROM", Txtfdate.Text, "DateTime", "In");
                spParams[6] = obj_db.dbParameter("@DATE_TO", Txttdate.Text, "DateTime", "In");
                spParams[7] = obj_db.dbParameter("@COMMENTS", txt_COMMENTS.Text, "String", "In");
                spParams[8] = obj_db.dbParameter("@INTERNAL_EXTERNAL_FLAG", ddl_INTERNAL_EXTERNAL_FLAG.SelectedValue.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@INTERNAL_ADDRESS_LINE", txt_INTERNAL_ADDRESS_LINE.Text, "String", "In");
                spParams[10] = obj_db.dbParameter("@TYPE", ddl_TYPE.SelectedValue.ToString(), "String", "In");

                //Additional Information.
                spParams[11] = obj_db.dbParameter("@ATTRIBUTE1", ddl_grp.SelectedValue, "String", "In");
                // Attributes 2 to 5 come from the add_info text boxes, matched by exact,
                // case-sensitive field name; a name with no matching row is sent as an empty
                // string.
                spParams[12] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[13] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[14] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[15] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");


                //cost Information.
                spParams[16] = obj_db.dbParameter("@segment1", get_cost_rptr_field_value("SEGMENT1"), "String", "In");
                // Segments 1 to 10 come from the selected values in rpt_cost and segments 11 to 20
                // from rpt_bal; a segment with no repeater row is sent as an empty string.
                spParams[17] = obj_db.dbParameter("@segment2", get_cost_rptr_field_value("SEGMENT2"), "String", "In");
                spParams[18] = obj_db.dbParameter("@segment3", get_cost_rptr_field_value("SEGMENT3"), "String", "In");
                spParams[19] = obj_db.dbParameter("@segment4", get_cost_rptr_field_value("SEGMENT4"), "String", "In");
                spParams[20] = obj_db.dbParameter("@segment5", get_cost_rptr_field_value("SEGMENT5"), "String", "In");
                spParams[21] = obj_db.dbParameter("@segment6", get_cost_rptr_field_value("SEGMENT6"), "String", "In");
                spParams[22] = obj_db.dbParameter("@segment7", get_cost_rptr_field_value("SEGMENT7"), "String", "In");
                spParams[23] = obj_db.dbParameter("@segment8", get_cost_rptr_field_value("SEGMENT8"), "String", "In");
                spParams[24] = obj_db.dbParameter("@segment9", get_cost_rptr_field_value("SEGMENT9"), "String", "In");
                spParams[25] = obj_db.dbParameter("@segment10", get_cost_rptr_field_value("SEGMENT10"), "String", "In");

                //Balance Account Information
                spParams[26] = obj_db.dbParameter("@segment11", get_bal_rptr_field_value("SEGMENT11"), "String", "In");
                spParams[27] = obj_db.dbParameter("@segment12", get_bal_rptr_field_value("SEGMENT12"), "String", "In");
                spParams[28] = obj_db.dbParameter("@segment13", get_bal_rptr_field_value("SEGMENT13"), "String", "In");
                spParams[29] = obj_db.dbParameter("@segment14", get_bal_rptr_field_value("SEGMENT14"), "String", "In");
                spParams[30] = obj_db.dbParameter("@segment15", get_bal_rptr_field_value("SEGMENT15"), "String", "In");

                spParams[31] = obj_db.dbParameter("@segment16", get_bal_rptr_field_value("SEGMENT16"), "String", "In");
                spParams[32] = obj_db.dbParameter("@segment17", get_bal_rptr_field_value("SEGMENT17"), "String", "In");
                spParams[33] = obj_db.dbParameter("@segment18", get_bal_rptr_field_value("SEGMENT18"), "String", "In");
                spParams[34] = obj_db.dbParameter("@segment19", get_bal_rptr_field_value("SEGMENT19"), "String", "In");
                spParams[35] = obj_db.dbParameter("@segment20", get_bal_rptr_field_value("SEGMENT20"), "String", "In");
               
                
                spParams[36] = obj_db.dbParameter("@balance_account", "", "String", "In");
                // u_id fills both the updater and creator parameters, so the procedure receives
                // the same user whether it inserts or updates.
                spParams[37] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[38] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[39] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[40] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[41] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                // The returned string replaces hid_ORGANIZATION_ID, so after a first insert the
                // next Save on this page finds a non-empty id and takes the update branch.
                hid_ORGANIZATION_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_HR_ORGANIZATION_UNITS", spParams, 41);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Writes the cost allocation keyflex row holding the segments picked in both repeaters and
        /// stores the returned id in hid_cost. It has no handler of its own, so a failure
        /// propagates to btnSave_Click, which then skips DML. Field names are lower case here, but
        /// the repeater lookups ignore case, so they match the same rows DML reads.
        /// </summary>
        private void DML_Costing(string dml_type)
        {
            obj_db = new Database();
            spParams = new SqlParameter[42];

            spParams[0] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", hid_cost.Value, "Int32", "In");
            // The summary, enabled and active-date columns get fixed values; only the id, the
            // twenty segments and the audit columns carry data from the page.
            spParams[1] = obj_db.dbParameter("@CONCATENATED_SEGMENTS", "0", "String", "In");
            spParams[2] = obj_db.dbParameter("@ID_FLEX_NUM", "0", "Int32", "In");
            spParams[3] = obj_db.dbParameter("@SUMMARY_FLAG", "0", "String", "In");
            spParams[4] = obj_db.dbParameter("@ENABLED_FLAG", "0", "String", "In");
            spParams[5] = obj_db.dbParameter("@START_DATETIME_ACTIVE", "", "DateTime", "In");
            spParams[6] = obj_db.dbParameter("@END_DATETIME_ACTIVE", "", "DateTime", "In");

            //COST Columns
            spParams[7] = obj_db.dbParameter("@SEGMENT1", get_cost_rptr_field_value("segment1"), "String", "In");
            spParams[8] = obj_db.dbParameter("@SEGMENT2", get_cost_rptr_field_value("segment2"), "String", "In");
            spParams[9] = obj_db.dbParameter("@SEGMENT3", get_cost_rptr_field_value("segment3"), "String", "In");
            spParams[10] = obj_db.dbParameter("@SEGMENT4", get_cost_rptr_field_value("segment4"), "String", "In");
            spParams[11] = obj_db.dbParameter("@SEGMENT5", get_cost_rptr_field_value("segment5"), "String", "In");
            spParams[12] = obj_db.dbParameter("@SEGMENT6", get_cost_rptr_field_value("segment6"), "String", "In");
            spParams[13] = obj_db.dbParameter("@SEGMENT7", get_cost_rptr_field_value("segment7"), "String", "In");
            spParams[14] = obj_db.dbParameter("@SEGMENT8", get_cost_rptr_field_value("segment8"), "String", "In");
            spParams[15] = obj_db.dbParameter("@SEGMENT9", get_cost_rptr_field_value("segment9"), "String", "In");
            spParams[16] = obj_db.dbParameter("@SEGMENT10", get_cost_rptr_field_value("segment10"), "String", "In");

            //BALANCE ACCOUNT COLUMNS

            spParams[17] = obj_db.dbParameter("@SEGMENT11", get_bal_rptr_field_value("segment11"), "String", "In");
            spParams[18] = obj_db.dbParameter("@SEGMENT12", get_bal_rptr_field_value("segment12"), "String", "In");
            spParams[19] = obj_db.dbParameter("@SEGMENT13", get_bal_rptr_field_value("segment13"), "String", "In");
            spParams[20] = obj_db.dbParameter("@SEGMENT14", get_bal_rptr_field_value("segment14"), "String", "In");
            spParams[21] = obj_db.dbParameter("@SEGMENT15", get_bal_rptr_field_value("segment15"), "String", "In");
            spParams[22] = obj_db.dbParameter("@SEGMENT16", get_bal_rptr_field_value("segment16"), "String", "In");
            spParams[23] = obj_db.dbParameter("@SEGMENT17", get_bal_rptr_field_value("segment17"), "String", "In");
            spParams[24] = obj_db.dbParameter("@SEGMENT18", get_bal_rptr_field_value("segment18"), "String", "In");
            spParams[25] = obj_db.dbParameter("@SEGMENT19", get_bal_rptr_field_value("segment19"), "String", "In");
            spParams[26] = obj_db.dbParameter("@SEGMENT20", get_bal_rptr_field_value("segment20"), "String", "In");

            //Null

            spParams[27] = obj_db.dbParameter("@SEGMENT21", "", "String", "In");
            spParams[28] = obj_db.dbParameter("@SEGMENT22", "", "String", "In");
            spParams[29] = obj_db.dbParameter("@SEGMENT23", "", "String", "In");
            spParams[30] = obj_db.dbParameter("@SEGMENT24", "", "String", "In");
            spParams[31] = obj_db.dbParameter("@SEGMENT25", "", "String", "In");
            spParams[32] = obj_db.dbParameter("@SEGMENT26", "", "String", "In");
            spParams[33] = obj_db.dbParameter("@SEGMENT27", "", "String", "In");
            spParams[34] = obj_db.dbParameter("@SEGMENT28", "", "String", "In");
            spParams[35] = obj_db.dbParameter("@SEGMENT29", "", "String", "In");
            spParams[36] = obj_db.dbParameter("@SEGMENT30", "", "String", "In");

            spParams[37] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[38] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[39] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");

            // Unlike in DML, @POUT sits at index 40 and @DML_TYPE at 41. The 40 passed below must
            // follow @POUT if parameters are reordered.
            spParams[40] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParams[41] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");

            // For an insert this is the new keyflex id, which DML reads straight afterwards as
            // @COST_ALLOCATION_KEYFLEX_ID.
            hid_cost.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_PAY_COST_ALLOCATION_KEYFLEX", spParams, 40);
        }


        protected void btnSave_Click(object sender, EventArgs e)
        {

            try
            {
                // Cleared first so that diverrorMessage afterwards reflects only failures inside
                // this save; the success panel is shown as its negation.
                diverrorMessage.Visible = false;
                // A new unit has neither a hidden id nor a query-string id. Both rows are
                // inserted, cost first so that DML can reference hid_cost.
                if ((hid_ORGANIZATION_ID.Value == "" && Request.QueryString["id"] == null))
                {
                    DML_Costing("I");
                    DML("I");
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.save_msg;
                }
                else if ((hid_ORGANIZATION_ID.Value != "" || Request.QueryString["id"] != null))
                {
                    // While editing, a unit without a cost row yet, shown by an empty or "0"
                    // hid_cost, gets one inserted; otherwise the existing keyflex row is updated.
                    // The unit itself is always updated in this branch.
                    if (hid_cost.Value == "" || hid_cost.Value == "0")
                    {
                        DML_Costing("I");
                    }
                    else
                    {
                        DML_Costing("U");
                    }

                    DML("U");
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.update_msg;
                }
                // DML left the dates in year-month-day form, and they are turned back into
                // day-month-year for display. If DML_Costing threw, DML never converted them and
                // the catch skips this step too, so the textboxes stay in one consistent form
                // either way.
                Txtfdate.Text = Global.YMDtoDMY(Txtfdate.Text);
                Txttdate.Text = Global.YMDtoDMY(Txttdate.Text);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// For each data row (header, footer and separator rows are skipped), fills the row's
        /// dropdown from the value set named in hid_vs_name, then selects the stored value from
        /// hid_value. The dropdown must be bound first. Its first item has the value "", so an
        /// empty stored value selects that item.
        /// </summary>
        protected void rpt_cost_OnItemDataBound(Object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem))
            {
                bind_cost_rpt_dropdoown((DropDownList)e.Item.FindControl("ddl_r_value"), ((HiddenField)e.Item.FindControl("hid_vs_name")).Value.ToString());
                ((DropDownList)e.Item.FindControl("ddl_r_value")).SelectedValue = ((HiddenField)e.Item.FindControl("hid_value")).Value.ToString();
            }
        }

        /// <summary>
        /// Works like rpt_cost_OnItemDataBound for the balance repeater, using its b-prefixed
        /// control ids and the same dropdown binder.
        /// </summary>
        protected void rpt_bal_OnItemDataBound(Object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem))
            {
                bind_cost_rpt_dropdoown((DropDownList)e.Item.FindControl("ddl_br_value"), ((HiddenField)e.Item.FindControl("hid_b_vs_name")).Value.ToString());
                ((DropDownList)(e.Item.FindControl("ddl_br_value"))).SelectedValue = ((HiddenField)e.Item.FindControl("hid_b_value")).Value.ToString();
            }
        }


        /// <summary>
        /// Scans rpt_cost for the first row whose hid_field_name equals field ignoring case and
        /// returns that row's selected dropdown value; "segment3" matches a row named "SEGMENT3".
        /// No match returns "". An exception writes its message to lblerrorMessage without showing
        /// the panel and returns null.
        /// </summary>
        private string get_cost_rptr_field_value(string field)
        {
            try
            {
                String value = "";
                for (int i = 0; i < rpt_cost.Items.Count; i++)
                {
                    if (((HiddenField)(rpt_cost.Items[i].FindControl("hid_field_name"))).Value.ToUpper() == field.ToUpper())
                    {
                        value = ((DropDownList)rpt_cost.Items[i].FindControl("ddl_r_value")).SelectedValue.ToString();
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


        /// <summary>
        /// Does the same lookup over rpt_bal, using hid_b_field_name and ddl_br_value.
        /// </summary>
        private string get_bal_rptr_field_value(string field)
        {
            try
            {
                String value = "";
                for (int i = 0; i < rpt_bal.Items.Count; i++)
                {
                    if (((HiddenField)(rpt_bal.Items[i].FindControl("hid_b_field_name"))).Value.ToUpper() == field.ToUpper())
                    {
                        value = ((DropDownList)rpt_bal.Items[i].FindControl("ddl_br_value")).SelectedValue.ToString();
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



        /// <summary>
        /// Loads the cost segment definitions from SP_BIND_ADD_FIELD_COST, one row per column, and
        /// fills each row's value column by a scalar query before binding the rows to rpt_cost.
        /// With hid_cost set, the values come from that keyflex row; otherwise they come from
        /// HR_ORGANIZATION_UNITS for the current unit, or for ORGANIZATION_ID '0' when there is
        /// none.
        /// </summary>
        private void get_add_fields_Cost()
        {
            try
            {
                String value = "";

                String org_table = "HR_ORGANIZATION_UNITS";
                String Whereorg_table = " where ORGANIZATION_ID ='0'";

                if (!string.IsNullOrEmpty(hid_ORGANIZATION_ID.Value))
                {
                    // Single quotes in the id are doubled so the value stays inside the quoted
                    // literal; an id of 15 gives " where ORGANIZATION_ID = '15'".
                    Whereorg_table = " where ORGANIZATION_ID = '" + hid_ORGANIZATION_ID.Value.Replace("'", "''") + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@Table", org_table, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD_COST", spParams);

                if ((hid_cost.Value != ""))
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // COL_NAME becomes the selected column, so each definition row costs one
                        // database round trip.
                        value = "Select " + dr["COL_NAME"].ToString() + " as col_value FROM SYS_PAY_COST_ALLOCATION_KEYFLEX where COST_ALLOCATION_KEYFLEX_ID='" + hid_cost.Value.Replace("'", "''") + "'";
                        dr["value"] = obj_db.ExecuteScalar(value);
                    }

                }
                else
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        value = "Select " + dr["COL_NAME"].ToString() + " as col_value FROM " + org_table + (Whereorg_table);
                        dr["value"] = obj_db.ExecuteScalar(value);
                    }

                }

                // With no definition rows the repeater is not bound, keeps whatever it held, and
                // rpt_cost_OnItemDataBound never runs.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_cost.DataSource = ds.Tables[0];
                    rpt_cost.DataBind();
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


        /// <summary>
        /// Follows the same flow for rpt_bal through SP_BIND_ADD_FIELD_BALN. The result columns are
        /// named COL_NAMEE and valuee, and values are always read from HR_ORGANIZATION_UNITS for
        /// the current unit, never from the keyflex row in hid_cost.
        /// </summary>
        private void get_add_fields_Bal()
        {
            try
            {
                String value = "";

                String org_table = "HR_ORGANIZATION_UNITS";
                String Whereorg_table = " WHERE ORGANIZATION_ID = '0'";

                if (!string.IsNullOrEmpty(hid_ORGANIZATION_ID.Value))
                {
                    Whereorg_table = " WHERE ORGANIZATION_ID = '" + hid_ORGANIZATION_ID.Value.Replace("'", "''") + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", org_table, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD_BALN", spParams);
               
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    value = "SELECT " + dr["COL_NAMEE"].ToString() + " as col_value FROM " + org_table + (Whereorg_table);
                    dr["valuee"] = obj_db.ExecuteScalar(value);
                }

                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_bal.DataSource = ds.Tables[0];
                    rpt_bal.DataBind();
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

        /// <summary>
        /// Fills a repeater row's dropdown from SP_BIND_VS_DTL for the given value set, with id as
        /// value and desc as text. The "--- Select ---" item is inserted after binding because
        /// DataBind replaces existing items. An empty result leaves only "No Data Found.", also
        /// with value "". Both repeaters use this method.
        /// </summary>
        private void bind_cost_rpt_dropdoown(DropDownList ddl, String value_set)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@VS_NAME", value_set, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_VS_DTL", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl.DataValueField = "id";
                    ddl.DataTextField = "desc";
                    ddl.DataSource = ds.Tables[0];
                    ddl.DataBind();
                    ListItem li = new ListItem("--- Select ---", "");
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
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        private void bind_balance_account()
        {
            try
            {
                obj_db = new Database();
                string strQuery = "select concatenated_segments as id , Alias_name as [desc]  from FND_SHORTHAND_FLEX_ALIASES";
                // This local DataSet hides the page's ds field, so the shared field is not changed
                // here.
                DataSet ds = new DataSet();
                ds = obj_db.Local_GetDataSet(strQuery);

                if (ds.Tables[0].Rows.Count <= 0)
                {
                    ListItem li = new ListItem("No Data Found.", "");
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }



        /// <summary>
        /// Returns the text typed in the txt_r_value box of the add_info row whose hid_field_name
        /// equals field exactly, case included, so callers must pass names like "ATTRIBUTE2" as the
        /// definitions spell them. Returns "" when no row matches and null after an exception.
        /// </summary>
        private string get_rptr_field_value(string field)
        {
            try
            {
                String value = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)(add_info.Items[i].FindControl("hid_field_name"))).Value == field)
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


        /// <summary>
        /// Loads one unit through SP_GET_HR_ORGANIZATION_UNITS and copies the first row into the
        /// form; no row leaves the controls as they were. It also sets hid_cost, which later steers
        /// get_add_fields_Cost and the insert-or-update choice in btnSave_Click. A SelectedValue
        /// with no matching item throws into the catch, leaving the later fields unfilled.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@ORGANIZATION_ID", hid_ORGANIZATION_ID.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_HR_ORGANIZATION_UNITS", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_NAME.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    hid_location_id.Value = ds.Tables[0].Rows[0]["LOCATION_ID"].ToString();
                    txt_locationCode.Text = ds.Tables[0].Rows[0]["LOCATION_CODE"].ToString();
                    txt_locationAddress.Text = ds.Tables[0].Rows[0]["LOCATION_ADDRESS"].ToString();
                    txt_COMMENTS.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString();
                    hid_cost.Value = ds.Tables[0].Rows[0]["COST_ALLOCATION_KEYFLEX_ID"].ToString();
                    ddl_INTERNAL_EXTERNAL_FLAG.SelectedValue = ds.Tables[0].Rows[0]["INTERNAL_EXTERNAL_FLAG"].ToString();
                    txt_INTERNAL_ADDRESS_LINE.Text = ds.Tables[0].Rows[0]["INTERNAL_ADDRESS_LINE"].ToString();
                    ddl_TYPE.SelectedValue = ds.Tables[0].Rows[0]["TYPE"].ToString();
                    Txtfdate.Text = ds.Tables[0].Rows[0]["DATE_FROM"].ToString();
                    Txttdate.Text = ds.Tables[0].Rows[0]["DATE_TO"].ToString();

                    ddl_grp.SelectedValue = ds.Tables[0].Rows[0]["M_GRP"].ToString();

                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }

        }


        /// <summary>
        /// Builds the additional information repeater. SP_BIND_ADD_FIELD lists the attribute
        /// columns of HR_ORGANIZATION_UNITS, and each gets its current value for this unit, or for
        /// ORGANIZATION_ID '0' on a new unit. The rows are then bound to add_info, whose text boxes
        /// get_rptr_field_value reads on save.
        /// </summary>
        private void get_add_fields()
        {
            try
            {
                String value = "";

                String org_table = "HR_ORGANIZATION_UNITS";
                String WhereConfig = " WHERE ORGANIZATION_ID = '0'";

                if (!string.IsNullOrEmpty(hid_ORGANIZATION_ID.Value))
                {
                    WhereConfig = " WHERE ORGANIZATION_ID = '" + hid_ORGANIZATION_ID.Value.Replace("'", "''") + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", org_table, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    value = "SELECT " + dr["COL_NAME"].ToString() + " as col_value FROM " + org_table + (WhereConfig);

                    dr["value"] = obj_db.ExecuteScalar(value);
                }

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

        private void bind_type()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "ORG_TYPE", "String", "In");
                ds = new DataSet();
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_TYPE.DataValueField = "id";
                    ddl_TYPE.DataTextField = "desc";
                    ddl_TYPE.DataSource = ds.Tables[0];
                    ddl_TYPE.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_TYPE.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_TYPE.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Lists only the business groups that FN_GET_BG_USERS returns for the signed-in user and
        /// Global.sysdate, with the same placeholder pattern as bind_type.
        /// </summary>
        private void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();
                string strQuery = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(strQuery);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        private void bind_grp()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                string strQuery = "select distinct FLEX_VALUE_id as id,v.description as [desc] from FND_FLEX_VALUES as v inner join GL_CODE_COMBINATIONS as c on DBO.fn_get_segment_value(c.ACCOUNT_ID,'-',4) = v.FLEX_VALUE";

                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(strQuery);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_grp.DataValueField = "id";
                    ddl_grp.DataTextField = "desc";
                    ddl_grp.DataSource = ds.Tables[0];
                    ddl_grp.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_grp.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_grp.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }


        /// <summary>
        /// Opens the location picker. The user's locations are stored in Session under lov_ds, and
        /// lov_rtn_info maps the client ids of hid_location_id, txt_locationCode and
        /// txt_locationAddress to positions 1, 2 and 3, matching the ID, Name and Address columns.
        /// The query string hands lov.aspx those two session key names.
        /// </summary>
        protected void btn_lov_loc_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            String spJoin = "SELECT location_id As ID , location_code As Name, ADDRESS_LINE_1 +  ADDRESS_LINE_2 + ADDRESS_LINE_3 As Address FROM DBO.FN_GET_LOC_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "')";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(spJoin);

            // With no rows, the Session entries keep their earlier contents, yet the popup below
            // still opens.
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_location_id.ClientID, 1);
                rtn_info.Add(txt_locationCode.ClientID, 2);
                rtn_info.Add(txt_locationAddress.ClientID, 3);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }

            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info".ToString() + "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script is written directly into the response, so the window opens when the
            // browser renders this postback's output.
            Response.Write("<script language=javascript>" + s + "</script>");

        }

    }
}
