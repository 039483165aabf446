namespace HRMS
{
    public partial class DeptWise_Invoices
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Button btn_run;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.TextBox txt_frm;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_frm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label1;
        protected global::System.Web.UI.WebControls.TextBox txt_dateto;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_dateto;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    }
}
