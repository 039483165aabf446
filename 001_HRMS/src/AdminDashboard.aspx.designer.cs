namespace HRMS
{
    public partial class AdminDashboard
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ViewHierarcy;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_emdDept;
        protected global::System.Web.UI.WebControls.LinkButton lnk_pie;
        protected global::System.Web.UI.WebControls.LinkButton lnk_bar;
        protected global::System.Web.UI.WebControls.LinkButton lnk_horizbar;
        protected global::System.Web.UI.WebControls.LinkButton lnk_line;
        protected global::System.Web.UI.WebControls.LinkButton lnk_polarArea;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton25;
        protected global::System.Web.UI.WebControls.Literal LtEmpDept;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_gen;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton2;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton3;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton4;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton5;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton24;
        protected global::System.Web.UI.WebControls.Literal ltChart;
        protected global::System.Web.UI.WebControls.GridView grd;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_org_pay;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton6;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton7;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton8;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton9;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton10;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton23;
        protected global::System.Web.UI.WebControls.Literal LtOrgPayroll;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_loc;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton11;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton12;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton13;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton14;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton15;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton22;
        protected global::System.Web.UI.WebControls.Literal LtLoc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_pay;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton16;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton17;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton18;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton19;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton20;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton21;
        protected global::System.Web.UI.WebControls.Literal LtPayroll;
    }
}
