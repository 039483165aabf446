namespace HRMS.Purcahsing
{
    public partial class PositionHiearchy
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.DropDownList ddl_bg;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_ddl_bg;
        protected global::System.Web.UI.WebControls.HiddenField hid_pos_hr;
        protected global::System.Web.UI.WebControls.HiddenField hid_pos_vers;
        protected global::System.Web.UI.WebControls.TextBox txt_hierarchy_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_hierarchy_name;
        protected global::System.Web.UI.WebControls.CheckBox chk_prim;
        protected global::System.Web.UI.WebControls.TextBox txt_num;
        protected global::System.Web.UI.WebControls.TextBox txt_dt_frm;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_dt_frm;
        protected global::System.Web.UI.WebControls.TextBox txt_dt_to;
        protected global::System.Web.UI.WebControls.HiddenField hid_pos;
        protected global::System.Web.UI.WebControls.TextBox txt_pos_name;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_pos;
        protected global::System.Web.UI.WebControls.TextBox txt_holdrs;
        protected global::System.Web.UI.WebControls.TextBox txt_wrkr_no;
        protected global::System.Web.UI.WebControls.TextBox txt_wrkr_typ;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.CheckBox chk_exst;
        protected global::System.Web.UI.WebControls.GridView GridView2;
    }
}
