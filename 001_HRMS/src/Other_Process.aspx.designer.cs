namespace HRMS
{
    public partial class Other_Process
    {
        protected global::System.Web.UI.WebControls.Button btn_process;

        protected global::System.Web.UI.WebControls.Button btn_cancel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;

        protected global::System.Web.UI.WebControls.Label lbl_msg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;

        protected global::System.Web.UI.WebControls.Label lbl_err_msg;

        protected global::System.Web.UI.WebControls.HiddenField hid_elem_type;

        protected global::System.Web.UI.WebControls.HiddenField hid_elem_lnk;

        protected global::System.Web.UI.WebControls.HiddenField hid_ELEMENT_ENTRY_ID;

        protected global::System.Web.UI.WebControls.TextBox txt_date;

        protected global::System.Web.UI.WebControls.DropDownList ddl_cat;

        protected global::System.Web.UI.WebControls.GridView grd_emp;

        protected global::System.Web.UI.WebControls.GridView grd_payroll;
    }
}
