namespace HRMS
{
    public partial class RPT_EndSettlement
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_assignment;
        protected global::System.Web.UI.WebControls.HiddenField hid_effe_startdate;
        protected global::System.Web.UI.WebControls.HiddenField hid_effe_end_date;
        protected global::System.Web.UI.WebControls.HiddenField hid_period_end_date;
        protected global::System.Web.UI.WebControls.TextBox txt_emp_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_emp_name;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_person;
        protected global::System.Web.UI.WebControls.Button btn_run;
        protected global::Microsoft.Reporting.WebForms.ReportViewer rpt_end_settlement;
    }
}
