namespace HRMS
{
    public partial class Requisition_Location
    {
        protected global::System.Web.UI.WebControls.GridView GridView3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_bg_grp;
        protected global::System.Web.UI.WebControls.HiddenField hid_position;
        protected global::System.Web.UI.WebControls.HiddenField hid_req_line_id;
        protected global::System.Web.UI.WebControls.HiddenField hid_requisition;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
    }
}
