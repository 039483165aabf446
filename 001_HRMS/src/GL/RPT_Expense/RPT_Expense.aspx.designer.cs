namespace HRMS.GL.RPT_Expense
{
    public partial class RPT_Expense
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Button btn_run;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label2;
        protected global::System.Web.UI.WebControls.TextBox txt_date_frm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label3;
        protected global::System.Web.UI.WebControls.TextBox txt_date_to;
        protected global::Microsoft.Reporting.WebForms.ReportViewer rpt_expense;
    }
}
