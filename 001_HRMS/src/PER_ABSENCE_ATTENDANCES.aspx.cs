/*
 * Maintains one absence or attendance record and, the first time it is saved, also creates a
 * linked payroll element entry with its input values. Page_Load checks the session, fills
 * defaults, loads an existing record when an encrypted id arrives, binds the extra-field repeater
 * and prepares the person picker. Saving runs count_daysNhours, then DML for the absence row,
 * then, on insert only, DML_Element, which resolves the element ids, writes the entry and then one
 * value row per input value. The lookup buttons put a DataSet and a column map into the session
 * keys lov_ds and lov_rtn_info before opening /Lov/lov.aspx. The fields obj_db, spParams and ds
 * are shared scratch that nearly every method overwrites, so a caller that reads ds after calling
 * another method sees that method's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Globalization;

namespace HRMS
{
    public partial class PER_ABSENCE_ATTENDANCES : System.Web.UI.Page
    {

        /// <summary>
        /// Shared database helper, parameter array and result set; each method assigns fresh
        /// instances before use, and DML_Element reads the ds left behind by
        /// get_add_fields_Input_Values.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;

        /// <summary>
        /// Holds the business group ID last read by Get_BGroupID, not a user id.
        /// </summary>
        string userid = "";

        /// <summary>
        /// System date parsed on every request; bind_uom declares a local DataTable of the same
        /// name that hides this field inside that method.
        /// </summary>
        DateTime dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both session values are needed because later methods call ToString on them for
                // the audit and filter parameters.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                // Global.GetSysDate must return year-month-day text; any other shape makes
                // ParseExact throw, and the catch below shows the message.
                dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                if (!IsPostBack)
                {
                    // The default start date is shown day-first, the form that DMYtoYMD converts
                    // back before saving.
                    txt_EFFECTIVE_START_DATE.Text = dt.ToString("dd-MM-yyyy");
                    bind_uom();
                    string strForm = "Index.aspx";
                    // Cancel navigates in the browser to Index.aspx; returning the assignment
                    // result keeps the link from posting back.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + strForm + "'");
                    
                    // An id in the query string puts the page into edit mode, and the decrypted id
                    // stays in the hidden field across postbacks.
                    if (Request.QueryString["id"] != null)
                    {
                        hid_ABSENCE_ATTENDANCE_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        // get_all runs before get_add_fields because get_add_fields reads the
                        // hidden id to choose which row's extra columns to show.
                        get_all();
                    }
                    get_add_fields();
                    // Preloads the person lookup into the session and attaches the popup script to
                    // the person button.
                    GetEmployee();
                }
            }
            catch (Exception err)
            {
                // Any failure during load is shown in the error panel instead of the page failing.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + err.Message;
            }
        }

        private string PageName = "PER_ABSENCE_ATTENDANCES.aspx";

        /// <summary>
        /// count_daysNhours runs first so the day and hour boxes match the dates being saved; if it
        /// throws on an unparseable date, nothing is written. An empty hidden id means insert,
        /// otherwise update, and only the insert path touches payroll element entries.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                count_daysNhours();
                if (string.IsNullOrEmpty(hid_ABSENCE_ATTENDANCE_ID.Value))
                {
                    // DML stores the new id in the hidden field, so a second click on Save takes
                    // the update branch. DML_Element must follow it because Element_id joins on
                    // absence rows for this person and type, and the row just inserted is what
                    // makes that join match.
                    DML("I");
                    // Errors in DML_Element are caught and shown inside it, so the save message
                    // below still appears even when the element entry fails.
                    DML_Element("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_ABSENCE_ATTENDANCE_ID.Value))
                {
                    // Updates change only the absence row; the element entry created at insert
                    // time is left as it is.
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }
                // DML rewrote both date boxes year-first for the procedures, so they are turned
                // back to day-first for display.
                txt_EFFECTIVE_START_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_END_DATE.Text);
            }
            catch (Exception err)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + err.Message;
                // The failure path converts the dates back as well, because DML may have converted
                // them before it threw.
                txt_EFFECTIVE_START_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_END_DATE.Text);
            }
        }

        /// <summary>
        /// Lists the absence types in the business groups returned for this user, with the category
        /// meaning resolved by a lookup function.
        /// </summary>
        protected void btn_lov_ABSENCE_ATTENDANCE_TYPE_ID_click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string str = "SELECT ABSENCE_ATTENDANCE_TYPE_ID As [Id], NAME As [Type] , DBO.FN_GET_LOOKUP_MEANING('ABS_CATEGORY',ABSENCE_CATEGORY) As Category FROM PER_ABS_ATTENDANCE_TYPES WHERE BUSINESS_GROUP_ID IN (SELECT ID FROM dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "'))";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(str);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Maps each target control's client id to a result column counted from 1 in select
                // order: Id fills the hidden type id, Type the name box, Category the category
                // box.
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(hid_ABSENCE_ATTENDANCE_TYPE_ID.ClientID, 1);
                rtn.Add(txt_ABSENCE_ATTENDANCE_TYPE_ID.ClientID, 2);
                rtn.Add(txt_ABSENCE_ATTENDANCE_TYPE_CATEGORY.ClientID, 3);
                // When the query returns no rows, these session keys keep whatever an earlier
                // lookup stored, and the popup below still opens.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            string lov_Url = "/Lov/lov.aspx";
            // The popup reads the DataSet and the map from the session keys named in its query
            // string; lov_name sets the list title.
            string scropt = "window.open('" + lov_Url + "?ds=lov_ds&rinfo=lov_rtn_info&lov_name=List Of Absence Type', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The written script reaches the browser with the postback response, so the popup
            // opens as the page reloads.
            Response.Write("<script language=javascript>" + scropt + "</script>");
        }

        /// <summary>
        /// Person lookup built from SP_BIND_PERSON for this user; the third column fills
        /// hid_assign, which DML_Element later sends as the assignment id.
        /// </summary>
        protected void btn_lov_PERSON_ID_click(object sender, EventArgs e)
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            ds = new DataSet();
            spParams[0] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_PERSON", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(txt_PERSON_ID.ClientID, 1);
                rtn.Add(txt_PERSON_Name.ClientID, 2);
                rtn.Add(hid_assign.ClientID, 3);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            string lov_Url = "/Lov/lov.aspx";
            string scropt = "window.open('" + lov_Url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + scropt + "</script>");
        }

        /// <summary>
        /// Same person source as the employee lookup, but only the first two columns, id and name,
        /// are mapped back to the authorising person boxes.
        /// </summary>
        protected void btn_lov_AUTHORISING_PERSON_ID_click(object sender, EventArgs e)
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            ds = new DataSet();
            spParams[0] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_PERSON", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(txt_AUTHORISING_PERSON_ID.ClientID, 1);
                rtn.Add(txt_AUTHORISING_PERSON_NAME.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            string lov_Url = "/Lov/lov.aspx";
            string scropt = "window.open('" + lov_Url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + scropt + "</script>");
        }

        /// <summary>
        /// Same person source again, with the first two columns mapped to the replacement person
        /// boxes.
        /// </summary>
        protected void btn_lov_REPLACEMENT_PERSON_ID_click(object sender, EventArgs e)
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            ds = new DataSet();
            spParams[0] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_PERSON", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(txt_REPLACEMENT_PERSON_ID.ClientID, 1);
                rtn.Add(txt_REPLACEMENT_PERSON_NAME.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            string lov_Url = "/Lov/lov.aspx";
            string scropt = "window.open('" + lov_Url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + scropt + "</script>");
        }

        /// <summary>
        /// Inserts ("I") or updates ("U") the absence row through one procedure with 45 parameters.
        /// Most optional columns are sent as empty strings, and the procedure's output value
        /// becomes the record id.
        /// </summary>
        void DML(string DML_Type)
        {
            try
            {
                // The conversion is done in place, so from here on both date boxes hold year-first
                // text; DML_Element and DML_Input_Values rely on that, and count_daysNhours must
                // run before this point.
                txt_EFFECTIVE_START_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_END_DATE.Text);
                obj_db = new Database();
                spParams = new SqlParameter[45];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ABSENCE_ATTENDANCE_ID", hid_ABSENCE_ATTENDANCE_ID.Value.ToString(), "Int32", "In");
                // Get_BGroupID runs its own query and replaces the shared ds while the parameters
                // are being built.
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", Get_BGroupID(),"Int32", "In");
                spParams[2] = obj_db.dbParameter("@ABSENCE_ATTENDANCE_TYPE_ID", hid_ABSENCE_ATTENDANCE_TYPE_ID.Value.ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@ABS_ATTENDANCE_REASON_ID", "", "Int32", "In");
                spParams[4] = obj_db.dbParameter("@PERSON_ID", txt_PERSON_ID.Text, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@AUTHORISING_PERSON_ID", txt_AUTHORISING_PERSON_ID.Text, "Int32", "In");
                spParams[6] = obj_db.dbParameter("@REPLACEMENT_PERSON_ID", txt_REPLACEMENT_PERSON_ID.Text, "Int32", "In");
                spParams[7] = obj_db.dbParameter("@PERIOD_OF_INCAPACITY_ID", "", "Int32", "In");
                // The day count comes from the text count_daysNhours just wrote; the hours it
                // computed are not passed, since ABSENCE_HOURS is sent empty.
                spParams[8] = obj_db.dbParameter("@ABSENCE_DAYS", txt_ABSENCE_DAYS.Text, "Int32", "In");
                spParams[9] = obj_db.dbParameter("@ABSENCE_HOURS", "", "Double", "In");
                spParams[10] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[11] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");
                spParams[12] = obj_db.dbParameter("@DATE_NOTIFICATION", txt_DATE_NOTIFICATION.Text, "DateTime", "In");
                spParams[13] = obj_db.dbParameter("@DATE_PROJECTED_END", "", "DateTime", "In");
                spParams[14] = obj_db.dbParameter("@DATE_PROJECTED_START", "", "DateTime", "In");
                spParams[15] = obj_db.dbParameter("@OCCURRENCE", "", "Int32", "In");
                spParams[16] = obj_db.dbParameter("@TIME_PROJECTED_END", "", "String", "In");
                spParams[17] = obj_db.dbParameter("@TIME_PROJECTED_START", "", "String", "In");
                spParams[18] = obj_db.dbParameter("@TIME_START", txt_TIME_START.Text, "String", "In");
                spParams[19] = obj_db.dbParameter("@TIME_END", txt_TIME_END.Text, "String", "In");
                spParams[20] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[21] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[22] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[23] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[24] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                spParams[25] = obj_db.dbParameter("@MATERNITY_ID", "", "Int32", "In");
                spParams[26] = obj_db.dbParameter("@SICKNESS_START_DATE", "", "DateTime", "In");
                spParams[27] = obj_db.dbParameter("@SICKNESS_END_DATE", "", "DateTime", "In");
                spParams[28] = obj_db.dbParameter("@PREGNANCY_RELATED_ILLNESS", "", "String", "In");
                spParams[29] = obj_db.dbParameter("@REASON_FOR_NOTIFICATION_DELAY", "", "String", "In");
                spParams[30] = obj_db.dbParameter("@ACCEPT_LATE_NOTIFICATION_FLAG", "", "String", "In");
                spParams[31] = obj_db.dbParameter("@LINKED_ABSENCE_ID", "", "Int32", "In");
                spParams[32] = obj_db.dbParameter("@BATCH_ID", "", "Int32", "In");
                spParams[33] = obj_db.dbParameter("@ABSENCE_CASE_ID", "", "Int32", "In");
                spParams[34] = obj_db.dbParameter("@APPROVAL_STATUS", "", "String", "In");
                spParams[35] = obj_db.dbParameter("@CONFIRMED_UNTIL", "", "DateTime", "In");
                spParams[36] = obj_db.dbParameter("@SOURCE", "", "String", "In");
                spParams[37] = obj_db.dbParameter("@ADVANCE_PAY", "", "String", "In");
                spParams[38] = obj_db.dbParameter("@COMMENTS", txt_COMMENTS.Text, "String", "In");
                // Every insert or update is sent with the status Approved. Slot 44 is filled ahead
                // of 39 to 43, which is harmless because each slot is set by its index.
                spParams[44] = obj_db.dbParameter("@status", "Approved", "String", "In");
                spParams[39] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[40] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[41] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[42] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                // The output parameter sits at index 43, the same index passed to
                // ExecuteSP_GetReturnStringVal below; both must change together.
                spParams[43] = obj_db.dbParameter("@POUT", "", "Int32", "Out");
                // The string returned from the output slot replaces the hidden id, which is what
                // turns a fresh page into an edit page after an insert.
                hid_ABSENCE_ATTENDANCE_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_ABSENCE_ATTENDANCES", spParams, 43);
            }
            catch (Exception er)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + er.Message;
                // Rethrowing stops btnSave_Click before DML_Element and the success message, so no
                // element entry is made for a failed absence write.
                throw;
            }
        }

        /// <summary>
        /// Finds the payroll element type and link for this person's absence type by joining types,
        /// absence rows and element links. TryParse leaves 0 for non-numeric text, so only integers
        /// reach the query. The first row wins; when there are none, the hidden fields keep
        /// whatever they already held.
        /// </summary>
        void Element_id()
        {
            int personId;
            int typeId;
            int.TryParse(txt_PERSON_ID.Text, out personId);
            int.TryParse(hid_ABSENCE_ATTENDANCE_TYPE_ID.Value, out typeId);
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select distinct lt.ELEMENT_TYPE_ID," +
                "el.ELEMENT_LINK_ID from PER_ABS_ATTENDANCE_TYPES as lt " +
                "inner join PER_ABSENCE_ATTENDANCES as l " +
                "on l.ABSENCE_ATTENDANCE_TYPE_ID = lt.ABSENCE_ATTENDANCE_TYPE_ID " +
                "inner join PAY_ELEMENT_LINKS as el " +
                "on el.ELEMENT_TYPE_ID=lt.ELEMENT_TYPE_ID " +
                "where PERSON_ID =" + personId + " and " +
                "l.ABSENCE_ATTENDANCE_TYPE_ID = " + typeId);
            if (ds.Tables[0].Rows.Count > 0)
            {
                hid_ELEMENT_TYPE_ID.Value = ds.Tables[0].Rows[0]["ELEMENT_TYPE_ID"].ToString();
                hid_ELEMENT_LINK_ID.Value = ds.Tables[0].Rows[0]["ELEMENT_LINK_ID"].ToString(); 
            }
        }

        /// <summary>
        /// Loads the input values of the element type for the current entry and fills each row's
        /// value column with its screen entry value that is in effect on the system date. The
        /// filled DataSet stays in the shared ds, where DML_Element reads it.
        /// </summary>
        void get_add_fields_Input_Values()
        {
            try
            {
                string col_name = "";
                string tableName = "PAY_ELEMENT_ENTRY_VALUES";
                int elementEntryId;
                int.TryParse(hid_ELEMENT_ENTRY_ID.Value, out elementEntryId);
                // An entry value row counts when the system date falls inside its effective range;
                // a null end date is treated as one hundred years after today.
                string sqlCondition = "  WHERE ELEMENT_ENTRY_ID = '" + elementEntryId + "'  AND '" + Global.GetSysDate() + "' BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";
                obj_db = new Database();
                spParams = new SqlParameter[3];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_ELEMENT_TYPE_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_ELEMENT_ENTRY_ID.Value, "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_INPUT_VALUES", spParams);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    col_name = "SELECT SCREEN_ENTRY_VALUE as col_value FROM " + tableName + sqlCondition + " AND INPUT_VALUE_ID = '" + dr["INPUT_VALUE_ID"].ToString() + "'";
                    // Runs one scalar query per input value; when no value row matches, the value
                    // column is set to whatever ExecuteScalar returns for an empty result.
                    dr["value"] = obj_db.ExecuteScalar(col_name);
                }
            }
            catch (Exception er)
            {
                // Failures only set the label text, and ds keeps whatever state it had reached.
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = er.Message;
            }
        }

        /// <summary>
        /// Creates (or, for other DML types, updates) the payroll element entry linked to the
        /// absence, then on insert writes one value per input value. The dates come from the boxes
        /// after DML converted them year-first, and any error is shown rather than rethrown.
        /// </summary>
        void DML_Element(string DML_Type)
        {
            try
            {
                // Fills hid_ELEMENT_TYPE_ID and hid_ELEMENT_LINK_ID, which are sent below as
                // parameters 47 and 6.
                Element_id();
                obj_db = new Database();
                spParams = new SqlParameter[54];
                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_ELEMENT_ENTRY_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text.ToString(), "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text.ToString(), "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ASSIGNMENT_ID", hid_assign.Value.ToString(), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@UPDATING_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ELEMENT_LINK_ID", hid_ELEMENT_LINK_ID.Value.ToString(), "Int32", "In");
                spParams[7] = obj_db.dbParameter("@ORIGINAL_ENTRY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@CREATOR_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@ENTRY_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[10] = obj_db.dbParameter("@COMMENT_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@CREATOR_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@REASON", DBNull.Value.ToString(), "String", "In");
                spParams[13] = obj_db.dbParameter("@TARGET_ENTRY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@SOURCE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[16] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[17] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[18] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[19] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                spParams[20] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
                spParams[21] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
                spParams[22] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
                spParams[23] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
                spParams[24] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
                spParams[25] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
                spParams[26] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
                spParams[27] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
                spParams[28] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
                spParams[29] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
                spParams[30] = obj_db.dbParameter("@balance_account", "", "String", "In");
                spParams[31] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[32] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[33] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[34] = obj_db.dbParameter("@SUBPRIORITY", DBNull.Value.ToString(), "Int32", "In");
                spParams[35] = obj_db.dbParameter("@PERSONAL_PAYMENT_METHOD_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[36] = obj_db.dbParameter("@DATE_EARNED", DBNull.Value.ToString(), "DateTime", "In");
                spParams[37] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParams[38] = obj_db.dbParameter("@BALANCE_ADJ_COST_FLAG", DBNull.Value.ToString(), "String", "In");
                spParams[39] = obj_db.dbParameter("@SOURCE_ASG_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[40] = obj_db.dbParameter("@SOURCE_LINK_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[41] = obj_db.dbParameter("@SOURCE_TRIGGER_ENTRY", DBNull.Value.ToString(), "Int32", "In");
                spParams[42] = obj_db.dbParameter("@SOURCE_PERIOD", DBNull.Value.ToString(), "Int32", "In");
                spParams[43] = obj_db.dbParameter("@SOURCE_RUN_TYPE", DBNull.Value.ToString(), "Int32", "In");
                spParams[44] = obj_db.dbParameter("@UPDATING_ACTION_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[45] = obj_db.dbParameter("@SOURCE_START_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParams[46] = obj_db.dbParameter("@SOURCE_END_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParams[47] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_ELEMENT_TYPE_ID.Value.ToString(), "Int32", "In");
                spParams[48] = obj_db.dbParameter("@ALL_ENTRY_VALUES_NULL", DBNull.Value.ToString(), "String", "In");
                spParams[49] = obj_db.dbParameter("@LABEL_IDENTIFIER", DBNull.Value.ToString(), "String", "In");
                spParams[50] = obj_db.dbParameter("@PREV_UPD_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[51] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                // The output parameter is at index 52, matching the index passed to
                // ExecuteSP_GetReturnStringVal.
                spParams[52] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[53] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                // The returned entry id is stored so that get_add_fields_Input_Values and
                // DML_Input_Values can key on it.
                hid_ELEMENT_ENTRY_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRIES", spParams, 52);
                // Value rows are written only for a fresh insert that returned an entry id; an
                // empty result skips them.
                if (DML_Type == "I" && hid_ELEMENT_ENTRY_ID.Value != "")
                {
                    get_add_fields_Input_Values();
                    // ds here is the set left by get_add_fields_Input_Values, so the loop relies
                    // on that call having filled the shared field.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string INPUT_VALUE_ID = ds.Tables[0].Rows[i]["INPUT_VALUE_ID"].ToString();
                        // Values are assigned by row position: row 0 gets the day count, row 1 the
                        // start date, row 2 the end date, and any later row the day count again.
                        // With four input values that gives days, start, end, days.
                        string SCREEN_ENTRY_VALUE = (i == 0) ? txt_ABSENCE_DAYS.Text : (i == 1) ? txt_EFFECTIVE_START_DATE.Text : (i == 2) ? txt_EFFECTIVE_END_DATE.Text : txt_ABSENCE_DAYS.Text;
                        // "0" is passed as the value id because an insert has no existing entry
                        // value row yet.
                        DML_Input_Values("I", "0", INPUT_VALUE_ID, SCREEN_ENTRY_VALUE);
                    }
                }
            }
            catch (Exception er)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + er.Message;
            }
        }

        /// <summary>
        /// Writes one element entry value row for the current entry id, using the year-first dates
        /// in the boxes. Errors are shown and swallowed, so the caller's loop carries on with the
        /// next input value.
        /// </summary>
        void DML_Input_Values(string DML_Type, string ELEMENT_ENTRY_VALUE_ID, string INPUT_VALUE_ID, string SCREEN_ENTRY_VALUE)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[9];
                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_VALUE_ID", ELEMENT_ENTRY_VALUE_ID.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text.ToString(), "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text.ToString(), "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@INPUT_VALUE_ID", INPUT_VALUE_ID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_ELEMENT_ENTRY_ID.Value.ToString(), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@SCREEN_ENTRY_VALUE", SCREEN_ENTRY_VALUE, "String", "In");
                spParams[6] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[8] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                // The output slot index 7 matches the parameter position; the returned value is
                // discarded.
                obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRY_VALUES", spParams, 7);
            }
            catch (Exception er)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + er.Message; ;
            }
        }

        /// <summary>
        /// Returns the text typed in the repeater row whose hidden field name equals the given
        /// column name. The first match wins, an empty string comes back when no row matches, and
        /// null comes back if a row lacks the expected controls.
        /// </summary>
        string get_rptr_field_value(string field)
        {
            try
            {
                string val = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                    {
                        if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                        {
                            val = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                            return val;
                        }

                    }
                    return val;
            }
            catch (Exception er)
			{
			    lblerrorMessage.Text = er.Message;
                return null;
			}
        }

        /// <summary>
        /// Loads the absence row for the hidden id and this user, then copies each column into its
        /// control. When no row comes back, the controls keep their defaults.
        /// </summary>
        void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@ABSENCE_ATTENDANCE_ID", hid_ABSENCE_ATTENDANCE_ID.Value.ToString(), "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_ABSENCE_ATTENDANCES", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_PERSON_Name.Text = ds.Tables[0].Rows[0]["PERSON_NAME"].ToString();
                    hid_ABSENCE_ATTENDANCE_TYPE_ID.Value = ds.Tables[0].Rows[0]["ABSENCE_ATTENDANCE_TYPE_ID"].ToString();
                    txt_ABSENCE_ATTENDANCE_TYPE_ID.Text = ds.Tables[0].Rows[0]["ABSENCE_ATTENDANCE_TYPE_NAME"].ToString();
                    txt_ABSENCE_ATTENDANCE_TYPE_CATEGORY.Text = ds.Tables[0].Rows[0]["ABSENCE_ATTENDANCE_TYPE_CATEGORY"].ToString();
                    txt_PERSON_ID.Text = ds.Tables[0].Rows[0]["PERSON_ID"].ToString();
                    txt_AUTHORISING_PERSON_ID.Text = ds.Tables[0].Rows[0]["AUTHORISING_PERSON_ID"].ToString();
                    txt_AUTHORISING_PERSON_NAME.Text = ds.Tables[0].Rows[0]["AUTHORISING_PERSON_NAME"].ToString();
                    txt_REPLACEMENT_PERSON_ID.Text = ds.Tables[0].Rows[0]["REPLACEMENT_PERSON_ID"].ToString();
                    txt_REPLACEMENT_PERSON_NAME.Text = ds.Tables[0].Rows[0]["REPLACEMENT_PERSON_NAME"].ToString();
                    txt_ABSENCE_DAYS.Text = ds.Tables[0].Rows[0]["ABSENCE_DAYS"].ToString();
                    txt_ABSENCE_HOURS.Text = ds.Tables[0].Rows[0]["ABSENCE_HOURS"].ToString();
                    txt_EFFECTIVE_START_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString(); ;
                    txt_EFFECTIVE_END_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString(); ;
                    txt_DATE_NOTIFICATION.Text = ds.Tables[0].Rows[0]["DATE_NOTIFICATION"].ToString();
                    txt_TIME_START.Text = ds.Tables[0].Rows[0]["TIME_START"].ToString();
                    txt_TIME_END.Text = ds.Tables[0].Rows[0]["TIME_END"].ToString();
                    txt_COMMENTS.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString(); 
                }
            }
            catch (Exception er)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + er.Message; ;
            }
        }

        /// <summary>
        /// Binds the extra-field repeater. SP_BIND_ADD_FIELD lists the extra columns of the absence
        /// table, and each column's current value is read from the row being edited, or from id 0
        /// for a new record.
        /// </summary>
        void get_add_fields()
        {
            try
            {
                string col_name = "";
                string tableName = "PER_ABSENCE_ATTENDANCES";
                string sqlCondition = " WHERE ABSENCE_ATTENDANCE_ID = '0'";
                // For a new record the condition stays on id 0, so the value queries look for a
                // row with that id.
                if (!string.IsNullOrEmpty(hid_ABSENCE_ATTENDANCE_ID.Value))
                {
                    int absenceId;
                    int.TryParse(hid_ABSENCE_ATTENDANCE_ID.Value, out absenceId);
                    // TryParse turns a non-numeric hidden id into 0, so only an integer is placed
                    // in the condition.
                    sqlCondition = " WHERE ABSENCE_ATTENDANCE_ID = '" + absenceId + "'";
                }
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", tableName, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Each column name from the procedure's result becomes the selected column in
                    // its own scalar query, one query per extra field.
                    col_name = "SELECT " + dr["COL_NAME"].ToString() + " as col_value FROM " + tableName + sqlCondition;
                    dr["value"] = obj_db.ExecuteScalar(col_name);
                }
                // The repeater is bound only when there are extra fields; with none it keeps its
                // previous items, and get_rptr_field_value then finds nothing.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }
                // Clearing the shared fields is safe here because every later method creates its
                // own database helper and DataSet first.
                obj_db = null;
                ds = null;
            }
            catch (Exception er)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = er.Message;
            }
        }

        /// <summary>
        /// Fills the unit-of-measure radio list with three fixed options: Hours (H), Days (D) and
        /// None (N).
        /// </summary>
        private void bind_uom()
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("display", typeof(string)));
                dt.Columns.Add(new DataColumn("value", typeof(string)));
                DataRow dr = null;
                dr = dt.NewRow();
                dr["display"] = "Hours";
                dr["value"] = "H";
                dt.Rows.Add(dr);
                dr = dt.NewRow();
                dr["display"] = "Days";
                dr["value"] = "D";
                dt.Rows.Add(dr);
                dr = dt.NewRow();
                dr["display"] = "None";
                dr["value"] = "N";
                dt.Rows.Add(dr);
                rdo_uom.DataValueField = "value";
                rdo_uom.DataTextField = "display";
                rdo_uom.DataSource = dt;
                rdo_uom.DataBind();
            }
            catch (Exception er)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + er.Message; ;
            }
        }

        /// <summary>
        /// Computes the absence length from the date and time boxes before saving. The day count is
        /// inclusive: a start on the 3rd and an end on the 5th gives a difference of 2 days, plus
        /// 1, so 3. The hours are the first five characters of the TimeSpan text; 09:00 to 17:30 on
        /// the same day gives 08:30:00, shown as 08:30.
        /// </summary>
        void count_daysNhours()
        {
            try
            {
                // .Date drops any time part, so the day count depends only on the calendar dates.
                DateTime date1 = DateTime.Parse(txt_EFFECTIVE_START_DATE.Text).Date;
                DateTime date2 = DateTime.Parse(txt_EFFECTIVE_END_DATE.Text).Date;
                double days;
                TimeSpan t = date2 - date1;
                days = t.TotalDays + 1;
                txt_ABSENCE_DAYS.Text = days.ToString();
                // Date and time are joined with a space and parsed together, so an empty time box
                // parses as midnight.
                date1 = DateTime.Parse(txt_EFFECTIVE_START_DATE.Text+" "+txt_TIME_START.Text);
                date2 = DateTime.Parse(txt_EFFECTIVE_END_DATE.Text + " " + txt_TIME_END.Text); 
                TimeSpan t2 = date2.Subtract(date1);
                txt_ABSENCE_HOURS.Text = t2.ToString().Substring(0, 5);
            }
            catch (Exception)
            {
                // Rethrowing leaves the error to btnSave_Click, which skips every write and shows
                // the message.
                throw;
            }
        }


        /// <summary>
        /// Returns the first business group id that FN_GET_BG_USERS gives for the user on the
        /// current database date, and stores it in userid. An empty result throws on Rows[0].
        /// </summary>
        string Get_BGroupID()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("SELECT ID FROM dbo.FN_GET_BG_USERS(" + Session["u_id"].ToString() + ",GETDATE())");
            userid = ds.Tables[0].Rows[0]["ID"].ToString();
            return userid;

        }

        /// <summary>
        /// Does the same work as the person lookup button, but at first load, and attaches the
        /// popup script as the button's client click handler. This way the session data is ready
        /// before the first click, and the popup opens from the browser.
        /// </summary>
        void GetEmployee()
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            ds = new DataSet();
            spParams[0] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_PERSON", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn = new Dictionary<string, int>();
                rtn.Add(txt_PERSON_ID.ClientID, 1);
                rtn.Add(txt_PERSON_Name.ClientID, 2);
                rtn.Add(hid_assign.ClientID, 3);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn;
            }
            string lov_Url = "/Lov/lov.aspx";
            string scropt = "window.open('" + lov_Url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            btn_lov_PERSON_ID.Attributes.Add("OnClick", scropt);
        }

        /// <summary>
        /// Starts a workflow by passing the process name, document id, acting user and subject text
        /// to START_WF_PROCESS; any database error is rethrown to the caller.
        /// </summary>
        void start_wf_process(string PROCESS_NAME, string PROCESS_REF_ID, string ACTIVITY_BY, string SUBJECT_TEXT)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[4];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@PROCESS_NAME", PROCESS_NAME, "String", "In");
                spParams[1] = obj_db.dbParameter("@DOCUMENT_ID", PROCESS_REF_ID, "String", "In");
                spParams[2] = obj_db.dbParameter("@ACTIVITY_BY", ACTIVITY_BY, "String", "In");
                spParams[3] = obj_db.dbParameter("@SUBJECT_TEXT", SUBJECT_TEXT, "String", "In");
                obj_db.ExecuteSP_NoReturnVal("START_WF_PROCESS", spParams);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
