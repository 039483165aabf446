namespace HRMS.GL.ChartOfAccount
{
    public partial class FND_FLEX_VALUES_detail
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor home;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor coa_url;
        protected global::System.Web.UI.ScriptManager scriptManager;
        protected global::System.Web.UI.UpdatePanel upMain;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_flx_value_id;
        protected global::System.Web.UI.WebControls.TextBox txt_val;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_val;
        protected global::System.Web.UI.WebControls.TextBox txt_flx_val_mean;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_flx_val_mean;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_str_her_name;
        protected global::System.Web.UI.WebControls.HiddenField hid_parent_acount;
        protected global::System.Web.UI.WebControls.TextBox txt_parent_account;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_parent_acc;
        protected global::System.Web.UI.WebControls.DropDownList ddl_pr_acc;
        protected global::System.Web.UI.WebControls.TextBox txt_her_lvl;
        protected global::System.Web.UI.WebControls.DropDownList ddl_acc_type;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_desc;
        protected global::System.Web.UI.WebControls.CheckBox chk_sum_flg;
        protected global::System.Web.UI.WebControls.CheckBox chk_allow_budg;
        protected global::System.Web.UI.WebControls.CheckBox chk_allow_post;
        protected global::System.Web.UI.WebControls.CheckBox chk_reconcile;
        protected global::System.Web.UI.WebControls.CheckBox chk_thrd_prty_acc;
        protected global::System.Web.UI.WebControls.TextBox txt_fromdate;
        protected global::System.Web.UI.WebControls.TextBox txt_todate;
        protected global::System.Web.UI.WebControls.Repeater add_info;
    }
}
