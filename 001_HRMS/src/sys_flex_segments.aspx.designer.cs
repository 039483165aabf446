namespace HRMS
{
    public partial class sys_flex_segments
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_SEG_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_SEG_CODE;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_SEG_CODE;
        protected global::System.Web.UI.WebControls.TextBox txt_SEG_NAME;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_SEG_NAME;
        protected global::System.Web.UI.WebControls.TextBox txt_SEG_PROMPT;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_SEG_PROMPT;
        protected global::System.Web.UI.WebControls.DropDownList ddl_SEG_COLUMN;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_SEG_COLUMN;
        protected global::System.Web.UI.WebControls.DropDownList ddl_SEG_VALUE_SET;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_SEG_VALUE_SET;
        protected global::System.Web.UI.WebControls.CheckBox chk_enable;
        protected global::System.Web.UI.WebControls.CheckBox chk_display;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_QualVal;
        protected global::System.Web.UI.WebControls.GridView grd_screenName;
        protected global::System.Web.UI.WebControls.Button btn_save_qual;
    }
}
