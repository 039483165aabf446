namespace HRMS.GL.Accounting_Calender
{
    public partial class Per_previous_jobs
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor home;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor pr_emp_url;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl_index;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid;
        protected global::System.Web.UI.WebControls.TextBox txt_jobname;
        protected global::System.Web.UI.WebControls.TextBox txt_emp_category;
        protected global::System.Web.UI.WebControls.TextBox txt_version_no;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
        protected global::System.Web.UI.WebControls.TextBox txt_strt_date;
        protected global::System.Web.UI.WebControls.TextBox txt_end_date;
        protected global::System.Web.UI.WebControls.TextBox txt_period_year;
        protected global::System.Web.UI.WebControls.TextBox txt_period_month;
        protected global::System.Web.UI.WebControls.TextBox txt_period_day;
        protected global::System.Web.UI.WebControls.CheckBox chkbox_assignment;
    }
}
