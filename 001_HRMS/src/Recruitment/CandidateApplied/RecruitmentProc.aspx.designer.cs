namespace HRMS.Recruitment.CandidateApplied
{
    public partial class RecruitmentProc
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.DropDownList ddl_rec_pln;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dv_act;
        protected global::System.Web.UI.WebControls.DropDownList ddl_action;
        protected global::System.Web.UI.WebControls.Repeater rpt_candidate_dtl;
    }
}
