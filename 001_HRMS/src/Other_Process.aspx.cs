/*
 * Lets a signed-in user pick employees or payrolls and, for each selected assignment, insert a new
 * element entry whose first input value holds the net accrual balance. The category dropdown
 * decides which grid is filled and shown. The process button then walks the checked rows, and for
 * each assignment runs GetAll, then GetElementTypeID, then DML_Element_Entries.
 * DML_Element_Entries in turn reads the entry's input values and inserts each one. These steps
 * pass data through page fields rather than return values: the shared DataSet, the Balance string
 * and the hidden fields holding element type, link and entry ids. So the call order within one
 * assignment matters.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;


namespace HRMS
{
    public partial class Other_Process : System.Web.UI.Page
    {
        /// <summary>
        /// Every data method replaces this with a fresh Database before use, so no method depends
        /// on the instance another one left behind.
        /// </summary>
        Database obj_db = new Database();

        /// <summary>
        /// Holds the parameter array for the latest stored procedure call; each caller allocates it
        /// at the exact size the procedure expects.
        /// </summary>
        SqlParameter[] spParams;
        /// <summary>
        /// Carries the net entitlement from GetAll into DML_Element_Entries, which writes it as the
        /// first input value; it stays empty when no accrual rows are found.
        /// </summary>
        string Balance = "";
        string Annual_Rate = "";

        /// <summary>
        /// Shared result set, overwritten by nearly every method. Cal_Net_Entitlement reads
        /// whatever GetAll just loaded, and DML_Element_Entries loops over the rows that
        /// get_add_fields_Input_Values leaves here.
        /// </summary>
        DataSet ds = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The single | evaluates both session checks, so a missing s_id or a missing u_id
            // alone sends the user to login. Later code calls ToString on both values and relies
            // on this guard having passed.
            if (Session["s_id"] == null | Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }

        /// <summary>
        /// Fills the employee grid with people whose person and assignment records are both current
        /// today, treating a null end date as open-ended. Column 0 must stay ASSIGNMENT_ID because
        /// RunAccrualProcess reads Cells[0].Text as the assignment id. When no rows come back, the
        /// grid is not rebound and keeps any earlier data.
        /// </summary>
        private void GetEmployee()
        {
            obj_db = new Database();
            ds = new DataSet();
            string SQLString = "";
            SQLString = "select distinct a.ASSIGNMENT_ID,p.PERSON_ID,p.FIRST_NAME+' '+p.LAST_NAME as Name,(select h.NAME from HR_GRADES as h where h.GRADE_ID=a.GRADE_ID) as Grade,(select o.NAME from HR_ORGANIZATION_UNITS as o where o.ORGANIZATION_ID=a.ORGANIZATION_ID) as Org from PER_ALL_PEOPLE as p inner join PER_ALL_ASSIGNMENTS as a on a.PERSON_ID = p.PERSON_ID where GETDATE() between a.EFFECTIVE_START_DATE and ISNULL(a.EFFECTIVE_END_DATE, GETDATE()) and GETDATE() between p.EFFECTIVE_START_DATE and ISNULL(p.EFFECTIVE_END_DATE, getdate())";

            ds = obj_db.Local_GetDataSet(SQLString);
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd_emp.DataSource = ds;
                grd_emp.DataBind();
            }
        }

        /// <summary>
        /// Lists every payroll for selection. Column 0 is PAYROLL_ID, which RunAccrualProcess
        /// parses to find that payroll's assignments; an empty result leaves the grid unbound.
        /// </summary>
        private void GetPayroll()
        {
            obj_db = new Database();
            ds = new DataSet();
            string SQLString = "select PAYROLL_ID,PAYROLL_NAME from PAY_PAYROLLS";
            ds = obj_db.Local_GetDataSet(SQLString);
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd_payroll.DataSource = ds;
                grd_payroll.DataBind();
            }
        }

        private void LeaveCarryOverProcess(string assignment_id)
        {
            obj_db = new Database();
            ds = new DataSet();

            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@Assignment_ID", assignment_id, "String", "In");
            spParams[1] = obj_db.dbParameter("@Date", Global.sysdate, "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_CARRYFORWARD_BAL", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Balance = ds.Tables[0].Rows[0]["CarryFwd"].ToString();
            }
        }

        /// <summary>
        /// Stores the type and link ids of the element flagged NON_PAYMENTS_FLAG='Y' in hidden
        /// fields for DML_Element_Entries. Only the first matching row is used, and with no match
        /// the fields keep their previous values. This call also replaces ds, so it has to run
        /// after GetAll has finished with it.
        /// </summary>
        private void GetElementTypeID()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(@"select t.ELEMENT_TYPE_ID,l.ELEMENT_LINK_ID from PAY_ELEMENT_TYPES as t inner join PAY_ELEMENT_LINKS as l on l.ELEMENT_TYPE_ID = t.ELEMENT_TYPE_ID where NON_PAYMENTS_FLAG='Y'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                hid_elem_type.Value = ds.Tables[0].Rows[0]["ELEMENT_TYPE_ID"].ToString();
                hid_elem_lnk.Value = ds.Tables[0].Rows[0]["ELEMENT_LINK_ID"].ToString();
            }
        }

        private void GetBalance(string assignment_id)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@Assignment_ID", assignment_id, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_CARRYFORWARD_BAL", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Balance = ds.Tables[0].Rows[0]["Remaining"].ToString();
            }
        }

        private void GetAnnualRate(string assignment_id)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            long assignment = 0;
            long.TryParse(assignment_id, out assignment);
            ds = obj_db.Local_GetDataSet(@"SELECT ANNUAL_RATE FROM PAY_ACCRUAL_BANDS AS B WHERE GRADE_ID = (SELECT GRADE_ID FROM PER_ALL_ASSIGNMENTS WHERE ASSIGNMENT_ID=" + assignment + " AND GRADE_ID=B.GRADE_ID AND GETDATE() BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,GETDATE()))");
            if (ds.Tables[0].Rows.Count > 0)
            {
                Annual_Rate = ds.Tables[0].Rows[0]["ANNUAL_RATE"].ToString();
            }
        }

        /// <summary>
        /// For the current element entry, loads its input value definitions and fills each row's
        /// value column with the stored screen entry value at the system date. The rows stay in ds
        /// for the caller to iterate.
        /// </summary>
        private void get_add_fields_Input_Values()
        {
            try
            {
                string col_name = "";
                string mstr_tbl = "PAY_ELEMENT_ENTRY_VALUES";
                string col_cond = "";
                // Built once and reused per row. The entry id has its quotes doubled before being
                // embedded, and a null end date is treated as a hundred years ahead, so open
                // records match the system date.
                col_cond = "  WHERE ELEMENT_ENTRY_ID = '" + hid_ELEMENT_ENTRY_ID.Value.Replace("'", "''") + "'  AND '" + Global.GetSysDate() + "' BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";

                obj_db = new Database();

                spParams = new SqlParameter[3];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_elem_type.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_ELEMENT_ENTRY_ID.Value, "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_INPUT_VALUES", spParams);

                // Runs one scalar query per input value. The result is written into the in-memory
                // row only; nothing is saved back to the database here.
                foreach (DataRow dRow in ds.Tables[0].Rows)
                {
                    col_name = "SELECT SCREEN_ENTRY_VALUE as col_value FROM " + mstr_tbl + col_cond + " AND INPUT_VALUE_ID = '" + dRow["INPUT_VALUE_ID"].ToString().Replace("'", "''") + "'";

                    dRow["value"] = obj_db.ExecuteScalar(col_name);
                }
            }
            catch (Exception err)
            {
                lbl_err_msg.Visible = true;
                lbl_err_msg.Text = err.Message;
            }
        }

        private void EndCarryFwdElement(string assignment_id)
        {
            obj_db = new Database();

            System.DateTime dt = System.DateTime.Parse(Global.sysdate);

            System.DateTime date = dt.AddDays(-1);

            long assignment = 0;
            long.TryParse(assignment_id, out assignment);
            string sql1 = @"update PAY_ELEMENT_ENTRIES set EFFECTIVE_END_DATE ='" + date.ToString() + @"' where ELEMENT_ENTRY_ID=(select e.ELEMENT_ENTRY_ID from PAY_ELEMENT_ENTRIES as e where ELEMENT_TYPE_ID = (select ELEMENT_TYPE_ID from PAY_ELEMENT_TYPES where NON_PAYMENTS_FLAG='Y') and e.ASSIGNMENT_ID = " + assignment + @" and e.EFFECTIVE_END_DATE is null)";
            obj_db.ExecuteNonQuery(sql1);

        }

        private void Cal_Net_Entitlement()
        {
            double earn = 0;
            double taken = 0;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string opr = ds.Tables[0].Rows[i][3].ToString();
                string bal = ds.Tables[0].Rows[i][2].ToString();

                if (opr == "Add")
                {
                    if (i == 0)
                    {
                        earn = (bal == "") ? 0 : Convert.ToDouble(bal);
                    }
                    else
                    {
                        earn = earn + ((bal == "") ? 0 : Convert.ToDouble(bal));
                    }
                }
                else if (opr == "Subtract")
                {
                    if (i == 0)
                    {
                        taken = (bal == "") ? 0 : Convert.ToDouble(bal);
                    }
                    else
                    {
                        taken = taken + ((bal == "") ? 0 : Convert.ToDouble(bal));
                    }
                }
            }
            // The difference is computed in double and then converted to decimal, so the
            // two-decimal rounding applies to the converted value.
            decimal net = Convert.ToDecimal(earn - taken);
            net = decimal.Round(net, 2);
            Balance = net.ToString();
        }

        /// <summary>
        /// Reads accrual rows up to the day before the system date, passed as a date string.
        /// Balance is cleared first and recalculated only when at least one row comes back.
        /// </summary>
        private void GetAll(string assignment_id)
        {
            Balance = "";
            // Global.sysdate must parse as a date; otherwise DateTime.Parse throws before any
            // query is run.
            System.DateTime dt = System.DateTime.Parse(Global.sysdate);

            System.DateTime date = dt.AddDays(-1);
            ds = new DataSet();
            obj_db = new Database();
            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@ASSIGNMENT_ID", assignment_id, "String", "In");
            // The cutoff is sent as a string formatted by DateTime.ToString, so the procedure
            // receives the current culture's date format.
            spParams[1] = obj_db.dbParameter("@DATE", date.ToString(), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_EMP_ACCRUAL_BAL", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Cal_Net_Entitlement();
            }
        }

        private void DML_Input_Values(string DML_Type, string ELEMENT_ENTRY_VALUE_ID, string INPUT_VALUE_ID, string SCREEN_ENTRY_VALUE)
        {
            try
            {
                obj_db = new Database();

                spParams = new SqlParameter[9];

                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_VALUE_ID", ELEMENT_ENTRY_VALUE_ID, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", Global.sysdate, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", "", "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@INPUT_VALUE_ID", INPUT_VALUE_ID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_ELEMENT_ENTRY_ID.Value, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@SCREEN_ENTRY_VALUE", SCREEN_ENTRY_VALUE, "String", "In");
                spParams[6] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[8] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRY_VALUES", spParams, 7);
            }
            catch (Exception err)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "Application Error :" + err.Message;
            }
        }

        /// <summary>
        /// Creates an element entry for the assignment, using the link and type ids that
        /// GetElementTypeID stored. The entry runs from the system date to the last day of that
        /// month. On insert, it then writes one input value per definition, placing Balance in the
        /// first.
        /// </summary>
        private void DML_Element_Entries(string DML_Type, string assignment_id)
        {
            try
            {
                System.DateTime dt = System.DateTime.Parse(Global.sysdate);
                int year = dt.Year;
                int month = dt.Month;
                // DaysInMonth picks the month's real last day. For a system date in February of a
                // leap year, it returns 29, so the entry ends on the 29th.
                System.DateTime lastDay = new System.DateTime(year, month, System.DateTime.DaysInMonth(year, month));

                obj_db = new Database();
                spParams = new SqlParameter[54];
                ds = new DataSet();
                // Sends whatever id the hidden field currently holds. Within a batch run, that is
                // the id returned for the previous assignment.
                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_ELEMENT_ENTRY_ID.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", Global.sysdate, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", lastDay.ToString(), "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ASSIGNMENT_ID", assignment_id, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@UPDATING_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ELEMENT_LINK_ID", hid_elem_lnk.Value.ToString(), "Int32", "In");
                spParams[7] = obj_db.dbParameter("@ORIGINAL_ENTRY_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@CREATOR_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@ENTRY_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[10] = obj_db.dbParameter("@COMMENT_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@CREATOR_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@REASON", System.DBNull.Value.ToString(), "String", "In");
                spParams[13] = obj_db.dbParameter("@TARGET_ENTRY_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@SOURCE_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParams[16] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParams[17] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParams[18] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParams[19] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParams[20] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
                spParams[21] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
                spParams[22] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
                spParams[23] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
                spParams[24] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
                spParams[25] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
                spParams[26] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
                spParams[27] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
                spParams[28] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
                spParams[29] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
                spParams[30] = obj_db.dbParameter("@balance_account", "", "String", "In");
                spParams[31] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[32] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[33] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[34] = obj_db.dbParameter("@SUBPRIORITY", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[35] = obj_db.dbParameter("@PERSONAL_PAYMENT_METHOD_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[36] = obj_db.dbParameter("@DATE_EARNED", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[37] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[38] = obj_db.dbParameter("@BALANCE_ADJ_COST_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[39] = obj_db.dbParameter("@SOURCE_ASG_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[40] = obj_db.dbParameter("@SOURCE_LINK_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[41] = obj_db.dbParameter("@SOURCE_TRIGGER_ENTRY", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[42] = obj_db.dbParameter("@SOURCE_PERIOD", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[43] = obj_db.dbParameter("@SOURCE_RUN_TYPE", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[44] = obj_db.dbParameter("@UPDATING_ACTION_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[45] = obj_db.dbParameter("@SOURCE_START_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[46] = obj_db.dbParameter("@SOURCE_END_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[47] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_elem_type.Value.ToString(), "Int32", "In");
                spParams[48] = obj_db.dbParameter("@ALL_ENTRY_VALUES_NULL", System.DBNull.Value.ToString(), "String", "In");
                spParams[49] = obj_db.dbParameter("@LABEL_IDENTIFIER", System.DBNull.Value.ToString(), "String", "In");
                spParams[50] = obj_db.dbParameter("@PREV_UPD_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[51] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[52] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[53] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                // The value of output parameter 52 (@POUT) replaces the hidden entry id.
                // get_add_fields_Input_Values and DML_Input_Values then read it to attach values
                // to this new entry.
                hid_ELEMENT_ENTRY_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRIES", spParams, 52);

                // Values are inserted only on an insert that returned an id, because an empty id
                // would leave no entry to attach them to.
                if ((DML_Type == "I" && hid_ELEMENT_ENTRY_ID.Value != ""))
                {
                    get_add_fields_Input_Values();
                    // ds here holds the input value definitions just loaded by
                    // get_add_fields_Input_Values, not the accrual rows from GetAll.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {

                        string INPUT_VALUE_ID = ds.Tables[0].Rows[i]["INPUT_VALUE_ID"].ToString();

                        // Every branch except the first yields an empty string, so only the first
                        // input value receives the balance. If GetAll found no rows, that balance
                        // is also empty.
                        string Screen_Entry_Value = (i == 0 ? Balance : (i == 1 ? "" : (i == 2 ? "" : "")));
                        DML_Input_Values("I", "0", INPUT_VALUE_ID, Screen_Entry_Value);

                    }
                }
            }
            catch (Exception err)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "Application Error :" + err.Message;
            }
        }

        /// <summary>
        /// The employee grid takes precedence: if it is visible, the payroll grid is not checked at
        /// all. Each checked assignment runs GetAll, GetElementTypeID and DML_Element_Entries in
        /// that order, because each step consumes the shared ds, Balance or hidden fields the
        /// previous one set.
        /// </summary>
        private void RunAccrualProcess()
        {
            if (grd_emp.Visible == true)
            {
                for (int i = 0; i < grd_emp.Rows.Count; i++)
                {
                    if (((CheckBox)grd_emp.Rows[i].FindControl("chk_emp")).Checked == true)
                    {
                        // Relies on the first grid column being ASSIGNMENT_ID as selected in
                        // GetEmployee.
                        string assignment_id = grd_emp.Rows[i].Cells[0].Text;
                        GetAll(assignment_id);
                        GetElementTypeID();
                        DML_Element_Entries("I", assignment_id);
                    }
                }
            }
            else if (grd_payroll.Visible == true)
            {
                for (int i = 0; i < grd_payroll.Rows.Count; i++)
                {
                    if (((CheckBox)grd_payroll.Rows[i].FindControl("chk_payroll")).Checked == true)
                    {
                        string payroll_id = grd_payroll.Rows[i].Cells[0].Text;
                        long payroll = 0;
                        // A non-numeric cell parses to 0, and the query then matches assignments
                        // with payroll id 0, if any exist.
                        long.TryParse(payroll_id, out payroll);
                        obj_db = new Database();
                        // Kept in a local DataSet because GetAll and the other calls in the inner
                        // loop overwrite the shared ds. Reading assignments from ds itself would
                        // lose the list mid-loop.
                        DataSet ds1 = new DataSet();
                        // Only assignments current today are processed, with a null end date
                        // counting as still open.
                        ds1 = obj_db.Local_GetDataSet("select ASSIGNMENT_ID from per_all_assignments where payroll_id=" + payroll + " and getdate() between effective_start_date and isnull(effective_end_date,getdate())");
                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            for (int j = 0; j < ds1.Tables[0].Rows.Count; j++)
                            {
                                string assignment_id = ds1.Tables[0].Rows[j]["ASSIGNMENT_ID"].ToString();
                                GetAll(assignment_id);
                                GetElementTypeID();
                                DML_Element_Entries("I", assignment_id);
                            }
                        }
                    }
                }
            }
        }

        protected void btn_process_Click(object sender, EventArgs e)
        {
            // The success message is shown whatever happened during the run. Errors caught inside
            // the DML methods surface only in the error panel, while an exception from GetAll or
            // GetElementTypeID escapes this handler.
            RunAccrualProcess();
            divmessage.Visible = true;
            // Uses the selected category's display text in the message, so the dropdown must still
            // have a selection when the button is clicked.
            lbl_msg.Text = "Carry Over Successfully Processed for selected " + ddl_cat.SelectedItem.Text + "(s)";
        }

        protected void ddl_cat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 does nothing. Value 1 shows and loads the employee grid, and value 2 the
            // payroll grid. Each branch hides the other grid, which is what lets RunAccrualProcess
            // pick its mode from visibility alone.
            if (ddl_cat.SelectedIndex > 0)
            {
                if (ddl_cat.SelectedValue == "1")
                {
                    grd_emp.Visible = true;
                    grd_payroll.Visible = false;
                    GetEmployee();
                }
                else if (ddl_cat.SelectedValue == "2")
                {
                    grd_payroll.Visible = true;
                    grd_emp.Visible = false;
                    GetPayroll();
                }
            }
        }
    }
}
