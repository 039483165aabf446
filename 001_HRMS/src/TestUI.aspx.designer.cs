namespace HRMS
{
    public partial class WebForm1
    {
        protected global::System.Web.UI.ScriptManager scriptManager;
        protected global::System.Web.UI.UpdatePanel upMain;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_conv_type;
        protected global::System.Web.UI.WebControls.TextBox txtuserconvType;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_userconvType;
        protected global::System.Web.UI.WebControls.TextBox txtdesc;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_desc;
        protected global::System.Web.UI.WebControls.CheckBox chk_enablesecurity;
        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
