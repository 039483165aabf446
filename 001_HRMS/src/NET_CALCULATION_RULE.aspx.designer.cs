namespace HRMS
{
    public partial class NET_CALCULATION_RULE
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ABSENCE_ATTENDANCE_TYPE_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ADD_OR_SUBTRACT;
        protected global::System.Web.UI.WebControls.DropDownList ddl_DATE_INPUT_VALUE_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_INPUT_VALUE_ID;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_ACCRUAL_PLAN_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_NET_CALCULATION_RULE_ID;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
    }
}
