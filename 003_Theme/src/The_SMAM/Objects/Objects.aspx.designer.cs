namespace The_SMAM.Objects
{
    public partial class Objects
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;

        protected global::System.Web.UI.WebControls.Label lblerrorMessage;

        protected global::System.Web.UI.WebControls.HiddenField hidObjectId;

        protected global::System.Web.UI.WebControls.TextBox txtObjectName;

        protected global::System.Web.UI.WebControls.TextBox txtAppCode;

        protected global::System.Web.UI.WebControls.TextBox txtMdlCode;

        protected global::System.Web.UI.WebControls.TextBox txtDesc;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
    }
}
