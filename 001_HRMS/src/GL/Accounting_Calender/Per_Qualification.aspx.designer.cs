namespace HRMS.GL.Accounting_Calender
{
    public partial class Per_Qualification
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor home;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ppl_index;
        protected global::System.Web.UI.WebControls.FileUpload att_file;
        protected global::System.Web.UI.WebControls.TextBox txtatt_name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator_txtatt_name;
        protected global::System.Web.UI.WebControls.Button btn_att_save;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_qualification_id;
        protected global::System.Web.UI.WebControls.TextBox txt_type;
        protected global::System.Web.UI.WebControls.TextBox txt_title;
        protected global::System.Web.UI.WebControls.TextBox txt_strt_date;
        protected global::System.Web.UI.WebControls.TextBox txt_end_date;
        protected global::System.Web.UI.WebControls.TextBox txt_awarded_date;
        protected global::System.Web.UI.WebControls.TextBox txt_status;
        protected global::System.Web.UI.WebControls.TextBox txt_project_completion_date;
        protected global::System.Web.UI.WebControls.TextBox txt_grade;
        protected global::System.Web.UI.WebControls.TextBox txt_establishment;
        protected global::System.Web.UI.WebControls.TextBox txt_group_ranking;
        protected global::System.Web.UI.WebControls.TextBox txt_awarding_body;
        protected global::System.Web.UI.WebControls.TextBox txt_information;
        protected global::System.Web.UI.WebControls.TextBox txt_comments;
        protected global::System.Web.UI.WebControls.TextBox txt_license_num;
        protected global::System.Web.UI.WebControls.TextBox txt_restrictions;
        protected global::System.Web.UI.WebControls.TextBox txt_expiry_date;
        protected global::System.Web.UI.WebControls.TextBox txt_fee;
        protected global::System.Web.UI.WebControls.TextBox txt_fee_currency;
        protected global::System.Web.UI.WebControls.TextBox txt_arngments;
        protected global::System.Web.UI.WebControls.TextBox txt_tution_method;
        protected global::System.Web.UI.WebControls.TextBox txt_completed_amount;
        protected global::System.Web.UI.WebControls.TextBox txt_total_amount;
        protected global::System.Web.UI.WebControls.TextBox txt_training_unit;
        protected global::System.Web.UI.WebControls.TextBox txt_body_name;
        protected global::System.Web.UI.WebControls.TextBox txt_membership_no;
        protected global::System.Web.UI.WebControls.TextBox txt_membership_cat;
        protected global::System.Web.UI.WebControls.TextBox txt_sub_paymnt_method;
        protected global::System.Web.UI.WebControls.TextBox txt_qualification_id;
        protected global::System.Web.UI.WebControls.TextBox txt_qualification_type;
        protected global::System.Web.UI.WebControls.TextBox txt_fld;
        protected global::System.Web.UI.WebControls.TextBox txt_sub_fld;
        protected global::System.Web.UI.WebControls.TextBox txt_level_type;
        protected global::System.Web.UI.WebControls.TextBox txt_level;
        protected global::System.Web.UI.WebControls.TextBox txt_credit_type;
        protected global::System.Web.UI.WebControls.TextBox txt_credit;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor @file;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
