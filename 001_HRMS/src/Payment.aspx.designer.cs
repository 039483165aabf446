namespace HRMS
{
    public partial class Payment
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_check;
        protected global::System.Web.UI.WebControls.DropDownList ddl_type;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Reqadd;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ou;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_partner;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.DropDownList ddl_supplier_site;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox txt_pay_date;
        protected global::System.Web.UI.WebControls.DropDownList ddl_bank_acc;
        protected global::System.Web.UI.WebControls.TextBox txt_pay_amt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.DropDownList ddl_pay_proc_prof;
        protected global::System.Web.UI.WebControls.DropDownList ddl_pay_curr;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected global::System.Web.UI.WebControls.DropDownList ddl_pay_method;
        protected global::System.Web.UI.WebControls.TextBox txt_pay_doc;
        protected global::System.Web.UI.WebControls.TextBox txt_doc_co;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.WebControls.Button btn_inv_payment;
    }
}
