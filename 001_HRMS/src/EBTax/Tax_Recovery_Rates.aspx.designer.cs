namespace HRMS.EBTax
{
    public partial class Tax_Recovery_Rates
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_tax_rate_id;
        protected global::System.Web.UI.WebControls.HiddenField hid_tax_regime_code;
        protected global::System.Web.UI.WebControls.HiddenField hid_configowner;
        protected global::System.Web.UI.WebControls.TextBox txt_regimecode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_taxregime;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_regimecode;
        protected global::System.Web.UI.WebControls.TextBox txt_RegimeName;
        protected global::System.Web.UI.WebControls.HiddenField content_owner_id;
        protected global::System.Web.UI.WebControls.TextBox txt_Configowner;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_Configowner;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Configowner;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Ratetype;
        protected global::System.Web.UI.WebControls.HiddenField hid_tax;
        protected global::System.Web.UI.WebControls.TextBox txt_tax;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_tax;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_tax;
        protected global::System.Web.UI.WebControls.TextBox txt_TaxName;
        protected global::System.Web.UI.WebControls.TextBox txt_taxRatecode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_taxRatecode;
        protected global::System.Web.UI.WebControls.DropDownList ddl_recoverytype;
        protected global::System.Web.UI.WebControls.GridView GridView2;
        protected global::System.Web.UI.WebControls.Label lbl_due;
    }
}
