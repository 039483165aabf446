/*
 * Records an employee's termination. On first load, the page shows the person's start date and
 * name and the years and months of service since that date. A lookup popup fills the accepting
 * person through Session-held data. btn_trm_Click inserts one period-of-service row through DML.
 * The date text boxes are converted from day-month-year to year-month-day for the procedure and
 * back again for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Globalization;

namespace HRMS
{
    public partial class End_Employeement : System.Web.UI.Page
    {
        
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // The readonly HTML attribute is used instead of the ReadOnly property, so ASP.NET
            // still accepts the values the lookup popup writes into these fields on postback.
            txt_acc_name.Attributes.Add("readonly", "readonly");
            txt_acc_num.Attributes.Add("readonly", "readonly");

            if (!IsPostBack)
            {
                GetEmployee();
                CalculateYear();
            }
        }

        #region Get Employee

        /// <summary>
        /// The start date is formatted with SQL style 105 (dd-mm-yyyy), which is the pattern
        /// CalculateYear parses. The name comes from the person's currently effective row.
        /// </summary>
        private void GetEmployee()
        {
            obj_db = new Database();
            ds = new DataSet();
            long person_id;
            long.TryParse(Global.Decrypt(Request.QueryString["p_id"]), out person_id);
            ds = obj_db.Local_GetDataSet("select top 1 CONVERT(Varchar(10),EFFECTIVE_START_DATE,105) as " +
                    "EFFECTIVE_START_DATE,(select first_name+' '+last_name  from PER_ALL_PEOPLE as p where " +
                    "p.person_id=a.person_id and getdate() between p.effective_start_date and isnull(p.effective_end_date,getdate())) as FULL_NAME " +
                    "  from PER_ALL_PEOPLE as a where  PERSON_ID=" + person_id);

            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_dt_strt.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                txt_emp_name.Text = ds.Tables[0].Rows[0]["FULL_NAME"].ToString();
            }
        }

        #endregion

        #region Get All

        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@PERIOD_OF_SERVICE_ID", hid_pr_srvc.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_PER_PERIODS_OF_SERVICE", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_dt_strt.Text = ds.Tables[0].Rows[0]["DATE_START"].ToString();
                txt_reason.Text = ds.Tables[0].Rows[0]["LEAVING_REASON"].ToString();
                txt_notf_date.Text = ds.Tables[0].Rows[0]["NOTIFIED_TERMINATION_DATE"].ToString();
                txt_projctd.Text = ds.Tables[0].Rows[0]["PROJECTED_TERMINATION_DATE"].ToString();
                txt_actual.Text = ds.Tables[0].Rows[0]["ACTUAL_TERMINATION_DATE"].ToString();
                txt_lst_stnd_prs.Text = ds.Tables[0].Rows[0]["LAST_STANDARD_PROCESS_DATE"].ToString();
                txt_fnl_prs.Text = ds.Tables[0].Rows[0]["FINAL_PROCESS_DATE"].ToString();
                txt_acc_date.Text = ds.Tables[0].Rows[0]["ACCEPTED_TERMINATION_DATE"].ToString();
                hid_per_id.Value = ds.Tables[0].Rows[0]["TERMINATION_ACCEPTED_PERSON_ID"].ToString();
            }
        }

        #endregion

        #region Calculate Year

        /// <summary>
        /// Computes the length of service from the start date to now. If the start date does not
        /// parse, both pairs of fields are left untouched.
        /// </summary>
        private void CalculateYear()
        {
            DateTime toDate;
            if (!DateTime.TryParseExact(txt_dt_strt.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out toDate))
                return;
            DateTime Date1 = DateTime.Now;

            // The elapsed span is added to DateTime.MinValue, so Year - 1 gives whole years and
            // Month - 1 gives whole months. For example, 400 days lands in year 2, month 2, which
            // shows as 1 year and 1 month.
            TimeSpan span = Date1 - toDate;
            DateTime timed = DateTime.MinValue + span;

            txt_totl_year.Text = Convert.ToString(timed.Year - 1);
            txt_totl_mnth.Text = Convert.ToString(timed.Month - 1);

            txt_year.Text = Convert.ToString(timed.Year - 1);
            txt_mnth.Text = Convert.ToString(timed.Month - 1);
        }

        #endregion

        #region Insert,Update,Delete

        /// <summary>
        /// Rewrites the date text boxes in place to year-month-day before sending them. The caller
        /// must convert them back afterwards for display.
        /// </summary>
        private void DML(String dml_type)
        {
            txt_acc_date.Text = Global.DMYtoYMD(txt_acc_date.Text);
            txt_actual.Text = Global.DMYtoYMD(txt_actual.Text);
            txt_dt_strt.Text = Global.DMYtoYMD(txt_dt_strt.Text);
            txt_lst_stnd_prs.Text = Global.DMYtoYMD(txt_lst_stnd_prs.Text);            
            txt_notf_date.Text = Global.DMYtoYMD(txt_notf_date.Text);
            txt_projctd.Text = Global.DMYtoYMD(txt_projctd.Text);
            txt_fnl_prs.Text = Global.DMYtoYMD(txt_fnl_prs.Text);

            obj_db = new Database();

            spParams = new SqlParameter[27];
            spParams[0] = obj_db.dbParameter("@PERIOD_OF_SERVICE_ID", hid_pr_srvc.Value, "Int32", "In");
            // The business group comes from the encrypted bg_id query value, and the person comes
            // from p_id.
            spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", Global.Decrypt(Request.QueryString["bg_id"].ToString()), "Int32", "In");
            spParams[2] = obj_db.dbParameter("@TERMINATION_ACCEPTED_PERSON_ID", hid_per_id.Value, "Int32", "In");
            spParams[3] = obj_db.dbParameter("@PERSON_ID", Global.Decrypt(Request.QueryString["p_id"].ToString()), "Int32", "In");
            spParams[4] = obj_db.dbParameter("@DATE_START", txt_dt_strt.Text, "DateTime", "In");
            spParams[5] = obj_db.dbParameter("@ACCEPTED_TERMINATION_DATE", txt_acc_date.Text, "DateTime", "In");
            spParams[6] = obj_db.dbParameter("@ACTUAL_TERMINATION_DATE", txt_actual.Text, "DateTime", "In");
            spParams[7] = obj_db.dbParameter("@FINAL_PROCESS_DATE", txt_fnl_prs.Text, "DateTime", "In");
            spParams[8] = obj_db.dbParameter("@LAST_STANDARD_PROCESS_DATE", txt_lst_stnd_prs.Text, "DateTime", "In");
            spParams[9] = obj_db.dbParameter("@LEAVING_REASON", txt_reason.Text, "String", "In");
            spParams[10] = obj_db.dbParameter("@NOTIFIED_TERMINATION_DATE", txt_notf_date.Text, "DateTime", "In");
            spParams[11] = obj_db.dbParameter("@PROJECTED_TERMINATION_DATE", txt_projctd.Text, "DateTime", "In");
            spParams[12] = obj_db.dbParameter("@ADJUSTED_SVC_DATE", "", "DateTime", "In");
            spParams[13] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParams[14] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParams[15] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParams[16] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParams[17] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");


            spParams[18] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[19] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[20] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[21] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER","", "Int32", "In");
            spParams[22] = obj_db.dbParameter("@PRIOR_EMPLOYMENT_SSP_PAID_TO", System.DateTime.Now.ToString(), "DateTime", "In");
            spParams[23] = obj_db.dbParameter("@PRIOR_EMPLOYMENT_SSP_WEEKS", "", "Int32", "In");



            spParams[24] = obj_db.dbParameter("@COMMENTS", "", "String", "In");
            spParams[25] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

            spParams[26] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            
            // The procedure's @POUT result, at index 25, is kept in hid_pr_srvc. A non-empty value
            // stops btn_trm_Click from inserting again.
            hid_pr_srvc.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_PER_PERIODS_OF_SERVICE", spParams, 25);
        }

        #endregion

        /// <summary>
        /// Lists people who are currently effective for the accepting-person lookup. Positions 1 to
        /// 3 follow the query's column order: PERSON_ID goes to the hidden field, FULL_NAME to the
        /// name box and EMPLOYEE_NUMBER to the number box.
        /// </summary>
        protected void btn_lov_per_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qry = "select distinct PERSON_ID,FULL_NAME,EMPLOYEE_NUMBER from PER_ALL_PEOPLE where GETDATE() between EFFECTIVE_START_DATE and ISNULL(EFFECTIVE_END_DATE,GETDATE())";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_per_id.ClientID, 1);
                rtn_info.Add(txt_acc_name.ClientID, 2);
                rtn_info.Add(txt_acc_num.ClientID, 3);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window'," +
                           "'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }

        /// <summary>
        /// Inserts only when no period of service is held yet. It then disables the button so the
        /// termination is not recorded twice.
        /// </summary>
        protected void btn_trm_Click(object sender, EventArgs e)
        {
            if (hid_pr_srvc.Value == "")
            {
                DML("I");
                btn_trm.Enabled = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            // Converts the dates back to day-month-year for display after DML rewrote them.
            txt_acc_date.Text = Global.YMDtoDMY(txt_acc_date.Text);
            txt_actual.Text = Global.YMDtoDMY(txt_actual.Text);
            txt_dt_strt.Text = Global.YMDtoDMY(txt_dt_strt.Text);
            txt_lst_stnd_prs.Text = Global.YMDtoDMY(txt_lst_stnd_prs.Text);
            txt_notf_date.Text = Global.YMDtoDMY(txt_notf_date.Text);
            txt_projctd.Text = Global.YMDtoDMY(txt_projctd.Text);
            txt_fnl_prs.Text = Global.YMDtoDMY(txt_fnl_prs.Text);
        }

        /// <summary>
        /// Reversals are done from the index page's grid.
        /// </summary>
        protected void btn_rvs_Click(object sender, EventArgs e)
        {
            Response.Redirect("End_Employeement_Index.aspx");

        }
    }
}
