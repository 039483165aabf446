namespace HRMS
{
    public partial class PAY_ELEMENT_TYPES
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.DropDownList ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_ELEMENT_NAME;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_ELEMENT_NAME;
        protected global::System.Web.UI.WebControls.HiddenField hid_ELEMENT_TYPE_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_REPORTING_NAME;
        protected global::System.Web.UI.WebControls.TextBox txt_DESCRIPTION;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_DESCRIPTION;
        protected global::System.Web.UI.WebControls.DropDownList ddl_CLASSIFICATION_ID;
        protected global::System.Web.UI.WebControls.RadioButtonList rdo_Type;
        protected global::System.Web.UI.WebControls.RadioButtonList rdo_termination;
        protected global::System.Web.UI.WebControls.CheckBox chk_MULTIPLE_ENTRIES_ALLOWED_FLAG;
        protected global::System.Web.UI.WebControls.CheckBox chk_CLOSED_FOR_ENTRY_FLAG;
        protected global::System.Web.UI.WebControls.CheckBox chk_PROCESS_IN_RUN_FLAG;
        protected global::System.Web.UI.WebControls.CheckBox chk_ONCE_EACH_PERIOD_FLAG;
        protected global::System.Web.UI.WebControls.CheckBox chk_shw_rpt;
        protected global::System.Web.UI.WebControls.CheckBox chk_othr_pros;
        protected global::System.Web.UI.WebControls.CheckBox chk_gl;
        protected global::System.Web.UI.WebControls.TextBox txt_PROCESSING_PRIORITY;
        protected global::System.Web.UI.WebControls.CheckBox chk_standard_link;
        protected global::System.Web.UI.WebControls.DropDownList ddl_INPUT_CURRENCY_CODE;
        protected global::System.Web.UI.WebControls.DropDownList ddl_OUTPUT_CURRENCY_CODE;
        protected global::System.Web.UI.WebControls.TextBox txt_EFFECTIVE_START_DATE;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_EFFECTIVE_START_DATE;
        protected global::System.Web.UI.WebControls.TextBox txt_EFFECTIVE_END_DATE;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_input_value;
        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
