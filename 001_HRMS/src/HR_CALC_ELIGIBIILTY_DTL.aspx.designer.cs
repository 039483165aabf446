namespace HRMS
{
    public partial class HR_CALC_ELIGIBIILTY_DTL
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.WebControls.DropDownList ddl_CALC_ELEMENT_TYPE_ID;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_ELEMENT_LINK_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_ELEMENT_TYPE_ID;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.TextBox txt_CALCULATION_VALUE;
        protected global::System.Web.UI.WebControls.TextBox txt_EFFECTIVE_END_DATE;
        protected global::System.Web.UI.WebControls.TextBox txt_EFFECTIVE_START_DATE;
    }
}
