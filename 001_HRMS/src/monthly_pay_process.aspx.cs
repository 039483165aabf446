/*
 * Drives a monthly payroll screen: the user picks a payroll period from a popup list, filters
 * employees by organisation, grade and position, and then processes, rolls back, approves, taxes
 * or e-mails payslips for the rows ticked in GridView1. The period's identity travels between
 * postbacks in hidden fields (payroll id, period id, start and end dates), and every action
 * rebuilds its SQL or stored-procedure parameters from them. Processing runs a stored procedure
 * for each open assignment and adjusts loan-deduction entries around it; rollback is refused once
 * the period's GL_STATUS is "T". GL transfer writes one journal header, then debit and credit
 * lines per organisation and element link, resolving account code combinations from
 * cost-allocation segments, and finally marks the period as transferred. Many helpers pass results
 * to each other through page fields (Element_Entry_ID, id, hid_cmb, hid_cls, lnk_id, ds), so the
 * order in which they are called matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Reporting.WebForms;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.IO;
using System.Globalization;

namespace HRMS
{
    public partial class monthly_pay_process : System.Web.UI.Page
    {
        #region Page Load
        /// <summary>
        /// Page fields live for one request only, because ASP.NET builds a new page object for each
        /// request; anything needed across postbacks is kept in the hidden fields instead. obj_db,
        /// spParam and ds are scratch objects that nearly every method reuses, so a helper that
        /// reassigns ds can change what its caller reads next. Element_Entry_ID carries an entry
        /// key from GetTaxElement or Sp_DML_PAY_ELEMENT_ENTRIES into DML_Input_Values,
        /// get_add_fields_Input_Values and SP_ROLLBACK_QUICK_PAY.
        /// </summary>
        Database obj_db; SqlParameter[] spParam; DataSet ds; private string assignment_id = ""; private string Element_Entry_ID = ""; private string tax = "";
        private string data; string[] splitData;
        /// <summary>
        /// period is filled on every load from the period text box. ledger, PERIOD_NAME and
        /// CURRENCY_CODE are filled by the GL lookups. id holds the journal header key that
        /// DML_GL_MASTER returns for DML_GL_DETAIL. lnk_id, E_type_id and org_id are set by the
        /// GET_ORG_AND_ELEMENT loops and read further down the GL chain. Fields without an
        /// initializer stay null when their lookup finds no row.
        /// </summary>
        private string period, ledger, PERIOD_NAME, CURRENCY_CODE, id, lnk_id, E_type_id, org_id;
        protected void Page_Load(object sender, EventArgs e)
        {
            #region Section Validation
            // Both session keys must be present. Without either one the user is sent to the login
            // page, and Response.Redirect with a single argument ends the response, so nothing
            // below it runs.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            #endregion

            #region Display Records - Not PostBack
            // The dropdowns are filled only on the first GET. On postbacks their items and
            // selections come back from view state, and get_employees relies on that.
            if (!IsPostBack)
            {
                bind_organization();
                bind_position();
                bind_grade();
            }
           // Runs on every request so that event handlers can use period. The LOV fills the text
           // box with "payroll name - period name", so the last piece after a '-' is the period
           // name with its leading space: "Main - P1" gives " P1". Later file names trim it. An
           // empty box gives an empty string.
           period = txt_period_name.Text.Split('-').Last(); 
            #endregion
        }
        #endregion

        #region Query Values
        /// <summary>
        /// Normalises an integer id before it is concatenated into SQL: surrounding spaces are
        /// trimmed and the number is written back in invariant form, so " 0042 " becomes "42".
        /// Anything that is not a whole number within long range throws FormatException or
        /// OverflowException, which ends the caller before its query is sent.
        /// </summary>
        private static string ToSqlInt(string value)
        {
            return long.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Turns a date string into the yyyy-MM-dd form used in the query literals, parsing with
        /// invariant culture rather than the request's culture. Any time part is dropped. Text that
        /// cannot be parsed throws FormatException, and the query is never built.
        /// </summary>
        private static string ToSqlDate(string value)
        {
            return DateTime.Parse(value.Trim(), CultureInfo.InvariantCulture).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
        #endregion

        #region Button - LOV Period
        /// <summary>
        /// Fills the period popup. The query lists every payroll period with its id, a display name
        /// made from the payroll name and the period name, and start and end dates as text (CONVERT
        /// style 121 cut to ten characters, yyyy-mm-dd).
        /// </summary>
        protected void btn_lov_period_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
           string qry = "select PAYROLL_ID,TIME_PERIOD_ID AS [ID], (select PAYROLL_NAME from PAY_PAYROLLS where PAYROLL_ID = P.PAYROLL_ID ) +' - '+ PERIOD_NAME AS [NAME] , CONVERT(VARCHAR(10),START_DATE,121) AS [START DATE] , CONVERT(VARCHAR(10),END_DATE,121) AS [END DATE] from PER_TIME_PERIODS P";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // RtnInfo maps the client ids of the page's hidden fields and text box to numbers.
                // Read against the SELECT, these numbers match its columns counted from one:
                // PAYROLL_ID is 1 and END DATE is 5. hRtnInfo marks PAYROLL_ID in the same way.
                // Both dictionaries and the data set reach the popup through the session keys
                // named in the URL below.
                Dictionary<string, int> RtnInfo = new Dictionary<string, int>();
                Dictionary<string, int> hRtnInfo = new Dictionary<string, int>();
                RtnInfo.Add(hid_payroll_id.ClientID, 1);
                RtnInfo.Add(hid_period_id.ClientID, 2);
                RtnInfo.Add(txt_period_name.ClientID, 3);
                RtnInfo.Add(hid_period_start_date.ClientID, 4);
                RtnInfo.Add(hid_period_end_date.ClientID, 5);
                hRtnInfo.Add("PAYROLL_ID", 1);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = RtnInfo;
                Session["lov_rtn_hinfo"] = hRtnInfo;
               }
            // The popup script is written even when the query returned no rows. In that case the
            // session keys still hold whatever an earlier request stored.
            string fp = "/Lov/lov.aspx";
            string fs = "window.open('" + fp + "?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo', 'popup_window', 'width=700,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fs + "</script>");
        }
        #endregion

        #region Button Click - Run
        /// <summary>
        /// Only reloads the grid for the chosen period and filters; nothing is processed.
        /// </summary>
        protected void btn_run_Click(object sender, EventArgs e)
        {
             get_employees();
        }
        #endregion

        #region Button Click - Run Payroll Process
        /// <summary>
        /// Processes the ticked open rows, then rebinds the grid so the status column shows the
        /// result. The GL button is made visible after the rebind because GridView1_RowDataBound
        /// hides it for any row that is not Processed, and this later assignment overrides that.
        /// </summary>
        protected void btn_run_payroll_process_Click(object sender, EventArgs e)
        {
            run_payroll();
            get_employees();
            btn_tr_gl.Visible = true;
        }
        #endregion

        #region GridView Row Bind  - Data Row
        /// <summary>
        /// Runs once per data row while GridView1 binds, so its settings are decided by the rows in
        /// order: hid_element_type_id and the visibility of btn_tr_gl end up reflecting the last
        /// row bound. Column 4 holds the row's status text. Only rows reading exactly "Processed"
        /// get their run results loaded into the nested repeater and their modal button shown.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                HiddenField hid_elemnt_id = (e.Row.FindControl("hid_elemnt_id") as HiddenField);
                // Copied on every row, so after binding this hidden field holds the element type
                // id of the last row. TaxGenerate and GetTaxElement read it on later postbacks.
                hid_element_type_id.Value = hid_elemnt_id.Value;
                if (e.Row.Cells[4].Text == "Processed")
                {
                    btn_tr_gl.Visible = true;
                    btn_rollback_all.Visible = true;
                    string person_id = ((HiddenField)e.Row.FindControl("hid_person_id")).Value;
                    Repeater rpt_run_result = (Repeater)e.Row.FindControl("rpt_run_result");
                    // Fills this row's nested repeater from SP_VIEW_RUN_RESULTS for the person and
                    // the selected period. Each repeater item then triggers
                    // rpt_run_result_ItemDataBound to fill its own values grid.
                    get_run_results(person_id, rpt_run_result);
                    HtmlGenericControl div_btn_modal = (HtmlGenericControl)e.Row.FindControl("div_btn_modal");
                    div_btn_modal.Visible = true;
                }
                else
                {
                    HtmlGenericControl div_btn_modal = (HtmlGenericControl)e.Row.FindControl("div_btn_modal");
                    div_btn_modal.Visible = false;
                    btn_tr_gl.Visible = false;
                    // Any row that is not processed shows the tax and process buttons again.
                    // Nothing here hides them, so one open row is enough to keep them visible.
                    btn_tax.Visible = true;
                    btn_run_payroll_process.Visible = true;
                }
            }
        }
        #endregion

        #region Repeater Bind - Run Result
        /// <summary>
        /// Header, footer and separator items have no element controls, so only normal and
        /// alternating items are bound. Each item loads its own values grid for its element type
        /// and assignment. When get_run_result_value returns null, an empty grid is bound.
        /// </summary>
        protected void rpt_run_result_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string element_type_id = ((HiddenField)e.Item.FindControl("hid_Element_Type_id")).Value.ToString();
                string assignment_id = ((HiddenField)e.Item.FindControl("HID_ASSIGNMENT_ID")).Value.ToString();
                GridView grd_run_result_valus = (GridView)e.Item.FindControl("grd_run_result_valus");
                grd_run_result_valus.DataSource = get_run_result_value(element_type_id, assignment_id);
                grd_run_result_valus.DataBind();
            }
        }
        #endregion

        #region Check Box Changed - Select All Payroll
        /// <summary>
        /// Copies the header checkbox state onto each row's chk_payroll. The grid is not rebound,
        /// so the ticks are lost the next time get_employees runs, which is why get_employees also
        /// clears chk_to_all.
        /// </summary>
        protected void chk_to_all_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chk_to_all.Checked == true)
                {
                    foreach (GridViewRow row in GridView1.Rows)
                    {
                        CheckBox chk_payroll = (CheckBox)row.FindControl("chk_payroll");
                        chk_payroll.Checked = true;
                    }
                }
                else if (chk_to_all.Checked == false)
                {
                    foreach (GridViewRow row in GridView1.Rows)
                    {
                        CheckBox chk_payroll = (CheckBox)row.FindControl("chk_payroll");
                        chk_payroll.Checked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #endregion

        #region GridView Row Command
        /// <summary>
        /// Handles the two row link buttons. The row is found through the LinkButton's naming
        /// container, so the command source must be a LinkButton inside a grid row. Errors from
        /// either command are shown on the page.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Rolls back one person: finds every assignment of that person that overlaps the
                // selected period and rolls each one back.
                if (e.CommandName == "cmd_roll")
                {
                    obj_db = new Database();
                    DataSet ds = new DataSet();
                    HiddenField person_id = (HiddenField)((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).FindControl("hid_person_id");
                    string qry = "SELECT  ASSIGNMENT_ID,EFFECTIVE_START_DATE,EFFECTIVE_END_DATE ";
                    qry += " FROM PER_ALL_ASSIGNMENTS ";
                    qry += " WHERE PERSON_ID = " + ToSqlInt(person_id.Value) + " ";
                    // The two date clauses reduce to "starts on or before the period end" and
                    // "ends on or after the period start", with a null end counted as a hundred
                    // years from now. An assignment that started before the period and has no end
                    // date qualifies; one that ended the day before the period start does not.
                    qry += " AND  (EFFECTIVE_START_DATE BETWEEN '" + ToSqlDate(hid_period_start_date.Value) + "' AND '" + ToSqlDate(hid_period_end_date.Value) + "' ";
                    qry += "         OR  EFFECTIVE_START_DATE < '" + ToSqlDate(hid_period_start_date.Value) + "' ) ";
                    qry += " AND   (ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE())) BETWEEN '" + ToSqlDate(hid_period_start_date.Value) + "' AND '" + ToSqlDate(hid_period_end_date.Value) + "'";
                    qry += "        OR ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE())) > '" + ToSqlDate(hid_period_end_date.Value) + "' ) ";
                    ds = obj_db.Local_GetDataSet(qry);
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string assignment_id = ds.Tables[0].Rows[i][0].ToString();
                        // GetTaxElement must run first. It stores this assignment's element entry
                        // for the period in Element_Entry_ID, which run_rollback_process passes to
                        // SP_ROLLBACK_QUICK_PAY. If no entry is found, the field keeps its earlier
                        // value from this request.
                        GetTaxElement(assignment_id);
                        run_rollback_process(assignment_id);
                    }
                }
                else if (e.CommandName == "cmd_elem")
                {
                    HiddenField assignment_id = (HiddenField)((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).FindControl("hid_ASSIGNMENT_ID");
                     // Opens the element entry page in a new window for this row's assignment. The
                     // id goes through Global.Encrypt before it is placed in the query string.
                     string fp = "/add_element.aspx?id=" + Global.Encrypt(assignment_id.Value);
                    Response.Write("<script language='javascript'> window.open('" + fp + "', 'window','HEIGHT=600,WIDTH=1020,top=50,left=50,toolbar=yes,scrollbars=yes,resizable=yes');</script>");
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #endregion

        #region Tax - Calculate
        /// <summary>
        /// Calculates income tax for each ticked row and stores it as an element entry for the
        /// period. For each assignment, SP_TAX_CALCULATE returns an Amount. When a result exists
        /// and there is no entry yet with exactly the period's start and end dates and
        /// hid_element_type_id, DML_Element inserts one carrying that amount. The element type
        /// comes from the hidden field set while the grid was bound, so every row uses the same
        /// one.
        /// </summary>
        private void TaxGenerate()
        {
            foreach (GridViewRow row in GridView1.Rows)
            {
                // Reset for each row so that an amount from the previous assignment is never
                // written for this one.
                tax = "";
                obj_db = new Database(); ds = new DataSet(); spParam = new SqlParameter[2];
                if (((CheckBox)row.FindControl("chk_payroll")).Checked == true)
                {
                    assignment_id = ((HiddenField)row.FindControl("hid_ASSIGNMENT_ID")).Value;
                    spParam[0] = obj_db.Parameter("@ASSIGNMENT_ID", assignment_id, "String", "In");
                    spParam[1] = obj_db.Parameter("@Date", Global.sysdate, "DateTime", "In");
                    ds = obj_db.Local_GetDataSetSP("SP_TAX_CALCULATE", spParam);

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        tax = ds.Tables[0].Rows[0]["Amount"].ToString();
                        // Looks for an existing entry with exactly these start and end dates; the
                        // result decides below between inserting and reporting that tax was
                        // already calculated. ds is reused here, so the tax result is gone after
                        // this statement, which is why Amount is read first.
                        ds = obj_db.Local_GetDataSet("select distinct EFFECTIVE_START_DATE,EFFECTIVE_END_DATE from PAY_ELEMENT_ENTRIES where EFFECTIVE_START_DATE = '" + ToSqlDate(hid_period_start_date.Value) + "' and EFFECTIVE_END_DATE = '" + ToSqlDate(hid_period_end_date.Value) + "' and ASSIGNMENT_ID=" + ToSqlInt(assignment_id) + " and ELEMENT_TYPE_ID=" + ToSqlInt(hid_element_type_id.Value));
                        if (tax != "")
                        {
                            if (ds.Tables[0].Rows.Count <= 0)
                            {
                                // Insert failures are discarded here, so the success message below
                                // appears whether or not the insert worked. By that point
                                // DML_Element has already put its own error text on the page.
                                try { DML_Element("I", hid_period_start_date.Value, hid_period_end_date.Value, hid_element_type_id.Value, assignment_id, tax); }
                                catch (Exception) { }
                                divMessage.Visible = true; lblMessage.Text = "Income Tax has been Calculated for the month of " + period + "...!";
                            }
                            else
                            { divMessage.Visible = true; lblMessage.Text = "Income Tax already Calculated of this month " + period; }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Stores in Element_Entry_ID the first element entry of type hid_element_type_id for this
        /// assignment whose start date falls inside the period. With no match the field is left
        /// unchanged.
        /// </summary>
        private void GetTaxElement(string assignment_id)
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select ELEMENT_ENTRY_ID from PAY_ELEMENT_ENTRIES where EFFECTIVE_START_DATE between '" + ToSqlDate(hid_period_start_date.Value) + "' and '" + ToSqlDate(hid_period_end_date.Value) + "' and ELEMENT_TYPE_ID=" + ToSqlInt(hid_element_type_id.Value) + " and ASSIGNMENT_ID =" + ToSqlInt(assignment_id));
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first matching entry is kept when the period holds several.
                Element_Entry_ID = ds.Tables[0].Rows[0]["ELEMENT_ENTRY_ID"].ToString(); 
            }

        }
        #endregion

        #region DML Element
        /// <summary>
        /// Writes one row through Sp_DML_PAY_ELEMENT_ENTRIES and, for an insert, one value row for
        /// each input value of the element. The element link is looked up first, using the obj_db
        /// the caller left in place. Most of the 54 parameters receive DBNull.Value.ToString(),
        /// which is an empty string. Errors are shown on the page and rethrown so callers can undo
        /// or skip.
        /// </summary>
        private void DML_Element(string DML_Type, string period_start_date, string period_end_date, string element_type_id, string assignment_ids, string ScreenValue)
        {
            try
            {
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet("select ELEMENT_LINK_ID from PAY_ELEMENT_LINKS where ELEMENT_TYPE_ID=" + ToSqlInt(element_type_id));
                // Only the first link row is used when an element type has several. With no link
                // row, Rows[0] throws and the catch below reports and rethrows.
                string link_id = ds.Tables[0].Rows[0]["ELEMENT_LINK_ID"].ToString();
                obj_db = new Database();
                // The array size must match the number of slots filled below. Index 52 is the
                // output parameter, and its value becomes the new Element_Entry_ID.
                spParam = new SqlParameter[54];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", period_start_date, "DateTime", "In");
                spParam[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", period_end_date, "DateTime", "In");
                spParam[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[4] = obj_db.dbParameter("@ASSIGNMENT_ID", assignment_ids, "Int32", "In");
                spParam[5] = obj_db.dbParameter("@UPDATING_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[6] = obj_db.dbParameter("@ELEMENT_LINK_ID", link_id, "Int32", "In");
                spParam[7] = obj_db.dbParameter("@ORIGINAL_ENTRY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[8] = obj_db.dbParameter("@CREATOR_TYPE", DBNull.Value.ToString(), "String", "In");
                spParam[9] = obj_db.dbParameter("@ENTRY_TYPE", DBNull.Value.ToString(), "String", "In");
                spParam[10] = obj_db.dbParameter("@COMMENT_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[11] = obj_db.dbParameter("@CREATOR_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[12] = obj_db.dbParameter("@REASON", DBNull.Value.ToString(), "String", "In");
                spParam[13] = obj_db.dbParameter("@TARGET_ENTRY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[14] = obj_db.dbParameter("@SOURCE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[15] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[16] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[17] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[18] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[19] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[20] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
                spParam[21] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
                spParam[22] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
                spParam[23] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
                spParam[24] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
                spParam[25] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
                spParam[26] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
                spParam[27] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
                spParam[28] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
                spParam[29] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
                spParam[30] = obj_db.dbParameter("@balance_account", "", "String", "In");
                spParam[31] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[32] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[33] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[34] = obj_db.dbParameter("@SUBPRIORITY", DBNull.Value.ToString(), "Int32", "In");
                spParam[35] = obj_db.dbParameter("@PERSONAL_PAYMENT_METHOD_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[36] = obj_db.dbParameter("@DATE_EARNED", DBNull.Value.ToString(), "DateTime", "In");
                spParam[37] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParam[38] = obj_db.dbParameter("@BALANCE_ADJ_COST_FLAG", DBNull.Value.ToString(), "String", "In");
                spParam[39] = obj_db.dbParameter("@SOURCE_ASG_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[40] = obj_db.dbParameter("@SOURCE_LINK_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[41] = obj_db.dbParameter("@SOURCE_TRIGGER_ENTRY", DBNull.Value.ToString(), "Int32", "In");
                spParam[42] = obj_db.dbParameter("@SOURCE_PERIOD", DBNull.Value.ToString(), "Int32", "In");
                spParam[43] = obj_db.dbParameter("@SOURCE_RUN_TYPE", DBNull.Value.ToString(), "Int32", "In");
                spParam[44] = obj_db.dbParameter("@UPDATING_ACTION_TYPE", DBNull.Value.ToString(), "String", "In");
                spParam[45] = obj_db.dbParameter("@SOURCE_START_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParam[46] = obj_db.dbParameter("@SOURCE_END_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParam[47] = obj_db.dbParameter("@ELEMENT_TYPE_ID", element_type_id, "Int32", "In");
                spParam[48] = obj_db.dbParameter("@ALL_ENTRY_VALUES_NULL", DBNull.Value.ToString(), "String", "In");
                spParam[49] = obj_db.dbParameter("@LABEL_IDENTIFIER", DBNull.Value.ToString(), "String", "In");
                spParam[50] = obj_db.dbParameter("@PREV_UPD_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParam[51] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParam[52] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[53] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                // The output value replaces Element_Entry_ID, so DML_Input_Values and
                // get_add_fields_Input_Values below attach their rows to the entry just written.
                Element_Entry_ID = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRIES", spParam, 52);

                if (DML_Type == "I" && Element_Entry_ID != "")
                {
                    // Reloads the page field ds with the element's input values. The loop below
                    // iterates this result, not the link lookup above, so this call must stay
                    // between the insert and the loop.
                    get_add_fields_Input_Values(element_type_id);
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        DML_Input_Values("I", "0", r["INPUT_VALUE_ID"].ToString(), period_start_date, period_end_date, ScreenValue);
                        // Only the first input value receives the screen amount; the rest are
                        // inserted blank. With three input values and an amount of "1500", the
                        // first value row gets "1500" and the other two get an empty string.
                        ScreenValue = "";
                    }
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                throw;
            }
        }
        #endregion

        #region DML Input Values
        /// <summary>
        /// Inserts or updates one entry value through Sp_DML_PAY_ELEMENT_ENTRY_VALUES under the
        /// entry held in Element_Entry_ID, so it must follow the call that set that field. The
        /// caller supplies the value id; DML_Element passes "0" for inserts. Failures are shown on
        /// the page but not rethrown, so DML_Element carries on with the next input value.
        /// </summary>
        private void DML_Input_Values(string DML_Type, string ELEMENT_ENTRY_VALUE_ID, string INPUT_VALUE_ID, string period_start_date, string period_end_date, string SCREEN_ENTRY_VALUE)
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[9];
                spParam[0] = obj_db.dbParameter("@ELEMENT_ENTRY_VALUE_ID", ELEMENT_ENTRY_VALUE_ID, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", period_start_date, "DateTime", "In");
                spParam[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", period_end_date, "DateTime", "In");
                spParam[3] = obj_db.dbParameter("@INPUT_VALUE_ID", INPUT_VALUE_ID, "Int32", "In");
                spParam[4] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "Int32", "In");
                spParam[5] = obj_db.dbParameter("@SCREEN_ENTRY_VALUE", SCREEN_ENTRY_VALUE, "String", "In");
                spParam[6] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParam[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[8] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                // Index 7 is the output slot; its returned value is not kept.
                obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRY_VALUES", spParam, 7);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #endregion

        #region Get Additional Fields - Input Values
        /// <summary>
        /// Loads the input values defined for an element type into the page field ds, then fills
        /// each row's value column with the SCREEN_ENTRY_VALUE already stored for that input under
        /// Element_Entry_ID and effective at Global.GetSysDate(). A null end date counts as open.
        /// DML_Element relies on ds holding this result afterwards. Errors are shown but not
        /// rethrown.
        /// </summary>
        private void get_add_fields_Input_Values(string element_type_id)
        {
            try
            {
                string val = "";
                string table = "PAY_ELEMENT_ENTRY_VALUES"; string where_condition = "  WHERE ELEMENT_ENTRY_ID = '" + Element_Entry_ID + "'  AND '" + Global.GetSysDate() + "' BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";
                obj_db = new Database(); spParam = new SqlParameter[3];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", element_type_id, "String", "In");
                spParam[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "String", "In");
                spParam[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_INPUT_VALUES", spParam);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    val = "SELECT SCREEN_ENTRY_VALUE as col_value FROM " + table + where_condition + " AND INPUT_VALUE_ID = '" + row["INPUT_VALUE_ID"].ToString() + "'";
                    // Writes into the in-memory row only; nothing here saves it to the database.
                    // The procedure's result must include a value column, or the assignment
                    // throws.
                    row["value"] = obj_db.ExecuteScalar(val);
                }
            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        #endregion

        #region Get Employees - Run Process
        /// <summary>
        /// Loads the employee list for the selected payroll and period, filtered by the three
        /// dropdowns, and binds it to GridView1, which in turn runs GridView1_RowDataBound for each
        /// row. Most actions call this afterwards so the status column reflects their changes.
        /// </summary>
        private void get_employees()
        {
            try
            {
                ds = new DataSet();
                obj_db = new Database(); spParam = new SqlParameter[7];
                spParam[0] = obj_db.Parameter("@TIME_PERIOD_ID", hid_period_id.Value, "Int32", "In");
                spParam[1] = obj_db.Parameter("@PAYROLL_ID", hid_payroll_id.Value, "Int32", "In");
                spParam[2] = obj_db.Parameter("@TIME_PERIOD_DATE_FROM", hid_period_start_date.Value, "DateTime", "In");
                // The slots are filled out of order, but all seven are set before the call.
                spParam[6] = obj_db.Parameter("@DATE", Global.sysdate, "DateTime", "In");

                // An empty selection, which covers both the "---- Select ----" and the "No Data
                // Found." items, is sent as "%" instead of an id.
                spParam[3] = obj_db.Parameter("@ORGANIZATION_ID", ddl_org.SelectedValue == "" ? "%" : ddl_org.SelectedValue, "String", "In");
                spParam[4] = obj_db.Parameter("@GRADE_ID", ddl_grd.SelectedValue == "" ? "%" : ddl_grd.SelectedValue, "String", "In");
                spParam[5] = obj_db.Parameter("@POSITION_ID", ddl_position.SelectedValue == "" ? "%" : ddl_position.SelectedValue, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PAY_PROCESS", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds.Tables[0];
                    GridView1.DataBind();
                    // Freshly bound rows start unticked, so the select-all box is cleared to
                    // match.
                    if (chk_to_all.Checked == true)
                    {
                        chk_to_all.Checked = false;
                    }
                }
                else
                {
                    // An empty result is still bound so that the previous rows disappear.
                    GridView1.DataSource = ds.Tables[0];
                    GridView1.DataBind();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #endregion

        #region Get Run Results - Rpt
        /// <summary>
        /// Binds one row's nested repeater. The local ds shadows the page field, so the caller's
        /// data set is left untouched.
        /// </summary>
        private void get_run_results(string person_id, Repeater rpt_run_result)
        {
            try
            {
                DataSet ds = new DataSet(); spParam = new SqlParameter[2];
                obj_db = new Database();
                spParam[0] = obj_db.dbParameter("@TIME_PERIOD_ID", hid_period_id.Value, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@PERSON_ID", person_id, "Int32", "In");
                ds = obj_db.Local_GetDataSetSP("SP_VIEW_RUN_RESULTS", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_run_result.DataSource = ds.Tables[0];
                    rpt_run_result.DataBind();
                }
                else
                { rpt_run_result.DataSource = null; rpt_run_result.DataBind(); }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Returns the run result values for an element type and assignment in the selected period.
        /// It returns null when there are none, or when the call fails, in which case the error is
        /// shown on the page.
        /// </summary>
        public DataTable get_run_result_value(string element_type_id, string assignment_id)
        {
            try
            {
                DataSet ds = new DataSet(); spParam = new SqlParameter[3];
                obj_db = new Database();
                spParam[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", element_type_id, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@TIME_PERIOD_ID", hid_period_id.Value, "Int32", "In");
                spParam[2] = obj_db.dbParameter("@ASSIGNMENT_ID", assignment_id, "Int32", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_RUN_RESULT_VALUES", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                return null;
            }
        }
        #endregion

        #region Run Payroll
        /// <summary>
        /// Processes every row whose status is "Open" and whose chk_payroll is ticked. The loan
        /// checkbox decides what happens to the loan deduction entry. If it is enabled and
        /// unticked, the running deduction entry is moved past this period before processing. If it
        /// is enabled and ticked, this period's installment is recorded after processing and the
        /// loan is closed once paid off. A disabled loan box does neither. The first exception
        /// stops the loop, and earlier rows stay processed.
        /// </summary>
        private void run_payroll()
        {
            try
            {
                #region Variable Declaration
                string assignment_ids;
                #endregion
                #region For Loop
                for (int i = 0; i < this.GridView1.Rows.Count; i++)
                {
                    // Read for every row but used only for open, ticked rows.
                    assignment_ids = ((HiddenField)this.GridView1.Rows[i].FindControl("hid_ASSIGNMENT_ID")).Value;
                    if (this.GridView1.Rows[i].Cells[4].Text == "Open")
                    {
                        #region Get Checkbox Status
                        CheckBox chk = (CheckBox)this.GridView1.Rows[i].FindControl("chk_payroll");
                        CheckBox chk_l = (CheckBox)this.GridView1.Rows[i].FindControl("chk_loan");
                        string person_id = (this.GridView1.Rows[i].FindControl("hid_person_id") as HiddenField).Value;
                        #endregion
                        #region Checkbox - Checked
                        if (chk.Checked == true)
                        { 
                            if (chk_l.Checked == false && chk_l.Enabled == true)
                            {
                                // Must run before run_process_payroll_action so the deduction
                                // entry is already out of this period when the procedure runs. If
                                // it throws, this row is not processed.
                                UpdateLoanDeductionElementDate(assignment_ids);
                            }
                            run_process_payroll_action(assignment_ids);
                            if (chk_l.Checked == true && chk_l.Enabled == true)
                            {
                                // The installment is recorded before EndLoanElement computes the
                                // balance, so this period's payment counts toward paying off the
                                // loan.
                                GetLoanDeductionAmount(person_id);
                                EndLoanElement(person_id, assignment_ids);
                            }
                            divMessage.Visible = true;
                            lblMessage.Text = "Payroll Process Has Been Compeleted...";
                        }
                        #endregion 
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// For each grid row, fetches that person's run results for the period and binds them to
        /// GridView1 itself, replacing the grid's current data on each pass. An empty result binds
        /// a null source.
        /// </summary>
        private void get_run_results()
        {
            try
            {
                DataSet ds=new DataSet(); spParam = new SqlParameter[2];
                obj_db = new Database();
                foreach (GridViewRow row in GridView1.Rows)
                {
                    HiddenField person_id = (HiddenField)row.FindControl("hid_person_id");
                    spParam[0] = obj_db.dbParameter("@TIME_PERIOD_ID", hid_period_id.Value, "Int32", "In");
                    spParam[1] = obj_db.dbParameter("@PERSON_ID", person_id.Value, "Int32", "In");
                    ds = obj_db.Local_GetDataSetSP("SP_VIEW_RUN_RESULTS", spParam);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        GridView1.DataSource = ds.Tables[0];
                        GridView1.DataBind();
                    }
                    else
                    { GridView1.DataSource = null; GridView1.DataBind(); }
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #endregion

        #region Update Loan Deduction Element Date
        /// <summary>
        /// Moves the open loan deduction entry (element type 28) around the period. The open entry
        /// and its values are closed on the day before the period start, and a new entry with the
        /// same amount is inserted from the day after the period end with no end date. For a period
        /// running from the first to the last day of a month, the old entry ends on the last day of
        /// the previous month and the new one starts on the first day of the next. Nothing happens
        /// when the assignment has no open entry.
        /// </summary>
        private void UpdateLoanDeductionElementDate(string assignment_id)
        {
            string amount = "";
            string ele_id = "";
            obj_db = new Database();
             DataSet ds = new DataSet();
            // Takes the first value row of the open entry; its SCREEN_ENTRY_VALUE is the amount
            // carried over to the new entry. The inner select must return at most one entry,
            // because SQL Server raises an error when a subquery compared with = returns several
            // rows.
            ds = obj_db.Local_GetDataSet("select top 1 ELEMENT_ENTRY_ID,SCREEN_ENTRY_VALUE from PAY_ELEMENT_ENTRY_VALUES where ELEMENT_ENTRY_ID = (select ELEMENT_ENTRY_ID from PAY_ELEMENT_ENTRIES where ELEMENT_TYPE_ID=28 and ASSIGNMENT_ID=" + ToSqlInt(assignment_id) + " and EFFECTIVE_END_DATE is null)");
            if (ds.Tables[0].Rows.Count > 0)
            {
                amount = ds.Tables[0].Rows[0]["SCREEN_ENTRY_VALUE"].ToString();
                ele_id = ds.Tables[0].Rows[0]["ELEMENT_ENTRY_ID"].ToString();

                // Parsed with the request's culture, unlike ToSqlDate.
                DateTime from = DateTime.Parse(hid_period_start_date.Value);
                string _sdate = from.AddDays(-1).ToString("yyyy-MM-dd");

                DateTime to = DateTime.Parse(hid_period_end_date.Value);
                string _edate = to.AddDays(1).ToString("yyyy-MM-dd");

                // The entry and its value rows are closed first, so the new entry that starts
                // after the period is the only one left open.
                obj_db.ExecuteNonQuery("update  PAY_ELEMENT_ENTRIES set EFFECTIVE_END_DATE = '" + _sdate + "'  where ASSIGNMENT_ID = " + ToSqlInt(assignment_id) + " and ELEMENT_TYPE_ID=28 and EFFECTIVE_END_DATE is null");
                 obj_db.ExecuteNonQuery("update  PAY_ELEMENT_ENTRY_VALUES set EFFECTIVE_END_DATE = '" + _sdate + "'  where ELEMENT_ENTRY_ID = " + ele_id);

                try
                {
                    // An empty end date leaves the new entry open-ended. The current
                    // Element_Entry_ID is sent as the entry id and then replaced by the
                    // procedure's output.
                    DML_Element("I", _edate.ToString(), "", "28", assignment_id, amount);
                }
                catch (Exception)
                {
                    // If the insert fails, both closed rows are reopened by setting their end date
                    // back to null, keyed on the entry id. The error is then rethrown to
                    // run_payroll, so this assignment is not processed.
                    foreach (string table in new[] { "PAY_ELEMENT_ENTRIES", "PAY_ELEMENT_ENTRY_VALUES" })
                    {
                        SqlCommand objCmd = new SqlCommand("update " + table + " set EFFECTIVE_END_DATE = null where ELEMENT_ENTRY_ID = @ID", new Database().GetConnection());
                        objCmd.Parameters.AddWithValue("@ID", Convert.ToInt32(ele_id));
                        objCmd.Connection.Open(); objCmd.ExecuteNonQuery(); objCmd.Connection.Close();
                    }
                    throw;
                }

            }
        }
        #endregion

        #region End Loan Element
        /// <summary>
        /// Closes the loan and its deduction entry once nothing is left to pay. The query gives
        /// each of the person's loans its total LOAN_AMOUNT minus all installment amounts recorded
        /// in LOAN_INFO_DETAIL. A loan of 12000 with twelve recorded installments of 1000 gives 0,
        /// so the open type-28 entry, its values and the loan master row are all ended.
        /// </summary>
        private void EndLoanElement(string person_id, string assign_id)
        {
            string ele_id = "";
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select LOAN_ID,isnull(SUM(LOAN_AMOUNT),0)-(select isnull(sum(AMOUNT),0) from LOAN_INFO_DETAIL as d where d.LOAN_ID=m.LOAN_ID AND D.PERSON_ID=" + ToSqlInt(person_id) + ") as value from LOAN_INFO_MASTER as m where m.PERSON_ID=" + ToSqlInt(person_id) + " group by m.LOAN_ID");

            if (ds.Tables[0].Rows.Count > 0)
            {
                string id = ds.Tables[0].Rows[0]["LOAN_ID"].ToString();
                // Only the first loan row's balance is tested. A zero or negative result counts as
                // paid off.
                double loan_amount = Convert.ToDouble(ds.Tables[0].Rows[0]["value"].ToString());
                if (loan_amount <= 0)
                {
                    DataSet _ds = new DataSet();
                    _ds = obj_db.Local_GetDataSet("select top 1 ELEMENT_ENTRY_ID from PAY_ELEMENT_ENTRY_VALUES where ELEMENT_ENTRY_ID = (select ELEMENT_ENTRY_ID from PAY_ELEMENT_ENTRIES where ELEMENT_TYPE_ID=28 and ASSIGNMENT_ID=" + ToSqlInt(assign_id) + " and EFFECTIVE_END_DATE is null)");
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        ele_id = _ds.Tables[0].Rows[0]["ELEMENT_ENTRY_ID"].ToString();
                        // All three updates use the period end date, so the deduction still
                        // applies to this period.
                        obj_db.ExecuteNonQuery("update  PAY_ELEMENT_ENTRIES set EFFECTIVE_END_DATE = '" + ToSqlDate(hid_period_end_date.Value) + "'  where ASSIGNMENT_ID = " + ToSqlInt(assign_id) + " and ELEMENT_TYPE_ID=28 and EFFECTIVE_END_DATE is null");
                        obj_db.ExecuteNonQuery("update  PAY_ELEMENT_ENTRY_VALUES set EFFECTIVE_END_DATE = '" + ToSqlDate(hid_period_end_date.Value) + "'  where ELEMENT_ENTRY_ID = " + ele_id);
                        obj_db.ExecuteNonQuery("update  LOAN_INFO_MASTER set END_DATE = '" + ToSqlDate(hid_period_end_date.Value) + "'  where LOAN_ID = " + id);
                    }
                }
            }
        }
        #endregion

        #region Run Process Payroll
        /// <summary>
        /// Runs SP_PROCESS_PAYROLL_ACTION for one assignment in the selected payroll and period,
        /// recorded against the session user. Errors are shown and rethrown, which stops
        /// run_payroll's loop.
        /// </summary>
        private void run_process_payroll_action(string assignmnet_id)
        {
            try
            {
                spParam = new SqlParameter[4];
                obj_db = new Database();
                spParam[0] = obj_db.dbParameter("@PAYROLL_ID", hid_payroll_id.Value, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@TIME_PERIOD_ID", hid_period_id.Value, "Int32", "In");
                spParam[2] = obj_db.dbParameter("@USER_ID", Session["u_id"].ToString(), "Int32", "In");
                spParam[3] = obj_db.dbParameter("@ASSIGNMENT_ID", assignmnet_id, "Int32", "In");

                obj_db.ExecuteSP_NoReturnVal("SP_PROCESS_PAYROLL_ACTION", spParam);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                throw;
            }
        }
        #endregion

        #region Run Rollback Process
        /// <summary>
        /// Rolls back one assignment's processing for the period through SP_ROLLBACK_QUICK_PAY,
        /// passing whatever Element_Entry_ID holds at that moment. It proceeds only when
        /// Check_GL_STATUS allows it, and rebinds the grid after each rollback. Errors are shown
        /// but not rethrown, so callers continue with the next assignment.
        /// </summary>
        private void run_rollback_process(string assignment_id)
        {
            try
            {
                // A false result skips the rollback. The only message is the one Check_GL_STATUS
                // shows when GL transfer has already happened.
                if (Check_GL_STATUS() == true)
                {
                    spParam = new SqlParameter[4];
                    obj_db = new Database();
                    spParam[0] = obj_db.dbParameter("@TIME_PERIOD_ID", hid_period_id.Value, "Int32", "In");
                    spParam[1] = obj_db.dbParameter("@ASSIGNMENT_ID", assignment_id, "Int32", "In");
                    spParam[2] = obj_db.dbParameter("@PAYROLL_ID", hid_payroll_id.Value, "Int32", "In");
                    spParam[3] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "Int32", "In");
                    obj_db.Local_ExecuteSP("SP_ROLLBACK_QUICK_PAY", spParam);
                    get_employees();
                    divMessage.Visible = true;
                    lblMessage.Text = "Rollback Process has been successfully done...!";
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #endregion

        #region Data Bind - DropDown
        /// <summary>
        /// Fills the organisation dropdown from FN_GET_ORG_USERS, called with the session user id
        /// and Global.sysdate. The function's result must expose id and desc columns.
        /// </summary>
        private void bind_organization()
        {
            try
            {

                obj_db = new Database();
                string qry = "";
                qry = "select * from dbo.FN_GET_ORG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_org.DataValueField = "id";
                    ddl_org.DataTextField = "desc";
                    ddl_org.DataSource = ds.Tables[0];
                    ddl_org.DataBind();
                    // The leading item has an empty value, which get_employees turns into "%".
                    ListItem li1 = new ListItem("---- Select ----", "");
                    ddl_org.Items.Insert(0, li1);
                }
                else
                {
                    // With no rows, the dropdown gets only a placeholder, also with an empty
                    // value.
                    ListItem li2 = new ListItem("No Data Found.", "");
                    ddl_org.Items.Insert(0, li2);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }

        }
        /// <summary>
        /// Has no try block, so an exception from the query propagates out of Page_Load. An empty
        /// result leaves the list with no items at all.
        /// </summary>
        private void bind_position()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select POSITION_ID as id , NAME as [desc] from PER_POSITIONS");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_position.DataTextField = "desc";
                ddl_position.DataValueField = "id";
                ddl_position.DataSource = ds.Tables[0];
                ddl_position.DataBind();
                ListItem li1 = new ListItem("---- Select ----", "");
                ddl_position.Items.Insert(0, li1);
            }
        }
        private void bind_grade()
        {
            try
            {
                obj_db = new Database();
                string qry = "Select grade_id as [id]  , name as [desc] from HR_GRADES";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_grd.DataValueField = "id";
                    ddl_grd.DataTextField = "desc";
                    ddl_grd.DataSource = ds.Tables[0];
                    ddl_grd.DataBind();
                    ListItem li1 = new ListItem("---- Select ----", "");
                    ddl_grd.Items.Insert(0, li1);
                }
                else
                {
                    ListItem li2 = new ListItem("No Data Found.", "");
                    ddl_grd.Items.Insert(0, li2);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        #endregion

        #region DML Loan Detail
        /// <summary>
        /// Inserts an installment row through SP_DML_LOAN_INFO_DETAIL. The slots are filled out of
        /// order, but all twelve are set; index 7 is the output. The returned key is stored in the
        /// id parameter, which shadows the page field, so neither the caller nor DML_GL_DETAIL sees
        /// it.
        /// </summary>
        private void DML_LOAN_DETAIL(string dml_type, string id, string rcv_date, string amount, string payment_mode, string markup, string person_id)
        {
            obj_db = new Database();
            spParam = new SqlParameter[12];
            spParam[0] = obj_db.dbParameter("@LOAN_ID", id, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@LOAN_DETAIL_ID", "0", "Int32", "In");
            spParam[2] = obj_db.dbParameter("@RECEIVED_DATE", rcv_date, "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@AMOUNT", amount, "Double", "In");
            spParam[9] = obj_db.dbParameter("@PAYMENT_MODE", payment_mode, "Int32", "In");
            spParam[4] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParam[8] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[10] = obj_db.dbParameter("@PERSON_ID", person_id, "Int32", "In");
            spParam[11] = obj_db.dbParameter("@MARKUP", markup, "Int32", "In");

            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_LOAN_INFO_DETAIL", spParam, 7);
        }
        #endregion

        #region Get Loan Deduction Amount
        /// <summary>
        /// Records one installment for the person's first loan row, using INSTALLMENT_AMOUNT, the
        /// period start as the received date, payment mode "3" and a markup of 0. Nothing is
        /// written before the loan's payment_first_date: if that date is later than the period
        /// start, the check fails and this period is skipped.
        /// </summary>
        private void GetLoanDeductionAmount(string person_id)
        {
            obj_db = new Database(); ds = new DataSet();
              ds = obj_db.Local_GetDataSet("select LOAN_ID,INSTALLMENT_AMOUNT,payment_first_date from LOAN_INFO_MASTER as m where m.PERSON_ID=" + ToSqlInt(person_id) + " GROUP BY LOAN_ID,INSTALLMENT_AMOUNT,payment_first_date");
            if (ds.Tables[0].Rows.Count > 0)
            {
                string loan_id = ds.Tables[0].Rows[0]["LOAN_ID"].ToString();
                string loan_amount = ds.Tables[0].Rows[0]["INSTALLMENT_AMOUNT"].ToString();
                string pfd = ds.Tables[0].Rows[0]["payment_first_date"].ToString();
                // An empty loan id or amount also skips the insert. Both dates are converted with
                // the request's culture.
                if (loan_id != "" && loan_amount != "" && Convert.ToDateTime(hid_period_start_date.Value) >= Convert.ToDateTime(pfd))
                {
                    double markup = 0;
                    DML_LOAN_DETAIL("I", loan_id, hid_period_start_date.Value, loan_amount, "3", markup.ToString(), person_id);
                }
            }
        }
        #endregion

        #region Create Pdf
        /// <summary>
        /// Renders the payslip report to ~/PDF/&lt;fileName&gt;.pdf. SP_RPT_EMPLOYEE_PAYSLIP
        /// supplies the rows for the assignment and period. RPT_PAYSLIP.rdlc must declare a data
        /// set named DataSet1 and the parameters orgname, month and year, or LocalReport raises an
        /// error.
        /// </summary>
        private void CreatePDF(string fileName, string assigment)
        {
            #region Get Report Data
            ds=new DataSet();
            obj_db = new Database(); spParam = new SqlParameter[2];
            spParam[0] = obj_db.Parameter("@TIME_PERIOD_ID", hid_period_id.Value, "Int32", "In");
            spParam[1] = obj_db.Parameter("@ASSIGNMENT_ID", assigment, "Int32", "In");
            ds = obj_db.Local_GetDataSetSP("SP_RPT_EMPLOYEE_PAYSLIP", spParam);
            #endregion

            #region Report Viewer
            ReportViewer rpt_viewer = new ReportViewer();
            rpt_viewer.ProcessingMode = ProcessingMode.Local;
            string rpt_path = HttpContext.Current.Server.MapPath("~/Report/HR/RPT_PAYSLIP.rdlc");
            #endregion

            #region Parameter
            rpt_viewer.LocalReport.ReportPath = rpt_path;
            ReportDataSource dataSource = new ReportDataSource("DataSet1", ds.Tables[0]);
            rpt_viewer.LocalReport.DataSources.Add(dataSource);
            ReportParameter p1 = new ReportParameter("orgname", "Quaretec Consulting Pvt. Limited");
            // The month name and year come from the period start; the month name uses the
            // request's culture.
            ReportParameter p2 = new ReportParameter("month", Convert.ToDateTime(hid_period_start_date.Value).ToString("MMMM"));
            ReportParameter p3 = new ReportParameter("year", Convert.ToDateTime(hid_period_start_date.Value).Year.ToString());
            rpt_viewer.LocalReport.SetParameters(new[] { p1, p2, p3 });
            #endregion

            #region Warnings
            string mimeType, encoding, extension;
            Warning[] warnings;
            string[] streamids;
            // Rendered with the PDF renderer. The mime type, encoding, extension, stream ids and
            // warnings it reports are not inspected.
            byte[] bytes = rpt_viewer.LocalReport.Render("PDF", "<DeviceInfo><OutputFormat>PDF</OutputFormat><HumanReadablePDF>False</HumanReadablePDF></DeviceInfo>", out mimeType, out encoding, out extension, out streamids, out warnings);
            #endregion

            #region Write
          
            // The directory is created on first use. FileMode.Create overwrites an existing file
            // of the same name, so rendering again for an assignment replaces its payslip.
            string str_p = Server.MapPath("~/PDF/");
            string output = System.String.Format("{0}.pdf", System.IO.Path.Combine(str_p, "myfilename"));
            if (!Directory.Exists(str_p))
            {
                Directory.CreateDirectory(str_p);
                FileStream fs = new FileStream(str_p + fileName + ".pdf", FileMode.Create);
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();
            }
            else
            {
                FileStream fs = new FileStream(str_p + fileName + ".pdf", FileMode.Create);
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();
            } 
            #endregion
        }
        #endregion

        #region Get Ledger
        /// <summary>
        /// Keeps the first LDGER_ID from GL_ACCOUNTING_SETUP in ledger for the journal header and
        /// lines. With no setup row, ledger stays as it was.
        /// </summary>
        private void GetLedger()
        {
            ds = new DataSet();
            obj_db = new Database();
            ds = obj_db.Local_GetDataSet("select LDGER_ID from GL_ACCOUNTING_SETUP");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ledger = ds.Tables[0].Rows[0]["LDGER_ID"].ToString();
            }
        }
        #endregion

        #region Get GlPeriod
        /// <summary>
        /// Finds the GL period whose start date equals this payroll's period start and keeps its
        /// PERIOD_NAME for the journal header and lines. Only an exact start-date match counts.
        /// </summary>
        private void GetGLPeriod()
        {
            ds = new DataSet();
            obj_db = new Database();
            ds = obj_db.Local_GetDataSet("select distinct g.PERIOD_NAME from GL_PERIODS g  inner join PER_TIME_PERIODS as p on p.START_DATE=g.START_DATE where p.START_DATE='" + ToSqlDate(hid_period_start_date.Value) + "' and p.PAYROLL_ID=" + ToSqlInt(hid_payroll_id.Value) + "");
            if (ds.Tables[0].Rows.Count > 0)
            {
                PERIOD_NAME = ds.Tables[0].Rows[0]["PERIOD_NAME"].ToString();
            }
        }
        #endregion

        #region GetCurrency
        /// <summary>
        /// Keeps the first CURRENCY_CODE from GL_ACCOUNTING_SETUP for the journal header.
        /// </summary>
        private void Get_Currency()
        {
            ds = new DataSet();
            obj_db = new Database();
            ds = obj_db.Local_GetDataSet("select CURRENCY_CODE from GL_ACCOUNTING_SETUP");
            if (ds.Tables[0].Rows.Count > 0)
            {
                CURRENCY_CODE = ds.Tables[0].Rows[0]["CURRENCY_CODE"].ToString();
            }
        }
        #endregion

        #region Generate V-Code
        string v_code;
        /// <summary>
        /// Builds the journal voucher code as "JV-", then the yyMM of the period start (or of today
        /// when no period is chosen), then "-" and a four-digit counter.
        /// </summary>
        private void Generate_V_Code()
        {
            string yr = DateTime.Now.ToString("yy");
            string m = DateTime.Now.ToString("MM");
            string ym = hid_period_start_date.Value == "" ? yr + m : DateTime.Parse(hid_period_start_date.Value).ToString("yy") + DateTime.Parse(hid_period_start_date.Value).ToString("MM");
            ds = new DataSet();
            obj_db = new Database();
            // The counter is the highest suffix after the last '-' among all existing
            // EXTERNAL_REFERENCE values, plus one. For "AB-12-0007" (length 10), the reversed text
            // has '-' at position 5, so the substring starts at 10 - 5 + 2 = 7 and gives "0007";
            // 10001 + 7 = 10008, and RIGHT(...,4) gives "0008". With no headers, ISNULL gives '0'
            // and the code ends in "0001". The maximum is taken over text, and above 9999 the
            // four-character cut drops the leading digit.
            ds = obj_db.Local_GetDataSet("select right(10001+ isnull(max(SUBSTRING(EXTERNAL_REFERENCE, LEN(EXTERNAL_REFERENCE) - CHARINDEX('-',REVERSE(EXTERNAL_REFERENCE)) + 2  , LEN(EXTERNAL_REFERENCE))),'0'),4) as EXTERNAL_REFERENCE  FROM gl_je_headers");
            v_code = "JV-" + ym + "-" + ds.Tables[0].Rows[0]["EXTERNAL_REFERENCE"].ToString();
        }
        #endregion

        #region DML - GL Master
        /// <summary>
        /// Inserts the journal header through SP_DML_GL_JE_HEADERS using ledger, PERIOD_NAME,
        /// CURRENCY_CODE and v_code, so GENERATE_GL_HEADER's lookups must run first. Errors are
        /// shown and rethrown, which stops the GL transfer before any line is written.
        /// </summary>
        private void DML_GL_MASTER()
        {
            try
            {
                #region Parameters
                obj_db = new Database();
                spParam = new SqlParameter[90];
                spParam[0] = obj_db.dbParameter("@JE_HEADER_ID", "0", "Int32", "In");
                spParam[1] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[2] = obj_db.dbParameter("@LEDGER_ID", ledger, "Int32", "In");
                spParam[3] = obj_db.dbParameter("@JE_CATEGORY", "01", "String", "In");
                spParam[4] = obj_db.dbParameter("@JE_SOURCE", "A", "String", "In");
                spParam[5] = obj_db.dbParameter("@PERIOD_NAME", PERIOD_NAME, "String", "In");
                spParam[6] = obj_db.dbParameter("@NAME", "Salary Payable " + PERIOD_NAME, "String", "In");
                spParam[7] = obj_db.dbParameter("@CURRENCY_CODE", CURRENCY_CODE, "String", "In");
                spParam[8] = obj_db.dbParameter("@STATUS", "", "String", "In");
                spParam[9] = obj_db.dbParameter("@DATE_CREATED", System.DateTime.Now.ToString(), "DateTime", "In");
                spParam[10] = obj_db.dbParameter("@ACCRUAL_REV_FLAG", "", "String", "In");
                spParam[11] = obj_db.dbParameter("@MULTI_BAL_SEG_FLAG", "", "String", "In");
                spParam[12] = obj_db.dbParameter("@ACTUAL_FLAG", "", "String", "In");
                spParam[13] = obj_db.dbParameter("@DEFAULT_EFFECTIVE_DATE", Global.sysdate, "DateTime", "In");
                spParam[14] = obj_db.dbParameter("@TAX_STATUS_CODE", "", "String", "In");
                spParam[15] = obj_db.dbParameter("@CONVERSION_FLAG", "", "String", "In");
                spParam[16] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[17] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[18] = obj_db.dbParameter("@ENCUMBRANCE_TYPE_ID", "0", "Int32", "In");
                spParam[19] = obj_db.dbParameter("@BUDGET_VERSION_ID", "", "Int32", "In");
                spParam[20] = obj_db.dbParameter("@BALANCED_JE_FLAG", "N", "String", "In");
                spParam[21] = obj_db.dbParameter("@BALANCING_SEGMENT_VALUE", "", "String", "In");
                spParam[22] = obj_db.dbParameter("@JE_BATCH_ID", "0", "Int32", "In");
                spParam[23] = obj_db.dbParameter("@FROM_RECURRING_HEADER_ID", "0", "Int32", "In");
                spParam[24] = obj_db.dbParameter("@UNIQUE_DATE", "", "String", "In");
                spParam[25] = obj_db.dbParameter("@EARLIEST_POSTABLE_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
                spParam[26] = obj_db.dbParameter("@POSTED_DATE", System.Convert.DBNull.ToString(), "DateTime", "In");
                spParam[27] = obj_db.dbParameter("@ACCRUAL_REV_EFFECTIVE_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
                spParam[28] = obj_db.dbParameter("@ACCRUAL_REV_PERIOD_NAME", "", "String", "In");
                spParam[29] = obj_db.dbParameter("@ACCRUAL_REV_STATUS", "", "String", "In");
                spParam[30] = obj_db.dbParameter("@ACCRUAL_REV_JE_HEADER_ID", "0", "Int32", "In");
                spParam[31] = obj_db.dbParameter("@ACCRUAL_REV_CHANGE_SIGN_FLAG", "", "String", "In");
                spParam[32] = obj_db.dbParameter("@DESCRIPTION", "Salary Payable " + txt_period_name.Text, "String", "In");
                spParam[33] = obj_db.dbParameter("@CONTROL_TOTAL", "0", "Int32", "In");
                spParam[34] = obj_db.dbParameter("@RUNNING_TOTAL_DR", "0", "Int32", "In");
                spParam[35] = obj_db.dbParameter("@RUNNING_TOTAL_CR", "0", "Int32", "In");
                spParam[36] = obj_db.dbParameter("@RUNNING_TOTAL_ACCOUNTED_DR", "0", "Int32", "In");
                spParam[37] = obj_db.dbParameter("@RUNNING_TOTAL_ACCOUNTED_CR", "0", "Int32", "In");
                spParam[38] = obj_db.dbParameter("@CURRENCY_CONVERSION_RATE", "0", "Double", "In");
                spParam[39] = obj_db.dbParameter("@CURRENCY_CONVERSION_TYPE", "0", "String", "In");
                spParam[40] = obj_db.dbParameter("@CURRENCY_CONVERSION_DATE", "", "DateTime", "In");
                spParam[41] = obj_db.dbParameter("@EXTERNAL_REFERENCE", v_code, "String", "In");
                spParam[42] = obj_db.dbParameter("@PARENT_JE_HEADER_ID", "0", "Int32", "In");
                spParam[43] = obj_db.dbParameter("@REVERSED_JE_HEADER_ID", "0", "Int32", "In");
                spParam[44] = obj_db.dbParameter("@ORIGINATING_BAL_SEG_VALUE", "", "String", "In");
                spParam[45] = obj_db.dbParameter("@INTERCOMPANY_MODE", "0", "Int32", "In");
                spParam[46] = obj_db.dbParameter("@DR_BAL_SEG_VALUE", "", "String", "In");
                spParam[47] = obj_db.dbParameter("@CR_BAL_SEG_VALUE", "", "String", "In");
                spParam[48] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[49] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[50] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[51] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[52] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[53] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
                spParam[54] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
                spParam[55] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
                spParam[56] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
                spParam[57] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
                spParam[58] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
                spParam[59] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
                spParam[60] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
                spParam[61] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
                spParam[62] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
                spParam[63] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
                spParam[64] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
                spParam[65] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
                spParam[66] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
                spParam[67] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
                spParam[68] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
                spParam[69] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
                spParam[70] = obj_db.dbParameter("@USSGL_TRANSACTION_CODE", "", "String", "In");
                spParam[71] = obj_db.dbParameter("@CONTEXT2", "", "String", "In");
                spParam[72] = obj_db.dbParameter("@DOC_SEQUENCE_ID", "0", "Int32", "In");
                spParam[73] = obj_db.dbParameter("@DOC_SEQUENCE_VALUE", "", "Int32", "In");
                spParam[74] = obj_db.dbParameter("@JGZZ_RECON_CONTEXT", "", "String", "In");
                spParam[75] = obj_db.dbParameter("@JGZZ_RECON_REF", "", "String", "In");
                spParam[76] = obj_db.dbParameter("@REFERENCE_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
                spParam[77] = obj_db.dbParameter("@LOCAL_DOC_SEQUENCE_ID", "0", "Int32", "In");
                spParam[78] = obj_db.dbParameter("@LOCAL_DOC_SEQUENCE_VALUE", "0", "Int32", "In");
                spParam[79] = obj_db.dbParameter("@DISPLAY_ALC_JOURNAL_FLAG", "", "String", "In");
                spParam[80] = obj_db.dbParameter("@JE_FROM_SLA_FLAG", "", "String", "In");
                spParam[81] = obj_db.dbParameter("@POSTING_ACCT_SEQ_VERSION_ID", "0", "Int32", "In");
                spParam[82] = obj_db.dbParameter("@POSTING_ACCT_SEQ_ASSIGN_ID", "0", "Int32", "In");
                spParam[83] = obj_db.dbParameter("@POSTING_ACCT_SEQ_VALUE", "0", "Int32", "In");
                spParam[84] = obj_db.dbParameter("@CLOSE_ACCT_SEQ_VERSION_ID", "0", "Int32", "In");
                spParam[85] = obj_db.dbParameter("@CLOSE_ACCT_SEQ_ASSIGN_ID", "0", "Int32", "In");
                spParam[86] = obj_db.dbParameter("@CLOSE_ACCT_SEQ_VALUE", "0", "Int32", "In");
                spParam[87] = obj_db.dbParameter("@PAYROLL_ID", hid_payroll_id.Value, "Int32", "In");
                spParam[88] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[89] = obj_db.dbParameter("@DML_TYPE", "I", "String", "In");
                #endregion
                // The key returned in output slot 88 goes into the page field id, which every
                // following DML_GL_DETAIL call uses as JE_HEADER_ID.
                id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_HEADERS", spParam, 88);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
                throw;
            }
        }

        #endregion

        #region Check Period Exist
        /// <summary>
        /// Guards the GL transfer: returns true only when a GL period starts on the payroll
        /// period's start date and the payroll action's GL_STATUS is not "T". The success message
        /// is set here, before any journal is written. The status query's Rows[0] is read without a
        /// count check, so a period with no payroll action throws into btn_tr_gl_Click's catch.
        /// </summary>
        public bool Check_Period_Exist()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select g.PERIOD_NAME from GL_PERIODS g inner join PER_TIME_PERIODS as p on p.START_DATE=g.START_DATE where p.START_DATE='" + ToSqlDate(hid_period_start_date.Value) + "' and p.PAYROLL_ID=" + ToSqlInt(hid_payroll_id.Value));
            if (ds.Tables[0].Rows.Count > 0)
            {
                string gl_period=ds.Tables[0].Rows[0]["PERIOD_NAME"].ToString();
                // The status lookup is keyed on the payroll and the time period, not on the GL
                // period found above.
                ds = obj_db.Local_GetDataSet("select GL_STATUS from PAY_PAYROLL_ACTIONS where PAYROLL_ID=" + ToSqlInt(hid_payroll_id.Value) + " and TIME_PERIOD_ID=" + ToSqlInt(hid_period_id.Value) + "");
                if (ds.Tables[0].Rows[0]["GL_STATUS"].ToString() == "T")
                {
                    divMessage.Visible = true;
                    lblMessage.Text = "GL Transfer Already Processed of Payroll " + txt_period_name.Text;
                    return false;
                }
                else
                {
                    divMessage.Visible = true;
                    lblMessage.Text = "GL Transfer Successfully Processed of Payroll " + txt_period_name.Text;
                    return true;
                }
            }
            else
            {
                divMessage.Visible = true;
                lblMessage.Text = "Period " + period + " does not exist in GL";
                return false;
            }
        }
        #endregion

        #region Check - GL Status
        /// <summary>
        /// Allows a rollback only when a payroll action row exists for the payroll and period and
        /// its GL_STATUS is not "T". A missing row also returns false, but without a message.
        /// </summary>
        public bool Check_GL_STATUS()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select GL_STATUS from PAY_PAYROLL_ACTIONS where PAYROLL_ID=" + ToSqlInt(hid_payroll_id.Value) + " and TIME_PERIOD_ID=" + ToSqlInt(hid_period_id.Value) + "");
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["GL_STATUS"].ToString() == "T")
                {
                    divMessage.Visible = true;
                    lblMessage.Text = "You Cannot Rollback " + txt_period_name.Text + " because GL Transfer has been Processed...!";
                    return false;
                }
                else { return true; }
            }
            else { return false; }
        }
        #endregion

        #region Update - GL STATUS
        /// <summary>
        /// Marks every payroll action of this payroll and period as transferred. From then on,
        /// Check_Period_Exist refuses a second transfer and Check_GL_STATUS refuses any rollback.
        /// </summary>
        private void Update_GL_STATUS()
        {
            obj_db = new Database();
            obj_db.ExecuteNonQuery("UPDATE PAY_PAYROLL_ACTIONS SET GL_STATUS ='T' WHERE PAYROLL_ID=" + ToSqlInt(hid_payroll_id.Value) + " AND TIME_PERIOD_ID=" + ToSqlInt(hid_period_id.Value) + "");
        }
        #endregion

        #region  DML - GL_DETAIL
        /// <summary>
        /// Inserts one journal line under the header key held in id, on account acc_id. An amount
        /// is sent only when it is non-zero; a zero becomes DBNull.Value.ToString(), an empty
        /// string. For debit "1500.50" and credit "0", both debit fields get "1500.5" and both
        /// credit fields are empty. Errors are shown but not rethrown, so a failed line does not
        /// stop the transfer.
        /// </summary>
        private void DML_GL_DETAIL(string dml_type, string d_id, string acc_id, string debit, string credit, string ledger_id, string desc)
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[94];
                spParam[0] = obj_db.dbParameter("@JE_HEADER_ID", id, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@JE_LINE_NUM", d_id, "String", "In");
                spParam[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[3] = obj_db.dbParameter("@LEDGER_ID", ledger_id, "Int32", "In");
                spParam[4] = obj_db.dbParameter("@CODE_COMBINATION_ID", acc_id, "Int32", "In");
                spParam[5] = obj_db.dbParameter("@PERIOD_NAME", PERIOD_NAME, "String", "In");
                spParam[6] = obj_db.dbParameter("@EFFECTIVE_DATE", Global.sysdate, "DateTime", "In");
                spParam[7] = obj_db.dbParameter("@STATUS", "", "String", "In");
                spParam[8] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                // The amount goes through double in the request's culture, so "0.00" also counts
                // as zero.
                spParam[10] = obj_db.dbParameter("@ENTERED_DR", Convert.ToDouble(debit).ToString() == "0" ? DBNull.Value.ToString() : Convert.ToDouble(debit).ToString(), "Double", "In");
                spParam[11] = obj_db.dbParameter("@ENTERED_CR", Convert.ToDouble(credit).ToString() == "0" ? DBNull.Value.ToString() : Convert.ToDouble(credit).ToString(), "Double", "In");
                spParam[12] = obj_db.dbParameter("@ACCOUNTED_DR", Convert.ToDouble(debit).ToString() == "0" ? DBNull.Value.ToString() : Convert.ToDouble(debit).ToString(), "Double", "In");
                spParam[13] = obj_db.dbParameter("@ACCOUNTED_CR", Convert.ToDouble(credit).ToString() == "0" ? DBNull.Value.ToString() : Convert.ToDouble(credit).ToString(), "Double", "In");
                spParam[14] = obj_db.dbParameter("@DESCRIPTION", desc, "String", "In");
                spParam[15] = obj_db.dbParameter("@LINE_TYPE_CODE", "", "String", "In");
                spParam[16] = obj_db.dbParameter("@REFERENCE_1", "", "String", "In");
                spParam[17] = obj_db.dbParameter("@REFERENCE_2", "", "String", "In");
                spParam[18] = obj_db.dbParameter("@REFERENCE_3", "", "String", "In");
                spParam[19] = obj_db.dbParameter("@REFERENCE_4", "", "String", "In");
                spParam[20] = obj_db.dbParameter("@REFERENCE_5", "", "String", "In");
                spParam[21] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[22] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[23] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[24] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[25] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[26] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
                spParam[27] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
                spParam[28] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
                spParam[29] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
                spParam[30] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
                spParam[31] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
                spParam[32] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
                spParam[33] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
                spParam[34] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
                spParam[35] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
                spParam[36] = obj_db.dbParameter("@ATTRIBUTE16", "", "String", "In");
                spParam[37] = obj_db.dbParameter("@ATTRIBUTE17", "", "String", "In");
                spParam[38] = obj_db.dbParameter("@ATTRIBUTE18", "", "String", "In");
                spParam[39] = obj_db.dbParameter("@ATTRIBUTE19", "", "String", "In");
                spParam[40] = obj_db.dbParameter("@ATTRIBUTE20", "", "String", "In");
                spParam[41] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
                spParam[42] = obj_db.dbParameter("@CONTEXT2", "", "String", "In");
                spParam[43] = obj_db.dbParameter("@INVOICE_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
                spParam[44] = obj_db.dbParameter("@TAX_CODE", "", "String", "In");
                spParam[45] = obj_db.dbParameter("@INVOICE_IDENTIFIER", "", "String", "In");
                spParam[46] = obj_db.dbParameter("@INVOICE_AMOUNT", "0", "Int32", "In");
                spParam[47] = obj_db.dbParameter("@NO1", "", "String", "In");
                spParam[48] = obj_db.dbParameter("@STAT_AMOUNT", "0", "Int32", "In");
                spParam[49] = obj_db.dbParameter("@IGNORE_RATE_FLAG", "", "String", "In");
                spParam[50] = obj_db.dbParameter("@CONTEXT3", "", "String", "In");
                spParam[51] = obj_db.dbParameter("@USSGL_TRANSACTION_CODE", "", "String", "In");
                spParam[52] = obj_db.dbParameter("@SUBLEDGER_DOC_SEQUENCE_ID", "0", "Int32", "In");
                spParam[53] = obj_db.dbParameter("@CONTEXT4", "", "String", "In");
                spParam[54] = obj_db.dbParameter("@SUBLEDGER_DOC_SEQUENCE_VALUE", "0", "Int32", "In");
                spParam[55] = obj_db.dbParameter("@REFERENCE_6", "", "String", "In");
                spParam[56] = obj_db.dbParameter("@REFERENCE_7", "", "String", "In");
                spParam[57] = obj_db.dbParameter("@GL_SL_LINK_ID", "0", "Int32", "In");
                spParam[58] = obj_db.dbParameter("@GL_SL_LINK_TABLE", "", "String", "In");
                spParam[59] = obj_db.dbParameter("@REFERENCE_8", "", "String", "In");
                spParam[60] = obj_db.dbParameter("@REFERENCE_9", "", "String", "In");
                spParam[61] = obj_db.dbParameter("@REFERENCE_10", "", "String", "In");
                spParam[62] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
                spParam[63] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
                spParam[64] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
                spParam[65] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
                spParam[66] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
                spParam[67] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
                spParam[68] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
                spParam[69] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
                spParam[70] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
                spParam[71] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
                spParam[72] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
                spParam[73] = obj_db.dbParameter("@JGZZ_RECON_STATUS_11I", "", "String", "In");
                spParam[74] = obj_db.dbParameter("@JGZZ_RECON_DATE_11I", System.DateTime.Now.ToString(), "DateTime", "In");
                spParam[75] = obj_db.dbParameter("@JGZZ_RECON_ID_11I", "0", "Int32", "In");
                spParam[76] = obj_db.dbParameter("@JGZZ_RECON_REF_11I", "", "String", "In");
                spParam[77] = obj_db.dbParameter("@JGZZ_RECON_CONTEXT_11I", "", "String", "In");
                spParam[78] = obj_db.dbParameter("@TAXABLE_LINE_FLAG", "", "String", "In");
                spParam[79] = obj_db.dbParameter("@TAX_TYPE_CODE", "", "String", "In");
                spParam[80] = obj_db.dbParameter("@TAX_CODE_ID", "", "Int32", "In");
                spParam[81] = obj_db.dbParameter("@TAX_ROUNDING_RULE_CODE", "", "String", "In");
                spParam[82] = obj_db.dbParameter("@AMOUNT_INCLUDES_TAX_FLAG", "", "String", "In");
                spParam[83] = obj_db.dbParameter("@TAX_DOCUMENT_IDENTIFIER", "", "String", "In");
                spParam[84] = obj_db.dbParameter("@TAX_DOCUMENT_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
                spParam[85] = obj_db.dbParameter("@TAX_CUSTOMER_NAME", "", "String", "In");
                spParam[86] = obj_db.dbParameter("@TAX_CUSTOMER_REFERENCE", "", "String", "In");
                spParam[87] = obj_db.dbParameter("@TAX_REGISTRATION_NUMBER", "", "String", "In");
                spParam[88] = obj_db.dbParameter("@TAX_LINE_FLAG", "", "String", "In");
                spParam[89] = obj_db.dbParameter("@TAX_GROUP_ID", "0", "Int32", "In");
                spParam[90] = obj_db.dbParameter("@CO_THIRD_PARTY", "", "String", "In");
                spParam[91] = obj_db.dbParameter("@CO_PROCESSED_FLAG", "", "String", "In");
                spParam[92] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[93] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // The returned line key goes into the d_id parameter and is not passed back to the
                // caller.
                d_id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_LINES", spParam, 92);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        #endregion

        #region Generate GL header Batch
        /// <summary>
        /// The lookups must come before DML_GL_MASTER because it reads the fields they set. The
        /// header is inserted only when period, taken from the text box in Page_Load, is neither
        /// empty nor "0"; otherwise id keeps its earlier value, and the lines that follow use it.
        /// </summary>
        private void GENERATE_GL_HEADER()
        {
            GetGLPeriod();
            GetLedger();
            Get_Currency();
            Generate_V_Code();
            if (period != "" && period != null && period != "0") { DML_GL_MASTER(); } 
        }
        #endregion
  
        #region DML_Combination
        /// <summary>
        /// Creates a GL code combination whose ACCOUNT_ID is the dash-joined segment string, with
        /// the account type the segment scan left in hid_acc_type. The current hid_cmb value is
        /// sent as the combination id. The key returned in output slot 112 replaces hid_cmb, and
        /// Get_Combination then posts the journal line against it. Slots 110 to 115 are filled out
        /// of order, but all 116 are set.
        /// </summary>
        private void DML_Combination(string acc_id, string desc)
        {
            obj_db = new Database();
            spParam = new SqlParameter[116];
            spParam[0] = obj_db.dbParameter("@CODE_COMBINATION_ID", hid_cmb.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@CHART_OF_ACCOUNTS_ID", "0", "Int32", "In");
            spParam[2] = obj_db.dbParameter("@ACCOUNT_ID", acc_id, "String", "In");
            spParam[3] = obj_db.dbParameter("@DETAIL_POSTING_ALLOWED_FLAG", "", "String", "In");
            spParam[4] = obj_db.dbParameter("@DETAIL_BUDGETING_ALLOWED_FLAG", "", "String", "In");
            spParam[5] = obj_db.dbParameter("@ACCOUNT_TYPE", hid_acc_type.Value, "String", "In");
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
            spParam[38] = obj_db.dbParameter("@DESCRIPTION", desc, "String", "In");
            spParam[39] = obj_db.dbParameter("@TEMPLATE_ID", "0", "Int32", "In");
            spParam[40] = obj_db.dbParameter("@ALLOCATION_CREATE_FLAG", "0", "String", "In");
            spParam[41] = obj_db.dbParameter("@START_DATE_ACTIVE", System.DateTime.Now.ToString(), "DateTime", "In");
            spParam[42] = obj_db.dbParameter("@END_DATE_ACTIVE", "", "DateTime", "In");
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
            spParam[113] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[114] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[115] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[110] = obj_db.dbParameter("@ALTERNATE_CODE_COMBINATION_ID", "", "Double", "In");
            spParam[111] = obj_db.dbParameter("@DML_TYPE", "I", "String", "In");

            spParam[112] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");

            hid_cmb.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_CODE_COMBINATIONS", spParam, 112);
        }

        #endregion

        #region Get Additional_ field Cost_Allocation
        /// <summary>
        /// Builds the account segment string for an element from cost-allocation keyflex values and
        /// hands it to Get_Combination. For each table, SP_BIND_ADD_FIELD_COST lists the segments
        /// (ROW_NO, SEG_VALUE_SET, COL_NAME). The organisation, element link and payroll tables are
        /// searched in that order, and the first table with a value for a segment wins. A
        /// combination is looked up or created only when every segment found a value.
        /// </summary>
        private void get_add_fields_Cost(string org_id, string link_id, string payroll_id, string org_name, string cr)
        {
            try
            {
                int row_count = 0;
                hid_acc_type.Value = "";
                string where_condition = "";
                // arl_r_no holds, for each slot, either its own row number (still unfilled) or the
                // segment value; val holds the matching descriptions.
                System.Collections.Generic.List<string> Cost_Table = new System.Collections.Generic.List<string>();
                System.Collections.ArrayList arl_r_no = new System.Collections.ArrayList();
                System.Collections.ArrayList val = new System.Collections.ArrayList();
                Cost_Table.Add("HR_ORGANIZATION_UNITS");
                Cost_Table.Add("PAY_ELEMENT_LINKS");
                Cost_Table.Add("PAY_PAYROLLS");
                string None_q = "";

                for (int i = 0; i < Cost_Table.Count; i++)
                {
                    string table = Cost_Table[i].ToString();
                    #region HR_ORG
                    if (table == "HR_ORGANIZATION_UNITS")
                    { where_condition = " WHERE ORGANIZATION_ID =" + org_id; }
                    #endregion
                    #region ELEMENT_LINK
                    else if (table == "PAY_ELEMENT_LINKS")
                    { where_condition = " WHERE ELEMENT_LINK_ID=" + link_id; }
                    #endregion
                    #region PAYROLL
                    else if (table == "PAY_PAYROLLS")
                    { where_condition = " WHERE PAYROLL_ID=" + ToSqlInt(payroll_id); }
                    #endregion

                    obj_db = new Database();
                    spParam = new SqlParameter[1];
                    DataSet  ds = new DataSet();
                    spParam[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                    ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD_COST", spParam);
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        // Slots are created only while the first table is scanned, each seeded
                        // with its own ROW_NO. ROW_NO is then used as the list index, so the
                        // numbers must run 0, 1, 2 and so on, in that order.
                        if (i == 0) { arl_r_no.Add(r["ROW_NO"]); val.Add(r["ROW_NO"]); }
                        #region None_q
                        // The foreach keeps walking the segment list even though ds is reassigned
                        // inside the loop, because the row collection was captured when the loop
                        // began.
                        string join = " inner join SYS_PAY_COST_ALLOCATION_KEYFLEX as c on " + Cost_Table[i].ToString() + ".COST_ALLOCATION_KEYFLEX_ID=c.COST_ALLOCATION_KEYFLEX_ID inner join sys_flex_segments as s on SEG_VALUE_SET='" + r["SEG_VALUE_SET"].ToString() + "'"
                                + " inner join FND_FLEX_VALUE_SETS as vs on vs.FLEX_VALUE_SET_NAME=s.SEG_VALUE_SET "
                                + " inner join FND_FLEX_VALUES as v on v.FLEX_VALUE_SET_ID=vs.FLEX_VALUE_SET_ID full outer join FND_LOOKUP_VALUES as l on l.LOOKUP_CODE=v.ACCOUNT_TYPE";
                        None_q = "SELECT " + r["ROW_NO"].ToString() + " as ROWNO,c." + r["COL_NAME"].ToString() + " as col_value,v.description,l.MEANING "
                                        + " FROM " + table + join + where_condition + " and  v.FLEX_VALUE=c."
                                        + r["COL_NAME"].ToString() + " and s.QUALIFIER_LOOKUP_TYPE='COS_SCRN_LST'";

                        #endregion
                        ds = obj_db.Local_GetDataSet(None_q);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            string value = ds.Tables[0].Rows[0]["col_value"].ToString();
                            string description = ds.Tables[0].Rows[0]["description"].ToString();
                            string R_no = ds.Tables[0].Rows[0]["ROWNO"].ToString();
                            // The account type is taken from the first segment that matched.
                            if (hid_acc_type.Value == "") { hid_acc_type.Value = ds.Tables[0].Rows[0]["MEANING"].ToString(); }
                            // A slot that still equals its own row number has not been filled yet;
                            // only then is it filled and counted, so later tables never overwrite
                            // an earlier value. If segments 0, 1 and 2 are filled with "01", "500"
                            // and "10" by the three tables, row_count reaches 3 and the account
                            // becomes "01-500-10".
                            if (R_no == arl_r_no[Convert.ToInt32(R_no)].ToString())
                            { arl_r_no[Convert.ToInt32(R_no)] = value; val[Convert.ToInt32(R_no)] = description; row_count++; }
                        }
                    }
                }
                #region RowCount
                // If any segment stayed unfilled, this element gets no journal line for this
                // organisation.
                if (arl_r_no.Count == row_count)
                {
                    string arr_val = "", arr_des = "";
                    for (int j = 0; j < arl_r_no.Count; j++)
                    {
                        if (j == 0)
                        { arr_val = arl_r_no[j].ToString(); arr_des = val[j].ToString(); }
                        else
                        {
                            arr_val = arr_val + "-" + arl_r_no[j].ToString();
                            arr_des = arr_des + "-" + val[j].ToString();
                        }
                    }
                    // hid_cls is passed as the status argument, which Get_Combination only
                    // forwards to Get_Value.
                    Get_Combination(arr_val, org_id, hid_cls.Value, org_name, cr, arr_des);
                }
                #endregion
            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        #endregion

        #region Get Additional_ field Balance
        /// <summary>
        /// Same segment scan as get_add_fields_Cost, but the segment list comes from
        /// SP_BIND_ADD_FIELD_BALN, read through its SEG_VALUE_SETT and COL_NAMEE columns.
        /// </summary>
        private void get_add_fields_Bal(string org_id, string link_id, string payroll_id, string org_name, string cr)
        {
            try
            {
                int row_count = 0;
                hid_acc_type.Value = "";
                string where_condition = "";
                System.Collections.Generic.List<string> Bal_Table = new System.Collections.Generic.List<string>();
                System.Collections.ArrayList arl_r_no = new System.Collections.ArrayList();
                System.Collections.ArrayList val = new System.Collections.ArrayList();
                Bal_Table.Add("HR_ORGANIZATION_UNITS");
                // When org_name is "D", the organisation table is dropped. Slots are then created
                // while PAY_ELEMENT_LINKS is scanned, only link and payroll values can fill them,
                // and org_id is not used in any query.
                if (org_name == "D") { Bal_Table.Remove("HR_ORGANIZATION_UNITS"); }
                Bal_Table.Add("PAY_ELEMENT_LINKS");
                Bal_Table.Add("PAY_PAYROLLS");
                string None_q = "";

                for (int i = 0; i < Bal_Table.Count; i++)
                {
                    string table = Bal_Table[i].ToString();
                    #region HR_ORG
                    if (table == "HR_ORGANIZATION_UNITS")
                    { where_condition = " WHERE ORGANIZATION_ID =" + org_id; }
                    #endregion
                    #region ELEMENT_LINK
                    else if (table == "PAY_ELEMENT_LINKS")
                    { where_condition = " WHERE ELEMENT_LINK_ID=" + link_id; }
                    #endregion
                    #region PAYROLL
                    else if (table == "PAY_PAYROLLS")
                    { where_condition = " WHERE PAYROLL_ID=" + ToSqlInt(payroll_id); }
                    #endregion

                    obj_db = new Database();
                    spParam = new SqlParameter[1];
                    DataSet  ds = new DataSet();
                    spParam[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                    ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD_BALN", spParam);

                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        if (i == 0) { arl_r_no.Add(r["ROW_NO"]); val.Add(r["ROW_NO"]); }
                        #region None_q
                        string join = " inner join SYS_PAY_COST_ALLOCATION_KEYFLEX as c on " + Bal_Table[i].ToString() + ".COST_ALLOCATION_KEYFLEX_ID=c.COST_ALLOCATION_KEYFLEX_ID inner join sys_flex_segments as s on SEG_VALUE_SET='" + r["SEG_VALUE_SETT"].ToString() + "'"
                                + " inner join FND_FLEX_VALUE_SETS as vs on vs.FLEX_VALUE_SET_NAME=s.SEG_VALUE_SET "
                                + " inner join FND_FLEX_VALUES as v on v.FLEX_VALUE_SET_ID=vs.FLEX_VALUE_SET_ID full outer join FND_LOOKUP_VALUES as l on l.LOOKUP_CODE=v.ACCOUNT_TYPE";
                        None_q = "SELECT " + r["ROW_NO"].ToString() + " as ROWNO,c." + r["COL_NAMEE"].ToString() + " as col_value,v.description,l.MEANING"
                                        + " FROM " + table + join + where_condition + " and  v.FLEX_VALUE=c."
                                        + r["COL_NAMEE"].ToString() + " and s.QUALIFIER_LOOKUP_TYPE='COS_SCRN_LST'";

                        #endregion
                        ds = obj_db.Local_GetDataSet(None_q);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            string value = ds.Tables[0].Rows[0]["col_value"].ToString();
                            string description = ds.Tables[0].Rows[0]["description"].ToString();
                            string R_no = ds.Tables[0].Rows[0]["ROWNO"].ToString();
                            if (hid_acc_type.Value == "") { hid_acc_type.Value = ds.Tables[0].Rows[0]["MEANING"].ToString(); }
                            if (R_no == arl_r_no[Convert.ToInt32(R_no)].ToString())
                            { arl_r_no[Convert.ToInt32(R_no)] = value; val[Convert.ToInt32(R_no)] = description; row_count++; }
                        }
                    }
                }
                #region RowCount
                if (arl_r_no.Count == row_count)
                {
                    string arr_val = "", arr_des = "";
                    for (int j = 0; j < arl_r_no.Count; j++)
                    {
                        if (j == 0)
                        { arr_val = arl_r_no[j].ToString(); arr_des = val[j].ToString(); }
                        else
                        {
                            arr_val = arr_val + "-" + arl_r_no[j].ToString();
                            arr_des = arr_des + "-" + val[j].ToString();
                        }
                    }
                    Get_Combination(arr_val, org_id, hid_cls.Value, org_name, cr, arr_des);
                }
                #endregion
            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        #endregion

        #region Get Additional_ field CR
        /// <summary>
        /// Builds a six-segment account from named segment columns and passes it to Get_Combination
        /// as a credit. For hid_cls "0" the balance segment list is read and columns named
        /// Segment11 to Segment16 are matched; for "1" the cost list is read and Segment1 to
        /// Segment6 are matched. Each placeholder name is replaced by the first non-empty value
        /// found, and a later table cannot overwrite it.
        /// </summary>
        private void get_add_fields_CR(string org_id, string link_id, string payroll_id, string org_name)
        {
            try
            {
                string row = "";
                string Seg1 = "Segment1", Seg2 = "Segment2", Seg3 = "Segment3", Seg4 = "Segment4", Seg5 = "Segment5", Seg6 = "Segment6"; string v_desc1 = "", v_desc2 = "", v_desc3 = "", v_desc4 = "", v_desc5 = "", v_desc6 = "";
                string Bal1 = "Segment11", Bal2 = "Segment12", Bal3 = "Segment13", Bal4 = "Segment14", Bal5 = "Segment15", Bal6 = "Segment16"; string b_desc1 = "", b_desc2 = "", b_desc3 = "", b_desc4 = "", b_desc5 = "", b_desc6 = "";
                System.Collections.Generic.List<string> Cost_Table = new System.Collections.Generic.List<string>();
                Cost_Table.Add("HR_ORGANIZATION_UNITS");
                Cost_Table.Add("PAY_ELEMENT_LINKS");
                Cost_Table.Add("PAY_PAYROLLS");
                string None_q = "";
                string None_qq = "", where = "";
                for (int i = 0; i < Cost_Table.Count; i++)
                {
                    string table = Cost_Table[i].ToString();
                    #region HR_ORG
                    if (table == "HR_ORGANIZATION_UNITS")
                    { where = " WHERE ORGANIZATION_ID =" + org_id; }
                    #endregion
                    #region ELEMENT_LINK
                    else if (table == "PAY_ELEMENT_LINKS")
                    { where = " WHERE ELEMENT_LINK_ID=" + link_id; }
                    #endregion
                    #region PAYROLL
                    else if (table == "PAY_PAYROLLS")
                    { where = " WHERE PAYROLL_ID=" + ToSqlInt(payroll_id); }
                    #endregion
                    obj_db = new Database();
                    spParam = new SqlParameter[1];
                    DataSet  ds = new DataSet();
                    // hid_cls selects the segment list: "0" reads the balance list, "1" the cost
                    // list.
                    if (hid_cls.Value == "0")
                    {
                        spParam[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                        ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD_BALN", spParam);
                        foreach (DataRow r in ds.Tables[0].Rows)
                        {
                            string join = " inner join SYS_PAY_COST_ALLOCATION_KEYFLEX as c on " + Cost_Table[i].ToString() + ".COST_ALLOCATION_KEYFLEX_ID=c.COST_ALLOCATION_KEYFLEX_ID inner join sys_flex_segments as s on SEG_VALUE_SET='" + r["SEG_VALUE_SET"].ToString() + "'"
                                     + " inner join FND_FLEX_VALUE_SETS as vs on vs.FLEX_VALUE_SET_NAME=s.SEG_VALUE_SET "
                                     + " inner join FND_FLEX_VALUES as v on v.FLEX_VALUE_SET_ID=vs.FLEX_VALUE_SET_ID";
                            None_qq = "SELECT distinct c." + r["COL_NAMEE"].ToString() + " as col_value,description" +
                            " FROM " + table + join + where +
                            " and  v.FLEX_VALUE=c." + r["COL_NAMEE"].ToString() + " and s.QUALIFIER_LOOKUP_TYPE='COS_SCRN_LST'";
                            ds = obj_db.Local_GetDataSet(None_qq);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                string value = ds.Tables[0].Rows[0]["col_value"].ToString();
                                string description = ds.Tables[0].Rows[0]["description"].ToString();
                                // Column 1 of the segment row holds the column name that is
                                // compared with the placeholders.
                                row = r[1].ToString();
                                if (row == Bal1)
                                {
                                    if (value != "") { Bal1 = value; b_desc1 = description; }
                                }
                                else if (row == Bal2) { if (value != "") { Bal2 = value; b_desc2 = description; } }
                                else if (row == Bal3) { if (value != "") { Bal3 = value; b_desc3 = description; } }
                                else if (row == Bal4) { if (value != "") { Bal4 = value; b_desc4 = description; } }
                                else if (row == Bal5) { if (value != "") { Bal5 = value; b_desc5 = description; } }
                                else if (row == Bal6) { if (value != "") { Bal6 = value; b_desc6 = description; } }
                            }
                        }
                        // Nothing follows the branches in this loop, so continue simply moves on
                        // to the next table.
                        continue;
                    }
                    else if (hid_cls.Value == "1")
                    {
                        spParam[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                        ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD_COST", spParam);
                        foreach (DataRow r in ds.Tables[0].Rows)
                        {
                            #region None_q
                            string join = " inner join SYS_PAY_COST_ALLOCATION_KEYFLEX as c on " + Cost_Table[i].ToString() + ".COST_ALLOCATION_KEYFLEX_ID=c.COST_ALLOCATION_KEYFLEX_ID inner join sys_flex_segments as s on SEG_VALUE_SET='" + r["SEG_VALUE_SET"].ToString() + "'"
                                    + " inner join FND_FLEX_VALUE_SETS as vs on vs.FLEX_VALUE_SET_NAME=s.SEG_VALUE_SET "
                                    + " inner join FND_FLEX_VALUES as v on v.FLEX_VALUE_SET_ID=vs.FLEX_VALUE_SET_ID";
                            None_qq = "SELECT distinct c." + r["COL_NAME"].ToString() + " as col_value,description"
                                       + " FROM " + table + join + where
                                       + " and  v.FLEX_VALUE=c."
                                       + r["COL_NAME"].ToString() + " and s.QUALIFIER_LOOKUP_TYPE='COS_SCRN_LST'";
                            #endregion
                            ds = obj_db.Local_GetDataSet(None_qq);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                string value = ds.Tables[0].Rows[0]["col_value"].ToString();
                                string description = ds.Tables[0].Rows[0]["description"].ToString();
                                row = r[1].ToString();
                                if (row == Seg1)
                                { if (value != "") { Seg1 = value; v_desc1 = description; } }
                                else if (row == Seg2)
                                { if (value != "") { Seg2 = value; v_desc2 = description; } }
                                else if (row == Seg3)
                                { if (value != "") { Seg3 = value; v_desc3 = description; } }
                                else if (row == Seg4)
                                { if (value != "") { Seg4 = value; v_desc4 = description; } }
                                else if (row == Seg5)
                                { if (value != "") { Seg5 = value; v_desc5 = description; } }
                                else if (row == Seg6)
                                { if (value != "") { Seg6 = value; v_desc6 = description; } }
                            }
                        }
                    }
                }
                // Segments that stay unfilled keep their placeholder names. If only Segment11 =
                // "01" and Segment12 = "200" were found, the account is
                // "01-200-Segment13-Segment14-Segment15-Segment16". Any other hid_cls value builds
                // nothing.
                if (hid_cls.Value == "0")
                { string sg6 = Bal1 + "-" + Bal2 + "-" + Bal3 + "-" + Bal4 + "-" + Bal5 + "-" + Bal6;
                  string sg6d = b_desc1 + "-" + b_desc2 + "-" + b_desc3 + "-" + b_desc4 + "-" + b_desc5 + "-" + b_desc6;
                  Get_Combination(sg6, org_id, hid_cls.Value, org_name, "CR", sg6d); }
                else if (hid_cls.Value == "1")
                { string sg6 = Seg1 + "-" + Seg2 + "-" + Seg3 + "-" + Seg4 + "-" + Seg5 + "-" + Seg6;
                  string sg6d = v_desc1 + "-" + v_desc2 + "-" + v_desc3 + "-" + v_desc4 + "-" + v_desc5 + "-" + v_desc6;
                  Get_Combination(sg6, org_id, hid_cls.Value, org_name, "CR", sg6d); }
            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        #endregion

        #region Get Additional_Field CR
        /// <summary>
        /// Routes a credit lookup. Clf "0" forces hid_cls to "0" and takes the balance scan;
        /// otherwise the current hid_cls must be "1" for the cost scan. Both calls pass the field
        /// lnk_id rather than the link_id argument, so they use the link last set by the GET_ORG
        /// loops.
        /// </summary>
        private void get_add_field_CR(string org_id, string link_id, string payroll_id, string org_name, string cr, string Clf)
        {
            if (Clf == "0")
            {
                hid_cls.Value = "0";
                if (hid_cls.Value == "0")
                {
                    get_add_fields_Bal(org_id, lnk_id, payroll_id, org_name, "CR");
                }

            }
            else if (hid_cls.Value == "1")
            {
                get_add_fields_Cost(org_id, lnk_id, payroll_id, org_name, "CR");
            }
        }
        #endregion

        #region Get Value  Debit
        /// <summary>
        /// Posts a debit line. SP_GET_VALUE_ORG_WISE returns the organisation's value for the
        /// element type in E_type_id over the period, and the first row's VALUE is debited to
        /// comb_id with the element name and organisation as description. Both classification
        /// branches post the same line; any other hid_cls posts nothing. It uses the obj_db left by
        /// Get_Combination.
        /// </summary>
        private void Get_Value(string org, string comb_id, string status, string org_name, string cr)
        {
            DataSet ds = new DataSet();
            spParam = new SqlParameter[6];
            spParam[0] = obj_db.dbParameter("@ORGANIZATION_ID", org, "String", "In");
            spParam[1] = obj_db.dbParameter("@ELEMENT_TYPE_ID", E_type_id, "String", "In");
            spParam[2] = obj_db.dbParameter("@PAYROLL_ID", hid_payroll_id.Value, "String", "In");
            spParam[3] = obj_db.dbParameter("@DateFrom", hid_period_start_date.Value, "Datetime", "In");
            spParam[4] = obj_db.dbParameter("@DateTo", hid_period_end_date.Value, "Datetime", "In");
            spParam[5] = obj_db.dbParameter("@Date", Global.sysdate, "Datetime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_VALUE_ORG_WISE", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (hid_cls.Value == "0")
                {
                    string value = ds.Tables[0].Rows[0]["VALUE"].ToString();
                    DML_GL_DETAIL("I", "0", comb_id, value, "0", ledger, hid_element_type.Value + " " + org_name);
                }
                else if (hid_cls.Value == "1")
                {
                    string value = ds.Tables[0].Rows[0]["VALUE"].ToString();
                    DML_GL_DETAIL("I", "0", comb_id, value, "0", ledger, hid_element_type.Value + " " + org_name);
                }
            }

        }
        #endregion

        #region Get Val credit
        /// <summary>
        /// Posts a credit line to the account in hid_cmb. SP_GET_VALUES returns the amount and a
        /// CLASS_SEQ for the organisation, link and period. CLASS_SEQ "0" is described as "Accrued
        /// Payroll" plus the period name, and "1" by element name and organisation; other values
        /// post nothing.
        /// </summary>
        private void Get_Val(string org, string payroll, string org_name, string lnk)
        {

            DataSet ds = new DataSet();
            spParam = new SqlParameter[7];
            spParam[0] = obj_db.dbParameter("@ORGANIZATION_ID", org, "String", "In");
            spParam[1] = obj_db.dbParameter("@PAYROLL_ID", hid_payroll_id.Value, "String", "In");
            spParam[2] = obj_db.dbParameter("@CLASS_SEQ", hid_cls.Value, "String", "In");
            spParam[3] = obj_db.dbParameter("@ELEMENT_LINK_ID", lnk, "String", "In");
            spParam[4] = obj_db.dbParameter("@DateFrom", hid_period_start_date.Value, "Datetime", "In");
            spParam[5] = obj_db.dbParameter("@DateTo", hid_period_end_date.Value, "Datetime", "In");
            spParam[6] = obj_db.dbParameter("@Date", Global.sysdate, "Datetime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_VALUES", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The branch follows the CLASS_SEQ returned by the procedure, not hid_cls.
                string seq = ds.Tables[0].Rows[0]["CLASS_SEQ"].ToString();
                string value = ds.Tables[0].Rows[0]["VALUE"].ToString();
                if (seq == "0")
                {
                    DML_GL_DETAIL("I", "0", hid_cmb.Value, "0", value, ledger, "Accrued Payroll " + period);
                }
                else if (seq == "1")
                {
                    DML_GL_DETAIL("I", "0", hid_cmb.Value, "0", Convert.ToString(value), ledger, hid_element_type.Value + " " + org_name);
                }
            }
        }
        #endregion

        #region Get Combination
        /// <summary>
        /// Finds the code combination whose ACCOUNT_ID equals the segment string, creating it
        /// through DML_Combination when it is missing, then posts the line. cr "CR" stores the key
        /// in hid_cmb and credits through Get_Val; anything else debits through Get_Value. After a
        /// creation the new key is already in hid_cmb, so the debit uses it directly.
        /// </summary>
        private void Get_Combination(string acc_id, string org_id, string Status, string org_name, string cr, string desc)
        {
            string cmb = "";
            obj_db = new Database();
            DataSet  ds = new DataSet();
            // The lookup matches the whole dash-joined string, so accounts that differ in any
            // segment are separate combinations.
            ds = obj_db.Local_GetDataSet("select CODE_COMBINATION_ID from GL_CODE_COMBINATIONS where ACCOUNT_ID='" + acc_id + "'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                #region If
                if (cr == "CR")
                {
                    hid_cmb.Value = ds.Tables[0].Rows[0]["CODE_COMBINATION_ID"].ToString();
                    Get_Val(org_id, hid_payroll_id.Value, org_name, lnk_id);
                }
                else
                {
                    cmb = ds.Tables[0].Rows[0]["CODE_COMBINATION_ID"].ToString();
                    Get_Value(org_id, cmb, Status, org_name, "");
                }
                #endregion
            }
            else
            {
                DML_Combination(acc_id, desc);
                if (cr == "CR") { Get_Val(org_id, hid_payroll_id.Value, org_name, lnk_id); }
                else
                { Get_Value(org_id, hid_cmb.Value, Status, org_name, ""); }
            }
        }
        #endregion
       
        #region Get Org And Element
        /// <summary>
        /// Debit side of the GL transfer. It lists the organisations with assignment actions in the
        /// selected period whose assignment is effective at Global.GetSysDate(), then walks every
        /// element link that has a cost keyflex for each organisation. Links mapped to "0" take the
        /// cost scan and links mapped to "1" the balance scan, both with an empty cr, so
        /// Get_Combination posts debits. The link query does not depend on the organisation, so
        /// every organisation sees the same list.
        /// </summary>
        private void GET_ORG_AND_ELEMENT()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select distinct o.ORGANIZATION_ID as id,o.name from PAY_ASSIGNMENT_ACTIONS as p "
                                       + " inner join PER_ALL_ASSIGNMENTS as a on a.ASSIGNMENT_ID=p.ASSIGNMENT_ID"
                                       + " inner join PAY_PAYROLL_ACTIONS as pa on pa.PAYROLL_ACTION_ID=p.PAYROLL_ACTION_ID"
                                       + " inner join HR_ORGANIZATION_UNITS as o on o.ORGANIZATION_ID=a.ORGANIZATION_ID inner join fnd_flex_values as f on cast(f.FLEX_VALUE_ID as varchar)=cast(o.ATTRIBUTE1 as varchar)"
                                       + " where pa.TIME_PERIOD_ID=" + ToSqlInt(hid_period_id.Value) + " and '" + Global.GetSysDate() + "' between a.EFFECTIVE_START_DATE and ISNULL(a.EFFECTIVE_END_DATE,GETDATE())");
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string name = ds.Tables[0].Rows[i]["name"].ToString(); string id = ds.Tables[0].Rows[i]["id"].ToString();
                DataSet  ds1 = new DataSet();
                // CLASSIFICATION_ID is remapped in SQL, 1 to "0" and 2 to "1"; these are the
                // values hid_cls is compared with.
                ds1 = obj_db.Local_GetDataSet("select ELEMENT_LINK_ID,l.ELEMENT_TYPE_ID,t.ELEMENT_NAME, case t.CLASSIFICATION_ID when '1' then '0' when '2' then '1' end CLASSIFICATION_ID " +
                                        " from PAY_ELEMENT_LINKS as l inner join PAY_ELEMENT_TYPES as t on t.ELEMENT_TYPE_ID=l.ELEMENT_TYPE_ID where COST_ALLOCATION_KEYFLEX_ID is not null");
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    for (int j = 0; j < ds1.Tables[0].Rows.Count; j++)
                    {
                        // These fields and hidden fields are read further down by the segment
                        // scans, Get_Value and Get_Val, so they must be set before the scan call.
                        // An unmapped classification comes back as null, which becomes an empty
                        // string and matches neither branch.
                        lnk_id = ds1.Tables[0].Rows[j]["ELEMENT_LINK_ID"].ToString();E_type_id = ds1.Tables[0].Rows[j]["ELEMENT_TYPE_ID"].ToString();hid_element_type.Value = ds1.Tables[0].Rows[j]["ELEMENT_NAME"].ToString();hid_cls.Value = ds1.Tables[0].Rows[j]["CLASSIFICATION_ID"].ToString();
                        if (hid_cls.Value == "0")
                        {
                            get_add_fields_Cost(id, lnk_id, hid_payroll_id.Value, name, "");
                        }
                        else if (hid_cls.Value == "1")
                        {
                            get_add_fields_Bal(id, lnk_id, hid_payroll_id.Value, name, "");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Credit side of the GL transfer. For each organisation, only links mapped to "1" are
        /// scanned, through get_add_field_CR with cr "CR", so each produces a credit. The trailing
        /// call after the loop reuses the org_id, lnk_id and hid_cls left by the last row, with
        /// org_name "D". When that last class is "0", it takes the balance scan without the
        /// organisation table.
        /// </summary>
        private void GET_ORG_AND_ELEMENT_DEDUCTION(string cr)
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select distinct o.ORGANIZATION_ID as id,o.name from PAY_ASSIGNMENT_ACTIONS as p "
                                       + " inner join PER_ALL_ASSIGNMENTS as a on a.ASSIGNMENT_ID=p.ASSIGNMENT_ID"
                                       + " inner join PAY_PAYROLL_ACTIONS as pa on pa.PAYROLL_ACTION_ID=p.PAYROLL_ACTION_ID"
                                       + " inner join HR_ORGANIZATION_UNITS as o on o.ORGANIZATION_ID=a.ORGANIZATION_ID"
                                       + " inner join fnd_flex_values as f on cast(f.FLEX_VALUE_ID as varchar)= cast(o.ATTRIBUTE1 as varchar) where pa.TIME_PERIOD_ID=" + ToSqlInt(hid_period_id.Value) + " and '" + Global.GetSysDate() + "' between a.EFFECTIVE_START_DATE and ISNULL(a.EFFECTIVE_END_DATE,GETDATE())");
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string name = ds.Tables[0].Rows[i]["name"].ToString(); org_id = ds.Tables[0].Rows[i]["id"].ToString();
                DataSet  ds1 = new DataSet();
                // Unlike the debit query, this one sorts descending by CLASSIFICATION_ID, which
                // decides the hid_cls value left over for the trailing call below.
                ds1 = obj_db.Local_GetDataSet("select ELEMENT_LINK_ID,l.ELEMENT_TYPE_ID,t.ELEMENT_NAME, case t.CLASSIFICATION_ID when '1' then '0' when '2' then '1' end CLASSIFICATION_ID  from PAY_ELEMENT_LINKS as l inner join PAY_ELEMENT_TYPES as t on t.ELEMENT_TYPE_ID=l.ELEMENT_TYPE_ID where COST_ALLOCATION_KEYFLEX_ID is not null order by  CLASSIFICATION_ID desc");
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    for (int j = 0; j < ds1.Tables[0].Rows.Count; j++)
                    {
                        lnk_id = ds1.Tables[0].Rows[j]["ELEMENT_LINK_ID"].ToString();E_type_id = ds1.Tables[0].Rows[j]["ELEMENT_TYPE_ID"].ToString();hid_element_type.Value = ds1.Tables[0].Rows[j]["ELEMENT_NAME"].ToString();hid_cls.Value = ds1.Tables[0].Rows[j]["CLASSIFICATION_ID"].ToString();
                        if (hid_cls.Value == "1")
                        {
                            // cr and hid_cls.Value are passed here, so get_add_field_CR takes its
                            // cost branch for these links.
                            get_add_field_CR(org_id, lnk_id, hid_payroll_id.Value, name, "CR", hid_cls.Value);
                        }
                    }
                }
            }
            get_add_field_CR(org_id, lnk_id, hid_payroll_id.Value, "D", "CR", hid_cls.Value);
        }
        #endregion

        #region Get_Elements
        /// <summary>
        /// Returns the SP_GET_ELEMENTS rows for the literal assignment id "1". It returns null when
        /// the result is empty or on any error, and the error is swallowed without a message.
        /// </summary>
        public DataTable Get_Elements()
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();

                spParam[0] = obj_db.dbParameter("@ASSIGNMENT_ID", "1", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_ELEMENTS", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            catch (Exception ex)
            {

                return null;
            }
        }

        #endregion

        /// <summary>
        /// Binds GridView1 with SP_GETALL_PAY_ELEMENT_ENTRIES rows for the literal assignment "1"
        /// and entry "%"; an empty result leaves the grid as it was. The references are released at
        /// the end.
        /// </summary>
        private void get_all()
        {
            try
            {
                
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[3];
                
                spParam[0] = obj_db.dbParameter("@ASSIGNMENT_ID", "1", "String", "In");
                spParam[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", "%", "String", "In");
                spParam[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PAY_ELEMENT_ENTRIES", spParam);


                if (ds.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds.Tables[0];
                    GridView1.DataBind();
                }

                obj_db = null; ds = null; spParam = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Rolls back the person of every ticked row. The same overlap query as the cmd_roll
        /// command finds the assignments, and each one goes through run_rollback_process.
        /// GetTaxElement is not called here, so Element_Entry_ID keeps whatever this request last
        /// set.
        /// </summary>
        protected void btn_rollback_all_Click(object sender, EventArgs e)
        {
            try
            {
                obj_db = new Database();
                DataSet  ds=new DataSet();
                foreach (GridViewRow row in GridView1.Rows)
                {
                    CheckBox chk = (CheckBox)row.FindControl("chk_payroll");
                    HiddenField person_id = (HiddenField)row.FindControl("hid_person_id");
                    if (chk.Checked == true)
                    {
                        string qry = "SELECT  ASSIGNMENT_ID,EFFECTIVE_START_DATE,EFFECTIVE_END_DATE ";
                        qry += " FROM PER_ALL_ASSIGNMENTS ";
                        qry += " WHERE PERSON_ID = " + ToSqlInt(person_id.Value) + " ";
                        // Starts on or before the period end, and ends (null counts as a hundred
                        // years ahead) on or after the period start, the same test as in
                        // GridView1_RowCommand.
                        qry += " AND  (EFFECTIVE_START_DATE BETWEEN '" + ToSqlDate(hid_period_start_date.Value) + "' AND '" + ToSqlDate(hid_period_end_date.Value) + "'";
                        qry += "         OR  EFFECTIVE_START_DATE < '" + ToSqlDate(hid_period_start_date.Value) + "') ";
                        qry += " AND   (ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE())) BETWEEN '" + ToSqlDate(hid_period_start_date.Value) + "' AND '" + ToSqlDate(hid_period_end_date.Value) + "'";
                        qry += "        OR ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE())) > '" + ToSqlDate(hid_period_end_date.Value) + "') ";
                        ds = obj_db.Local_GetDataSet(qry);
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            string assignment_id = ds.Tables[0].Rows[i][0].ToString();
                            run_rollback_process(assignment_id);
                        }
                    }
                }
                // A final rebind after all rows, because run_rollback_process rebinds only when a
                // rollback actually ran.
                get_employees();
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void btn_tax_Click(object sender, EventArgs e)
        {
            TaxGenerate();
        }

        /// <summary>
        /// E-mails a payslip PDF to each ticked, processed row that has an e-mail address, signing
        /// in to the mail server with the address and password typed into txt_eml and txt_ps. Each
        /// payslip is rendered by CreatePDF, attached, sent and then deleted. The credential boxes
        /// are cleared once the loop ends.
        /// </summary>
        protected void btneml_Click(object sender, EventArgs e)
        {
            string str_p = Server.MapPath("~/PDF/");
            for (int i = 0; i < this.GridView1.Rows.Count; i++)
            {
                string assignment_ids = ((HiddenField)this.GridView1.Rows[i].FindControl("hid_ASSIGNMENT_ID")).Value;
                if (this.GridView1.Rows[i].Cells[4].Text == "Processed")
                {
                    CheckBox chk_payroll = (CheckBox)this.GridView1.Rows[i].FindControl("chk_payroll");
                    string emp_name = GridView1.Rows[i].Cells[3].Text.Trim();
                    HiddenField usr_email = (HiddenField)this.GridView1.Rows[i].FindControl("usr_email");
                    // Rows without an address are skipped, and the value "&nbsp;" also counts as
                    // no address.
                    if (chk_payroll.Checked == true && usr_email.Value != "" && usr_email.Value != "&nbsp;")
                    {
                        #region Mail
                        SmtpClient clnt = new SmtpClient("mail.quaretec.example", 25);
                        clnt.EnableSsl = true;
                        clnt.UseDefaultCredentials = false;
                        clnt.Credentials = new System.Net.NetworkCredential(txt_eml.Text, txt_ps.Text);
                        MailMessage msg = new MailMessage(txt_eml.Text, usr_email.Value);
                        msg.IsBodyHtml = true;
                        // Subject and body use period untrimmed, so they keep the leading space
                        // from the text box split.
                        msg.Subject = "PAYSLIP - " + period;
                        msg.Body = "Dear " + emp_name + ",<br/><br/>";
                        msg.Body += "Payslip for the Month of " + period + "<br/><br/>";

                        msg.Body += "<b>Best Regards,</b><br/><br/>";
                        msg.Body += "<b>John Q. Sample.</b><br/>";
                        msg.Body += "<b>Director, Human Resources</b><br/>";
                        msg.Body += "Quaretec Consulting (Pvt.) Ltd.<br/>";
                        msg.Body += "M: 0000 0000000-0000-0000000<br/>";
                        msg.Body += "O:  +00-00-00000000<br/>";
                        msg.Body += "E: hr.director@quaretec.example";

                        CreatePDF("PAYSLIP - " + assignment_ids + "-" + period.Trim(), assignment_ids);   // the payslip attached below: nothing else wrote it
                        // Only a file that exists is attached; if none was written, the row is
                        // skipped without a message.
                        if (System.IO.File.Exists(str_p + "PAYSLIP - " + assignment_ids + "-" + period.Trim() + ".pdf") == true)
                        {
                            Attachment attach = new Attachment(str_p + "PAYSLIP - " + assignment_ids.ToString() + "-" + period.Trim() + ".pdf");
                            msg.Attachments.Add(attach);

                            // Send is not inside a try block. A failure ends the handler, leaving
                            // the PDF in ~/PDF and the credential boxes still filled.
                            clnt.Send(msg);
                            // The attachment is disposed before the delete so that its file handle
                            // is released; deleting first would fail while the stream is still
                            // open.
                            attach.Dispose();
                            divMessage.Visible = true;
                            lblMessage.Text = "Email Has Been Sent...";
                            System.IO.File.Delete(str_p + "PAYSLIP - " + assignment_ids.ToString() + "-" + period.Trim() + ".pdf");
                        }
                        #endregion
                    }
                }
            }

            txt_eml.Text = "";
            txt_ps.Text = "";
        }

        /// <summary>
        /// Approves payroll for ticked, processed rows by setting STATUS "A" on their run results
        /// for the selected period. The handler runs on any change of chk_pr_apv, unticking
        /// included, and never reads its checked state.
        /// </summary>
        protected void chk_pr_apv_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < this.GridView1.Rows.Count; i++)
            {
                string assignment_ids = ((HiddenField)this.GridView1.Rows[i].FindControl("hid_ASSIGNMENT_ID")).Value;
                CheckBox chk_payroll = (CheckBox)this.GridView1.Rows[i].FindControl("chk_payroll");
                if (this.GridView1.Rows[i].Cells[4].Text == "Processed" && chk_payroll.Checked == true)
                {
                    obj_db = new Database();
                    obj_db.ExecuteNonQuery("UPDATE PAY_RUN_RESULTS set STATUS ='A' WHERE ASSIGNMENT_ACTION_ID IN (SELECT ASSIGNMENT_ACTION_ID FROM PAY_ASSIGNMENT_ACTIONS WHERE PAYROLL_ACTION_ID IN (SELECT PAYROLL_ACTION_ID FROM PAY_PAYROLL_ACTIONS WHERE TIME_PERIOD_ID=" + ToSqlInt(hid_period_id.Value) + ") and ASSIGNMENT_ID=" + ToSqlInt(assignment_ids) + ")");
                    divMessage.Visible = true;
                    lblMessage.Text = "Payroll has been Approved...";
                }
            }
        }

        #region Btn Click - GL Transfer
        /// <summary>
        /// Order matters here. Check_Period_Exist blocks a missing GL period or a repeat transfer,
        /// GENERATE_GL_HEADER sets the header key id, the debit and credit passes add lines under
        /// it, and only then is GL_STATUS set to "T". An exception hides the success message that
        /// Check_Period_Exist already set, shows the error instead, and leaves GL_STATUS unchanged.
        /// </summary>
        protected void btn_tr_gl_Click(object sender, EventArgs e)
        {
            try
            {
                if (Check_Period_Exist() == true)
                {
                    GENERATE_GL_HEADER();
                    GET_ORG_AND_ELEMENT();
                    GET_ORG_AND_ELEMENT_DEDUCTION("CR");
                    Update_GL_STATUS();
                }
            }
            catch (Exception ex)
            {
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        #endregion

    }
}
