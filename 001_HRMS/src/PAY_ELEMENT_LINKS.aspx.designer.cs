namespace HRMS
{
    public partial class PAY_ELEMENT_LINKS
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
        protected global::System.Web.UI.WebControls.HiddenField hid_ELEMENT_LINK_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_cost;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ELEMENT_TYPE_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_ELEMENT_TYPE_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_rpt_name;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ORGANIZATION_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_PEOPLE_GROUP_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_JOB_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_POSITION_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_GRADE_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_LOCATION_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_EMPLOYMENT_CATEGORY;
        protected global::System.Web.UI.WebControls.DropDownList ddl_PAYROLL_ID;
        protected global::System.Web.UI.WebControls.CheckBox chk_LINK_TO_ALL_PAYROLLS_FLAG;
        protected global::System.Web.UI.WebControls.Repeater rpt_cost;
        protected global::System.Web.UI.WebControls.Repeater rpt_bal;
        protected global::System.Web.UI.WebControls.GridView grdObject;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_CostVal;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3;
        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
