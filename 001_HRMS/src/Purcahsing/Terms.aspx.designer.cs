namespace HRMS.Purcahsing
{
    public partial class Terms
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_AgentID;
        protected global::System.Web.UI.WebControls.HiddenField hid_Po_Agent;
        protected global::System.Web.UI.WebControls.HiddenField hid_CatID;
        protected global::System.Web.UI.WebControls.HiddenField hidSuppID;
        protected global::System.Web.UI.WebControls.TextBox txt_AgentName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_AgentName;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Agent;
        protected global::System.Web.UI.WebControls.TextBox txt_CategoryName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_Category;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Cat;
        protected global::System.Web.UI.WebControls.TextBox txt_ShipName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_ShipName;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Ship;
        protected global::System.Web.UI.WebControls.TextBox txt_BeginDate;
        protected global::System.Web.UI.WebControls.TextBox txt_EndDate;
        protected global::System.Web.UI.WebControls.Label lbl_due;
    }
}
