/*
 * Shows open vacancies to job seekers and takes a CV application for one of them. On first load it
 * fills the date label and the position and city dropdowns. A search runs SP_GETALL_VIEW_JOB into
 * the repeater, and clicking a title loads that vacancy into the detail panel and enables saving.
 * A save then checks the file, inserts the application (DML), writes the file to disk and records
 * it as an attachment (ATT_DML), in that order, because both the file name and the attachment use
 * the id the insert returns. Hidden fields and Session carry position, requisition, city and
 * application ids between postbacks.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Data.OleDb;
using System.Web.Hosting;

namespace HRMS.Portal
{
    public partial class ViewJobs : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by every helper, and each one assigns a new instance before use, so nothing from
        /// an earlier call is relied on.
        /// </summary>
        private Database obj_db;
        /// <summary>
        /// Rebuilt per call with exactly as many slots as the procedure takes. DML and ATT_DML pass
        /// the index of their output parameter, so the order of entries matters.
        /// </summary>
        private SqlParameter[] spParam;
        /// <summary>
        /// Overwritten by every helper and read only inside the helper that filled it.
        /// </summary>
        private DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are filled only on the first request. Rebinding on a postback would reset the
            // chosen position and city before the click handlers read them.
            if (!IsPostBack)
            {
                // Day without a leading zero, full month name and four-digit year, in the server's
                // current culture.
                lbl_date.Text = DateTime.Now.ToString("d MMMM, yyyy");
                BindJob();
                BindLocation();
            }
        }
        /// <summary>
        /// Searches vacancies for the selected position and city as of now and binds all returned
        /// rows to the repeater.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            spParam = new SqlParameter[3];
            ds = new DataSet();

            // The "--- Select ---" item has an empty value, which becomes "%" so the procedure can
            // match every position. A real choice is sent as its id text.
            spParam[0] = obj_db.dbParameter("@PositionID", ddl_job.SelectedValue == "" ? "%" : ddl_job.SelectedValue, "String", "In");
            // The current time goes as text in the server culture's format, tagged DateTime for
            // the helper.
            spParam[1] = obj_db.dbParameter("@Date", DateTime.Now.ToString(), "DateTime", "In");
            spParam[2] = obj_db.dbParameter("@LOCATION_ID", ddl_loc.SelectedValue == "" ? "%" : ddl_loc.SelectedValue, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VIEW_JOB", spParam);
            // Both branches bind the same data set, so an empty result still rebinds and clears
            // any earlier list.
            if (ds.Tables[0].Rows.Count > 0)
            {
                rpt_jobs.DataSource = ds;
                rpt_jobs.DataBind();
            }
            else
            {
                rpt_jobs.DataSource = ds;
                rpt_jobs.DataBind();
            }
        }

        /// <summary>
        /// Same procedure as the search, but for the one position and city from the clicked link.
        /// Only the first returned row fills the detail labels.
        /// </summary>
        private void GetAllDetail(string position, string location)
        {
            obj_db = new Database();
            spParam = new SqlParameter[3];
            ds = new DataSet();

            spParam[0] = obj_db.dbParameter("@PositionID", position == "" ? "%" : position, "String", "In");
            spParam[1] = obj_db.dbParameter("@Date", DateTime.Now.ToString(), "DateTime", "In");
            // Unlike the position, the location gets no "%" substitution, so an empty value is
            // sent as is.
            spParam[2] = obj_db.dbParameter("@LOCATION_ID", location, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VIEW_JOB", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The line id is used only for the skill filter below. The header id goes into
                // hid_req because apply, DML and ATT_DML read it on later postbacks.
                string requestLineID = ds.Tables[0].Rows[0]["REQUESITION_LINE_ID"].ToString();
                hid_req.Value = ds.Tables[0].Rows[0]["REQUESITION_HEADER_ID"].ToString();
                lbl_no_vac.Text = ds.Tables[0].Rows[0]["NO_OF_VACANCIES"].ToString();
                lbl_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                lbl_wrk_hr.Text = ds.Tables[0].Rows[0]["WORK_HOURS"].ToString();
                lbl_gender.Text = ds.Tables[0].Rows[0]["Gender"].ToString();
                lbl_education.Text = ds.Tables[0].Rows[0]["Qualif"].ToString();
                lbl_job_shft.Text = ds.Tables[0].Rows[0]["JOB_SHIFT"].ToString();
                lbl_lst_doa.Text = ds.Tables[0].Rows[0]["POSITION_DUE_DATE"].ToString();
                lbl_loc.Text = ds.Tables[0].Rows[0]["LOCATION"].ToString();
                lbl_job_title.Text = ds.Tables[0].Rows[0]["Job_Title"].ToString();
                lbl_career.Text = ds.Tables[0].Rows[0]["CareerLvlName"].ToString();
                // From and to are joined with one space. For example, 20000 and 30000 show as
                // "20000 30000".
                lbl_sal.Text = ds.Tables[0].Rows[0]["SALARY_RANGE_FROM"].ToString() + " " + ds.Tables[0].Rows[0]["SALARY_RANGE_TO"].ToString();

                // Needs hid_req to be set first; it was assigned just above from the same row.
                GetSkills(hid_req.Value, requestLineID, position);
            }
        }

        private void BindJob()
        {
            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            // Takes one row per requisition line with no de-duplication, so a position on several
            // lines appears several times.
            ds = obj_db.Local_GetDataSet("select POSITION_ID as id,(select NAME from PER_POSITIONS as p where p.POSITION_ID=l.POSITION_ID) as [desc] from VALVIVEL_HR_REQUESITION_LINES as l");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_job.DataTextField = "desc";
                ddl_job.DataValueField = "id";
                ddl_job.DataSource = ds;
                ddl_job.DataBind();
                // The placeholder is added only when rows exist. Its empty value is what GetAll
                // turns into "%".
                ListItem li = new ListItem("--- Select ---", "");
                ddl_job.Items.Insert(0, li);
            }

        }

        /// <summary>
        /// Refills the skill list for one requisition line, showing only rows with PUBLISH = 'T'.
        /// </summary>
        private void GetSkills(string req_headrID, string req_lineID, string posID)
        {
            long posNo, headerNo, lineNo;
            // Cleared first, so a failed parse or an empty result leaves no skills from an earlier
            // vacancy.
            ListView1.DataSource = null;
            ListView1.DataBind();
            // All three ids must parse as long before they are placed into the query text. If any
            // one fails, the method returns with the list empty.
            if (!long.TryParse(posID, out posNo) || !long.TryParse(req_headrID, out headerNo) || !long.TryParse(req_lineID, out lineNo))
            {
                return;
            }
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select DESCRIPTION from VALVIVEL_HR_REQUEST_SKILL_LINES where POSITION_ID=" + posNo + " and REQUEST_HEADER_ID=" + headerNo + " and REQUEST_LINE_ID=" + lineNo + " and PUBLISH='T'");

            if (ds.Tables[0].Rows.Count > 0)
            {
                ListView1.DataSource = ds;
                ListView1.DataBind();
            }
        }

        private void BindLocation()
        {
            // Fills the city dropdown from id/name pairs, in the same way BindJob fills positions.
            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select CITY_ID as id,CITY_NAME as [desc] from VALVIVEL_CITY");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_loc.DataTextField = "desc";
                ddl_loc.DataValueField = "id";
                ddl_loc.DataSource = ds;
                ddl_loc.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_loc.Items.Insert(0, li);
            }

        }

        /// <summary>
        /// Handles a vacancy title click inside the repeater and makes that vacancy the current one
        /// for the detail panel and for saving.
        /// </summary>
        protected void lnk_title_Click(object sender, EventArgs e)
        {
            pnl_dtl.Visible = true;
            LinkButton lnkbtn = sender as LinkButton;
            // The link's naming container is its repeater item, which must contain a hidden field
            // with id "bg_id".
            HiddenField hid_bg_id = (HiddenField)(lnkbtn.NamingContainer.FindControl("bg_id"));
            Session["bg_ID"] = hid_bg_id.Value;
            // CommandArgument carries the position id and CommandName carries the city id, both
            // set on the link in the markup.
            hid_position.Value = lnkbtn.CommandArgument;
            // DML later reads Session["CityID"] for @CITY_ID, so a save works only after a title
            // click in the same session.
            Session["CityID"] = lnkbtn.CommandName;
            GetAllDetail(hid_position.Value, Session["CityID"].ToString());
            // Saving is enabled only here, once a vacancy's ids are in place.
            btn_save.Enabled = true;
        }


        protected void btn_search_Click(object sender, EventArgs e)
        {
            GetAll();
            // Hidden because the results may no longer include the vacancy last shown.
            pnl_dtl.Visible = false;
        }

        protected void btn_apply_Click(object sender, EventArgs e)
        {
           // Passes position id, requisition header id, job title and location to the apply page,
           // each encrypted. The title and location come from the detail labels, so a title must
           // have been clicked first.
           Response.Redirect("~/Recruitment/Recruitment Factors/ApplyForJob.aspx?pos_id=" + Global.Encrypt(hid_position.Value) + "&req_id=" + Global.Encrypt(hid_req.Value) + "&pos=" + Global.Encrypt(lbl_job_title.Text)+"&loc="+Global.Encrypt(lbl_loc.Text));
        }

        protected void rpt_jobs_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            
        }
        /// <summary>
        /// Inserts the application header (DML type "I") and stores the returned id in hid_vac. The
        /// file name and the attachment record both depend on this value.
        /// </summary>
        private void DML()
        {
            obj_db = new Database();
            spParam = new SqlParameter[27];
           
            spParam[0] = obj_db.dbParameter("@VACANCY_APPLY_ID", hid_vac.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "1", "Int32", "In");
            spParam[2] = obj_db.dbParameter("@APPLY_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@REQUESITION_HEADER_ID", hid_req.Value, "Int32", "In");
            spParam[4] = obj_db.dbParameter("@POSITION_ID", hid_position.Value, "Int32", "In");
            spParam[5] = obj_db.dbParameter("@SOURCE_TYPE", "JP", "String", "In");
            spParam[6] = obj_db.dbParameter("@PeopleMST", "1", "Int32", "In");
            spParam[7] = obj_db.dbParameter("@CITY_ID", Session["CityID"].ToString(), "Int32", "In");
            // Salary and notice text boxes are sent as Int32, so non-numeric input reaches the
            // helper as is.
            spParam[8] = obj_db.dbParameter("@CURRENT_GROSS_SALARY", txt_curr_sal.Text, "Int32", "In");
            spParam[9] = obj_db.dbParameter("@CURRENCY_ID", "", "String", "In");
            spParam[10] = obj_db.dbParameter("@EXPECTED_SALARY", txt_exp_sal.Text, "Int32", "In");
            spParam[11] = obj_db.dbParameter("@MESCurrencyID", "", "String", "In");
            spParam[12] = obj_db.dbParameter("@NOTICE_PERIOD", txt_notice_pr.Text, "Int32", "In");
            spParam[13] = obj_db.dbParameter("@ADDITIONAL_INFO", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@STATE_ID", "0", "Int32", "In");
            spParam[15] = obj_db.dbParameter("@COUNTRY_ID", "0", "Int32", "In");
            spParam[16] = obj_db.dbParameter("@FIRST_NAME", txt_fname.Text, "String", "In");
            spParam[17] = obj_db.dbParameter("@MID_NAME", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@LAST_NAME", txt_lname.Text, "String", "In");
            spParam[19] = obj_db.dbParameter("@CURRENT_SAL_TYPE", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@EXPECTED_SAL_TYPE", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@DATE_OF_BIRTH", txt_dob.Text, "DateTime", "In");
            spParam[22] = obj_db.dbParameter("@EMAIL", txt_email.Text, "String", "In");
            spParam[23] = obj_db.dbParameter("@MOBILE_NO", txt_mob.Text, "String", "In");
            spParam[24] = obj_db.dbParameter("@CREATED_BY", "1", "Int32", "In");
            spParam[25] = obj_db.dbParameter("@DML_TYPE", "I", "String", "In");
            spParam[26] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // 26 is the index of @POUT, and the string returned for it becomes the application id.
            hid_vac.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_VACANCY_APPLY_HEADER", spParam, 26);

        }
        /// <summary>
        /// Records the saved CV as a RECRUITMENT attachment whose ref_id is the application id from
        /// DML.
        /// </summary>
        private void ATT_DML()
        {
            obj_db = new Database();
            spParam = new SqlParameter[13];
            ds = new DataSet();
          
            spParam[0] = obj_db.dbParameter("@att_id", "0", "Int32", "In");
            spParam[1] = obj_db.dbParameter("@att_type", "CV", "String", "In");
            spParam[2] = obj_db.dbParameter("@att_name", "Candidate CV-"+hid_position.Value, "String", "In");
            // Rebuilds the same folder and file name that btn_save wrote to, with forward slashes
            // from the site root. The parts must stay in step with the save path.
            spParam[3] = obj_db.dbParameter("@att_physical_file_path", "/Recruitment/RecruitmentCVs/Candidate-" + hid_req.Value + "-" + lbl_job_title.Text + "-" + lbl_loc.Text + "/" + FileUpload1.FileName + "-" + hid_vac.Value, "String", "In");
            spParam[4] = obj_db.dbParameter("@person_id", "0", "Int32", "In");
            spParam[5] = obj_db.dbParameter("@tag_name", "RECRUITMENT", "String", "In");
            spParam[6] = obj_db.dbParameter("@ref_id", hid_vac.Value, "String", "In");
            spParam[7] = obj_db.dbParameter("@is_current_profile", "", "String", "In");
            spParam[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Convert.DBNull.ToString(), "Int32", "In");
            spParam[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Convert.DBNull.ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@CREATED_BY", Convert.DBNull.ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@DML_TYPE", "I", "String", "In");
            spParam[12] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            obj_db.ExecuteSP_GetReturnStringVal("SP_DML_hr_attachments", spParam, 12);

        }

        /// <summary>
        /// Accepts only a .docx or .pdf. With no file, FileName is empty, its extension is empty,
        /// and nothing happens.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (string.Equals(Path.GetExtension(FileUpload1.FileName), ".docx", StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetExtension(FileUpload1.FileName), ".pdf", StringComparison.OrdinalIgnoreCase))
            {
                if (FileUpload1.HasFile)
                {
                    // Integer division in whole KB: 524288 bytes gives 512 and passes, 525311
                    // bytes also gives 512 and passes, and 525312 bytes gives 513 and is rejected
                    // with div1 shown.
                    if ((int)FileUpload1.FileContent.Length / 1024 > 512)
                    {
                        div1.Visible = true;
                        return;
                    }
                    // Must run before the file is written, because the file name ends with the
                    // hid_vac id this call sets.
                    DML();
                    string folderPath = HostingEnvironment.MapPath("~/Recruitment/RecruitmentCVs");
                    // Folder per requisition, job title and location. For example, header 7, title
                    // "Clerk" and location "Pune" give "Candidate-7-Clerk-Pune".
                    folderPath = folderPath + "\\Candidate-" + hid_req.Value + "-" + lbl_job_title.Text + "-" + lbl_loc.Text;
                    // The folder is created on first use, and the file is then saved as the
                    // original name followed by "-" and the application id.
                    if (Directory.Exists(folderPath))
                    {
                        FileUpload1.SaveAs(folderPath + "\\" + FileUpload1.FileName.ToString() + "-" + hid_vac.Value);
                    }
                    else if (!Directory.Exists(folderPath))
                    {
                        Directory.CreateDirectory(folderPath);
                        FileUpload1.SaveAs(folderPath + "\\" + FileUpload1.FileName.ToString() + "-" + hid_vac.Value);
                    }
                    // Runs after the file exists on disk, and its stored path matches the one just
                    // written.
                    ATT_DML();
                    // Blocks a second submit until another title click enables saving again.
                    btn_save.Enabled = false; 
                }
            }
        }
    }
}
