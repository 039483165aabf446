namespace Theme.Security_Administration.Menus
{
    public partial class Menu
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;

        protected global::System.Web.UI.WebControls.Label lblMessage;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;

        protected global::System.Web.UI.WebControls.Label lblerrorMessage;

        protected global::System.Web.UI.WebControls.TextBox txtMenucode;

        protected global::System.Web.UI.WebControls.TextBox txtDesc;

        protected global::System.Web.UI.WebControls.TextBox txtAppCode;

        protected global::System.Web.UI.WebControls.TextBox txtAppModuleCode;

        protected global::System.Web.UI.WebControls.DropDownList ddlPMenuCode;

        protected global::System.Web.UI.WebControls.TextBox txtMenuSeq;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;

        protected global::System.Web.UI.WebControls.GridView grdObject;
    }
}
