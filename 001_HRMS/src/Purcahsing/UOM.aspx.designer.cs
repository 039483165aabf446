namespace HRMS.Purcahsing
{
    public partial class UOM
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_Classes;
        protected global::System.Web.UI.WebControls.HiddenField hid_uom;
        protected global::System.Web.UI.WebControls.TextBox txt_UOMCode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_UomCode;
        protected global::System.Web.UI.WebControls.TextBox txt_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_name;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkbox_Base_Unit;
        protected global::System.Web.UI.WebControls.TextBox txt_Class;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Classes;
        protected global::System.Web.UI.WebControls.TextBox txt_InactiveOn;
        protected global::System.Web.UI.WebControls.TextBox txt_description;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_description;
        protected global::System.Web.UI.WebControls.Label lbl_due;
    }
}
