namespace HRMS.ESS
{
    public partial class leave_status
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.Label txtstatus;
        protected global::System.Web.UI.WebControls.HiddenField hid_abs_id;
        protected global::System.Web.UI.WebControls.TextBox txtemp_name;
        protected global::System.Web.UI.WebControls.TextBox txtemp_no;
        protected global::System.Web.UI.WebControls.TextBox txtemail;
        protected global::System.Web.UI.WebControls.TextBox txtbusinessgroup;
        protected global::System.Web.UI.WebControls.DropDownList ddl_absence_type;
        protected global::System.Web.UI.WebControls.TextBox txtabs_catgory;
        protected global::System.Web.UI.WebControls.TextBox txtstartdate;
        protected global::System.Web.UI.WebControls.TextBox txtenddate;
        protected global::System.Web.UI.WebControls.TextBox txtreplaceby;
        protected global::System.Web.UI.WebControls.Label lbl_total;
        protected global::System.Web.UI.WebControls.Label total_days;
        protected global::System.Web.UI.WebControls.TextBox txtcomment;
        protected global::System.Web.UI.WebControls.TextBox txtreason;
    }
}
