namespace HRMS.Tax_Setup
{
    public partial class TAX_MASTER
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel upMain;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_tax;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label1;
        protected global::System.Web.UI.WebControls.TextBox txt_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_name;
        protected global::System.Web.UI.WebControls.DropDownList ddl_city;
        protected global::System.Web.UI.WebControls.TextBox txt_desc;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_desc;
        protected global::System.Web.UI.WebControls.TextBox txt_strt_date;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_strt_date;
        protected global::System.Web.UI.WebControls.TextBox txt_to_date;
        protected global::System.Web.UI.WebControls.Button btn_save_dtl;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
