namespace HRMS.GL.Accounting_Calender
{
    public partial class Fnd_Curruncies
    {
        protected global::System.Web.UI.ScriptManager scriptManager;
        protected global::System.Web.UI.UpdatePanel upMain;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cncl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.TextBox txt_currency_code;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_curr_code;
        protected global::System.Web.UI.WebControls.TextBox txt_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_cur_name;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_desc;
        protected global::System.Web.UI.WebControls.HiddenField hid_issuing_territory;
        protected global::System.Web.UI.WebControls.DropDownList ddl_issuing_territory;
        protected global::System.Web.UI.WebControls.TextBox txt_symbol;
        protected global::System.Web.UI.WebControls.TextBox txt_precision;
        protected global::System.Web.UI.WebControls.TextBox txt_extended_precision;
        protected global::System.Web.UI.WebControls.TextBox txt_acountable_unit;
        protected global::System.Web.UI.WebControls.DropDownList ddl_type;
        protected global::System.Web.UI.WebControls.TextBox txt_factor;
        protected global::System.Web.UI.WebControls.CheckBox chkbox_enable;
        protected global::System.Web.UI.WebControls.TextBox txt_from;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqfrom;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator regexpName;
        protected global::System.Web.UI.WebControls.TextBox txt_to;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
