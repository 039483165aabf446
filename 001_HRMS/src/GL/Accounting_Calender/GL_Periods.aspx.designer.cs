namespace HRMS.GL.Accounting_Calender
{
    public partial class GL_Periods
    {
        protected global::System.Web.UI.ScriptManager scriptManager;
        protected global::System.Web.UI.UpdatePanel upMain;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_period;
        protected global::System.Web.UI.WebControls.TextBox txt_period_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_period_name;
        protected global::System.Web.UI.WebControls.DropDownList ddl_type;
        protected global::System.Web.UI.WebControls.CheckBox chkbox_adjsmnt_period_flg;
        protected global::System.Web.UI.WebControls.TextBox txt_year;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_year;
        protected global::System.Web.UI.WebControls.TextBox txt_qtr;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_qtr;
        protected global::System.Web.UI.WebControls.TextBox txt_period_num;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_period_num;
        protected global::System.Web.UI.WebControls.TextBox txt_from;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_from;
        protected global::System.Web.UI.WebControls.TextBox txt_to;
    }
}
