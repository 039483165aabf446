namespace HRMS.GL.TransPosting
{
    public partial class TransPosting
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_get;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.TextBox txt_frm_date;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_frm_date;
        protected global::System.Web.UI.WebControls.TextBox txt_todate;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
