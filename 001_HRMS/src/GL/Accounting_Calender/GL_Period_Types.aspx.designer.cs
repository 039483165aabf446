namespace HRMS.GL.Accounting_Calender
{
    public partial class GL_Period_Types
    {
        protected global::System.Web.UI.ScriptManager scriptManager;
        protected global::System.Web.UI.UpdatePanel upMain;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_period_type;
        protected global::System.Web.UI.WebControls.TextBox txt_period_type;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label1;
        protected global::System.Web.UI.WebControls.TextBox txt_period_per_year;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label2;
        protected global::System.Web.UI.WebControls.DropDownList drop_year_type;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label3;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
        protected global::System.Web.UI.WebControls.GridView GridView2;
    }
}
