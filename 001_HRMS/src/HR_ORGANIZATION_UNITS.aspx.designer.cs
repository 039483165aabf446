namespace HRMS
{
    public partial class HR_ORGANIZATION_UNITS
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_cost;
        protected global::System.Web.UI.WebControls.DropDownList ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_grp;
        protected global::System.Web.UI.WebControls.HiddenField hid_ORGANIZATION_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_NAME;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_NAME;
        protected global::System.Web.UI.WebControls.DropDownList ddl_TYPE;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_TYPE;
        protected global::System.Web.UI.WebControls.HiddenField hid_location_id;
        protected global::System.Web.UI.WebControls.TextBox txt_locationCode;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_loc;
        protected global::System.Web.UI.WebControls.DropDownList ddl_INTERNAL_EXTERNAL_FLAG;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_INTERNAL_EXTERNAL_FLAG;
        protected global::System.Web.UI.WebControls.TextBox txt_locationAddress;
        protected global::System.Web.UI.WebControls.TextBox txt_INTERNAL_ADDRESS_LINE;
        protected global::System.Web.UI.WebControls.TextBox txt_COMMENTS;
        protected global::System.Web.UI.WebControls.TextBox Txtfdate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_Txtfdate;
        protected global::System.Web.UI.WebControls.TextBox Txttdate;
        protected global::System.Web.UI.WebControls.Repeater rpt_cost;
        protected global::System.Web.UI.WebControls.Repeater rpt_bal;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3;
        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
