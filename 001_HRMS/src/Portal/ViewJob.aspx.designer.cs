namespace HRMS.Portal
{
    public partial class ViewJob
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.HiddenField hidPopup;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_JobCategory;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_JobID;
        protected global::System.Web.UI.WebControls.HiddenField hid_pos_text;
        protected global::System.Web.UI.WebControls.HiddenField hid_position;
        protected global::System.Web.UI.WebControls.HiddenField hid_req;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_CarrerLvl;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_WorkHours;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_NoOfVacancies;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_Gender;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_MaxAge;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_MinAge;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_MaxEducation;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_ReqTravel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_JobShift;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_LastDateApply;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_Location;
        protected global::System.Web.UI.WebControls.Button btn_app;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
    }
}
