namespace HRMS.Portal
{
    public partial class ViewJobs
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.LinkButton lnk;
        protected global::System.Web.UI.WebControls.DropDownList ddl_job;
        protected global::System.Web.UI.WebControls.DropDownList ddl_loc;
        protected global::System.Web.UI.WebControls.Button btn_search;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div1;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Label lbl_date;
        protected global::System.Web.UI.WebControls.Repeater rpt_jobs;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnl_dtl;
        protected global::System.Web.UI.WebControls.Label lbl_job_title;
        protected global::System.Web.UI.WebControls.Label lbl_sal;
        protected global::System.Web.UI.WebControls.HiddenField hid_position;
        protected global::System.Web.UI.WebControls.Button btn_apply;
        protected global::System.Web.UI.WebControls.HiddenField hid_req;
        protected global::System.Web.UI.WebControls.Label lbl_desc;
        protected global::System.Web.UI.WebControls.ListView ListView1;
        protected global::System.Web.UI.WebControls.Label lbl_career;
        protected global::System.Web.UI.WebControls.Label lbl_wrk_hr;
        protected global::System.Web.UI.WebControls.Label lbl_no_vac;
        protected global::System.Web.UI.WebControls.Label lbl_gender;
        protected global::System.Web.UI.WebControls.Label lbl_education;
        protected global::System.Web.UI.WebControls.Label lbl_trvl_req;
        protected global::System.Web.UI.WebControls.Label lbl_job_shft;
        protected global::System.Web.UI.WebControls.Label lbl_lst_doa;
        protected global::System.Web.UI.WebControls.Label lbl_loc;
        protected global::System.Web.UI.WebControls.Label lbl;
        protected global::System.Web.UI.WebControls.HiddenField hid_vac;
        protected global::System.Web.UI.WebControls.TextBox txt_fname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_txt_name;
        protected global::System.Web.UI.WebControls.TextBox txt_lname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_email;
        protected global::System.Web.UI.WebControls.TextBox txt_curr_sal;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_cmp_name;
        protected global::System.Web.UI.WebControls.TextBox txt_exp_sal;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_notice_pr;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_cmp_cat;
        protected global::System.Web.UI.WebControls.TextBox txt_dob;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox txt_mob;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Req_txt_emp;
        protected global::System.Web.UI.WebControls.TextBox txt_email;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
    }
}
