namespace HRMS
{
    public partial class End_Employeement_Index
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.GridView grd;
        protected global::System.Web.UI.WebControls.Label lblMessage;
    }
}
