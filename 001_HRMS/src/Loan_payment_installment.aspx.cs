/*
 * Backs a page that records an employee loan and the payments received against it. On first load
 * it fills the lookup lists. When a loan id arrives encrypted in the query string, it also loads
 * that loan's master row, its dues and its payment rows into the grid. Saving a new loan writes
 * the master row through a stored procedure and keeps the returned id in hid_loan. It then creates
 * two payroll element entries with their input values, while saving an existing loan only updates
 * the master. Grid commands add, change or delete payment rows and refresh the dues label, and
 * every method reuses the obj_db, spParam and ds fields as scratch space.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
namespace HRMS
{
    public partial class Loan_payment_installment : System.Web.UI.Page
    {
        /// <summary>
        /// Shared database helper. Most methods replace it with a new instance before use, but
        /// DML_Element runs its first query on whatever instance is already here, so a method that
        /// sets it must run before DML_Element.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        /// <summary>
        /// Result set shared across methods. DML_Element depends on this: it loops over the rows
        /// that get_add_fields_Input_Values leaves here, so nothing may reload ds between those two
        /// calls.
        /// </summary>
        DataSet ds;
        private String ElementEntryID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are read later as the user and login ids for the audit parameters,
            // so a request without them is sent to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Lookups and the stored loan are loaded only on the first request. On postbacks the
            // controls keep their values through view state, and a rebind here would overwrite
            // what the user typed.
            if (!IsPostBack)
            {
                // The two lists must be bound before GetAll sets their SelectedValue, otherwise
                // the stored values have no matching item to select.
                Bind_LoanType();
                Bind_LoanAdj();
                // These three boxes are filled by code or by the employee popup, so the user
                // cannot type in them. The readonly attribute still lets their values post back,
                // unlike disabling them.
                txt_ints_amt.Attributes.Add("readonly", "readonly");
                txt_emp.Attributes.Add("readonly", "readonly");
                txt_val.Attributes.Add("readonly", "readonly");
                if (Request.QueryString["id"] != null)
                {
                    // The query string carries the loan id encrypted. Once decrypted it becomes
                    // the key every later call uses, and a non-empty hid_loan is what save and the
                    // grid treat as an existing loan.
                    hid_loan.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                    GridView2.Visible = true;
                }
                // Runs even without a loan id. The stored procedure then gets an empty @LOAN_ID,
                // and the grid still gets its one blank entry row.
                GetAllDetail();
            }
        }
        /// <summary>
        /// Loads the loan master row for hid_loan as of Global.sysdate into the form. If no row
        /// comes back, the form is left untouched.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@LOAN_ID", hid_loan.Value, "String", "In");
            spParam[1] = obj_db.dbParameter("@Date", Global.sysdate, "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_LOAN_INFO_MASTER", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                hid_per.Value = ds.Tables[0].Rows[0]["PERSON_ID"].ToString();
                txt_emp.Text = ds.Tables[0].Rows[0]["Name"].ToString();
                // ddl_adjst and ddl_loan_type are set from stored ids, which only works because
                // Page_Load and the save handler bind those lists before calling GetAll.
                ddl_adjst.SelectedValue = ds.Tables[0].Rows[0]["ADJUST_FROM"].ToString();
                txt_no_inst.Text = ds.Tables[0].Rows[0]["NO_OF_INSTALLMENT"].ToString();
                txt_amount.Text = ds.Tables[0].Rows[0]["LOAN_AMOUNT"].ToString();
                txt_ints_amt.Text = ds.Tables[0].Rows[0]["INSTALLMENT_AMOUNT"].ToString();
                txt_pay_frst_date.Text = ds.Tables[0].Rows[0]["PAYMENT_FIRST_DATE"].ToString();
                txt_strt_date.Text = ds.Tables[0].Rows[0]["START_DATE"].ToString();
                txt_end_date.Text = ds.Tables[0].Rows[0]["END_DATE"].ToString();
                txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                txt_val.Text = ds.Tables[0].Rows[0]["PF_VALUE"].ToString();
                ddl_loan_type.SelectedValue = ds.Tables[0].Rows[0]["LOAN_TYPE"].ToString();
                // GetDues parses txt_amount.Text, so it must run after the line that fills that
                // box from LOAN_AMOUNT.
                GetDues();
                // Once a loan exists, its amount and installment count are locked, since the
                // element entries created at insert were computed from them.
                txt_amount.Enabled = false;
                txt_no_inst.Enabled = false;
            }
        }
        /// <summary>
        /// Fills the payment grid with every detail row of the loan, since "%" is passed as the
        /// detail id. One empty row is then appended so the grid always has a line for entering a
        /// new payment. That row has no detail id, so RowCommand treats it as an insert.
        /// </summary>
        private void GetAllDetail()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@LOAN_DETAIL_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@LOAN_ID", hid_loan.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_LOAN_INFO_DETAIL", spParam);
            // The loop runs exactly once (a = 0 only), adding a single blank row after the stored
            // rows.
            for (int a = 0; a < 1; a++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView2.DataSource = ds;
            GridView2.DataBind();
        }
        /// <summary>
        /// Shows how much has been received against the loan and how much remains. It sums
        /// LOAN_INFO_DETAIL amounts for the loan and subtracts that from txt_amount. Example: loan
        /// 10000 with receipts 1500 and 1000 gives "Amount Received 2,500.00 and Dues 7,500.00".
        /// </summary>
        private void GetDues()
        {
            obj_db = new Database();
            ds = new DataSet();
            int loan_id;
            // If hid_loan does not parse, loan_id stays 0 and the sum covers LOAN_ID 0.
            int.TryParse(hid_loan.Value, out loan_id);
            ds = obj_db.Local_GetDataSet("select SUM(AMOUNT) as amt from LOAN_INFO_DETAIL where LOAN_ID=" + loan_id + "");
            if (ds.Tables[0].Rows.Count > 0)
            {
                // With no payment rows, SUM returns NULL. The cell then converts to an empty
                // string and the label is left as it was.
                if (ds.Tables[0].Rows[0]["amt"].ToString() != "" && ds.Tables[0].Rows[0]["amt"].ToString() != null)
                {
                    Double reciveved_amt = Convert.ToDouble(ds.Tables[0].Rows[0]["amt"]);
                    Double dues_amt = Convert.ToDouble(txt_amount.Text) - Convert.ToDouble(reciveved_amt);
                    // The "#,#.00" format adds thousand separators and two decimals. A zero value
                    // renders as ".00" because "#" prints no digit for zero.
                    lbl_due.Text = "Amount Received " + reciveved_amt.ToString("#,#.00") + " and Dues " + dues_amt.ToString("#,#.00");
                }
            }
        }
        /// <summary>
        /// Binds the loan type list from the LOAN_TYPE lookup, using id as value and desc as text.
        /// </summary>
        private void Bind_LoanType()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "LOAN_TYPE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_loan_type.DataValueField = "id";
                ddl_loan_type.DataTextField = "desc";
                ddl_loan_type.DataSource = ds;
                ddl_loan_type.DataBind();
                // The placeholder has an empty value, which lets the page tell that no type was
                // picked. It is only added when the lookup returned rows.
                ListItem empty = new ListItem("--- Select ---", "");
                ddl_loan_type.Items.Insert(0, empty);
            }
        }
        /// <summary>
        /// Binds the adjustment source list from the LOAN_ADJUST_TYPE lookup, in the same way as
        /// the loan type list.
        /// </summary>
        private void Bind_LoanAdj()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "LOAN_ADJUST_TYPE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_adjst.DataValueField = "id";
                ddl_adjst.DataTextField = "desc";
                ddl_adjst.DataSource = ds;
                ddl_adjst.DataBind();
                ListItem empty = new ListItem("--- Select ---", "");
                ddl_adjst.Items.Insert(0, empty);
            }
        }
        private void DML(string dml_type)
        {
            // The three date boxes are converted from day-month-year to year-month-day in place,
            // not into locals. The save handler therefore parses txt_strt_date as year-month-day
            // afterwards, and converts all three back at its end.
            txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);
            txt_end_date.Text = Global.DMYtoYMD(txt_end_date.Text);
            txt_pay_frst_date.Text = Global.DMYtoYMD(txt_pay_frst_date.Text);

          
            obj_db = new Database();
            spParam = new SqlParameter[19];
            spParam[0] = obj_db.dbParameter("@LOAN_ID", hid_loan.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@PERSON_ID", hid_per.Value, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@ADJUST_FROM", ddl_adjst.SelectedValue, "Double", "In");
            // @INS_MONTHS is always sent as "0". The installment count travels separately in
            // @NO_OF_INSTALLMENT.
            spParam[3] = obj_db.dbParameter("@INS_MONTHS", "0", "Int32", "In");
            spParam[4] = obj_db.dbParameter("@START_DATE", txt_strt_date.Text, "DateTime", "In");
            spParam[5] = obj_db.dbParameter("@END_DATE", txt_end_date.Text, "DateTime", "In");
            spParam[6] = obj_db.dbParameter("@LOAN_AMOUNT", txt_amount.Text, "Double", "In");
            spParam[7] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
            spParam[8] = obj_db.dbParameter("@MARK_UP", txt_mrkup.Text, "Int32", "In");
            spParam[9] = obj_db.dbParameter("@NO_OF_INSTALLMENT", txt_no_inst.Text, "String", "In");
            spParam[10] = obj_db.dbParameter("@PAYMENT_FIRST_DATE", txt_pay_frst_date.Text, "Datetime", "In");
            spParam[11] = obj_db.dbParameter("@INSTALLMENT_AMOUNT", txt_ints_amt.Text, "Double", "In");
            spParam[12] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[13] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[14] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[15] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParam[16] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[17] = obj_db.dbParameter("@PF_VALUE", txt_val.Text, "Double", "In");
            spParam[18] = obj_db.dbParameter("@LOAN_TYPE", ddl_loan_type.SelectedValue, "Int32", "In");
            // Index 15 is @POUT, and its value replaces hid_loan on update as well as on insert.
            hid_loan.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_LOAN_INFO_MASTER", spParam, 15);
        }
        /// <summary>
        /// Inserts ("I") or updates ("U") one payment row through SP_DML_LOAN_INFO_DETAIL. The
        /// received date is converted from day-month-year to year-month-day first.
        /// </summary>
        private void DML_DETAIL(string dml_type, string id, string rcv_date, string amount,string payment_mode,string markup)
        {
            rcv_date = Global.DMYtoYMD(rcv_date);
            obj_db = new Database();
            spParam = new SqlParameter[12];
            spParam[0] = obj_db.dbParameter("@LOAN_ID", hid_loan.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@LOAN_DETAIL_ID", id, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@RECEIVED_DATE", rcv_date, "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@AMOUNT", amount, "Double", "In");
            // Slots are filled out of order (9 before 4, then 10 and 11 last), but all twelve are
            // set before the call.
            spParam[9] = obj_db.dbParameter("@PAYMENT_MODE", payment_mode, "Int32", "In");
            spParam[4] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParam[8] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[10] = obj_db.dbParameter("@PERSON_ID", hid_per.Value, "Int32", "In");
            spParam[11] = obj_db.dbParameter("@MARKUP", markup, "Double", "In");
            // Index 7 is the @POUT slot of this array.
            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_LOAN_INFO_DETAIL", spParam, 7);
        }
        /// <summary>
        /// Creates or changes a payroll element entry for the employee's assignment through
        /// Sp_DML_PAY_ELEMENT_ENTRIES, keeping the returned entry id in ElementEntryID. On insert
        /// it then writes the input values, putting value into the first one only.
        /// </summary>
        private void DML_Element(string DML_Type, string assignmentID, string value, string element_type_id, string start_date, string end_date)
        {
            try
            {
                ds = new DataSet();
                // Runs on the obj_db already set by an earlier method. If the element type has no
                // link row, Rows[0] throws and the catch below shows the message.
                ds = obj_db.Local_GetDataSet("select ELEMENT_LINK_ID from PAY_ELEMENT_LINKS where ELEMENT_TYPE_ID=" + element_type_id + "");
                string linkid = ds.Tables[0].Rows[0]["ELEMENT_LINK_ID"].ToString();


                obj_db = new Database();
                spParam = new SqlParameter[54];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", ElementEntryID, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", start_date, "DateTime", "In");
                spParam[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", end_date, "DateTime", "In");
                // DBNull.Value.ToString() is an empty string, so all these slots receive "" as
                // their value.
                spParam[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[4] = obj_db.dbParameter("@ASSIGNMENT_ID", assignmentID, "Int32", "In");
                spParam[5] = obj_db.dbParameter("@UPDATING_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[6] = obj_db.dbParameter("@ELEMENT_LINK_ID", linkid, "Int32", "In");
                spParam[7] = obj_db.dbParameter("@ORIGINAL_ENTRY_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[8] = obj_db.dbParameter("@CREATOR_TYPE", "0", "String", "In");
                spParam[9] = obj_db.dbParameter("@ENTRY_TYPE", "0", "String", "In");
                spParam[10] = obj_db.dbParameter("@COMMENT_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[11] = obj_db.dbParameter("@CREATOR_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[12] = obj_db.dbParameter("@REASON", System.DBNull.Value.ToString(), "String", "In");
                spParam[13] = obj_db.dbParameter("@TARGET_ENTRY_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[14] = obj_db.dbParameter("@SOURCE_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[15] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[16] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                // ATTRIBUTE3 sits in the last slot, 53, while the other parameters run in order
                // from 0 to 52.
                spParam[53] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[17] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[18] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[19] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
                spParam[20] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
                spParam[21] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
                spParam[22] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
                spParam[23] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
                spParam[24] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
                spParam[25] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
                spParam[26] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
                spParam[27] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
                spParam[28] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
                spParam[29] = obj_db.dbParameter("@balance_account", "", "String", "In");
                spParam[30] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[31] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[32] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[33] = obj_db.dbParameter("@SUBPRIORITY", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[34] = obj_db.dbParameter("@PERSONAL_PAYMENT_METHOD_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[35] = obj_db.dbParameter("@DATE_EARNED", System.DBNull.Value.ToString(), "DateTime", "In");
                spParam[36] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[37] = obj_db.dbParameter("@BALANCE_ADJ_COST_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParam[38] = obj_db.dbParameter("@SOURCE_ASG_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[39] = obj_db.dbParameter("@SOURCE_LINK_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[40] = obj_db.dbParameter("@SOURCE_TRIGGER_ENTRY", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[41] = obj_db.dbParameter("@SOURCE_PERIOD", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[42] = obj_db.dbParameter("@SOURCE_RUN_TYPE", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[43] = obj_db.dbParameter("@UPDATING_ACTION_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParam[44] = obj_db.dbParameter("@SOURCE_START_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParam[45] = obj_db.dbParameter("@SOURCE_END_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParam[46] = obj_db.dbParameter("@ELEMENT_TYPE_ID", element_type_id, "Int32", "In");
                spParam[47] = obj_db.dbParameter("@ALL_ENTRY_VALUES_NULL", System.DBNull.Value.ToString(), "String", "In");
                spParam[48] = obj_db.dbParameter("@LABEL_IDENTIFIER", System.DBNull.Value.ToString(), "String", "In");
                spParam[49] = obj_db.dbParameter("@PREV_UPD_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParam[50] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParam[51] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[52] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                // Index 51 is @POUT. Its result becomes the entry id that the input value calls
                // below attach to.
                ElementEntryID = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRIES", spParam, 51);
                if (DML_Type == "I")
                {
                    // An empty id means the entry call returned nothing, so no input values are
                    // written.
                    if (ElementEntryID != "")
                    {
                        // This call reloads the ds field with the element type's input values, and
                        // the loop below iterates over that result.
                        get_add_fields_Input_Values(element_type_id);
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            DML_Input_Values("I", "0", row["INPUT_VALUE_ID"].ToString(), value, start_date, end_date);
                            // Clearing value after the first row means only the first input value
                            // gets the amount. Example: three input values receive the amount, ""
                            // and "".
                            value = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Writes one screen value for an input value of the entry held in ElementEntryID through
        /// Sp_DML_PAY_ELEMENT_ENTRY_VALUES. Failures are shown in the error panel instead of being
        /// thrown.
        /// </summary>
        private void DML_Input_Values(string DML_Type, string ELEMENT_ENTRY_VALUE_ID, string INPUT_VALUE_ID, string SCREEN_ENTRY_VALUE, string start_date, string end_date)
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[9];
                spParam[0] = obj_db.dbParameter("@ELEMENT_ENTRY_VALUE_ID", ELEMENT_ENTRY_VALUE_ID, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", start_date, "DateTime", "In");
                spParam[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", end_date, "DateTime", "In");
                spParam[3] = obj_db.dbParameter("@INPUT_VALUE_ID", INPUT_VALUE_ID, "Int32", "In");
                spParam[4] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", ElementEntryID, "Int32", "In");
                spParam[5] = obj_db.dbParameter("@SCREEN_ENTRY_VALUE", SCREEN_ENTRY_VALUE, "String", "In");
                spParam[6] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParam[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[8] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");



                // Index 7 is @POUT. The returned value is not kept.
                obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRY_VALUES", spParam, 7);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Prepares the employee picker popup. It queries current employees with their assignment,
        /// a salary column and the outstanding loan balance, then hands the rows to /Lov/lov.aspx
        /// through session keys named in the popup URL.
        /// </summary>
        protected void btn_lov_emp_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // Only people and assignments effective today are listed, with a null end date
            // counting as open. The inner joins also drop anyone without element entries and
            // payroll actions. loan_amt is the person's total LOAN_AMOUNT minus all their received
            // AMOUNT rows, with missing sums taken as 0.
            String query = "select distinct  P.PERSON_ID,P.EMPLOYEE_NUMBER as [Employee Number],P.FIRST_NAME + ' ' + P.LAST_NAME AS [Employee Name], " +
                "FORMAT(CAST(dbo.FN_GET_ELEMENT_VALUE(4, A.ASSIGNMENT_ID) as numeric(18, 2)) * 2, '#,#.00') as Salary, " +
                "FORMAT((select isnull(SUM(m.LOAN_AMOUNT), 0) - (select isnull(sum(d.AMOUNT), 0) from LOAN_INFO_DETAIL as d WHERE d.PERSON_ID = P.PERSON_ID) " +
                "from LOAN_INFO_MASTER as m WHERE M.PERSON_ID = P.PERSON_ID),'#,#.00') as loan_amt, A.ASSIGNMENT_ID " +
                "from  PER_ALL_PEOPLE AS P INNER JOIN PER_ALL_ASSIGNMENTS AS A ON A.PERSON_ID = P.PERSON_ID " +
                "INNER JOIN PAY_ELEMENT_ENTRIES AS E ON A.ASSIGNMENT_ID = E.ASSIGNMENT_ID INNER JOIN PAY_ASSIGNMENT_ACTIONS AS PAA ON PAA.ASSIGNMENT_ID = A.ASSIGNMENT_ID " +
                "INNER JOIN PAY_PAYROLL_ACTIONS AS PPA ON PPA.PAYROLL_ACTION_ID = PAA.PAYROLL_ACTION_ID " +
                "where getdate() between P.EFFECTIVE_START_DATE and ISNULL(P.EFFECTIVE_END_DATE, getdate()) AND getdate() " +
                "between A.EFFECTIVE_START_DATE and ISNULL(A.EFFECTIVE_END_DATE, getdate()) GROUP BY P.PERSON_ID,P.FIRST_NAME,P.LAST_NAME,P.EMPLOYEE_NUMBER,A.ASSIGNMENT_ID ORDER BY P.PERSON_ID";

           
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Counted from 1 in the query's column order, the numbers match the columns: 1
                // PERSON_ID, 3 Employee Name, 4 Salary, 5 loan_amt, 6 ASSIGNMENT_ID. The first map
                // keys them by the client ids of the fields to fill, and the second keys them by
                // column name.
                Dictionary<string, int> dic_rtn_info = new Dictionary<string, int>();
                Dictionary<string, int> dic_hd_rtn_info = new Dictionary<string, int>();
                dic_rtn_info.Add(hid_per.ClientID, 1);
                dic_rtn_info.Add(txt_emp.ClientID, 3);
                dic_rtn_info.Add(hid_sal.ClientID, 4);
                dic_rtn_info.Add(hid_pr_loan_amt.ClientID, 5);
                dic_rtn_info.Add(hid_assignment.ClientID, 6);
                dic_hd_rtn_info.Add("PERSON_ID", 1);
                dic_hd_rtn_info.Add("Salary", 4);
                dic_hd_rtn_info.Add("loan_amt", 5);
                dic_hd_rtn_info.Add("ASSIGNMENT_ID", 6);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic_rtn_info;
                Session["lov_rtn_hinfo"] = dic_hd_rtn_info;
            }
            else
            {
                // With no rows, only lov_ds is replaced. lov_rtn_info and lov_rtn_hinfo keep
                // whatever an earlier request stored.
                Session["lov_ds"] = ds;
            }

            String str;
            String New_title = "/Lov/lov.aspx";

            str = "window.open('" + New_title + "?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script is written straight into the response, so the popup opens when this
            // postback's page loads in the browser.
            Response.Write("<script language=javascript>" + str + "</script>");
        }
        /// <summary>
        /// Loads the input values defined for an element type into the ds field. Each row's value
        /// column is filled with the screen value already stored for the current ElementEntryID and
        /// input value, effective today.
        /// </summary>
        private void get_add_fields_Input_Values(string element_type_id)
        {
            try
            {
                string query;
                String tablename = "PAY_ELEMENT_ENTRY_VALUES";
                // A null effective end date is treated as 100 years from now, so open-ended values
                // count as current.
                String query_element_entry = "  WHERE ELEMENT_ENTRY_ID = '" + ElementEntryID + "'  AND '" + Global.GetSysDate() + "' BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";
                obj_db = new Database();
                spParam = new SqlParameter[3];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", element_type_id, "String", "In");
                spParam[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", ElementEntryID, "String", "In");
                spParam[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_INPUT_VALUES", spParam);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    query = "SELECT SCREEN_ENTRY_VALUE as col_value FROM " + tablename + query_element_entry +
                                            " AND INPUT_VALUE_ID = '" + row["INPUT_VALUE_ID"].ToString() + "'";
                    // The row's value column is overwritten with the scalar result, one query per
                    // input value.
                    row["value"] = obj_db.ExecuteScalar(query);
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one makes only the label visible, not the error
                // panel.
                lbl_err_msg.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        /// <summary>
        /// Saves the loan. A new loan is inserted only if the employee has no outstanding balance
        /// from the popup, and only if the amount does not exceed the salary unless chk_alow is
        /// ticked. An existing loan is updated. Every path ends by converting the date boxes back
        /// to day-month-year.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hid_pr_loan_amt counts as 0, so an employee never picked through the popup
            // is treated as having no balance.
            if (hid_loan.Value == "" && Convert.ToDouble(hid_pr_loan_amt.Value == "" ? "0" : hid_pr_loan_amt.Value) <= 0)
            {
                // An empty salary skips the limit check entirely.
                if (hid_sal.Value == "" || Convert.ToDouble(txt_amount.Text) <= Convert.ToDouble(hid_sal.Value))
                {
                    diverrmessage.Visible = false;
                    DML("I");
                    // Only a = 0 and a = 1 do work, and a = 2 falls through both branches. The
                    // first writes element type "15" with the full amount. The second writes
                    // element type "28" with the per-installment amount.
                    for (int a = 0; a < 3; a++)
                    {
                        // txt_strt_date is already year-month-day here because DML converted it in
                        // place.
                        DateTime month = DateTime.Parse(txt_strt_date.Text);
                        DateTime firstDayOfTheMonth = new DateTime(month.Year, month.Month, 1);
                        DateTime lastDayOfTheMonth = new DateTime(month.Year, month.Month, 1);
                        lastDayOfTheMonth = lastDayOfTheMonth.AddMonths(1);
                        // Adding one month to the 1st and stepping back a day gives the month's
                        // last day. A start on the 15th of a 30-day month gives the range 1st to
                        // 30th.
                        lastDayOfTheMonth = lastDayOfTheMonth.AddDays(-1);
                        if (a == 0)
                        {
                            // Commas are stripped so a formatted amount such as "12,000" is sent
                            // as "12000".
                            DML_Element("I", hid_assignment.Value, txt_amount.Text.Replace(",", ""), "15", firstDayOfTheMonth.ToString("yyyy-MM-dd"), lastDayOfTheMonth.ToString("yyyy-MM-dd"));
                        }
                        else if (a == 1)
                        {

                            Double t_amt = Convert.ToDouble(txt_amount.Text);
                            Double t_no_instl = Convert.ToDouble(txt_no_inst.Text);
                            // Example: 12000 over 6 installments gives 2000. This entry starts at
                            // the first payment date and has an empty end date.
                            Double rem_amt = t_amt / t_no_instl;
                            DML_Element("I", hid_assignment.Value, rem_amt.ToString().Replace(",", ""), "28", txt_pay_frst_date.Text, "");

                        }
                    }
                    txt_amount.Enabled = false;
                    txt_no_inst.Enabled = false;
                    // Reloads the saved master row by the id DML just put in hid_loan, which also
                    // relocks the amount boxes and refreshes dues.
                    GetAll();
                    GridView2.Visible = true;
                    // The success panel shows only if no element or input value call switched on
                    // the error panel.
                    divmessage.Visible = !diverrmessage.Visible;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (Convert.ToDouble(txt_amount.Text) > Convert.ToDouble(hid_sal.Value))
                {
                    if (chk_alow.Checked)
                    {
                        diverrmessage.Visible = false;
                        DML("I");
                        // Same two element entries as the branch above. They are written here only
                        // because the user ticked chk_alow to allow an amount above the salary.
                        for (int a = 0; a < 3; a++)
                        {
                            DateTime month = DateTime.Parse(txt_strt_date.Text);
                            DateTime firstDayOfTheMonth = new DateTime(month.Year, month.Month, 1);
                            DateTime lastDayOfTheMonth = new DateTime(month.Year, month.Month, 1);
                            lastDayOfTheMonth = lastDayOfTheMonth.AddMonths(1);
                            lastDayOfTheMonth = lastDayOfTheMonth.AddDays(-1);
                            if (a == 0)
                            {
                                DML_Element("I", hid_assignment.Value, txt_amount.Text.Replace(",", ""), "15", firstDayOfTheMonth.ToString("yyyy-MM-dd"), lastDayOfTheMonth.ToString("yyyy-MM-dd"));
                            }
                            else if (a == 1)
                            {

                                Double t_amt = Convert.ToDouble(txt_amount.Text);
                                Double t_no_instl = Convert.ToDouble(txt_no_inst.Text);
                                Double rem_amt = t_amt / t_no_instl;
                                DML_Element("I", hid_assignment.Value, rem_amt.ToString().Replace(",", ""), "28", txt_pay_frst_date.Text, "");

                            }
                        }
                        txt_amount.Enabled = false;
                        txt_no_inst.Enabled = false;
                        GetAll();
                        GridView2.Visible = true;
                        divmessage.Visible = !diverrmessage.Visible;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else
                    {
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = "Loan Amount should be Less than your Salary...!";
                    }
                }
            }
            else if (Convert.ToDouble(hid_pr_loan_amt.Value == "" ? "0" : hid_pr_loan_amt.Value) > 0)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "You are not Eligible for this Loan right now...!";
            }
            else if (hid_loan.Value != "")
            {
                // Update changes only the master row. The element entries made at insert are left
                // as they were.
                DML("U");
                GetAll();
                GridView2.Visible = true;
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }

            // These conversions run on every path, restoring day-month-year in the boxes after
            // DML's in-place change.
            txt_pay_frst_date.Text = Global.YMDtoDMY(txt_pay_frst_date.Text);
            txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
            txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
        }
        /// <summary>
        /// Handles the grid's link buttons. The row is found through the clicked LinkButton's
        /// naming container, so the command source must be a LinkButton inside a row.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int RowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            if (e.CommandName == "gadd")
            {
                // Payments need a master loan id, because DML_DETAIL sends hid_loan as @LOAN_ID.
                if (hid_loan.Value != "")
                {
                    String dtl_id = ((HiddenField)(GridView2.Rows[RowIndex].FindControl("hid_loan_dtl"))).Value;
                    String rcv_date = ((TextBox)(GridView2.Rows[RowIndex].FindControl("txt_rcv_date"))).Text;
                    String rcv_amount = ((TextBox)(GridView2.Rows[RowIndex].FindControl("txt_rcv_amount"))).Text;
                    String rcv_pay_mode = ((DropDownList)(GridView2.Rows[RowIndex].FindControl("ddl_pay_mode"))).SelectedValue;
                    String markup_val = ((TextBox)(GridView2.Rows[RowIndex].FindControl("txt_mrkup"))).Text;
                    // A row with no detail id is the blank entry row from GetAllDetail and is
                    // inserted. A row with an id is updated. Both need a date and an amount.
                    if (dtl_id == "" && rcv_date != "" && rcv_amount != "")
                    {
                        DML_DETAIL("I", dtl_id, rcv_date, rcv_amount, rcv_pay_mode, markup_val);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (dtl_id != "" && rcv_date != "" && rcv_amount != "")
                    {
                        DML_DETAIL("U", dtl_id, rcv_date, rcv_amount, rcv_pay_mode, markup_val);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
                    // GetDues runs before GetAllDetail. Each replaces the ds field, and GetDues
                    // reads txt_amount, which still holds the loan amount from view state.
                    GetDues();
                    GetAllDetail();
                    diverrmessage.Visible = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
            else if (e.CommandName == "gDelete")
            {
                String dtl_id = ((HiddenField)(GridView2.Rows[RowIndex].FindControl("hid_loan_dtl"))).Value;
                obj_db = new Database();
                // Only stored rows carry a detail id, so a delete on the blank entry row does
                // nothing.
                if (dtl_id != "")
                {
                    // The delete call sends nine parameters, without payment mode, person or
                    // markup. It passes 0 as the output index even though @POUT is in slot 7.
                    spParam = new SqlParameter[9];
                    spParam[0] = obj_db.dbParameter("@LOAN_ID", hid_loan.Value, "Int32", "In");
                    spParam[1] = obj_db.dbParameter("@LOAN_DETAIL_ID", dtl_id, "Int32", "In");
                    spParam[2] = obj_db.dbParameter("@RECEIVED_DATE", "", "DateTime", "In");
                    spParam[3] = obj_db.dbParameter("@AMOUNT", "0", "Double", "In");

                    spParam[4] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParam[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParam[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParam[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    spParam[8] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                    obj_db.ExecuteSP_GetReturnStringVal("SP_DML_LOAN_INFO_DETAIL", spParam, 0);
                    GetAllDetail();
                    GetDues();
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                }
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("LoanIndex.aspx");
        }
        /// <summary>
        /// Fills each data row's payment mode list from the PAYMENT_MODE lookup, with one lookup
        /// query per row. It then selects the value held in that row's hid_pay_mode.
        /// </summary>
        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_pay_mode = (DropDownList)(e.Row.FindControl("ddl_pay_mode"));
                HiddenField hid_pay_mode = (HiddenField)(e.Row.FindControl("hid_pay_mode"));
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PAYMENT_MODE", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_pay_mode.DataValueField = "id";
                    ddl_pay_mode.DataTextField = "desc";
                    ddl_pay_mode.DataSource = ds;
                    ddl_pay_mode.DataBind();
                    ListItem empty = new ListItem("--- Select ---", "");
                    ddl_pay_mode.Items.Insert(0, empty);
                    // An empty stored mode leaves the placeholder selected.
                    if (hid_pay_mode.Value != "")
                    {
                        ddl_pay_mode.SelectedValue = hid_pay_mode.Value;
                    }
                }
            }
        }
        protected void txt_rcv_amount_TextChanged(object sender, EventArgs e)
        {
            TextBox un_padding = (TextBox)sender;
            // Inside a GridView template the naming container is the GridViewRow, so FindControl
            // here searches only the row whose amount box changed.
            TextBox markup = (TextBox)((GridViewRow)un_padding.NamingContainer).FindControl("txt_mrkup");
        }
    }
}
