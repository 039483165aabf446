namespace HRMS
{
    public partial class Interview_Remarks
    {
        protected global::System.Web.UI.WebControls.Repeater rpt_Int_candidate;
    }
}
