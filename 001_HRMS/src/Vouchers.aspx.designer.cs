namespace HRMS
{
    public partial class Vouchers
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager scriptManager;

        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    }
}
