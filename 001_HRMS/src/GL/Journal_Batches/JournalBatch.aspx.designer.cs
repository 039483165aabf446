namespace HRMS.GL.Journal_Batches
{
    public partial class JournalBatch
    {
        protected global::System.Web.UI.WebControls.Button btn_sv;
        protected global::System.Web.UI.WebControls.Button btn_bck;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_batch;
        protected global::System.Web.UI.WebControls.TextBox txt_btch;
        protected global::System.Web.UI.WebControls.DropDownList ddl_pr;
        protected global::System.Web.UI.WebControls.TextBox txt_blnc_type;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
        protected global::System.Web.UI.WebControls.TextBox txt_ctrl_txt;
        protected global::System.Web.UI.WebControls.DropDownList ddl_jtype;
        protected global::System.Web.UI.WebControls.DropDownList ddl_posting;
        protected global::System.Web.UI.WebControls.DropDownList ddl_fnd;
        protected global::System.Web.UI.WebControls.DropDownList ddl_app;
        protected global::System.Web.UI.WebControls.TextBox txt_created_dt;
        protected global::System.Web.UI.WebControls.TextBox txt_posted_dt;
        protected global::System.Web.UI.WebControls.TextBox txt_posted_by;
    }
}
