namespace HRMS.GL.Accounting_Calender
{
    public partial class Per_previous_employer_Index
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor home;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl_index;
        protected global::System.Web.UI.WebControls.Button btn_addnew;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aback_to_person;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
