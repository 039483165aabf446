namespace HRMS.ESS
{
    public partial class Leave
    {
        protected global::System.Web.UI.ScriptManager scriptManager;
        protected global::System.Web.UI.UpdatePanel upMain;
        protected global::System.Web.UI.WebControls.Button btn_save_ltr;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_Abs_id;
        protected global::System.Web.UI.WebControls.HiddenField hid_person_id;
        protected global::System.Web.UI.WebControls.TextBox txtempname;
        protected global::System.Web.UI.WebControls.TextBox txtempno;
        protected global::System.Web.UI.WebControls.TextBox txtemail;
        protected global::System.Web.UI.WebControls.TextBox txtbusinessgroup;
        protected global::System.Web.UI.WebControls.TextBox txtrequest;
        protected global::System.Web.UI.WebControls.DropDownList ddl_absence_type;
        protected global::System.Web.UI.WebControls.TextBox txtabs_catagory;
        protected global::System.Web.UI.WebControls.TextBox txtstartdate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txtstartdate;
        protected global::System.Web.UI.WebControls.TextBox txtenddate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txtenddate;
        protected global::System.Web.UI.WebControls.HiddenField hid_replace;
        protected global::System.Web.UI.WebControls.TextBox txtreplacedby;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_replace;
        protected global::System.Web.UI.WebControls.Label lbl_total;
        protected global::System.Web.UI.WebControls.Label txttotaldays;
        protected global::System.Web.UI.WebControls.TextBox txtcommentbox;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
    }
}
