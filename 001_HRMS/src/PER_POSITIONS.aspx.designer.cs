namespace HRMS
{
    public partial class PER_POSITIONS
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_POSITION_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_NAME;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_NAME;
        protected global::System.Web.UI.WebControls.DropDownList ddl_SUCCESSOR_POSITION_ID;
        protected global::System.Web.UI.WebControls.Panel pnl_org_dept;
        protected global::System.Web.UI.WebControls.DropDownList ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ORGANIZATION_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_ORGANIZATION_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_LOCATION_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_LOCATION_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_JOB_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_JOB_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_PROBATION_PERIOD;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_PROBATION_PERIOD;
        protected global::System.Web.UI.WebControls.DropDownList ddl_probation_uom;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_probation_uom;
        protected global::System.Web.UI.WebControls.CheckBox chk_permanent;
        protected global::System.Web.UI.WebControls.TextBox txt_TIME_NORMAL_START;
        protected global::System.Web.UI.WebControls.TextBox txt_TIME_NORMAL_FINISH;
        protected global::System.Web.UI.WebControls.TextBox txt_WORKING_HOURS;
        protected global::System.Web.UI.WebControls.TextBox txt_COMMENTS;
        protected global::System.Web.UI.WebControls.DropDownList ddl_status;
        protected global::System.Web.UI.WebControls.TextBox txt_DATE_EFFECTIVE;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_DATE_EFFECTIVE;
        protected global::System.Web.UI.WebControls.TextBox txt_DATE_END;
        protected global::System.Web.UI.WebControls.Panel pnl_hidden;
        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
