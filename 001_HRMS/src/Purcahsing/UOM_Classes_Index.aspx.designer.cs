namespace HRMS.Purcahsing
{
    public partial class UOM_Classes_Index
    {
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
