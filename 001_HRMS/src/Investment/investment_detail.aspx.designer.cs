namespace HRMS.Investment
{
    public partial class investment_detail
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_inv_dtl_id;
        protected global::System.Web.UI.WebControls.DropDownList ddl_emp;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label5;
        protected global::System.Web.UI.WebControls.TextBox txt_opn;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label6;
        protected global::System.Web.UI.WebControls.TextBox txt_pf;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label3;
        protected global::System.Web.UI.WebControls.TextBox txt_amount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label4;
        protected global::System.Web.UI.WebControls.TextBox txt_per;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label1;
        protected global::System.Web.UI.WebControls.TextBox txt_date_from;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label2;
        protected global::System.Web.UI.WebControls.TextBox txt_date_to;
    }
}
