namespace HRMS.Recruitment.CandidateApplied
{
    public partial class ViewCV
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox TextBox1;
    }
}
