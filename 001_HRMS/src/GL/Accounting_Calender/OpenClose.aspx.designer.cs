namespace HRMS.GL.Accounting_Calender
{
    public partial class OpenClose
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ledg;
        protected global::System.Web.UI.WebControls.DropDownList ddl_status;
        protected global::System.Web.UI.WebControls.DropDownList ddl_period;
        protected global::System.Web.UI.WebControls.Button btn_find;
        protected global::System.Web.UI.WebControls.TextBox txt_ltst;
        protected global::System.Web.UI.WebControls.DropDownList ddl_trgt;
        protected global::System.Web.UI.WebControls.Button btn_opn;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
