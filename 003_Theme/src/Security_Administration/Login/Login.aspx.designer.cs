namespace Theme.Security_Administration.Login
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm formLogin;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;

        protected global::System.Web.UI.WebControls.Label lblMessage;

        protected global::System.Web.UI.WebControls.Button btnClose;

        protected global::System.Web.UI.WebControls.TextBox tbx_User;

        protected global::System.Web.UI.WebControls.TextBox tbx_password;

        protected global::System.Web.UI.WebControls.Button btnLogin;
    }
}
