namespace HRMS.Purcahsing
{
    public partial class ContractTemplates
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_Templete;
        protected global::System.Web.UI.WebControls.HiddenField hid_language;
        protected global::System.Web.UI.WebControls.HiddenField hid_translate;
        protected global::System.Web.UI.WebControls.HiddenField hid_layouttemp;
        protected global::System.Web.UI.WebControls.DropDownList ddl_OperatingUnit;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_ddl_OperatingUnit;
        protected global::System.Web.UI.WebControls.TextBox txt_Status;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqtxt_Status;
        protected global::System.Web.UI.WebControls.HiddenField hid_content_owner_id;
        protected global::System.Web.UI.WebControls.TextBox txt_Name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_Name;
        protected global::System.Web.UI.WebControls.TextBox txt_lang;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_lang;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Rlevel;
        protected global::System.Web.UI.WebControls.TextBox txt_transfromtemp;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_transfromtemp;
        protected global::System.Web.UI.WebControls.TextBox txt_StartDate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_StartDate;
        protected global::System.Web.UI.WebControls.TextBox txt_Layout;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Layout;
        protected global::System.Web.UI.WebControls.TextBox txt_EndDate;
        protected global::System.Web.UI.WebControls.TextBox txt_defaultssefto;
        protected global::System.Web.UI.WebControls.TextBox txt_Desc;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chk_Enabled;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chk_ClausesMand;
        protected global::System.Web.UI.WebControls.TextBox txt_Default;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.Label lbl_due;
    }
}
