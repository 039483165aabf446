namespace HRMS.Change_Password
{
    public partial class change_password
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.TextBox txt_current_pass;
        protected global::System.Web.UI.WebControls.TextBox txt_new_pass;
        protected global::System.Web.UI.WebControls.TextBox txt_confirm_pass;
    }
}
