namespace HRMS
{
    public partial class Site1
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;

        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl container;

        protected global::System.Web.UI.WebControls.Label lbl_notifications;

        protected global::System.Web.UI.WebControls.Label lbl_notifications2;

        protected global::System.Web.UI.WebControls.Repeater Rpt_notification;

        protected global::System.Web.UI.WebControls.Button btnConfirm;

        protected global::System.Web.UI.HtmlControls.HtmlImage img;

        protected global::System.Web.UI.WebControls.Label username;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_log_out;

        protected global::System.Web.UI.WebControls.Literal ltr;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl sec;

        protected global::System.Web.UI.WebControls.LinkButton lnkEdit;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton2;

        protected global::System.Web.UI.WebControls.TextBox TextBox1;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton3;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton4;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton5;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dv;

        protected global::System.Web.UI.WebControls.Literal lt;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;

        protected global::System.Web.UI.WebControls.TextBox txt_effective_date;

        protected global::System.Web.UI.WebControls.TextBox txt_todays_date;

        protected global::System.Web.UI.WebControls.Button btn_submit;

        protected global::System.Web.UI.WebControls.Button btn_reset;
    }
}
