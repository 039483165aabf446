namespace HRMS
{
    public partial class FND_SIT_MASTER
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_SIT_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_SIT_NAME;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_SIT_NAME;
        protected global::System.Web.UI.WebControls.DropDownList ddl_WORKFLOW_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_COMMENTS;
        protected global::System.Web.UI.WebControls.TextBox txt_DATE_FROM;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_DATE_FROM;
        protected global::System.Web.UI.WebControls.TextBox txt_DATE_TO;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aNew;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dtl_div;
        protected global::System.Web.UI.WebControls.GridView grd_dtl;
    }
}
