namespace HRMS.HR.Attendance
{
    public partial class Attendance_Setup
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.DropDownList ddl_type;
        protected global::System.Web.UI.WebControls.TextBox txt_att_date;
        protected global::System.Web.UI.WebControls.TextBox txt_b_grp;
        protected global::System.Web.UI.WebControls.TextBox txt_day;
        protected global::System.Web.UI.WebControls.TextBox txt_emp_name;
        protected global::System.Web.UI.WebControls.TextBox txt_emp_no;
        protected global::System.Web.UI.WebControls.TextBox txt_in_out;
        protected global::System.Web.UI.WebControls.TextBox txt_org_email;
    }
}
