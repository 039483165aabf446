namespace HRMS.Recruitment.Recruitment_Requisition
{
    public partial class Recruitment_Requisition_Status
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_requisition;
        protected global::System.Web.UI.WebControls.HiddenField hid_req;
        protected global::System.Web.UI.WebControls.TextBox txt_bg;
        protected global::System.Web.UI.WebControls.TextBox txt_req_date;
        protected global::System.Web.UI.WebControls.HiddenField hid_req_no;
        protected global::System.Web.UI.WebControls.TextBox txt_req_no;
        protected global::System.Web.UI.WebControls.HiddenField hid_req_by_user;
        protected global::System.Web.UI.WebControls.TextBox txt_req_by_user;
        protected global::System.Web.UI.WebControls.TextBox txt_coment;
        protected global::System.Web.UI.WebControls.TextBox txt_req_ref;
        protected global::System.Web.UI.WebControls.TextBox txt_date_frm;
        protected global::System.Web.UI.WebControls.TextBox txt_date_to;
        protected global::System.Web.UI.WebControls.TextBox txt_due_date;
        protected global::System.Web.UI.WebControls.HiddenField hidTAB;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
