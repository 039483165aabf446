namespace HRMS
{
    public partial class Special_cal
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_period_type;
        protected global::System.Web.UI.WebControls.TextBox txt_name;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
        protected global::System.Web.UI.WebControls.TextBox txt_period_year;
        protected global::System.Web.UI.WebControls.CheckBox chk_r_inv;
        protected global::System.Web.UI.WebControls.CheckBox chk_with_h_tax;
        protected global::System.Web.UI.WebControls.CheckBox chk_pay_term;
        protected global::System.Web.UI.WebControls.CheckBox chk_key;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
