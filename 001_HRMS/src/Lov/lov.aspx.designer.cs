namespace HRMS.Lov
{
    public partial class lov
    {
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.WebControls.GridView grd;
    }
}
