namespace HRMS.Purcahsing
{

    public partial class Req_Distribution
    {
        protected global::System.Web.UI.WebControls.Button btn_bck;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;

        protected global::System.Web.UI.WebControls.Label lbl_msg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;

        protected global::System.Web.UI.WebControls.Label lbl_err_msg;

        protected global::System.Web.UI.WebControls.HiddenField hid_req_line;

        protected global::System.Web.UI.WebControls.GridView Grd_Dist;

        protected global::System.Web.UI.WebControls.GridView Grd_Project;
    }
}
