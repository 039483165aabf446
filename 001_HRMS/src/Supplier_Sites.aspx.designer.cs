namespace HRMS
{
    public partial class Supplier_Sites
    {
        protected global::System.Web.UI.WebControls.Button btn_save;

        protected global::System.Web.UI.WebControls.Button btn_cancel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;

        protected global::System.Web.UI.WebControls.Label lbl_msg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;

        protected global::System.Web.UI.WebControls.Label lbl_err_msg;

        protected global::System.Web.UI.WebControls.HiddenField hid_sup_address;

        protected global::System.Web.UI.WebControls.TextBox txt_add1;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator Reqadd;

        protected global::System.Web.UI.WebControls.DropDownList ddl;

        protected global::System.Web.UI.WebControls.TextBox txt_add2;

        protected global::System.Web.UI.WebControls.TextBox txt_add3;

        protected global::System.Web.UI.WebControls.DropDownList ddl_country;

        protected global::System.Web.UI.WebControls.DropDownList ddl_state;

        protected global::System.Web.UI.WebControls.DropDownList ddl_city;

        protected global::System.Web.UI.WebControls.DropDownList ddl_province;

        protected global::System.Web.UI.WebControls.TextBox txt_phn1;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.TextBox txt_phn2;

        protected global::System.Web.UI.WebControls.TextBox txt_phn3;

        protected global::System.Web.UI.WebControls.TextBox txt_email;

        protected global::System.Web.UI.WebControls.TextBox txt_fax;

        protected global::System.Web.UI.WebControls.DropDownList ddl_status;

        protected global::System.Web.UI.WebControls.CheckBox chk_purchase;

        protected global::System.Web.UI.WebControls.CheckBox chk_pay;

        protected global::System.Web.UI.WebControls.CheckBox chk_rfq;
    }
}
