namespace HRMS
{
    public partial class FND_SIT_SEGMENTS
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.WebControls.CheckBox chk_IS_READONLY;
        protected global::System.Web.UI.WebControls.CheckBox chk_IS_REQUIRED;
        protected global::System.Web.UI.WebControls.DropDownList ddl_FIELD_TYPE;
        protected global::System.Web.UI.WebControls.DropDownList ddl_LOOKUP_TYPE;
        protected global::System.Web.UI.WebControls.DropDownList ddl_SEGMENT_NAME;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_SIT_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_SIT_SEQ_ID;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.TextBox txt_DATE_FROM;
        protected global::System.Web.UI.WebControls.TextBox txt_DATE_TO;
        protected global::System.Web.UI.WebControls.TextBox txt_DEFAULT_VALUE;
        protected global::System.Web.UI.WebControls.TextBox txt_PROMPT;
        protected global::System.Web.UI.WebControls.TextBox txt_SEQ_NO;
    }
}
