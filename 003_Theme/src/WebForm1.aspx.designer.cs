namespace Theme
{
    public partial class WebForm1
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hdnUserId;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::System.Web.UI.WebControls.DropDownList ddlPolicy;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlFAQ1;
        protected global::System.Web.UI.WebControls.TextBox txtFAQ1;
        protected global::System.Web.UI.WebControls.DropDownList ddlFAQ2;
        protected global::System.Web.UI.WebControls.TextBox txtFAQ2;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
    }
}
