/*
 * Code-behind for a web form that creates, updates and date-tracks one employee assignment, and
 * keeps the element entries tied to it in step. Page_Load checks the session, fills every
 * dropdown, decrypts the person, business group and assignment ids from the query string into
 * hidden fields, and loads an existing assignment before building the two extra-field repeaters.
 * Saving sends about ninety form values to a stored procedure and keeps the returned id in
 * hid_ASSIGNMENT_ID. A new assignment also gets a basic-pay element entry. A dated update whose
 * grade has changed ends the accrual element entry and opens a new one at the grade's annual rate.
 * The methods share the fields obj_db, spParams and ds as scratch space, so several of them rely
 * on ds still holding the result of the call just before them.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;



namespace HRMS
{
    public partial class PER_ALL_ASSIGNMENTS : System.Web.UI.Page
    {

        /// <summary>
        /// Shared database helper that almost every method replaces with a fresh instance before
        /// using it.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        /// <summary>
        /// Shared result set. DML_Element and DML_Element_Entries read it after
        /// get_add_fields_Input_Values has filled it, so a new query between those two steps would
        /// change which rows get input values.
        /// </summary>
        DataSet ds;
        string PageName = "PER_ALL_ASSIGNMENTS.aspx";
        /// <summary>
        /// Set by GetBalance and Get_CarryFwdBal from their CarryFwd column. It stays empty when
        /// the query returns no row.
        /// </summary>
        string Balance = "";
        /// <summary>
        /// Set by GetAnnualrate and written into the first input value of a new accrual entry by
        /// DML_Element_Entries. A new page object is built for every request, so this must be
        /// filled in the same request before that insert.
        /// </summary>
        string AnnualRate = "";
        String status = "";
        /// <summary>
        /// Id of the basic-pay element entry. DML_Element sets it from the procedure's output, and
        /// DML_Elem_Input_Values and get_add_fields_Input_Values(string) then read it. It starts
        /// empty on every request, so the insert call receives an empty id.
        /// </summary>
        string Element_Entry_ID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both session keys are read later as the user and login ids on every save. When
                // either is missing, the user is sent to the login page and nothing else runs.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                else
                {
                    string date = Global.YMDtoDMY(Global.GetSysDate());
                    // Lists and values are loaded only on the first GET. On postbacks the controls
                    // keep their state, and the handlers read them from there.
                    if (!IsPostBack)
                    {
                        // The start date starts out as the system date, converted with
                        // Global.YMDtoDMY. get_all overwrites it when an existing assignment is
                        // loaded.
                        txt_EFFECTIVE_START_DATE.Text = Global.YMDtoDMY( Global.GetSysDate());
                        bind_balance_account();
                        
                        // Starts in create mode: the save button is visible and the modal button
                        // is hidden. get_all flips this once a saved assignment is found.
                        show_hide_modal_btn(false);
                        bind_Assignment_Category();
                        bind_Employee_category();
                        bind_Assignment_Status();
                        bind_location();
                        bind_organization();
                        bind_job();
                        bind_grade();
                        // "0" is the procedure's position argument for a new assignment. get_all
                        // binds the list again with the assignment's own position before it
                        // selects that value.
                        bind_position("0");
                        bind_people_group();
                        bind_uom();
                        bind_uom_notice();
                        bind_frequency();
                        bind_payroll();
                        // The raw p_id value is JavaScript-encoded before it goes inside the
                        // single-quoted onclick strings below, so the value cannot end the quoted
                        // URL early.
                        String re = HttpUtility.JavaScriptStringEncode("PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"]);
                        aCancel.Attributes.Add("onclick", "return document.location.href='" + re + "'");
                        ppl.Attributes.Add("onclick", "return document.location.href='" + re + "'");
                        ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");

                        // Without p_id the form stays empty and is used to create a new
                        // assignment. bg_id is read without a null check, so it has to come with
                        // p_id.
                        if (Request.QueryString["p_id"] != null)
                        {
                            hid_PERSON_ID.Value = Global.Decrypt(Request.QueryString["p_id"].ToString());
                            hid_business_grp.Value = Global.Decrypt(Request.QueryString["bg_id"].ToString());
                            // get_all runs only after every dropdown has been bound. Setting
                            // SelectedValue on a list that has not been filled would fail or
                            // select nothing.
                            if (Request.QueryString["a_id"] != null)
                            {
                                hid_ASSIGNMENT_ID.Value = Global.Decrypt(Request.QueryString["a_id"].ToString());
                                get_all();
                            }
                            // The person and business group ids are encrypted again for these
                            // links, so the target pages receive the same encrypted form this page
                            // got.
                            btn_end_emp.Attributes.Add("onclick", "return document.location.href='End_Employeement.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(hid_business_grp.Value.ToString()) + "'");
                            apro.Attributes.Add("onclick", "return document.location.href='Emp_Project_Info.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value) + "&bg_id=" + Global.Encrypt(hid_business_grp.Value) + "'");
                        }
                        

                        // These two run after get_all on purpose: they read hid_ASSIGNMENT_ID to
                        // decide whether to query a real assignment's column values or the
                        // placeholder id '0'.
                        get_add_fields_Cost();
                        get_add_fields();
                    }
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message.ToString(); }
            finally { }
        }

        /// <summary>
        /// Handles both create and plain update. Which one runs depends only on whether
        /// hid_ASSIGNMENT_ID is empty.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(hid_ASSIGNMENT_ID.Value))
                {

                    // DML("I") writes the new id into hid_ASSIGNMENT_ID. If the procedure fails,
                    // DML catches the error and the field stays empty, so the check below skips
                    // the element insert.
                    DML("I");

                    if (!string.IsNullOrEmpty(hid_ASSIGNMENT_ID.Value))
                    {
                        // A new assignment gets its basic-pay element entry only after the
                        // assignment row exists, because DML_Element passes hid_ASSIGNMENT_ID as
                        // the entry's assignment.
                        DML_Element("I");
                        divMessage.Visible = true;
                        lblMessage.Text = Global.save_msg;
                    }
                }
                else if (!string.IsNullOrEmpty(hid_ASSIGNMENT_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }
                // DML converted both date boxes in place to the database format. They are
                // converted back here so the form shows the date format it loaded with.
                txt_EFFECTIVE_START_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_END_DATE.Text);
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message.ToString(); }

            finally { }
        }
        /// <summary>
        /// Dated update: the current row is closed as of the system date through DML type "H". If
        /// the grade changed, the accrual element is moved to the new grade's rate, and the form is
        /// then reloaded.
        /// </summary>
        protected void btn_update_Click(object sender, EventArgs e)
        {
            try
            {
                // The end date is set before DML runs, because DML reads the text box for
                // @EFFECTIVE_END_DATE.
                txt_EFFECTIVE_END_DATE.Text = Global.YMDtoDMY(Global.GetSysDate());

                DML("H");

                // gid holds the grade that get_all loaded, so this compares that grade with the
                // one now selected. For example, loaded 3 and selected 5 ends and recreates the
                // accrual entry; loaded 3 and selected 3 leaves it alone.
                if (gid.Value != ddl_GRADE_ID.SelectedValue)
                {
                    EndElement();
                }
                // Reloading sets the date boxes back to display format after DML converted them,
                // and stores the now-current grade in gid.
                get_all();
                divMessage.Visible = true;
                lblMessage.Text = Global.update_msg;
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message.ToString(); }

            finally { }
        }
        /// <summary>
        /// Runs for each data row of rpt_cost: it fills that row's dropdown from the value set
        /// named in hid_vs_name, then selects the stored value from hid_value. Header and footer
        /// rows are skipped.
        /// </summary>
        protected void rpt_cost_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string vs = ((HiddenField)e.Item.FindControl("hid_vs_name")).Value.ToString();
                DropDownList ddlFruits = (DropDownList)e.Item.FindControl("ddl_r_value");
                bind_cost_rpt_dropdoown(ddlFruits, vs);
                // The dropdown must be bound before this line. SelectedValue throws if the stored
                // value is not among the items, and that error reaches the catch in
                // get_add_fields_Cost.
                ddlFruits.SelectedValue = ((HiddenField)e.Item.FindControl("hid_value")).Value.ToString();
            }
        }

        /// <summary>
        /// Returns the basic-pay element type id stored as MEANING in the lookup row with type
        /// GLB_VL_HRDCODE and code BASIC_PAY_EL_VL_ID. It returns an empty string when that row is
        /// absent.
        /// </summary>
        public string GetBasicPayElement()
        {
            string id = "";
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select MEANING as ID from FND_LOOKUP_VALUES where LOOKUP_TYPE='GLB_VL_HRDCODE' and LOOKUP_CODE='BASIC_PAY_EL_VL_ID'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                id = ds.Tables[0].Rows[0]["ID"].ToString();
            }
            return id;
        }

        /// <summary>
        /// Returns SALARY_RANGE_START of the first salary slab row for the selected grade, or an
        /// empty string if there is none. int.Parse throws a FormatException when the grade list is
        /// on its placeholder, whose value is empty.
        /// </summary>
        public string GetBasicPayValue()
        {
            string id = "";
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select SALARY_RANGE_START from SLC_HR_SALARY_SLABS where GRADE_ID=" + int.Parse(ddl_GRADE_ID.SelectedValue));
            if (ds.Tables[0].Rows.Count > 0)
            {
                id = ds.Tables[0].Rows[0]["SALARY_RANGE_START"].ToString();
            }
            return id;
        }

        /// <summary>
        /// Creates the basic-pay element entry for the assignment that was just saved, then creates
        /// its input values. The first input value gets the grade's starting salary and every later
        /// one gets an empty string.
        /// </summary>
        private void DML_Element(string DML_Type)
        {
            try
            {
                string Element_Type_Id = GetBasicPayElement();//ELEMENT_TYPE_ID for Basic Pay
                string Element_Entry_Value = GetBasicPayValue();

                ds = new DataSet();
                // The first link found for the basic-pay element type becomes the entry's link. If
                // there is no link row, Rows[0] throws and the catch below shows the error.
                ds = obj_db.Local_GetDataSet("select ELEMENT_LINK_ID from PAY_ELEMENT_LINKS where ELEMENT_TYPE_ID=" + Element_Type_Id);
                string ELEMENT_LINK_ID = ds.Tables[0].Rows[0]["ELEMENT_LINK_ID"].ToString();
                obj_db = new Database();
                // Fifty-four parameters in the order Sp_DML_PAY_ELEMENT_ENTRIES takes them. Slot
                // 52 is the @POUT output that the call below reads back.
                spParams = new SqlParameter[54];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ASSIGNMENT_ID", hid_ASSIGNMENT_ID.Value, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@UPDATING_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ELEMENT_LINK_ID", ELEMENT_LINK_ID, "Int32", "In");
                spParams[7] = obj_db.dbParameter("@ORIGINAL_ENTRY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@CREATOR_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@ENTRY_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[10] = obj_db.dbParameter("@COMMENT_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@CREATOR_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@REASON", DBNull.Value.ToString(), "String", "In");
                spParams[13] = obj_db.dbParameter("@TARGET_ENTRY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@SOURCE_ID", DBNull.Value.ToString(), "Int32", "In");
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
                spParams[34] = obj_db.dbParameter("@SUBPRIORITY", DBNull.Value.ToString(), "Int32", "In");
                spParams[35] = obj_db.dbParameter("@PERSONAL_PAYMENT_METHOD_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[36] = obj_db.dbParameter("@DATE_EARNED", DBNull.Value.ToString(), "DateTime", "In");
                spParams[37] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParams[38] = obj_db.dbParameter("@BALANCE_ADJ_COST_FLAG", DBNull.Value.ToString(), "String", "In");
                spParams[39] = obj_db.dbParameter("@SOURCE_ASG_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[40] = obj_db.dbParameter("@SOURCE_LINK_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[41] = obj_db.dbParameter("@SOURCE_TRIGGER_ENTRY", DBNull.Value.ToString(), "Int32", "In");
                spParams[42] = obj_db.dbParameter("@SOURCE_PERIOD", DBNull.Value.ToString(), "Int32", "In");
                spParams[43] = obj_db.dbParameter("@SOURCE_RUN_TYPE", DBNull.Value.ToString(), "Int32", "In");
                spParams[44] = obj_db.dbParameter("@UPDATING_ACTION_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[45] = obj_db.dbParameter("@SOURCE_START_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParams[46] = obj_db.dbParameter("@SOURCE_END_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParams[47] = obj_db.dbParameter("@ELEMENT_TYPE_ID", Element_Type_Id, "Int32", "In");
                spParams[48] = obj_db.dbParameter("@ALL_ENTRY_VALUES_NULL", DBNull.Value.ToString(), "String", "In");
                spParams[49] = obj_db.dbParameter("@LABEL_IDENTIFIER", DBNull.Value.ToString(), "String", "In");
                spParams[50] = obj_db.dbParameter("@PREV_UPD_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[51] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[52] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[53] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
               
                // The value returned for output slot 52 becomes Element_Entry_ID.
                // DML_Elem_Input_Values and get_add_fields_Input_Values(string) read it as the
                // entry they work on.
                Element_Entry_ID = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRIES", spParams, 52);

                if (DML_Type == "I" && Element_Entry_ID != "")
                {
                    // This call leaves its rows in the shared ds, and the loop below iterates over
                    // those rows, one per input value of the element type.
                    get_add_fields_Input_Values(Element_Type_Id);
                    foreach (DataRow item in ds.Tables[0].Rows)
                    {
                        string input_value_id = item["INPUT_VALUE_ID"].ToString();
                        DML_Elem_Input_Values("I", "0", input_value_id, Element_Entry_Value);
                        // Clearing the value after the first pass means only the first input value
                        // gets the salary. With three input rows the screen values are salary, "",
                        // "".
                        Element_Entry_Value = "";
                    }
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message.ToString(); }

            finally { }
        }

        /// <summary>
        /// Inserts or changes one PAY_ELEMENT_ENTRY_VALUES row for the entry in Element_Entry_ID.
        /// Its dates come from the form's date boxes, which DML has already converted, so it must
        /// run after DML in the same request.
        /// </summary>
        private void DML_Elem_Input_Values(string DML_Type, string ELEMENT_ENTRY_VALUE_ID, string INPUT_VALUE_ID, string SCREEN_ENTRY_VALUE)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[9];
                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_VALUE_ID", ELEMENT_ENTRY_VALUE_ID, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@INPUT_VALUE_ID", INPUT_VALUE_ID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@SCREEN_ENTRY_VALUE", SCREEN_ENTRY_VALUE, "String", "In");
                spParams[6] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[8] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRY_VALUES", spParams, 7);
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message.ToString(); }

            finally { }
        }


        /// <summary>
        /// Gets the input values defined for the given element type through
        /// SP_BIND_ADD_INPUT_VALUES. For each one it then fills the row's "value" column with the
        /// current SCREEN_ENTRY_VALUE for Element_Entry_ID, and leaves the result in the shared ds
        /// for the caller.
        /// </summary>
        private void get_add_fields_Input_Values(string element_type_id)
        {
            try
            {
                string val = "";
                string table = "PAY_ELEMENT_ENTRY_VALUES";
                // A row counts as current when the system date falls between its start and end. An
                // open end date is treated as a hundred years from now.
                string cond = "  WHERE ELEMENT_ENTRY_ID = '" + Element_Entry_ID + "'  AND '" + Global.GetSysDate() + "' BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";
                obj_db = new Database();
                spParams = new SqlParameter[3];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", element_type_id, "String", "In");
                spParams[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_INPUT_VALUES", spParams);
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    val = "SELECT SCREEN_ENTRY_VALUE as col_value FROM " + table + cond + " AND INPUT_VALUE_ID = '" + item["INPUT_VALUE_ID"].ToString() + "'";
                    // ExecuteScalar yields the first column of the first row, so if several
                    // current rows match, only one value is kept.
                    item["value"] = obj_db.ExecuteScalar(val);
                }
            }
            catch (Exception ex) { lblerrorMessage.Visible = true; lblerrorMessage.Text = ex.Message.ToString(); }

            finally { }
        }

        /// <summary>
        /// Runs when the grade changes. It finds the open accrual-plan element entry, ends every
        /// open entry of that element type for the assignment on the day before the system date,
        /// reads the new grade's annual rate, and inserts a fresh entry. The order matters:
        /// DML_Element_Entries needs the type and link ids that GetElements stored and the rate
        /// that GetAnnualrate stored.
        /// </summary>
        private void EndElement()
        {
            DateTime dt = DateTime.Parse(Global.sysdate);
            // Ending the old entry on the previous day means it does not overlap the new entry,
            // which DML_Element_Entries starts on Global.sysdate.
            DateTime dt2 = dt.AddDays(-1);
            GetElements();
            obj_db = new Database();
            // The nested subqueries use "=", so PAY_ACCRUAL_PLANS and the element name match must
            // each yield one row, or SQL Server raises an error.
            obj_db.ExecuteNonQuery("update PAY_ELEMENT_ENTRIES set EFFECTIVE_END_DATE = '" + dt2.ToString() + "' where ELEMENT_TYPE_ID = (select ELEMENT_TYPE_ID from PAY_ELEMENT_TYPES where ELEMENT_NAME = (select ACCRUAL_PLAN_NAME from PAY_ACCRUAL_PLANS)) and EFFECTIVE_END_DATE is null and ASSIGNMENT_ID=" + int.Parse(hid_ASSIGNMENT_ID.Value));
            GetAnnualrate();
            DML_Element_Entries("I");
        }

        /// <summary>
        /// Reads the carry-forward balance for the assignment at Global.sysdate from
        /// SP_GET_CARRYFORWARD_BAL, called with check flag "G", into the Balance field. Balance is
        /// left unchanged when no row comes back.
        /// </summary>
        private void Get_CarryFwdBal()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[3];
            spParams[0] = obj_db.dbParameter("@Assignment_ID", hid_ASSIGNMENT_ID.Value, "String", "In");
            spParams[1] = obj_db.dbParameter("@Date", Global.sysdate, "DateTime", "In");
            spParams[2] = obj_db.dbParameter("@Check", "G", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_CARRYFORWARD_BAL", spParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Balance = ds.Tables[0].Rows[0]["CarryFwd"].ToString();
            }
        }

        /// <summary>
        /// Copies the element type and link of the newest open accrual-plan entry for this
        /// assignment into hidden fields. Newest means the highest ELEMENT_ENTRY_ID. If no such
        /// entry exists, the hidden fields keep their earlier values.
        /// </summary>
        private void GetElements()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select top 1 ELEMENT_TYPE_ID,ELEMENT_LINK_ID from PAY_ELEMENT_ENTRIES as e where ELEMENT_TYPE_ID=(select ELEMENT_TYPE_ID from PAY_ELEMENT_TYPES where ELEMENT_NAME=(select ACCRUAL_PLAN_NAME from PAY_ACCRUAL_PLANS)) and e.ASSIGNMENT_ID=" + int.Parse(hid_ASSIGNMENT_ID.Value) + " and e.EFFECTIVE_END_DATE is null order by ELEMENT_ENTRY_ID desc");
            if (ds.Tables[0].Rows.Count > 0)
            {
                hid_elem_type.Value = ds.Tables[0].Rows[0]["ELEMENT_TYPE_ID"].ToString();
                hid_elem_lnk.Value = ds.Tables[0].Rows[0]["ELEMENT_LINK_ID"].ToString();
            }
        }

        /// <summary>
        /// Stores the type and link ids of an element whose NON_PAYMENTS_FLAG is 'Y'. The query has
        /// no ORDER BY, so when several match, the server decides which row comes first.
        /// </summary>
        private void GetElementTypeID()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select t.ELEMENT_TYPE_ID,l.ELEMENT_LINK_ID from PAY_ELEMENT_TYPES as t inner join PAY_ELEMENT_LINKS as l on l.ELEMENT_TYPE_ID = t.ELEMENT_TYPE_ID where NON_PAYMENTS_FLAG='Y'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                hid_elem_type.Value = ds.Tables[0].Rows[0]["ELEMENT_TYPE_ID"].ToString();
                hid_elem_lnk.Value = ds.Tables[0].Rows[0]["ELEMENT_LINK_ID"].ToString();
            }
        }

        /// <summary>
        /// Ends the assignment's one open entry of the non-payment element on the day before
        /// Global.sysdate. Both subqueries feed an "=" comparison, so each must return at most one
        /// row.
        /// </summary>
        private void EndCarryFwdElement()
        {
            obj_db = new Database();
            DateTime dt = DateTime.Parse(Global.sysdate);
            DateTime dt2 = dt.AddDays(-1);
            obj_db.ExecuteNonQuery("update PAY_ELEMENT_ENTRIES set EFFECTIVE_END_DATE ='" + dt2.ToString() + "' where ELEMENT_ENTRY_ID=(select e.ELEMENT_ENTRY_ID from PAY_ELEMENT_ENTRIES as e where ELEMENT_TYPE_ID = (select ELEMENT_TYPE_ID from PAY_ELEMENT_TYPES where NON_PAYMENTS_FLAG='Y') and e.ASSIGNMENT_ID = " + int.Parse(hid_ASSIGNMENT_ID.Value) + " and e.EFFECTIVE_END_DATE is null)");
        }

        /// <summary>
        /// Same as the overload above, but the element type and entry come from the hid_elem_type
        /// and hid_ELEMENT_ENTRY_ID hidden fields. DML_Element_Entries uses this form after it has
        /// stored the new entry id.
        /// </summary>
        private void get_add_fields_Input_Values()
        {
            try
            {
                string val = "";
                string table = "PAY_ELEMENT_ENTRY_VALUES";
                string cond = "  WHERE ELEMENT_ENTRY_ID = '" + hid_ELEMENT_ENTRY_ID.Value + "'  AND '" + Global.GetSysDate() + "' BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";
                obj_db = new Database();
                spParams = new SqlParameter[3];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_elem_type.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_ELEMENT_ENTRY_ID.Value, "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_INPUT_VALUES", spParams);
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    val = "SELECT SCREEN_ENTRY_VALUE as col_value FROM " + table + cond + " AND INPUT_VALUE_ID = '" + item["INPUT_VALUE_ID"].ToString() + "'";
                    item["value"] = obj_db.ExecuteScalar(val);
                }
            }
            catch (Exception ex) { lblerrorMessage.Visible = true; lblerrorMessage.Text = ex.Message.ToString(); }

            finally { }
        }

        /// <summary>
        /// Sends the whole assignment form to Sp_DML_PER_ALL_ASSIGNMENTS with the given DML type.
        /// Callers use "I" for insert, "U" for update and "H" for the dated update. The returned id
        /// replaces hid_ASSIGNMENT_ID.
        /// </summary>
        private void DML(string DML_Type)
        {
            try
            {
                // Both date boxes are converted in place, not into local variables. Callers
                // convert them back or reload the form afterwards, and DML_Element reads the
                // converted text in between.
                txt_EFFECTIVE_START_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_END_DATE.Text);
                obj_db = new Database();
                // Ninety-four parameters in the order the procedure expects them. Slot 92 is the
                // @POUT output whose value the call returns.
                spParams = new SqlParameter[94];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ASSIGNMENT_ID", hid_ASSIGNMENT_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@BUSINESS_GROUP_ID", hid_business_grp.Value.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@RECRUITER_ID", "0", "Int32", "In");
                spParams[5] = obj_db.dbParameter("@GRADE_ID", ddl_GRADE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@POSITION_ID", ddl_POSITION_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[7] = obj_db.dbParameter("@JOB_ID", ddl_JOB_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@ASSIGNMENT_STATUS_TYPE_ID", ddl_ASSIGNMENT_STATUS_TYPE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@PAYROLL_ID", ddl_PAYROLL_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@LOCATION_ID", ddl_LOCATION_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@PERSON_REFERRED_BY_ID", "0", "Int32", "In");
                spParams[12] = obj_db.dbParameter("@SUPERVISOR_ID", hid_sup_person_id.Value, "Int32", "In");
                spParams[13] = obj_db.dbParameter("@SPECIAL_CEILING_STEP_ID", "0", "Int32", "In");
                spParams[14] = obj_db.dbParameter("@PERSON_ID", hid_PERSON_ID.Value.ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@RECRUITMENT_ACTIVITY_ID", "0", "Int32", "In");
                spParams[16] = obj_db.dbParameter("@SOURCE_ORGANIZATION_ID", "0", "Int32", "In");
                spParams[17] = obj_db.dbParameter("@ORGANIZATION_ID", ddl_ORGANIZATION_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[18] = obj_db.dbParameter("@PEOPLE_GROUP_ID", ddl_PEOPLE_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[19] = obj_db.dbParameter("@SOFT_CODING_KEYFLEX_ID", "0", "Int32", "In");
                spParams[20] = obj_db.dbParameter("@VACANCY_ID", ddl_vacancy.SelectedValue.ToString(), "Int32", "In");
                spParams[21] = obj_db.dbParameter("@PAY_BASIS_ID", ddl_PAY_BASIS_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[22] = obj_db.dbParameter("@ASSIGNMENT_SEQUENCE", "0", "Int32", "In");
                spParams[23] = obj_db.dbParameter("@ASSIGNMENT_TYPE", "0", "String", "In");
                spParams[24] = obj_db.dbParameter("@PRIMARY_FLAG", chk_PRIMARY_FLAG.Checked == true ? "Y" : "N", "String", "In");
                spParams[25] = obj_db.dbParameter("@APPLICATION_ID", "0", "Int32", "In");
                spParams[26] = obj_db.dbParameter("@ASSIGNMENT_NUMBER", txt_ASSIGNMENT_NUMBER.Text, "String", "In");
                spParams[27] = obj_db.dbParameter("@CHANGE_REASON", txt_CHANGE_REASON.Text, "String", "In");
                spParams[28] = obj_db.dbParameter("@DATE_PROBATION_END", txt_DATE_PROBATION_END.Text, "DateTime", "In");
                spParams[29] = obj_db.dbParameter("@EMPLOYMENT_CATEGORY", ddl_assignment_cat.SelectedValue.ToString(), "String", "In");
                spParams[30] = obj_db.dbParameter("@FREQUENCY", ddl_FREQUENCY.SelectedValue.ToString(), "String", "In");
                spParams[31] = obj_db.dbParameter("@INTERNAL_ADDRESS_LINE", txt_INTERNAL_ADDRESS_LINE.Text, "String", "In");
                spParams[32] = obj_db.dbParameter("@MANAGER_FLAG", chk_MANAGER_FLAG.Checked == true ? "Y" : "N", "String", "In");
                spParams[33] = obj_db.dbParameter("@NORMAL_HOURS", txt_NORMAL_HOURS.Text, "Double", "In");
                spParams[34] = obj_db.dbParameter("@PERF_REVIEW_PERIOD", txt_PERF_REVIEW_PERIOD.Text, "Int32", "In");
                spParams[35] = obj_db.dbParameter("@PERF_REVIEW_PERIOD_FREQUENCY", txt_PERF_REVIEW_PERIOD_FREQUENCY.Text, "String", "In");
                spParams[36] = obj_db.dbParameter("@PERIOD_OF_SERVICE_ID", "0", "Int32", "In");
                spParams[37] = obj_db.dbParameter("@PROBATION_PERIOD", txt_PROBATION_PERIOD.Text, "Int32", "In");
                spParams[38] = obj_db.dbParameter("@PROBATION_UNIT", ddl_PROBATION_UNIT.SelectedValue.ToString(), "String", "In");
                spParams[39] = obj_db.dbParameter("@SAL_REVIEW_PERIOD", txt_SAL_REVIEW_PERIOD.Text, "Int32", "In");
                spParams[40] = obj_db.dbParameter("@SAL_REVIEW_PERIOD_FREQUENCY", txt_SAL_REVIEW_PERIOD_FREQUENCY.Text, "String", "In");
                spParams[41] = obj_db.dbParameter("@SET_OF_BOOKS_ID", "0", "Int32", "In");
                spParams[42] = obj_db.dbParameter("@SOURCE_TYPE", "0", "String", "In");
                spParams[43] = obj_db.dbParameter("@TIME_NORMAL_FINISH", txt_TIME_NORMAL_FINISH.Text, "String", "In");
                spParams[44] = obj_db.dbParameter("@TIME_NORMAL_START", txt_TIME_NORMAL_START.Text, "String", "In");
                spParams[45] = obj_db.dbParameter("@BARGAINING_UNIT_CODE", "0", "String", "In");
                spParams[46] = obj_db.dbParameter("@LABOUR_UNION_MEMBER_FLAG", "0", "String", "In");
                spParams[47] = obj_db.dbParameter("@HOURLY_SALARIED_CODE", "0", "String", "In");
                spParams[48] = obj_db.dbParameter("@CONTRACT_ID", "0", "Int32", "In");
                spParams[49] = obj_db.dbParameter("@COLLECTIVE_AGREEMENT_ID", "0", "Int32", "In");
                spParams[50] = obj_db.dbParameter("@NOTICE_PERIOD", txt_NOTICE_PERIOD.Text, "Int32", "In");
                spParams[51] = obj_db.dbParameter("@NOTICE_PERIOD_UOM", ddl_NOTICE_PERIOD_UOM.SelectedValue.ToString(), "String", "In");
                spParams[52] = obj_db.dbParameter("@EMPLOYEE_CATEGORY", ddl_emp_category.SelectedValue.ToString(), "String", "In");
                spParams[53] = obj_db.dbParameter("@WORK_AT_HOME", chk_WORK_AT_HOME.Checked == true ? "Y" : "N", "String", "In");
                spParams[54] = obj_db.dbParameter("@JOB_POST_SOURCE_NAME", "", "String", "In");
                spParams[55] = obj_db.dbParameter("@POSTING_CONTENT_ID", "0", "Int32", "In");
                spParams[56] = obj_db.dbParameter("@PERIOD_OF_PLACEMENT_DATE_START", "", "DateTime", "In");
                spParams[57] = obj_db.dbParameter("@VENDOR_ID", "0", "Int32", "In");
                spParams[58] = obj_db.dbParameter("@VENDOR_EMPLOYEE_NUMBER", "", "String", "In");
                spParams[59] = obj_db.dbParameter("@VENDOR_ASSIGNMENT_NUMBER", "", "String", "In");
                spParams[60] = obj_db.dbParameter("@ASSIGNMENT_CATEGORY", ddl_assignment_cat.SelectedValue.ToString(), "String", "In");
                spParams[61] = obj_db.dbParameter("@PROJECT_TITLE", "", "String", "In");
                spParams[62] = obj_db.dbParameter("@APPLICANT_RANK", "", "Int32", "In");
                spParams[63] = obj_db.dbParameter("@VENDOR_SITE_ID", "0", "Int32", "In");
                spParams[64] = obj_db.dbParameter("@PROJECTED_ASSIGNMENT_END", txt_PROJECTED_ASSIGNMENT_END.Text, "DateTime", "In");
                spParams[65] = obj_db.dbParameter("@GRADE_LADDER_PGM_ID", "0", "Int32", "In");
                spParams[66] = obj_db.dbParameter("@SUPERVISOR_ASSIGNMENT_ID", txt_SUPERVISOR_ASSIGNMENT_ID.Text, "Int32", "In");
                spParams[67] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[68] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[69] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // ATTRIBUTE1 comes from its own text box. ATTRIBUTE2 to ATTRIBUTE10 are read from
                // the add_info repeater, and a name that no repeater row carries gives an empty
                // string.
                spParams[70] = obj_db.dbParameter("@ATTRIBUTE1", txt_att_id.Text, "String", "In");
                spParams[71] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[72] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[73] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[74] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                spParams[75] = obj_db.dbParameter("@ATTRIBUTE6", get_rptr_field_value("ATTRIBUTE6"), "String", "In");
                spParams[76] = obj_db.dbParameter("@ATTRIBUTE7", get_rptr_field_value("ATTRIBUTE7"), "String", "In");
                spParams[77] = obj_db.dbParameter("@ATTRIBUTE8", get_rptr_field_value("ATTRIBUTE8"), "String", "In");
                spParams[78] = obj_db.dbParameter("@ATTRIBUTE9", get_rptr_field_value("ATTRIBUTE9"), "String", "In");
                spParams[79] = obj_db.dbParameter("@ATTRIBUTE10", get_rptr_field_value("ATTRIBUTE10"), "String", "In");

                // The lower-case segment names still match, because get_cost_rptr_field_value
                // compares both sides in upper case.
                spParams[80] = obj_db.dbParameter("@segment1", get_cost_rptr_field_value("segment1"), "String", "In");
                spParams[81] = obj_db.dbParameter("@segment2", get_cost_rptr_field_value("segment2"), "String", "In");
                spParams[82] = obj_db.dbParameter("@segment3", get_cost_rptr_field_value("segment3"), "String", "In");
                spParams[83] = obj_db.dbParameter("@segment4", get_cost_rptr_field_value("segment4"), "String", "In");
                spParams[84] = obj_db.dbParameter("@segment5", get_cost_rptr_field_value("segment5"), "String", "In");
                spParams[85] = obj_db.dbParameter("@segment6", get_cost_rptr_field_value("segment6"), "String", "In");
                spParams[86] = obj_db.dbParameter("@segment7", get_cost_rptr_field_value("segment7"), "String", "In");
                spParams[87] = obj_db.dbParameter("@segment8", get_cost_rptr_field_value("segment8"), "String", "In");
                spParams[88] = obj_db.dbParameter("@segment9", get_cost_rptr_field_value("segment9"), "String", "In");
                spParams[89] = obj_db.dbParameter("@segment10", get_cost_rptr_field_value("segment10"), "String", "In");
                spParams[90] = obj_db.dbParameter("@balance_account", ddl_bal_account.SelectedValue, "String", "In");
                spParams[91] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");

                spParams[92] = obj_db.dbParameter("@POUT", "", "Int32", "Out");
                spParams[93] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                // This runs for updates too, so whatever the procedure puts in @POUT for "U" or
                // "H" becomes the id the form keeps using.
                hid_ASSIGNMENT_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_ALL_ASSIGNMENTS", spParams, 92);
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message.ToString(); }

            finally { }
        }

       


        /// <summary>
        /// Closes the open non-payment entry and inserts a new one. GetElementTypeID has to run
        /// first so the new entry uses the type and link it stores.
        /// </summary>
        private void RunProcess()
        {
            GetElementTypeID();
            EndCarryFwdElement();
            DML_Element_Entries("I");
        }
        /// <summary>
        /// Computes a balance as the carry-forward function plus the annual-rate function, both
        /// cast to INT, minus the sum of ABSENCE_DAYS whose start year equals Global.sysdate's
        /// year. For example 5 + 20 − 7 gives 18, and no absences counts as 0 through isnull.
        /// </summary>
        private void GetBalance()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("SELECT  CAST (dbo.FN_GET_CARRYFORWARD(" + int.Parse(hid_ASSIGNMENT_ID.Value) + ") AS INT) + CAST(dbo.FN_GET_ANNUAL_RATE(" + int.Parse(hid_ASSIGNMENT_ID.Value) + ",'" + Global.sysdate + "') AS INT) -  ((select isnull(SUM(ABSENCE_DAYS),0) from PER_ABSENCE_ATTENDANCES where year(EFFECTIVE_START_DATE)= year('" + Global.sysdate + "'))) as CarryFwd");
            if (ds.Tables[0].Rows.Count > 0)
            {
                Balance = ds.Tables[0].Rows[0]["CarryFwd"].ToString();
            }
        }
        /// <summary>
        /// Reads ANNUAL_RATE from the accrual band of the assignment's grade, using the assignment
        /// row that is current today (an open end date counts as today). The first row wins, and
        /// AnnualRate is unchanged when nothing matches.
        /// </summary>
        private void GetAnnualrate()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select b.ANNUAL_RATE from PAY_ACCRUAL_BANDS as b inner join PER_ALL_ASSIGNMENTS as a on a.GRADE_ID = b.GRADE_ID where getdate() between a.EFFECTIVE_START_DATE and isnull(a.EFFECTIVE_END_DATE, getdate()) and ASSIGNMENT_ID =" + int.Parse(hid_ASSIGNMENT_ID.Value));
            if (ds.Tables[0].Rows.Count > 0)
            {
                AnnualRate = ds.Tables[0].Rows[0]["ANNUAL_RATE"].ToString();
            }
        }
        /// <summary>
        /// Works out the balance, ends the open non-payment entry on the previous day, loads the
        /// annual rate, and inserts a new entry. The insert writes AnnualRate into the first input
        /// value, so the rate is read before it.
        /// </summary>
        private void RunAccrualProcess()
        {
            GetBalance();
            obj_db = new Database();
            DateTime dt = DateTime.Parse(Global.sysdate);
            DateTime dt2 = dt.AddDays(-1);
            obj_db.ExecuteNonQuery("update PAY_ELEMENT_ENTRIES set EFFECTIVE_END_DATE ='" + dt2.ToString() + "' where ELEMENT_ENTRY_ID=(select e.ELEMENT_ENTRY_ID from PAY_ELEMENT_ENTRIES as e where ELEMENT_TYPE_ID = (select ELEMENT_TYPE_ID from PAY_ELEMENT_TYPES where NON_PAYMENTS_FLAG='Y') and e.ASSIGNMENT_ID = " + int.Parse(hid_ASSIGNMENT_ID.Value) + " and e.EFFECTIVE_END_DATE is null)");
            GetAnnualrate();
            DML_Element_Entries("I");
        }


        /// <summary>
        /// Inserts or changes one input value of the entry in hid_ELEMENT_ENTRY_ID. The value
        /// starts on Global.sysdate and has no end date, matching the entry that
        /// DML_Element_Entries creates.
        /// </summary>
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
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message.ToString(); }

            finally { }
        }

        /// <summary>
        /// Creates an element entry from hid_elem_type and hid_elem_lnk, starting on Global.sysdate
        /// with an open end. It stores the new id in hid_ELEMENT_ENTRY_ID and then creates one
        /// input value for each input the type defines. Callers must set the two hidden fields, and
        /// for an insert AnnualRate, first.
        /// </summary>
        private void DML_Element_Entries(string DML_Type)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[54];
                ds = new DataSet();



                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_ELEMENT_ENTRY_ID.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", Global.sysdate, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", "", "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ASSIGNMENT_ID", hid_ASSIGNMENT_ID.Value, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@UPDATING_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ELEMENT_LINK_ID", hid_elem_lnk.Value.ToString(), "Int32", "In");
                spParams[7] = obj_db.dbParameter("@ORIGINAL_ENTRY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@CREATOR_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@ENTRY_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[10] = obj_db.dbParameter("@COMMENT_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@CREATOR_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@REASON", DBNull.Value.ToString(), "String", "In");
                spParams[13] = obj_db.dbParameter("@TARGET_ENTRY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@SOURCE_ID", DBNull.Value.ToString(), "Int32", "In");
                // Unlike DML_Element, the entry takes attributes 1–5 and all ten cost segments
                // from the form's repeaters, plus the selected balance account.
                spParams[15] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[16] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[17] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[18] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[19] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                spParams[20] = obj_db.dbParameter("@SEGMENT1", get_cost_rptr_field_value("SEGMENT1"), "String", "In");
                spParams[21] = obj_db.dbParameter("@SEGMENT2", get_cost_rptr_field_value("SEGMENT2"), "String", "In");
                spParams[22] = obj_db.dbParameter("@SEGMENT3", get_cost_rptr_field_value("SEGMENT3"), "String", "In");
                spParams[23] = obj_db.dbParameter("@SEGMENT4", get_cost_rptr_field_value("SEGMENT4"), "String", "In");
                spParams[24] = obj_db.dbParameter("@SEGMENT5", get_cost_rptr_field_value("SEGMENT5"), "String", "In");
                spParams[25] = obj_db.dbParameter("@SEGMENT6", get_cost_rptr_field_value("SEGMENT6"), "String", "In");
                spParams[26] = obj_db.dbParameter("@SEGMENT7", get_cost_rptr_field_value("SEGMENT7"), "String", "In");
                spParams[27] = obj_db.dbParameter("@SEGMENT8", get_cost_rptr_field_value("SEGMENT8"), "String", "In");
                spParams[28] = obj_db.dbParameter("@SEGMENT9", get_cost_rptr_field_value("SEGMENT9"), "String", "In");
                spParams[29] = obj_db.dbParameter("@SEGMENT10", get_cost_rptr_field_value("SEGMENT10"), "String", "In");
                spParams[30] = obj_db.dbParameter("@balance_account", ddl_bal_account.SelectedValue, "String", "In");
                spParams[31] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[32] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[33] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[34] = obj_db.dbParameter("@SUBPRIORITY", DBNull.Value.ToString(), "Int32", "In");
                spParams[35] = obj_db.dbParameter("@PERSONAL_PAYMENT_METHOD_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[36] = obj_db.dbParameter("@DATE_EARNED", DBNull.Value.ToString(), "DateTime", "In");
                spParams[37] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParams[38] = obj_db.dbParameter("@BALANCE_ADJ_COST_FLAG", DBNull.Value.ToString(), "String", "In");
                spParams[39] = obj_db.dbParameter("@SOURCE_ASG_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[40] = obj_db.dbParameter("@SOURCE_LINK_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[41] = obj_db.dbParameter("@SOURCE_TRIGGER_ENTRY", DBNull.Value.ToString(), "Int32", "In");
                spParams[42] = obj_db.dbParameter("@SOURCE_PERIOD", DBNull.Value.ToString(), "Int32", "In");
                spParams[43] = obj_db.dbParameter("@SOURCE_RUN_TYPE", DBNull.Value.ToString(), "Int32", "In");
                spParams[44] = obj_db.dbParameter("@UPDATING_ACTION_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[45] = obj_db.dbParameter("@SOURCE_START_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParams[46] = obj_db.dbParameter("@SOURCE_END_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParams[47] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_elem_type.Value.ToString(), "Int32", "In");
                spParams[48] = obj_db.dbParameter("@ALL_ENTRY_VALUES_NULL", DBNull.Value.ToString(), "String", "In");
                spParams[49] = obj_db.dbParameter("@LABEL_IDENTIFIER", DBNull.Value.ToString(), "String", "In");
                spParams[50] = obj_db.dbParameter("@PREV_UPD_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[51] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[52] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[53] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                // Output slot 52 carries the new entry id. The input-value calls read it from this
                // hidden field.
                hid_ELEMENT_ENTRY_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRIES", spParams, 52);

                if (DML_Type == "I" && hid_ELEMENT_ENTRY_ID.Value != "")
                {
                    get_add_fields_Input_Values();
                    // The loop runs over the rows that get_add_fields_Input_Values() left in the
                    // shared ds. Each row is an input value of the element type, in the order the
                    // procedure returns them.
                    for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                    {
                        string input_value_id = ds.Tables[0].Rows[i]["INPUT_VALUE_ID"].ToString();

                        string val;
                        // Only the first input value gets a value. With three rows and an
                        // AnnualRate of 24, the screen values are "24", "" and "".
                        switch (i)
                        {
                            case 0:
                                val = AnnualRate;
                                break;
                            case 1:
                                val = "";
                                break;
                            case 2:
                                val = "";
                                break;
                            default:
                                val = "";
                                break;
                        }

                        DML_Input_Values("I", "0", input_value_id, val);
                    }
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message.ToString(); }
            finally { }
        }


        //start cost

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
       /// Builds the cost-segment repeater. For each column listed by SP_BIND_ADD_FIELD_COST it
       /// reads that column's stored value for the current assignment, or for assignment '0' when
       /// none is loaded, and binds the rows. rpt_cost_OnItemDataBound then fills each row's
       /// dropdown.
       /// </summary>
       private void get_add_fields_Cost()
        {
            try
            {
                string val = "";
                string table = "PER_ALL_ASSIGNMENTS";
                string cond = " WHERE ASSIGNMENT_ID = '0'";
                if (!string.IsNullOrEmpty(hid_ASSIGNMENT_ID.Value))
                {
                    cond = " WHERE ASSIGNMENT_ID = '" + int.Parse(hid_ASSIGNMENT_ID.Value) + "'";
                }
                obj_db = new Database();

                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD_COST", spParams);
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    // The column name from the procedure is placed directly into the SELECT, so
                    // each COL_NAME must be a real column of PER_ALL_ASSIGNMENTS. The value lands
                    // in the row's "value" column, which the procedure's result has to include.
                    val = "SELECT " + item["COL_NAME"].ToString() + " as col_value FROM " + table + cond;
                    item["value"] = obj_db.ExecuteScalar(val);
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The repeater keeps its own reference to this table. The item handler
                    // replaces the shared ds while binding, and that does not change what gets
                    // bound.
                    rpt_cost.DataSource = ds.Tables[0];
                    rpt_cost.DataBind();
                }
                // The shared fields are cleared here, so any later code in this request must build
                // its own before using them.
                obj_db = null;
                ds = null; 
            }
            catch (Exception ex) { lblerrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
            

        }

       /// <summary>
       /// Fills one cost dropdown from the rows of the named value set, with columns id and desc.
       /// It puts a "---- Select ----" item with an empty value at the top, or only "No Data
       /// Found." when the set is empty. Either way the top item's value is empty.
       /// </summary>
       private void bind_cost_rpt_dropdoown(DropDownList ddl, string value_set)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@VS_NAME", value_set, "String", "In");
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
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }
        //end cost

       private void bind_balance_account()
        {
            try
            {

                obj_db = new Database();
                string sql_query = "select concatenated_segments as id , Alias_name as [desc]  from FND_SHORTHAND_FLEX_ALIASES";
                DataSet ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql_query);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_bal_account.DataValueField = "id";
                    ddl_bal_account.DataTextField = "desc";
                    ddl_bal_account.DataSource = ds.Tables[0];
                    ddl_bal_account.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_bal_account.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_bal_account.Items.Insert(0, li);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }

        /// <summary>
        /// Builds the additional-information repeater from the columns SP_BIND_ADD_FIELD lists for
        /// PER_ALL_ASSIGNMENTS, each holding the current stored value of the loaded assignment. A
        /// person with no assignment yet queries id 0, and no person at all queries '0' without the
        /// date filter.
        /// </summary>
        private void get_add_fields()
        {
            try
            {
                string val = "";
                string table = "PER_ALL_ASSIGNMENTS";
                string cond = " WHERE ASSIGNMENT_ID = '0'";
                if (!string.IsNullOrEmpty(hid_PERSON_ID.Value))
                {
                    // An empty assignment id becomes 0, so int.Parse never sees an empty string
                    // here.
                    int assignmentId = string.IsNullOrEmpty(hid_ASSIGNMENT_ID.Value) ? 0 : int.Parse(hid_ASSIGNMENT_ID.Value);
                    // Only the assignment row that is current on the system date supplies values.
                    // An open end date counts as a hundred years ahead.
                    cond = " WHERE ASSIGNMENT_ID = '" + assignmentId + "' AND '" + Global.GetSysDate() + "' BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";
                }
                obj_db = new Database();

                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    val = "SELECT " + item["COL_NAME"].ToString() + " as col_value FROM " + table + cond;
                    item["value"] = obj_db.ExecuteScalar(val);
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }
                obj_db = null;
                ds = null; 
            }
            catch (Exception ex) { lblerrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
           
        }



        /// <summary>
        /// Returns the text box value of the add_info row whose hidden field name equals the given
        /// name. Unlike the cost version this comparison is case-sensitive, so "attribute2" would
        /// not match "ATTRIBUTE2". It returns an empty string when there is no match and null on an
        /// error.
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
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Shows exactly one of the two buttons: true shows the modal button and hides save, false
        /// does the opposite.
        /// </summary>
        private void show_hide_modal_btn(Boolean show_hide)
        {
            btn_modal_popup.Visible = show_hide;
            btnSave.Visible = !(show_hide);
        }

        /// <summary>
        /// Loads the current row of the assignment for the system date and copies it into the form,
        /// the hidden supervisor fields and gid. It also builds the element-entry filter kept in
        /// the session and the link to the element-entry page. With no row, the form and buttons
        /// stay as they are.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@ASSIGNMENT_ID", hid_ASSIGNMENT_ID.Value, "String", "In"); 
                spParams[1] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_ALL_ASSIGNMENTS", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    show_hide_modal_btn(true);
                    txt_EFFECTIVE_START_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txt_EFFECTIVE_END_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                    // Each SelectedValue assignment expects the stored id to be in the bound list.
                    // A value that is missing throws, and the catch below stops the rest of the
                    // fill.
                    ddl_GRADE_ID.SelectedValue  = ds.Tables[0].Rows[0]["GRADE_ID"].ToString();
                    // Keeps the loaded grade, so btn_update_Click can tell whether the user
                    // changed it.
                    gid.Value = ds.Tables[0].Rows[0]["GRADE_ID"].ToString(); ;
                    // The position list is bound again with this assignment's position before it
                    // is selected, because the list's contents depend on the id passed in.
                    bind_position(ds.Tables[0].Rows[0]["POSITION_ID"].ToString());
                    ddl_POSITION_ID.SelectedValue = ds.Tables[0].Rows[0]["POSITION_ID"].ToString();
                    ddl_JOB_ID.SelectedValue  = ds.Tables[0].Rows[0]["JOB_ID"].ToString();
                    ddl_ASSIGNMENT_STATUS_TYPE_ID.SelectedValue  = ds.Tables[0].Rows[0]["ASSIGNMENT_STATUS_TYPE_ID"].ToString();
                    ddl_PAYROLL_ID.SelectedValue  = ds.Tables[0].Rows[0]["PAYROLL_ID"].ToString();
                    ddl_LOCATION_ID.SelectedValue  = ds.Tables[0].Rows[0]["LOCATION_ID"].ToString();
                    hid_sup_person_id.Value = ds.Tables[0].Rows[0]["SUPERVISOR_ID"].ToString();
                    txt_sup_workerno.Text = ds.Tables[0].Rows[0]["Supervisor_Emp_Number"].ToString();
                    ddl_ORGANIZATION_ID.SelectedValue = ds.Tables[0].Rows[0]["ORGANIZATION_ID"].ToString();

                    ddl_PEOPLE_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["PEOPLE_GROUP_ID"].ToString();

                    ddl_PAY_BASIS_ID.SelectedValue = ds.Tables[0].Rows[0]["PAY_BASIS_ID"].ToString();

                    txt_att_id.Text = ds.Tables[0].Rows[0]["ATTRIBUTE1"].ToString();

                    txt_ASSIGNMENT_NUMBER.Text = ds.Tables[0].Rows[0]["ASSIGNMENT_NUMBER"].ToString();

                    txt_CHANGE_REASON.Text = ds.Tables[0].Rows[0]["CHANGE_REASON"].ToString();

                    txt_DATE_PROBATION_END.Text = ds.Tables[0].Rows[0]["DATE_PROBATION_END"].ToString();

                    ddl_assignment_cat.SelectedValue = ds.Tables[0].Rows[0]["EMPLOYMENT_CATEGORY"].ToString();

                    ddl_FREQUENCY.SelectedValue = ds.Tables[0].Rows[0]["FREQUENCY"].ToString();

                    txt_INTERNAL_ADDRESS_LINE.Text = ds.Tables[0].Rows[0]["INTERNAL_ADDRESS_LINE"].ToString();

                    txt_NORMAL_HOURS.Text = ds.Tables[0].Rows[0]["NORMAL_HOURS"].ToString();

                    txt_PERF_REVIEW_PERIOD.Text = ds.Tables[0].Rows[0]["PERF_REVIEW_PERIOD"].ToString();


                    txt_PERF_REVIEW_PERIOD_FREQUENCY.Text = ds.Tables[0].Rows[0]["PERF_REVIEW_PERIOD_FREQUENCY"].ToString();

                    txt_PROBATION_PERIOD.Text = ds.Tables[0].Rows[0]["PROBATION_PERIOD"].ToString();

                    ddl_PROBATION_UNIT.SelectedValue = ds.Tables[0].Rows[0]["PROBATION_UNIT"].ToString();

                    txt_SAL_REVIEW_PERIOD.Text = ds.Tables[0].Rows[0]["SAL_REVIEW_PERIOD"].ToString();

                    txt_SAL_REVIEW_PERIOD_FREQUENCY.Text = ds.Tables[0].Rows[0]["SAL_REVIEW_PERIOD_FREQUENCY"].ToString();

                    txt_TIME_NORMAL_FINISH.Text = ds.Tables[0].Rows[0]["TIME_NORMAL_FINISH"].ToString();

                    txt_TIME_NORMAL_START.Text = ds.Tables[0].Rows[0]["TIME_NORMAL_START"].ToString();

                    txt_NOTICE_PERIOD.Text = ds.Tables[0].Rows[0]["NOTICE_PERIOD"].ToString();

                    ddl_bal_account.SelectedValue = ds.Tables[0].Rows[0]["balance_account"].ToString();

                    ddl_NOTICE_PERIOD_UOM.SelectedValue = ds.Tables[0].Rows[0]["NOTICE_PERIOD_UOM"].ToString();

                    ddl_emp_category.SelectedValue = ds.Tables[0].Rows[0]["EMPLOYEE_CATEGORY"].ToString();

                    chk_WORK_AT_HOME.Checked = ds.Tables[0].Rows[0]["WORK_AT_HOME"].ToString() == "Y" ? true : false;
                    chk_MANAGER_FLAG.Checked = ds.Tables[0].Rows[0]["MANAGER_FLAG"].ToString() == "Y" ? true : false;
                    chk_PRIMARY_FLAG.Checked = ds.Tables[0].Rows[0]["PRIMARY_FLAG"].ToString() == "Y" ? true : false;
                    txt_SUPERVISOR_ASSIGNMENT_ID.Text = ds.Tables[0].Rows[0]["SUPERVISOR_ASSIGNMENT_ID"].ToString();

                    txt_PROJECTED_ASSIGNMENT_END.Text = ds.Tables[0].Rows[0]["PROJECTED_ASSIGNMENT_END"].ToString();

                    txt_SupervisorName.Text = ds.Tables[0].Rows[0]["Supervisor_Name"].ToString();


                    Dictionary<string, string> dd = new Dictionary<string, string>();
                    // Index 0 is always the inserted placeholder, so an unselected list becomes
                    // the "%" wildcard. For example, no job chosen gives JOB_ID = "%", while
                    // organization 12 gives "12".
                    dd.Add("ORGANIZATION_ID", ddl_ORGANIZATION_ID.SelectedIndex == 0 ? "%" : ddl_ORGANIZATION_ID.SelectedValue);
                    dd.Add("PEOPLE_GROUP_ID", ddl_PEOPLE_GROUP_ID.SelectedIndex == 0 ? "%" : ddl_PEOPLE_GROUP_ID.SelectedValue);
                    dd.Add("JOB_ID", ddl_JOB_ID.SelectedIndex == 0 ? "%" : ddl_JOB_ID.SelectedValue);
                    dd.Add("POSITION_ID", ddl_POSITION_ID.SelectedIndex == 0 ? "%" : ddl_POSITION_ID.SelectedValue);
                    dd.Add("GRADE_ID", ddl_GRADE_ID.SelectedIndex == 0 ? "%" : ddl_GRADE_ID.SelectedValue);
                    dd.Add("PAYROLL_ID", ddl_PAYROLL_ID.SelectedIndex == 0 ? "%" : ddl_PAYROLL_ID.SelectedValue);
                    dd.Add("LOCATION_ID", ddl_LOCATION_ID.SelectedIndex == 0 ? "%" : ddl_LOCATION_ID.SelectedValue);
                    dd.Add("EMPLOYMENT_CATEGORY", ddl_emp_category.SelectedIndex == 0 ? "%" : ddl_emp_category.SelectedValue);

                    // The filter dictionary goes to the session under el_cri, where the
                    // element-entry pages can read it.
                    Session["el_cri"] = dd;
                    dd = null;
                    // The assignment and payroll ids are encrypted, with an empty payroll sent as
                    // "0". p_id and bg_id are forwarded exactly as they arrived, since they are
                    // already in encrypted form.
                    btn_entries.Attributes.Add("onclick", "return document.location.href='Index_Element_Entry.aspx?a_id=" + Global.Encrypt(hid_ASSIGNMENT_ID.Value) + "&prl_id=" + Global.Encrypt((ddl_PAYROLL_ID.SelectedValue.ToString() == "" ? "0" : ddl_PAYROLL_ID.SelectedValue.ToString())) + "&p_id=" + Request.QueryString["p_id"].ToString() + "&bg_id=" + Request.QueryString["bg_id"].ToString() + "'");
                }

            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message.ToString(); }

            finally { }
        }

        /// <summary>
        /// Fills the location list with the rows FN_GET_LOC_USERS returns for the current user at
        /// Global.sysdate, using its id and desc columns.
        /// </summary>
        private void bind_location()
        {
            try
            {
               

                obj_db = new Database();
                string sql_query = "select * from dbo.FN_GET_LOC_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql_query);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_LOCATION_ID.DataValueField = "id";
                    ddl_LOCATION_ID.DataTextField = "desc";
                    ddl_LOCATION_ID.DataSource = ds.Tables[0];
                    ddl_LOCATION_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_LOCATION_ID.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_LOCATION_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }
       /// <summary>
       /// Fills the organization list the same way, from FN_GET_ORG_USERS for the current user at
       /// Global.sysdate.
       /// </summary>
       private void bind_organization()
        {
            try
            {
                

                obj_db = new Database();
                string sql_query = "select * from dbo.FN_GET_ORG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql_query);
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
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }
        /// <summary>
        /// The text "SP_BIND_PER_JOBS '%'" runs the procedure with a wildcard argument through the
        /// plain-query helper. The result must have id and desc columns.
        /// </summary>
        private void bind_job()
        {
            try
            {
                

                obj_db = new Database();
                string sql_query = "SP_BIND_PER_JOBS '%'";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql_query);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_JOB_ID.DataValueField = "id";
                    ddl_JOB_ID.DataTextField = "desc";
                    ddl_JOB_ID.DataSource = ds.Tables[0];
                    ddl_JOB_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_JOB_ID.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_JOB_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }

        /// <summary>
        /// Gets positions from SP_BIND_ASSIGNMENT_POSITIONS for the current user. When the position
        /// list is on its placeholder it passes "0", the same argument a new assignment uses.
        /// </summary>
        private void bind_suc_position()
        {
            try
            {

                obj_db = new Database();
                spParams = new SqlParameter[2];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@POSITION_ID", ddl_POSITION_ID.SelectedIndex == 0 ? "0" : ddl_POSITION_ID.SelectedValue.ToString(), "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_BIND_ASSIGNMENT_POSITIONS", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_POSITION_ID.DataValueField = "id";
                    ddl_POSITION_ID.DataTextField = "desc";
                    ddl_POSITION_ID.DataSource = ds.Tables[0];
                    ddl_POSITION_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_POSITION_ID.Items.Insert(0, li);

                    ddl_NOTICE_PERIOD_UOM.DataValueField = "id";
                    ddl_NOTICE_PERIOD_UOM.DataTextField = "desc";
                    ddl_NOTICE_PERIOD_UOM.DataSource = ds.Tables[0];
                    ddl_NOTICE_PERIOD_UOM.DataBind();
                    ddl_NOTICE_PERIOD_UOM.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_POSITION_ID.Items.Insert(0, li);
                    ddl_NOTICE_PERIOD_UOM.Items.Insert(0, li);
                }

            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }
        /// <summary>
        /// The probation unit list uses the UOM_DURATION lookup. bind_uom_notice and bind_frequency
        /// read the same lookup into their own lists.
        /// </summary>
        private void bind_uom()
        {
            try
            {


                obj_db = new Database();

                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "UOM_DURATION", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_PROBATION_UNIT.DataValueField = "id";
                    ddl_PROBATION_UNIT.DataTextField = "desc";
                    ddl_PROBATION_UNIT.DataSource = ds.Tables[0];
                    ddl_PROBATION_UNIT.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_PROBATION_UNIT.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_PROBATION_UNIT.Items.Insert(0, li);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }
        /// <summary>
        /// Fills the notice period unit list from the UOM_DURATION lookup, with the same
        /// placeholder rules as the other lists.
        /// </summary>
        private void bind_uom_notice()
        {
            try
            {


                obj_db = new Database();

                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "UOM_DURATION", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_NOTICE_PERIOD_UOM.DataValueField = "id";
                    ddl_NOTICE_PERIOD_UOM.DataTextField = "desc";
                    ddl_NOTICE_PERIOD_UOM.DataSource = ds.Tables[0];
                    ddl_NOTICE_PERIOD_UOM.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_NOTICE_PERIOD_UOM.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_NOTICE_PERIOD_UOM.Items.Insert(0, li);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }

       /// <summary>
       /// Lists only the payrolls that belong to the business groups FN_GET_BG_USERS returns for
       /// the current user at Global.sysdate.
       /// </summary>
       private void bind_payroll()
        {
            try
            {
               

                obj_db = new Database();
                string sql_query = "select PAYROLL_ID As [id] , PAYROLL_NAME As [desc] from PAY_PAYROLLS where BUSINESS_GROUP_ID in (Select id from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "'))";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql_query);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_PAYROLL_ID.DataValueField = "id";
                    ddl_PAYROLL_ID.DataTextField = "desc";
                    ddl_PAYROLL_ID.DataSource = ds.Tables[0];
                    ddl_PAYROLL_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_PAYROLL_ID.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_PAYROLL_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }
       /// <summary>
       /// Lists every grade with no filter. This is the list whose value btn_update_Click compares
       /// with gid.
       /// </summary>
       private void bind_grade()
        {
            try
            {
               

                obj_db = new Database();
                string sql_query = "Select grade_id as [id]  , name as [desc] from HR_GRADES";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql_query);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_GRADE_ID.DataValueField = "id";
                    ddl_GRADE_ID.DataTextField = "desc";
                    ddl_GRADE_ID.DataSource = ds.Tables[0];
                    ddl_GRADE_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_GRADE_ID.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_GRADE_ID.Items.Insert(0, li);

                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }
       /// <summary>
       /// The people group list comes from the PER_GROUP lookup, with the same placeholder rules as
       /// the other lists.
       /// </summary>
       private void bind_people_group()
        {
            try
            {


                obj_db = new Database();

                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PER_GROUP", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_PEOPLE_GROUP_ID.DataValueField = "id";
                    ddl_PEOPLE_GROUP_ID.DataTextField = "desc";
                    ddl_PEOPLE_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_PEOPLE_GROUP_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_PEOPLE_GROUP_ID.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_PEOPLE_GROUP_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }

       /// <summary>
       /// Opens a supervisor picker in a popup. The candidate rows from SP_BIND_SUPERVISORS, and
       /// maps from the target control ids to result positions, are put in the session under the
       /// keys named in the popup's query string. The popup opens only when there are rows.
       /// </summary>
       protected void btn_lov_Click(object sender, EventArgs e)
       {
           obj_db = new Database();
           spParams = new SqlParameter[1];
           spParams[0] = obj_db.dbParameter("@Person_id", hid_PERSON_ID.Value, "String", "In"); 
           ds = new DataSet();
           ds = obj_db.Local_GetDataSetSP("SP_BIND_SUPERVISORS", spParams);
           if (ds.Tables[0].Rows.Count > 0)
           {
               Dictionary<string, int> rtn_info = new Dictionary<string, int>();
               Dictionary<string, int> rtn_hid_info = new Dictionary<string, int>();
               // Client ids are used as keys so the popup can reach the controls in the browser.
               // The numbers are the result positions given to lov.aspx for each control.
               rtn_info.Add(txt_SupervisorName.ClientID, 1);
               rtn_info.Add(txt_sup_workerno.ClientID, 2);
               rtn_info.Add(txt_SUPERVISOR_ASSIGNMENT_ID.ClientID, 3);
               rtn_info.Add(hid_sup_person_id.ClientID, 4);

               rtn_hid_info.Add("PERSON_ID", 3);

               Session["lov_ds"] = ds;
               Session["lov_rtn_info"] = rtn_info;
               Session["lov_rtn_hinfo"] = rtn_hid_info;
               string s = "/Lov/lov.aspx";
               string feature = "window.open('" + s + "?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
               // Response.Write puts the script into the response ahead of the page markup, so the
               // window opens as soon as the browser reads it.
               Response.Write("<script language=javascript>" + feature + "</script>");
           }
           // Registered whether or not any rows were found, so after this postback the element
           // with id Sup is shown again as the open tab.
           Page.ClientScript.RegisterStartupScript(GetType(), "Tab_Show", "$('#Sup').tab('show');", true);
       }
       /// <summary>
       /// Clears only the supervisor's person id and name. The worker number and supervisor
       /// assignment id boxes keep their text and are still saved by DML.
       /// </summary>
       protected void btn_upd_sup_Click(object sender, EventArgs e)
       {
           hid_sup_person_id.Value = "";
           txt_SupervisorName.Text = "";
       }
       /// <summary>
       /// Binds the position list for the given position id and the current user. Page_Load passes
       /// "0", and get_all passes the stored position so that it is in the list before it is
       /// selected. It uses a local DataSet, so the shared ds is left alone.
       /// </summary>
       private void bind_position(string id)
        {
            try
            {


                obj_db = new Database();

                spParams = new SqlParameter[2];

                DataSet ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@POSITION_ID", id, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_BIND_ASSIGNMENT_POSITIONS", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_POSITION_ID.DataValueField = "id";
                    ddl_POSITION_ID.DataTextField = "desc";
                    ddl_POSITION_ID.DataSource = ds.Tables[0];
                    ddl_POSITION_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_POSITION_ID.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_POSITION_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }
       /// <summary>
       /// The frequency list is filled from UOM_DURATION, the same lookup as the probation and
       /// notice units.
       /// </summary>
       private void bind_frequency()
        {
            try
            {


                obj_db = new Database();

                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "UOM_DURATION", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_FREQUENCY.DataValueField = "id";
                    ddl_FREQUENCY.DataTextField = "desc";
                    ddl_FREQUENCY.DataSource = ds.Tables[0];
                    ddl_FREQUENCY.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_FREQUENCY.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_FREQUENCY.Items.Insert(0, li);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }
       private void bind_Assignment_Status()
        {
            try
            {

                obj_db = new Database();

                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "ASSIGN_STATUS", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ASSIGNMENT_STATUS_TYPE_ID.DataValueField = "id";
                    ddl_ASSIGNMENT_STATUS_TYPE_ID.DataTextField = "desc";
                    ddl_ASSIGNMENT_STATUS_TYPE_ID.DataSource = ds.Tables[0];
                    ddl_ASSIGNMENT_STATUS_TYPE_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_ASSIGNMENT_STATUS_TYPE_ID.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_ASSIGNMENT_STATUS_TYPE_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }
        private void bind_Employee_category()
        {
            try
            {


                obj_db = new Database();

                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "EMP_CATEGORY", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_emp_category.DataValueField = "id";
                    ddl_emp_category.DataTextField = "desc";
                    ddl_emp_category.DataSource = ds.Tables[0];
                    ddl_emp_category.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_emp_category.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_emp_category.Items.Insert(0, li);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }
        private void bind_Assignment_Category()
        {
            try
            {


                obj_db = new Database();

                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "ASSGN_CATEGORY", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_assignment_cat.DataValueField = "id";
                    ddl_assignment_cat.DataTextField = "desc";
                    ddl_assignment_cat.DataSource = ds.Tables[0];
                    ddl_assignment_cat.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_assignment_cat.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_assignment_cat.Items.Insert(0, li);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = ex.Message; }
        }

        protected void btn_other_Click(object sender, EventArgs e)
        {

        }
        protected void Button3_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Opens the payment method index, passing p_id, bg_id and a_id straight from this page's
        /// query string. A missing key adds an empty value.
        /// </summary>
        protected void btn_other_Click1(object sender, EventArgs e)
        {
            Response.Redirect("personal_payment_method_Index.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"] + "&a_id=" + Request.QueryString["a_id"]);
        }
    }
}
