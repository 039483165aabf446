namespace HRMS
{
    public partial class SYS_RESPONSIBILITY
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.WebControls.Repeater add_info;
        protected global::System.Web.UI.WebControls.DropDownList ddl_DG_CODE;
        protected global::System.Web.UI.WebControls.DropDownList ddl_MENUCODE;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_RESP_ID;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.TextBox txt_DESCRIPTION;
        protected global::System.Web.UI.WebControls.TextBox txt_RESP_NAME;
    }
}
