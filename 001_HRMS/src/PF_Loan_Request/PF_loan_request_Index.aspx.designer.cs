namespace HRMS.PF_Loan_Request
{
    public partial class PF_loan_request_Index
    {
        protected global::System.Web.UI.WebControls.Button btn_add_new;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
