namespace HRMS
{
    public partial class PER_PAY_BASIS
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;

        protected global::System.Web.UI.WebControls.Label lblMessage;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;

        protected global::System.Web.UI.WebControls.Label lblerrorMessage;

        protected global::System.Web.UI.WebControls.HiddenField hid_PAY_BASIS_ID;

        protected global::System.Web.UI.WebControls.TextBox txt_INPUT_VALUE_ID;

        protected global::System.Web.UI.WebControls.TextBox txt_RATE_ID;

        protected global::System.Web.UI.WebControls.DropDownList ddl_BUSINESS_GROUP_ID;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_BUSINESS_GROUP_ID;

        protected global::System.Web.UI.WebControls.TextBox txt_NAME;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_NAME;

        protected global::System.Web.UI.WebControls.TextBox txt_PAY_BASIS;

        protected global::System.Web.UI.WebControls.TextBox txt_RATE_BASIS;

        protected global::System.Web.UI.WebControls.TextBox txt_ANNUALIZED_HOURS;

        protected global::System.Web.UI.WebControls.TextBox txt_PAY_ANNUALIZATION_FACTOR;

        protected global::System.Web.UI.WebControls.TextBox txt_GRADE_ANNUALIZATION_FACTOR;

        protected global::System.Web.UI.WebControls.TextBox txt_COMMENTS;

        protected global::System.Web.UI.WebControls.Repeater add_info;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
    }
}
