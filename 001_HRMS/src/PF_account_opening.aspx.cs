/*
 * Edits one provident-fund account opening record for an employee. On the first request it fills
 * the employee list and sets the start date to today. If an encrypted id comes in the query
 * string, it loads that account and then the employee's current salary and contribution figures. A
 * save sends every field to one stored procedure with an "I" or "U" flag, chosen by whether
 * txt_account_id is empty. The date boxes show dd-MM-yyyy but are switched to yyyy-MM-dd for the
 * duration of each save.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;

namespace HRMS
{
    public partial class PF_account_opening : System.Web.UI.Page
    {
        Database db_obj;
        DataSet ds = new DataSet();
        SqlParameter[] spParam;
        DateTime dt;    
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // ParseExact with the invariant culture throws unless GetSysDate returns text in
            // exactly the "yyyy-MM-dd" shape. This runs on every request, postbacks included.
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (!IsPostBack)
            {
                txt_strt_date.Text = dt.ToString("dd-MM-yyyy");
                // Get_Employee must run before GetAll, because GetAll selects the account's
                // employee by value and that value has to be among the list items already.
                Get_Employee();

                if (Request.QueryString["id"] != null)
                {
                    // Global.Decrypt here is the counterpart of the Global.Encrypt call the index
                    // page makes when it builds the edit link.
                    txt_account_id.Text = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();

                }
            }
        }

        private void GetAll()
        {
            db_obj = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();

            spParam[0] = db_obj.dbParameter("@ACCOUNT_ID", txt_account_id.Text, "String", "In");
            spParam[1] = db_obj.dbParameter("@Date", Global.sysdate, "DateTime", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GETALL_PF_ACCOUNT_OPENING", spParam);
            // Only the first row is read. Get_salary comes last because it looks up figures for
            // whichever employee was just selected.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_employee.SelectedValue = ds.Tables[0].Rows[0]["EMPLOYEE_ID"].ToString();
                txt_employeer_opn_bal.Text = ds.Tables[0].Rows[0]["employeer_opening_balance"].ToString();
                txt_emp_opn_bal.Text = ds.Tables[0].Rows[0]["employee_opening_balance"].ToString();
                txt_employeer_cont.Text = ds.Tables[0].Rows[0]["employeer_contribution"].ToString();
                txt_emp_cont.Text = ds.Tables[0].Rows[0]["employee_contribution"].ToString();
                txt_strt_date.Text = ds.Tables[0].Rows[0]["Effective_from_date"].ToString();
                txt_end_date.Text = ds.Tables[0].Rows[0]["Effective_to_date"].ToString();
                txt_profit_bal.Text = ds.Tables[0].Rows[0]["profit_balance"].ToString();
                txt_loan_opn.Text = ds.Tables[0].Rows[0]["loan_opening"].ToString();
                txt_account_code.Text = ds.Tables[0].Rows[0]["ACCOUNT_CODE"].ToString();
                Get_salary();
            }
        }

        private void Get_salary()
        {
            db_obj = new Database();
            ds = new DataSet();
            int personId;
            // When the selected value is empty or not a number (for example the placeholder item),
            // TryParse leaves personId at 0.
            int.TryParse(ddl_employee.SelectedValue, out personId);
            // Takes the assignment whose effective range covers today, counting an open end date
            // as today. Each amount is formatted with thousands separators and two decimals, so
            // 12345.5 becomes "12,345.50". Rows with a null salary or null employee contribution
            // are dropped.
            ds = db_obj.Local_GetDataSet("select format(cast(Salary as numeric(18,2)),'#,#.00')as Salary,format(EmpContValue,'#,#.00') as EmpContValue, format(EmplyrContValue,'#,#.00')EmplyrContValue from (select dbo.FN_GET_ELEMENT_VALUE(4, a.ASSIGNMENT_ID) as Salary, dbo.FN_GET_SUM_RUN_RESULT_VALUES(16, a.ASSIGNMENT_ID) as EmpContValue, dbo.FN_GET_SUM_RUN_RESULT_VALUES(17, a.ASSIGNMENT_ID) as EmplyrContValue from PER_ALL_ASSIGNMENTS as a where GETDATE() between a.EFFECTIVE_START_DATE and ISNULL(a.EFFECTIVE_END_DATE, GETDATE()) and a.PERSON_ID = " + personId + " ) as t where Salary is not null and EmpContValue is not null");
            if (ds.Tables[0].Rows.Count > 0)
            {            
                txt_b_salary.Text = ds.Tables[0].Rows[0]["Salary"].ToString();
                txt_emp_amount.Text = ds.Tables[0].Rows[0]["EmpContValue"].ToString();
                txt_empl_amount.Text = ds.Tables[0].Rows[0]["EmplyrContValue"].ToString();

            }
            else
            {
                // When no row qualifies, the three amount boxes are cleared so figures from the
                // previously selected employee do not remain.
                txt_b_salary.Text = "";
                txt_emp_amount.Text = "";
                txt_empl_amount.Text = "";
            }
        }

        private void DML(string dml_type)
        {
            try
            {
                // The date boxes are rewritten in place as yyyy-MM-dd before the parameters are
                // built. btn_save_Click converts them back afterwards, whether the save succeeds
                // or fails.
                txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);
                txt_end_date.Text = Global.DMYtoYMD(txt_end_date.Text);
                db_obj = new Database();
                // @P_OUT is at index 12, and that index is passed below to read the returned
                // value.
                spParam = new SqlParameter[17];
                spParam[0] = db_obj.dbParameter("@ACCOUNT_ID", txt_account_id.Text, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@ACCOUNT_CODE", txt_account_code.Text, "String", "In");
                spParam[2] = db_obj.dbParameter("@EMPLOYEE_ID", ddl_employee.SelectedValue, "Int32", "In");
                spParam[3] = db_obj.dbParameter("@BASIC_SALARY", txt_b_salary.Text, "Double", "In");
                spParam[4] = db_obj.dbParameter("@EMPLOYEER_CONTRIBUTION", txt_employeer_cont.Text, "Double", "In");
                spParam[5] = db_obj.dbParameter("@EMPLOYEE_CONTRIBUTION", txt_emp_cont.Text, "Double", "In");
                spParam[6] = db_obj.dbParameter("@EFFECTIVE_FROM_DATE", txt_strt_date.Text, "DateTime", "In");
                spParam[7] = db_obj.dbParameter("@EFFECTIVE_TO_DATE", txt_end_date.Text, "DateTime", "In");
                spParam[8] = db_obj.dbParameter("@EMPLOYEER_OPENING_BALANCE", txt_employeer_opn_bal.Text, "Double", "In");
                spParam[9] = db_obj.dbParameter("@EMPLOYEE_OPENING_BALANCE", txt_emp_opn_bal.Text, "Double", "In");
                spParam[10] = db_obj.dbParameter("@PROFIT_BALANCE", txt_profit_bal.Text, "Double", "In");
                spParam[11] = db_obj.dbParameter("@LOAN_OPENING", txt_loan_opn.Text, "Double", "In");
                spParam[12] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[13] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                spParam[14] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[15] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[16] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // Writing the returned value into txt_account_id makes the next save on this page
                // an update.
                txt_account_id.Text = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PF_ACCOUNT_OPENING", spParam, 12);

            }
            catch (Exception Err)
            {
                // The error is shown here and then rethrown unchanged, so the catch in
                // btn_save_Click receives it as well.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = Err.Message;
                throw;
            }
        }

        private void Get_Employee()
        {
            db_obj = new Database();
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet("select PERSON_ID as id,FIRST_NAME+' '+LAST_NAME as [desc] from PER_ALL_PEOPLE where getdate() between EFFECTIVE_START_DATE and ISNULL(EFFECTIVE_END_DATE,GETDATE())");
            // Both branches put an empty-valued item at index 0: a prompt when people were found,
            // and "No Data Found." otherwise.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_employee.DataSource = ds.Tables[0];
                ddl_employee.DataValueField = "id";
                ddl_employee.DataTextField = "desc";
                ddl_employee.DataBind();
                ListItem li = new ListItem("---- Select ----", "");
                ddl_employee.Items.Insert(0, li);
            }
            else
            {
                ListItem li = new ListItem("No Data Found.", "");
                ddl_employee.Items.Insert(0, li);
            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                if (txt_account_id.Text == "")
                {
                    DML("I");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;


                }
                else if (txt_account_id.Text != "")
                {
                    DML("U");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                // Puts the dates back to dd-MM-yyyy after DML left them as yyyy-MM-dd. The catch
                // below does the same, so a failed save does not leave the converted format on
                // screen.
                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
                txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
            }
            catch (Exception Err)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = Err.Message;

                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
                txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("PF_account_opening_Index.aspx");
        }
        protected void ddl_employee_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder, so picking it leaves the previous salary figures as they
            // are.
            if (ddl_employee.SelectedIndex > 0)
            {
                Get_salary();

            }
        }
    }
}
