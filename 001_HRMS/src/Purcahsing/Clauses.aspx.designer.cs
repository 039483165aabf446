namespace HRMS.Purcahsing
{
    public partial class Clauses
    {
        protected global::System.Web.UI.WebControls.CheckBox chk_Allowinclude;
        protected global::System.Web.UI.WebControls.CheckBox chk_Protecttext;
        protected global::System.Web.UI.WebControls.CheckBox chk_Provision;
        protected global::System.Web.UI.WebControls.DropDownList ddl_OperatingUnit;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Rlevel;
        protected global::System.Web.UI.WebControls.DropDownList ddl_sec;
        protected global::System.Web.UI.WebControls.DropDownList ddl_type;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_Templete;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.WebControls.TextBox txt_AdoptionType;
        protected global::System.Web.UI.WebControls.TextBox txt_ClauseTitle;
        protected global::System.Web.UI.WebControls.TextBox txt_DisplayName;
        protected global::System.Web.UI.WebControls.TextBox txt_EndDate;
        protected global::System.Web.UI.WebControls.TextBox txt_Referencetext;
        protected global::System.Web.UI.WebControls.TextBox txt_Refsource;
        protected global::System.Web.UI.WebControls.TextBox txt_StartDate;
        protected global::System.Web.UI.WebControls.TextBox txt_Status;
        protected global::System.Web.UI.WebControls.TextBox txt_desct;
        protected global::System.Web.UI.WebControls.TextBox txt_instruction;
        protected global::System.Web.UI.WebControls.TextBox txt_num;
        protected global::System.Web.UI.WebControls.TextBox txt_text;
        protected global::System.Web.UI.WebControls.TextBox txt_ver;
    }
}
