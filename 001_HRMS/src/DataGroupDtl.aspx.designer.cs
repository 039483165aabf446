namespace HRMS
{
    public partial class DataGroupDtl
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.WebControls.Repeater add_info;
        protected global::System.Web.UI.WebControls.DropDownList ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_LOCATION_ID;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_DGD_CODE;
        protected global::System.Web.UI.WebControls.HiddenField hid_dg_code;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.TextBox txt_EFF_END_DATE;
        protected global::System.Web.UI.WebControls.TextBox txt_EFF_START_DATE;
    }
}
