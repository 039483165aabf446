namespace HRMS.Investment
{
    public partial class investment
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_per;
        protected global::System.Web.UI.WebControls.HiddenField hid_inv;
        protected global::System.Web.UI.WebControls.DropDownList ddl_comp;
        protected global::System.Web.UI.WebControls.TextBox txt_opn_bal;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label1;
        protected global::System.Web.UI.WebControls.TextBox txt_amount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label4;
        protected global::System.Web.UI.WebControls.TextBox txt_balance;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label2;
        protected global::System.Web.UI.WebControls.TextBox txt_date_frm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label3;
        protected global::System.Web.UI.WebControls.TextBox txt_date_to;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div;
        protected global::System.Web.UI.WebControls.Button btn_get;
        protected global::System.Web.UI.WebControls.Button btn_save_dtl;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl1;
    }
}
