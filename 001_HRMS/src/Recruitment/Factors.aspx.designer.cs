namespace HRMS.Recruitment
{
    public partial class Factors
    {
        protected global::System.Web.UI.WebControls.Button btn_save;

        protected global::System.Web.UI.WebControls.Button btn_cancel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;

        protected global::System.Web.UI.WebControls.Label lbl_msg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;

        protected global::System.Web.UI.WebControls.Label lbl_err_msg;

        protected global::System.Web.UI.WebControls.DropDownList ddl_busgroup;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator res_busgroup;

        protected global::System.Web.UI.WebControls.HiddenField hid_factorid;

        protected global::System.Web.UI.WebControls.TextBox txt_title;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_title;

        protected global::System.Web.UI.WebControls.TextBox txt_desc;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_desc;

        protected global::System.Web.UI.WebControls.TextBox txt_infodtl;

        protected global::System.Web.UI.WebControls.GridView GridView1;

        protected global::System.Web.UI.WebControls.Label lbl_due;
    }
}
