namespace HRMS.GL.Reports
{
    public partial class RPT_Profit_and_Loss
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Button btn_run;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label2;
        protected global::System.Web.UI.WebControls.TextBox txt_date_frm;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_date_frm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label3;
        protected global::System.Web.UI.WebControls.TextBox txt_date_to;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_date_to;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    }
}
