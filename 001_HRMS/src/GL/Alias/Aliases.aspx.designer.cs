namespace HRMS.GL.Alias
{
    public partial class Alias
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_app_id;
        protected global::System.Web.UI.WebControls.TextBox txt_alias;
        protected global::System.Web.UI.WebControls.TextBox txt_temp;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_loc;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
        protected global::System.Web.UI.WebControls.Repeater rpt_cost;
        protected global::System.Web.UI.WebControls.Button btn_rpt_load;
    }
}
