namespace HRMS
{
    public partial class Sit_Trans_Index
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aNew;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.GridView grd;
        protected global::System.Web.UI.WebControls.HiddenField hid_sit_id;
        protected global::System.Web.UI.WebControls.Label lbl_sit_heading;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
    }
}
