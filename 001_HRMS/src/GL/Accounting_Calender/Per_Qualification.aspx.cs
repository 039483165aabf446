/*
 * Lets a signed-in user view, create and update one qualification of a person and attach files to
 * it. The query string carries the person (p_id), the business group (bg_id) and, when editing,
 * the qualification (id), each passed through Global.Decrypt before use. The hidden qualification
 * id is the shared state: getall fills it from the query string, dml replaces it with the id the
 * procedure returns, and whether it is empty decides insert or update. Dates appear as dd-MM-yyyy
 * and are switched to yyyy-MM-dd only around a save. Attachments are written under
 * ~/Images/emp-{person} and listed, downloaded and deleted through GridView1.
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
using System.Web.Hosting;
using System.IO;

namespace HRMS.GL.Accounting_Calender
{
    public partial class Per_Qualification : System.Web.UI.Page
    {
        /// <summary>
        /// The database helper, parameter array and result set are replaced by every method that
        /// touches the database; none of them carries data from one method to the next.
        /// </summary>
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds;
        string POUT;
        /// <summary>
        /// Server date from Global.GetSysDate, parsed on every request and used only to prefill the
        /// start date.
        /// </summary>
        DateTime dt;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session values are needed later for @LAST_UPDATED_BY, @LAST_UPDATE_LOGIN and
            // @CREATED_BY; without them the user is sent to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // ParseExact with the invariant culture accepts only the yyyy-MM-dd shape; any other
            // string from GetSysDate throws a FormatException before any control is filled.
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            if (!IsPostBack)
            {
                // Default for a new record; getall overwrites it when an id is supplied.
                txt_strt_date.Text = dt.ToString("dd-MM-yyyy");
                if (Request.QueryString["id"] != null)
                {
                    // Keeping the decrypted id in the hidden field preserves it across postbacks
                    // and puts btn_save_Click into update mode.
                    hid_qualification_id.Value = Global.Decrypt(Request.QueryString["id"]);
                    getall();
                }
                // p_id is passed on still encrypted and only URL-encoded, so the people page
                // receives the same token this page received.
                string s = "PER_ALL_PEOPLE.aspx?id=" + HttpUtility.UrlEncode(Request.QueryString["p_id"]);
                ppl.Attributes.Add("onclick", "return document.location.href='" + s + "'");
                ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");
            }
        }
        /// <summary>
        /// Loads the first row for this qualification and person into the text boxes and, only when
        /// a row exists, lists the person's attachments. QUALIFICATION_TYPE_ID goes into both
        /// txt_type and txt_qualification_type, but only the latter is sent back by dml. Date
        /// columns are copied as returned, without the dd-MM-yyyy conversion applied after a save.
        /// </summary>
        private void getall()
        {
            db_obj = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();
            spParam[0] = db_obj.dbParameter("@P_QUALIFICATION_ID", hid_qualification_id.Value, "String", "In");
            spParam[1] = db_obj.dbParameter("@PERSON_ID", Global.Decrypt(Request.QueryString["p_id"]), "Int32", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GET_PER_QUALIFICATIONS", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_type.Text = ds.Tables[0].Rows[0]["QUALIFICATION_TYPE_ID"].ToString();
                txt_title.Text = ds.Tables[0].Rows[0]["TITLE"].ToString();
                txt_grade.Text = ds.Tables[0].Rows[0]["GRADE_ATTAINED"].ToString();
                txt_status.Text = ds.Tables[0].Rows[0]["STATUS"].ToString();
                txt_awarded_date.Text = ds.Tables[0].Rows[0]["AWARDED_DATE"].ToString();
                txt_fee.Text = ds.Tables[0].Rows[0]["FEE"].ToString();
                txt_fee_currency.Text = ds.Tables[0].Rows[0]["FEE_CURRENCY"].ToString();
                txt_completed_amount.Text = ds.Tables[0].Rows[0]["TRAINING_COMPLETED_AMOUNT"].ToString();
                txt_arngments.Text = ds.Tables[0].Rows[0]["REIMBURSEMENT_ARRANGEMENTS"].ToString();
                txt_training_unit.Text = ds.Tables[0].Rows[0]["TRAINING_COMPLETED_UNITS"].ToString();
                txt_total_amount.Text = ds.Tables[0].Rows[0]["TOTAL_TRAINING_AMOUNT"].ToString();
                txt_strt_date.Text = ds.Tables[0].Rows[0]["START_DATE"].ToString();
                txt_end_date.Text = ds.Tables[0].Rows[0]["END_DATE"].ToString();
                txt_license_num.Text = ds.Tables[0].Rows[0]["LICENSE_NUMBER"].ToString();
                txt_expiry_date.Text = ds.Tables[0].Rows[0]["EXPIRY_DATE"].ToString();
                txt_restrictions.Text = ds.Tables[0].Rows[0]["LICENSE_RESTRICTIONS"].ToString();
                txt_project_completion_date.Text = ds.Tables[0].Rows[0]["PROJECTED_COMPLETION_DATE"].ToString();
                txt_awarding_body.Text = ds.Tables[0].Rows[0]["AWARDING_BODY"].ToString();
                txt_tution_method.Text = ds.Tables[0].Rows[0]["TUITION_METHOD"].ToString();
                txt_group_ranking.Text = ds.Tables[0].Rows[0]["GROUP_RANKING"].ToString();
                txt_qualification_type.Text = ds.Tables[0].Rows[0]["QUALIFICATION_TYPE_ID"].ToString();
                txt_body_name.Text = ds.Tables[0].Rows[0]["PROFESSIONAL_BODY_NAME"].ToString();
                txt_membership_no.Text = ds.Tables[0].Rows[0]["MEMBERSHIP_NUMBER"].ToString();
                txt_membership_cat.Text = ds.Tables[0].Rows[0]["MEMBERSHIP_CATEGORY"].ToString();
                txt_comments.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString();
                GetAll_Attachment();
            }
        }
        private void GetAll_Attachment()
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] =  db_obj.dbParameter("@att_id", "%", "String", "In");
            spParam[1] =  db_obj.dbParameter("@person_id", Global.Decrypt(Request.QueryString["p_id"]) , "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GET_HR_ATTACHMENTS", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
        }
        private void dml(string dml_type)
        {
            try
            {
                // Dt id stored in Db as YYYY-MM-DD .  so we use DMY To YMD
                txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);
                txt_end_date.Text = Global.DMYtoYMD(txt_end_date.Text);
                txt_awarded_date.Text = Global.DMYtoYMD(txt_awarded_date.Text);
                txt_expiry_date.Text = Global.DMYtoYMD(txt_expiry_date.Text);
                txt_project_completion_date.Text = Global.DMYtoYMD(txt_project_completion_date.Text);
                
                db_obj = new Database();
                spParam = new SqlParameter[40];
                spParam[0] = db_obj.dbParameter("@QUALIFICATION_ID", hid_qualification_id.Value, "Int32", "In");
                // bg_id and p_id must be in the query string; ToString on a missing value throws
                // and lands in the catch below.
                spParam[1] = db_obj.dbParameter("@BUSINESS_GROUP_ID", Global.Decrypt(Request.QueryString["bg_id"].ToString()), "Int32", "In");
                // Fixed zeros here and blank attributes below: this page never edits those
                // columns.
                spParam[2] = db_obj.dbParameter("@OBJECT_VERSION_NUMBER", "0", "Int32", "In");
                spParam[3] = db_obj.dbParameter("@PERSON_ID", Global.Decrypt(Request.QueryString["p_id"].ToString()), "Int32", "In");
                spParam[4] = db_obj.dbParameter("@TITLE", txt_title.Text, "String", "In");
                spParam[5] = db_obj.dbParameter("@GRADE_ATTAINED", txt_grade.Text, "String", "In");
                spParam[6] = db_obj.dbParameter("@STATUS", txt_status.Text, "String", "In");
                spParam[7] = db_obj.dbParameter("@AWARDED_DATE", txt_awarded_date.Text, "DateTime", "In");
                spParam[8] = db_obj.dbParameter("@FEE", txt_fee.Text, "Int32", "In");
                spParam[9] = db_obj.dbParameter("@FEE_CURRENCY", txt_fee_currency.Text, "String", "In");
                spParam[10] = db_obj.dbParameter("@TRAINING_COMPLETED_AMOUNT", txt_completed_amount.Text, "Int32", "In");
                spParam[11] = db_obj.dbParameter("@REIMBURSEMENT_ARRANGEMENTS", txt_arngments.Text, "String", "In");
                spParam[12] = db_obj.dbParameter("@TRAINING_COMPLETED_UNITS", txt_training_unit.Text, "String", "In");
                spParam[13] = db_obj.dbParameter("@TOTAL_TRAINING_AMOUNT", txt_total_amount.Text, "Int32", "In");
                spParam[14] = db_obj.dbParameter("@START_DATE", txt_strt_date.Text, "DateTime", "In");
                spParam[15] = db_obj.dbParameter("@END_DATE", txt_end_date.Text, "DateTime", "In");
                spParam[16] = db_obj.dbParameter("@LICENSE_NUMBER", txt_license_num.Text, "String", "In");
                spParam[17] = db_obj.dbParameter("@EXPIRY_DATE", txt_expiry_date.Text, "DateTime", "In");
                spParam[18] = db_obj.dbParameter("@LICENSE_RESTRICTIONS", txt_restrictions.Text, "String", "In");
                spParam[19] = db_obj.dbParameter("@PROJECTED_COMPLETION_DATE", txt_project_completion_date.Text, "DateTime", "In");
                spParam[20] = db_obj.dbParameter("@AWARDING_BODY", txt_awarding_body.Text, "String", "In");
                spParam[21] = db_obj.dbParameter("@TUITION_METHOD", txt_tution_method.Text, "String", "In");
                spParam[22] = db_obj.dbParameter("@GROUP_RANKING", txt_group_ranking.Text, "String", "In");
                spParam[23] = db_obj.dbParameter("@PARTY_ID", "0", "Int32", "In");
                spParam[24] = db_obj.dbParameter("@QUALIFICATION_TYPE_ID", txt_qualification_type.Text, "Int32", "In");
                spParam[25] = db_obj.dbParameter("@ATTENDANCE_ID", "0", "Int32", "In");
                spParam[26] = db_obj.dbParameter("@PROFESSIONAL_BODY_NAME", txt_body_name.Text, "String", "In");
                spParam[27] = db_obj.dbParameter("@MEMBERSHIP_NUMBER", txt_membership_no.Text, "String", "In");
                spParam[28] = db_obj.dbParameter("@MEMBERSHIP_CATEGORY", txt_membership_cat.Text, "String", "In");
                spParam[29] = db_obj.dbParameter("@COMMENTS", txt_comments.Text, "String", "In");
                spParam[30] = db_obj.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[31] = db_obj.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[32] = db_obj.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[33] = db_obj.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[34] = db_obj.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[35] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[36] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[37] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[38] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[39] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // The returned id becomes the hidden id, so after an insert the next save on the
                // same page takes the update branch.
                hid_qualification_id.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PER_QUALIFICATIONS", spParam, 38);
                
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so the panel reflects only this save; dml makes it visible again
                // on failure.
                diverrmessage.Visible = false;
                // An empty hidden id means no record exists yet, so insert; any value means
                // update. The else-if condition always holds when it is reached.
                if (hid_qualification_id.Value == "")
                {
                    dml("I");
                    // The success panel shows only when dml did not raise the error panel.
                    divmessage.Visible = !diverrmessage.Visible;
                    lbl_msg.Text = Global.save_msg;                    
                }
                else if (hid_qualification_id.Value != "")
                {
                    dml("U");
                    divmessage.Visible = !diverrmessage.Visible;
                    lbl_msg.Text = Global.update_msg;                    
                }

                // Dt id stored in Db as YYYY-MM-DD .  so we use DMY To YMD
                // now after that again , we wanted to display it in DD-MM-YYYY format into page again
                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
                txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
                txt_awarded_date.Text = Global.YMDtoDMY(txt_awarded_date.Text);
                txt_expiry_date.Text = Global.YMDtoDMY(txt_expiry_date.Text);
                txt_project_completion_date.Text = Global.YMDtoDMY(txt_project_completion_date.Text);

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Per_Qualification_Index.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"]);
        }
        #region getting attachment
        private void ATT_DML(string dml_type_att)
        {

            db_obj = new Database();
            spParam = new SqlParameter[13];
            ds = new DataSet();
            spParam[0] = db_obj.dbParameter("@att_id", POUT, "Int32", "In");
            spParam[1] = db_obj.dbParameter("@att_type", "", "Int32", "In");
            spParam[2] = db_obj.dbParameter("@att_name", txtatt_name.Text, "String", "In");
            spParam[3] = db_obj.dbParameter("@att_physical_file_path", "/Images/emp-" + Global.Decrypt(Request.QueryString["p_id"]) + "/" + att_file.FileName, "String", "In");
            spParam[4] = db_obj.dbParameter("@person_id", Global.Decrypt(Request.QueryString["p_id"]), "Int32", "In");
            spParam[5] = db_obj.dbParameter("@tag_name", "QUALIFICATION", "String", "In");
            // If the qualification has not been saved yet, the hidden id is empty and the
            // attachment gets an empty ref_id.
            spParam[6] = db_obj.dbParameter("@ref_id", hid_qualification_id.Value, "String", "In");
            spParam[7] = db_obj.dbParameter("@is_current_profile", "Y", "String", "In");
            spParam[8] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[9] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[10] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[11] = db_obj.dbParameter("@DML_TYPE", dml_type_att, "String", "In");
            spParam[12] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");
            POUT = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_hr_attachments", spParam, 12);
            
        }
        /// <summary>
        /// Saves the upload to disk, records it and refreshes the grid, in that order; a refused
        /// file name does nothing and shows no message.
        /// </summary>
        protected void btn_att_save_Click(object sender, EventArgs e)
        {
            String itemPath = HostingEnvironment.MapPath("~/Images");
            itemPath = itemPath + "\\emp-" + Global.Decrypt(Request.QueryString["p_id"]);
            Directory.CreateDirectory(itemPath);   // a person without a picture has no folder yet: make it, as the picture upload does
            // Directory.Exists is true once CreateDirectory has succeeded, so the effective filter
            // is IsServerFileType.
            if (Directory.Exists(itemPath) && !IsServerFileType(att_file.FileName))
            {
                // The client's file name is used unchanged, so an upload with the same name
                // replaces the earlier file in this person's folder.
                att_file.SaveAs(itemPath + "\\" + att_file.FileName.ToString());
                ATT_DML("I");
                GetAll_Attachment();
            }
        }
        /// <summary>
        /// True for names the page refuses to store: any name containing ":", or one whose
        /// extension is in the list after trailing dots and spaces are trimmed and the text is
        /// lowercased. Example: "report.ASPX. " trims to "report.ASPX", which gives ".aspx", so it
        /// is refused; "cv.pdf" gives ".pdf" and passes.
        /// </summary>
        private static bool IsServerFileType(string fileName)
        {
            string ext = Path.GetExtension(fileName.TrimEnd('.', ' ')).ToLowerInvariant();
            return fileName.Contains(":") || Array.IndexOf(new[] { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".axd", ".asax", ".master", ".svc", ".config", ".cshtml", ".vbhtml", ".cs", ".vb", ".soap", ".rem", ".xamlx", ".php", ".exe", ".dll" }, ext) >= 0;
        }
        /// <summary>
        /// Sends the file whose stored URL path is in the clicked LinkButton's CommandArgument as
        /// an attachment named after its last path segment, then ends the response so no page
        /// markup follows the file.
        /// </summary>
        protected void DownloadFile(object sender, EventArgs e)
        {
            string FileName = (sender as LinkButton).CommandArgument;
            Response.ContentType = ContentType;
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + Path.GetFileName(FileName));
            Response.WriteFile(HostingEnvironment.MapPath(FileName));   // the stored path is the file's URL
            Response.End();
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Every command source is cast to LinkButton before the command name is checked,
                // so a command from another control type throws and is shown as an error.
                GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                if (e.CommandName == "gDelete")
                {
                    // The attachment id is read from the text of the first grid column.
                    string id = row.Cells[0].Text.ToString();
                    db_obj = new Database();
                    spParam = new SqlParameter[13];
                    spParam[0] = db_obj.dbParameter("@att_id", id, "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@att_type", "", "String", "In");
                    spParam[2] = db_obj.dbParameter("@att_name", "", "String", "In");
                    spParam[3] = db_obj.dbParameter("@att_physical_file_path", "", "String", "In");
                    spParam[4] = db_obj.dbParameter("@person_id", "0", "Int32", "In");
                    spParam[5] = db_obj.dbParameter("@tag_name", "", "String", "In");
                    spParam[6] = db_obj.dbParameter("@ref_id", "", "String", "In");
                    spParam[7] = db_obj.dbParameter("@is_current_profile", "", "String", "In");
                    spParam[8] = db_obj.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                    spParam[9] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    spParam[10] = db_obj.dbParameter("@CREATED_BY", "0", "Int32", "In");
                    spParam[11] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                    spParam[12] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");
                    db_obj.ExecuteSP_GetReturnStringVal("SP_DML_hr_attachments", spParam, 0);
                    // The database row is deleted before the file, so if DeleteFromFolder skips
                    // the file, the row is gone anyway.
                    DeleteFromFolder(((HiddenField)row.FindControl("hid_file_path")).Value.ToString());
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    GetAll_Attachment();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        /// <summary>
        /// Deletes a stored attachment path only when its resolved full path lies inside this
        /// person's emp folder. The appended separator stops a sibling folder with a longer name
        /// from matching: with folder ...\Images\emp-12 the prefix is ...\Images\emp-12\, so
        /// ...\Images\emp-123\a.pdf is not deleted. Paths outside the folder are ignored without
        /// any message.
        /// </summary>
        void DeleteFromFolder(String filename)
        {
            string folder = HostingEnvironment.MapPath("~/Images/emp-" + Global.Decrypt(Request.QueryString["p_id"]));
            string full = Path.GetFullPath(HostingEnvironment.MapPath(filename));
            if (full.StartsWith(Path.GetFullPath(folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                File.Delete(full);
        }
        #endregion
    }
}
