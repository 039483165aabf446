namespace HRMS.Provident_Fund
{
    public partial class provident_fund
    {
        protected global::System.Web.UI.WebControls.Button btn_save;

        protected global::System.Web.UI.WebControls.Button btn_cancel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;

        protected global::System.Web.UI.WebControls.Label lbl_msg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;

        protected global::System.Web.UI.WebControls.Label lbl_err_msg;

        protected global::System.Web.UI.WebControls.HiddenField hid_opn_bal_mst_id;

        protected global::System.Web.UI.WebControls.TextBox txt_open_type;

        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
