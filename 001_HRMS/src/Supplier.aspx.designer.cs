namespace HRMS
{
    public partial class Supplier
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_supp;
        protected global::System.Web.UI.WebControls.TextBox txt_supp;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Reqadd;
        protected global::System.Web.UI.WebControls.DropDownList ddl_country;
        protected global::System.Web.UI.WebControls.TextBox txt_alias;
        protected global::System.Web.UI.WebControls.TextBox txt_tax_reg_no;
        protected global::System.Web.UI.WebControls.TextBox txt_name_pro;
        protected global::System.Web.UI.WebControls.TextBox txt_taxpayer_id;
        protected global::System.Web.UI.WebControls.TextBox txt_d_num;
        protected global::System.Web.UI.WebControls.TextBox txt_context;
        protected global::System.Web.UI.WebControls.Button btn_dtl;
        protected global::System.Web.UI.WebControls.GridView grd;
    }
}
