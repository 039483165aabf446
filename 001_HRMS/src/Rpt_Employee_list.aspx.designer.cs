namespace HRMS
{
    public partial class Rpt_Employee_list
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_person_id;
        protected global::System.Web.UI.WebControls.TextBox txt_person_name;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_person;
        protected global::System.Web.UI.WebControls.Button btn_run;
        protected global::System.Web.UI.WebControls.Button btn_view_result;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    }
}
