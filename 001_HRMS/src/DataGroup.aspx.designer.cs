namespace HRMS
{
    public partial class DataGroup
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aNew;
        protected global::System.Web.UI.WebControls.Repeater add_info;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.GridView grd_dtl;
        protected global::System.Web.UI.WebControls.HiddenField hid_DG_CODE;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.TextBox txt_DESCRIPTION;
        protected global::System.Web.UI.WebControls.TextBox txt_DG_NAME;
    }
}
