namespace HRMS
{
    public partial class Distributions
    {
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.TextBox txt_line_no;
        protected global::System.Web.UI.WebControls.TextBox txt_line_total;
        protected global::System.Web.UI.WebControls.TextBox txt_line_desc;
        protected global::System.Web.UI.WebControls.TextBox txt_dist_total;
        protected global::System.Web.UI.WebControls.GridView GridView2;
        protected global::System.Web.UI.WebControls.HiddenField row_id;
        protected global::System.Web.UI.WebControls.Repeater rpt_cost;
        protected global::System.Web.UI.WebControls.Button btn_rpt_load;
    }
}
