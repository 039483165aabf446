namespace HRMS
{
    public partial class EmployeeDashboard
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_empatt;
        protected global::System.Web.UI.WebControls.LinkButton lnk_pie;
        protected global::System.Web.UI.WebControls.LinkButton lnk_bar;
        protected global::System.Web.UI.WebControls.LinkButton lnk_horizbar;
        protected global::System.Web.UI.WebControls.LinkButton lnk_line;
        protected global::System.Web.UI.WebControls.LinkButton lnk_polarArea;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton25;
        protected global::System.Web.UI.WebControls.Literal LtEmpAtt;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div2;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton2;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton3;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton4;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton5;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton6;
        protected global::System.Web.UI.WebControls.Literal LitPF;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.GridView grd;
    }
}
