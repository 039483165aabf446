namespace HRMS.HR.People
{
    public partial class EmpEndSettlement
    {
        protected global::System.Web.UI.WebControls.HiddenField hid_emp;
        protected global::System.Web.UI.WebControls.TextBox txt_emp_name;
    }
}
