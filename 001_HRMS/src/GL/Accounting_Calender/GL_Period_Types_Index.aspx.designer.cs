namespace HRMS.GL.Accounting_Calender
{
    public partial class GL_Period_Types_Index
    {
        protected global::System.Web.UI.ScriptManager scriptManager;
        protected global::System.Web.UI.UpdatePanel upMain;
        protected global::System.Web.UI.WebControls.Button btn_addnew;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
