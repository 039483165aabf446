namespace HRMS
{
    public partial class PF_INVESTMENT_PROFIT
    {
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_INV_PROF_ID;
        protected global::System.Web.UI.WebControls.DropDownList ddl_INV_ID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_ddl_INV_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_AMOUNT;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_AMOUNT;
        protected global::System.Web.UI.WebControls.TextBox txt_DATE_FROM;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_DATE_FROM;
        protected global::System.Web.UI.WebControls.TextBox txt_DATE_TO;
        protected global::System.Web.UI.WebControls.Button btn_calculate_profit;
        protected global::System.Web.UI.WebControls.Button btn_save_dtl;
        protected global::System.Web.UI.WebControls.GridView grd_members;
    }
}
