namespace HRMS
{
    public partial class Prepayment
    {
        protected global::System.Web.UI.WebControls.Button btn_addnew;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.TextBox txt_pp_amt;
        protected global::System.Web.UI.WebControls.TextBox txt_amt_rmn;
        protected global::System.Web.UI.WebControls.GridView grd;
    }
}
