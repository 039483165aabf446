namespace HRMS.HR.Position_Hierarchy
{
    public partial class HR_Position_Hierarchy_dtl
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_position;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_position_dtl_id;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.TextBox txt_end_date;
        protected global::System.Web.UI.WebControls.TextBox txt_start_date;
    }
}
