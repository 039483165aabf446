namespace HRMS
{
    public partial class PAY_ELEMENT_ENTRIES
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor home;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor assgn_url;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl_index;
        protected global::System.Web.UI.WebControls.Panel main_pnl;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_period_id;
        protected global::System.Web.UI.WebControls.TextBox txt_period_name;
        protected global::System.Web.UI.WebControls.HiddenField hid_ELEMENT_ENTRY_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_ELEMENT_TYPE_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_ELEMENT_LINK_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_ELEMENT_TYPE_Name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_ELEMENT_TYPE_Name;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Element_Type;
        protected global::System.Web.UI.WebControls.CheckBox chk_process;
        protected global::System.Web.UI.WebControls.TextBox txt_processing_type;
        protected global::System.Web.UI.WebControls.CheckBox chk_retroactive;
        protected global::System.Web.UI.WebControls.TextBox txt_EFFECTIVE_START_DATE;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_EFFECTIVE_START_DATE;
        protected global::System.Web.UI.WebControls.TextBox txt_EFFECTIVE_END_DATE;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_input_value;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_CostVal;
        protected global::System.Web.UI.WebControls.Repeater rpt_cost;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_bal_account;
        protected global::System.Web.UI.WebControls.Repeater add_info;
        protected global::System.Web.UI.WebControls.Repeater rpt_inputEntries;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_modal_popup;
        protected global::System.Web.UI.WebControls.Button btn_save_inputvalues;
        protected global::System.Web.UI.WebControls.Button btn_update;
        protected global::System.Web.UI.WebControls.Button btn_correct;
    }
}
