namespace HRMS.Portal
{
    public partial class OpenJobPortal
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.LinkButton lnk;

        protected global::System.Web.UI.WebControls.HiddenField hid_acc;

        protected global::System.Web.UI.WebControls.TextBox txt_fname;

        protected global::System.Web.UI.WebControls.TextBox txt_lname;

        protected global::System.Web.UI.WebControls.TextBox txt_email;

        protected global::System.Web.UI.WebControls.TextBox txt_mob;

        protected global::System.Web.UI.WebControls.DropDownList ddl_job;

        protected global::System.Web.UI.WebControls.DropDownList ddl_loc;

        protected global::System.Web.UI.WebControls.Button btn_sv;

        protected global::System.Web.UI.WebControls.LinkButton lnk_add;

        protected global::System.Web.UI.WebControls.Repeater rpt_wrk_exp;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton2;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton3;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;

        protected global::System.Web.UI.WebControls.Label lbl_msg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;

        protected global::System.Web.UI.WebControls.Label lbl_err_msg;

        protected global::System.Web.UI.WebControls.GridView GridView2;

        protected global::System.Web.UI.WebControls.GridView grd_edu;
    }
}
