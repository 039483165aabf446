namespace HRMS
{
    public partial class EmployeeContact
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_bck;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.TextBox emp_name;
        protected global::System.Web.UI.WebControls.HiddenField hid_contact;
        protected global::System.Web.UI.WebControls.DropDownList ddl_title;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox txt_first_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox txt_dob;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.TextBox txt_mid_name;
        protected global::System.Web.UI.WebControls.TextBox txt_age;
        protected global::System.Web.UI.WebControls.TextBox txt_lst_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected global::System.Web.UI.WebControls.DropDownList ddl_gender;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.WebControls.DropDownList ddl_type;
        protected global::System.Web.UI.WebControls.TextBox txt_mob;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
        protected global::System.Web.UI.WebControls.DropDownList ddl_rel;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_strt_reason;
        protected global::System.Web.UI.WebControls.TextBox txt_end_reason;
        protected global::System.Web.UI.WebControls.CheckBox chk_prim_cont;
        protected global::System.Web.UI.WebControls.CheckBox chk_pay_rcp;
        protected global::System.Web.UI.WebControls.CheckBox chk_shared_resd;
        protected global::System.Web.UI.WebControls.CheckBox chk_pr;
        protected global::System.Web.UI.WebControls.CheckBox chk_benf;
        protected global::System.Web.UI.WebControls.CheckBox chk_dep;
        protected global::System.Web.UI.WebControls.TextBox txt_strt_date;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
        protected global::System.Web.UI.WebControls.TextBox txt_end_date;
    }
}
