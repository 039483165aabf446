/*
 * Lets a signed-in user view, create and update one job held with a previous employer. The query
 * string supplies the job (d_id), the employer (id), the person (p_id) and the business group
 * (bg_id). The hidden field hid holds the job id, and whether it is empty decides between insert
 * and update. On save, set_date_diff converts both dates to yyyy-MM-dd and fills the period boxes
 * from SP_GET_AGE, dml then writes the record, and btn_save_Click converts the dates back to
 * dd-MM-yyyy.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;

namespace HRMS.GL.Accounting_Calender
{
    public partial class Per_previous_jobs : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds;
        /// <summary>
        /// Server date parsed on each request, used only to prefill the start date.
        /// </summary>
        DateTime dt;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session values are read again by dml for the audit parameters.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            
            if (!IsPostBack)
            {
                // Only the record load is guarded; the link setup below runs even when loading
                // fails.
                try
                {
                    txt_strt_date.Text = dt.ToString("dd-MM-yyyy");
                    if (Request.QueryString["d_id"] != null)
                    {
                        hid.Value = Global.Decrypt(Request.QueryString["d_id"]);
                        getall();
                    }

                }
                catch (Exception ex)
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = ex.Message;
                }

                // JavaScriptStringEncode escapes the values for the single-quoted script strings
                // they are placed in; the values stay encrypted for the target pages.
                string s = "PER_ALL_PEOPLE.aspx?id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["p_id"]); 
                ppl.Attributes.Add("onclick", "return document.location.href='" + s + "'");
                ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");
                // p_id and bg_id must be present, because ToString on a missing value throws, and
                // this line is outside the try above.
                pr_emp_url.Attributes.Add("onclick", "return document.location.href='Per_previous_employer_Index.aspx?p_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["p_id"].ToString())+"&bg_id="+HttpUtility.JavaScriptStringEncode(Request.QueryString["bg_id"].ToString())+"'");
            }
        }
        /// <summary>
        /// Fetches the job by the decrypted job id and employer id and copies the first row into
        /// the form; with no row the form keeps its defaults. An ALL_ASSIGNMENTS value of "Y"
        /// checks the box and any other value clears it, matching the Y/N that dml writes.
        /// </summary>
        private void getall()
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[2];
                ds = new DataSet();
                spParam[0] = db_obj.dbParameter("@P_PREVIOUS_JOB_ID", hid.Value, "String", "In");
                spParam[1] = db_obj.dbParameter("@P_PREVIOUS_EMPLOYER", Global.Decrypt(Request.QueryString["id"]).ToString(), "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_GET_PER_PRIVIOUS_JOB", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_jobname.Text = ds.Tables[0].Rows[0]["JOB_NAME"].ToString();
                    txt_emp_category.Text = ds.Tables[0].Rows[0]["EMPLOYMENT_CATEGORY"].ToString();
                    txt_version_no.Text = ds.Tables[0].Rows[0]["OBJECT_VERSION_NUMBER"].ToString();
                    txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    txt_strt_date.Text = ds.Tables[0].Rows[0]["START_DATE"].ToString();
                    txt_end_date.Text = ds.Tables[0].Rows[0]["END_DATE"].ToString();
                    txt_period_year.Text = ds.Tables[0].Rows[0]["PERIOD_YEARS"].ToString();
                    txt_period_month.Text = ds.Tables[0].Rows[0]["PERIOD_MONTHS"].ToString();
                    txt_period_day.Text = ds.Tables[0].Rows[0]["PERIOD_DAYS"].ToString();
                    chkbox_assignment.Checked = ds.Tables[0].Rows[0]["ALL_ASSIGNMENTS"].ToString() == "Y" ? true : false;
                   
                   
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        /// <summary>
        /// Rewrites both date boxes in place to yyyy-MM-dd, which dml then sends unchanged, and
        /// asks SP_GET_AGE for the gap between the dates as years, months and days. Its own catch
        /// shows the error but does not stop btn_save_Click from calling dml afterwards, so in that
        /// case the period boxes keep their earlier values.
        /// </summary>
        private void set_date_diff()
        {
            try
            {
                 txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);
                 txt_end_date.Text = Global.DMYtoYMD(txt_end_date.Text);
                ds = new DataSet();
                db_obj = new Database();
                spParam = new SqlParameter[2];
                spParam[0] = db_obj.dbParameter("@startDate", txt_strt_date.Text, "DateTime", "In");
                spParam[1] = db_obj.dbParameter("@end_date", txt_end_date.Text, "DateTime", "In");
                ds = db_obj.Local_GetDataSetSP("SP_GET_AGE", spParam);
                // Only the first row is read; an empty result throws and is caught below.
                txt_period_year.Text = ds.Tables[0].Rows[0]["years"].ToString();
                txt_period_month.Text = ds.Tables[0].Rows[0]["months"].ToString();
                txt_period_day.Text = ds.Tables[0].Rows[0]["days"].ToString();
                
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        private void dml(string dml_type)
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[22];
                spParam[0] = db_obj.dbParameter("@PREVIOUS_JOB_ID", hid.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@PREVIOUS_EMPLOYER_ID", Global.Decrypt(Request.QueryString["id"]), "Int32", "In");
                spParam[2] = db_obj.dbParameter("@START_DATE", txt_strt_date.Text, "DateTime", "In");
                spParam[3] = db_obj.dbParameter("@END_DATE", txt_end_date.Text, "DateTime", "In");
                spParam[4] = db_obj.dbParameter("@PERIOD_YEARS", txt_period_year.Text, "Int32", "In");
                spParam[5] = db_obj.dbParameter("@PERIOD_DAYS", txt_period_day.Text, "Int32", "In");
                spParam[6] = db_obj.dbParameter("@PERIOD_MONTHS", txt_period_month.Text, "Int32", "In");
                spParam[7] = db_obj.dbParameter("@JOB_NAME", txt_jobname.Text, "String", "In");
                spParam[8] = db_obj.dbParameter("@EMPLOYMENT_CATEGORY", txt_emp_category.Text, "String", "In");
                spParam[9] = db_obj.dbParameter("@DESCRIPTION", txt_desc.Text , "String", "In");
                spParam[10] = db_obj.dbParameter("@ALL_ASSIGNMENTS", chkbox_assignment.Checked == true ? "Y" : "N", "String", "In");
                // The version number comes from the form box and is sent as a string.
                spParam[11] = db_obj.dbParameter("@OBJECT_VERSION_NUMBER", txt_version_no.Text, "String", "In");
                spParam[12] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[13] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[14] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[15] = db_obj.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[16] = db_obj.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[17] = db_obj.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[18] = db_obj.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[19] = db_obj.dbParameter("@ATTRIBUTE5", "", "String", "In");
                
                spParam[20] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[21] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                hid.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PER_PREVIOUS_JOBS", spParam, 20);
                
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message.ToString();
                throw;
            }
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // set_date_diff must run before dml in both branches, because it produces the
                // yyyy-MM-dd dates and the period values that dml sends.
                if (hid.Value == "")
                {
                    set_date_diff();
                    dml("I");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;

                }
                else if (hid.Value != "")
                {
                    set_date_diff();
                    dml("U");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                // Dt id stored in Db as YYYY-MM-DD .  so we use DMY To YMD
                // now after that again , we wanted to display it in DD-MM-YYYY format into page again
                txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);

            }
            catch (Exception ex)
            {
                // The catch repeats the conversion because dml's rethrow skips the lines above,
                // which would otherwise leave yyyy-MM-dd in the boxes.
                txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            try 
	        {	  
                // Returns to the employer page, passing p_id, id and bg_id on unchanged and still
                // encrypted.
                Response.Redirect("Per_Previous_Employers.aspx?p_id="+Request.QueryString["p_id"]+"&id="+Request.QueryString["id"]+"&bg_id="+Request.QueryString["bg_id"]); 
	        }
	        catch (Exception ex)
	        {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
	        }
        }
    }
}
