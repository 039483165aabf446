namespace HRMS
{
    public partial class PER_PERSON_TYPES
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_PERSON_TYPE_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_USER_PERSON_TYPE;
        protected global::System.Web.UI.WebControls.DropDownList ddl_SYSTEM_PERSON_TYPE;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_SYSTEM_PERSON_TYPE;
        protected global::System.Web.UI.WebControls.CheckBox chk_Active;
        protected global::System.Web.UI.WebControls.CheckBox chk_Default;
        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
