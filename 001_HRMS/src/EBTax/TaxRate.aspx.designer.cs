namespace HRMS.EBTax
{
    public partial class TaxRate
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_taxrate;
        protected global::System.Web.UI.WebControls.HiddenField tax_regime_code;
        protected global::System.Web.UI.WebControls.TextBox txt_regimecode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_taxregime;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_regimecode;
        protected global::System.Web.UI.WebControls.TextBox txt_RegimeName;
        protected global::System.Web.UI.WebControls.HiddenField content_owner_id;
        protected global::System.Web.UI.WebControls.TextBox txt_Configowner;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_Configowner;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Country;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Ratetype;
        protected global::System.Web.UI.WebControls.HiddenField hid_Tax;
        protected global::System.Web.UI.WebControls.TextBox txt_tax;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_tax;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_tax;
        protected global::System.Web.UI.WebControls.TextBox txt_taxName;
        protected global::System.Web.UI.WebControls.HiddenField hid_taxcode;
        protected global::System.Web.UI.WebControls.TextBox txt_taxstauscode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_taxstauscode;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_taxstauscode;
        protected global::System.Web.UI.WebControls.TextBox txt_taxstatusName;
        protected global::System.Web.UI.WebControls.HiddenField hid_Juris;
        protected global::System.Web.UI.WebControls.TextBox txt_Jurisdiction;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_Jurisdiction;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Jurisdiction;
        protected global::System.Web.UI.WebControls.TextBox lbl_JurisdictionName;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox ContentPlaceHolder1_chkbox_Allow_override;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox ContentPlaceHolder1_chkbox_Allow_Exeptions;
        protected global::System.Web.UI.WebControls.TextBox txt_taxRatecode;
        protected global::System.Web.UI.WebControls.Label lbl_due;
    }
}
