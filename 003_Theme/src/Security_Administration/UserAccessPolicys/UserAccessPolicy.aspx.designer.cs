namespace Theme.Security_Administration.UserAccessPolicys
{
    public partial class UserAccessPolicy
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;

        protected global::System.Web.UI.WebControls.Label lblerrorMessage;

        protected global::System.Web.UI.WebControls.HiddenField hidPolicyId;

        protected global::System.Web.UI.WebControls.TextBox txtDesc;

        protected global::System.Web.UI.WebControls.TextBox txtMinPass;

        protected global::System.Web.UI.WebControls.TextBox txtMaxPass;

        protected global::System.Web.UI.WebControls.TextBox txtExpire;

        protected global::System.Web.UI.WebControls.TextBox txtWrong;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
    }
}
