/*
 * Code-behind for a page where a logged-in employee applies for leave, or edits an existing
 * application when an encrypted id arrives in the query string. On first load it fills the
 * employee's details from the session user, binds the absence type list and copies any existing
 * record into the form. Saving checks for overlapping absences of the same person, computes the
 * day count, writes through SP_DML_PER_ABSENCE_ATTENDANCES in insert or update mode and starts an
 * approval workflow. The hidden absence id is the shared state: empty means a new application, and
 * each write stores the id the procedure returns. Dates are shown day-month-year and converted to
 * year-month-day only around the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.ESS
{
public partial class Leave : System.Web.UI.Page
{
    /// <summary>
    /// Database helper; each method creates a fresh instance before using it.
    /// </summary>
    Database db_obj = null;
    /// <summary>
    /// Parameter array rebuilt by GetAll and dml on each call.
    /// </summary>
    SqlParameter[] spParam = null;
    /// <summary>
    /// Scratch result set overwritten by every query method, so its contents are only valid
    /// straight after the query that filled it.
    /// </summary>
    DataSet ds = new DataSet();
    DateTime dt;
    /// <summary>
    /// Set by Username and read immediately afterwards in btn_save_Click for the workflow
    /// notification title.
    /// </summary>
    string name = "";
    protected void Page_Load(object sender, EventArgs e)
    {
         // Both session keys are required; Response.Redirect(string) ends the response by
         // throwing, so nothing below runs for an anonymous request.
         if (Session["s_id"] == null || Session["u_id"] == null)
         {
             Response.Redirect("/Login1.aspx");
         }
         // Attached on every request, postbacks included, because the click event is raised during
         // the postback and needs the handler present.
         btn_save.Click += new EventHandler(this.btn_save_Click);
         // The replacement name is only filled by the lookup popup, which also sets hid_replace,
         // the value actually saved.
         txtreplacedby.Attributes.Add("readonly", "readonly");
         if (!IsPostBack)
         {
             txtstartdate.Text = Global.GetSysDate();
             // The system date is reformatted to day-month-year for display; the save handler
             // converts it back.
             txtstartdate.Text = Global.YMDtoDMY(txtstartdate.Text);
             if (Request.QueryString["id"] != null)
             {
                 // A non-empty hidden id switches the save handler into update mode.
                 hid_Abs_id.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                 GetAll();
                 
             }
           
             // Fills hid_person_id, which the overlap checks and dml both depend on.
             label_load();
             bind_attendance_type();
         }

    }

    /// <summary>
    /// Loads one absence by id for the session person via sp_get_leave_status and copies its first
    /// row into the form; when no row comes back the form keeps its defaults.
    /// </summary>
    void GetAll()
    {
        db_obj = new Database();
        ds = new DataSet();
        spParam = new System.Data.SqlClient.SqlParameter[2];
        spParam[0] = db_obj.dbParameter("@user_id", Session["person_id"].ToString(), "String", "In");
        spParam[1] = db_obj.dbParameter("@ABSENCE_ATTENDANCE_ID", hid_Abs_id.Value, "String", "In");
        ds = db_obj.Local_GetDataSetSP("sp_get_leave_status", spParam);
        if (ds.Tables[0].Rows.Count > 0)
        {
            ddl_absence_type.SelectedValue = ds.Tables[0].Rows[0]["NAME"].ToString();
            txtabs_catagory.Text = ds.Tables[0].Rows[0]["category"].ToString();
            txtstartdate.Text = ds.Tables[0].Rows[0]["start_date"].ToString();
            txtenddate.Text = ds.Tables[0].Rows[0]["end_date"].ToString();
            txtreplacedby.Text = ds.Tables[0].Rows[0]["r_person"].ToString();
            // The hidden id is what dml saves; the text box only shows the name.
            hid_replace.Value = ds.Tables[0].Rows[0]["r_person_id"].ToString();
            txtcommentbox.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString();
            
        }
    }
    /// <summary>
    /// Inclusive day count: start 01 and end 03 differ by 2 days, plus 1 gives 3.
    /// Convert.ToDateTime parses with the current culture, which is why callers convert the text
    /// boxes to year-month-day first. The result is stored with a leading space.
    /// </summary>
    void Get_TotalDays()
    {
        DateTime dt1 = Convert.ToDateTime(txtstartdate.Text);
        DateTime dt2 = Convert.ToDateTime(txtenddate.Text);
        TimeSpan Days = dt2 - dt1;
        double D1 = Days.TotalDays + 1;
        txttotaldays.Text = " " + D1;
    }
    /// <summary>
    /// Reads the session user's full name; Rows[0] throws if the user has no linked person row.
    /// </summary>
    void Username()
    {
        db_obj = new Database();
        ds = new DataSet();
        ds = db_obj.Local_GetDataSet("select p.FULL_NAME from PER_ALL_PEOPLE as p inner join smim_userprofile_st as u on u.person_id = p.PERSON_ID where u.UserId=" + Session["u_id"] + "");
        name = ds.Tables[0].Rows[0]["FULL_NAME"].ToString();
    }
    /// <summary>
    /// Builds the 45 parameters of SP_DML_PER_ABSENCE_ATTENDANCES, passing empty strings for fields
    /// the page does not collect; dml_type is "I" or "U". Errors are shown on the page and rethrown
    /// so the caller's catch also runs and stops the workflow from starting.
    /// </summary>
    void dml(string dml_type)
    {
        try
        {
            
            db_obj = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[45];

            // Business group id comes from the session user's person record, not from
            // txtbusinessgroup, which label_load overwrites with the group name.
            ds = db_obj.Local_GetDataSet("select BUSINESS_GROUP_ID from PER_ALL_PEOPLE where PERSON_ID = (select PERSON_ID from SMIM_UserProfile_ST where UserId =" + Session["u_id"].ToString() + ")");
            string group_id = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();

            spParam[0] = db_obj.dbParameter("@ABSENCE_ATTENDANCE_ID", hid_Abs_id.Value, "Int32", "In");
            spParam[1] = db_obj.dbParameter("@BUSINESS_GROUP_ID", group_id, "Int32", "In");
            spParam[2] = db_obj.dbParameter("@ABSENCE_ATTENDANCE_TYPE_ID", ddl_absence_type.SelectedValue, "Int32", "In");
            spParam[3] = db_obj.dbParameter("@ABS_ATTENDANCE_REASON_ID", "0", "Int32", "In");
            spParam[4] = db_obj.dbParameter("@PERSON_ID", hid_person_id.Value, "Int32", "In");
            spParam[5] = db_obj.dbParameter("@AUTHORISING_PERSON_ID", "", "Int32", "In");
            spParam[6] = db_obj.dbParameter("@REPLACEMENT_PERSON_ID", hid_replace.Value, "Int32", "In");
            spParam[7] = db_obj.dbParameter("@PERIOD_OF_INCAPACITY_ID", "", "Int32", "In");
            // Read from txttotaldays, so Get_TotalDays must run before dml.
            spParam[8] = db_obj.dbParameter("@ABSENCE_DAYS", txttotaldays.Text.ToString(), "Int32", "In");
            spParam[9] = db_obj.dbParameter("@ABSENCE_HOURS", "", "Int32", "In");
            spParam[10] = db_obj.dbParameter("@EFFECTIVE_START_DATE", txtstartdate.Text, "DateTime", "In");
            spParam[11] = db_obj.dbParameter("@EFFECTIVE_END_DATE", txtenddate.Text, "DateTime", "In");
            spParam[12] = db_obj.dbParameter("@DATE_NOTIFICATION", "", "DateTime", "In");
            spParam[13] = db_obj.dbParameter("@DATE_PROJECTED_END", "", "DateTime", "In");
            spParam[14] = db_obj.dbParameter("@DATE_PROJECTED_START", "", "DateTime", "In");
            spParam[15] = db_obj.dbParameter("@OCCURRENCE", "", "Int32", "In");
            spParam[16] = db_obj.dbParameter("@TIME_PROJECTED_END", "", "String", "In");
            spParam[17] = db_obj.dbParameter("@TIME_PROJECTED_START", "", "String", "In");
            spParam[18] = db_obj.dbParameter("@TIME_START", "", "String", "In");
            spParam[19] = db_obj.dbParameter("@TIME_END", "", "String", "In");
            spParam[20] = db_obj.dbParameter("@attribute1", "", "String", "In");
            spParam[21] = db_obj.dbParameter("@attribute2", "", "String", "In");
            spParam[22] = db_obj.dbParameter("@attribute3", "", "String", "In");
            spParam[23] = db_obj.dbParameter("@attribute4", "", "String", "In");
            spParam[24] = db_obj.dbParameter("@attribute5", "", "String", "In");
            spParam[25] = db_obj.dbParameter("@MATERNITY_ID", "", "Int32", "In");
            spParam[26] = db_obj.dbParameter("@SICKNESS_START_DATE", "", "DateTime", "In");
            spParam[27] = db_obj.dbParameter("@SICKNESS_END_DATE", "", "DateTime", "In");
            spParam[28] = db_obj.dbParameter("@PREGNANCY_RELATED_ILLNESS", "", "String", "In");
            spParam[29] = db_obj.dbParameter("@REASON_FOR_NOTIFICATION_DELAY", "", "String", "In");
            spParam[30] = db_obj.dbParameter("@ACCEPT_LATE_NOTIFICATION_FLAG", "", "String", "In");
            spParam[31] = db_obj.dbParameter("@LINKED_ABSENCE_ID", "0", "Int32", "In");
            spParam[32] = db_obj.dbParameter("@BATCH_ID ", "", "Int32", "In");
            spParam[33] = db_obj.dbParameter("@ABSENCE_CASE_ID ", "", "Int32", "In");
            spParam[34] = db_obj.dbParameter("@APPROVAL_STATUS ", "", "String", "In");
            spParam[35] = db_obj.dbParameter("@CONFIRMED_UNTIL", "", "DateTime", "In");
            spParam[36] = db_obj.dbParameter("@SOURCE", "", "String", "In");
            spParam[37] = db_obj.dbParameter("@ADVANCE_PAY", "", "String", "In");
            spParam[38] = db_obj.dbParameter("@COMMENTS", txtcommentbox.Text, "String", "In");
            spParam[39] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[40] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[41] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
 
            // New and updated applications are sent as "In Process"; btn_save_ltr_Click changes a
            // new record to 'Save' afterwards.
            spParam[44] = db_obj.Parameter("@status", "In Process", "String", "In");
            spParam[42] = db_obj.dbParameter("@pout", "0", "Int32", "Out");
            spParam[43] = db_obj.dbParameter("@dml_type", dml_type, "String", "In");
            // The 42 points at the @pout slot; its returned value becomes the hidden id, so after
            // an insert the page holds the new record's id.
            hid_Abs_id.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PER_ABSENCE_ATTENDANCES", spParam, 42);
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;
            throw;
        }
    }

    /// <summary>
    /// Loads the session user's person row that is effective today, treating a null end date as 100
    /// years ahead, and fills name, number, email and the hidden person id. With no row every
    /// field, including hid_person_id, stays empty.
    /// </summary>
    private void label_load()
    {
        db_obj = new Database();
        ds = new DataSet();
        ds = db_obj.Local_GetDataSet("select p.First_name+ ' ' +p.LAST_NAME as name,p.BUSINESS_GROUP_ID,p.PERSON_ID,u.usr_email,employee_number from PER_ALL_PEOPLE as p inner join smim_userprofile_st as u on u.person_id = p.PERSON_ID where u.UserId=" + Session["u_id"] + " and GETDATE() between p.EFFECTIVE_START_DATE and ISNULL(p.EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))");
        if (ds.Tables[0].Rows.Count > 0)
        {
            txtempname.Text = ds.Tables[0].Rows[0]["name"].ToString();
            txtbusinessgroup.Text = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
            txtempno.Text = ds.Tables[0].Rows[0]["employee_number"].ToString();
            hid_person_id.Value = ds.Tables[0].Rows[0]["PERSON_ID"].ToString();
            txtemail.Text = ds.Tables[0].Rows[0]["usr_email"].ToString();

            // Replaces the group id shown a line earlier with the group name, looked up by
            // employee number.
            ds = db_obj.Local_GetDataSet("select hr.BUSINESS_GROUP_NAME from PER_ALL_PEOPLE  as p inner join HR_BUSINESS_GROUP  as hr on hr.BUSINESS_GROUP_ID=p.BUSINESS_GROUP_ID where p.employee_number= '" + sql_str(txtempno.Text) + "'");
            txtbusinessgroup.Text = ds.Tables[0].Rows[0]["BUSINESS_GROUP_NAME"].ToString();
        }
    }

    /// <summary>
    /// Binds type id as value and name as text. Both placeholder items have an empty value, which
    /// ddl_absence_type_SelectedIndexChanged skips. Any exception is swallowed, leaving the list
    /// unbound.
    /// </summary>
    private void bind_attendance_type()
    {
        try
        {
            string str_query = "select ABSENCE_ATTENDANCE_TYPE_ID as id , name as [desc] from PER_ABS_ATTENDANCE_TYPES";
            db_obj = new Database();
            ds = db_obj.Local_GetDataSet(str_query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_absence_type.DataValueField = "id";
                ddl_absence_type.DataTextField = "desc";
                ddl_absence_type.DataSource = ds.Tables[0];
                ddl_absence_type.DataBind();
                ListItem item = new ListItem("---- Select ----", "");
                ddl_absence_type.Items.Insert(0, item);
            }
            else
            {
                ListItem item = new ListItem("No Data Found.", "");
                ddl_absence_type.Items.Insert(0, item);
            }
        }
        catch (Exception)
        {}
    }

    /// <summary>
    /// Turns a category code into its display meaning through FN_GET_LOOKUP_MEANING under lookup
    /// type ABS_CATEGORY; null becomes an empty code.
    /// </summary>
    private string get_category_meaning(string code)
    {
        db_obj = new Database();
        string query = "select  dbo.FN_GET_LOOKUP_MEANING ('ABS_CATEGORY' , '" + (code ?? "").Replace("'", "''") + "') as meaning";
        ds = new DataSet();
        ds = db_obj.Local_GetDataSet(query);
        return ds.Tables[0].Rows[0]["meaning"].ToString();
    }

    /// <summary>
    /// Reads the category code of an absence type; Rows[0] throws for an unknown id.
    /// </summary>
    private string get_abstype_catcode(string type_id)
    {
        db_obj = new Database();
        string query = "select ABSENCE_CATEGORY from PER_ABS_ATTENDANCE_TYPES where ABSENCE_ATTENDANCE_TYPE_ID = '" + sql_str(type_id) + "' ";

        ds = new DataSet();
        ds = db_obj.Local_GetDataSet(query);
        return ds.Tables[0].Rows[0]["ABSENCE_CATEGORY"].ToString();
    }

    /// <summary>
    /// Doubles single quotes so the value stays inside a SQL string literal: it's becomes it''s;
    /// null becomes "".
    /// </summary>
    private static string sql_str(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// New applications and edits follow the same path: convert dates, reject overlaps, otherwise
    /// count days, write, start the "lv_prc_1" workflow and report success.
    /// </summary>
    private void btn_save_Click(object sender, EventArgs e)
    {
        try
        {
            // Year-month-day text is needed both for the string comparisons in the overlap query
            // and for Convert.ToDateTime in Get_TotalDays.
            txtstartdate.Text = Global.DMYtoYMD(txtstartdate.Text);
            txtenddate.Text = Global.DMYtoYMD(txtenddate.Text);

            if (hid_Abs_id.Value == "")
            {

                db_obj = new Database();
                ds = new DataSet();
                // Two ranges overlap when the existing start is on or before the new end and the
                // existing end is on or after the new start. Example: existing 10–12 and new 12–15
                // give 10 <= 15 and 12 >= 12, so the application is rejected.
                ds = db_obj.Local_GetDataSet("select EFFECTIVE_START_DATE,EFFECTIVE_END_DATE from PER_ABSENCE_ATTENDANCES where EFFECTIVE_START_DATE <= '" + sql_str(txtenddate.Text) + "' and EFFECTIVE_END_DATE >= '" + sql_str(txtstartdate.Text) + "' and PERSON_ID='" + sql_str(hid_person_id.Value) + "'");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "You have Already got leave from " + txtstartdate.Text + " to " + txtenddate.Text;
                }
                else
                {
                    lbl_total.Visible = true;
                    Get_TotalDays();
                    dml("I");
                    divmessage.Visible = true;
                    lbl_msg.Text = "Your application has been sent for approval ...";
                    Username();
                    // Uses the id just written into hid_Abs_id by dml, so it must follow the
                    // insert.
                    Global.start_wf_process("lv_prc_1", hid_Abs_id.Value.ToString(), Session["u_id"].ToString(), "Leave Approval Notification From "+ name);
                }
            }
            else if (hid_Abs_id.Value != "")
            {
                db_obj = new Database();
                ds = new DataSet();
                // Same overlap test, but the record being edited is excluded so it cannot collide
                // with itself.
                ds = db_obj.Local_GetDataSet("select EFFECTIVE_START_DATE,EFFECTIVE_END_DATE from PER_ABSENCE_ATTENDANCES where EFFECTIVE_START_DATE <= '" + sql_str(txtenddate.Text) + "' and EFFECTIVE_END_DATE >= '" + sql_str(txtstartdate.Text) + "' and PERSON_ID='" + sql_str(hid_person_id.Value) + "' and ABSENCE_ATTENDANCE_ID<>'" + sql_str(hid_Abs_id.Value) + "'");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "You have Already got leave from "+ txtstartdate.Text +" to "+txtenddate.Text;
                }
                else
                {
                    lbl_total.Visible = true;
                    Get_TotalDays();
                    dml("U");
                    Username();
                    Global.start_wf_process("lv_prc_1", hid_Abs_id.Value.ToString(), Session["u_id"].ToString(), "Leave Approval Notification From " + name);
                    divmessage.Visible = true;
                    lbl_msg.Text = "Your application has been sent for approval ...";
                }
            }
            // Restores the display format; the catch block does the same so a failure leaves the
            // form readable.
            txtstartdate.Text = Global.YMDtoDMY(txtstartdate.Text);
            txtenddate.Text = Global.YMDtoDMY(txtenddate.Text);
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;
            txtstartdate.Text = Global.YMDtoDMY(txtstartdate.Text);
            txtenddate.Text = Global.YMDtoDMY(txtenddate.Text);
        }
    }
    /// <summary>
    /// Cascade from type id to category code to category meaning, skipping the empty-valued
    /// placeholder.
    /// </summary>
    protected void ddl_absence_type_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddl_absence_type.SelectedValue != "")
        {
            txtabs_catagory.Text = get_category_meaning(get_abstype_catcode(ddl_absence_type.SelectedValue));
        }
    }

    /// <summary>
    /// Puts the list of active people and a return map in session, then opens the lookup popup,
    /// whose query string names those session keys. The map sends value 1 to the hidden id field
    /// and 2 to the name box, matching PERSON_ID and FULL_NAME as the first and second columns.
    /// </summary>
    protected void btn_lov_replace_Click(object sender, EventArgs e)
    {
        db_obj = new Database();
        // A null end date is replaced by today, so open-ended people pass the date check.
        string Absent_Query = "SELECT PERSON_ID , FULL_NAME FROM PER_ALL_PEOPLE where getdate() between EFFECTIVE_START_DATE and ISNULL(EFFECTIVE_END_DATE,getdate())";
        ds = new DataSet();
        ds = db_obj.Local_GetDataSet(Absent_Query);
        if (ds.Tables[0].Rows.Count > 0)
        {
            Dictionary<string, int> rtn_info = new Dictionary<string, int>();
            rtn_info.Add(hid_replace.ClientID, 1);
            rtn_info.Add(txtreplacedby.ClientID, 2);
            Session["lov_ds"] = ds;
            // When the query returns nothing, no session entries are written, yet the popup is
            // still opened.
            Session["lov_rtn_info"] = rtn_info;
        }
        string url, s;
        url = "/Lov/lov.aspx";
        s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
        ScriptManager.RegisterStartupScript(btn_lov_replace, this.GetType(), "Print", s, true);
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("leave_status_index.aspx");
    }
    /// <summary>
    /// Saves a new application as a draft: counts days, inserts, then marks the record 'Save'. When
    /// the hidden id is already set nothing happens.
    /// </summary>
    protected void btn_save_ltr_Click(object sender, EventArgs e)
    {
        try
        {
            if (hid_Abs_id.Value == "")
            {
                lbl_total.Visible = true;
                Get_TotalDays();
                dml("I");
                // db_obj is the instance dml created, and the id is the one dml returned;
                // Convert.ToInt32 throws for a non-numeric id, which the catch below reports.
                db_obj.ExecuteNonQuery("update PER_ABSENCE_ATTENDANCES set status='Save' where ABSENCE_ATTENDANCE_ID=" + Convert.ToInt32(hid_Abs_id.Value));
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;
        }
    }
}
}
