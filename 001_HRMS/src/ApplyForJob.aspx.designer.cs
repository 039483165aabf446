namespace HRMS
{
    public partial class ApplyForJob
    {
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.Button btn_apply;
        protected global::System.Web.UI.WebControls.DropDownList ddl_city;
        protected global::System.Web.UI.WebControls.DropDownList ddl_cr_sal_type;
        protected global::System.Web.UI.WebControls.DropDownList ddl_cur_currency;
        protected global::System.Web.UI.WebControls.DropDownList ddl_exp_curr;
        protected global::System.Web.UI.WebControls.DropDownList ddl_exp_sal_type;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_country;
        protected global::System.Web.UI.WebControls.HiddenField hid_state;
        protected global::System.Web.UI.WebControls.HiddenField hid_vac;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lbl_header;
        protected global::System.Web.UI.WebControls.TextBox txt_current_sal;
        protected global::System.Web.UI.WebControls.TextBox txt_dob;
        protected global::System.Web.UI.WebControls.TextBox txt_email;
        protected global::System.Web.UI.WebControls.TextBox txt_exp_salary;
        protected global::System.Web.UI.WebControls.TextBox txt_frst_name;
        protected global::System.Web.UI.WebControls.TextBox txt_lst_name;
        protected global::System.Web.UI.WebControls.TextBox txt_mid_name;
        protected global::System.Web.UI.WebControls.TextBox txt_mob;
        protected global::System.Web.UI.WebControls.TextBox txt_notice_pr;
    }
}
