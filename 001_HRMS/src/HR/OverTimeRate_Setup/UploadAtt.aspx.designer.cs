namespace HRMS.HR.OverTimeRate_Setup
{
    public partial class UploadAtt
    {
        protected global::System.Web.UI.WebControls.Button btn_upld;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.HiddenField hid_elem_id;
        protected global::System.Web.UI.WebControls.HiddenField hid_elem_lnk_id;
        protected global::System.Web.UI.WebControls.TextBox txt_elem_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txt_elem_name;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_elem;
        protected global::System.Web.UI.WebControls.TextBox txt_dt_frm;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_dt_to;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.GridView grd;
    }
}
