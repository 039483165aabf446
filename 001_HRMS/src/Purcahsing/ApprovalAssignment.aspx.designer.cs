namespace HRMS.Purcahsing
{
    public partial class ApprovalAssignment
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField AppassignID_ID;
        protected global::System.Web.UI.WebControls.HiddenField PositionID_code;
        protected global::System.Web.UI.WebControls.HiddenField OrgID;
        protected global::System.Web.UI.WebControls.HiddenField OrganizationID;
        protected global::System.Web.UI.WebControls.HiddenField JOB_ID;
        protected global::System.Web.UI.WebControls.HiddenField GroupID;
        protected global::System.Web.UI.WebControls.HiddenField DocumentTypeID;
        protected global::System.Web.UI.WebControls.TextBox txt_OperatingUnit;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_OperatingUnit;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_OperatingUnit;
        protected global::System.Web.UI.WebControls.TextBox txt_Position;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_Position;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_Lov_Position;
        protected global::System.Web.UI.WebControls.TextBox txt_Organizatioon;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_Organizatioon;
        protected global::System.Web.UI.WebControls.TextBox txt_Job;
        protected global::System.Web.UI.WebControls.DropDownList ddl_doc_type;
        protected global::System.Web.UI.WebControls.TextBox txt_ApprovalGroup;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_ApprovalGroup;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_ApprovalGroup;
        protected global::System.Web.UI.WebControls.TextBox txt_defaultefffrom;
        protected global::System.Web.UI.WebControls.TextBox txt_defaultssefto;
        protected global::System.Web.UI.WebControls.Label lbl_due;
    }
}
