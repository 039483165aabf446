namespace HRMS
{
    public partial class PAY_INPUT_VALUES
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_INPUT_VALUE_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_ELEMENT_TYPE_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_NAME;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_NAME;
        protected global::System.Web.UI.WebControls.DropDownList ddl_UOM;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_UOM;
        protected global::System.Web.UI.WebControls.TextBox txt_DISPLAY_SEQUENCE;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_DISPLAY_SEQUENCE;
        protected global::System.Web.UI.WebControls.TextBox txt_EFFECTIVE_START_DATE;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_EFFECTIVE_START_DATE;
        protected global::System.Web.UI.WebControls.TextBox txt_EFFECTIVE_END_DATE;
        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
