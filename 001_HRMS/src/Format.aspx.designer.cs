namespace HRMS
{
    public partial class Format
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_format;
        protected global::System.Web.UI.WebControls.TextBox txt_code;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Reqadd;
        protected global::System.Web.UI.WebControls.DropDownList ddl_extract;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox txt_xml_pub;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.GridView grd;
    }
}
