/*
 * Lists final candidates in a grid and, per row, saves offer dates, prints an offer letter PDF, or
 * creates an employee record. Page_Load redirects to the login page when either session id is
 * missing, and binds the grid only on the first request. Each row action finds the clicked row's
 * controls through the button's NamingContainer, then rebinds the grid so the shown values match
 * the database. DML and DML_CreateEmployee each fill a complete parameter array for one stored
 * procedure and name the output parameter by its array index. Both take the audit columns from
 * Session "u_id" and "s_id".
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Microsoft.Reporting.WebForms;
using System.Web.Hosting;
namespace HRMS
{
    public partial class FinalCandidates : System.Web.UI.Page
    {
        /// <summary>
        /// The page instance lives for one request, and each method that uses this field assigns a
        /// new Database first, so no Database object carries over between calls.
        /// </summary>
        Database Obj_db;
        /// <summary>
        /// Rebuilt at the exact size each procedure needs, and every slot from 0 to Length-1 is
        /// assigned before the call.
        /// </summary>
        SqlParameter[] SpParams;
        DataSet ds;
        String vacancyApplyDtlId = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Response.Redirect with only a URL ends the response, so a request without both
                // session keys never reaches the grid binding below.
                Response.Redirect("/Login1.aspx");
            }

            // Bound only on the first load; on postbacks the grid comes back from view state, so
            // row controls keep what the user typed until a handler rebinds.
            if (!IsPostBack)
            {
                GetFinalCandidate();
            }
        }

        /// <summary>
        /// Saves one final-candidate row through SP_DML_VALVIVEL_HR_FINAL_CANDIDATES;
        /// GridView2_RowCommand chooses dmltype "I" or "U", and the three dates arrive as the raw
        /// text of the row's boxes.
        /// </summary>
        private void DML(String dmltype, String candidate_id, String vacancy_apply_id, String positionID, String offer_date, String offer_acp_date, String status, String doj)
        {
            // Every date goes through Global.DMYtoYMD before it is bound as a DateTime parameter,
            // so the row text boxes must hold the format that method expects.
            offer_date = Global.DMYtoYMD(offer_date);
            doj = Global.DMYtoYMD(doj);
            offer_acp_date = Global.DMYtoYMD(offer_acp_date);
            Obj_db = new Database();
            // Twelve slots, 0 to 11; @DATE_OF_JOINING is assigned out of order into the last slot,
            // and the order matters only for the output index passed at the end.
            SpParams = new SqlParameter[12];
            SpParams[0] = Obj_db.dbParameter("@CANDIDATE_ID", candidate_id, "Int32", "In");
            SpParams[1] = Obj_db.dbParameter("@VACANCY_APPLY_ID", vacancy_apply_id, "Int32", "In");
            SpParams[2] = Obj_db.dbParameter("@POSITION_ID", positionID, "Int32", "In");
            SpParams[3] = Obj_db.dbParameter("@OFFER_DATE", offer_date, "DateTime", "In");
            SpParams[4] = Obj_db.dbParameter("@OFFER_ACCEPTANCE_DATE", offer_acp_date, "DateTime", "In");
            SpParams[11] = Obj_db.dbParameter("@DATE_OF_JOINING", doj, "DateTime", "In");
            SpParams[5] = Obj_db.dbParameter("@STATUS", status, "String", "In");
            // Creator and last updater both come from Session "u_id", read here again after the
            // Page_Load check.
            SpParams[6] = Obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[7] = Obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            SpParams[8] = Obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[9] = Obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
            SpParams[10] = Obj_db.dbParameter("@DML", dmltype, "String", "In");
            // The third argument, 9, is the array index of @P_OUT, the only Out parameter in this
            // array.
            candidate_id = Obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_FINAL_CANDIDATES", SpParams, 9);
        }

        /// <summary>
        /// Creates a person record through Sp_DML_PER_ALL_PEOPLE from the few candidate fields a
        /// grid row carries; every other parameter gets a fixed default of "0", "", "N" or
        /// DBNull.Value.ToString().
        /// </summary>
        private void DML_CreateEmployee(String DML_Type, String StartDate, String BusinessGrp, String FirstName, String LastName, String DOB, String Email,String nationality)
        {
            // The start date is the row's date of joining and feeds both @EFFECTIVE_START_DATE and
            // @START_DATE.
            StartDate = Global.DMYtoYMD(StartDate);
            DOB = Global.DMYtoYMD(DOB);
            Obj_db = new Database();
            // 117 slots, 0 to 116. Adding a procedure parameter means growing this size and
            // keeping the output index in the final call in step with the slot of @POUT.
            SpParams = new SqlParameter[117];
            ds = new DataSet();
            SpParams[0] = Obj_db.dbParameter("@PERSON_ID", "0", "Int32", "In");
            SpParams[1] = Obj_db.dbParameter("@EFFECTIVE_START_DATE", StartDate, "DateTime", "In");
            SpParams[2] = Obj_db.dbParameter("@EFFECTIVE_END_DATE", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[3] = Obj_db.dbParameter("@BUSINESS_GROUP_ID", BusinessGrp, "Int32", "In");
            SpParams[4] = Obj_db.dbParameter("@PERSON_TYPE_ID", "0", "Int32", "In");
            SpParams[5] = Obj_db.dbParameter("@EMPLOYEE_NUMBER", "", "String", "In");
            SpParams[6] = Obj_db.dbParameter("@TITLE", "", "String", "In");
            SpParams[7] = Obj_db.dbParameter("@FIRST_NAME", FirstName, "String", "In");
            SpParams[8] = Obj_db.dbParameter("@MIDDLE_NAMES", "", "String", "In");
            SpParams[9] = Obj_db.dbParameter("@LAST_NAME", LastName, "String", "In");
            // Full name is first and last name joined by one space character, e.g. "A" and "B"
            // give "A B".
            SpParams[10] = Obj_db.dbParameter("@FULL_NAME", FirstName + ' ' + LastName, "String", "In");
            SpParams[11] = Obj_db.dbParameter("@DATE_OF_BIRTH", DOB, "DateTime", "In");
            SpParams[12] = Obj_db.dbParameter("@START_DATE", StartDate, "DateTime", "In");
            SpParams[13] = Obj_db.dbParameter("@APPLICANT_NUMBER", "", "String", "In");
            SpParams[14] = Obj_db.dbParameter("@SEX", "", "String", "In");
            SpParams[15] = Obj_db.dbParameter("@BACKGROUND_CHECK_STATUS", "N", "String", "In");
            SpParams[16] = Obj_db.dbParameter("@BACKGROUND_DATE_CHECK", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[17] = Obj_db.dbParameter("@BLOOD_TYPE", "", "String", "In");
            SpParams[18] = Obj_db.dbParameter("@COMMENT_ID", "0", "Int32", "In");
            SpParams[19] = Obj_db.dbParameter("@CORRESPONDENCE_LANGUAGE", DBNull.Value.ToString(), "String", "In");
            SpParams[20] = Obj_db.dbParameter("@CURRENT_APPLICANT_FLAG", DBNull.Value.ToString(), "String", "In");
            SpParams[21] = Obj_db.dbParameter("@CURRENT_EMP_OR_APL_FLAG", DBNull.Value.ToString(), "String", "In");
            SpParams[22] = Obj_db.dbParameter("@CURRENT_EMPLOYEE_FLAG", DBNull.Value.ToString(), "String", "In");
            SpParams[23] = Obj_db.dbParameter("@DATE_EMPLOYEE_DATA_VERIFIED", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[24] = Obj_db.dbParameter("@EMAIL_ADDRESS", Email, "String", "In");
            SpParams[25] = Obj_db.dbParameter("@EXPENSE_CHECK_SEND_TO_ADDRESS", DBNull.Value.ToString(), "String", "In");
            SpParams[26] = Obj_db.dbParameter("@FAST_PATH_EMPLOYEE", DBNull.Value.ToString(), "String", "In");
            SpParams[27] = Obj_db.dbParameter("@FTE_CAPACITY", "0", "Int32", "In");
            SpParams[28] = Obj_db.dbParameter("@HOLD_APPLICANT_DATE_UNTIL", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[29] = Obj_db.dbParameter("@HONORS", "", "String", "In");
            SpParams[30] = Obj_db.dbParameter("@INTERNAL_LOCATION", "", "String", "In");
            SpParams[31] = Obj_db.dbParameter("@KNOWN_AS", "", "String", "In");
            SpParams[32] = Obj_db.dbParameter("@LAST_MEDICAL_TEST_BY", "", "String", "In");
            SpParams[33] = Obj_db.dbParameter("@LAST_MEDICAL_TEST_DATE", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[34] = Obj_db.dbParameter("@MAILSTOP", "", "String", "In");
            SpParams[35] = Obj_db.dbParameter("@MARITAL_STATUS", "", "String", "In");
            SpParams[36] = Obj_db.dbParameter("@NATIONALITY", nationality , "String", "In");
            SpParams[37] = Obj_db.dbParameter("@NATIONAL_IDENTIFIER", "", "String", "In");
            SpParams[38] = Obj_db.dbParameter("@OFFICE_NUMBER", "", "String", "In");
            SpParams[39] = Obj_db.dbParameter("@ON_MILITARY_SERVICE", DBNull.Value.ToString(), "String", "In");
            SpParams[40] = Obj_db.dbParameter("@ORDER_NAME", DBNull.Value.ToString(), "String", "In");
            SpParams[41] = Obj_db.dbParameter("@PRE_NAME_ADJUNCT", DBNull.Value.ToString(), "String", "In");
            SpParams[42] = Obj_db.dbParameter("@PREVIOUS_LAST_NAME", "", "String", "In");
            SpParams[43] = Obj_db.dbParameter("@PROJECTED_START_DATE", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[44] = Obj_db.dbParameter("@REHIRE_AUTHORIZOR", DBNull.Value.ToString(), "String", "In");
            SpParams[45] = Obj_db.dbParameter("@REHIRE_REASON", "", "String", "In");
            SpParams[46] = Obj_db.dbParameter("@REHIRE_RECOMMENDATION", "N", "String", "In");
            SpParams[47] = Obj_db.dbParameter("@RESUME_EXISTS", "N", "String", "In");
            SpParams[48] = Obj_db.dbParameter("@RESUME_LAST_UPDATED", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[49] = Obj_db.dbParameter("@REGISTERED_DISABLED_FLAG", "", "String", "In");
            SpParams[50] = Obj_db.dbParameter("@SECOND_PASSPORT_EXISTS", DBNull.Value.ToString(), "String", "In");
            SpParams[51] = Obj_db.dbParameter("@STUDENT_STATUS", DBNull.Value.ToString(), "String", "In");
            SpParams[52] = Obj_db.dbParameter("@SUFFIX", DBNull.Value.ToString(), "String", "In");
            SpParams[53] = Obj_db.dbParameter("@VENDOR_ID", "0", "Int32", "In");
            SpParams[54] = Obj_db.dbParameter("@WORK_SCHEDULE", DBNull.Value.ToString(), "String", "In");
            SpParams[55] = Obj_db.dbParameter("@WORK_TELEPHONE", DBNull.Value.ToString(), "String", "In");
            SpParams[56] = Obj_db.dbParameter("@COORD_BEN_MED_PLN_NO", "", "String", "In");
            SpParams[57] = Obj_db.dbParameter("@COORD_BEN_NO_CVG_FLAG", "", "String", "In");
            SpParams[58] = Obj_db.dbParameter("@DPDNT_ADOPTION_DATE", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[59] = Obj_db.dbParameter("@DPDNT_VLNTRY_SVCE_FLAG", DBNull.Value.ToString(), "String", "In");
            SpParams[60] = Obj_db.dbParameter("@RECEIPT_OF_DEATH_CERT_DATE", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[61] = Obj_db.dbParameter("@USES_TOBACCO_FLAG", "", "String", "In");
            SpParams[62] = Obj_db.dbParameter("@BENEFIT_GROUP_ID", "", "Int32", "In");
            SpParams[63] = Obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            SpParams[64] = Obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            SpParams[65] = Obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            SpParams[66] = Obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            SpParams[67] = Obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            SpParams[68] = Obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            SpParams[69] = Obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            SpParams[70] = Obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            SpParams[71] = Obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            SpParams[72] = Obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            SpParams[73] = Obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            SpParams[74] = Obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            SpParams[75] = Obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            SpParams[76] = Obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            SpParams[77] = Obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            SpParams[78] = Obj_db.dbParameter("@ATTRIBUTE16", "", "String", "In");
            SpParams[79] = Obj_db.dbParameter("@ATTRIBUTE17", "", "String", "In");
            SpParams[80] = Obj_db.dbParameter("@ATTRIBUTE18", "", "String", "In");
            SpParams[81] = Obj_db.dbParameter("@ATTRIBUTE19", "", "String", "In");
            SpParams[82] = Obj_db.dbParameter("@ATTRIBUTE20", "", "String", "In");
            SpParams[83] = Obj_db.dbParameter("@ATTRIBUTE21", "", "String", "In");
            SpParams[84] = Obj_db.dbParameter("@ATTRIBUTE22", "", "String", "In");
            SpParams[85] = Obj_db.dbParameter("@ATTRIBUTE23", "", "String", "In");
            SpParams[86] = Obj_db.dbParameter("@ATTRIBUTE24", "", "String", "In");
            SpParams[87] = Obj_db.dbParameter("@ATTRIBUTE25", "", "String", "In");
            SpParams[88] = Obj_db.dbParameter("@ATTRIBUTE26", "", "String", "In");
            SpParams[89] = Obj_db.dbParameter("@ATTRIBUTE27", "", "String", "In");
            SpParams[90] = Obj_db.dbParameter("@ATTRIBUTE28", "", "String", "In");
            SpParams[91] = Obj_db.dbParameter("@ATTRIBUTE29", "", "String", "In");
            SpParams[92] = Obj_db.dbParameter("@ATTRIBUTE30", "", "String", "In");
            SpParams[93] = Obj_db.dbParameter("@OBJECT_VERSION_NUMBER", "0", "Int32", "In");
            SpParams[94] = Obj_db.dbParameter("@DATE_OF_DEATH", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[95] = Obj_db.dbParameter("@ORIGINAL_DATE_OF_HIRE", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[96] = Obj_db.dbParameter("@TOWN_OF_BIRTH", "", "String", "In");
            SpParams[97] = Obj_db.dbParameter("@REGION_OF_BIRTH", "", "String", "In");
            SpParams[98] = Obj_db.dbParameter("@COUNTRY_OF_BIRTH", "", "String", "In");
            SpParams[99] = Obj_db.dbParameter("@GLOBAL_PERSON_ID", DBNull.Value.ToString(), "String", "In");
            SpParams[100] = Obj_db.dbParameter("@COORD_BEN_MED_PL_NAME", DBNull.Value.ToString(), "String", "In");
            SpParams[101] = Obj_db.dbParameter("@COORD_BEN_MED_INSR_CRR_NAME", DBNull.Value.ToString(), "String", "In");
            SpParams[102] = Obj_db.dbParameter("@COORD_BEN_MED_INSR_CRR_IDENT", DBNull.Value.ToString(), "String", "In");
            SpParams[103] = Obj_db.dbParameter("@COORD_BEN_MED_EXT_ER", DBNull.Value.ToString(), "String", "In");
            SpParams[104] = Obj_db.dbParameter("@COORD_BEN_MED_CVG_STRT_DT", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[105] = Obj_db.dbParameter("@COORD_BEN_MED_CVG_END_DT", DBNull.Value.ToString(), "DateTime", "In");
            SpParams[106] = Obj_db.dbParameter("@PARTY_ID", "0", "Int32", "In");
            SpParams[107] = Obj_db.dbParameter("@NPW_NUMBER", DBNull.Value.ToString(), "String", "In");
            SpParams[108] = Obj_db.dbParameter("@CURRENT_NPW_FLAG", DBNull.Value.ToString(), "String", "In");
            SpParams[109] = Obj_db.dbParameter("@GLOBAL_NAME", DBNull.Value.ToString(), "String", "In");
            SpParams[110] = Obj_db.dbParameter("@LOCAL_NAME", DBNull.Value.ToString(), "String", "In");
            // Audit columns come from the same session keys that DML uses.
            SpParams[111] = Obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[112] = Obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            SpParams[113] = Obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[114] = Obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
            SpParams[115] = Obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            SpParams[116] = Obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
            // 115 is the index of @POUT, the only Out parameter; @DATE in the last slot takes
            // Global.GetSysDate(). The returned string is not stored.
            Obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_ALL_PEOPLE", SpParams, 115);
        }

        /// <summary>
        /// Loads all final candidates and binds GridView2 only when the first returned table has
        /// rows; otherwise the grid is left untouched.
        /// </summary>
        private void GetFinalCandidate()
        {
            Obj_db = new Database();
            ds = new DataSet();
            // The result must contain at least one table, since the next line reads Tables[0]
            // without a check.
            ds = Obj_db.Local_GetDataSetSP("SP_GETALL_FINAL_CANDIDATES");
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView2.DataSource = ds;
                GridView2.DataBind();
            }
        }

        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "gadd")
            {
                // The command source must be a LinkButton; its NamingContainer is the clicked row,
                // so each FindControl finds only that row's controls.
                GridViewRow gr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                HiddenField hid_candidate = (HiddenField)gr.FindControl("hid_candidate");
                HiddenField hid_vac = (HiddenField)gr.FindControl("hid_vac");
                HiddenField hid_pos = (HiddenField)gr.FindControl("hid_pos");
                TextBox txt_ofr_date = (TextBox)gr.FindControl("txt_ofr_date");
                TextBox txt_ofr_acp_date = (TextBox)gr.FindControl("txt_ofr_acp_date");
                TextBox txt_doj = (TextBox)gr.FindControl("txt_doj");
                // An empty candidate hidden field sends an insert and any other value an update.
                // Both save status "N", so saving dates never sets a row's status to "Y".
                if (hid_candidate.Value == "")
                {
                    DML("I", hid_candidate.Value, hid_vac.Value, hid_pos.Value, txt_ofr_date.Text, txt_ofr_acp_date.Text, "N", txt_doj.Text);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;

                }
                else if (hid_candidate.Value != "")
                {
                    DML("U", hid_candidate.Value, hid_vac.Value, hid_pos.Value, txt_ofr_date.Text, txt_ofr_acp_date.Text, "N", txt_doj.Text);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }

                // Rebinding reloads the rows so the hidden ids and dates show what the procedure
                // stored.
                GetFinalCandidate();
            }
        }

        /// <summary>
        /// Renders the offer letter for the clicked row as a PDF and writes it to the response in
        /// place of the page.
        /// </summary>
        protected void btn_prnt_ofr_ltr_Click(object sender, EventArgs e)
        {
            // The button must sit inside a GridViewRow, otherwise the as-cast yields null and the
            // first FindControl throws.
            GridViewRow gr = (((Button)sender).NamingContainer as GridViewRow);
            Label lbl_candidate_name = (Label)gr.FindControl("lbl_candidate_name");
            Label lbl_pos = (Label)gr.FindControl("lbl_pos");
            TextBox txt_doj = (TextBox)gr.FindControl("txt_doj");
            TextBox txt_ofr_date = (TextBox)gr.FindControl("txt_ofr_date");
            HiddenField hid_city = (HiddenField)gr.FindControl("hid_city");

            // Local processing mode renders the .rdlc file on the web server; its path is mapped
            // from the application folder.
            var v = new ReportViewer() { Visible = true, ProcessingMode = ProcessingMode.Local };
            var reportPath = HostingEnvironment.MapPath("~/Report/Recruitment/RPT_Offer_Letter.rdlc");
            v.LocalReport.ReportPath = reportPath;
            // The six parameter names must match those defined in the report file.
            var p = new ReportParameter[6];
            p[0] = new ReportParameter("candidateName", lbl_candidate_name.Text);
            p[1] = new ReportParameter("DOJ", txt_doj.Text);
            p[2] = new ReportParameter("position", lbl_pos.Text);
            p[3] = new ReportParameter("city", hid_city.Value);
            // Session "PersonName" must be set, otherwise ToString throws before anything is
            // rendered.
            p[4] = new ReportParameter("person_name", Session["PersonName"].ToString());
            p[5] = new ReportParameter("ofr_date", txt_ofr_date.Text);

            v.LocalReport.SetParameters(p);
            string mimeType, encoding, extension;
            Warning[] warnings;
            string[] streamids;

            // The device info asks for PDF output; mimeType returned by Render sets the content
            // type below.
            var bytes = v.LocalReport.Render(
            "PDF", "<DeviceInfo><OutputFormat>PDF</OutputFormat><HumanReadablePDF>False</HumanReadablePDF></DeviceInfo>", out mimeType, out encoding, out extension, out streamids, out warnings);

            // Clear drops any buffered page output and End stops the page before it renders its
            // HTML, so the browser receives only the PDF bytes.
            Response.Clear();
            Response.ContentType = mimeType;
            // "inline" asks the browser to display the PDF in place, with OfferLetter.pdf as the
            // suggested file name.
            Response.AddHeader("Content-Disposition", "inline; filename=OfferLetter.pdf");
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.BinaryWrite(bytes);
            Response.End();
        }

        /// <summary>
        /// Creates an employee from the clicked row, then marks the candidate row. The person
        /// insert runs first, so the status changes only if DML_CreateEmployee returned without
        /// throwing.
        /// </summary>
        protected void btn_cr_emp_Click(object sender, EventArgs e)
        {
            // Same row lookup as the print button: the sender's NamingContainer must be a
            // GridViewRow.
            GridViewRow gr = (((Button)sender).NamingContainer as GridViewRow);
            TextBox txt_doj = (TextBox)gr.FindControl("txt_doj");
            HiddenField hid_bg = (HiddenField)gr.FindControl("hid_bg");
            HiddenField hid_fname = (HiddenField)gr.FindControl("hid_fname");
            HiddenField hid_lname = (HiddenField)gr.FindControl("hid_lname");
            HiddenField hid_dob = (HiddenField)gr.FindControl("hid_dob");
            HiddenField hid_email = (HiddenField)gr.FindControl("hid_email");
            HiddenField hid_cntry = (HiddenField)gr.FindControl("hid_cntry");
            HiddenField hid_candidate = (HiddenField)gr.FindControl("hid_candidate");
            HiddenField hid_vac = (HiddenField)gr.FindControl("hid_vac");

            DML_CreateEmployee("I", txt_doj.Text, hid_bg.Value, hid_fname.Value, hid_lname.Value, hid_dob.Value, hid_email.Value, hid_cntry.Value);

            Obj_db = new Database();
            int vacancyApplyId, candidateId;
            // The status update runs only when both hidden values parse as integers. For example,
            // "12" and "7" give VACANCY_APPLY_ID=12 and CANDIDATE_ID=7, and only these parsed
            // numbers are joined into the statement text.
            if (int.TryParse(hid_vac.Value, out vacancyApplyId) && int.TryParse(hid_candidate.Value, out candidateId))
            {
                // STATUS 'Y' marks rows that went through employee creation, unlike rows saved
                // through DML with 'N'.
                Obj_db.ExecuteNonQuery("update VALVIVEL_HR_FINAL_CANDIDATES set STATUS ='Y' where VACANCY_APPLY_ID=" + vacancyApplyId + " and CANDIDATE_ID=" + candidateId);
            }
            // The grid is rebound and the message set whether or not the status update ran.
            GetFinalCandidate();
            divmessage.Visible = true;
            lbl_msg.Text = "Employee has been created";
        }
    }
}
