namespace HRMS
{
    public partial class Salary_Slabs
    {
        protected global::System.Web.UI.WebControls.Button btn_update;
        protected global::System.Web.UI.WebControls.Button btn_correct;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_modal_popup;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_bck;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_slab;
        protected global::System.Web.UI.WebControls.DropDownList ddl_bg;
        protected global::System.Web.UI.WebControls.DropDownList ddl_grd;
        protected global::System.Web.UI.WebControls.TextBox txt_rng_frm;
        protected global::System.Web.UI.WebControls.TextBox txt_rng_to;
        protected global::System.Web.UI.WebControls.TextBox txt_inc;
        protected global::System.Web.UI.WebControls.TextBox txt_date_frm;
        protected global::System.Web.UI.WebControls.TextBox txt_date_to;
    }
}
