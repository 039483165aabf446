namespace HRMS
{
    public partial class PAY_ACCRUAL_PLANS
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.DropDownList ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_ACCRUAL_PLAN_NAME;
        protected global::System.Web.UI.WebControls.HiddenField hid_ACCRUAL_PLAN_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_elem;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_ACCRUAL_PLAN_NAME;
        protected global::System.Web.UI.WebControls.DropDownList ddl_txt_ACCRUAL_START;
        protected global::System.Web.UI.WebControls.TextBox txt_DESCRIPTION;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_DESCRIPTION;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ACCRUAL_PLAN_ELEMENT_TYPE_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_PTO_INPUT_VALUE_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_date;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.RadioButtonList rdo_BALANCE_ELEMENT_TYPE_ID;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_accural_bands;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_calc_rule;
        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
