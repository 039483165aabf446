namespace HRMS
{
    public partial class Venue
    {
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_city;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_venue;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.WebControls.TextBox txt_address;
        protected global::System.Web.UI.WebControls.TextBox txt_dt_frm;
        protected global::System.Web.UI.WebControls.TextBox txt_dt_to;
        protected global::System.Web.UI.WebControls.TextBox txt_name;
    }
}
