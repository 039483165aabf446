/*
 * Lets a signed-in user create or edit a PF loan request. On first load it fills the account
 * dropdown and a default request date, and when an encrypted `id` arrives in the query string it
 * decrypts it into `hid_req_id` and loads that request. `hid_req_id` is the shared state: empty
 * means the next save inserts, non-empty means it updates, and each save writes the procedure's
 * output back into it.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.PF_Loan_Request
{
    public partial class PF_loan_request : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds = new DataSet();
        /// <summary>
        /// Built once per page instance from `Global.GetSysDate`, which must return exactly
        /// year-month-day text, or `ParseExact` throws while the page is being created.
        /// </summary>
        DateTime dt = DateTime.ParseExact((Global.GetSysDate()), "yyyy-MM-dd", CultureInfo.InvariantCulture);
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are read later as user and login ids in `DML`; `Response.Redirect`
            // ends the response here, so a missing session never reaches that code.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                txt_req_date.Text = dt.ToString("dd-MM-yyyy");
                Get_Employee();
                if (Request.QueryString["id"] != null)
                {
                    hid_req_id.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }
            }
        }

        private void Get_Employee()
        {
            db_obj = new Database();
            ds = new DataSet();
            // Each account's value is `account_id`, and its text is the owner's first and last
            // name, found by a subquery on `employee_id` for each opening row.
            ds = db_obj.Local_GetDataSet("select account_id as id,(select FIRST_NAME+' '+LAST_NAME as name from PER_ALL_PEOPLE as p where p.PERSON_ID=o.employee_id) as Name from pf_account_opening as o");
           
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_emp_id.DataSource = ds.Tables[0];
                ddl_emp_id.DataValueField = "id";
                ddl_emp_id.DataTextField = "name";
                ddl_emp_id.DataBind();
                // The placeholder has an empty value and goes in at index 0, above the bound
                // accounts.
                ListItem li = new ListItem("---- Select ----", "");
                ddl_emp_id.Items.Insert(0, li);
            }
            else
            {
                // With no accounts, the list holds only this empty-valued item.
                ListItem li = new ListItem("No Data Found.", "");
                ddl_emp_id.Items.Insert(0, li);
            }

        }

        private void GetAll()
        {
            db_obj = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            spParam[0] = db_obj.dbParameter("@request_id", hid_req_id.Value, "String", "In");
            // The index page calls the same procedure with "%"; here only the first returned row
            // is read, and fields stay as they were if none comes back.
            ds = db_obj.Local_GetDataSetSP("SP_GETALL_PF_LOAN_REQUEST", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_emp_id.SelectedValue = ds.Tables[0].Rows[0]["account_id"].ToString();
                txt_amount.Text = ds.Tables[0].Rows[0]["amount"].ToString();
                txt_req_date.Text = ds.Tables[0].Rows[0]["request_date"].ToString();
                txt_instalmnt.Text = ds.Tables[0].Rows[0]["installment"].ToString();
                txt_reason.Text = ds.Tables[0].Rows[0]["reason"].ToString();
            }
        }

        private void DML(string dml_type)
        {
            db_obj = new Database();
            spParam = new SqlParameter[13];
            // On insert this field is still empty.
            spParam[0] = db_obj.dbParameter("@REQUEST_ID", hid_req_id.Value, "Int32", "In");
            spParam[1] = db_obj.dbParameter("@ACCOUNT_ID", ddl_emp_id.SelectedValue, "Int32", "In");
            spParam[2] = db_obj.dbParameter("@REQUEST_DATE", txt_req_date.Text, "DateTime", "In");
            spParam[3] = db_obj.dbParameter("@AMOUNT", txt_amount.Text, "Double", "In");
            spParam[4] = db_obj.dbParameter("@INSTALLMENT", txt_instalmnt.Text, "Double", "In");
            spParam[5] = db_obj.dbParameter("@REASON", txt_reason.Text, "String", "In");
            spParam[6] = db_obj.dbParameter("@APPROVED_DATE", DateTime.Now.ToString("yyyy-MMMM-dd"), "DateTime", "In");
            spParam[7] = db_obj.dbParameter("@STATUS", "Approved", "String", "In");//HardCoded
            spParam[8] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[9] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
            spParam[10] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[11] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[12] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            // Saving the result in `hid_req_id` makes a second click on Save update the same
            // request instead of inserting again.
            hid_req_id.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PF_LOAN_REQUEST", spParam, 9);
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hidden field means a new request ("I"); any value means an update ("U"),
            // followed by the matching global message.
            if (hid_req_id.Value == "")
            {
                DML("I");
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_req_id.Value != "")
            {
                DML("U");
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("PF_loan_request_Index.aspx");
        }
    }
}
