namespace HRMS.Recruitment
{
    public partial class EvalationCeritria
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_Evmst;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Busunit;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_Busunit;
        protected global::System.Web.UI.WebControls.HiddenField hid_Actionid;
        protected global::System.Web.UI.WebControls.TextBox txt_title;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_title;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Action;
        protected global::System.Web.UI.WebControls.TextBox txt_FromDt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_frm_date;
        protected global::System.Web.UI.WebControls.TextBox txt_ToDt;
        protected global::System.Web.UI.WebControls.TextBox txt_Desc;
        protected global::System.Web.UI.WebControls.GridView GridView2;
        protected global::System.Web.UI.WebControls.Label lbl_due;
    }
}
