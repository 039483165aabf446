namespace HRMS
{
    public partial class hr_location
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.DropDownList ddl_scope;
        protected global::System.Web.UI.WebControls.RadioButton RadioButton2;
        protected global::System.Web.UI.WebControls.RadioButton RadioButton1;
        protected global::System.Web.UI.WebControls.HiddenField hid_LOCATION_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_LOCATION_CODE;
        protected global::System.Web.UI.WebControls.TextBox txt_DESCRIPTION;
        protected global::System.Web.UI.WebControls.TextBox txt_INACTIVE_DATE;
        protected global::System.Web.UI.WebControls.CheckBox chk_legalAddr;
        protected global::System.Web.UI.WebControls.DropDownList ddl_country;
        protected global::System.Web.UI.WebControls.DropDownList ddl_city;
        protected global::System.Web.UI.WebControls.TextBox txt_POSTAL_CODE;
        protected global::System.Web.UI.WebControls.TextBox txt_ADDRESS_LINE_1;
        protected global::System.Web.UI.WebControls.TextBox txt_ADDRESS_LINE_2;
        protected global::System.Web.UI.WebControls.TextBox txt_ADDRESS_LINE_3;
        protected global::System.Web.UI.WebControls.TextBox txt_TELEPHONE_NUMBER_1;
        protected global::System.Web.UI.WebControls.TextBox txt_TELEPHONE_NUMBER_2;
        protected global::System.Web.UI.WebControls.TextBox txt_TELEPHONE_NUMBER_3;
        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
