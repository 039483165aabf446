namespace HRMS
{
    public partial class Hr_Dashboard
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ViewHierarcy;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer2;
        protected global::System.Web.UI.WebControls.GridView grd;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer3;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer4;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer5;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer6;
    }
}
