namespace HRMS.Purcahsing
{
    public partial class Currency
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_CurrencyID;
        protected global::System.Web.UI.WebControls.TextBox txt_Type;
        protected global::System.Web.UI.WebControls.HiddenField hid_Ratetype;
        protected global::System.Web.UI.WebControls.TextBox txt_Ratetype;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Ratetype;
        protected global::System.Web.UI.WebControls.TextBox txt_RateDate;
        protected global::System.Web.UI.WebControls.TextBox txt_txt_Rate;
        protected global::System.Web.UI.WebControls.Label lbl_due;
    }
}
