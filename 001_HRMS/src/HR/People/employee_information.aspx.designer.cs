namespace HRMS.HR.People
{
    public partial class employee_information
    {
        protected global::System.Web.UI.WebControls.GridView grd;
    }
}
