namespace HRMS
{
    public partial class HR_GRADES
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.DropDownList ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_BUSINESS_GROUP_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_SHORT_NAME;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_SHORT_NAME;
        protected global::System.Web.UI.WebControls.HiddenField hid_GRADE_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_NAME;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_NAME;
        protected global::System.Web.UI.WebControls.TextBox txt_COMMENTS;
        protected global::System.Web.UI.WebControls.TextBox Txtfdate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_Txtfdate;
        protected global::System.Web.UI.WebControls.TextBox Txttdate;
        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
