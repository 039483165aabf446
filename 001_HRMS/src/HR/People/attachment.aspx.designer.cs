namespace HRMS.HR.People
{
    public partial class attachment
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor home;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl_index;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_att;
        protected global::System.Web.UI.WebControls.TextBox att_type;
        protected global::System.Web.UI.WebControls.TextBox att_name;
        protected global::System.Web.UI.WebControls.TextBox att_tag;
    }
}
