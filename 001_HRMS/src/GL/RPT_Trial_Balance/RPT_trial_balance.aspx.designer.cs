namespace HRMS.GL.RPT_Trial_Balance
{
    public partial class RPT_trial_balance
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Button btn_run;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label2;
        protected global::System.Web.UI.WebControls.TextBox txt_date_frm;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_date_frm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label3;
        protected global::System.Web.UI.WebControls.TextBox txt_date_to;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_date_to;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label5;
        protected global::System.Web.UI.WebControls.DropDownList ddl_comp_frm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label6;
        protected global::System.Web.UI.WebControls.DropDownList ddl_comp_to;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label7;
        protected global::System.Web.UI.WebControls.DropDownList ddl_loc_frm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label8;
        protected global::System.Web.UI.WebControls.DropDownList ddl_loc_to;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label9;
        protected global::System.Web.UI.WebControls.DropDownList ddl_lob_frm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label10;
        protected global::System.Web.UI.WebControls.DropDownList ddl_lob_to;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label4;
        protected global::System.Web.UI.WebControls.DropDownList ddl_coc_frm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label12;
        protected global::System.Web.UI.WebControls.DropDownList ddl_coc_to;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_acc_frm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label13;
        protected global::System.Web.UI.WebControls.DropDownList ddl_acc_to;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label11;
        protected global::System.Web.UI.WebControls.DropDownList cln_frm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label14;
        protected global::System.Web.UI.WebControls.DropDownList cln_to;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    }
}
