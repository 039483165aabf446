namespace HRMS
{
    public partial class FlexFieldDetail
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hidSatCId;
        protected global::System.Web.UI.WebControls.HiddenField hidSatId;
        protected global::System.Web.UI.WebControls.HiddenField hid_tname;
        protected global::System.Web.UI.WebControls.DropDownList ddl_cname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_cname;
        protected global::System.Web.UI.WebControls.TextBox txtPrompt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txtPrompt;
        protected global::System.Web.UI.WebControls.TextBox txtLength;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txtLength;
        protected global::System.Web.UI.WebControls.TextBox txtSequence;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txtSequence;
        protected global::System.Web.UI.WebControls.TextBox txtdesc;
        protected global::System.Web.UI.WebControls.TextBox Txtfdate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_Txtfdate;
        protected global::System.Web.UI.WebControls.TextBox Txttdate;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
    }
}
