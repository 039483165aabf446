namespace HRMS.GL.Accounting_Calender
{
    public partial class Per_Previous_Employers
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor home;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl_index;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_Previous_employer_id;
        protected global::System.Web.UI.WebControls.TextBox txt_employer_name;
        protected global::System.Web.UI.WebControls.TextBox txt_address;
        protected global::System.Web.UI.WebControls.DropDownList ddl_cntry;
        protected global::System.Web.UI.WebControls.TextBox txt_description;
        protected global::System.Web.UI.WebControls.DropDownList ddl_type;
        protected global::System.Web.UI.WebControls.DropDownList ddl_subtype;
        protected global::System.Web.UI.WebControls.TextBox txt_strt_date;
        protected global::System.Web.UI.WebControls.TextBox txt_end_date;
        protected global::System.Web.UI.WebControls.TextBox txt_year;
        protected global::System.Web.UI.WebControls.TextBox txt_month;
        protected global::System.Web.UI.WebControls.TextBox txt_days;
        protected global::System.Web.UI.WebControls.TextBox txt_further_info;
        protected global::System.Web.UI.WebControls.CheckBox chkbox_assignment;
        protected global::System.Web.UI.WebControls.Button btn_addnew_dtl;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
