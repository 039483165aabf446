/*
 * Runs the web form for one recruitment plan. The plan has a header (business group, plan name,
 * plan, estimated and actual dates, remarks) and grids for requisition lines, action lines, factor
 * lines, instrument lines and interviewers. The header must be saved first: DML writes the id
 * returned by the header procedure into hid_ReqplanId, and each grid's add command shows an error
 * while that field is empty. Each grid is bound from a stored procedure with one blank row
 * appended for new entries. In most grids a row's add command inserts when the row's hidden line
 * id is empty and updates otherwise. Lookup buttons put a query result and a map of row control
 * client ids into Session, then open a popup on /Lov/lov.aspx that names those session keys.
 */
using HRMS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace HRMS.Recruitment
{
    /// <summary>
    /// ASP.NET creates a new page instance for each request, so the three private fields below
    /// carry nothing from one postback to the next. Anything that must survive between requests
    /// lives in control state, such as hid_ReqplanId and the grid rows, or in Session.
    /// </summary>
    public class RecruitmentPlan : System.Web.UI.Page
    {
        /// <summary>
        /// Scratch database helper shared by every method. Each method assigns a new instance
        /// before use, and several set it back to null afterwards, so no method may rely on a value
        /// left by another.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Rebuilt with an exact length for each procedure call. Positions matter: the save calls
        /// pass ExecuteSP_GetReturnStringVal the array index whose value they take back, for
        /// example 12 for the header and 18 for requisition lines.
        /// </summary>
        System.Data.SqlClient.SqlParameter[] spParams;
        /// <summary>
        /// Scratch result set, overwritten by nearly every method. A nested call such as a
        /// RowDataBound handler reassigning it does not affect a grid that was already given the
        /// previous DataSet, because DataSource keeps its own reference to the object.
        /// </summary>
        DataSet ds;

        protected Button btn_save;
        protected Button btn_cancel;
        protected Button btn_clear;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        protected DropDownList ddl_Busunit;
        protected RequiredFieldValidator req_Busunit;
        /// <summary>
        /// Holds the current plan header id as text; empty means the header has not been saved yet.
        /// It is filled from the decrypted query string, from GetAll, and from the value DML gets
        /// back. btn_save_Click uses it to choose insert or update, and the grids use it as the
        /// parent id for their lines.
        /// </summary>
        protected HiddenField hid_ReqplanId;
        protected TextBox txt_pln_name;
        protected TextBox txt_PlanDate;
        protected RequiredFieldValidator req_PlanDate;
        protected TextBox txt_estimated;
        protected RequiredFieldValidator req_Estimate;
        protected TextBox txt_estienddate;
        protected TextBox txt_AcDate;
        protected TextBox txt_AcendDate;
        protected TextBox txt_remarks;
        protected HiddenField hidTAB;
        /// <summary>
        /// Going by the procedures that bind them, GridView1 shows requisition lines, GridView2
        /// action lines, GridView3 factor lines, GridView4 instrument lines and GridView5
        /// interviewers.
        /// </summary>
        protected GridView GridView1;
        protected GridView GridView2;
        protected GridView GridView3;
        protected GridView GridView4;
        protected GridView GridView5;

        /// <summary>
        /// On the first request only, this loads an existing plan (when an id is given) and then
        /// binds the business group list, the requisition grid and the interviewer grid.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session values are needed later as audit ids in every save.
            // Response.Redirect(string) ends the response, so nothing below runs for a request
            // without them.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Binding happens only on the first request. On postbacks the grid rows are rebuilt
            // from view state, which is what lets the RowCommand and lookup handlers read the row
            // controls by index.
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    // The hidden field must be filled before GetAll runs, because GetAll reads its
                    // key from this field rather than from the query string.
                    hid_ReqplanId.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    // GetAll sets ddl_Busunit.SelectedValue before Bind_Bus_Group has filled the
                    // list. ListControl stores a value set on an empty list and applies it during
                    // DataBind; it throws there if that id is not among the bound groups.
                    GetAll();
                }
                Bind_Bus_Group();
                // These run after GetAll so that, for an existing plan, they read the loaded
                // header id. For a new plan they run with an empty hid_ReqplanId.
                GetAllDetail();
                GetAllInterviewDetail();
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Leaves without saving; fields typed on this page are lost.
            Response.Redirect("RecruitmentPlan_Index.aspx");
        }
        protected void btn_clear_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Opens the requisition lookup for a row of GridView1. The lookup is filled only with
        /// requisitions of the selected business group.
        /// </summary>
        protected void btn_lov_Req_Click(object sender, EventArgs e)
        {
            // Index 0 is the "--- Select ---" item with an empty value that Bind_Bus_Group
            // inserts. The same "> 0" test throughout the page therefore means a real business
            // group is chosen.
            if (ddl_Busunit.SelectedIndex > 0)
            {
                obj_db = new Database();
                // Single quotes in the selected value are doubled so that it stays inside the
                // quoted literal. The NOT IN clause leaves out requisitions already used on any
                // recruitment plan line, not only on this plan's lines.
                string SqlQuery = "SELECT L.REQUESITION_HEADER_ID as Rm,R.COMMENTS, L.POSITION_ID AS Posi, LD.CITY_ID,  " +
                           "(Select Name From PER_POSITIONS Where POSITION_ID = L.POSITION_ID) as Position," +
                           "(Select CITY_NAME From VALVIVEL_CITY Where CITY_ID = LD.CITY_ID) as CityName  " +
                           "FROM VALVIVEL_HR_REQUESITION_LINES AS L    " +
                           "INNER JOIN VALVIVEL_HR_REQUESITION_HEADER as R On L.REQUESITION_HEADER_ID = R.REQUESITION_HEADER_ID\r\n" +
                           $"                           inner join VALVIVEL_HR_LOCATION_DTL LD on LD.POSITION_ID = l.POSITION_ID  where R.BUSINESS_GROUP_ID = '{ddl_Busunit.SelectedValue.Replace("'", "''")}' and l.REQUESITION_HEADER_ID not in (select REQUEST_HEADER_ID from VALVIVEL_HR_RECRUITMENT_PLAN_LINES)";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(SqlQuery);
                // The button sits inside a cell, so Parent is the cell and Parent.Parent the
                // GridViewRow. If the template wraps the button in another control, the cast gives
                // null and reading RowIndex throws NullReferenceException.
                int rowIndex = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
                // A table cell is not a naming container, so FindControl on Cells[1] searches the
                // whole GridViewRow. The hidden fields and text boxes can therefore sit in any
                // column of the row.
                HiddenField i_ReqId = (HiddenField)GridView1.Rows[rowIndex].Cells[1].FindControl("hid_requestID");
                HiddenField i_PositionId = (HiddenField)GridView1.Rows[rowIndex].Cells[1].FindControl("hid_PosiID");
                HiddenField i_CityId = (HiddenField)GridView1.Rows[rowIndex].Cells[1].FindControl("hid_CityID");
                TextBox q_ReqId = (TextBox)GridView1.Rows[rowIndex].Cells[1].FindControl("txt_ReqId");
                TextBox Position = (TextBox)GridView1.Rows[rowIndex].Cells[1].FindControl("txt_Pos");
                TextBox City = (TextBox)GridView1.Rows[rowIndex].Cells[1].FindControl("txt_City");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Keys are rendered client ids, which include the row's naming container, so
                    // the map targets only the clicked row. Each id is paired with an ordinal 1 to
                    // 6. Add would throw on a repeated key, but the six controls here are
                    // distinct.
                    Dictionary<string, int> rtn = new Dictionary<string, int>();
                    rtn.Add(i_ReqId.ClientID, 1);
                    rtn.Add(q_ReqId.ClientID, 2);
                    rtn.Add(i_PositionId.ClientID, 3);
                    rtn.Add(i_CityId.ClientID, 4);
                    rtn.Add(Position.ClientID, 5);
                    rtn.Add(City.ClientID, 6);
                    // Every lookup on the page shares these two fixed session keys, so each lookup
                    // overwrites the data of the one before it.
                    Session["lov_ds"] = ds;
                    Session["lov_rtn_info"] = rtn;
                }
                else
                {
                    // With no rows, only the empty DataSet is stored. Session["lov_rtn_info"] is
                    // not touched and keeps whatever an earlier lookup stored.
                    Session["lov_ds"] = ds;
                }
                string strScript = "/Lov/lov.aspx";
                // The popup gets only the names of the two session keys in its query string; the
                // data itself stays on the server in Session.
                string strScriptFinl = "window.open('" + strScript + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
                // Response.Write puts the script ahead of the page markup. The browser runs it
                // while parsing the response to this postback, and that opens the window.
                Response.Write("<script language=javascript>" + strScriptFinl + "</script>");
            }
            else
            {
                divmessage.Visible = true;
                // Nothing is queried and no popup opens while the business group is unselected.
                lbl_msg.Text = "Please Select Bussiness Group..!";
            }
        }
        /// <summary>
        /// Saves the header. An empty hid_ReqplanId leads to insert ("I") and a filled one to
        /// update ("U"). Either way, the business group must be chosen.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // After an insert, DML stores the returned id in hid_ReqplanId. If the procedure
            // returns "57", the field becomes "57", so the next save on the same page takes the
            // update branch, and the grid add commands are no longer blocked.
            if (hid_ReqplanId.Value == "")
            {
                if (ddl_Busunit.SelectedIndex > 0)
                {
                    DML("I");
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Indicate required information...!";
                }
            }
            else if (hid_ReqplanId.Value != "")
            {
                if (ddl_Busunit.SelectedIndex > 0)
                {
                    DML("U");
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_msg.Text = "Indicate required information...!";
                }
            }
            // DML wrote converted date strings back into these same text boxes before saving. They
            // are converted back here, after the save, so the boxes show the format the user
            // typed.
            txt_AcDate.Text = Global.YMDtoDMY(txt_AcDate.Text);
            txt_AcendDate.Text = Global.YMDtoDMY(txt_AcendDate.Text);
            txt_estienddate.Text = Global.YMDtoDMY(txt_estienddate.Text);
            txt_estimated.Text = Global.YMDtoDMY(txt_estimated.Text);
            txt_PlanDate.Text = Global.YMDtoDMY(txt_PlanDate.Text);

        }
        /// <summary>
        /// Handles add, action and delete commands from a GridView1 row. All row values are read up
        /// front, whatever the command.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command source must be a LinkButton; any other control raises
            // InvalidCastException. Its NamingContainer is the GridViewRow that holds the clicked
            // link.
            int index = ((((LinkButton)e.CommandSource).NamingContainer) as GridViewRow).RowIndex;
            // The `as` casts give null when a control id is missing from the template, and the
            // following .Value or .Text then throws NullReferenceException.
            HiddenField i_hid = GridView1.Rows[index].FindControl("hid_line_id") as HiddenField;
            string line_id = i_hid.Value;
            string requestId = (GridView1.Rows[index].FindControl("hid_requestID") as HiddenField).Value;
            string req = (GridView1.Rows[index].FindControl("txt_ReqId") as TextBox).Text;
            string positionId = (GridView1.Rows[index].FindControl("hid_PosiID") as HiddenField).Value;
            string cityId = (GridView1.Rows[index].FindControl("hid_CityID") as HiddenField).Value;
            string Estimate = (GridView1.Rows[index].FindControl("txt_ESTIMATEDStart") as TextBox).Text;
            string EstimateEnd = (GridView1.Rows[index].FindControl("txt_ESTIMATEDEnd") as TextBox).Text;
            // Thousands separators are removed before saving, so "12,500" is sent as "12500".
            // Other characters pass through unchanged.
            string salary_frm = (GridView1.Rows[index].FindControl("txt_salary_rng_frm") as TextBox).Text.Replace(",", "");
            string salary_to = (GridView1.Rows[index].FindControl("txt_salary_rng_to") as TextBox).Text.Replace(",", "");
            string duration = (GridView1.Rows[index].FindControl("txt_duration") as TextBox).Text;
            string desc = (GridView1.Rows[index].FindControl("txt_desc") as TextBox).Text;
            if (e.CommandName == "gadd")
            {
                if (hid_ReqplanId.Value != "")
                {
                    // The blank row appended by GetAllDetail has an empty hid_line_id, so it
                    // inserts. Rows loaded from the database carry their line id, so they update.
                    // Both paths also need the visible requisition text, which the lookup popup
                    // fills.
                    if (line_id == "" && req != "")
                    {
                        // DML_DETAIL throws on a database failure, and this handler does not catch
                        // it. The failure then reaches the page unhandled and the messages below
                        // are not set.
                        DML_DETAIL("I", line_id, requestId, positionId, cityId, Estimate, EstimateEnd, salary_frm, salary_to, desc, duration);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (line_id != "" && req != "")
                    {
                        DML_DETAIL("U", line_id, requestId, positionId, cityId, Estimate, EstimateEnd, salary_frm, salary_to, desc, duration);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
                    // Rebinding reloads the saved lines and adds a fresh blank row. Values typed
                    // into other rows but not yet saved are replaced.
                    GetAllDetail();
                    diverrmessage.Visible = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
            else if (e.CommandName == "gAction")
            {
                // The header id comes from the row's own hidden field, through GridViewMethod. The
                // redirect happens only when the page header id, the row's requisition text and
                // that row value are all non-empty; otherwise nothing happens.
                string reqplanid = GridViewMethod(e);
                if (hid_ReqplanId.Value != "" && req != "" && reqplanid != "")
                {
                    obj_db = new Database();
                    ds = new DataSet();
                    spParams = new System.Data.SqlClient.SqlParameter[2];
                    spParams[0] = obj_db.dbParameter("@RECRUITMENT_PLAN_HEADER_ID", hid_ReqplanId.Value, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@RECRUITMENT_PLAN_ACTION_ID", "%", "String", "In");
                    // "%" is passed as the action line key to get the rows for this header.
                    ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_RECRUITMENT_PLAN_ACTION_LINES", spParams);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row's value is stored. When the query returns no rows,
                        // the session key keeps any earlier value.
                        Session["hid_line_ids"] = ds.Tables[0].Rows[0]["hid_ReqplanId"].ToString();
                    }
                    // The line id is encrypted with Global.Encrypt, matching the Global.Decrypt
                    // used on "id" in Page_Load. Response.Redirect ends the response here.
                    Response.Redirect("ActionDetail.aspx?id=" + Global.Encrypt(line_id));

                }
            }
            else if (e.CommandName == "gDelete")
            {
                // Delete does not check hid_ReqplanId or the row's fields. DBNull.Value.ToString()
                // returns an empty string, so both salary parameters, the description and the
                // duration are sent as "".
                DML_DETAIL("D", line_id, requestId, positionId, cityId, Estimate, EstimateEnd, System.DBNull.Value.ToString(), System.DBNull.Value.ToString(), "", "");
                divmessage.Visible = true;
                lbl_msg.Text = Global.delete_msg;
                // The grid is rebound after the delete, so the deleted line disappears and a blank
                // row is added again.
                GetAllDetail();
            }
        }
        /// <summary>
        /// Finds the row from the LinkButton's NamingContainer, in the same way as the RowCommand
        /// handlers, and reads that row's hid_ReqplanId field.
        /// </summary>
        private static string GridViewMethod(GridViewCommandEventArgs e)
        {
            // "&nbsp;" is what an empty grid cell renders as, so it is removed to leave an empty
            // string for rows without a value.
            return (((((LinkButton)e.CommandSource).NamingContainer as GridViewRow).FindControl("hid_ReqplanId") as HiddenField).Value).Replace("&nbsp;", "");
        }
        /// <summary>
        /// Saves the header with the given operation code and stores the id the procedure gives
        /// back in hid_ReqplanId. btn_save_Click depends on that store for its insert-then-update
        /// behaviour.
        /// </summary>
        protected void DML(string dml_type)
        {
            // The conversions are written back into the text boxes rather than into locals, so the
            // boxes hold the converted text until btn_save_Click converts them back.
            txt_estienddate.Text = Global.DMYtoYMD(txt_estienddate.Text);
            txt_estimated.Text = Global.DMYtoYMD(txt_estimated.Text);
            txt_AcDate.Text = Global.DMYtoYMD(txt_AcDate.Text);
            txt_AcendDate.Text = Global.DMYtoYMD(txt_AcendDate.Text);
            txt_PlanDate.Text = Global.DMYtoYMD(txt_PlanDate.Text);
            obj_db = new Database();
            spParams = new System.Data.SqlClient.SqlParameter[14];
            spParams[0] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_ReqplanId.Value, "Int32", "In");
            // The value comes from the dropdown's DataValueField, BUSINESS_GROUP_ID, bound in
            // Bind_Bus_Group.
            spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_Busunit.SelectedValue, "Int32", "In");
            spParams[2] = obj_db.dbParameter("@ESTIMATED_START_DATE", txt_estimated.Text, "DateTime", "In");
            spParams[3] = obj_db.dbParameter("@ESTIMATED_END_DATE", txt_estienddate.Text, "DateTime", "In");
            spParams[4] = obj_db.dbParameter("@ACTUAL_START_DATE", txt_AcDate.Text, "DateTime", "In");
            spParams[5] = obj_db.dbParameter("ACTUAL_END_DATE", txt_AcendDate.Text, "DateTime", "In");
            spParams[6] = obj_db.dbParameter("@remarks", txt_remarks.Text.Trim(), "String", "In");
            spParams[7] = obj_db.dbParameter("@PLAN_DATE", txt_PlanDate.Text, "String", "In");
            // Session["u_id"] fills both the created-by and last-updated-by columns.
            // Session["s_id"] fills the last-update-login column. Page_Load has already redirected
            // any request where either value is missing.
            spParams[8] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[10] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[11] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            // @POUT sits at index 12, and index 12 is the position passed to
            // ExecuteSP_GetReturnStringVal below. Adding or removing a parameter ahead of it would
            // shift that position.
            spParams[12] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParams[13] = obj_db.dbParameter("@PLAN_NAME", txt_pln_name.Text, "String", "In");
            // Overwriting hid_ReqplanId here is what turns a new plan into a saved one for every
            // later grid command on this page.
            hid_ReqplanId.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_RECRUITMENT_PLAN_HEADER", spParams, 12);
        }
        /// <summary>
        /// Loads one plan header into the form fields from hid_ReqplanId. The actual dates are read
        /// with a separate query.
        /// </summary>
        protected void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new System.Data.SqlClient.SqlParameter[1];
            // An empty field would be sent as "%". Page_Load calls this method only after filling
            // the field.
            spParams[0] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", (hid_ReqplanId.Value == "" ? "%" : hid_ReqplanId.Value), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_RECRUITMENT_PLAN_HEADER", spParams);
            // Only the first returned row is used. If no row comes back, the form fields keep
            // their current values.
            if (ds.Tables[0].Rows.Count > 0)
            {
                hid_ReqplanId.Value = ds.Tables[0].Rows[0]["REC_PLAN_HEADER_ID"].ToString();
                ddl_Busunit.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                // The plan date text box is filled from the row's CREATION_DATE column.
                txt_PlanDate.Text = ds.Tables[0].Rows[0]["CREATION_DATE"].ToString(); ;
                txt_estimated.Text = ds.Tables[0].Rows[0]["ESTIMATED_START_DATE"].ToString();
                txt_estienddate.Text = ds.Tables[0].Rows[0]["ESTIMATED_END_DATE"].ToString();
                // The header procedure does not return the actual dates, so they are read from the
                // header row itself.
                long planNo;
                // TryParse leaves planNo at 0 when the hidden value is not a whole number.
                // Concatenating the long puts only digits into the SQL text.
                long.TryParse(hid_ReqplanId.Value, out planNo);
                // FORMAT with 'dd-MM-yyyy' returns day-month-year text with a two-digit day and
                // month. A null date comes back as DBNull, which ToString turns into an empty text
                // box.
                DataSet dsActual = obj_db.Local_GetDataSet("select FORMAT(ACTUAL_START_DATE, 'dd-MM-yyyy') as ACTUAL_START_DATE, FORMAT(ACTUAL_END_DATE, 'dd-MM-yyyy') as ACTUAL_END_DATE from VALVIVEL_HR_RECRUITMENT_PLAN_HEADER where REC_PLAN_HEADER_ID=" + planNo);
                if (dsActual.Tables[0].Rows.Count > 0)
                {
                    txt_AcDate.Text = dsActual.Tables[0].Rows[0]["ACTUAL_START_DATE"].ToString();
                    txt_AcendDate.Text = dsActual.Tables[0].Rows[0]["ACTUAL_END_DATE"].ToString();
                }
                txt_remarks.Text = ds.Tables[0].Rows[0]["Remarks"].ToString();
                txt_pln_name.Text = ds.Tables[0].Rows[0]["PLAN_NAME"].ToString();
            }
        }
        /// <summary>
        /// Saves, updates or deletes one requisition line of the current header through
        /// SP_DML_VALVIVEL_HR_RECRUITMENT_PLAN_LINES. Only the two estimated dates are converted;
        /// the other values pass through as given.
        /// </summary>
        private void DML_DETAIL(string DML_Type, string id, string ReqID, string PositionID, string CityID, string EstimateStart, string EstimateEnd, string salary_frm, string salary_to, string desc, string duration)
        {
            // Both estimate dates are converted with DMYtoYMD into locals, unlike DML, which
            // writes the converted text back into the text boxes.
            EstimateStart = Global.DMYtoYMD(EstimateStart);
            EstimateEnd = Global.DMYtoYMD(EstimateEnd);
            obj_db = new Database();
            try
            {
                spParams = new System.Data.SqlClient.SqlParameter[19];
                spParams[0] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_ReqplanId.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@REC_PLAN_LINE_ID", id, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@REQUEST_HEADER_ID", ReqID, "Int32", "In");
                spParams[3] = obj_db.dbParameter("@POSITION_ID", PositionID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@CITY_ID", CityID, "String", "In");
                // The business group comes from the header dropdown, not from the row, so every
                // line is saved under the group currently shown.
                spParams[5] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_Busunit.SelectedValue, "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ESTIMATED_START_DATE", EstimateStart, "DateTime", "In");
                spParams[7] = obj_db.dbParameter("@ESTIMATED_END_DATE", EstimateEnd, "DateTime", "In");
                // DBNull.Value.ToString() is an empty string, so both actual dates go to the
                // procedure as "" on every call.
                spParams[8] = obj_db.dbParameter("@ACTUAL_END_DATE", System.DBNull.Value.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@ACTUAL_START_DATE", System.DBNull.Value.ToString(), "String", "In");
                spParams[10] = obj_db.dbParameter("@SALARY_RANGE_FROM", salary_frm, "String", "In");
                spParams[11] = obj_db.dbParameter("@SALARY_RANGE_TO", salary_to, "String", "In");
                spParams[12] = obj_db.dbParameter("@DESCRIPTION", desc, "String", "In");
                spParams[13] = obj_db.dbParameter("@DURATION", duration, "String", "In");
                spParams[14] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
                spParams[16] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[17] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[18] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // Index 18 is @POUT in this array, so the procedure's output value is read into
                // id.
                id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_RECRUITMENT_PLAN_LINES", spParams, 18);
                obj_db = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                // Only the message text survives, prefixed with "Application Error:". The original
                // exception is not attached as InnerException, so its type and stack are lost to
                // the caller.
                throw new Exception("Application Error:" + ex.Message);
            }
        }
        /// <summary>
        /// Binds GridView1 with this header's requisition lines, using "%" as the line key.
        /// </summary>
        protected void GetAllDetail()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new System.Data.SqlClient.SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_ReqplanId.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@REC_PLAN_LINE_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_RECRUITMENT_PLAN_LINES", spParams);
            // The loop body runs once, appending one empty row. That row gives the grid an entry
            // row for a new line even when no lines exist yet.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            // The whole DataSet is bound; GridView uses its first table, the one that received the
            // extra row.
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }
        /// <summary>
        /// Fills the business group dropdown with every row of HR_BUSINESS_GROUP, with no filter.
        /// </summary>
        protected void Bind_Bus_Group()
        {
            obj_db = new Database();
            string SqlQuery = "Select B.BUSINESS_GROUP_ID,B.BUSINESS_GROUP_NAME From HR_BUSINESS_GROUP B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(SqlQuery);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Busunit.DataTextField = "BUSINESS_GROUP_NAME";
                ddl_Busunit.DataValueField = "BUSINESS_GROUP_ID";
                ddl_Busunit.DataSource = ds;
                ddl_Busunit.DataBind();
                // This empty-valued first item is why SelectedIndex > 0 means a real business
                // group throughout the page. It is inserted after DataBind, so the bind does not
                // remove it.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_Busunit.Items.Insert(0, li);
            }
            else
            {
                // With no groups the list ends up holding only the select item, so every check
                // that needs a business group fails.
                ddl_Busunit.DataSource = null;
                ddl_Busunit.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_Busunit.Items.Insert(0, li);
            }
            obj_db = null;
            ds = null;
        }
        /// <summary>
        /// Saves one action line. Any exception is passed on to the caller after the fields are
        /// cleared.
        /// </summary>
        private void DML_DETAILAction(string id, string DML_Type, string reqid, string postionID, string CityID, string ActionID, string Totalmarks, string passingmarks, string EvlNo, string Datefrom, string Dateto, string Remarks, string NextAction)
        {
            // Only the two action dates are converted; marks and ids pass through as given.
            Datefrom = Global.DMYtoYMD(Datefrom);
            Dateto = Global.DMYtoYMD(Dateto);
            obj_db = new Database();
            ds = new DataSet();
            spParams = new System.Data.SqlClient.SqlParameter[19];
            try
            {
                spParams[0] = obj_db.dbParameter("@RECRUITMENT_PLAN_HEADER_ID", hid_ReqplanId.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@REQUEST_HEADER_ID", reqid, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@POSITION_ID", postionID, "Int32", "In");
                // City, action, marks and next action are all sent as Int32 parameters built from
                // the row's strings.
                spParams[3] = obj_db.dbParameter("@CITY_ID", CityID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ACTION_ID", ActionID, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@TOTAL_MARKS", Totalmarks, "Int32", "In");
                spParams[6] = obj_db.dbParameter("@EVAL_HEADER_ID", EvlNo, "Int32", "In");
                spParams[7] = obj_db.dbParameter("@PASSING_MARKS", passingmarks, "Int32", "In");
                // As with the other line saves, the business group comes from the header dropdown.
                spParams[8] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_Busunit.SelectedValue, "Int32", "In");
                spParams[9] = obj_db.dbParameter("@DATE_FROM", Datefrom, "DateTime", "In");
                spParams[10] = obj_db.dbParameter("@DATE_TO", Dateto, "DateTime", "In");
                spParams[11] = obj_db.dbParameter("@REMARKS", Remarks, "String", "In");
                spParams[12] = obj_db.dbParameter("@NEXT_ACTION_ID", NextAction, "Int32", "In");
                spParams[13] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[16] = obj_db.dbParameter("@DML_Type", DML_Type, "String", "In");
                spParams[17] = obj_db.dbParameter("@Pout", "0", "Int32", "Out");
                spParams[18] = obj_db.dbParameter("@RECRUITMENT_PLAN_ACTION_ID", id, "Int32", "In");
                id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_RECRUITMENT_PLAN_ACTION_LINES", spParams, 18);
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception)
            {
                obj_db = null;
                ds = null;
                spParams = null;
                throw;
            }
        }
        /// <summary>
        /// Requisition lookup for a GridView2 row. It reads VALVIVEL_HR_REQUEST_LOC_LINES with the
        /// CITY table, does not exclude requisitions already planned, and reopens the action tab
        /// afterwards.
        /// </summary>
        protected void btn_lov_ReqAction_Click(object sender, EventArgs e)
        {
            if (ddl_Busunit.SelectedIndex > 0)
            {
                obj_db = new Database();
                // The selected value is quoted and its single quotes doubled, the same as in the
                // other lookup queries.
                string SqlQuery = "SELECT L.REQUEST_HEADER_ID as Rm,R.COMMENTS, L.POSITION_ID AS Posi, L.CITY_ID,   " +
                    "(Select Name From PER_POSITIONS Where POSITION_ID = L.POSITION_ID) as Position, " +
                    "(Select CITY_NAME From CITY Where CITY_ID = L.CITY_ID) as CityName    " +
                    "FROM VALVIVEL_HR_REQUEST_LOC_LINES AS L    " +
                    "INNER JOIN VALVIVEL_HR_REQUESITION_HEADER as R On L.REQUEST_HEADER_ID = R.REQUESITION_HEADER_ID " +
                    $" where R.BUSINESS_GROUP_ID = '{ddl_Busunit.SelectedValue.Replace("'", "''")}'";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(SqlQuery);
                int rowIndex = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
                // The row's requisition id hidden field here is hid_Reqid, while GridView1 uses
                // hid_requestID. GridView2_RowCommand reads hid_Reqid.
                HiddenField i_ReqId = (HiddenField)GridView2.Rows[rowIndex].Cells[1].FindControl("hid_Reqid");
                HiddenField i_PositionId = (HiddenField)GridView2.Rows[rowIndex].Cells[1].FindControl("hid_PosiID");
                HiddenField i_CityId = (HiddenField)GridView2.Rows[rowIndex].Cells[1].FindControl("hid_CityID");
                TextBox q_ReqId = (TextBox)GridView2.Rows[rowIndex].Cells[1].FindControl("txt_ReqId");
                TextBox Position = (TextBox)GridView2.Rows[rowIndex].Cells[1].FindControl("txt_Pos");
                TextBox City = (TextBox)GridView2.Rows[rowIndex].Cells[1].FindControl("txt_City");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Dictionary<string, int> rtn = new Dictionary<string, int>();
                    rtn.Add(i_ReqId.ClientID, 1);
                    rtn.Add(q_ReqId.ClientID, 2);
                    rtn.Add(i_PositionId.ClientID, 3);
                    rtn.Add(i_CityId.ClientID, 4);
                    rtn.Add(Position.ClientID, 5);
                    rtn.Add(City.ClientID, 6);
                    Session["lov_ds"] = ds;
                    Session["lov_rtn_info"] = rtn;
                }
                else
                {
                    Session["lov_ds"] = ds;
                }
                string strScript = "/Lov/lov.aspx";
                string strScriptFinl = "window.open('" + strScript + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
                Response.Write("<script language=javascript>" + strScriptFinl + "</script>");
            }
            else
            {
                divmessage.Visible = true;
                lbl_msg.Text = "Please Select Bussiness Group..!";
            }
            // Registered on every click, even when no group is selected, so the postback page
            // shows the action tab again. The registration uses the key "Tab_Show"; ASP.NET keeps
            // one script for each type and key pair.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#Action_click').tab('show');", true);
        }
        /// <summary>
        /// Evaluation lookup for a GridView2 row. It lists evaluation headers of the selected
        /// business group together with their action.
        /// </summary>
        protected void btn_lov_Eval_Click(object sender, EventArgs e)
        {
            if (ddl_Busunit.SelectedIndex > 0)
            {
                obj_db = new Database();
                // Both tables have a DESCRIPTION column. When a DataAdapter fills a DataTable it
                // renames the second copy (DESCRIPTION1), so both values reach the lookup.
                string SqlQuery = "SELECT H.EVAL_HEADER_ID,H.DESCRIPTION,H.ACTION_ID,A.DESCRIPTION " +
                    "From VALVIVEL_HR_EVAL_HEADER H inner join VALVIVEL_HR_RECRUITMENT_ACTIONS A on A.ACTION_ID = H.ACTION_ID " +
                    $"where h.BUSINESS_GROUP_ID =  '{ddl_Busunit.SelectedValue.Replace("'", "''")}'";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(SqlQuery);
                int rowIndex = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
                HiddenField i_EvalId = (HiddenField)GridView2.Rows[rowIndex].Cells[1].FindControl("hid_evelID_Action");
                HiddenField i_ActionId = (HiddenField)GridView2.Rows[rowIndex].Cells[1].FindControl("hid_Acion_ID");
                TextBox EvalID = (TextBox)GridView2.Rows[rowIndex].Cells[1].FindControl("txt_evalName");
                TextBox q_aCTION = (TextBox)GridView2.Rows[rowIndex].Cells[1].FindControl("txt_Action");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // This lookup maps four row controls: the evaluation id and name, and the
                    // action id and name fields.
                    Dictionary<string, int> rtn = new Dictionary<string, int>();
                    rtn.Add(i_EvalId.ClientID, 1);
                    rtn.Add(EvalID.ClientID, 2);
                    rtn.Add(i_ActionId.ClientID, 3);
                    rtn.Add(q_aCTION.ClientID, 4);
                    Session["lov_ds"] = ds;
                    Session["lov_rtn_info"] = rtn;
                }
                else
                {
                    Session["lov_ds"] = ds;
                }
                string strScript = "/Lov/lov.aspx";
                string strScriptFinl = "window.open('" + strScript + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
                Response.Write("<script language=javascript>" + strScriptFinl + "</script>");
            }
            else
            {
                divmessage.Visible = true;
                lbl_msg.Text = "Please Select Bussiness Group..!";
            }
            Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#Action_click').tab('show');", true);
        }
        /// <summary>
        /// Fills one row's next-action dropdown with every recruitment action, whatever the
        /// business group. GridView2_RowDataBound calls it once per data row.
        /// </summary>
        private void Bind_ddl_NextAction(DropDownList ddl_Action)
        {
            obj_db = new Database();
            ds = new DataSet();
            try
            {
                string Sqlquery = "select ACTION_ID , DESCRIPTION  from VALVIVEL_HR_RECRUITMENT_ACTIONS ";
                ds = obj_db.Local_GetDataSet(Sqlquery);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_Action.DataTextField = "Description";
                    ddl_Action.DataValueField = "ACTION_ID";
                    ddl_Action.DataSource = ds.Tables[0];
                    ddl_Action.DataBind();
                    // The empty-valued first item lets a row with no stored next action keep a
                    // valid selection. It is inserted after DataBind, so the bind does not remove
                    // it.
                    ListItem ls = new ListItem("-----Select-----", "");
                    ddl_Action.Items.Insert(0, ls);
                    obj_db = null;
                    ds = null;
                    ls = null;
                }
                else
                {
                    ddl_Action.DataSource = null;
                    ddl_Action.DataBind();
                    ListItem ls = new ListItem("-----Select-----", "");
                    // The items are cleared explicitly so that only the select item remains when
                    // the table is empty.
                    ddl_Action.Items.Clear();
                    ddl_Action.Items.Insert(0, ls);
                    obj_db = null;
                    ds = null;
                    ls = null;
                }
            }
            catch (Exception)
            {
                // A failed query stops here without reaching the caller. The dropdown keeps
                // whatever items it had, and the caller then goes on to set its SelectedValue.
                obj_db = null;
                ds = null;
            }
        }
        /// <summary>
        /// Binds GridView2 with this header's action lines, using "%" as the action key, plus one
        /// blank row for entry.
        /// </summary>
        protected void GetAllDetailAction()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new System.Data.SqlClient.SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@RECRUITMENT_PLAN_HEADER_ID", hid_ReqplanId.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@RECRUITMENT_PLAN_ACTION_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_RECRUITMENT_PLAN_ACTION_LINES", spParams);
            // Runs once and appends the blank entry row, as in GetAllDetail.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView2.DataSource = ds;
            GridView2.DataBind();
        }
        /// <summary>
        /// Runs for each row while GridView2 binds, so the action query runs once per data row.
        /// Three saved lines plus the blank row cost four queries.
        /// </summary>
        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_Action = (DropDownList)e.Row.FindControl("ddl_NextAction");
                HiddenField hid_ActionId = (HiddenField)e.Row.FindControl("hid_NextAction");
                if (ddl_Action != null)
                {
                    Bind_ddl_NextAction(ddl_Action);
                }
                // The blank row's hidden value is "", which matches the inserted select item. A
                // stored action id missing from the list makes the SelectedValue assignment throw
                // ArgumentOutOfRangeException.
                ddl_Action.SelectedValue = Convert.ToString(hid_ActionId.Value);
            }
        }
        /// <summary>
        /// Handles the add command of a GridView2 row by inserting or updating one action line.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = ((((LinkButton)e.CommandSource).NamingContainer) as GridViewRow).RowIndex;
            HiddenField i_hid = GridView2.Rows[index].FindControl("hid_Actionline_id") as HiddenField;
            string line_id = i_hid.Value;
            string requestId = (GridView2.Rows[index].FindControl("hid_Reqid") as HiddenField).Value;
            string ACtionID = (GridView2.Rows[index].FindControl("hid_Acion_ID") as HiddenField).Value;
            string positionId = (GridView2.Rows[index].FindControl("hid_PosiID") as HiddenField).Value;
            string cityId = (GridView2.Rows[index].FindControl("hid_CityID") as HiddenField).Value;
            string NextAction = (GridView2.Rows[index].FindControl("hid_NextAction") as HiddenField).Value;
            string EvalID = (GridView2.Rows[index].FindControl("hid_evelID_Action") as HiddenField).Value;
            string remarks = (GridView2.Rows[index].FindControl("txt_Remarks") as TextBox).Text;
            string Totalmarks = (GridView2.Rows[index].FindControl("txt_Totalmarks") as TextBox).Text;
            string Passingmarks = (GridView2.Rows[index].FindControl("txt_PassingMarks") as TextBox).Text;
            string Datefrom = (GridView2.Rows[index].FindControl("txt_DATE_FROM") as TextBox).Text;
            string Dateto = (GridView2.Rows[index].FindControl("txt_DATE_TO") as TextBox).Text;
            // The next action sent to the save is the dropdown's current selection, read at
            // command time.
            string NextActionID = (GridView2.Rows[index].FindControl("ddl_NextAction") as DropDownList).SelectedValue;
            if (e.CommandName == "gadd")
            {
                if (hid_ReqplanId.Value != "")
                {
                    // The try block catches what DML_DETAILAction rethrows and shows its message
                    // in lbl_err_msg instead of failing the page.
                    try
                    {
                    // Insert and update both need the requisition id hidden field, which the
                    // lookup popup fills. The row's line id decides between them.
                    if (line_id == "" && requestId != "")
                    {
                        DML_DETAILAction(line_id, "I", requestId, positionId, cityId, ACtionID, Totalmarks, Passingmarks, EvalID, Datefrom, Dateto, remarks, NextActionID);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                        // GetAllDetail rebinds GridView1 after the save.
                        GetAllDetail();
                    }
                    else if (line_id != "" && requestId != "")
                    {
                        DML_DETAILAction(line_id, "U", requestId, positionId, cityId, ACtionID, Totalmarks, Passingmarks, EvalID, Datefrom, Dateto, remarks, NextActionID);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                        GetAllDetail();
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
                    diverrmessage.Visible = false;
                    }
                    catch (Exception ex)
                    {
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = ex.Message;
                    }
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
        }
        /// <summary>
        /// Saves one scoring factor line. Exceptions are passed on to the caller.
        /// </summary>
        private void DML_DETAILFactor(string id, string DML_Type, string reqid, string postionID, string CityID, string ActionID, string Totalmarks, string passingmarks, string EvlNo, string Factor)
        {
            // Builds the sixteen parameters for SP_DML_VALVIVEL_HR_REQUISITION_FACTORS. The fields
            // are cleared and the exception rethrown if building or calling fails.
            obj_db = new Database();
            ds = new DataSet();
            spParams = new System.Data.SqlClient.SqlParameter[16];
            try
            {
                spParams[0] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_ReqplanId.Value, "Int32", "In");
                // The requisition parameter here is named @REQUESITION_HEADER_ID, while DML_DETAIL
                // and DML_DETAILAction use @REQUEST_HEADER_ID.
                spParams[1] = obj_db.dbParameter("@REQUESITION_HEADER_ID", reqid, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@POSITION_ID", postionID, "Int32", "In");
                spParams[3] = obj_db.dbParameter("@CITY_ID", CityID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ACTION_ID", ActionID, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@TOTAL_MARKS", Totalmarks, "Int32", "In");
                spParams[6] = obj_db.dbParameter("@EVAL_HEADER_ID", EvlNo, "Int32", "In");
                spParams[7] = obj_db.dbParameter("@PASSING_MARKS", passingmarks, "Int32", "In");
                spParams[8] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_Busunit.SelectedValue, "Int32", "In");
                // GridView3_RowCommand passes the dropdown selection here and the evaluation
                // hidden field as EvlNo.
                spParams[9] = obj_db.dbParameter("@FACTOR_ID", Factor, "Int32", "In");
                spParams[10] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[13] = obj_db.dbParameter("@DML_Type", DML_Type, "String", "In");
                spParams[14] = obj_db.dbParameter("@Pout", "0", "Int32", "Out");
                // The factor line id parameter is sent the row's line id, and the output is read
                // from index 15, which is this parameter rather than @Pout at 14.
                spParams[15] = obj_db.dbParameter("@REQUISITION_FACTOR_ID", id, "Int32", "In");
                id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_REQUISITION_FACTORS", spParams, 15);
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception)
            {
                obj_db = null;
                ds = null;
                spParams = null;
                throw;
            }
        }
        /// <summary>
        /// Fills a factor dropdown with the factors of the business group selected when the row
        /// binds. Rows bound before a group is chosen query with an empty group value.
        /// </summary>
        private void Bind_ddl_Factor(DropDownList ddl_Factor)
        {
            obj_db = new Database();
            ds = new DataSet();
            try
            {
                // The group value is quoted and its single quotes doubled before it is joined into
                // the SQL text.
                string Sqlquery = "Select FACTOR_ID,DESCRIPTION From VALVIVEL_HR_FACTORS Where BUSINESS_GROUP_ID  = '" + ddl_Busunit.SelectedValue.Replace("'", "''") + "'";
                ds = obj_db.Local_GetDataSet(Sqlquery);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_Factor.DataTextField = "DESCRIPTION";
                    ddl_Factor.DataValueField = "FACTOR_ID";
                    ddl_Factor.DataSource = ds.Tables[0];
                    ddl_Factor.DataBind();
                    // The empty-valued select item lets rows with no stored factor bind without
                    // error in the RowDataBound handlers.
                    ListItem ls = new ListItem("-----Select-----", "");
                    ddl_Factor.Items.Insert(0, ls);
                    obj_db = null;
                    ds = null;
                    ls = null;
                }
                else
                {
                    ddl_Factor.DataSource = null;
                    ddl_Factor.DataBind();
                    ListItem ls = new ListItem("-----Select-----", "");
                    ddl_Factor.Items.Clear();
                    ddl_Factor.Items.Insert(0, ls);
                    obj_db = null;
                    ds = null;
                    ls = null;
                }
            }
            catch (Exception)
            {
                obj_db = null;
                ds = null;
            }
        }
        /// <summary>
        /// Binds GridView3 with this header's factor lines, using "%" as the factor key, plus one
        /// blank entry row.
        /// </summary>
        protected void GetAllDetailFactor()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new System.Data.SqlClient.SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_ReqplanId.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@REQUISITION_FACTOR_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_REQUISITION_FACTORS", spParams);
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView3.DataSource = ds;
            GridView3.DataBind();
        }
        /// <summary>
        /// Requisition lookup for a GridView3 row. It reads VALVIVEL_HR_LOCATION_DTL without
        /// excluding planned requisitions, and shows the interview tab afterwards.
        /// </summary>
        protected void btn_lov_Req_Factor_Click(object sender, EventArgs e)
        {
            if (ddl_Busunit.SelectedIndex > 0)
            {
                obj_db = new Database();
                // As in the other lookups, the business group is embedded as a quoted literal with
                // its single quotes doubled.
                string SqlQuery = "SELECT L.REQUEST_HEADER_ID as Rm,R.COMMENTS, L.POSITION_ID AS Posi, L.CITY_ID,   " +
                    "(Select Name From PER_POSITIONS Where POSITION_ID = L.POSITION_ID) as Position, " +
                    "(Select CITY_NAME From Valvivel_CITY Where CITY_ID = L.CITY_ID) as CityName    " +
                    "FROM VALVIVEL_HR_LOCATION_DTL AS L    " +
                    "INNER JOIN VALVIVEL_HR_REQUESITION_HEADER as R On L.REQUEST_HEADER_ID = R.REQUESITION_HEADER_ID " +
                    $" where R.BUSINESS_GROUP_ID = '{ddl_Busunit.SelectedValue.Replace("'", "''")}'";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(SqlQuery);
                // The row is found through the button's grandparent; the FindControl calls below
                // then search the whole GridView3 row.
                int rowIndex = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
                HiddenField i_ReqId = (HiddenField)GridView3.Rows[rowIndex].Cells[1].FindControl("hid_requestID");
                HiddenField i_PositionId = (HiddenField)GridView3.Rows[rowIndex].Cells[1].FindControl("hid_PosiID");
                HiddenField i_CityId = (HiddenField)GridView3.Rows[rowIndex].Cells[1].FindControl("hid_CityID");
                TextBox q_ReqId = (TextBox)GridView3.Rows[rowIndex].Cells[1].FindControl("txt_ReqId");
                TextBox Position = (TextBox)GridView3.Rows[rowIndex].Cells[1].FindControl("txt_Pos");
                TextBox City = (TextBox)GridView3.Rows[rowIndex].Cells[1].FindControl("txt_City");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Dictionary<string, int> rtn = new Dictionary<string, int>();
                    rtn.Add(i_ReqId.ClientID, 1);
                    rtn.Add(q_ReqId.ClientID, 2);
                    rtn.Add(i_PositionId.ClientID, 3);
                    rtn.Add(i_CityId.ClientID, 4);
                    rtn.Add(Position.ClientID, 5);
                    rtn.Add(City.ClientID, 6);
                    Session["lov_ds"] = ds;
                    Session["lov_rtn_info"] = rtn;
                }
                else
                {
                    Session["lov_ds"] = ds;
                }
                string strScript = "/Lov/lov.aspx";
                string strScriptFinl = "window.open('" + strScript + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
                Response.Write("<script language=javascript>" + strScriptFinl + "</script>");
            }
            else
            {
                divmessage.Visible = true;
                lbl_msg.Text = "Please Select Bussiness Group..!";
            }
            Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#Interview_click').tab('show');", true);
        }
        /// <summary>
        /// Evaluation lookup for a GridView3 row. It runs the same query as btn_lov_Eval_Click but
        /// targets this grid's evaluation and action fields.
        /// </summary>
        protected void btn_lov_Eval_Factor_Click(object sender, EventArgs e)
        {
            if (ddl_Busunit.SelectedIndex > 0)
            {
                obj_db = new Database();
                string SqlQuery = "SELECT H.EVAL_HEADER_ID,H.DESCRIPTION,H.ACTION_ID,A.DESCRIPTION " +
                    "From VALVIVEL_HR_EVAL_HEADER H inner join VALVIVEL_HR_RECRUITMENT_ACTIONS A on A.ACTION_ID = H.ACTION_ID " +
                    $"where h.BUSINESS_GROUP_ID =  '{ddl_Busunit.SelectedValue.Replace("'", "''")}'";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(SqlQuery);
                int rowIndex = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
                // The evaluation id lands in hid_evelID_Factor. GridView3_RowCommand reads that
                // field and sends it as @EVAL_HEADER_ID.
                HiddenField i_EvalId = (HiddenField)GridView3.Rows[rowIndex].Cells[1].FindControl("hid_evelID_Factor");
                HiddenField i_ActionId = (HiddenField)GridView3.Rows[rowIndex].Cells[1].FindControl("hid_Acion_ID");
                TextBox q_aCTION = (TextBox)GridView3.Rows[rowIndex].Cells[1].FindControl("txt_Action");
                TextBox EVAlName = (TextBox)GridView3.Rows[rowIndex].Cells[1].FindControl("txt_evalName");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Ordinals 1 to 4 go to the evaluation id, evaluation name, action id and
                    // action name controls, in the same order as btn_lov_Eval_Click.
                    Dictionary<string, int> rtn = new Dictionary<string, int>();
                    rtn.Add(i_EvalId.ClientID, 1);
                    rtn.Add(EVAlName.ClientID, 2);
                    rtn.Add(i_ActionId.ClientID, 3);
                    rtn.Add(q_aCTION.ClientID, 4);
                    Session["lov_ds"] = ds;
                    Session["lov_rtn_info"] = rtn;
                }
                else
                {
                    Session["lov_ds"] = ds;
                }
                string strScript = "/Lov/lov.aspx";
                string strScriptFinl = "window.open('" + strScript + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
                Response.Write("<script language=javascript>" + strScriptFinl + "</script>");
            }
            else
            {
                divmessage.Visible = true;
                lbl_msg.Text = "Please Select Bussiness Group..!";
            }
            Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#Interview_click').tab('show');", true);
        }
        /// <summary>
        /// Binds each GridView3 data row's factor dropdown and then selects the factor kept in the
        /// row's hidden field. The factor query runs once per row.
        /// </summary>
        protected void GridView3_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_Action = (DropDownList)e.Row.FindControl("ddl_Factor");
                HiddenField hid_ActionId = (HiddenField)e.Row.FindControl("hid_FactorID");
                if (ddl_Action != null)
                {
                    Bind_ddl_Factor(ddl_Action);
                }
                // An empty hidden value selects the inserted select item. A stored factor outside
                // the current group's list throws ArgumentOutOfRangeException.
                ddl_Action.SelectedValue = Convert.ToString(hid_ActionId.Value);
            }
        }
        /// <summary>
        /// Handles the add command of a GridView3 row by inserting or updating one factor line
        /// through DML_DETAILFactor.
        /// </summary>
        protected void GridView3_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = ((((LinkButton)e.CommandSource).NamingContainer) as GridViewRow).RowIndex;
            HiddenField i_hid = GridView3.Rows[index].FindControl("hid_REQUISITION_FACTOR_ID") as HiddenField;
            string line_id = i_hid.Value;
            string requestId = (GridView3.Rows[index].FindControl("hid_requestID") as HiddenField).Value;
            string ACtionID = (GridView3.Rows[index].FindControl("hid_Acion_ID") as HiddenField).Value;
            string positionId = (GridView3.Rows[index].FindControl("hid_PosiID") as HiddenField).Value;
            string cityId = (GridView3.Rows[index].FindControl("hid_CityID") as HiddenField).Value;
            // Despite its name, Factor holds the evaluation id from hid_evelID_Factor. The factor
            // itself is Factor_ID, taken from the dropdown.
            string Factor = (GridView3.Rows[index].FindControl("hid_evelID_Factor") as HiddenField).Value;
            string Totalmarks = (GridView3.Rows[index].FindControl("txt_Totalmarks") as TextBox).Text;
            string Passingmarks = (GridView3.Rows[index].FindControl("txt_PassingMarks") as TextBox).Text;
            string Factor_ID = (GridView3.Rows[index].FindControl("ddl_Factor") as DropDownList).SelectedValue;
            if (e.CommandName == "gadd")
            {
                if (hid_ReqplanId.Value != "")
                {
                    try
                    {
                    // Here only the line id decides insert or update; unlike GridView1, GridView2
                    // and GridView5, no requisition value is required.
                    if (line_id == "")
                    {
                        DML_DETAILFactor(line_id, "I", requestId, positionId, cityId, ACtionID, Totalmarks, Passingmarks, Factor, Factor_ID);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                        // GetAllDetail rebinds GridView1 after the save.
                        GetAllDetail();
                    }
                    else if (line_id != "")
                    {
                        DML_DETAILFactor(line_id, "U", requestId, positionId, cityId, ACtionID, Totalmarks, Passingmarks, Factor, Factor_ID);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                        GetAllDetail();
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
                    diverrmessage.Visible = false;
                    }
                    catch (Exception ex)
                    {
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = ex.Message;
                    }
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
        }
        /// <summary>
        /// Fills an interviewer member type dropdown from FND_LOOKUP_VALUES. LIKE with '%' on both
        /// sides matches any lookup type whose name contains the text.
        /// </summary>
        protected void Bind_Member(DropDownList ddl_type)
        {
            obj_db = new Database();
            string SqlQuery = "Select L.LOOKUP_CODE,L.MEANING From FND_LOOKUP_VALUES L " +
                              "Where L.LOOKUP_TYPE Like '%MEMBER_TYPE%'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(SqlQuery);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "MEANING";
                ddl_type.DataValueField = "LOOKUP_CODE";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
                // The empty-valued first item lets rows without a stored member type bind, and
                // lets SelectedIndex 0 mean nothing chosen in ddl_member_SelectedIndexChanged.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
            }
            else
            {
                ddl_type.DataSource = null;
                ddl_type.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
            }
            obj_db = null;
            ds = null;
        }
        /// <summary>
        /// Same pattern as Bind_Member, matching lookup types that contain "Vendor".
        /// </summary>
        protected void Bind_Vendor(DropDownList ddl_type)
        {
            obj_db = new Database();
            string SqlQuery = "Select L.LOOKUP_CODE,L.MEANING From FND_LOOKUP_VALUES L " +
                              "Where L.LOOKUP_TYPE Like '%Vendor%'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(SqlQuery);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "MEANING";
                ddl_type.DataValueField = "LOOKUP_CODE";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
            }
            else
            {
                ddl_type.DataSource = null;
                ddl_type.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
            }
            obj_db = null;
            ds = null;
        }
        /// <summary>
        /// Same pattern as Bind_Member, matching lookup types that contain "ROLE_TYPE".
        /// </summary>
        protected void Bind_Role(DropDownList ddl_type)
        {
            obj_db = new Database();
            string SqlQuery = "Select L.LOOKUP_CODE,L.MEANING From FND_LOOKUP_VALUES L " +
                              "Where L.LOOKUP_TYPE Like '%ROLE_TYPE%'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(SqlQuery);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "MEANING";
                ddl_type.DataValueField = "LOOKUP_CODE";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
                ddl_type.Items.Insert(0, new ListItem("--- Select ---", ""));
            }
            else
            {
                ddl_type.DataSource = null;
                ddl_type.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
                ddl_type.Items.Insert(0, new ListItem("--- Select ---", ""));
            }
            obj_db = null;
            ds = null;
        }
        /// <summary>
        /// Binds GridView5 with this header's interviewer lines, using "%" as the line key, plus
        /// one blank entry row. Page_Load calls it on the first request.
        /// </summary>
        protected void GetAllInterviewDetail()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new System.Data.SqlClient.SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_ReqplanId.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@INTERVIEWER_LINE_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_INTERVIEW_GRP_LINES", spParams);
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView5.DataSource = ds;
            GridView5.DataBind();
        }
        /// <summary>
        /// Binds three dropdowns in each GridView5 data row and selects each from its hidden field,
        /// so every row costs three lookup queries.
        /// </summary>
        protected void GridView5_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_member = (DropDownList)e.Row.FindControl("ddl_member");
                HiddenField hid_member = (HiddenField)e.Row.FindControl("hid_member");
                DropDownList ddl_vendor = (DropDownList)e.Row.FindControl("ddl_vendor");
                HiddenField hid_vendor = (HiddenField)e.Row.FindControl("hid_vendor");
                DropDownList ddl_role = (DropDownList)e.Row.FindControl("ddl_role");
                HiddenField hid_role = (HiddenField)e.Row.FindControl("hid_role");
                if (ddl_member != null)
                {
                    Bind_Member(ddl_member);
                }
                // Each SelectedValue assignment needs the hidden value to be "" or a code in the
                // list; any other value throws ArgumentOutOfRangeException.
                ddl_member.SelectedValue = Convert.ToString(hid_member.Value);
                if (ddl_vendor != null)
                {
                    Bind_Vendor(ddl_vendor);
                }
                ddl_vendor.SelectedValue = Convert.ToString(hid_vendor.Value);
                if (ddl_role != null)
                {
                    Bind_Role(ddl_role);
                }
                ddl_role.SelectedValue = Convert.ToString(hid_role.Value);
            }
        }
        /// <summary>
        /// Requisition lookup for a GridView5 row. It also returns the recruitment plan action
        /// line, so one pick fills the requisition, position, city and action fields of the row.
        /// </summary>
        protected void btn_lov_Req_Interview_Click(object sender, EventArgs e)
        {
            if (ddl_Busunit.SelectedIndex > 0)
            {
                obj_db = new Database();
                // The inner join with the action lines returns a requisition once for each of its
                // action lines; a requisition with three action lines appears three times. A
                // requisition with no action lines does not appear.
                string SqlQuery = @"SELECT L.REQUEST_HEADER_ID as Rm,R.COMMENTS, L.POSITION_ID AS Posi, L.CITY_ID,   
(Select Name From PER_POSITIONS Where POSITION_ID = L.POSITION_ID) as Position, 
(Select CITY_NAME From VALVIVEL_City Where CITY_ID = L.CITY_ID) as CityName ,  RECRUITMENT_PLAN_ACTION_ID,(Select Description From VALVIVEL_HR_RECRUITMENT_ACTIONS where ACTION_ID = A.ACTION_ID) as Action
FROM VALVIVEL_HR_LOCATION_DTL AS L   
 INNER JOIN VALVIVEL_HR_REQUESITION_HEADER as R On L.REQUEST_HEADER_ID = R.REQUESITION_HEADER_ID  
 inner join VALVIVEL_HR_RECRUITMENT_PLAN_ACTION_LINES A on A.REQUEST_HEADER_ID = R.REQUESITION_HEADER_ID " +
                    $" where R.BUSINESS_GROUP_ID = '{ddl_Busunit.SelectedValue.Replace("'", "''")}'";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(SqlQuery);
                // The row comes from the button's grandparent; these FindControl calls search the
                // whole GridView5 row.
                int rowIndex = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
                HiddenField hid_ReqId = (HiddenField)GridView5.Rows[rowIndex].Cells[1].FindControl("hid_Reqid");
                HiddenField i_PositionId = (HiddenField)GridView5.Rows[rowIndex].Cells[1].FindControl("hid_position");
                HiddenField i_CityId = (HiddenField)GridView5.Rows[rowIndex].Cells[1].FindControl("hid_city");
                HiddenField i_action = (HiddenField)GridView5.Rows[rowIndex].Cells[1].FindControl("hid_action");
                TextBox q_ReqId = (TextBox)GridView5.Rows[rowIndex].Cells[1].FindControl("txt_ReqId");
                TextBox Position = (TextBox)GridView5.Rows[rowIndex].Cells[1].FindControl("txt_Pos");
                TextBox City = (TextBox)GridView5.Rows[rowIndex].Cells[1].FindControl("txt_City");
                TextBox Action = (TextBox)GridView5.Rows[rowIndex].Cells[1].FindControl("txt_Action");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // This lookup maps eight controls. The hidden action field filled here is sent
                    // later as @ACTION_ID by Plan_Interview_DML.
                    Dictionary<string, int> rtn = new Dictionary<string, int>();
                    rtn.Add(hid_ReqId.ClientID, 1);
                    rtn.Add(q_ReqId.ClientID, 2);
                    rtn.Add(i_PositionId.ClientID, 3);
                    rtn.Add(i_CityId.ClientID, 4);
                    rtn.Add(Position.ClientID, 5);
                    rtn.Add(City.ClientID, 6);
                    rtn.Add(i_action.ClientID, 7);
                    rtn.Add(Action.ClientID, 8);
                    Session["lov_ds"] = ds;
                    Session["lov_rtn_info"] = rtn;
                }
                else
                {
                    Session["lov_ds"] = ds;
                }
                string strScript = "/Lov/lov.aspx";
                string strScriptFinl = "window.open('" + strScript + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
                Response.Write("<script language=javascript>" + strScriptFinl + "</script>");
            }
            else
            {
                divmessage.Visible = true;
                lbl_msg.Text = "Please Select Bussiness Group..!";
            }
            Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#Interview_click').tab('show');", true);
        }
        /// <summary>
        /// Person lookup for a GridView5 row, listing people of the selected business group from
        /// PER_ALL_PEOPLE.
        /// </summary>
        protected void btn_lov_Employee_Click(object sender, EventArgs e)
        {
            if (ddl_Busunit.SelectedIndex > 0)
            {
                obj_db = new Database();
                string SqlQuery = "Select person_ID,FULL_NAME From PER_ALL_PEOPLE  R " +
                    $" where R.BUSINESS_GROUP_ID = '{ddl_Busunit.SelectedValue.Replace("'", "''")}'";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(SqlQuery);
                int rowIndex = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
                TextBox q_PersonId = (TextBox)GridView5.Rows[rowIndex].Cells[1].FindControl("txt_Empname");
                // Despite its name, i_PositionId holds the row's hid_PersonId field.
                // GridView5_RowCommand sends that field as @PERSON_ID.
                HiddenField i_PositionId = (HiddenField)GridView5.Rows[rowIndex].Cells[1].FindControl("hid_PersonId");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Dictionary<string, int> rtn = new Dictionary<string, int>();
                    rtn.Add(i_PositionId.ClientID, 1);
                    rtn.Add(q_PersonId.ClientID, 2);
                    Session["lov_ds"] = ds;
                    Session["lov_rtn_info"] = rtn;
                }
                else
                {
                    Session["lov_ds"] = ds;
                }
                string strScript = "/Lov/lov.aspx";
                string strScriptFinl = "window.open('" + strScript + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
                Response.Write("<script language=javascript>" + strScriptFinl + "</script>");
            }
            else
            {
                divmessage.Visible = true;
                lbl_msg.Text = "Please Select Bussiness Group..!";
            }
            Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#Interview_click').tab('show');", true);
        }
        /// <summary>
        /// Handles the add command of a GridView5 row by inserting or updating one interviewer
        /// line.
        /// </summary>
        protected void GridView5_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = ((((LinkButton)e.CommandSource).NamingContainer) as GridViewRow).RowIndex;

            if (e.CommandName == "gadd")
            {
                if (hid_ReqplanId.Value != "")
                {
                    // Unlike the other grids, the row's controls are read only inside the add
                    // branch, after the header check.
                    HiddenField i_hid = GridView5.Rows[index].FindControl("hid_interview") as HiddenField;
                    string line_id = i_hid.Value;
                    string requestId = (GridView5.Rows[index].FindControl("hid_Reqid") as HiddenField).Value;
                    string Position = (GridView5.Rows[index].FindControl("hid_position") as HiddenField).Value;
                    string City = (GridView5.Rows[index].FindControl("hid_city") as HiddenField).Value;
                    string Action = (GridView5.Rows[index].FindControl("hid_action") as HiddenField).Value;
                    string q_Person = (GridView5.Rows[index].FindControl("hid_PersonId") as HiddenField).Value;
                    // Member, vendor and role are the dropdown selections at command time; an
                    // unchosen dropdown gives "".
                    string member = (GridView5.Rows[index].FindControl("ddl_member") as DropDownList).SelectedValue;
                    string vendor = (GridView5.Rows[index].FindControl("ddl_vendor") as DropDownList).SelectedValue;
                    string role = (GridView5.Rows[index].FindControl("ddl_role") as DropDownList).SelectedValue;
                    string NAme = (GridView5.Rows[index].FindControl("txt_nameofext") as TextBox).Text;
                    string TItle = (GridView5.Rows[index].FindControl("txt_titleofext") as TextBox).Text;
                    string email = (GridView5.Rows[index].FindControl("txt_emailofext") as TextBox).Text;
                    string phone = (GridView5.Rows[index].FindControl("txt_phoneofext") as TextBox).Text;
                    string cell = (GridView5.Rows[index].FindControl("txt_cellofext") as TextBox).Text;
                    // A blank row inserts once the requisition hidden field is filled by the
                    // lookup; a row with a saved line id updates.
                    if (line_id == "" && requestId != "")
                    {
                        // Plan_Interview_DML has no try block, so a database failure propagates
                        // out of this handler and the messages below are not set.
                        Plan_Interview_DML("I", line_id, requestId, Position, City, Action, member, vendor, role, NAme, TItle, email, phone, cell, q_Person);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (line_id != "" && requestId != "")
                    {
                        Plan_Interview_DML("U", line_id, requestId, Position, City, Action, member, vendor, role, NAme, TItle, email, phone, cell, q_Person);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
                    // The grid is rebound after any outcome of the add branch, including the
                    // required-fields message.
                    GetAllInterviewDetail();
                    diverrmessage.Visible = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
        }
        /// <summary>
        /// Saves one interviewer line through SP_DML_VALVIVEL_HR_INTERVIEW_GRP_LINES with
        /// twenty-one parameters. Each parameter named like a control receives the string the
        /// caller read from that control.
        /// </summary>
        protected void Plan_Interview_DML(string dmltype, string hid_interview, string Req, string ddl_position, string ddl_city, string ddl_action, string ddl_member, string ddl_vendor, string ddl_role, string txt_nameofext, string txt_titleofext, string txt_emailofext, string txt_phoneofext, string txt_cellofext, string Emp)
        {
            obj_db = new Database();
            spParams = new System.Data.SqlClient.SqlParameter[21];
            // The line id goes first. The output is taken from index 18, which is @POUT, so
            // @PERSON_ID and @REQUESITION_HEADER_ID were placed after it.
            spParams[0] = obj_db.dbParameter("@INTERVIEWER_LINE_ID", hid_interview, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_Busunit.SelectedValue, "Int32", "In");
            spParams[2] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_ReqplanId.Value, "Int32", "In");
            spParams[3] = obj_db.dbParameter("@POSITION_ID", ddl_position, "Int32", "In");
            spParams[4] = obj_db.dbParameter("@CITY_ID", ddl_city, "Int32", "In");
            spParams[5] = obj_db.dbParameter("@ACTION_ID", ddl_action, "Int32", "In");
            spParams[6] = obj_db.dbParameter("@MEMBER_TYPE", ddl_member, "String", "In");
            // Vendor is sent as Int32 and member and role as String, built from the lookup codes
            // chosen in the dropdowns.
            spParams[7] = obj_db.dbParameter("@VENDOR_ID", ddl_vendor, "Int32", "In");
            spParams[8] = obj_db.dbParameter("@ROLE_TYPE", ddl_role, "String", "In");
            spParams[9] = obj_db.dbParameter("@NAME_OF_EXTERNAL", txt_nameofext, "String", "In");
            spParams[10] = obj_db.dbParameter("@TITLE_OF_EXTERNAL", txt_titleofext, "String", "In");
            spParams[11] = obj_db.dbParameter("@EMAIL_OF_EXTERNAL", txt_emailofext, "String", "In");
            spParams[12] = obj_db.dbParameter("@PHONE_OF_EXTERNAL", txt_phoneofext, "String", "In");
            spParams[13] = obj_db.dbParameter("@CELL_OF_EXTERNAL", txt_cellofext, "String", "In");
            spParams[14] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            // As in DML, the session id goes to the last-update-login column, while the line
            // savers send u_id there.
            spParams[15] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[16] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[17] = obj_db.dbParameter("@DML_TYPE", dmltype, "char", "In");
            spParams[18] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParams[19] = obj_db.dbParameter("@PERSON_ID", Emp, "Int32", "In");
            spParams[20] = obj_db.dbParameter("@REQUESITION_HEADER_ID", Req, "Int32", "In");
            hid_interview = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_INTERVIEW_GRP_LINES", spParams, 18);
        }
        /// <summary>
        /// Builds the same sixteen parameters as DML_DETAILFactor against the same procedure.
        /// </summary>
        private void DML_DETAILInstrument(string id, string DML_Type, string reqid, string postionID, string CityID, string ActionID, string Totalmarks, string passingmarks, string EvlNo, string Factor)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new System.Data.SqlClient.SqlParameter[16];
            try
            {
                spParams[0] = obj_db.dbParameter("@RECRUITMENT_PLAN_HEADER_ID", hid_ReqplanId.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@REQUESITION_HEADER_ID", reqid, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@POSITION_ID", postionID, "Int32", "In");
                spParams[3] = obj_db.dbParameter("@CITY_ID", CityID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ACTION_ID", ActionID, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@TOTAL_MARKS", Totalmarks, "Int32", "In");
                spParams[6] = obj_db.dbParameter("@EVAL_HEADER_ID", EvlNo, "Int32", "In");
                spParams[7] = obj_db.dbParameter("@PASSING_MARKS", passingmarks, "Int32", "In");
                spParams[8] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_Busunit.SelectedValue, "Int32", "In");
                spParams[9] = obj_db.dbParameter("@FACTOR_ID", Factor, "Int32", "In");
                spParams[10] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[13] = obj_db.dbParameter("@DML_Type", DML_Type, "String", "In");
                spParams[14] = obj_db.dbParameter("@Pout", "0", "Int32", "Out");
                spParams[15] = obj_db.dbParameter("@REQUISITION_FACTOR_ID", hid_ReqplanId.Value, "Int32", "In");
                id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_REQUISITION_FACTORS", spParams, 15);
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception)
            {
                obj_db = null;
                ds = null;
                spParams = null;
            }
        }
        /// <summary>
        /// Fills a dropdown with factors whose OrgCode column equals the selected business group,
        /// with an empty-valued select item first.
        /// </summary>
        private void Bind_ddl_assign(DropDownList ddl_Assign)
        {
            obj_db = new Database();
            ds = new DataSet();
            try
            {
                // The group value is quoted with its single quotes doubled, as in Bind_ddl_Factor.
                string Sqlquery = "Select FACTOR_ID,DESCRIPTION From VALVIVEL_HR_FACTORS Where OrgCode  = '" + ddl_Busunit.SelectedValue.Replace("'", "''") + "'";
                ds = obj_db.Local_GetDataSet(Sqlquery);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_Assign.DataTextField = "DESCRIPTION";
                    ddl_Assign.DataValueField = "FACTOR_ID";
                    ddl_Assign.DataSource = ds.Tables[0];
                    ddl_Assign.DataBind();
                    ListItem ls = new ListItem("-----Select-----", "");
                    ddl_Assign.Items.Insert(0, ls);
                    obj_db = null;
                    ds = null;
                    ls = null;
                }
                else
                {
                    ddl_Assign.DataSource = null;
                    ddl_Assign.DataBind();
                    ListItem ls = new ListItem("-----Select-----", "");
                    ddl_Assign.Items.Clear();
                    ddl_Assign.Items.Insert(0, ls);
                    obj_db = null;
                    ds = null;
                    ls = null;
                }
            }
            catch (Exception)
            {
                obj_db = null;
                ds = null;
            }
        }
        /// <summary>
        /// Binds GridView4 from SP_GETALL_VALVIVEL_HR_INSTRUMENTS for this header, plus one blank
        /// entry row.
        /// </summary>
        protected void GetAllDetailInstrument()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new System.Data.SqlClient.SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_ReqplanId.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@INSTRUMENT_LINE_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_INSTRUMENTS", spParams);
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView4.DataSource = ds;
            GridView4.DataBind();
        }
        /// <summary>
        /// Binds each GridView4 row's factor dropdown through Bind_ddl_Factor, so the options are
        /// the current business group's factors, and selects the value in hid_FactorID.
        /// </summary>
        protected void GridView4_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_Factor = (DropDownList)e.Row.FindControl("ddl_Factor");
                HiddenField hid_ActionId = (HiddenField)e.Row.FindControl("hid_FactorID");
                if (ddl_Factor != null)
                {
                    Bind_ddl_Factor(ddl_Factor);
                }
                // The blank row's empty hidden value matches the select item; a factor not in the
                // list throws ArgumentOutOfRangeException.
                ddl_Factor.SelectedValue = Convert.ToString(hid_ActionId.Value);
            }
        }
        /// <summary>
        /// Row controls are read from the row of GridView4 that sent the command. No save runs; only
        /// messages are shown.
        /// </summary>
        protected void GridView4_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = ((((LinkButton)e.CommandSource).NamingContainer) as GridViewRow).RowIndex;
            HiddenField i_hid = GridView4.Rows[index].FindControl("hid_REQUISITION_FACTOR_ID") as HiddenField;
            string line_id = i_hid.Value;
            string requestId = (GridView4.Rows[index].FindControl("hid_Reqid") as HiddenField).Value;
            string ACtionID = (GridView4.Rows[index].FindControl("hid_Acion_ID") as HiddenField).Value;
            string positionId = (GridView4.Rows[index].FindControl("hid_PosiID") as HiddenField).Value;
            string cityId = (GridView4.Rows[index].FindControl("hid_CityID") as HiddenField).Value;
            string EvalID = (GridView4.Rows[index].FindControl("hid_evelID") as HiddenField).Value;
            string Totalmarks = (GridView4.Rows[index].FindControl("txt_Totalmarks") as TextBox).Text;
            string Passingmarks = (GridView4.Rows[index].FindControl("txt_PassingMarks") as TextBox).Text;
            string FactorID = (GridView4.Rows[index].FindControl("ddl_Factor") as DropDownList).SelectedValue;
            if (e.CommandName == "gadd")
            {
                if (hid_ReqplanId.Value != "")
                {
                    // The line id decides only which message is shown. GetAllDetail rebinds
                    // GridView1.
                    if (line_id == "")
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                        GetAllDetail();
                    }
                    else if (line_id != "")
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                        GetAllDetail();
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
                    diverrmessage.Visible = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
        }

        /// <summary>
        /// Changes which validators in the same GridView5 row are active, depending on the chosen
        /// member type.
        /// </summary>
        protected void ddl_member_SelectedIndexChanged(object sender, EventArgs e)
        {
            var ddl = sender as DropDownList;
            // The dropdown's NamingContainer is its GridViewRow, so these FindControl calls find
            // the validators of that row only.
            var gridviewrow = ddl.NamingContainer as GridViewRow;
            var req7 = gridviewrow.FindControl("req7") as RequiredFieldValidator;
            var req8 = gridviewrow.FindControl("req8") as RequiredFieldValidator;
            var req9 = gridviewrow.FindControl("req9") as RequiredFieldValidator;
            var req10 = gridviewrow.FindControl("req10") as RequiredFieldValidator;
            var req11 = gridviewrow.FindControl("req11") as RequiredFieldValidator;
            var empname = gridviewrow.FindControl("req_Empname") as RequiredFieldValidator;

            // Choosing the "--- Select ---" item at index 0 leaves every validator's visibility as
            // it was.
            if (ddl.SelectedIndex > 0)
            {
                // The value "3" turns on req7 through req11 and turns off the employee-name
                // validator. A validator with Visible false is not rendered, and server-side
                // validation counts it as valid.
                if (ddl.SelectedValue == "3")
                {
                    req7.Visible = true;
                    req8.Visible = true;
                    req9.Visible = true;
                    req10.Visible = true;
                    req11.Visible = true;
                    empname.Visible = false;
                }
                else if (ddl.SelectedValue == "2")
                {
                    // The value "2" turns on only the employee-name validator.
                    empname.Visible = true;
                    req7.Visible= false;
                    req8.Visible = false;
                    req9.Visible = false;
                    req10.Visible = false;
                    req11.Visible = false;
                }
                else
                {
                    // Any other chosen value turns off all six validators. Visibility is kept in
                    // view state, so it stays until the next change.
                    req7.Visible = false;
                    req8.Visible = false;
                    req9.Visible = false;
                    req10.Visible = false;
                    req11.Visible = false;
                    empname.Visible = false;
                }
            }
        }
    }
}
