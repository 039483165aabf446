namespace HRMS
{
    public partial class Emp_Project_Info
    {
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lbl_emp;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl_index;
    }
}
