namespace HRMS
{
    public partial class PAY_PAYROLLS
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
        protected global::System.Web.UI.WebControls.DropDownList ddl_ORGANIZATION_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_ORGANIZATION_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_noy;
        protected global::System.Web.UI.WebControls.HiddenField hid_cost;
        protected global::System.Web.UI.WebControls.HiddenField hid_PAYROLL_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_PAYROLL_NAME;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_PAYROLL_NAME;
        protected global::System.Web.UI.WebControls.DropDownList ddl_PERIOD_TYPE;
        protected global::System.Web.UI.WebControls.TextBox txt_FIRST_PERIOD_END_DATE;
        protected global::System.Web.UI.WebControls.TextBox txt_NUMBER_OF_YEARS;
        protected global::System.Web.UI.WebControls.TextBox txt_PAY_DATE_OFFSET;
        protected global::System.Web.UI.WebControls.TextBox txt_DIRECT_DEPOSIT_DATE_OFFSET;
        protected global::System.Web.UI.WebControls.TextBox txt_CUT_OFF_DATE_OFFSET;
        protected global::System.Web.UI.WebControls.DropDownList ddl_DEFAULT_PAYMENT_METHOD_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_CONSOLIDATION_SET_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_CONSOLIDATION_SET_ID;
        protected global::System.Web.UI.WebControls.CheckBox chk_NEGATIVE_PAY_ALLOWED_FLAG;
        protected global::System.Web.UI.WebControls.TextBox txt_EFFECTIVE_START_DATE;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_EFFECTIVE_START_DATE;
        protected global::System.Web.UI.WebControls.TextBox txt_EFFECTIVE_END_DATE;
        protected global::System.Web.UI.WebControls.Repeater rpt_cost;
        protected global::System.Web.UI.WebControls.Repeater rpt_bal;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3;
        protected global::System.Web.UI.WebControls.Repeater add_info;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aNewDtl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dtl_div;
        protected global::System.Web.UI.WebControls.GridView grd_dtl;
    }
}
