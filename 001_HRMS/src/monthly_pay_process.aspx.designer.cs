namespace HRMS
{
    public partial class monthly_pay_process
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.TextBox txt_eml;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_eml;
        protected global::System.Web.UI.WebControls.TextBox txt_ps;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Button btneml;
        protected global::System.Web.UI.WebControls.Button btn_run;
        protected global::System.Web.UI.WebControls.Button btn_run_payroll_process;
        protected global::System.Web.UI.WebControls.Button btn_rollback_all;
        protected global::System.Web.UI.WebControls.Button btn_tax;
        protected global::System.Web.UI.WebControls.Button btn_tr_gl;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_email;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_payroll_id;
        protected global::System.Web.UI.WebControls.HiddenField hid_period_id;
        protected global::System.Web.UI.WebControls.HiddenField hid_period_start_date;
        protected global::System.Web.UI.WebControls.HiddenField hid_period_end_date;
        protected global::System.Web.UI.WebControls.HiddenField hid_element_type_id;
        protected global::System.Web.UI.WebControls.HiddenField hid_element_type;
        protected global::System.Web.UI.WebControls.HiddenField hid_cls;
        protected global::System.Web.UI.WebControls.HiddenField hid_cmb;
        protected global::System.Web.UI.WebControls.HiddenField hid_acc_type;
        protected global::System.Web.UI.WebControls.TextBox txt_period_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_period_name;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_period;
        protected global::System.Web.UI.WebControls.DropDownList ddl_org;
        protected global::System.Web.UI.WebControls.DropDownList ddl_position;
        protected global::System.Web.UI.WebControls.DropDownList ddl_grd;
        protected global::System.Web.UI.WebControls.CheckBox chk_to_all;
        protected global::System.Web.UI.WebControls.CheckBox chk_pr_apv;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.Repeater rpt_inputEntries;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_modal_popup;
        protected global::System.Web.UI.WebControls.Button btn_save_inputvalues;
    }
}
