/*
 * Lists the employees whose joining month matches the current system month and shows each one with
 * a proposed basic pay after the grade increment. On the process button it writes a new basic-pay
 * element entry for every listed row. The grid is bound once on first load by GetEmployee.
 * btn_proces_Click then reads the grid cells back and calls DML_Element for each row. DML_Element
 * saves the entry through a stored procedure, loads that entry's input values through
 * get_add_fields_Input_Values, and saves each one through DML_Input_Values, with all three methods
 * sharing the obj_db, spParams and ds fields.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI.HtmlControls;



namespace HRMS
{
    public partial class EmployeeListForBulkInc : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by every method here; each method assigns a new Database to it before use instead
        /// of reusing the one left by a previous call.
        /// </summary>
        private Database obj_db;
        private SqlParameter[] spParams;
        /// <summary>
        /// Carries data between methods: get_add_fields_Input_Values leaves the input-value rows
        /// here and DML_Element iterates them right after, so that call must stay ahead of the
        /// loop.
        /// </summary>
        private DataSet ds;
        private DateTime dt;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Querying only on the first request means a postback works with the rows already
            // rendered instead of running a fresh query.
            if (!IsPostBack)
            {
                GetEmployee();
            }
        }

        /// <summary>
        /// Saves one element entry through Sp_DML_PAY_ELEMENT_ENTRIES; for DML type "H" it then
        /// saves the entry's input values, giving ScreenValue to the first of them. Any error is
        /// caught and shown in lbl_err_msg, so a failure on one grid row does not stop the loop in
        /// btn_proces_Click.
        /// </summary>
        private void DML_Element(string DML_Type, string period_start_date, string period_end_date,
                        string element_type_id, string assignment_ids,
                        string ScreenValue, string elem_LinkID, string Element_Entry_ID)
        {
            try
            {

                obj_db = new Database();
                // One slot per parameter below; the count and order must match the indexes used,
                // and index 52 is the output value read back.
                spParams = new SqlParameter[54];
                ds = new DataSet();


                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", period_start_date, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", period_start_date, "DateTime", "In");
                // DBNull.Value.ToString() yields an empty string, so these parameters go to
                // dbParameter as empty text and their conversion to Int32, String or DateTime is
                // left to that helper.
                spParams[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ASSIGNMENT_ID", assignment_ids, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@UPDATING_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ELEMENT_LINK_ID", elem_LinkID, "Int32", "In");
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
                // Audit values come from the session; if u_id or s_id is missing, ToString()
                // throws and the catch shows the error.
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
                spParams[47] = obj_db.dbParameter("@ELEMENT_TYPE_ID", element_type_id, "Int32", "In");
                spParams[48] = obj_db.dbParameter("@ALL_ENTRY_VALUES_NULL", System.DBNull.Value.ToString(), "String", "In");
                spParams[49] = obj_db.dbParameter("@LABEL_IDENTIFIER", System.DBNull.Value.ToString(), "String", "In");
                spParams[50] = obj_db.dbParameter("@PREV_UPD_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[51] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[52] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[53] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

                // The returned @POUT value replaces the incoming Element_Entry_ID, so the input
                // values below are tied to the id the procedure reports, not the one read from the
                // grid.
                Element_Entry_ID = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRIES", spParams, 52);

                if (DML_Type == "H")
                {
                    if (Element_Entry_ID != "")
                    {
                        // Fills ds with the entry's input-value rows; the loop below needs
                        // ELEMENT_ENTRY_VALUE_ID and INPUT_VALUE_ID columns in that result.
                        get_add_fields_Input_Values(element_type_id, Element_Entry_ID);

                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            DML_Input_Values("H", row["ELEMENT_ENTRY_VALUE_ID"].ToString(), row["INPUT_VALUE_ID"].ToString(),
                                period_start_date, period_start_date, ScreenValue, Element_Entry_ID);
                            // Only the first input value receives the screen value: with three
                            // rows and ScreenValue "21500", the first call sends "21500" and the
                            // next two send an empty string.
                            ScreenValue = "";
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "Application Error :" + ee.Message;
            }
        }


        /// <summary>
        /// Saves one input value of an element entry through Sp_DML_PAY_ELEMENT_ENTRY_VALUES; the
        /// output at index 7 is read and discarded, and errors go to the same label as in
        /// DML_Element.
        /// </summary>
        private void DML_Input_Values(string DML_Type, string ELEMENT_ENTRY_VALUE_ID, string INPUT_VALUE_ID,
                                      string period_start_date, string period_end_date, string SCREEN_ENTRY_VALUE, string Element_Entry_ID)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[9];

                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_VALUE_ID", ELEMENT_ENTRY_VALUE_ID, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", period_start_date, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", period_end_date, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@INPUT_VALUE_ID", INPUT_VALUE_ID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@SCREEN_ENTRY_VALUE", SCREEN_ENTRY_VALUE, "String", "In");
                spParams[6] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[8] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRY_VALUES", spParams, 7);

            }
            catch (Exception ee)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "Application Error :" + ee.Message;
            }
        }

        /// <summary>
        /// Loads the input values for the element type through SP_BIND_ADD_INPUT_VALUES, then fills
        /// each row's value column with the SCREEN_ENTRY_VALUE now stored for that input on the
        /// entry. The result stays in the shared ds field for the caller.
        /// </summary>
        private void get_add_fields_Input_Values(string element_type_id, string Element_Entry_ID)
        {
            try
            {
                string strsql = "";
                string tablename = "PAY_ELEMENT_ENTRY_VALUES";
                // Keeps only rows of the entry in effect on the system date; a null end date is
                // treated as a hundred years from now, so open rows always match. Single quotes
                // are doubled because the values are concatenated into the SQL text.
                string condition = "  WHERE ELEMENT_ENTRY_ID = '" + Element_Entry_ID.Replace("'", "''") + "'  AND '" + Global.GetSysDate() + "' BETWEEN " +
                           "EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";
                obj_db = new Database();
                spParams = new SqlParameter[3];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", element_type_id, "String", "In");
                spParams[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_INPUT_VALUES", spParams);

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    strsql = "SELECT SCREEN_ENTRY_VALUE as col_value FROM " + tablename + condition + " AND INPUT_VALUE_ID = '" + row["INPUT_VALUE_ID"].ToString().Replace("'", "''") + "'";
                    // The procedure's result must contain a value column; each row gets the first
                    // column of the first matching row from the query above.
                    row["value"] = obj_db.ExecuteScalar(strsql);
                }
            }
            catch (Exception ee)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ee.Message;
            }
        }

        /// <summary>
        /// Builds the grid of employees due an increment: people whose current record started in
        /// the same month as Global.sysdate and whose assignment is in effect today.
        /// </summary>
        private void GetEmployee()
        {
            obj_db = new Database();
            ds = new DataSet();
            // The basic-pay element type id comes from the GLB_VL_HRDCODE lookup row
            // BASIC_PAY_EL_VL_ID. SalValue is the value from dbo.FN_GET_ELEMENT_VALUE plus the
            // grade's INCREMENT, e.g. 20000 + 1500 = 21500. EFFECTIVE_START_DATE is one year after
            // the start of the open basic-pay entry, and style 105 renders dates as dd-mm-yyyy.
            // Each scalar subquery must return at most one row or the query fails.
            ds = obj_db.Local_GetDataSet(@"select p.PERSON_ID,
                                            ASSIGNMENT_ID ,
                                            EMPLOYEE_NUMBER,
                                            FIRST_NAME +' '+LAST_NAME as Name,
                                            a.GRADE_ID,
                                            (select NAME from HR_GRADES as g where g.GRADE_ID=a.GRADE_ID) as Grade,
                                            CONVERT(varchar, p.EFFECTIVE_START_DATE,105) as DOJ,
                                            CONVERT(varchar,DATE_OF_BIRTH,105) as DATE_OF_BIRTH,
											(select MEANING from FND_LOOKUP_VALUES where LOOKUP_TYPE='GLB_VL_HRDCODE' and LOOKUP_CODE='BASIC_PAY_EL_VL_ID') as ELEMENT_TYPE_ID,
											(select ELEMENT_LINK_ID from PAY_ELEMENT_LINKS as l where ELEMENT_TYPE_ID=(select MEANING from FND_LOOKUP_VALUES where LOOKUP_TYPE='GLB_VL_HRDCODE' and LOOKUP_CODE='BASIC_PAY_EL_VL_ID')) as ELEMENT_LINK_ID,
											dbo.FN_GET_ELEMENT_VALUE((select MEANING from FND_LOOKUP_VALUES where LOOKUP_TYPE='GLB_VL_HRDCODE' and LOOKUP_CODE='BASIC_PAY_EL_VL_ID'),a.ASSIGNMENT_ID)+(select INCREMENT from SLC_HR_SALARY_SLABS as s where s.GRADE_ID=a.GRADE_ID) as SalValue,
                                            (select DATEADD(yy,1,EFFECTIVE_START_DATE) from PAY_ELEMENT_ENTRIES as e where ASSIGNMENT_ID=a.ASSIGNMENT_ID and ELEMENT_TYPE_ID=(select MEANING from FND_LOOKUP_VALUES where LOOKUP_TYPE='GLB_VL_HRDCODE' and LOOKUP_CODE='BASIC_PAY_EL_VL_ID') and EFFECTIVE_END_DATE is null) as EFFECTIVE_START_DATE,
											(select ELEMENT_ENTRY_ID from PAY_ELEMENT_ENTRIES as e where ELEMENT_TYPE_ID=(select MEANING from FND_LOOKUP_VALUES where LOOKUP_TYPE='GLB_VL_HRDCODE' and LOOKUP_CODE='BASIC_PAY_EL_VL_ID') and e.ASSIGNMENT_ID=a.ASSIGNMENT_ID) as ELEMENT_ENTRY_ID
                                            from PER_ALL_PEOPLE as p 
                                            inner join PER_ALL_ASSIGNMENTS as a on a.PERSON_ID=p.PERSON_ID
                                            where MONTH(p.EFFECTIVE_START_DATE) = MONTH('" + Global.sysdate + "') and p.EFFECTIVE_END_DATE is null and GETDATE() between a.EFFECTIVE_START_DATE and ISNULL(a.EFFECTIVE_END_DATE, getdate())");
            // With no rows the grid is left unbound, so btn_proces_Click finds nothing to process.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {

        }

        protected void btn_proces_Click(object sender, EventArgs e)
        {
            // Cell positions must follow the grid's column order: cell 1 goes in as the assignment
            // id, cell 7 as the element type id, cell 8 as the link id, cell 9 as the screen
            // value, cell 10 as the start date and cell 11 as the entry id.
            foreach (GridViewRow row in GridView1.Rows)
            {
                string sl_no = row.Cells[0].Text;
                string assignment_id = row.Cells[1].Text;
                string assignment_numbr = row.Cells[7].Text;
                string elem_LinkID = row.Cells[8].Text;
                string ScreenValue = row.Cells[9].Text;
                string period_start_date = row.Cells[10].Text;
                string Element_Entry_ID = row.Cells[11].Text;
                // Every row is saved with DML type "H"; since DML_Element catches its own errors,
                // all rows are attempted and the label keeps only the last failure message.
                DML_Element("H", period_start_date, "", assignment_numbr, assignment_id, ScreenValue, elem_LinkID, Element_Entry_ID);
            }
        }
    }
}
