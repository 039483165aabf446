namespace HRMS
{
    public partial class AP_Periods
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ledger;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
