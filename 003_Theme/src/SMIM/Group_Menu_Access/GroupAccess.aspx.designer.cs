namespace Theme.SMIM.Group_Menu_Access
{
    public partial class GroupAccess
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm frmGrpAccess;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;

        protected global::System.Web.UI.WebControls.Label lblMessage;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;

        protected global::System.Web.UI.WebControls.Label lblerrorMessage;

        protected global::System.Web.UI.WebControls.DropDownList ddlGroup;

        protected global::System.Web.UI.WebControls.DropDownList ddlMenu;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDtl;

        protected global::System.Web.UI.WebControls.CheckBoxList chkList;
    }
}
