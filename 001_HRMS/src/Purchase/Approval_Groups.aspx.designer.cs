namespace HRMS.Purchase
{
    public partial class Approval_Groups
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_controlgroupid;
        protected global::System.Web.UI.WebControls.HiddenField hid_operatingunit;
        protected global::System.Web.UI.WebControls.HiddenField hid_low_acc;
        protected global::System.Web.UI.WebControls.HiddenField hid_cash_acc;
        protected global::System.Web.UI.WebControls.TextBox txt_operatingunit;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_operatingunit;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_operatingunit;
        protected global::System.Web.UI.WebControls.TextBox txt_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_name;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkbox_enabled;
        protected global::System.Web.UI.WebControls.TextBox txt_description;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_description;
        protected global::System.Web.UI.WebControls.GridView GridView2;
        protected global::System.Web.UI.WebControls.Repeater rpt_cost;
        protected global::System.Web.UI.WebControls.Button btn_rpt_load;
        protected global::System.Web.UI.WebControls.Label lbl_due;
    }
}
