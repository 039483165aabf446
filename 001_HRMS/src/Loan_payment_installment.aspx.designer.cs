namespace HRMS
{
    public partial class Loan_payment_installment
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_loan;
        protected global::System.Web.UI.WebControls.HiddenField hid_per;
        protected global::System.Web.UI.WebControls.HiddenField hid_assignment;
        protected global::System.Web.UI.WebControls.HiddenField hid_pr_loan_amt;
        protected global::System.Web.UI.WebControls.HiddenField hid_sal;
        protected global::System.Web.UI.WebControls.TextBox txt_emp;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_emp;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_emp;
        protected global::System.Web.UI.WebControls.DropDownList ddl_adjst;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req;
        protected global::System.Web.UI.WebControls.TextBox txt_val;
        protected global::System.Web.UI.WebControls.TextBox txt_mrkup;
        protected global::System.Web.UI.WebControls.TextBox txt_amount;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_amt;
        protected global::System.Web.UI.WebControls.TextBox txt_no_inst;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_no_ins;
        protected global::System.Web.UI.WebControls.CheckBox chk_alow;
        protected global::System.Web.UI.WebControls.TextBox txt_ints_amt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_ins_amt;
        protected global::System.Web.UI.WebControls.TextBox txt_pay_frst_date;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_pay_date;
        protected global::System.Web.UI.WebControls.TextBox txt_strt_date;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_st_date;
        protected global::System.Web.UI.WebControls.TextBox txt_end_date;
        protected global::System.Web.UI.WebControls.DropDownList ddl_loan_type;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
        protected global::System.Web.UI.WebControls.GridView GridView2;
        protected global::System.Web.UI.WebControls.Label lbl_due;
    }
}
