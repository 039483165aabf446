namespace HRMS.HR.People
{
    public partial class contactIndex
    {
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
