namespace HRMS.Purcahsing
{
    public partial class ControlPurchasing_Period
    {
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
