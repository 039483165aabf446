namespace HRMS
{

    public partial class CandidateApp
    {
        protected global::System.Web.UI.ScriptManager scriptManager;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;

        protected global::System.Web.UI.WebControls.Label lbl_msg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;

        protected global::System.Web.UI.WebControls.Label lbl_err_msg;

        protected global::System.Web.UI.WebControls.DropDownList ddl_req;

        protected global::System.Web.UI.WebControls.DropDownList ddl_action;

        protected global::System.Web.UI.WebControls.DropDownList ddl_pos;

        protected global::System.Web.UI.WebControls.DropDownList ddl_src_type;

        protected global::System.Web.UI.WebControls.TextBox txt_date_frm;

        protected global::System.Web.UI.WebControls.TextBox txt_date_to;

        protected global::System.Web.UI.WebControls.Repeater rpt_candidate_dtl;
    }
}
