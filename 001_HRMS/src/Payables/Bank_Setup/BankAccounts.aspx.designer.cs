namespace HRMS.Payables.Bank_Setup
{
    public partial class BankAccounts
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.DropDownList ddl_bnk;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.DropDownList ddl_branch;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.DropDownList ddl_bk_acc_owner;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.CheckBox chk_payable;
        protected global::System.Web.UI.WebControls.CheckBox chk_payroll;
        protected global::System.Web.UI.WebControls.CheckBox chk_rcvable;
        protected global::System.Web.UI.WebControls.HiddenField hid_bnkacc;
        protected global::System.Web.UI.WebControls.TextBox txt_acc_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected global::System.Web.UI.WebControls.TextBox txt_acC_no;
        protected global::System.Web.UI.WebControls.TextBox txt_acc_enc;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.WebControls.DropDownList ddl_curr;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
        protected global::System.Web.UI.WebControls.TextBox txt_iban_no;
        protected global::System.Web.UI.WebControls.DropDownList ddl_acc_type;
        protected global::System.Web.UI.WebControls.TextBox txt_acc_holder;
        protected global::System.Web.UI.WebControls.HiddenField hid_cash_acc;
        protected global::System.Web.UI.WebControls.TextBox txt_acc;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_acc;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_add;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_lgl_add;
        protected global::System.Web.UI.WebControls.TextBox TextBox4;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.HtmlControls.HtmlButton Button2;
        protected global::System.Web.UI.HtmlControls.HtmlButton Button3;
        protected global::System.Web.UI.WebControls.TextBox txt_strt_date;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
        protected global::System.Web.UI.WebControls.TextBox txt_end_date;
        protected global::System.Web.UI.WebControls.Repeater rpt_cost;
        protected global::System.Web.UI.WebControls.Button btn_rpt_load;
    }
}
