/*
 * Runs a job-application page where a candidate picks a job and a location, saves a contact
 * account, and then adds work-experience and education lines in two editable grids. The hidden
 * field hid_acc carries the account id across postbacks. While it is empty, saving inserts an
 * account, and the id the procedure returns is stored there. After that, saves update the account,
 * and the grid queries and line saves send that id. Each grid line posts a row command that
 * inserts the line when its hidden id is empty and updates it otherwise, then rebinds the grid
 * from the database.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI.HtmlControls;


namespace HRMS.Portal
{
    public partial class OpenJobPortal : System.Web.UI.Page
    {
        #region All Variables

        /// <summary>
        /// obj_db, spParam and ds are recreated at the start of each method that uses them, so no
        /// value carries from one call to the next.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        /// <summary>
        /// Holds the id returned by the latest DMLWrkExp or DMLEducation call; the row handlers
        /// read it straight after that call.
        /// </summary>
        string ret_id;

        #endregion

        #region All Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            // the lists and the profile's grids were bound by nobody: the jobs and locations now at the first load,
            // the grids once the account is saved and after each line
            if (!IsPostBack)
            {
                // Binding only on the first load leaves the dropdowns to view state on postbacks,
                // so the candidate's chosen location is still selected when DML reads
                // ddl_loc.SelectedValue.
                BindJob();
                BindLocation();
            }
        }

        //Bind Candidate Work Experience
        void GetCandidateWorkExpRPT()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@REC_ACCOUNT_ID", hid_acc.Value, "String", "In");
            spParam[1] = obj_db.dbParameter("@CANDIDATE_EXP_ID", "%", "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GET_VALVIVEL_HR_CANDIDATE_EXP_DETAIL", spParam);
            // Appending an empty row gives the repeater a blank entry item, so it is never empty;
            // with two saved lines it shows three items, the last one blank.
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());

            rpt_wrk_exp.DataSource = ds.Tables[0];
            rpt_wrk_exp.DataBind();
        }

        //Bind Candidate Work Experience
        void GetCandidateWorkExp()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            // This query sends the account id from hid_acc as @VACANCY_APPLY_ID, whereas
            // GetCandidateWorkExpRPT sends the same value as @REC_ACCOUNT_ID.
            spParam[0] = obj_db.dbParameter("@VACANCY_APPLY_ID", hid_acc.Value, "String", "In");
            spParam[1] = obj_db.dbParameter("@CANDIDATE_EXP_ID", "%", "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GET_VALVIVEL_HR_CANDIDATE_EXP_DETAIL", spParam);
            // The blank row appended here becomes the entry line whose empty hid_cnd_exp makes
            // GridView2_RowCommand insert rather than update.
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());

            GridView2.DataSource = ds.Tables[0];
            GridView2.DataBind();
        }

        //Bind Candidate Education
        void GetCandidateEdu()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@VACANCY_APPLY_ID", hid_acc.Value, "String", "In");
            spParam[1] = obj_db.dbParameter("@CANDIDATE_EDUCATION_ID", "%", "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GET_VALVIVEL_HR_CANDIDATE_EDUCATION_DETAIL", spParam);
            // Same blank entry row as the experience grid; its empty hid_edu routes the next save
            // to an insert.
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());

            grd_edu.DataSource = ds.Tables[0];
            grd_edu.DataBind();
        }

        //Insert Into or Update Valvivel_rec_account_Info_header
        void DML(string dml_type)
        {
            obj_db = new Database();
            spParam = new SqlParameter[7];
            // On the first save hid_acc is still empty and dml_type is "I".
            spParam[0] = obj_db.dbParameter("@REC_ACCOUNT_ID", hid_acc.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@NAME", txt_fname.Text, "String", "In");
            spParam[2] = obj_db.dbParameter("@EMAIL", txt_email.Text, "String", "In");
            spParam[3] = obj_db.dbParameter("@CELL_NO", txt_mob.Text, "String", "In");
            spParam[4] = obj_db.dbParameter("@LOCATION", ddl_loc.SelectedValue, "String", "In");
            spParam[5] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[6] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // The procedure's output parameter at index 6 comes back as a string and overwrites
            // hid_acc; for example, a first save returning 15 makes hid_acc "15", so the next
            // click sends "U" with 15.
            hid_acc.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_REC_ACCOUNT_INFO_HEADER", spParam, 6);
        }

        //Insert Candidate Exp
        void DMLWrkExp(string dml_type, string id, string title, string company, string city, string frm_date, string to_date, string desc)
        {
            obj_db = new Database();
            spParam = new SqlParameter[10];
            // id is empty for an insert and the line's stored id for an update.
            spParam[0] = obj_db.dbParameter("@CANDIDATE_EXP_ID", id, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@REC_ACCOUNT_ID", hid_acc.Value, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@JOB_TITLE", title, "String", "In");
            spParam[3] = obj_db.dbParameter("@COMPANY_NAME", company, "String", "In");
            spParam[4] = obj_db.dbParameter("@CITY_NAME", city, "String", "In");
            spParam[5] = obj_db.dbParameter("@FROM_DATE", frm_date, "DateTime", "In");
            spParam[6] = obj_db.dbParameter("@TO_DATE", to_date, "DateTime", "In");
            spParam[7] = obj_db.dbParameter("@DESCRIPTION", desc, "String", "In");
            spParam[8] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[9] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
            // Reassigning id only changes the local copy; the result leaves this method through
            // ret_id.
            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_CANDIDATE_EXP_DETAIL", spParam, 9);
            ret_id = id;
        }

        //Insert Candidate Education
        void DMLEducation(string dml_type, string id, string lvl_of_edu, string flD_of_study, string schol, string schol_loc, string frm_date, string to_date)
        {
            obj_db = new Database();
            spParam = new SqlParameter[10];
            spParam[0] = obj_db.dbParameter("@CANDIDATE_EDUCATION_ID", id, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@VACANCY_APPLY_ID", hid_acc.Value, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@LEVEL_OF_EDUCATION", lvl_of_edu, "String", "In");
            spParam[3] = obj_db.dbParameter("@FIELD_OF_STUDY", flD_of_study, "String", "In");
            spParam[4] = obj_db.dbParameter("@SCHOOL", schol, "String", "In");
            spParam[5] = obj_db.dbParameter("@SCHOOL_LOCATION", schol_loc, "String", "In");
            spParam[6] = obj_db.dbParameter("@FROM_DATE", frm_date, "DateTime", "In");
            spParam[7] = obj_db.dbParameter("@TO_DATE", to_date, "DateTime", "In");
            spParam[8] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[9] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
            // As in DMLWrkExp, the output at index 9 reaches the caller only through ret_id.
            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_CANDIDATE_EDUCATION_DETAIL", spParam, 9);
            ret_id = id;
        }

        //Bind Job
        void BindJob()
        {
            obj_db = new Database();
            ds = new DataSet();
            // The id and desc aliases match the DataValueField and DataTextField set below.
            ds = obj_db.Local_GetDataSet("select POSITION_ID as id,NAME as [desc] from PER_POSITIONS");
            // With no rows the list is left unbound and gets no placeholder.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_job.DataTextField = "desc";
                ddl_job.DataValueField = "id";
                ddl_job.DataSource = ds;
                ddl_job.DataBind();
                // The placeholder with an empty value is inserted after DataBind, which replaces
                // the items, so it stays at index 0.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_job.Items.Insert(0, li);
            }
        }
        //Bind Location
        void BindLocation()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select LOCATION_ID as id,DESCRIPTION as [desc] from HR_LOCATIONS");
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

        #endregion

        #region All Events

        protected void btn_sv_Click(object sender, EventArgs e)
        {
            // An empty hid_acc means no account has been saved on this page yet.
            if (hid_acc.Value == "")
            {
                DML("I");
            }
            else
            {
                DML("U");
            }
            // The grids are bound only here and after line saves, so they appear with rows keyed
            // by the account id DML just stored.
            GetCandidateWorkExp();
            GetCandidateEdu();
            divmessage.Visible = true;
            lbl_msg.Text = Global.save_msg;
        }

        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command source is cast to LinkButton, and its NamingContainer is the GridViewRow
            // whose index locates the row's controls.
            int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;

            if (e.CommandName == "gadd")
            {
                string hid = ((HiddenField)GridView2.Rows[index].FindControl("hid_cnd_exp")).Value;
                string title = ((TextBox)GridView2.Rows[index].FindControl("txt_job_title")).Text;
                string cmpnm = ((TextBox)GridView2.Rows[index].FindControl("txt_cmp_nm")).Text;
                string city = ((TextBox)GridView2.Rows[index].FindControl("txt_city")).Text;
                string frmdt = ((TextBox)GridView2.Rows[index].FindControl("txt_frm_dt")).Text;
                string todt = ((TextBox)GridView2.Rows[index].FindControl("txt_to_dt")).Text;
                string desc = ((TextBox)GridView2.Rows[index].FindControl("txt_desc")).Text;

                // An empty hidden id marks the appended blank row, so it is inserted; any row
                // loaded from the database carries an id and is updated.
                if (hid == "")
                {
                    // ret_id is copied into the row's hidden field right after this call, before
                    // the rebind below reloads the grid.
                    DMLWrkExp("I", hid, title, cmpnm, city, frmdt, todt, desc);
                    ((HiddenField)GridView2.Rows[index].FindControl("hid_cnd_exp")).Value = ret_id;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid != "")
                {
                    DMLWrkExp("U", hid, title, cmpnm, city, frmdt, todt, desc);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                // Rebinding reloads the saved lines plus a fresh blank line; after the first
                // insert the grid shows that line and one new empty row.
                GetCandidateWorkExp();
            }
        }

        protected void grd_edu_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Mirrors GridView2_RowCommand, reading the education fields from the row found
            // through the LinkButton's NamingContainer.
            int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;

            if (e.CommandName == "gadd")
            {
                string hid = ((HiddenField)grd_edu.Rows[index].FindControl("hid_edu")).Value;
                string levelofedu = ((TextBox)grd_edu.Rows[index].FindControl("txt_lvl_of_edu")).Text;
                string fldofstudy = ((TextBox)grd_edu.Rows[index].FindControl("txt_fld_of_stdy")).Text;
                string schol = ((TextBox)grd_edu.Rows[index].FindControl("txt_schol")).Text;
                string schol_loc = ((TextBox)grd_edu.Rows[index].FindControl("txt_schol_loc")).Text;
                string frmdt = ((TextBox)grd_edu.Rows[index].FindControl("txt_frm_dt")).Text;
                string todt = ((TextBox)grd_edu.Rows[index].FindControl("txt_to_dt")).Text;

                // An empty hid_edu means the blank entry row, so an insert; otherwise the row's id
                // is updated.
                if (hid == "")
                {
                    DMLEducation("I", hid, levelofedu, fldofstudy, schol, schol_loc, frmdt, todt);
                    ((HiddenField)grd_edu.Rows[index].FindControl("hid_edu")).Value = ret_id;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid != "")
                {
                    DMLEducation("U", hid, levelofedu, fldofstudy, schol, schol_loc, frmdt, todt);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                // Reloads the education lines with a new blank entry row appended.
                GetCandidateEdu();
            }
        }


        protected void lnk_add_Click(object sender, EventArgs e)
        {
            // Fills the rpt_wrk_exp repeater with the saved experience lines plus one blank item,
            // separately from GridView2.
            GetCandidateWorkExpRPT();
        }

        #endregion
    }
}
