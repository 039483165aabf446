namespace HRMS.Investment
{
    public partial class investment_Index
    {
        protected global::System.Web.UI.WebControls.Button btn_addnew;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
