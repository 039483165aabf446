namespace HRMS.GL.Voucher
{
    public partial class journal_detail
    {
        protected global::System.Web.UI.WebControls.Button btn_save;

        protected global::System.Web.UI.WebControls.Button btn_bck;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;

        protected global::System.Web.UI.WebControls.Label lbl_msg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;

        protected global::System.Web.UI.WebControls.Label lbl_err_msg;

        protected global::System.Web.UI.WebControls.HiddenField hid_detail;

        protected global::System.Web.UI.WebControls.HiddenField hid_allias;

        protected global::System.Web.UI.WebControls.TextBox txt_account;

        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov;

        protected global::System.Web.UI.WebControls.TextBox txt_debit;

        protected global::System.Web.UI.WebControls.TextBox txt_credit;

        protected global::System.Web.UI.WebControls.TextBox txt_dtl_desc;
    }
}
