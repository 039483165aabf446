namespace HRMS
{
    public partial class End_Employeement
    {
        protected global::System.Web.UI.WebControls.Button btn_trm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_per_id;
        protected global::System.Web.UI.WebControls.HiddenField hid_pr_srvc;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.WebControls.TextBox txt_acc_date;
        protected global::System.Web.UI.WebControls.TextBox txt_acc_name;
        protected global::System.Web.UI.WebControls.TextBox txt_acc_num;
        protected global::System.Web.UI.WebControls.TextBox txt_actual;
        protected global::System.Web.UI.WebControls.TextBox txt_dt_strt;
        protected global::System.Web.UI.WebControls.TextBox txt_emp_name;
        protected global::System.Web.UI.WebControls.TextBox txt_fnl_prs;
        protected global::System.Web.UI.WebControls.TextBox txt_lst_stnd_prs;
        protected global::System.Web.UI.WebControls.TextBox txt_mnth;
        protected global::System.Web.UI.WebControls.TextBox txt_notf_date;
        protected global::System.Web.UI.WebControls.TextBox txt_projctd;
        protected global::System.Web.UI.WebControls.TextBox txt_reason;
        protected global::System.Web.UI.WebControls.TextBox txt_totl_mnth;
        protected global::System.Web.UI.WebControls.TextBox txt_totl_year;
        protected global::System.Web.UI.WebControls.TextBox txt_year;
    }
}
