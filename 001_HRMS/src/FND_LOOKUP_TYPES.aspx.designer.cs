namespace HRMS
{
    public partial class FND_LOOKUP_TYPES
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.DropDownList ddl_APPLICATION_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_APPLICATION_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_LOOKUP_TYPE;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_MEANING;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_MEANING;
        protected global::System.Web.UI.WebControls.TextBox txt_DESCRIPTION;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_DESCRIPTION;
        protected global::System.Web.UI.WebControls.RadioButtonList rdo_acc_lvl;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aNew;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dtl_div;
        protected global::System.Web.UI.WebControls.GridView grd_dtl;
    }
}
