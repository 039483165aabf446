namespace HRMS.Purcahsing
{
    public partial class Variables
    {
        protected global::System.Web.UI.WebControls.CheckBox chk_Externalparty;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Rlevel;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Source;
        protected global::System.Web.UI.WebControls.DropDownList ddl_value_set;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_VeriableID;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.WebControls.TextBox txt_Name;
        protected global::System.Web.UI.WebControls.TextBox txt_ProceduresName;
        protected global::System.Web.UI.WebControls.TextBox txt_VariableCode;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
    }
}
