namespace HRMS.Purcahsing
{
    public partial class Clauses_Index
    {
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
