namespace HRMS.EBTax
{
    public partial class Taxes_Account
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_tax_act_id;
        protected global::System.Web.UI.WebControls.HiddenField hid_led_id;
        protected global::System.Web.UI.WebControls.HiddenField hid_tax_id;
        protected global::System.Web.UI.WebControls.HiddenField hid_operatingunit;
        protected global::System.Web.UI.WebControls.HiddenField hid_Accountid;
        protected global::System.Web.UI.WebControls.HiddenField hid;
        protected global::System.Web.UI.WebControls.TextBox txt_operatingunit;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_operatingunit;
        protected global::System.Web.UI.WebControls.HiddenField hid_taxexpense;
        protected global::System.Web.UI.WebControls.HiddenField hid_interimtax;
        protected global::System.Web.UI.WebControls.TextBox txt_taxexpense;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_taxexpense;
        protected global::System.Web.UI.WebControls.TextBox txt_interimtax;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_interimtax;
        protected global::System.Web.UI.WebControls.HiddenField hid_liability;
        protected global::System.Web.UI.WebControls.TextBox txt_liability;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_liability;
        protected global::System.Web.UI.WebControls.HiddenField hid_financechargetax;
        protected global::System.Web.UI.WebControls.HiddenField hid_Ledger;
        protected global::System.Web.UI.WebControls.TextBox txt_financechargetax;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_financechargetax;
        protected global::System.Web.UI.WebControls.HiddenField hid_earneddiscount;
        protected global::System.Web.UI.WebControls.HiddenField hid_adjustment;
        protected global::System.Web.UI.WebControls.TextBox txt_earneddiscount;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_earneddiscount;
        protected global::System.Web.UI.WebControls.TextBox txt_adjustment;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_adjustment;
        protected global::System.Web.UI.WebControls.HiddenField hid_unearneddiscount;
        protected global::System.Web.UI.WebControls.TextBox txt_unearneddiscount;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_unearneddiscount;
        protected global::System.Web.UI.WebControls.HiddenField hid_expense_earned;
        protected global::System.Web.UI.WebControls.HiddenField hid_expense_adjustment;
        protected global::System.Web.UI.WebControls.TextBox txt_expense_earned;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_expense_earned;
        protected global::System.Web.UI.WebControls.TextBox txt_expense_adjustment;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_expense_adjustment;
        protected global::System.Web.UI.WebControls.HiddenField hid_expense_unearned;
        protected global::System.Web.UI.WebControls.HiddenField hid_expense_finance;
        protected global::System.Web.UI.WebControls.TextBox txt_expense_unearned;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_expense_unearned;
        protected global::System.Web.UI.WebControls.TextBox txt_expense_finance;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_expense_finance;
        protected global::System.Web.UI.WebControls.Label lbl_due;
    }
}
