namespace HRMS
{
    public partial class FND_SIT_TRANSACTION
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.WebControls.Repeater add_info;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_SIT_TRANS_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_sit_id;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lbl_sit_heading;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
    }
}
