namespace HRMS
{
    public partial class FND_LOOKUP_VALUES
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.WebControls.Repeater add_info;
        protected global::System.Web.UI.WebControls.CheckBox chk_enable;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_LOOKUP_TYPE;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.TextBox txt_DESCRIPTION;
        protected global::System.Web.UI.WebControls.TextBox txt_END_DATE_ACTIVE;
        protected global::System.Web.UI.WebControls.TextBox txt_LOOKUP_CODE;
        protected global::System.Web.UI.WebControls.TextBox txt_MEANING;
        protected global::System.Web.UI.WebControls.TextBox txt_START_DATE_ACTIVE;
        protected global::System.Web.UI.WebControls.TextBox txt_TAG;
    }
}
