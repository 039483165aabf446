/*
 * Punch-in screen. On first load it stamps today's date, weekday and a time of day, and fills the
 * signed-in employee's name, number, email and business group from the user id in session. The
 * time comes from a remote daytime service when the socket connects, and from the web server clock
 * otherwise. Saving inserts one time-building-block row through a stored procedure, using the
 * chosen type and the shown time, then disables the button. Changing the date only recomputes the
 * weekday text.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.HR.Attendance
{
    public partial class Attendance_Setup : System.Web.UI.Page
    {
        /// <summary>
        /// Each data method assigns a new Database before using it, so this first instance is
        /// always replaced before any call.
        /// </summary>
        Database db_obj = new Database();
        SqlParameter[] spParam;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must exist because the user id is read later by the employee
            // lookup and by the insert. Redirect ends the response, so nothing below runs for a
            // signed-out user.
            if (Session["s_id"] == null || Session["u_id"] == null)
                Response.Redirect("/Login1.aspx");//re-direct to login page if user as logged off..

            if (!IsPostBack)
            {
                 txt_att_date.Text = DateTime.Now.ToString("dd-MM-yyyy");
                // The text just written is parsed back with the same dd-MM-yyyy pattern, so the
                // weekday below matches what the date box shows.
                DateTime dt = DateTime.ParseExact(txt_att_date.Text, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                 Get_Employee_Info();
                 // This is the server-clock value in the 12-hour hh form with no AM/PM marker, so
                 // 14:05:09 shows as 02:05:09.
                 txt_in_out.Text = DateTime.Now.ToString("hh:mm:ss");
                 txt_day.Text = dt.ToString("dddd");
                 try   // the time server's time where it can be reached; the server's own clock where it cannot
                 {
                 // Port 13 is the daytime protocol. A failed connection raises SocketException,
                 // which is caught below and leaves the server-clock value in place.
                 System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient("time.nist.gov", 13);

                using (System.IO.StreamReader reader = new System.IO.StreamReader(client.GetStream()))
                {
                    // Seventeen characters from index 7 of the reply hold the date and time as
                    // yy-MM-dd HH:mm:ss. AssumeUniversal reads them as UTC, and without
                    // AdjustToUniversal the parsed value is converted to the server's local time.
                    DateTime utcDateTime = DateTime.ParseExact( reader.ReadToEnd().Substring(7, 17),
                        "yy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
                    // The fallback time is overwritten only after a successful parse.
                    txt_in_out.Text = utcDateTime.ToString("hh:mm:ss");
                }
                 }
                 catch (System.Net.Sockets.SocketException) { }
                
            }
        }

        void Get_Employee_Info()
        {
            db_obj = new Database();
            ds = new DataSet();
            int user_id;
            // A missing or non-numeric session user id leaves user_id at 0 instead of throwing.
            int.TryParse(Session["u_id"]?.ToString(), out user_id);
            // Only the person record effective today counts. Style 105 renders today as
            // dd-mm-yyyy, and an empty EFFECTIVE_END_DATE is treated as 100 years ahead.
            ds = db_obj.Local_GetDataSet("select p.First_name+ ' ' +p.LAST_NAME as name,p.BUSINESS_GROUP_ID,p.PERSON_ID,p.EMAIL_ADDRESS,employee_number from PER_ALL_PEOPLE as p inner join smim_userprofile_st as u on u.person_id = p.PERSON_ID where u.UserId=" + user_id.ToString() + " and convert(varchar,GETDATE(),105) between p.EFFECTIVE_START_DATE and ISNULL(p.EFFECTIVE_END_DATE,DATEADD(YEAR,100,convert(varchar,GETDATE(),105)))");
            // With no effective record, every employee field keeps its empty value.
            if (ds.Tables[0].Rows.Count == 0)
                return;
            txt_emp_name.Text = ds.Tables[0].Rows[0]["name"].ToString();
            // This holds the group id only until the second query replaces it with the group name.
            txt_b_grp.Text = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
            txt_emp_no.Text = ds.Tables[0].Rows[0]["employee_number"].ToString();
            txt_org_email.Text = ds.Tables[0].Rows[0]["EMAIL_ADDRESS"].ToString();
            // Single quotes in the employee number are doubled so they stay inside the string
            // literal.
            ds = db_obj.Local_GetDataSet("select hr.BUSINESS_GROUP_NAME from PER_ALL_PEOPLE  as p inner join HR_BUSINESS_GROUP  as hr on hr.BUSINESS_GROUP_ID=p.BUSINESS_GROUP_ID where p.EMPLOYEE_NUMBER= '" + txt_emp_no.Text.Replace("'", "''") + "'");
            txt_b_grp.Text = ds.Tables[0].Rows[0]["BUSINESS_GROUP_NAME"].ToString();
        }

        void DML()
        {
            db_obj = new Database();
            // There are twenty-two slots, one per procedure parameter. Blanks and zeros fill every
            // field this page does not collect.
            spParam = new SqlParameter[22];
            spParam[0] = db_obj.dbParameter("@TIME_BUILDING_BLOCK_ID", "", "Int32", "In");
            spParam[1] = db_obj.dbParameter("@TYPE", ddl_type.SelectedValue, "String", "In");
            spParam[2] = db_obj.dbParameter("@MEASURE", "", "String", "In");
            spParam[3] = db_obj.dbParameter("@UNIT_OF_MEASURE", "", "String", "In");
            // The start time is the text of the time box, which on first load holds only a time of
            // day.
            spParam[4] = db_obj.dbParameter("@START_TIME", txt_in_out.Text, "DateTime", "In");
            spParam[5] = db_obj.dbParameter("@STOP_TIME", "", "DateTime", "In");
            spParam[6] = db_obj.dbParameter("@PARENT_BUILDING_BLOCK_ID", "", "String", "In");
            spParam[7] = db_obj.dbParameter("@PARENT_BUILDING_BLOCK_OVN", "", "String", "In");
            spParam[8] = db_obj.dbParameter("@SCOPE", "", "String", "In");
            spParam[9] = db_obj.dbParameter("@OBJECT_VERSION_NUMBER", "0", "Int32", "In");
            spParam[10] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[11] = db_obj.dbParameter("@APPROVAL_STATUS", "", "String", "In");
            spParam[12] = db_obj.dbParameter("@RESOURCE_ID", "0", "Int32", "In");
            spParam[13] = db_obj.dbParameter("@RESOURCE_TYPE", "", "String", "In");
            spParam[14] = db_obj.dbParameter("@APPROVAL_STYLE_ID", "", "Int32", "In");
            spParam[15] = db_obj.dbParameter("@DATE_FROM", "", "DateTime", "In");
            spParam[16] = db_obj.dbParameter("@DATE_TO", "", "DateTime", "In");
            spParam[17] = db_obj.dbParameter("@COMMENT_TEXT", "", "String", "In");
            spParam[18] = db_obj.dbParameter("@APPLICATION_SET_ID", "", "Int32", "In");
            spParam[19] = db_obj.dbParameter("@DATA_SET_ID", "", "Int32", "In");
            spParam[20] = db_obj.dbParameter("@TRANSLATION_DISPLAY_KEY", "", "String", "In");
            // 'I' selects the insert branch of the procedure.
            spParam[21] = db_obj.dbParameter("@DML", "I", "String", "In");
            db_obj.ExecuteSP_NoReturnVal("SP_DML_sys_time_building_blocks", spParam);
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {

            string h = Page.Request.Form["appt"].ToString();
            DML();   // the punch is written (the handler never saved it)
            // The button is disabled after the insert so the same rendered page cannot post a
            // second punch.
            btn_save.Enabled = false;
        }
        protected void txt_att_date_TextChanged(object sender, EventArgs e)
        {
            // An empty box leaves the weekday unchanged. DateTime.Parse follows the current
            // culture's date order rather than the fixed dd-MM-yyyy pattern used on load.
            if(txt_att_date.Text!="")
            {
                DateTime dt = DateTime.Parse(txt_att_date.Text);
                txt_day.Text = dt.ToString("dddd");
            }
            
        }
    }
}
