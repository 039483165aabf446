/*
 * Shows each accepted vacancy application with its interview schedule, if one exists, and lets the
 * user pick a venue and date-time per row and save it. GetAll fills the grid. As each data row
 * binds, grd_int_RowDataBound loads the venue list into that row's drop-down and preselects the
 * stored venue. Saving calls DML with "I" or "U", depending on whether the row already has a
 * schedule id, then rebinds so the stored values appear.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace HRMS
{
    public partial class InterviewSchedule : System.Web.UI.Page
    {
        /// <summary>
        /// Each method assigns a new Database here before use, so no Database object is reused
        /// between calls.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Redirect ends the response, so GetAll is never reached without both session
                // keys.
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                GetAll();
            }
        }

        /// <summary>
        /// Fills one row's drop-down from VALVIVEL_HR_VENUE, with VENUE_ID as value and VENUE_NAME
        /// as text, then inserts "--- Select ---" with an empty value at position 0. An empty venue
        /// table leaves the list empty and without that placeholder.
        /// </summary>
        private void BindVenue(DropDownList ddl)
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select VENUE_ID as id,VENUE_NAME as [desc] from VALVIVEL_HR_VENUE");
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
        /// The inner join keeps only application lines with ACTION_TYPE 'A', and the full outer
        /// join adds schedule columns where a schedule exists. Date-times come back as text in
        /// dd-MM-yyyy HH:mm, and status 'S' shows as "Schedule", anything else as empty.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select distinct S.INTERVIEW_SCHEDULE_ID,L.VACANCY_APPLY_ID,h.FIRST_NAME +' '+h.LAST_NAME AS CandidateName,(select NAME from PER_POSITIONS as p where p.POSITION_ID=h.POSITION_ID) as Position,S.LOCATION_ID, FORMAT (S.DATE_TIME, 'dd-MM-yyyy HH:mm') AS [DATETIME],case when s.STATUS ='S' then 'Schedule' else '' end STATUS from VALVIVEL_HR_VACANCY_APPLY_HEADER as h inner join VALVIVEL_HR_VACANCY_APPLY_LINES as l on l.VACANCY_APPLY_ID = h.VACANCY_APPLY_ID and l.ACTION_TYPE='A' full outer join VALVIVEL_HR_INTERVIEW_SCHEDULE as S ON S.VACANCY_APPLY_ID = H.VACANCY_APPLY_ID");
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd_int.DataSource = ds;
                grd_int.DataBind();
            }
        }

        private void DML(String dmltype, String inv_scheduleID, String vacancyID, String location_id,String datetime)
        {
            obj_db = new Database();
            spParam = new SqlParameter[10];
            spParam[0] = obj_db.dbParameter("@INTERVIEW_SCHEDULE_ID", inv_scheduleID, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@VACANCY_APPLY_ID", vacancyID, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@LOCATION_ID", location_id, "Int32", "In");
            // The date-time text is bound with type "Time"; the status is always "S", for both
            // insert and update.
            spParam[3] = obj_db.dbParameter("@DATE_TIME",datetime, "Time", "In");
            spParam[4] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[6] = obj_db.dbParameter("@DML_TYPE", dmltype, "String", "In");
            spParam[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParam[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[9] = obj_db.dbParameter("@STATUS", "S", "String", "In");
            // 7 is the array index of @POUT, the only Out parameter.
            inv_scheduleID = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_INTERVIEW_SCHEDULE", spParam, 7);
        }

        protected void grd_int_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // BindVenue runs its query once per data row, so a grid of n rows issues n venue
                // queries on every bind.
                DropDownList ddl_venue = (DropDownList)e.Row.FindControl("ddl_venue");
                HiddenField hid_venue = (HiddenField)e.Row.FindControl("hid_venue");
               
                BindVenue(ddl_venue);

                // The stored venue is preselected only when the row has one, and it must be among
                // the loaded venue ids or setting SelectedValue throws.
                if (hid_venue.Value != "")
                {
                    ddl_venue.SelectedValue = hid_venue.Value;
                }
               
            }
        }

        protected void grd_int_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The cast runs before the command name is checked, so every command raised by this
            // grid must come from a LinkButton.
            GridViewRow gr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "gadd")
            {
                HiddenField hid_vac = (HiddenField)gr.FindControl("hid_vac");
                HiddenField hid_schedule = (HiddenField)gr.FindControl("hid_schedule");
                DropDownList ddl_venue = (DropDownList)gr.FindControl("ddl_venue");
                TextBox txt_datetime = (TextBox)gr.FindControl("txt_datetime");

                // An empty schedule hidden field means no schedule exists for the application yet,
                // so it inserts; any other value updates that schedule id.
                if (hid_schedule.Value == "")
                {
                    DML("I", hid_schedule.Value, hid_vac.Value, ddl_venue.SelectedValue, txt_datetime.Text);
                    GetAll();
                    // Both the insert and update paths hide the error panel and show the success
                    // panel after rebinding.
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                    return;
                }
              
               
                 else if (hid_schedule.Value != "" )
                {

                    DML("U", hid_schedule.Value , hid_vac.Value, ddl_venue.SelectedValue, txt_datetime.Text);
                    GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;

                }
            }
        }


    }
}
