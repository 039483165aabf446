namespace HRMS
{
    public partial class Voucher
    {
        protected global::System.Web.UI.ScriptManager scriptManager;
        protected global::System.Web.UI.UpdatePanel upMain;
        protected global::System.Web.UI.WebControls.Label lbl_header;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_ddl;
        protected global::System.Web.UI.WebControls.HiddenField hid_temp;
        protected global::System.Web.UI.WebControls.DropDownList ddl_vch;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dv;
        protected global::System.Web.UI.WebControls.TextBox txt_control_total;
        protected global::System.Web.UI.WebControls.HiddenField hid_journal;
        protected global::System.Web.UI.WebControls.HiddenField hid_lbl;
        protected global::System.Web.UI.WebControls.HiddenField hid_post;
        protected global::System.Web.UI.WebControls.HiddenField hid_pr_set_id;
        protected global::System.Web.UI.WebControls.TextBox txt_journal;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_journal;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ledger;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_ddl_ledger;
        protected global::AjaxControlToolkit.AutoCompleteExtender AutoCompleteExtender1;
        protected global::System.Web.UI.WebControls.HiddenField hid_per;
        protected global::System.Web.UI.WebControls.HiddenField hid_date;
        protected global::System.Web.UI.WebControls.TextBox txt_period;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_per;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_effective_date;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator regexpName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_cur;
        protected global::System.Web.UI.WebControls.TextBox txt_currency;
        protected global::System.Web.UI.WebControls.TextBox txt_category;
        protected global::System.Web.UI.WebControls.TextBox txt_doc_no;
        protected global::System.Web.UI.WebControls.TextBox txt_balancetype;
        protected global::System.Web.UI.WebControls.TextBox txt_tax;
        protected global::System.Web.UI.WebControls.TextBox txt_clearing_company;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_desc;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.TextBox txt_dr;
        protected global::System.Web.UI.WebControls.TextBox txt_cr;
        protected global::System.Web.UI.WebControls.CompareValidator cmp_dr;
        protected global::System.Web.UI.WebControls.TextBox txt_acc_desc;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_post;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.WebControls.Button btn_prnt;
    }
}
