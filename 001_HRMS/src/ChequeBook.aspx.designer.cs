namespace HRMS
{
    public partial class ChequeBook
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_chq;
        protected global::System.Web.UI.WebControls.TextBox txt_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Reqadd;
        protected global::System.Web.UI.WebControls.DropDownList ddl_acc;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.CheckBox chk_attach;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_remt;
        protected global::System.Web.UI.WebControls.TextBox txt_remt;
        protected global::System.Web.UI.WebControls.TextBox txt_setup_doc;
        protected global::System.Web.UI.WebControls.HiddenField hid_format;
        protected global::System.Web.UI.WebControls.TextBox txt_format;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_format;
        protected global::System.Web.UI.WebControls.CheckBox chk_manual_issue;
        protected global::System.Web.UI.WebControls.TextBox txt_end_date;
        protected global::System.Web.UI.WebControls.HiddenField hid_pay_doc_cat;
        protected global::System.Web.UI.WebControls.TextBox txt_pay_doc_cat;
        protected global::System.Web.UI.HtmlControls.HtmlButton lov_pay_doc_cat;
        protected global::System.Web.UI.WebControls.TextBox txt_f_doc_no;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox txt_l_doc_no;
    }
}
