namespace HRMS.GL.GL_Code_Combination
{
    public partial class GL_Accounts
    {
        protected global::System.Web.UI.ScriptManager scriptManager;

        protected global::System.Web.UI.UpdatePanel upMain;

        protected global::System.Web.UI.WebControls.Button btn_save;

        protected global::System.Web.UI.WebControls.Button btn_cancel;

        protected global::System.Web.UI.WebControls.Button btn_clear;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;

        protected global::System.Web.UI.WebControls.Label lbl_msg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;

        protected global::System.Web.UI.WebControls.Label lbl_err_msg;

        protected global::System.Web.UI.WebControls.HiddenField hid_acc;

        protected global::System.Web.UI.WebControls.TextBox txt_acc;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_acc;

        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_loc;

        protected global::System.Web.UI.WebControls.TextBox txt_type;

        protected global::System.Web.UI.WebControls.TextBox txt_date_from;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_date_from;

        protected global::System.Web.UI.WebControls.TextBox txt_date_to;

        protected global::System.Web.UI.WebControls.TextBox txt_altrnate_acc;

        protected global::System.Web.UI.WebControls.TextBox txt_desc;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_desc;

        protected global::System.Web.UI.WebControls.Repeater rpt_cost;

        protected global::System.Web.UI.WebControls.Button btn_rpt_load;

        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
