namespace HRMS.Purcahsing
{

    public partial class Sections
    {
        protected global::System.Web.UI.WebControls.Button btn_save;

        protected global::System.Web.UI.WebControls.Button btn_add_nw;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;

        protected global::System.Web.UI.WebControls.Label lbl_msg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;

        protected global::System.Web.UI.WebControls.Label lbl_err_msg;

        protected global::System.Web.UI.WebControls.HiddenField hid_sec;

        protected global::System.Web.UI.WebControls.TextBox txt_code;

        protected global::System.Web.UI.WebControls.TextBox txt_name;

        protected global::System.Web.UI.WebControls.TextBox txt_desc;

        protected global::System.Web.UI.WebControls.TextBox txt_dt_frm;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_dt_frm;

        protected global::System.Web.UI.WebControls.TextBox txt_dt_to;

        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
