namespace HRMS.HR.People
{
    public partial class emp_accrual_plan
    {
        protected global::System.Web.UI.WebControls.GridView grd;
        protected global::System.Web.UI.WebControls.TextBox txt_date_frm;
        protected global::System.Web.UI.WebControls.TextBox txt_dateto;
        protected global::System.Web.UI.WebControls.TextBox txt_name;
        protected global::System.Web.UI.WebControls.TextBox txt_net_ent;
    }
}
