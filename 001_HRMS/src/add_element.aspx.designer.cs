namespace HRMS
{
    public partial class add_element
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_element_entry_id;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txt_pr_name;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.HiddenField hid_elm_lnk;
        protected global::System.Web.UI.WebControls.DropDownList ddl_elemnt_name;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.TextBox txt_type;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txt_date_frm;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.TextBox txt_date_to;
        protected global::System.Web.UI.WebControls.CheckBox chk;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox2;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cncel;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_input_value;
        protected global::System.Web.UI.WebControls.Repeater rpt_inputEntries;
        protected global::System.Web.UI.WebControls.Button btn_save_inputvalues;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
