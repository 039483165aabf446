namespace HRMS.HR.People.address
{
    public partial class address
    {
        protected global::System.Web.UI.WebControls.CheckBox chk_primary_flag;
        protected global::System.Web.UI.WebControls.DropDownList ddl_city;
        protected global::System.Web.UI.WebControls.DropDownList ddl_cntry;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_add;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl_index;
        protected global::System.Web.UI.WebControls.TextBox txt_add_line1;
        protected global::System.Web.UI.WebControls.TextBox txt_add_line2;
        protected global::System.Web.UI.WebControls.TextBox txt_add_line3;
        protected global::System.Web.UI.WebControls.TextBox txt_d_address_type;
        protected global::System.Web.UI.WebControls.TextBox txt_datefrom;
        protected global::System.Web.UI.WebControls.TextBox txt_dateto;
        protected global::System.Web.UI.WebControls.TextBox txt_postal_code;
        protected global::System.Web.UI.WebControls.TextBox txt_tel1;
        protected global::System.Web.UI.WebControls.TextBox txt_tel2;
    }
}
