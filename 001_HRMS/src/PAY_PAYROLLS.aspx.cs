/*
 * Backs a payroll definition form. It fills the lookup lists and, when the query string carries an
 * id, loads an existing payroll along with its extra attribute fields, cost segments and balance
 * segments. On save it writes three things through stored procedures: the cost allocation key, the
 * payroll row and a run of monthly time periods. hid_PAYROLL_ID carries the payroll id across
 * postbacks, and an empty value means a new payroll; hid_cost carries the cost allocation key id
 * the same way. DML_Costing must run before DML, because DML sends the key id that DML_Costing
 * returns, and DML_d runs last because it needs the payroll id that DML returns. The grid of time
 * periods links to another page for editing and deletes periods in place.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class PAY_PAYROLLS : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by the methods below and reassigned at the start of most of them, so a nested
        /// call replaces whatever the caller had stored here. For example, bind_cost_rpt_dropdoown
        /// runs while get_add_fields_Cost is binding its repeater.
        /// </summary>
        Database obj_db = new Database();
        /// <summary>
        /// Parameter array rebuilt for each procedure call. Its size must match the highest index
        /// filled, because each slot is assigned by index rather than appended.
        /// </summary>
        SqlParameter[] spParams;
        /// <summary>
        /// Last DataSet loaded into the shared field. get_all_dtl and the get_add_fields methods
        /// set it to null when they finish.
        /// </summary>
        DataSet ds;
        string PageName = "PAY_PAYROLLS.aspx";

        /// <summary>
        /// Rejects requests that lack either session value. On the first load it fills the
        /// dropdowns, loads the payroll if an id was passed, and then builds the three repeaters
        /// from that state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both session values are needed later: they are sent as the updating, login and
                // creating user on every write, and u_id also filters the business groups.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    // Response.Redirect ends the request here, so nothing below runs when either
                    // value is missing.
                    Response.Redirect("/Login1.aspx");
                }

                if (!IsPostBack)
                {
                    // The lists are bound before get_all runs, because get_all sets SelectedValue
                    // on them, and a value missing from a list makes that assignment throw.
                    bind_businessGroup();
                    bind_PeriodType();
                    bind_PaymentMethod();
                    bind_CondolidationSet();
                    
                    string url = "Index.aspx";
                    
                    // The cancel anchor navigates to Index.aspx on the client, so no postback is
                    // needed.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + url + "'");
                    if (Request.QueryString["id"] != null)
                    {
                        // From here on, hid_PAYROLL_ID holds the decrypted id. A non-empty value
                        // makes btnSave_Click update rather than insert.
                        hid_PAYROLL_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        
                        get_all();
                        
                    }
                    // These three calls come after get_all because they read hid_PAYROLL_ID for
                    // their WHERE clause, and get_add_fields_Cost also reads hid_cost, which
                    // get_all sets.
                    get_add_fields();
                    get_add_fields_Cost();
                    get_add_fields_Bal();
                    // Keeps the number of years as it was loaded, before the user edits the text
                    // box.
                    hid_noy.Value = txt_NUMBER_OF_YEARS.Text;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Chooses between insert and update from hid_PAYROLL_ID. In both cases it writes the cost
        /// key first, then the payroll, and generates time periods only if the payroll write did
        /// not raise the error panel.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The error panel is hidden first so that the checks below see only errors raised
                // during this save.
                diverrorMessage.Visible = false;
                if (string.IsNullOrEmpty(hid_PAYROLL_ID.Value))
                {
                    // Runs with hid_cost empty and leaves the new key id in hid_cost for DML. If
                    // it throws, control jumps to the catch below and the payroll is not written.
                    DML_Costing("I");
                    // After this call hid_PAYROLL_ID holds the id the procedure returned, which
                    // DML_d uses as the new periods' payroll id.
                    DML("I");
                    // DML_d parses the first period end date as day-month-year, and that form is
                    // guaranteed only after DML has succeeded and get_all has reloaded the fields.
                    if (!diverrorMessage.Visible)
                        DML_d("I");
                    // lblMessage is set either way, but it only shows when no step turned on the
                    // error panel.
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_PAYROLL_ID.Value))
                {
                    // An existing payroll may have no cost allocation key yet. In that case a key
                    // is inserted now, and its id goes to DML in hid_cost.
                    if (hid_cost.Value == "")
                    {
                        DML_Costing("I");
                    }
                    else
                    {
                        DML_Costing("U");
                    }
                    DML("U");
                    if (!diverrorMessage.Visible)
                        DML_d("I");
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.update_msg;
                }
                // DML converts the dates to year-month-day for the procedure. When the save fails
                // before get_all reloads them, this turns them back to day-month-year; reloaded
                // dates are already in that form and stay as they are.
                txt_EFFECTIVE_START_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_END_DATE.Text);
                txt_FIRST_PERIOD_END_DATE.Text = Global.YMDtoDMY(txt_FIRST_PERIOD_END_DATE.Text);

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Runs once per repeater row while rpt_cost binds. Header and footer rows are skipped
        /// because they have none of these controls.
        /// </summary>
        protected void rpt_cost_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Fills the row's dropdown from the value set named in hid_vs_name. The list comes
                // back with a placeholder whose value is empty.
                bind_cost_rpt_dropdoown((DropDownList)e.Item.FindControl("ddl_r_value"), ((HiddenField)e.Item.FindControl("hid_vs_name")).Value.ToString());
                ((DropDownList)e.Item.FindControl("ddl_r_value")).SelectedValue = ((HiddenField)e.Item.FindControl("hid_value")).Value.ToString();
            }
        }
        /// <summary>
        /// Same as rpt_cost_OnItemDataBound, but for balance segment rows, using the controls with
        /// the b prefix.
        /// </summary>
        protected void rpt_bal_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                bind_cost_rpt_dropdoown((DropDownList)e.Item.FindControl("ddl_br_value"), ((HiddenField)e.Item.FindControl("hid_b_vs_name")).Value.ToString());
                ((DropDownList)e.Item.FindControl("ddl_br_value")).SelectedValue = ((HiddenField)e.Item.FindControl("hid_b_value")).Value.ToString();
            }
        }
        /// <summary>
        /// The organization list depends on the selected business group, so it is rebuilt each time
        /// the group changes.
        /// </summary>
        protected void ddl_BUSINESS_GROUP_ID_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                bind_Organization();
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Handles the edit and delete link buttons in the time period grid. Both need the period
        /// id of the clicked row.
        /// </summary>
        protected void grd_dtl_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The clicked LinkButton's naming container is its GridViewRow, which gives the row's
            // index in grd_dtl.Rows.
            int index = ((((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex));
            // Relies on the grid's first column rendering the time period id as plain cell text.
            string id = (grd_dtl.Rows[index].Cells[0].Text);
            if (e.CommandName == "gEdit")
            {
                // Both ids are encrypted into the query string. The target page receives the
                // payroll as p_id and the period as id.
                Response.Redirect("~/PAYROLL/Payroll/PER_TIME_PERIODS.aspx?p_id=" + Global.Encrypt(hid_PAYROLL_ID.Value) + "&id=" + Global.Encrypt(id));
                return;
            }
            if (e.CommandName == "gDelete")
            {
                obj_db = new Database();
                spParams = new SqlParameter[32];
                ds = new DataSet();
                // A delete needs only the period id and the audit user fields. Every other
                // parameter is still supplied because the procedure takes a fixed list of 32.
                spParams[0] = obj_db.dbParameter("@TIME_PERIOD_ID", id, "Int32", "In");
                // DBNull.Value.ToString() is an empty string, so unused parameters reach
                // dbParameter as empty text.
                spParams[1] = obj_db.dbParameter("@PAYROLL_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@END_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@PERIOD_NAME", System.DBNull.Value.ToString(), "String", "In");
                spParams[4] = obj_db.dbParameter("@PERIOD_NUM", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@PERIOD_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[6] = obj_db.dbParameter("@START_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[7] = obj_db.dbParameter("@CUT_OFF_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[8] = obj_db.dbParameter("@DEFAULT_DD_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[9] = obj_db.dbParameter("@DESCRIPTION", System.DBNull.Value.ToString(), "String", "In");
                spParams[10] = obj_db.dbParameter("@PAY_ADVICE_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[11] = obj_db.dbParameter("@PERIOD_SET_NAME", System.DBNull.Value.ToString(), "String", "In");
                spParams[12] = obj_db.dbParameter("@PERIOD_YEAR", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[13] = obj_db.dbParameter("@PROC_PERIOD_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[14] = obj_db.dbParameter("@QUARTER_NUM", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@QUICKPAY_DISPLAY_NUMBER", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[16] = obj_db.dbParameter("@REGULAR_PAYMENT_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[17] = obj_db.dbParameter("@RUN_DISPLAY_NUMBER", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[18] = obj_db.dbParameter("@STATUS", System.DBNull.Value.ToString(), "String", "In");
                spParams[19] = obj_db.dbParameter("@YEAR_NUMBER", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[20] = obj_db.dbParameter("@REGULAR_DATE_EARNED", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[21] = obj_db.dbParameter("@PAYSLIP_VIEW_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[22] = obj_db.dbParameter("@ATTRIBUTE1", System.DBNull.Value.ToString(), "String", "In");
                spParams[23] = obj_db.dbParameter("@ATTRIBUTE2", System.DBNull.Value.ToString(), "String", "In");
                spParams[24] = obj_db.dbParameter("@ATTRIBUTE3", System.DBNull.Value.ToString(), "String", "In");
                spParams[25] = obj_db.dbParameter("@ATTRIBUTE4", System.DBNull.Value.ToString(), "String", "In");
                spParams[26] = obj_db.dbParameter("@ATTRIBUTE5", System.DBNull.Value.ToString(), "String", "In");
                spParams[27] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[28] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[29] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // "D" selects the delete branch of the same procedure that DML_d calls with "I".
                spParams[30] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                spParams[31] = obj_db.dbParameter("@POUT", "", "Int32", "Out");
                // The last argument, 31, is the index of the output parameter whose value the call
                // returns.
                id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_TIME_PERIODS", spParams, 31);
                divMessage.Visible = true;
                lblMessage.Text = Global.delete_msg;
                // Rebinds the grid so the deleted period disappears. If none remain, the grid's
                // container is hidden.
                get_all_dtl();
                obj_db = null;
                spParams = null;
            }

        }
        /// <summary>
        /// Writes the payroll row through Sp_DML_PAY_PAYROLLS with 51 parameters, then reloads the
        /// page from the saved row. DML_Type is "I" or "U", passed straight to the procedure.
        /// </summary>
        private void DML(string DML_Type)
        {
            try
            {
                // The procedure receives dates as year-month-day. The text boxes are rewritten in
                // place, so btnSave_Click converts them back afterwards.
                txt_EFFECTIVE_START_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_END_DATE.Text);
                txt_FIRST_PERIOD_END_DATE.Text = Global.DMYtoYMD(txt_FIRST_PERIOD_END_DATE.Text);

                // Each of the 51 slots, indexes 0 to 50, is filled below, though not in index
                // order. The procedure receives them in array order.
                obj_db = new Database();
                spParams = new SqlParameter[51];
                ds = new DataSet();
                // Empty on insert. The id the procedure creates comes back through @POUT.
                spParams[0] = obj_db.dbParameter("@PAYROLL_ID", hid_PAYROLL_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@DEFAULT_PAYMENT_METHOD_ID", ddl_DEFAULT_PAYMENT_METHOD_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@CONSOLIDATION_SET_ID", ddl_CONSOLIDATION_SET_ID.SelectedValue.ToString(), "Int32", "In");
                // Must already hold the key id that DML_Costing returned. btnSave_Click calls
                // DML_Costing first for that reason.
                spParams[6] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", hid_cost.Value, "Int32", "In");
                // These columns are not edited on this form and are always sent as empty text.
                spParams[7] = obj_db.dbParameter("@SUSPENSE_ACCOUNT_KEYFLEX_ID", "", "Int32", "In");
                spParams[8] = obj_db.dbParameter("@GL_SET_OF_BOOKS_ID", "", "Int32", "In");
                spParams[9] = obj_db.dbParameter("@SOFT_CODING_KEYFLEX_ID", "", "Int32", "In");
                spParams[10] = obj_db.dbParameter("@PERIOD_TYPE", ddl_PERIOD_TYPE.SelectedValue.ToString(), "String", "In");
                spParams[11] = obj_db.dbParameter("@ORGANIZATION_ID", ddl_ORGANIZATION_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@CUT_OFF_DATE_OFFSET", txt_CUT_OFF_DATE_OFFSET.Text, "Int32", "In");
                spParams[13] = obj_db.dbParameter("@DIRECT_DEPOSIT_DATE_OFFSET", txt_DIRECT_DEPOSIT_DATE_OFFSET.Text, "Int32", "In");
                spParams[14] = obj_db.dbParameter("@FIRST_PERIOD_END_DATE", txt_FIRST_PERIOD_END_DATE.Text, "DateTime", "In");
                // Stored as Y or N. get_all checks the flag by comparing it with "Y".
                spParams[15] = obj_db.dbParameter("@NEGATIVE_PAY_ALLOWED_FLAG", chk_NEGATIVE_PAY_ALLOWED_FLAG.Checked == true ? "Y" : "N", "String", "In");
                spParams[16] = obj_db.dbParameter("@NUMBER_OF_YEARS", txt_NUMBER_OF_YEARS.Text, "Int32", "In");
                spParams[17] = obj_db.dbParameter("@PAY_ADVICE_DATE_OFFSET", "", "Int32", "In");
                spParams[18] = obj_db.dbParameter("@PAY_DATE_OFFSET", txt_PAY_DATE_OFFSET.Text, "Int32", "In");
                spParams[19] = obj_db.dbParameter("@PAYROLL_NAME", txt_PAYROLL_NAME.Text, "String", "In");
                // Attribute values come from the add_info repeater and are matched by exact field
                // name. A field without a row is sent as an empty string.
                spParams[20] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[21] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[22] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[23] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[24] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                //Cost Segment
                spParams[30] = obj_db.dbParameter("@SEGMENT1", get_cost_rptr_field_value("SEGMENT1"), "String", "In");
                spParams[31] = obj_db.dbParameter("@SEGMENT2", get_cost_rptr_field_value("SEGMENT2"), "String", "In");
                spParams[32] = obj_db.dbParameter("@SEGMENT3", get_cost_rptr_field_value("SEGMENT3"), "String", "In");
                spParams[33] = obj_db.dbParameter("@SEGMENT4", get_cost_rptr_field_value("SEGMENT4"), "String", "In");
                spParams[34] = obj_db.dbParameter("@SEGMENT5", get_cost_rptr_field_value("SEGMENT5"), "String", "In");
                spParams[35] = obj_db.dbParameter("@SEGMENT6", get_cost_rptr_field_value("SEGMENT6"), "String", "In");
                spParams[36] = obj_db.dbParameter("@SEGMENT7", get_cost_rptr_field_value("SEGMENT7"), "String", "In");
                spParams[37] = obj_db.dbParameter("@SEGMENT8", get_cost_rptr_field_value("SEGMENT8"), "String", "In");
                spParams[38] = obj_db.dbParameter("@SEGMENT9", get_cost_rptr_field_value("SEGMENT9"), "String", "In");
                spParams[39] = obj_db.dbParameter("@SEGMENT10", get_cost_rptr_field_value("SEGMENT10"), "String", "In");
                //BalanceSegment
                spParams[41] = obj_db.dbParameter("@segment11", get_bal_rptr_field_value("segment11"), "String", "In");
                spParams[42] = obj_db.dbParameter("@segment12", get_bal_rptr_field_value("segment12"), "String", "In");
                spParams[43] = obj_db.dbParameter("@segment13", get_bal_rptr_field_value("segment13"), "String", "In");
                spParams[44] = obj_db.dbParameter("@segment14", get_bal_rptr_field_value("segment14"), "String", "In");
                spParams[45] = obj_db.dbParameter("@segment15", get_bal_rptr_field_value("segment15"), "String", "In");
                spParams[46] = obj_db.dbParameter("@segment16", get_bal_rptr_field_value("segment16"), "String", "In");
                spParams[47] = obj_db.dbParameter("@segment17", get_bal_rptr_field_value("segment17"), "String", "In");
                spParams[48] = obj_db.dbParameter("@segment18", get_bal_rptr_field_value("segment18"), "String", "In");
                spParams[49] = obj_db.dbParameter("@segment19", get_bal_rptr_field_value("segment19"), "String", "In");
                spParams[50] = obj_db.dbParameter("@segment20", get_bal_rptr_field_value("segment20"), "String", "In");
                // Slot 40 is filled after slots 41 to 50. Its position in the array is what
                // counts, not the order of assignment.
                spParams[40] = obj_db.dbParameter("@balance_account", "", "String", "In");

                spParams[25] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[26] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[27] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[28] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                // Output parameter. Its index, 29, is passed to the call on the next line so that
                // its value is returned.
                spParams[29] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // The returned id replaces hid_PAYROLL_ID, so after an insert the page continues
                // with the new payroll's id.
                hid_PAYROLL_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_PAYROLLS", spParams, 29);

                // Reloads the form from the saved row, which also refreshes hid_cost and the time
                // period grid.
                get_all();

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Creates one time period for each calendar month, twelve a year, for NUMBER_OF_YEARS
        /// years. It starts at the month of the first period end date and skips any month this
        /// payroll already has.
        /// </summary>
        private void DML_d(string DML_Type)
        {
            try
            {
                string p_start_date = "";
                string start_date = "";
                string end_date = "";
                string a_date = "";
                string pay_date = "";
                string d_date = "";

                // Each offset must be an integer. An empty or non-numeric text box throws here,
                // the catch shows the error, and no periods are written.
                int cut_off_offset = Convert.ToInt32(txt_CUT_OFF_DATE_OFFSET.Text);
                int direct_dep_offset = Convert.ToInt32(txt_DIRECT_DEPOSIT_DATE_OFFSET.Text);
                int pay_date_offset = Convert.ToInt32(txt_PAY_DATE_OFFSET.Text);
                int numberOfYears = Convert.ToInt32(txt_NUMBER_OF_YEARS.Text);

                // The date must be in day-month-year form, or this throws. The null provider means
                // the current culture is used.
                DateTime dt = DateTime.ParseExact(txt_FIRST_PERIOD_END_DATE.Text, "dd-MM-yyyy", null);

                // With a count of zero or less, no period is created, but the grid is still
                // rebound.
                for (int i = 0; i < numberOfYears; i++)
                {

                    for (int j = 0; j <= 11; j++)
                    {
                        // Each period covers a whole month, whatever day dt falls on. For example,
                        // if dt is the 15th of a 30-day month, the period runs from the 1st to the
                        // 30th.
                        DateTime firstDay = new DateTime(dt.Year, dt.Month, 1);
                        DateTime lastDay = firstDay.AddMonths(1).AddDays(-1);
                        p_start_date = dt.ToString("MMMM yyyy");
                        start_date = firstDay.ToString("yyyy-MM-dd");
                        end_date = lastDay.ToString("yyyy-MM-dd");
                        // Offsets are counted back from the last day. With a 30-day month and
                        // cut-off, pay and direct deposit offsets of 5, 2 and 3, the dates fall on
                        // the 25th, 28th and 27th. A negative offset moves the date into the next
                        // month.
                        a_date = lastDay.AddDays(-cut_off_offset).ToString("yyyy-MM-dd"); //approval date =Cut-Off
                        pay_date = lastDay.AddDays(-pay_date_offset).ToString("yyyy-MM-dd"); //Payment Date
                        d_date = lastDay.AddDays(-direct_dep_offset).ToString("yyyy-MM-dd"); //direct deposit date

                        // AddMonths clamps the day to the end of a shorter month, so the day can
                        // drift from 31 to 28. Only the month and year of dt are used, so this
                        // does not change the periods.
                        dt = dt.AddMonths(1);
                        obj_db = new Database();
                        spParams = new SqlParameter[32];
                        ds = new DataSet();

                        // A month counts as existing only when this payroll has a row with exactly
                        // the same start and end dates, so repeated saves do not duplicate
                        // periods.
                        ds = obj_db.Local_GetDataSet("select START_DATE,END_DATE from PER_TIME_PERIODS where START_DATE='" + start_date + "' and END_DATE='" + end_date + "' and PAYROLL_ID=" + Convert.ToInt32(hid_PAYROLL_ID.Value) + "");
                        if (ds.Tables[0].Rows.Count <= 0)
                        {
                            // Zero as the period id, together with the DML type, asks the
                            // procedure to insert a new period.
                            spParams[0] = obj_db.dbParameter("@TIME_PERIOD_ID", "0", "Int32", "In");
                            spParams[1] = obj_db.dbParameter("@PAYROLL_ID", hid_PAYROLL_ID.Value, "Int32", "In");
                            spParams[2] = obj_db.dbParameter("@END_DATE", end_date, "DateTime", "In");
                            // The period name and description are the month name in the current
                            // culture followed by the four-digit year.
                            spParams[3] = obj_db.dbParameter("@PERIOD_NAME", p_start_date, "String", "In");
                            spParams[4] = obj_db.dbParameter("@PERIOD_NUM", System.DBNull.Value.ToString(), "Int32", "In");
                            spParams[5] = obj_db.dbParameter("@PERIOD_TYPE", System.DBNull.Value.ToString(), "String", "In");
                            spParams[6] = obj_db.dbParameter("@START_DATE", start_date, "DateTime", "In");
                            spParams[7] = obj_db.dbParameter("@CUT_OFF_DATE", a_date, "DateTime", "In");
                            spParams[8] = obj_db.dbParameter("@DEFAULT_DD_DATE", d_date, "DateTime", "In");
                            spParams[9] = obj_db.dbParameter("@DESCRIPTION", p_start_date, "String", "In");
                            spParams[10] = obj_db.dbParameter("@PAY_ADVICE_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                            spParams[11] = obj_db.dbParameter("@PERIOD_SET_NAME", System.DBNull.Value.ToString(), "String", "In");
                            spParams[12] = obj_db.dbParameter("@PERIOD_YEAR", System.DBNull.Value.ToString(), "Int32", "In");
                            spParams[13] = obj_db.dbParameter("@PROC_PERIOD_TYPE", System.DBNull.Value.ToString(), "String", "In");
                            spParams[14] = obj_db.dbParameter("@QUARTER_NUM", System.DBNull.Value.ToString(), "Int32", "In");
                            spParams[15] = obj_db.dbParameter("@QUICKPAY_DISPLAY_NUMBER", System.DBNull.Value.ToString(), "Int32", "In");
                            spParams[16] = obj_db.dbParameter("@REGULAR_PAYMENT_DATE", pay_date, "DateTime", "In");
                            spParams[17] = obj_db.dbParameter("@RUN_DISPLAY_NUMBER", System.DBNull.Value.ToString(), "Int32", "In");
                            spParams[18] = obj_db.dbParameter("@STATUS", "O", "String", "In");
                            spParams[19] = obj_db.dbParameter("@YEAR_NUMBER", System.DBNull.Value.ToString(), "Int32", "In");
                            spParams[20] = obj_db.dbParameter("@REGULAR_DATE_EARNED", System.DBNull.Value.ToString(), "DateTime", "In");
                            spParams[21] = obj_db.dbParameter("@PAYSLIP_VIEW_DATE", "2017-01-01", "DateTime", "In");
                            spParams[22] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                            spParams[23] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                            spParams[24] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                            spParams[25] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                            spParams[26] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                            spParams[27] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                            spParams[28] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                            spParams[29] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                            spParams[30] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                            spParams[31] = obj_db.dbParameter("@POUT", "", "Int32", "Out");
                            obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_TIME_PERIODS", spParams, 31);
                        }
                    }
                }
                // Rebinds the grid so that new periods appear. This runs even when every month
                // already existed.
                get_all_dtl();
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Inserts or updates the cost allocation key through
        /// SP_DML_SYS_PAY_COST_ALLOCATION_KEYFLEX and stores the returned id in hid_cost. It has no
        /// catch, so any exception returns to btnSave_Click and stops the save there.
        /// </summary>
        private void DML_Costing(string dml_type)
        {
            obj_db = new Database();
            spParams = new SqlParameter[42];
            // Empty on insert. On update it is the key id that get_all loaded from the payroll
            // row.
            spParams[0] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID",hid_cost.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@CONCATENATED_SEGMENTS", "0", "String", "In");
            spParams[2] = obj_db.dbParameter("@ID_FLEX_NUM", "0", "Int32", "In");
            spParams[3] = obj_db.dbParameter("@SUMMARY_FLAG", "0", "String", "In");
            spParams[4] = obj_db.dbParameter("@ENABLED_FLAG", "0", "String", "In");
            spParams[5] = obj_db.dbParameter("@START_DATETIME_ACTIVE", "", "DateTime", "In");
            spParams[6] = obj_db.dbParameter("@END_DATETIME_ACTIVE", "", "DateTime", "In");
            //COST SEGMENT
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
            //BALANCE SEGMENT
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
            // The output parameter is at index 40, the value passed as the last argument below.
            // @DML_TYPE follows it at index 41.
            spParams[40] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParams[41] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            hid_cost.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_PAY_COST_ALLOCATION_KEYFLEX", spParams, 40);
        }
        /// <summary>
        /// Finds the add_info row whose hidden field name equals field exactly, case included, and
        /// returns that row's text box value. It returns an empty string when no row matches and
        /// null if a control lookup fails.
        /// </summary>
        private string get_rptr_field_value(string field)
        {
            try
            {
                string val = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        val = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return val;
                    }
                }
                return val;
            }
            catch (Exception ex)
            {
                // The message is written but the error panel is not made visible here.
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Like get_rptr_field_value, but over rpt_cost and its dropdowns. Names are compared in
        /// upper case, so "segment1" and "SEGMENT1" find the same row.
        /// </summary>
        private string get_cost_rptr_field_value(string field)
        {
            try
            {
                string val = "";
                for (int i = 0; i < rpt_cost.Items.Count; i++)
                {
                    if (((HiddenField)rpt_cost.Items[i].FindControl("hid_field_name")).Value.ToUpper() == field.ToUpper())
                    {
                        val = ((DropDownList)rpt_cost.Items[i].FindControl("ddl_r_value")).SelectedValue.ToString();
                        return val;
                    }
                }
                return val;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Like get_cost_rptr_field_value, but over rpt_bal, whose rows use hid_b_field_name and
        /// ddl_br_value.
        /// </summary>
        private string get_bal_rptr_field_value(string field)
        {
            try
            {
                string val = "";
                for (int i = 0; i < rpt_bal.Items.Count; i++)
                {
                    if (((HiddenField)rpt_bal.Items[i].FindControl("hid_b_field_name")).Value.ToUpper() == field.ToUpper())
                    {
                        val = ((DropDownList)rpt_bal.Items[i].FindControl("ddl_br_value")).SelectedValue.ToString();
                        return val;
                    }
                }
                return val;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Builds the extra attribute repeater. SP_BIND_ADD_FIELD lists the fields defined for
        /// PAY_PAYROLLS, and each field's current value is then read from this payroll's row.
        /// </summary>
        private void get_add_fields()
        {
            try
            {
                string s = "";
                string i = "PAY_PAYROLLS";
                // Without a payroll id, the filter uses id 0, so a new payroll's fields are looked
                // up against that id.
                string w = " WHERE PAYROLL_ID = '0'";
                if (!String.IsNullOrEmpty(hid_PAYROLL_ID.Value))
                {
                    // Convert.ToInt32 guarantees that only an integer is placed in the query text.
                    // A non-numeric id throws, and the catch reports it.
                    w = " WHERE PAYROLL_ID = '" + Convert.ToInt32(hid_PAYROLL_ID.Value) + "'";
                }
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", i, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    // COL_NAME comes from the field list and is used as the column to select. Each
                    // value is written into the row's value column, which the repeater then
                    // displays.
                    s = "SELECT " + r["COL_NAME"].ToString() + " as col_value FROM " + i + w;
                    r["value"] = obj_db.ExecuteScalar(s);
                }

                // With no fields defined, the repeater is left unbound and get_rptr_field_value
                // finds nothing, so DML sends empty attributes.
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
        /// <summary>
        /// Builds the cost segment repeater from SP_BIND_ADD_FIELD_COST. Binding it raises
        /// rpt_cost_OnItemDataBound for each row, which fills and selects that row's dropdown.
        /// </summary>
        private void get_add_fields_Cost()
        {
            try
            {
                string s = "";
                string i = "PAY_PAYROLLS";
                string w = " WHERE PAYROLL_ID = '0'";
                if (!String.IsNullOrEmpty(hid_PAYROLL_ID.Value))
                {
                    w = " WHERE PAYROLL_ID = '" + Convert.ToInt32(hid_PAYROLL_ID.Value) + "'";
                }
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", i, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD_COST", spParams);
                // Once a cost key exists, segment values are read from that key's row in
                // SYS_PAY_COST_ALLOCATION_KEYFLEX, because that is where DML_Costing writes them.
                // Otherwise they are read from the payroll row.
                if (hid_cost.Value != "")
                {
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        s = "Select " + r["COL_NAME"].ToString() + " as col_value FROM SYS_PAY_COST_ALLOCATION_KEYFLEX where COST_ALLOCATION_KEYFLEX_ID=" + Convert.ToInt32(hid_cost.Value);
                        r["value"] = obj_db.ExecuteScalar(s);
                    }
                }
                else
                {
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        s = "SELECT " + r["COL_NAME"].ToString() + " as col_value FROM " + i + w;
                        r["value"] = obj_db.ExecuteScalar(s);
                    }
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The table is taken before DataBind. The item handlers reassign the shared
                    // ds, and that does not affect the table already set as the source.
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
        /// Builds the balance segment repeater from SP_BIND_ADD_FIELD_BALN. This result set names
        /// its columns COL_NAMEE and valuee.
        /// </summary>
        private void get_add_fields_Bal()
        {
            try
            {
                string s = "";
                string i = "PAY_PAYROLLS";
                string w = " WHERE PAYROLL_ID = '0'";
                if (!String.IsNullOrEmpty(hid_PAYROLL_ID.Value))
                {
                    w = " WHERE PAYROLL_ID = '" + Convert.ToInt32(hid_PAYROLL_ID.Value) + "'";
                }
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", i, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD_BALN", spParams);
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    // Balance values are always read from the payroll row, whether or not a cost
                    // key exists.
                    s = "SELECT " + r["COL_NAMEE"].ToString() + " as col_value FROM " + i + w;
                    r["valuee"] = obj_db.ExecuteScalar(s);
                }

                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_bal.DataSource = ds.Tables[0];
                    // Binding raises rpt_bal_OnItemDataBound for each row.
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
        /// Loads the payroll with SP_GETALL_PAY_PAYROLLS, using the payroll id and the session
        /// user. It fills the form from the first row and leaves the form unchanged when no row
        /// comes back.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // An empty id, as for a new payroll, is passed through unchanged. The procedure
                // decides what that returns.
                spParams[0] = obj_db.dbParameter("@PAYROLL_ID", hid_PAYROLL_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PAY_PAYROLLS", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Dates are shown in the text the procedure returns. btnSave_Click and DML_d
                    // expect that text to be day-month-year.
                    txt_EFFECTIVE_START_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txt_EFFECTIVE_END_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();

                    ddl_DEFAULT_PAYMENT_METHOD_ID.SelectedValue = ds.Tables[0].Rows[0]["DEFAULT_PAYMENT_METHOD_ID"].ToString();
                    // The business group must be selected before bind_Organization, which reads it
                    // to build the organization list.
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    ddl_CONSOLIDATION_SET_ID.SelectedValue = ds.Tables[0].Rows[0]["CONSOLIDATION_SET_ID"].ToString();
                    ddl_PERIOD_TYPE.SelectedValue = ds.Tables[0].Rows[0]["PERIOD_TYPE"].ToString();

                    // Setting hid_cost here decides whether later saves insert or update the cost
                    // key, and where get_add_fields_Cost reads segment values.
                    hid_cost.Value = ds.Tables[0].Rows[0]["COST_ALLOCATION_KEYFLEX_ID"].ToString();
                    // bind_Organization uses its own local DataSet, so the shared ds still holds
                    // this payroll's row for the lines that follow.
                    bind_Organization();
                    // Must follow bind_Organization. Before that call the list does not contain
                    // this group's organizations, and the assignment would throw.
                    ddl_ORGANIZATION_ID.SelectedValue = ds.Tables[0].Rows[0]["ORGANIZATION_ID"].ToString();
                    txt_CUT_OFF_DATE_OFFSET.Text = ds.Tables[0].Rows[0]["CUT_OFF_DATE_OFFSET"].ToString();
                    txt_DIRECT_DEPOSIT_DATE_OFFSET.Text = ds.Tables[0].Rows[0]["DIRECT_DEPOSIT_DATE_OFFSET"].ToString();
                    txt_FIRST_PERIOD_END_DATE.Text = ds.Tables[0].Rows[0]["FIRST_PERIOD_END_DATE"].ToString();
                    chk_NEGATIVE_PAY_ALLOWED_FLAG.Checked = ds.Tables[0].Rows[0]["NEGATIVE_PAY_ALLOWED_FLAG"].ToString() == "Y" ? true : false;
                    txt_NUMBER_OF_YEARS.Text = ds.Tables[0].Rows[0]["NUMBER_OF_YEARS"].ToString();
                    txt_PAYROLL_NAME.Text = ds.Tables[0].Rows[0]["PAYROLL_NAME"].ToString();
                    txt_PAY_DATE_OFFSET.Text = ds.Tables[0].Rows[0]["PAY_DATE_OFFSET"].ToString();
                    // The new-period link is set only once a payroll has loaded, because it needs
                    // the encrypted payroll id.
                    aNewDtl.Attributes.Add("onclick", "return document.location.href='PER_TIME_PERIODS.aspx?p_id=" + (Global.Encrypt(hid_PAYROLL_ID.Value)) + "'");
                    get_all_dtl();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Fills the business group list from FN_GET_BG_USERS, using the session user and
        /// Global.sysdate. The list's columns are id and desc.
        /// </summary>
        private void bind_businessGroup()
        {
            try
            {

                obj_db = new Database();
                string qry = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "')";

                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(qry);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    // The placeholder has an empty value, so leaving it selected sends an empty
                    // id. bind_Organization cannot convert that to a number and reports an error.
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
        /// <summary>
        /// Fills the period type list from SP_BIND_LOOKUP_DTL with lookup type PERIOD_TYPE.
        /// </summary>
        private void bind_PeriodType()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PERIOD_TYPE", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_PERIOD_TYPE.DataValueField = "id";
                    ddl_PERIOD_TYPE.DataTextField = "desc";
                    ddl_PERIOD_TYPE.DataSource = ds.Tables[0];
                    ddl_PERIOD_TYPE.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_PERIOD_TYPE.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_PERIOD_TYPE.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Lists the organizations of the selected business group. It fails with a format error,
        /// shown in the error panel, when the placeholder is selected.
        /// </summary>
        private void bind_Organization()
        {
            try
            {
                obj_db = new Database();
                string qry = "select ORGANIZATION_ID As [id] , NAME As [desc] from HR_ORGANIZATION_UNITS where BUSINESS_GROUP_ID =" + Convert.ToInt32(ddl_BUSINESS_GROUP_ID.SelectedValue);
                // A local DataSet, unlike the other bind methods' use of the shared field, so
                // get_all's ds survives this call.
                DataSet ds = new DataSet();
                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ORGANIZATION_ID.DataValueField = "id";
                    ddl_ORGANIZATION_ID.DataTextField = "desc";
                    ddl_ORGANIZATION_ID.DataSource = ds.Tables[0];
                    ddl_ORGANIZATION_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_ORGANIZATION_ID.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_ORGANIZATION_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Lists payment methods for every business group the user gets from FN_GET_BG_USERS, not
        /// only the selected group.
        /// </summary>
        private void bind_PaymentMethod()
        {
            try
            {
                obj_db = new Database();
                string qry = "select ORG_PAYMENT_METHOD_ID As [id] , ORG_PAYMENT_METHOD_NAME As [desc]  from PAY_ORG_PAYMENT_METHODS where BUSINESS_GROUP_ID in (select id from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "'))";
                DataSet ds = new DataSet();
                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_DEFAULT_PAYMENT_METHOD_ID.DataValueField = "id";
                    ddl_DEFAULT_PAYMENT_METHOD_ID.DataTextField = "desc";
                    ddl_DEFAULT_PAYMENT_METHOD_ID.DataSource = ds.Tables[0];
                    ddl_DEFAULT_PAYMENT_METHOD_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_DEFAULT_PAYMENT_METHOD_ID.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_DEFAULT_PAYMENT_METHOD_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Lists consolidation sets for every business group the user gets from FN_GET_BG_USERS,
        /// not only the selected group.
        /// </summary>
        private void bind_CondolidationSet()
        {
            try
            {
                obj_db = new Database();
                string qry = "select CONSOLIDATION_SET_ID As [id] , CONSOLIDATION_SET_NAME As [desc] from PAY_CONSOLIDATION_SETS where BUSINESS_GROUP_ID in (select id from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "'))";
                DataSet ds = new DataSet();
                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_CONSOLIDATION_SET_ID.DataValueField = "id";
                    ddl_CONSOLIDATION_SET_ID.DataTextField = "desc";
                    ddl_CONSOLIDATION_SET_ID.DataSource = ds.Tables[0];
                    ddl_CONSOLIDATION_SET_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_CONSOLIDATION_SET_ID.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_CONSOLIDATION_SET_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Fills one repeater row's dropdown with the entries of the named value set from
        /// SP_BIND_VS_DTL. The cost and balance repeaters both call it for every row they bind.
        /// </summary>
        private void bind_cost_rpt_dropdoown(DropDownList ddl, string value_set)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@VS_NAME", value_set, "String", "In");
                // This overwrites the shared ds and spParams while the caller is binding a
                // repeater, which is why get_add_fields_Cost and get_add_fields_Bal take their
                // table before calling DataBind.
                ds = obj_db.Local_GetDataSetSP("SP_BIND_VS_DTL", spParams);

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
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        private void bind_balance_account()
        {
            try
            {
                obj_db = new Database();
                string qry = "select concatenated_segments as id , Alias_name as [desc]  from FND_SHORTHAND_FLEX_ALIASES";
                DataSet ds = new DataSet();
                ds = obj_db.Local_GetDataSet(qry);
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
        /// Binds all time periods of the current payroll into grd_dtl and shows the container only
        /// when at least one period exists. It clears the shared fields afterwards.
        /// </summary>
        private void get_all_dtl()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // Passes "%" as the period id, with the payroll id, so the call is not tied to one
                // period.
                spParams[0] = obj_db.dbParameter("@TIME_PERIOD_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@PAYROLL_ID", hid_PAYROLL_ID.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PER_TIME_PERIODS", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd_dtl.DataSource = ds.Tables[0];
                    grd_dtl.DataBind();
                    dtl_div.Visible = true;
                }
                else
                {
                    dtl_div.Visible = false;
                }
                obj_db = null;
                ds = null;
                spParams = null;

            }
            catch (Exception ex)
            {
                // This catch writes the message without making the error panel visible.
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }

        }
    }
}
