namespace HRMS.HR.Organization_Hierarchy
{
    public partial class HR_Organization_Hierarchy_dtl
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_org;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_org_dtl_id;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.WebControls.TextBox txt_end_date;
        protected global::System.Web.UI.WebControls.TextBox txt_start_date;
    }
}
