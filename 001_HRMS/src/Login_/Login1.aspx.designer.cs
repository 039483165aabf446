namespace HRMS.Login_
{
    public partial class Login1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox tbx_User;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_tbx_User;
        protected global::System.Web.UI.WebControls.TextBox tbx_password;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnLogin;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.TextBox txt_reset;
        protected global::System.Web.UI.WebControls.Button btn_reset;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div2;
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
