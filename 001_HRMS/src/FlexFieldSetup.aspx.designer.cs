namespace HRMS
{
    public partial class FlexFieldSetup
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hidSatId;
        protected global::System.Web.UI.WebControls.DropDownList ddl_tname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_tname;
        protected global::System.Web.UI.WebControls.TextBox txtdesc;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txtdesc;
        protected global::System.Web.UI.WebControls.TextBox Txtfdate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_Txtfdate;
        protected global::System.Web.UI.WebControls.TextBox Txttdate;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aNew;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dtl_div;
        protected global::System.Web.UI.WebControls.GridView grd_ff_dtl;
    }
}
