namespace HRMS
{
    public partial class SYS_USER_RESPONSIBILITY
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.WebControls.DropDownList ddl_resp;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_userid;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.TextBox txt_DATE_FROM;
        protected global::System.Web.UI.WebControls.TextBox txt_DATE_TO;
        protected global::System.Web.UI.WebControls.TextBox txt_Username;
    }
}
