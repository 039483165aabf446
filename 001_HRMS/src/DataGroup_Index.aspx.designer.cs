namespace HRMS
{
    public partial class DataGroup_Index
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aNew;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.GridView grd;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
    }
}
