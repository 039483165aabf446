namespace HRMS
{
    public partial class PAY_ACCRUAL_BANDS
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.WebControls.DropDownList ddl_grd;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_ACCRUAL_BAND_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_ACCRUAL_PLAN_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.TextBox txt_ANNUAL_RATE;
        protected global::System.Web.UI.WebControls.TextBox txt_CEILING;
        protected global::System.Web.UI.WebControls.TextBox txt_LOWER_LIMIT;
        protected global::System.Web.UI.WebControls.TextBox txt_MAX_CARRY_OVER;
        protected global::System.Web.UI.WebControls.TextBox txt_UPPER_LIMIT;
    }
}
