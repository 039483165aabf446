namespace HRMS
{
    public partial class TaxCode
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_taxcode;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ou;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rq4;
        protected global::System.Web.UI.WebControls.DropDownList ddl_vendor;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_taxcode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.DropDownList ddl_site;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
        protected global::System.Web.UI.WebControls.TextBox txt_curr;
        protected global::System.Web.UI.WebControls.HiddenField hid_account;
        protected global::System.Web.UI.WebControls.TextBox txt_account;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_lgl_add;
        protected global::System.Web.UI.WebControls.RadioButton rd_lmt;
        protected global::System.Web.UI.WebControls.RadioButton rd_flat;
        protected global::System.Web.UI.WebControls.RadioButton rd_amt;
        protected global::System.Web.UI.WebControls.TextBox txt_pr_basis;
        protected global::System.Web.UI.WebControls.TextBox txt_amt_basis;
        protected global::System.Web.UI.WebControls.DropDownList ddl_calender;
        protected global::System.Web.UI.WebControls.TextBox txt_pr_limit;
        protected global::System.Web.UI.WebControls.CheckBox chk_cr_zero;
        protected global::System.Web.UI.WebControls.CheckBox chk_tax_grp;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
