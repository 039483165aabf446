namespace HRMS
{
    public partial class LookUp_Index
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aNew;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.GridView grd;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
    }
}
