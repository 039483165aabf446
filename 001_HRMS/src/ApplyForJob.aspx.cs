/*
 * Takes a job application for the position named in the query string. The first load fills the
 * salary type, currency and city lists, and choosing a city copies that city's state and country
 * ids into hidden fields. On apply, a .docx or .pdf upload has its target folder checked against
 * the recruitment CV folder, then three steps run in order: the application header is written
 * through a stored procedure, the file is saved with the returned application id appended, and an
 * attachment row pointing at the file is written. DML must run before the file is named and before
 * ATT_DML, because both use the id it leaves in hid_vac.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.Hosting;
using System.IO;



namespace HRMS
{
    public partial class ApplyForJob : System.Web.UI.Page
    {

        #region CLASS OBJECT
        /// <summary>
        /// Shared working objects that every helper reassigns before use, so no method relies on
        /// what an earlier one left in them.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // ATT_DML later sends u_id and s_id to the attachment procedure. Response.Redirect
            // with only a URL ends the request, so the rest of the page does not run when either
            // key is missing.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // The lists are filled only on the first request. On postbacks they keep their items
            // and selection through view state.
            if (!IsPostBack)
            {
                Bind_SalaryType(ddl_cr_sal_type);
                Bind_SalaryType(ddl_exp_sal_type);
                if (Request.QueryString["pos"] != null)
                {
                    // The pos value goes through Global.Decrypt before display. The same decrypted
                    // value later forms part of the CV folder name.
                    lbl_header.Text = "Apply For " + Global.Decrypt(Request.QueryString["pos"].ToString());
                }
                
                Bind_Currency(ddl_cur_currency);
                Bind_Currency(ddl_exp_curr);
                Bind_City();
            }
        }

        #region SP Operations


        /// <summary>
        /// Binds currency codes as values and names as text, using the id and desc aliases from the
        /// query. The placeholder with an empty value goes in at index 0 only when rows came back;
        /// with no rows the list is left as it was.
        /// </summary>
        private void Bind_Currency(DropDownList ddl)
        {
            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();

            String strsql = "select CURRENCY_CODE as id,name as [desc] from FND_CURRENCIES";

            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl.DataTextField = "desc";
                ddl.DataValueField = "id";
                ddl.DataSource = ds;
                ddl.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl.Items.Insert(0, li);
            }
        }
        /// <summary>
        /// Same pattern as Bind_Currency, but it always targets ddl_city. Its values are CITY_ID
        /// numbers that GetStateContry later parses.
        /// </summary>
        private void Bind_City()
        {
            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();

            String strsql = "select CITY_ID as id,CITY_NAME as [desc] from SLC_CITY";

            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_city.DataTextField = "desc";
                ddl_city.DataValueField = "id";
                ddl_city.DataSource = ds;
                ddl_city.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_city.Items.Insert(0, li);
            }
        }
        /// <summary>
        /// Binds lookup rows of type SALARY_TYPE. The same helper fills both the current and the
        /// expected salary type lists.
        /// </summary>
        private void Bind_SalaryType(DropDownList ddl)
        {
            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();

            String strsql = "select LOOKUP_CODE as id,MEANING as [desc] from FND_LOOKUP_VALUES where LOOKUP_TYPE='SALARY_TYPE'";

            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl.DataTextField = "desc";
                ddl.DataValueField = "id";
                ddl.DataSource = ds;
                ddl.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl.Items.Insert(0, li);
            }
        }
        private void GetStateContry()
        {
            int cityNo;
            // Only a value that parses as an int is appended to the query text. An empty or
            // non-numeric value returns here and leaves the hidden fields unchanged.
            if (!int.TryParse(ddl_city.SelectedValue, out cityNo))
            {
                return;
            }
            obj_db = new Database();
            ds = new DataSet();

            ds = obj_db.Local_GetDataSet("select STATE_ID,COUNTRY_ID from SLC_CITY where CITY_ID=" + cityNo);
            // If the city has no row, the hidden fields keep their earlier values.
            if (ds.Tables[0].Rows.Count > 0)
            {
                hid_state.Value = ds.Tables[0].Rows[0]["STATE_ID"].ToString();
                hid_country.Value = ds.Tables[0].Rows[0]["COUNTRY_ID"].ToString();
            }

        }

        #region Methods
        private void DML()
        {
            obj_db = new Database();
            spParam = new SqlParameter[27];
            spParam[0] = obj_db.dbParameter("@VACANCY_APPLY_ID", hid_vac.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "1", "Int32", "In");
            spParam[2] = obj_db.dbParameter("@APPLY_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@REQUESITION_HEADER_ID", Global.Decrypt(Request.QueryString["req_id"].ToString()), "Int32", "In");
            spParam[4] = obj_db.dbParameter("@POSITION_ID", Global.Decrypt(Request.QueryString["pos_id"].ToString()), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@SOURCE_TYPE", "JP", "String", "In");
            spParam[6] = obj_db.dbParameter("@PeopleMST", "1", "Int32", "In");
            spParam[7] = obj_db.dbParameter("@CITY_ID", ddl_city.SelectedValue, "Int32", "In");
            spParam[8] = obj_db.dbParameter("@CURRENT_GROSS_SALARY", txt_current_sal.Text, "Int32", "In");
            spParam[9] = obj_db.dbParameter("@CURRENCY_ID", ddl_cur_currency.SelectedValue, "String", "In");
            spParam[10] = obj_db.dbParameter("@EXPECTED_SALARY", txt_exp_salary.Text, "Int32", "In");
            spParam[11] = obj_db.dbParameter("@MESCurrencyID", ddl_exp_curr.SelectedValue, "String", "In");
            spParam[12] = obj_db.dbParameter("@NOTICE_PERIOD", txt_notice_pr.Text, "Int32", "In");
            spParam[13] = obj_db.dbParameter("@ADDITIONAL_INFO", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@STATE_ID", hid_state.Value, "Int32", "In");
            spParam[15] = obj_db.dbParameter("@COUNTRY_ID", hid_country.Value, "Int32", "In");
            spParam[16] = obj_db.dbParameter("@FIRST_NAME", txt_frst_name.Text, "String", "In");
            spParam[17] = obj_db.dbParameter("@MID_NAME", txt_mid_name.Text, "String", "In");
            spParam[18] = obj_db.dbParameter("@LAST_NAME", txt_lst_name.Text, "String", "In");
            spParam[19] = obj_db.dbParameter("@CURRENT_SAL_TYPE", ddl_cr_sal_type.SelectedValue, "String", "In");
            spParam[20] = obj_db.dbParameter("@EXPECTED_SAL_TYPE", ddl_exp_sal_type.SelectedValue, "String", "In");
            spParam[21] = obj_db.dbParameter("@DATE_OF_BIRTH", txt_dob.Text, "DateTime", "In");
            spParam[22] = obj_db.dbParameter("@EMAIL", txt_email.Text, "String", "In");
            spParam[23] = obj_db.dbParameter("@MOBILE_NO", txt_mob.Text, "String", "In");
            spParam[24] = obj_db.dbParameter("@CREATED_BY", "1", "Int32", "In");
            spParam[25] = obj_db.dbParameter("@DML_TYPE", "I", "String", "In");
            // The third argument of ExecuteSP_GetReturnStringVal below is 26, the index of this
            // output parameter, so the two must move together if parameters are added.
            spParam[26] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // The returned string replaces hid_vac.Value. btn_apply_Click appends it to the saved
            // file name, and ATT_DML stores it as @ref_id.
            hid_vac.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_HR_VACANCY_APPLY_HEADER", spParam, 26);
            
        }
        /// <summary>
        /// Records the saved CV as a RECRUITMENT attachment of type CV. The stored path repeats, in
        /// URL form, the folder segments and id suffix used in btn_apply_Click, so the two must
        /// change together. For example, req 5, position Clerk, location 2, upload cv.pdf and id 40
        /// give /Recruitment/RecruitmentCVs/Candidate-5-Clerk-2/cv.pdf-40.
        /// </summary>
        private void ATT_DML()
        {
            obj_db = new Database();
            spParam = new SqlParameter[13];
            ds = new DataSet();
            spParam[0] = obj_db.dbParameter("@att_id", "0", "Int32", "In");
            spParam[1] = obj_db.dbParameter("@att_type", "CV", "String", "In");
            spParam[2] = obj_db.dbParameter("@att_name", "Candidate CV-" + Global.Decrypt(Request.QueryString["pos_id"].ToString()), "String", "In");
            spParam[3] = obj_db.dbParameter("@att_physical_file_path", "/Recruitment/RecruitmentCVs/Candidate-" + Global.Decrypt(Request.QueryString["req_id"].ToString()) + "-" + Global.Decrypt(Request.QueryString["pos"].ToString()) + "-" + Global.Decrypt(Request.QueryString["loc"].ToString()) + "/" +FileUpload1.FileName+"-"+hid_vac.Value, "String", "In");
            spParam[4] = obj_db.dbParameter("@person_id", "", "Int32", "In");
            spParam[5] = obj_db.dbParameter("@tag_name", "RECRUITMENT", "String", "In");
            spParam[6] = obj_db.dbParameter("@ref_id", hid_vac.Value, "String", "In");
            spParam[7] = obj_db.dbParameter("@is_current_profile", "", "String", "In");
            spParam[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@DML_TYPE", "I", "String", "In");
            // Index 12 passed below matches this output parameter; the returned value is not kept.
            spParam[12] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

            obj_db.ExecuteSP_GetReturnStringVal("SP_DML_hr_attachments", spParam, 12);
        }
        #endregion
        #endregion

        protected void ddl_city_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder, so choosing it leaves the hidden state and country as
            // they were.
            if (ddl_city.SelectedIndex > 0)
            {
                GetStateContry();
            }
        }
        /// <summary>
        /// Runs only for a .docx or .pdf upload. Any other name, including no file at all, returns
        /// without a message.
        /// </summary>
        protected void btn_apply_Click(object sender, EventArgs e)
        {
            // The extension check ignores case, so ".PDF" is accepted too.
            if (string.Equals(Path.GetExtension(FileUpload1.FileName), ".docx", StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetExtension(FileUpload1.FileName), ".pdf", StringComparison.OrdinalIgnoreCase))
            {
                if (FileUpload1.FileName != "")
                {
                    // Normalising the base folder with one trailing backslash lets the prefix
                    // checks below compare whole folder names.
                    // the trailing separators go through GetFullPath too, which writes them as the system's ('/' on Mono)
                    string baseDir = Path.GetFullPath(Path.GetFullPath(HostingEnvironment.MapPath("~/Recruitment/RecruitmentCVs")).TrimEnd('\\') + "\\");
                    // loc is the folder for this requisition, position and location, built from
                    // three decrypted query values. GetFullPath resolves it, so any '..' segment
                    // in those values is collapsed before the check below.
                    string loc = Path.GetFullPath(baseDir + "Candidate-" + Global.Decrypt(Request.QueryString["req_id"].ToString()) + "-" + Global.Decrypt(Request.QueryString["pos"].ToString()) + "-" + Global.Decrypt(Request.QueryString["loc"].ToString()));
                    // loc must lie under baseDir and must not be baseDir itself. If the decrypted
                    // parts resolve back to the base folder, the trimmed loc is one character
                    // shorter than baseDir and the length test returns. This check runs before
                    // DML, so a rejected folder writes nothing.
                    if (!(loc.TrimEnd('\\') + "\\").StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || loc.TrimEnd('\\').Length < baseDir.Length)
                    {
                        return;
                    }
                    // Path.GetFileName keeps only the last segment of the uploaded name, dropping
                    // any folder part the client sent.
                    string fileName = Path.GetFileName(FileUpload1.FileName.ToString());

                    // DML must run here: the application id it returns becomes part of the target
                    // name and is needed by ATT_DML.
                    DML();

                    // Example: a loc ending in Candidate-5-Clerk-2, file cv.pdf and id 40 give
                    // …\Candidate-5-Clerk-2\cv.pdf-40. The id suffix keeps two applicants' files
                    // with the same name apart.
                    string target = Path.GetFullPath(loc + "\\" + fileName + "-" + hid_vac.Value);
                    // The target must stay inside loc. Returning here comes after DML has already
                    // inserted the header, so that header gets no file and no attachment row.
                    if (!target.StartsWith(Path.GetFullPath(loc.TrimEnd('\\') + "\\"), StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }

                    // The folder is created on the first application for that requisition,
                    // position and location; later applications save into it.
                    if (System.IO.Directory.Exists(loc))
                    {
                        FileUpload1.SaveAs(target);
                    }
                    else if (!System.IO.Directory.Exists(loc))
                    {
                        System.IO.Directory.CreateDirectory(loc);
                        FileUpload1.SaveAs(target);
                    }

                    // ATT_DML runs only after the file is saved, using the same hid_vac id.
                    ATT_DML();

                    // Disabling the button keeps a second click on this page from inserting
                    // another header and file.
                    btn_apply.Enabled = false;
                    divMessage.Visible = true;
                    lblMessage.Text = "Your Application has been Submited Successfully";
                }
            }
        }
    }
}
