/*
 * Provides a Web Forms page that enters and edits one person record in PER_ALL_PEOPLE, along with
 * its extra attribute fields and a set of profile pictures. On the first load it fills every
 * lookup list. When the query string carries an encrypted id, it then loads that person and wires
 * the links to the related assignment, qualification, previous-employer, attachment and contact
 * pages. A save sends every form value through one stored procedure call in insert, update or
 * history mode, and the returned person id is kept in a hidden field so later posts act on that
 * record. Date boxes are shown day-first and switched to year-first only while a save runs.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration.Provider;
using System.Configuration.Assemblies;
using System.Web.Mail;
using System.Net.Mail;

using System.Data.OleDb;
using System.Data;
using System.IO;
using System.Globalization;

namespace HRMS
{
    public partial class PER_ALL_PEOPLE : System.Web.UI.Page
    {
        string PageName = "PER_ALL_PEOPLE.aspx";
        /// <summary>
        /// Replaced with a fresh Database before nearly every query, so no method relies on state
        /// left behind by an earlier call.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        /// <summary>
        /// Shared scratch result set that each lookup, get_all and get_add_fields overwrite, so its
        /// contents only mean something right after the call that filled it.
        /// </summary>
        DataSet ds;
        /// <summary>
        /// System date parsed from Global.GetSysDate in Page_Load on every request, before any
        /// handler runs; btn_update_Click writes it as the end date.
        /// </summary>
        DateTime dt;
        string POUT = "";
        /// <summary>
        /// Holds the placeholder image URL when no current profile picture exists;
        /// btnSave_pic_Click declares a local path of its own that hides this field.
        /// </summary>
        string path = "";
        /// <summary>
        /// Runs on every request. Only the first, non-postback load binds the lists and loads the
        /// record; postbacks keep control values from view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both session values are sent as user and login ids in every save and lookup, so
                // a request lacking either is sent to the login page.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                // The system date arrives as text in exactly yyyy-MM-dd form. Any other shape
                // makes ParseExact throw, and the catch below shows that as an application error.
                dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                if (!IsPostBack)
                {                   
                    // A new record defaults its effective start date to today, in the day-first
                    // form every date box uses on screen.
                    txt_EFFECTIVE_START_DATE.Text = dt.ToString("dd-MM-yyyy");
                    // Starts in new-record mode with Save shown and the modal button hidden;
                    // get_all reverses this when it finds a record.
                    show_hide_modal_btn(false);
                    // The lists are bound before get_all runs, because get_all selects values in
                    // them and a value absent from a bound list makes the selection throw.
                    bind_MaritalStatus();
                    bind_businessGroup();
                    bind_nationality();
                    bind_per_title();
                    bind_per_type();
                    bind_bloodType();
                    bind_Tobacco();
                    bind_benefit_group();

                    string backUrl = "Index.aspx";
                    // Cancel works entirely in the browser by pointing the window at the index
                    // page, so it never posts back.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + backUrl + "'");
                    if (Request.QueryString["id"] != null)
                    {
                        // The query string id is encrypted; Global.Decrypt turns it back into the
                        // person id that every later query and save keys on.
                        hid_PERSON_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());

                        get_all();
                        // When the loaded record has an end date, that text becomes
                        // Global.sysdate. bind_businessGroup has already run on this request, so
                        // only later reads of Global.sysdate see the new value.
                        if (txt_EFFECTIVE_END_DATE.Text != "")
                        {
                            Global.sysdate = txt_EFFECTIVE_END_DATE.Text;
                        }

                    }
                    else if (Request.QueryString["id"] == null)
                    {
                        // No id means a new person. hid_PERSON_ID is still empty here, so the
                        // assignment link carries an encrypted empty id until a save returns a
                        // real id and DML rebuilds the link.
                        btn_assignment.Attributes.Add("onclick", "return document.location.href='PER_ALL_ASSIGNMENTS.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString())+"'");
                        path = "/Images/no_image.jpg";
                        img_profile.Src = path;
                    }
                    // Runs for both new and existing people, so the extra attribute fields are
                    // listed for entry even before the first save.
                    get_add_fields();
                }
            }
            catch (Exception ex)
            {
                // A failure while loading is shown in the error panel instead of an error page;
                // controls filled before the failure keep their values.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// An empty hidden id means nothing has been saved yet, so the record is inserted. DML then
        /// stores the returned id, which turns the next click into an update.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(hid_PERSON_ID.Value))
                {
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_PERSON_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                // DML writes its own message and rethrows; that rethrow is what keeps the success
                // message above from being shown.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
            finally
            {
                // DML switched these boxes to year-first before sending them. This block switches
                // them back for display whether or not the save worked.
                txt_EFFECTIVE_START_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_END_DATE.Text);
                txt_DATE_OF_BIRTH.Text = Global.YMDtoDMY(txt_DATE_OF_BIRTH.Text);
                txt_ORIGINAL_DATE_OF_HIRE.Text = Global.YMDtoDMY(txt_ORIGINAL_DATE_OF_HIRE.Text);
                txt_START_DATE.Text = Global.YMDtoDMY(txt_START_DATE.Text);
                txt_BACKGROUND_DATE_CHECK.Text = Global.YMDtoDMY(txt_BACKGROUND_DATE_CHECK.Text);
            }
        }
        /// <summary>
        /// Closes the current version of the record: the end date becomes today, and DML runs in H
        /// mode, converting that date to year-first along with the rest.
        /// </summary>
        protected void btn_update_Click(object sender, EventArgs e)
        {
            try
            {
                // dt was parsed in Page_Load on this same request, so this is the system date in
                // the day-first form that DML converts.
                txt_EFFECTIVE_END_DATE.Text = dt.ToString("dd-MM-yyyy");
                DML("H");
                divMessage.Visible = true;
                lblMessage.Text = Global.update_msg;
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
            finally
            {
                // Same restore as in btnSave_Click, needed because DML leaves the boxes in
                // year-first form.
                txt_EFFECTIVE_START_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_END_DATE.Text);
                txt_DATE_OF_BIRTH.Text = Global.YMDtoDMY(txt_DATE_OF_BIRTH.Text);
                txt_ORIGINAL_DATE_OF_HIRE.Text = Global.YMDtoDMY(txt_ORIGINAL_DATE_OF_HIRE.Text);
                txt_START_DATE.Text = Global.YMDtoDMY(txt_START_DATE.Text);
                txt_BACKGROUND_DATE_CHECK.Text = Global.YMDtoDMY(txt_BACKGROUND_DATE_CHECK.Text);
            }
        }
        /// <summary>
        /// Person type values "3" and "4" show the applicant panel and hide the employee panel;
        /// every other value, including the empty placeholder, shows the employee panel.
        /// </summary>
        protected void ddl_PERSON_TYPE_ID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddl_PERSON_TYPE_ID.SelectedValue == "3" || ddl_PERSON_TYPE_ID.SelectedValue == "4")
            {
                pnl_emp.Visible = false;
                pnl_app.Visible = true;
            }
            else
            {
                pnl_emp.Visible = true;
                pnl_app.Visible = false;
            }
        }

        /// <summary>
        /// Writes one hr_attachments row for the uploaded profile picture through
        /// SP_DML_hr_attachments, marked as current. Callers clear the old current flag first with
        /// Update_ATT_DML.
        /// </summary>
        private void ATT_DML(string dml_type_att)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[13];
                ds = new DataSet();

                // When called from btnSave_pic_Click, POUT is still empty, so @att_id receives
                // empty text in insert mode.
                spParams[0] = obj_db.dbParameter("@att_id", POUT, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@att_type", "", "Int32", "In");
                spParams[2] = obj_db.dbParameter("@att_name", "", "String", "In");
                // The stored path is a site-relative URL matching the folder btnSave_pic_Click
                // saves into, so get_person_image can put it straight into the img src. For person
                // 7 and face.png it becomes /Images/emp-7/face.png.
                spParams[3] = obj_db.dbParameter("@att_physical_file_path", "/Images/emp-" + hid_PERSON_ID.Value + "/" + Path.GetFileName(FileUpload1.FileName), "String", "In");
                spParams[4] = obj_db.dbParameter("@person_id", hid_PERSON_ID.Value, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@tag_name", "PROFILE_PICTURE", "String", "In");
                spParams[6] = obj_db.dbParameter("@ref_id", hid_PERSON_ID.Value, "String", "In");
                spParams[7] = obj_db.dbParameter("@is_current_profile", "Y", "String", "In");
                spParams[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@DML_TYPE", dml_type_att, "String", "In");
                // Slot 12 is the output parameter; its index is passed to the call below so the
                // returned value comes back into POUT.
                spParams[12] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                POUT = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_hr_attachments", spParams, 12);
            }
            catch (Exception ex)
            {
                // Errors are shown but not rethrown, so btnSave_pic_Click goes on to refresh the
                // image even when no row was written.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Shows the picture flagged current for this person, or the placeholder when no flagged
        /// row exists. It runs after loading and after every picture change.
        /// </summary>
        public void get_person_image()
        {
            try
            {
                obj_db = new Database();
                DataSet ds1 = new DataSet();
                // The hidden id goes through safe_int before it is placed in the query text, so a
                // value that isn't an integer is sent as 0.
                ds1 = obj_db.Local_GetDataSet("select att_physical_file_path from hr_attachments where tag_name ='PROFILE_PICTURE' and is_current_profile='Y' and person_id = '" + safe_int(hid_PERSON_ID.Value) + "'");
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is used; if several rows carried the current flag,
                    // whichever the database returns first is shown.
                    img_profile.Src = ds1.Tables[0].Rows[0]["att_physical_file_path"].ToString();
                }
                else
                {
                    path = "/Images/no_image.jpg";
                    img_profile.Src = path;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Sends the whole form to Sp_DML_PER_ALL_PEOPLE in the mode given by DML_Type (callers
        /// pass I, U or H) and stores the returned person id. It rewrites the date boxes in place
        /// and leaves them year-first, so every caller must switch them back in a finally block.
        /// </summary>
        private void DML(String DML_Type)
        {
            try
            {

                // Converted before the parameters are built, because each parameter reads its
                // box's text at the moment its slot is filled.
                txt_EFFECTIVE_START_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_END_DATE.Text);
                txt_DATE_OF_BIRTH.Text = Global.DMYtoYMD(txt_DATE_OF_BIRTH.Text);
                txt_ORIGINAL_DATE_OF_HIRE.Text = Global.DMYtoYMD(txt_ORIGINAL_DATE_OF_HIRE.Text);
                txt_START_DATE.Text = Global.DMYtoYMD(txt_START_DATE.Text);
                txt_BACKGROUND_DATE_CHECK.Text = Global.DMYtoYMD(txt_BACKGROUND_DATE_CHECK.Text);


                obj_db = new Database();
                // 117 slots, one per procedure parameter; every index from 0 to 116 is filled
                // below.
                spParams = new SqlParameter[117];
                ds = new DataSet();


                // Empty on insert; after the call, the procedure's output replaces it.
                spParams[0] = obj_db.dbParameter("@PERSON_ID", hid_PERSON_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@PERSON_TYPE_ID", ddl_PERSON_TYPE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@EMPLOYEE_NUMBER", txt_EMPLOYEE_NUMBER.Text, "String", "In");
                spParams[6] = obj_db.dbParameter("@TITLE", ddl_TITLE.SelectedValue, "String", "In");
                spParams[7] = obj_db.dbParameter("@FIRST_NAME", txt_FIRST_NAME.Text, "String", "In");
                spParams[8] = obj_db.dbParameter("@MIDDLE_NAMES", txt_MIDDLE_NAMES.Text, "String", "In");
                spParams[9] = obj_db.dbParameter("@LAST_NAME", txt_LAST_NAME.Text, "String", "In");
                // Built here, not taken from a field: first, middle and last names joined by
                // single spaces, so "Ann", an empty middle name and "Lee" give "Ann  Lee" with two
                // spaces.
                spParams[10] = obj_db.dbParameter("@FULL_NAME", txt_FIRST_NAME.Text + " " + txt_MIDDLE_NAMES.Text + " " + txt_LAST_NAME.Text, "String", "In");
                spParams[11] = obj_db.dbParameter("@DATE_OF_BIRTH", txt_DATE_OF_BIRTH.Text, "DateTime", "In");
                spParams[12] = obj_db.dbParameter("@START_DATE", txt_START_DATE.Text, "DateTime", "In");
                spParams[13] = obj_db.dbParameter("@APPLICANT_NUMBER", txt_APPLICANT_NUMBER.Text, "String", "In");
                spParams[14] = obj_db.dbParameter("@SEX", ddl_gender.SelectedValue.ToString(), "String", "In");
                // Checkboxes are stored as Y or N, and get_all reads them back by comparing with
                // Y.
                spParams[15] = obj_db.dbParameter("@BACKGROUND_CHECK_STATUS", chk_BACKGROUND_CHECK_STATUS.Checked ? "Y" : "N", "String", "In");
                spParams[16] = obj_db.dbParameter("@BACKGROUND_DATE_CHECK", txt_BACKGROUND_DATE_CHECK.Text, "DateTime", "In");
                spParams[17] = obj_db.dbParameter("@BLOOD_TYPE", ddl_BLOOD_TYPE.SelectedValue.ToString(), "String", "In");
                // Columns that have no control on this form are sent as DBNull.Value.ToString()
                // text and never take a value from the page.
                spParams[18] = obj_db.dbParameter("@COMMENT_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[19] = obj_db.dbParameter("@CORRESPONDENCE_LANGUAGE", System.DBNull.Value.ToString(), "String", "In");
                spParams[20] = obj_db.dbParameter("@CURRENT_APPLICANT_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[21] = obj_db.dbParameter("@CURRENT_EMP_OR_APL_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[22] = obj_db.dbParameter("@CURRENT_EMPLOYEE_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[23] = obj_db.dbParameter("@DATE_EMPLOYEE_DATA_VERIFIED", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[24] = obj_db.dbParameter("@EMAIL_ADDRESS", txt_EMAIL_ADDRESS.Text, "String", "In");
                spParams[25] = obj_db.dbParameter("@EXPENSE_CHECK_SEND_TO_ADDRESS", System.DBNull.Value.ToString(), "String", "In");
                spParams[26] = obj_db.dbParameter("@FAST_PATH_EMPLOYEE", System.DBNull.Value.ToString(), "String", "In");
                spParams[27] = obj_db.dbParameter("@FTE_CAPACITY", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[28] = obj_db.dbParameter("@HOLD_APPLICANT_DATE_UNTIL", txt_HOLD_APPLICANT_DATE_UNTIL.Text, "DateTime", "In");
                spParams[29] = obj_db.dbParameter("@HONORS", txt_HONORS.Text, "String", "In");
                spParams[30] = obj_db.dbParameter("@INTERNAL_LOCATION", txt_INTERNAL_LOCATION.Text, "String", "In");
                spParams[31] = obj_db.dbParameter("@KNOWN_AS", txt_KNOWN_AS.Text, "String", "In");
                spParams[32] = obj_db.dbParameter("@LAST_MEDICAL_TEST_BY", txt_LAST_MEDICAL_TEST_BY.Text, "String", "In");
                spParams[33] = obj_db.dbParameter("@LAST_MEDICAL_TEST_DATE", txt_LAST_MEDICAL_TEST_DATE.Text, "DateTime", "In");
                spParams[34] = obj_db.dbParameter("@MAILSTOP", txt_MAILSTOP.Text, "String", "In");
                spParams[35] = obj_db.dbParameter("@MARITAL_STATUS", ddl_MARITAL_STATUS.SelectedValue.ToString(), "String", "In");
                spParams[36] = obj_db.dbParameter("@NATIONALITY", ddl_NATIONALITY.SelectedValue, "String", "In");
                spParams[37] = obj_db.dbParameter("@NATIONAL_IDENTIFIER", txt_NATIONAL_IDENTIFIER.Text, "String", "In");
                spParams[38] = obj_db.dbParameter("@OFFICE_NUMBER", txt_OFFICE_NUMBER.Text, "String", "In");
                spParams[39] = obj_db.dbParameter("@ON_MILITARY_SERVICE", System.DBNull.Value.ToString(), "String", "In");
                spParams[40] = obj_db.dbParameter("@ORDER_NAME", System.DBNull.Value.ToString(), "String", "In");
                spParams[41] = obj_db.dbParameter("@PRE_NAME_ADJUNCT", System.DBNull.Value.ToString(), "String", "In");
                spParams[42] = obj_db.dbParameter("@PREVIOUS_LAST_NAME", txt_PREVIOUS_LAST_NAME.Text, "String", "In");
                spParams[43] = obj_db.dbParameter("@PROJECTED_START_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[44] = obj_db.dbParameter("@REHIRE_AUTHORIZOR", System.DBNull.Value.ToString(), "String", "In");
                spParams[45] = obj_db.dbParameter("@REHIRE_REASON", txt_REHIRE_REASON.Text, "String", "In");
                spParams[46] = obj_db.dbParameter("@REHIRE_RECOMMENDATION", chk_REHIRE_RECOMMENDATION.Checked ? "Y" : "N", "String", "In");
                spParams[47] = obj_db.dbParameter("@RESUME_EXISTS", chk_RESUME_EXISTS.Checked ? "Y" : "N", "String", "In");
                spParams[48] = obj_db.dbParameter("@RESUME_LAST_UPDATED", txt_RESUME_LAST_UPDATED.Text, "DateTime", "In");
                spParams[49] = obj_db.dbParameter("@REGISTERED_DISABLED_FLAG", txt_REGISTERED_DISABLED_FLAG.Text, "String", "In");
                spParams[50] = obj_db.dbParameter("@SECOND_PASSPORT_EXISTS", System.DBNull.Value.ToString(), "String", "In");
                spParams[51] = obj_db.dbParameter("@STUDENT_STATUS", System.DBNull.Value.ToString(), "String", "In");
                spParams[52] = obj_db.dbParameter("@SUFFIX", System.DBNull.Value.ToString(), "String", "In");
                spParams[53] = obj_db.dbParameter("@VENDOR_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[54] = obj_db.dbParameter("@WORK_SCHEDULE", System.DBNull.Value.ToString(), "String", "In");
                spParams[55] = obj_db.dbParameter("@WORK_TELEPHONE", System.DBNull.Value.ToString(), "String", "In");
                spParams[56] = obj_db.dbParameter("@COORD_BEN_MED_PLN_NO", txt_COORD_BEN_MED_PLN_NO.Text, "String", "In");
                spParams[57] = obj_db.dbParameter("@COORD_BEN_NO_CVG_FLAG", "", "String", "In");
                spParams[58] = obj_db.dbParameter("@DPDNT_ADOPTION_DATE", txt_DPDNT_ADOPTION_DATE.Text, "DateTime", "In");
                spParams[59] = obj_db.dbParameter("@DPDNT_VLNTRY_SVCE_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[60] = obj_db.dbParameter("@RECEIPT_OF_DEATH_CERT_DATE", txt_RECEIPT_OF_DEATH_CERT_DATE.Text, "DateTime", "In");
                spParams[61] = obj_db.dbParameter("@USES_TOBACCO_FLAG", ddl_USES_TOBACCO_FLAG.SelectedValue, "String", "In");
                spParams[62] = obj_db.dbParameter("@BENEFIT_GROUP_ID", ddl_BENEFIT_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                // The thirty ATTRIBUTE values come from the add_info repeater filled by
                // get_add_fields. A name with no matching row sends empty text, and a lookup
                // failure sends null.
                spParams[63] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[64] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[65] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[66] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[67] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                spParams[68] = obj_db.dbParameter("@ATTRIBUTE6", get_rptr_field_value("ATTRIBUTE6"), "String", "In");
                spParams[69] = obj_db.dbParameter("@ATTRIBUTE7", get_rptr_field_value("ATTRIBUTE7"), "String", "In");
                spParams[70] = obj_db.dbParameter("@ATTRIBUTE8", get_rptr_field_value("ATTRIBUTE8"), "String", "In");
                spParams[71] = obj_db.dbParameter("@ATTRIBUTE9", get_rptr_field_value("ATTRIBUTE9"), "String", "In");
                spParams[72] = obj_db.dbParameter("@ATTRIBUTE10", get_rptr_field_value("ATTRIBUTE10"), "String", "In");
                spParams[73] = obj_db.dbParameter("@ATTRIBUTE11", get_rptr_field_value("ATTRIBUTE11"), "String", "In");
                spParams[74] = obj_db.dbParameter("@ATTRIBUTE12", get_rptr_field_value("ATTRIBUTE12"), "String", "In");
                spParams[75] = obj_db.dbParameter("@ATTRIBUTE13", get_rptr_field_value("ATTRIBUTE13"), "String", "In");
                spParams[76] = obj_db.dbParameter("@ATTRIBUTE14", get_rptr_field_value("ATTRIBUTE14"), "String", "In");
                spParams[77] = obj_db.dbParameter("@ATTRIBUTE15", get_rptr_field_value("ATTRIBUTE15"), "String", "In");
                spParams[78] = obj_db.dbParameter("@ATTRIBUTE16", get_rptr_field_value("ATTRIBUTE16"), "String", "In");
                spParams[79] = obj_db.dbParameter("@ATTRIBUTE17", get_rptr_field_value("ATTRIBUTE17"), "String", "In");
                spParams[80] = obj_db.dbParameter("@ATTRIBUTE18", get_rptr_field_value("ATTRIBUTE18"), "String", "In");
                spParams[81] = obj_db.dbParameter("@ATTRIBUTE19", get_rptr_field_value("ATTRIBUTE19"), "String", "In");
                spParams[82] = obj_db.dbParameter("@ATTRIBUTE20", get_rptr_field_value("ATTRIBUTE20"), "String", "In");
                spParams[83] = obj_db.dbParameter("@ATTRIBUTE21", get_rptr_field_value("ATTRIBUTE21"), "String", "In");
                spParams[84] = obj_db.dbParameter("@ATTRIBUTE22", get_rptr_field_value("ATTRIBUTE22"), "String", "In");
                spParams[85] = obj_db.dbParameter("@ATTRIBUTE23", get_rptr_field_value("ATTRIBUTE23"), "String", "In");
                spParams[86] = obj_db.dbParameter("@ATTRIBUTE24", get_rptr_field_value("ATTRIBUTE24"), "String", "In");
                spParams[87] = obj_db.dbParameter("@ATTRIBUTE25", get_rptr_field_value("ATTRIBUTE25"), "String", "In");
                spParams[88] = obj_db.dbParameter("@ATTRIBUTE26", get_rptr_field_value("ATTRIBUTE26"), "String", "In");
                spParams[89] = obj_db.dbParameter("@ATTRIBUTE27", get_rptr_field_value("ATTRIBUTE27"), "String", "In");
                spParams[90] = obj_db.dbParameter("@ATTRIBUTE28", get_rptr_field_value("ATTRIBUTE28"), "String", "In");
                spParams[91] = obj_db.dbParameter("@ATTRIBUTE29", get_rptr_field_value("ATTRIBUTE29"), "String", "In");
                spParams[92] = obj_db.dbParameter("@ATTRIBUTE30", get_rptr_field_value("ATTRIBUTE30"), "String", "In");
                spParams[93] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[94] = obj_db.dbParameter("@DATE_OF_DEATH", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[95] = obj_db.dbParameter("@ORIGINAL_DATE_OF_HIRE", txt_ORIGINAL_DATE_OF_HIRE.Text, "DateTime", "In");
                spParams[96] = obj_db.dbParameter("@TOWN_OF_BIRTH", txt_TOWN_OF_BIRTH.Text, "String", "In");
                spParams[97] = obj_db.dbParameter("@REGION_OF_BIRTH", txt_REGION_OF_BIRTH.Text, "String", "In");
                spParams[98] = obj_db.dbParameter("@COUNTRY_OF_BIRTH", txt_COUNTRY_OF_BIRTH.Text, "String", "In");
                spParams[99] = obj_db.dbParameter("@GLOBAL_PERSON_ID", System.DBNull.Value.ToString(), "String", "In");
                spParams[100] = obj_db.dbParameter("@COORD_BEN_MED_PL_NAME", System.DBNull.Value.ToString(), "String", "In");
                spParams[101] = obj_db.dbParameter("@COORD_BEN_MED_INSR_CRR_NAME", System.DBNull.Value.ToString(), "String", "In");
                spParams[102] = obj_db.dbParameter("@COORD_BEN_MED_INSR_CRR_IDENT", System.DBNull.Value.ToString(), "String", "In");
                spParams[103] = obj_db.dbParameter("@COORD_BEN_MED_EXT_ER", System.DBNull.Value.ToString(), "String", "In");
                spParams[104] = obj_db.dbParameter("@COORD_BEN_MED_CVG_STRT_DT", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[105] = obj_db.dbParameter("@COORD_BEN_MED_CVG_END_DT", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[106] = obj_db.dbParameter("@PARTY_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[107] = obj_db.dbParameter("@NPW_NUMBER", System.DBNull.Value.ToString(), "String", "In");
                spParams[108] = obj_db.dbParameter("@CURRENT_NPW_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[109] = obj_db.dbParameter("@GLOBAL_NAME", System.DBNull.Value.ToString(), "String", "In");
                spParams[110] = obj_db.dbParameter("@LOCAL_NAME", System.DBNull.Value.ToString(), "String", "In");
                spParams[111] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[112] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[113] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // The mode is passed with type "char", while the attachment procedure receives its
                // mode as "String".
                spParams[114] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                // Slot 115 is the output; the call below receives this index and returns that
                // value as its result.
                spParams[115] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // A final input slot after the output, carrying the system date as text.
                spParams[116] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

                // The returned value replaces the hidden id even on update, so whatever the
                // procedure outputs is the id the next save uses.
                hid_PERSON_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_ALL_PEOPLE", spParams, 115);
                // The links are rebuilt only when an id came back. After a first insert this is
                // what gives them the new person's id, which Page_Load had left empty.
                if (hid_PERSON_ID.Value != "")
                {
                    btn_assignment.Attributes.Add("onclick", "return document.location.href='PER_ALL_ASSIGNMENTS.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");
                    aQual.Attributes.Add("onclick", "return document.location.href='Per_Qualification_Index.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");
                    aPreEmp.Attributes.Add("onclick", "return document.location.href='Per_previous_employer_Index.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");
                    att.Attributes.Add("onclick", "return document.location.href='attachment_Index.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");
                    // Besides the ids, the contact link also carries the person's first and last
                    // name, encrypted.
                    acontact.Attributes.Add("onclick", "return document.location.href='contactIndex.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "&emp=" + Global.Encrypt(txt_FIRST_NAME.Text + " " + txt_LAST_NAME.Text) + "'");

                }
            }
            catch (Exception ex)
            {
                // The message is shown here and the exception rethrown, so the calling handler
                // skips its success message while its finally block still restores the dates.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                throw;
            }
        }
        /// <summary>
        /// Finds the add_info item whose hid_field_name value equals field and returns that item's
        /// txt_r_value text. Each call scans from the first item and the first match wins, so DML's
        /// thirty calls make thirty scans.
        /// </summary>
        private string get_rptr_field_value(string field)
        {
            try
            {
                string val = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)(add_info.Items[i].FindControl("hid_field_name"))).Value==field)
                    {
                        val = ((TextBox)(add_info.Items[i].FindControl("txt_r_value"))).Text;
                        return val;
                    }
                }
                    // No item matched, so the attribute is saved as empty text.
                    return val;
            }
            catch (Exception ex)
            {
                // On failure the error text goes to the label and null is returned, which DML
                // passes on as the parameter value.
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Returns the value re-rendered from an int parse, or "0" when it doesn't parse. "42" and
        /// " +42 " both give "42", since int.TryParse allows a sign and surrounding whitespace,
        /// while "", "4x" and "99999999999" (out of Int32 range) give "0". Person and attachment
        /// ids placed in query text on this page pass through it.
        /// </summary>
        private string safe_int(string value)
        {
            int id;
            return int.TryParse(value, out id) ? id.ToString() : "0";
        }
        /// <summary>
        /// Accepts a file name only if its extension is among those GDI+ lists for its installed
        /// image decoders, compared without regard to case.
        /// </summary>
        private bool is_image_file(string fileName)
        {
            string ext = Path.GetExtension(fileName);
            // A name with no extension, such as "photo", is refused before the codecs are
            // consulted.
            if (string.IsNullOrEmpty(ext))
            {
                return false;
            }
            foreach (System.Drawing.Imaging.ImageCodecInfo codec in System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders())
            {
                // A codec lists patterns like "*.JPG;*.JPEG". Trimming spaces and the leading star
                // gives ".JPG" and ".JPEG", which compare directly with Path.GetExtension; a null
                // list becomes one empty pattern that matches no extension.
                foreach (string pattern in (codec.FilenameExtension ?? "").Split(';'))
                {
                    if (string.Equals(pattern.Trim().TrimStart('*'), ext, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// True only when folder lies strictly below baseFolder once both are made absolute. Each
        /// path ends with exactly one separator, so a sibling such as Images2 cannot pass as a
        /// prefix of Images.
        /// </summary>
        private bool is_inside_folder(string folder, string baseFolder)
        {
            // the separator of the machine the path was made on ('\\' becomes '/' where MONO_IOMAP maps paths)
            string root = Path.GetFullPath(baseFolder).TrimEnd('\\', Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(folder).TrimEnd('\\', Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // With root ending in Images and a separator, a path ending in Images\emp-7 passes,
            // Images itself fails the length test, and Images\..\bin resolves outside the root and
            // fails the prefix test.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }
        /// <summary>
        /// Clears the current flag on every profile picture of this person. Callers run it before
        /// inserting or flagging a new picture, so at most the one they then set stays current.
        /// </summary>
        private void Update_ATT_DML()
        {
            obj_db = new Database();
            ds = new DataSet();
            obj_db.ExecuteNonQuery("update hr_attachments set is_current_profile = 'N' where tag_name='PROFILE_PICTURE' and person_id=" + safe_int(hid_PERSON_ID.Value));
        }

        /// <summary>
        /// Loads the person's row for the system date through SP_GET_PER_ALL_PEOPLE and copies each
        /// column into its control. When no row comes back, the form stays in new-record mode with
        /// Save visible.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[3];

                spParams[0] = obj_db.dbParameter("@PERSON_ID", hid_PERSON_ID.Value.ToString(), "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_ALL_PEOPLE", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // A found record switches the page to edit mode: Save is hidden and the modal
                    // button is shown instead.
                    show_hide_modal_btn(true);
                    // Each SelectedValue assignment needs its list already bound with that value.
                    // An unmatched value throws, the catch shows the message, and every field
                    // after it stays unfilled.
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    ddl_PERSON_TYPE_ID.SelectedValue = ds.Tables[0].Rows[0]["PERSON_TYPE_ID"].ToString();
                    txt_EMPLOYEE_NUMBER.Text = ds.Tables[0].Rows[0]["EMPLOYEE_NUMBER"].ToString();
                    ddl_TITLE.SelectedValue = ds.Tables[0].Rows[0]["TITLE"].ToString();
                    txt_FIRST_NAME.Text = ds.Tables[0].Rows[0]["FIRST_NAME"].ToString();
                    txt_MIDDLE_NAMES.Text = ds.Tables[0].Rows[0]["MIDDLE_NAMES"].ToString();
                    txt_LAST_NAME.Text = ds.Tables[0].Rows[0]["LAST_NAME"].ToString();

                    txt_DATE_OF_BIRTH.Text = ds.Tables[0].Rows[0]["DATE_OF_BIRTH"].ToString();
                    // Age comes only from the procedure's result; DML never sends it back.
                    txt_age.Text = ds.Tables[0].Rows[0]["Age"].ToString();
                    txt_START_DATE.Text = ds.Tables[0].Rows[0]["START_DATE"].ToString();
                    txt_APPLICANT_NUMBER.Text = ds.Tables[0].Rows[0]["APPLICANT_NUMBER"].ToString();
                    ddl_gender.SelectedValue = ds.Tables[0].Rows[0]["SEX"].ToString();
                    txt_BACKGROUND_DATE_CHECK.Text = ds.Tables[0].Rows[0]["BACKGROUND_DATE_CHECK"].ToString();
                    ddl_BLOOD_TYPE.SelectedValue = ds.Tables[0].Rows[0]["BLOOD_TYPE"].ToString();
                    txt_EMAIL_ADDRESS.Text = ds.Tables[0].Rows[0]["EMAIL_ADDRESS"].ToString();
                    txt_HOLD_APPLICANT_DATE_UNTIL.Text = ds.Tables[0].Rows[0]["HOLD_APPLICANT_DATE_UNTIL"].ToString();
                    txt_HONORS.Text = ds.Tables[0].Rows[0]["HONORS"].ToString();
                    txt_INTERNAL_LOCATION.Text = ds.Tables[0].Rows[0]["INTERNAL_LOCATION"].ToString();
                    txt_KNOWN_AS.Text = ds.Tables[0].Rows[0]["KNOWN_AS"].ToString();
                    txt_LAST_MEDICAL_TEST_BY.Text = ds.Tables[0].Rows[0]["LAST_MEDICAL_TEST_BY"].ToString();
                    txt_LAST_MEDICAL_TEST_DATE.Text = ds.Tables[0].Rows[0]["LAST_MEDICAL_TEST_DATE"].ToString();
                    txt_MAILSTOP.Text = ds.Tables[0].Rows[0]["MAILSTOP"].ToString();
                    ddl_MARITAL_STATUS.SelectedValue = ds.Tables[0].Rows[0]["MARITAL_STATUS"].ToString();
                    ddl_NATIONALITY.SelectedValue = ds.Tables[0].Rows[0]["NATIONALITY"].ToString();
                    txt_NATIONAL_IDENTIFIER.Text = ds.Tables[0].Rows[0]["NATIONAL_IDENTIFIER"].ToString();
                    txt_OFFICE_NUMBER.Text = ds.Tables[0].Rows[0]["OFFICE_NUMBER"].ToString();
                    txt_PREVIOUS_LAST_NAME.Text = ds.Tables[0].Rows[0]["PREVIOUS_LAST_NAME"].ToString();
                    txt_REHIRE_REASON.Text = ds.Tables[0].Rows[0]["REHIRE_REASON"].ToString();
                    // Only the exact text Y checks the box; any other value, including an empty
                    // one, leaves it clear.
                    chk_REHIRE_RECOMMENDATION.Checked = ds.Tables[0].Rows[0]["REHIRE_RECOMMENDATION"].ToString() == "Y" ? true : false;
                    chk_RESUME_EXISTS.Checked = ds.Tables[0].Rows[0]["RESUME_EXISTS"].ToString() == "Y" ? true : false;
                    txt_RESUME_LAST_UPDATED.Text = ds.Tables[0].Rows[0]["RESUME_LAST_UPDATED"].ToString();
                    txt_REGISTERED_DISABLED_FLAG.Text = ds.Tables[0].Rows[0]["REGISTERED_DISABLED_FLAG"].ToString();
                    txt_COORD_BEN_MED_PLN_NO.Text = ds.Tables[0].Rows[0]["COORD_BEN_MED_PLN_NO"].ToString();
                    txt_DPDNT_ADOPTION_DATE.Text = ds.Tables[0].Rows[0]["DPDNT_ADOPTION_DATE"].ToString();
                    txt_RECEIPT_OF_DEATH_CERT_DATE.Text = ds.Tables[0].Rows[0]["RECEIPT_OF_DEATH_CERT_DATE"].ToString();
                    ddl_USES_TOBACCO_FLAG.SelectedValue = ds.Tables[0].Rows[0]["USES_TOBACCO_FLAG"].ToString();
                    txt_ORIGINAL_DATE_OF_HIRE.Text = ds.Tables[0].Rows[0]["ORIGINAL_DATE_OF_HIRE"].ToString();
                    txt_TOWN_OF_BIRTH.Text = ds.Tables[0].Rows[0]["TOWN_OF_BIRTH"].ToString();
                    txt_REGION_OF_BIRTH.Text = ds.Tables[0].Rows[0]["REGION_OF_BIRTH"].ToString();
                    txt_COUNTRY_OF_BIRTH.Text = ds.Tables[0].Rows[0]["COUNTRY_OF_BIRTH"].ToString();
                    // The effective dates are copied as the result renders them to text, and
                    // Page_Load then reads the end date from this box.
                    txt_EFFECTIVE_START_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txt_EFFECTIVE_END_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                    ddl_BENEFIT_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BENEFIT_GROUP_ID"].ToString();
                    // An empty ASSIGNMENT_ID means the person has no assignment yet, so the link
                    // omits a_id and the assignment page opens without one.
                    string assignment_id = ds.Tables[0].Rows[0]["ASSIGNMENT_ID"].ToString();
                    if (assignment_id != "")
                    {
                        btn_assignment.Attributes.Add("onclick", "return document.location.href='PER_ALL_ASSIGNMENTS.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "&a_id=" + Global.Encrypt(assignment_id) + "'");
                    }
                    else
                    {
                        btn_assignment.Attributes.Add("onclick", "return document.location.href='PER_ALL_ASSIGNMENTS.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");
                    }
                    // Picture state is loaded only here, on the first load of an existing person,
                    // and again after each picture change.
                    get_person_image();
                    BindImages();
                    aQual.Attributes.Add("onclick", "return document.location.href='Per_Qualification_Index.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");
                    aPreEmp.Attributes.Add("onclick", "return document.location.href='Per_previous_employer_Index.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");
                    att.Attributes.Add("onclick", "return document.location.href='attachment_Index.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "'");
                    acontact.Attributes.Add("onclick", "return document.location.href='contactIndex.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()) + "&emp=" + Global.Encrypt(txt_FIRST_NAME.Text + " " + txt_LAST_NAME.Text) + "'");

                }

            }
            catch(Exception ex)
            {
                // A failure leaves the page partly filled and, if it came before
                // show_hide_modal_btn, still in new-record mode.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Builds the list of extra attribute fields for PER_ALL_PEOPLE and fills each one with
        /// this person's current value. SP_BIND_ADD_FIELD returns one row per field with COL_NAME
        /// and a value column. Each column is read by its own scalar query, and the rows are bound
        /// to add_info, which DML reads back by field name.
        /// </summary>
        private void get_add_fields()
        {
            try
            {
                string query = "";
                string table = "PER_ALL_PEOPLE";
                // With no person yet, the filter asks for PERSON_ID '0', so the fields are still
                // listed for entry.
                string where = " WHERE PERSON_ID = '0'";
                // For an existing person, only the version whose effective range covers the system
                // date is read. A missing end date counts as a hundred years after today, so an
                // open-ended version qualifies once its start date has passed.
                if(hid_PERSON_ID.Value!="")
                {
                    where=" WHERE PERSON_ID = '"+safe_int(hid_PERSON_ID.Value)+"' AND '" + Global.GetSysDate() + "' BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";
                }
                obj_db = new Database();
                spParams = new SqlParameter[2];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                spParams[1] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);

                foreach (DataRow dr_itr in ds.Tables[0].Rows)
                {
                    // The column name from the result is placed into the SELECT: COL_NAME
                    // ATTRIBUTE3 gives SELECT ATTRIBUTE3 as col_value FROM PER_ALL_PEOPLE,
                    // followed by the filter.
                    query = "SELECT " + dr_itr["COL_NAME"].ToString() + " as col_value FROM " + table + where;
                    // The scalar result is written into the row's value column before the table is
                    // bound.
                    dr_itr["value"] = obj_db.ExecuteScalar(query);
                }

                // With no fields defined, the repeater isn't bound; get_rptr_field_value then
                // finds no items and returns empty text for every attribute.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }
                // Both shared fields are cleared after use; every other method assigns them anew
                // before reading.
                obj_db = null;
                ds = null;
            }
            catch (Exception ex)
            {
                // Errors here only fill the label, and the rest of the first load carries on.
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Fills the person type list from lookup SL_PER_TYPE through SP_BIND_LOOKUP_DTL, using the
        /// id and desc columns. The other lookup binders follow the same pattern with their own
        /// lookup type.
        /// </summary>
        private void bind_per_type()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];

                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "SL_PER_TYPE", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_PERSON_TYPE_ID.DataValueField = "id";
                    ddl_PERSON_TYPE_ID.DataTextField = "desc";
                    ddl_PERSON_TYPE_ID.DataSource = ds.Tables[0];
                    ddl_PERSON_TYPE_ID.DataBind();
                    // The placeholder is inserted after DataBind, because binding replaces the
                    // items. Its empty value is what the type change handler treats as employee.
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_PERSON_TYPE_ID.Items.Insert(0, li);
                }
                else {
                    // When the lookup is empty, the list holds only this item, and its empty value
                    // is what a save would send.
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_PERSON_TYPE_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Unlike the other lists, no placeholder is added, so the first title returned is selected
        /// by default on a new record.
        /// </summary>
        private void bind_per_title()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];

                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PER_TITLE", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_TITLE.DataValueField = "id";
                    ddl_TITLE.DataTextField = "desc";
                    ddl_TITLE.DataSource = ds.Tables[0];
                    ddl_TITLE.DataBind();
                }
                else {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_TITLE.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Lookup NATION_LS. The placeholder is added after binding, so the list starts with
        /// nothing chosen.
        /// </summary>
        private void bind_nationality()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];

                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "NATION_LS", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_NATIONALITY.DataValueField = "id";
                    ddl_NATIONALITY.DataTextField = "desc";
                    ddl_NATIONALITY.DataSource = ds.Tables[0];
                    ddl_NATIONALITY.DataBind();

                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_NATIONALITY.Items.Insert(0, li);


                }
                else {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_NATIONALITY.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Lookup BLOOD_TYPE, following the same pattern as bind_per_type.
        /// </summary>
        private void bind_bloodType()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];

                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "BLOOD_TYPE", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BLOOD_TYPE.DataValueField = "id";
                    ddl_BLOOD_TYPE.DataTextField = "desc";
                    ddl_BLOOD_TYPE.DataSource = ds.Tables[0];
                    ddl_BLOOD_TYPE.DataBind();

                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_BLOOD_TYPE.Items.Insert(0, li);


                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_BLOOD_TYPE.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Lookup TOBACCO; the selected id is sent as USES_TOBACCO_FLAG.
        /// </summary>
        private void bind_Tobacco()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];

                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "TOBACCO", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_USES_TOBACCO_FLAG.DataValueField = "id";
                    ddl_USES_TOBACCO_FLAG.DataTextField = "desc";
                    ddl_USES_TOBACCO_FLAG.DataSource = ds.Tables[0];
                    ddl_USES_TOBACCO_FLAG.DataBind();

                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_USES_TOBACCO_FLAG.Items.Insert(0, li);


                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_USES_TOBACCO_FLAG.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Lookup BENEFIT_GRP. Its id is sent as the Int32 BENEFIT_GROUP_ID, so the placeholder's
        /// empty value is what goes when nothing is chosen.
        /// </summary>
        private void bind_benefit_group()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];

                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "BENEFIT_GRP", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BENEFIT_GROUP_ID.DataValueField = "id";
                    ddl_BENEFIT_GROUP_ID.DataTextField = "desc";
                    ddl_BENEFIT_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BENEFIT_GROUP_ID.DataBind();

                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_BENEFIT_GROUP_ID.Items.Insert(0, li);


                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_BENEFIT_GROUP_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Lists only the business groups that FN_GET_BG_USERS returns for the logged-in user and
        /// Global.sysdate, read through a plain SELECT rather than the lookup procedure.
        /// </summary>
        private void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();
                // On the first load this runs before get_all, so it sees Global.sysdate as it
                // stood before this request changed it.
                string query = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','"+ Global.sysdate +"')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(query);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, li);

                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Lookup MARITAL_STATUS, following the same pattern as bind_per_type.
        /// </summary>
        private void bind_MaritalStatus()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];

                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "MARITAL_STATUS", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_MARITAL_STATUS.DataValueField = "id";
                    ddl_MARITAL_STATUS.DataTextField = "desc";
                    ddl_MARITAL_STATUS.DataSource = ds.Tables[0];
                    ddl_MARITAL_STATUS.DataBind();

                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_MARITAL_STATUS.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_MARITAL_STATUS.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Keeps the two buttons mutually exclusive: true shows btn_modal_popup and hides btnSave,
        /// and false does the reverse.
        /// </summary>
        private void show_hide_modal_btn(bool show_hide)
        {
            btn_modal_popup.Visible = show_hide;
            btnSave.Visible = !show_hide;
        }
        /// <summary>
        /// The other related pages are reached through links built in the browser, but the address
        /// page opens by a server redirect carrying the same encrypted person and business group
        /// ids.
        /// </summary>
        protected void btn_address_Click(object sender, EventArgs e)
        {
            Response.Redirect("address_Index.aspx?p_id=" + Global.Encrypt(hid_PERSON_ID.Value.ToString()) + "&bg_id=" + Global.Encrypt(ddl_BUSINESS_GROUP_ID.SelectedValue.ToString()));
        }
        protected void btn_others_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Saves an uploaded picture under Images/emp-&lt;person id&gt;, creating that folder on
        /// the first upload, then records it as the current profile picture. Nothing happens unless
        /// a file was posted, the folder resolves under Images, and the extension belongs to an
        /// installed image decoder.
        /// </summary>
        protected void btnSave_pic_Click(object sender, EventArgs e)
        {
            string path = System.Web.Hosting.HostingEnvironment.MapPath("~/Images");
            string imagesRoot = path;
            // The person folder is built with a backslash, and is_inside_folder then checks the
            // resolved path against imagesRoot.
            path = path + "\\emp-" + hid_PERSON_ID.Value;
            // Only the file name part is kept, so any folder the browser sent with it is dropped
            // before the file is saved.
            string fileName = Path.GetFileName(FileUpload1.FileName.ToString());

            if (FileUpload1.HasFile && is_inside_folder(path, imagesRoot) && is_image_file(fileName))
            {
                if (Directory.Exists(path))
                {
                    // The file is written before the database row, so the path recorded next
                    // points at a file already on disk.
                    FileUpload1.SaveAs(path + "\\" + fileName);

                    // POUT is assigned only by ATT_DML, so it is empty whenever this line is
                    // reached. The three steps always run: clear the old flags, insert the new row
                    // flagged current, then refresh the image.
                    if (POUT == "")
                    {
                        Update_ATT_DML();
                        ATT_DML("I");
                        get_person_image();
                    }

                }
                else if (!Directory.Exists(path))
                {
                    // First upload for this person: the folder is created before saving into it,
                    // and the same three database steps follow.
                    Directory.CreateDirectory(path);
                    FileUpload1.SaveAs(path + "\\" + fileName);
                    if (POUT == "")
                    {
                        Update_ATT_DML();
                        ATT_DML("I");
                        get_person_image();
                    }
                }
            }
        }
        /// <summary>
        /// Makes the clicked picture the current one. The att_id comes from the hid_id field in the
        /// same repeater item as the clicked link button.
        /// </summary>
        protected void btn_img_update_Click(object sender, EventArgs e)
        {
            string att_id = ((HiddenField)(((LinkButton)sender).Parent.FindControl("hid_id"))).Value.ToString();
            // All flags are cleared first and then one is set, leaving a single current row; the
            // reverse order would clear the row just chosen.
            Update_ATT_DML();
            obj_db = new Database();
            ds = new DataSet();
            obj_db.ExecuteNonQuery("update hr_attachments set is_current_profile='Y' where person_id=" + safe_int(hid_PERSON_ID.Value) + "and tag_name='PROFILE_PICTURE' and att_id=" + safe_int(att_id) + " ");
            get_person_image();
        }
        /// <summary>
        /// Deletes the clicked picture's row for this person. If it was the current one,
        /// get_person_image falls back to the placeholder image.
        /// </summary>
        protected void btn_img_dlt_Click(object sender, EventArgs e)
        {
            string att_id = ((HiddenField)(((LinkButton)sender).Parent.FindControl("hid_id"))).Value.ToString();
            obj_db = new Database();
            ds = new DataSet();
            obj_db.ExecuteNonQuery("delete from hr_attachments where person_id=" + safe_int(hid_PERSON_ID.Value) + "and att_id=" + safe_int(att_id));
            get_person_image();
        }
        /// <summary>
        /// Binds every profile picture row of this person, current or not, to the rept repeater;
        /// when there are none, rept is left unbound.
        /// </summary>
        private void BindImages()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select att_id,att_physical_file_path from hr_attachments where tag_name='PROFILE_PICTURE' and person_id=" + safe_int(hid_PERSON_ID.Value));
            if (ds.Tables[0].Rows.Count > 0)
            {
                rept.DataSource = ds;
                rept.DataBind();
            }
        }
    }
}
