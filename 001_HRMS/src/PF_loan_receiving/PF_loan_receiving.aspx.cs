/*
 * Adds or edits one loan receiving record. On the first load, it fills the employee drop-down and,
 * when an encrypted id is in the query string, decrypts it into hid_recv_id and loads that record
 * with GetAll. Choosing an employee shows the outstanding balance through Get_Loan, and changing
 * the amount shows that balance minus the amount. Save inserts when hid_recv_id is empty, after
 * Get_Request_ID finds the approved request, and updates otherwise. Both go through DML, which
 * writes the procedure's output back into hid_recv_id.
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

namespace HRMS.PF_loan_receiving
{
    public partial class PF_loan_receiving : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds = new DataSet();
        /// <summary>
        /// This is set only by Get_Request_ID on the insert path. Each request builds a new page
        /// instance, so the field is empty when an update runs.
        /// </summary>
        string request_id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                string receiving_id = Global.Decrypt("");
                Get_Employee();

                // The id parameter is the value the index page encrypts in its edit command.
                // Without it, the form opens blank for a new record.
                if (Request.QueryString["id"] != null)
                {
                    hid_recv_id.Value = Global.Decrypt(Request.QueryString["id"]);
                    GetAll();
                }
            }
        }

        private void DML(string dml_type)
        {
            try
            {
                db_obj = new Database();
                // There are eleven slots, filled out of order: REQUEST_ID is slot 10, and slot 6
                // is the @P_OUT output. The 6 passed to ExecuteSP_GetReturnStringVal below is that
                // position.
                spParam = new SqlParameter[11];
                spParam[0] = db_obj.dbParameter("@RECEIVING_ID", hid_recv_id.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@ACCOUNT_ID", ddl_emp_id.SelectedValue,  "Int32", "In");
                spParam[2] = db_obj.dbParameter("@AMOUNT", txt_amount.Text, "Double", "In");
                spParam[3] = db_obj.dbParameter("@REMARKS", txt_remarks.Text, "String", "In");
                spParam[4] = db_obj.dbParameter("@RECEIVING_DATE", txt_recv_date.Text, "DateTime", "In");
                spParam[10] = db_obj.dbParameter("@REQUEST_ID", request_id , "Int32", "In");
                spParam[5] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                spParam[6] = db_obj.dbParameter("@P_OUT",  "0", "Int32", "Out");
                // Audit values come from session: u_id for the user columns and s_id for the login
                // column.
                spParam[7] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[8] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[9] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // The returned value replaces hid_recv_id. When it is non-empty after an insert,
                // the next save on the same page takes the update path.
                hid_recv_id.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PF_LOAN_RECEIVING", spParam, 6);
            }
            catch (Exception ex)
            {
                // btn_save_Click reads this visibility afterwards to decide whether to show the
                // success panel.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        private void GetAll()
        {
            db_obj = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            // The record id is passed as a string. The index page calls the same procedure with
            // "%" to fill its grid.
            spParam[0] = db_obj.dbParameter("@receiving_id",hid_recv_id.Value ,"String","In");
            ds = db_obj.Local_GetDataSetSP("SP_GETALL_PF_LOAN_RECEIVING", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
               
                // SelectedValue has to match an item Get_Employee already bound, or the drop-down
                // throws. This is why Page_Load calls Get_Employee before GetAll.
                ddl_emp_id.SelectedValue = ds.Tables[0].Rows[0]["ACCOUNT_ID"].ToString();
                txt_recv_date.Text = ds.Tables[0].Rows[0]["receiving_date"].ToString();
                txt_amount.Text = ds.Tables[0].Rows[0]["amount"].ToString();
                txt_remarks.Text = ds.Tables[0].Rows[0]["remarks"].ToString();
            }
        }
        private void Get_Loan()
        {
            db_obj = new Database();
            ds = new DataSet();
            int account_id;
            int.TryParse(ddl_emp_id.SelectedValue, out account_id);
            // Balance = LOAN_OPENING (0 if null) + the request AMOUNT − the sum of receipts
            // already recorded against that request (0 if none). For example, an opening of 1000,
            // a request of 5000 and receipts of 1500 and 500 give 4000. One row comes back per
            // request of the account, and only the first is shown.
            ds = db_obj.Local_GetDataSet("select isnull(LOAN_OPENING,0)+AMOUNT- isnull((select SUM(amount) from PF_LOAN_RECEIVING where request_id=r.REQUEST_ID),0) as balance from PF_ACCOUNT_OPENING as o inner join PF_LOAN_REQUEST as r on r.ACCOUNT_ID=o.ACCOUNT_ID where o.ACCOUNT_ID="+account_id);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_loan_am.Text = ds.Tables[0].Rows[0]["balance"].ToString();
            }
        }

        private void Get_Employee()
        {
            db_obj = new Database();
            ds = new DataSet();

            // Each joined row becomes one item, with account_id as its value and the person's
            // first and last name as its text.
            ds=db_obj.Local_GetDataSet("select o.account_id as id,(select FIRST_NAME+' '+LAST_NAME as name from PER_ALL_PEOPLE as p where p.PERSON_ID=o.EMPLOYEE_ID) as Name, isnull(o.LOAN_OPENING,0) as opn from PF_LOAN_REQUEST as r full outer join  PF_ACCOUNT_OPENING as o on o.EMPLOYEE_ID=r.ACCOUNT_ID");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_emp_id.DataSource = ds.Tables[0];
                ddl_emp_id.DataValueField = "id";
                ddl_emp_id.DataTextField = "name";
                ddl_emp_id.DataBind();
                // The placeholder has an empty value, which Get_Loan and Get_Request_ID parse to
                // account 0.
                ListItem li = new ListItem("---- Select ----", "");
                ddl_emp_id.Items.Insert(0, li);
            }
            else
            {
                // With no rows, nothing is bound and this is the only item in the list.
                ListItem li1 = new ListItem("No Data Found.", "");
                ddl_emp_id.Items.Insert(0, li1);
            }
        }

        private void Get_Request_ID()
        {
            db_obj = new Database();
            ds = new DataSet();
            int account_id;
            int.TryParse(ddl_emp_id.SelectedValue, out account_id);
            // Only a request with status Approved is used. With several, the first returned row
            // wins; with none, request_id stays empty.
            ds = db_obj.Local_GetDataSet("select REQUEST_ID from PF_LOAN_REQUEST where ACCOUNT_ID=" + account_id + " and STATUS='Approved'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                request_id = ds.Tables[0].Rows[0]["REQUEST_ID"].ToString();
            }
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // The error panel is hidden first so that its visibility after DML reflects only this
            // save.
            diverrmessage.Visible = false;
            if (hid_recv_id.Value == "")
            {
                Get_Request_ID();
                DML("I");
                // The success panel appears only if DML left the error panel hidden. The message
                // text is set in both cases.
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_recv_id.Value != "")
            {
                DML("U");
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.update_msg;
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("PF_loan_receiving_Index.aspx");
        }
        protected void ddl_emp_id_SelectedIndexChanged(object sender, EventArgs e)
        {
            Get_Loan();
        }
        protected void txt_amount_TextChanged(object sender, EventArgs e)
        {
            double amount;
            if (txt_amount.Text != "" && txt_loan_am.Text != "" && double.TryParse(txt_amount.Text, out amount))
            {
                double loan_am = Convert.ToDouble(txt_loan_am.Text);
                double bal = Convert.ToDouble(loan_am) - Convert.ToDouble(amount);
                txt_bal.Text = bal.ToString();
            }
        }
    }
}
