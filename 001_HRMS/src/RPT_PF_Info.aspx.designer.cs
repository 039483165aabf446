namespace HRMS
{
    public partial class RPT_PF_Info
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button btn_run;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label1;
        protected global::System.Web.UI.WebControls.TextBox txt_frm;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label2;
        protected global::System.Web.UI.WebControls.TextBox txt_dateto;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::Microsoft.Reporting.WebForms.ReportViewer rpt_pf;
    }
}
