namespace HRMS.Purcahsing
{
    public partial class UOM_Classes
    {
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_uom_class;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.WebControls.TextBox txt_Active;
        protected global::System.Web.UI.WebControls.TextBox txt_BaseUnit;
        protected global::System.Web.UI.WebControls.TextBox txt_ClassName;
        protected global::System.Web.UI.WebControls.TextBox txt_UOM;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
    }
}
