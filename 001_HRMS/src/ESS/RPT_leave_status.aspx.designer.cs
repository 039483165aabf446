namespace HRMS.ESS
{
    public partial class RPT_leave_status
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.DropDownList ddl_status;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_leave_type;
        protected global::System.Web.UI.WebControls.Button btn;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    }
}
