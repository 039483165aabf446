/*
 * Runs a web form for a recruitment requisition. A requisition is one header record (business
 * group, requesting users, dates, comments) plus a grid of detail lines. Each line holds a
 * position, job, career level, shift, qualification, vacancy count and apply-before date. On first
 * load the page decrypts a header id from the query string, loads the header through a stored
 * procedure and binds the line grid, which always ends with one blank row for a new entry. Saving
 * the header inserts or updates depending on whether hid_requisition already holds an id, and the
 * id the procedure returns is written back there, so later saves and every line action work on
 * that header. Lines are saved one row at a time from a grid command, and updating the first row
 * also starts a workflow process.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.ReportingServices;
using System.Data.SqlClient;
using System.Collections.Generic;
using Spire.Xls;

namespace HRMS.Recruitment.Recruitment_Requisition
{
    public class Recruitment_requisition : System.Web.UI.Page
    {
        /// <summary>
        /// Database helper shared by every data method on the page; each method creates a new
        /// instance instead of reusing one, and most set it back to null when done.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Parameter array rebuilt by each stored-procedure call, sized exactly to the parameters
        /// that call sends.
        /// </summary>
        private SqlParameter[] spParam = null;
        /// <summary>
        /// Shared data set field; every query method replaces it, and the lookup binders set it to
        /// null after binding.
        /// </summary>
        private DataSet ds = null;
        private DataTable dt = null;
        protected Button btn_save;
        protected Button btn_cancel;
        protected Button btn_clear;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        /// <summary>
        /// Current header id as text. Empty means no header has been saved yet, which makes
        /// btn_save_Click insert and makes GridView1_RowCommand refuse to save lines.
        /// </summary>
        protected HiddenField hid_requisition;
        protected HiddenField hid_req;
        protected DropDownList ddl_busgroup;
        protected RequiredFieldValidator res_busgroup;
        protected TextBox txt_req_date;
        protected RequiredFieldValidator req_req_date;
        /// <summary>
        /// Receives the user id picked in the btn_lov_req_no_Click lookup, while txt_req_no shows
        /// the matching name.
        /// </summary>
        protected HiddenField hid_req_no;
        protected TextBox txt_req_no;
        protected RequiredFieldValidator req_req_no;
        protected HtmlButton btn_lov_req_no;
        /// <summary>
        /// User id from the requested-by lookup; btn_save_Click will not save while this is empty.
        /// </summary>
        protected HiddenField hid_req_by_user;
        protected TextBox txt_req_by_user;
        protected RequiredFieldValidator req_req_by_user;
        protected HtmlButton btn_lov_req_by_user;
        protected TextBox txt_coment;
        protected TextBox txt_req_ref;
        protected TextBox txt_date_frm;
        protected RequiredFieldValidator req_date_frm;
        protected TextBox txt_date_to;
        protected TextBox txt_due_date;
        protected RequiredFieldValidator req_due_date;
        protected HiddenField hidTAB;
        protected GridView GridView1;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be set, otherwise the user is sent to the login page;
            // Response.Redirect with one argument ends the response, so nothing below runs in that
            // case.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // An existing requisition is opened by passing its encrypted header id; it is
                // decrypted before being used as the key for GetAll.
                if (Request.QueryString["id"] != null)
                {
                    hid_requisition.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }
                // Stores the signed-in user's full name in Session["name"], which the workflow
                // message in GridView1_RowCommand reads.
                Username();
                // GetAll may already have set ddl_busgroup.SelectedValue before this fills the
                // list; a list control keeps such a value and applies it when it is data bound.
                Bind_Bus_Group();
                // Runs for new requisitions too, so the grid shows its blank entry row even before
                // a header exists.
                GetAllDetailLine();
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("RequisitionIndex.aspx");
        }

        protected void btn_clear_Click(object sender, EventArgs e)
        {
            // Reset empties hid_requisition, so GetAll then runs with an empty id and only
            // overwrites fields if the procedure returns a row.
            Reset();
            GetAll();
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty id means the header has never been saved, so it is inserted; once an id is
            // held, the same button updates it.
            if (hid_requisition.Value == "")
            {
                // Index 0 is the "--- Select ---" placeholder added by Bind_Bus_Group, so a real
                // business group must be chosen, and a requested-by user must have been picked
                // through the lookup.
                if (ddl_busgroup.SelectedIndex > 0 && hid_req_by_user.Value != "")
                {
                    // Stores the new header id in hid_requisition, and GetAll then reloads the
                    // form from the saved record.
                    Requisition_Header_DML("I");
                    GetAll();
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
            else if (hid_requisition.Value != "")
            {
                if (ddl_busgroup.SelectedIndex > 0 && hid_req_by_user.Value != "")
                {
                    // Same checks as the insert branch; the stored procedure receives the existing
                    // id from hid_requisition.
                    Requisition_Header_DML("U");
                    GetAll();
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
        }

        /// <summary>
        /// Opens the shared lookup popup over all user profiles. The data set and a map from client
        /// element ids to column positions reach the popup through the session keys named in its
        /// URL.
        /// </summary>
        protected void btn_lov_req_no_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string q1 = "Select U.UserId,U.UserName From SMIM_UserProfile_ST U";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                // Position 1 goes to the hidden id field and position 2 to the visible name box,
                // in the same order as UserId and UserName in the query.
                rtn_info.Add(hid_req_no.ClientID, 1);
                rtn_info.Add(txt_req_no.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                // With no users, only the data set is replaced; any "lov_rtn_info" left in the
                // session by an earlier lookup stays as it was.
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            // The query string carries only the session key names, not the data itself.
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Written straight into the response during the event, so the script appears ahead of
            // the page markup and opens the popup as the browser parses it.
            Response.Write("<script language=javascript>" + s + "</script>");
            ds = null;
            obj_db = null;
        }

        /// <summary>
        /// Same user lookup as btn_lov_req_by_user_Click, but the return map is left empty, so no
        /// page field is named for the popup to fill.
        /// </summary>
        protected void btn_lov_req_by_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string q1 = "Select U.UserId,U.UserName From SMIM_UserProfile_ST U";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
            ds = null;
            obj_db = null;
        }

        protected void btn_lov_req_by_user_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string q1 = "Select U.UserId,U.UserName From SMIM_UserProfile_ST U";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                // Fills hid_req_by_user, which btn_save_Click requires, and the visible name in
                // txt_req_by_user.
                rtn_info.Add(hid_req_by_user.ClientID, 1);
                rtn_info.Add(txt_req_by_user.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
            ds = null;
            obj_db = null;
        }

        /// <summary>
        /// Runs for every grid row during GridView1.DataBind. Each data row has its five dropdowns
        /// filled by lookup queries, one query per dropdown per row, and then selects the values
        /// the row stored in its hidden fields.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_position = (DropDownList)e.Row.FindControl("ddl_position");
                HiddenField hid_position_id = (HiddenField)e.Row.FindControl("hid_position_id");
                HiddenField hid_pos_name = (HiddenField)e.Row.FindControl("hid_pos_name");
                DropDownList ddl_careerlvl = (DropDownList)e.Row.FindControl("ddl_careerlvl");
                HiddenField hid_career_id = (HiddenField)e.Row.FindControl("hid_career_id");
                DropDownList ddl_jobtitle = (DropDownList)e.Row.FindControl("ddl_jobtitle");
                HiddenField hid_job_id = (HiddenField)e.Row.FindControl("hid_job_id");
                DropDownList ddl_shift = (DropDownList)e.Row.FindControl("ddl_shift");
                HiddenField hid_shift_id = (HiddenField)e.Row.FindControl("hid_shift_id");
                DropDownList ddl_qual = (DropDownList)e.Row.FindControl("ddl_qual");
                HiddenField hid_qualif = (HiddenField)e.Row.FindControl("hid_qualif");
                // Each binder puts a "--- Select ---" item with value "" first, which is what lets
                // the blank entry row select an empty value below.
                if (ddl_position != null)
                {
                    PositionType(ddl_position);
                }
                if (ddl_careerlvl != null)
                {
                    CareerLevel(ddl_careerlvl);
                }
                if (ddl_jobtitle != null)
                {
                    JobTitle(ddl_jobtitle);
                }
                if (ddl_shift != null)
                {
                    JobShift(ddl_shift);
                }
                if (ddl_qual != null)
                {
                    BindQualification(ddl_qual);
                }
                // For the blank row appended by GetAllDetailLine the hidden ids are empty. For
                // example, hid_position_id "" selects the placeholder at index 0, and hid_pos_name
                // then becomes "--- Select ---".
                ddl_position.SelectedValue = Convert.ToString(hid_position_id.Value);
                hid_pos_name.Value = ddl_position.SelectedItem.Text;
                ddl_careerlvl.SelectedValue = Convert.ToString(hid_career_id.Value);
                ddl_jobtitle.SelectedValue = Convert.ToString(hid_job_id.Value);
                // Shift and qualification are set only when a value was stored; otherwise the
                // first list item stays selected.
                if (hid_shift_id.Value != "")
                {
                    ddl_shift.SelectedValue = hid_shift_id.Value;
                }
                if (hid_qualif.Value != "")
                {
                    ddl_qual.SelectedValue = hid_qualif.Value;
                }
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command source is the row's LinkButton, and its naming container is the
            // GridViewRow, which gives the index of the row whose controls are read below.
            int rowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            if (e.CommandName == "gadd")
            {
                // A line needs a saved header, because hid_requisition is sent as the line's
                // header id.
                if (hid_requisition.Value != "")
                {
                    string hid_line_id = (GridView1.Rows[rowIndex].FindControl("hid_line_id") as HiddenField).Value;
                    DropDownList ddl_position = (DropDownList)GridView1.Rows[rowIndex].FindControl("ddl_position");
                    string ddl_jobtitle = (GridView1.Rows[rowIndex].FindControl("ddl_jobtitle") as DropDownList).SelectedValue;
                    string ddl_shift = (GridView1.Rows[rowIndex].FindControl("ddl_shift") as DropDownList).SelectedValue;
                    string txt_vacancy = (GridView1.Rows[rowIndex].FindControl("txt_vacancy") as TextBox).Text;
                    string ddl_careerlvl = (GridView1.Rows[rowIndex].FindControl("ddl_careerlvl") as DropDownList).SelectedValue;
                    string txt_applybefore = (GridView1.Rows[rowIndex].FindControl("txt_applybefore") as TextBox).Text;
                    string education = (GridView1.Rows[rowIndex].FindControl("ddl_qual") as DropDownList).SelectedValue;
                    // An empty line id marks the blank entry row, which is inserted; a filled id
                    // is an existing line, which is updated. The vacancy count is the only field
                    // checked here.
                    if (hid_line_id == "" && txt_vacancy != "")
                    {
                        // The position dropdown itself is kept, not just its value, so its
                        // selected text can go into the workflow message.
                        Requisition_Line_DML("I", hid_line_id, ddl_position.SelectedValue, ddl_jobtitle, ddl_shift, txt_vacancy, ddl_careerlvl, txt_applybefore, education);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (hid_line_id != "" && txt_vacancy != "")
                    {
                        Requisition_Line_DML("U", hid_line_id, ddl_position.SelectedValue, ddl_jobtitle, ddl_shift, txt_vacancy, ddl_careerlvl, txt_applybefore, education);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;

                        // Only an update of the first grid row starts the workflow for this
                        // requisition. The message holds the position text and the requester name;
                        // if Session["name"] is missing, ?. yields null and the name part is
                        // empty.
                        if (rowIndex == 0)
                        {
                            Global.start_wf_process("REC_prc_1", hid_requisition.Value.ToString(), Session["u_id"].ToString(), "Required " + ddl_position.SelectedItem.Text + "\r\n" + " Request from " + Session["name"]?.ToString());
                        }
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
                    // Rebinding reloads all lines from the database and appends a fresh blank row,
                    // so a just-inserted line appears with its new id.
                    GetAllDetailLine();
                    diverrmessage.Visible = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
        }

        protected void lnkpopup_Click(object sender, EventArgs e)
        {
            // Registered under the key "Pop" on the page type; the close handler uses the same
            // key, and a key already registered in a response is not added twice.
            ClientScript.RegisterStartupScript(this.GetType(), "Pop", "openModal();", true);
        }

        protected void clspopup_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "Pop", "closeModal();", true);
        }

        #region DML
        /// <summary>
        /// Saves the header through SP_DML_SLC_HR_REQUESITION_HEADER with dml_type "I" or "U". The
        /// output parameter at index 14 comes back as text and becomes hid_requisition.
        /// </summary>
        protected void Requisition_Header_DML(string dml_type)
        {
            // The four date boxes are converted in place from day-month-year to year-month-day
            // before being sent as DateTime parameters, so the boxes hold the converted text until
            // GetAll reloads them.
            txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
            txt_due_date.Text = Global.DMYtoYMD(txt_due_date.Text);
            txt_req_date.Text = Global.DMYtoYMD(txt_req_date.Text);


            obj_db = new Database();
            spParam = new SqlParameter[15];
            spParam[0] = obj_db.dbParameter("@REQUESITION_HEADER_ID", hid_requisition.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_busgroup.SelectedValue.ToString(), "Int32", "In");
            spParam[2] = obj_db.dbParameter("@COMMENTS", txt_coment.Text, "String", "In");
            spParam[3] = obj_db.dbParameter("@REQUEST_DATE", txt_req_date.Text, "DateTime", "In");
            spParam[4] = obj_db.dbParameter("@REQUESTEE_REFERENCE", txt_req_ref.Text, "Int32", "In");
            spParam[5] = obj_db.dbParameter("@DATE_FROM", txt_date_frm.Text, "DateTime", "In");
            spParam[6] = obj_db.dbParameter("@DATE_TO", txt_date_to.Text, "DateTime", "In");
            spParam[7] = obj_db.dbParameter("@DUE_DATE", txt_due_date.Text, "DateTime", "In");
            // The session user id fills all three audit parameters, on insert and on update alike.
            spParam[8] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@REQUESTEE_USER_ID", hid_req_no.Value, "Int32", "In");
            spParam[12] = obj_db.dbParameter("@REQUESTEE_USER_BY", hid_req_by_user.Value, "Int32", "In");
            spParam[13] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParam[14] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // Overwriting hid_requisition here is what turns a first save into later updates.
            hid_requisition.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_HR_REQUESITION_HEADER", spParam, 14);

        }


        /// <summary>
        /// Loads one header by id and copies the first returned row into the form; when no row
        /// comes back the form keeps its current values. The procedure also returns the requestee
        /// names, so the lookup text boxes are filled without another query.
        /// </summary>
        protected void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@REQUESITION_HEADER_ID", hid_requisition.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_REQUESITION_HEADER", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Writes the id back in the form the database returns it, replacing the value
                // decrypted from the query string.
                hid_requisition.Value = ds.Tables[0].Rows[0]["REQUESITION_HEADER_ID"].ToString();
                ddl_busgroup.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                txt_coment.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString();
                // Dates are shown through ToString, so their text format depends on the server
                // culture.
                txt_req_date.Text = ds.Tables[0].Rows[0]["REQUEST_DATE"].ToString();
                txt_req_ref.Text = ds.Tables[0].Rows[0]["REQUESTEE_REFERENCE"].ToString();
                txt_date_frm.Text = ds.Tables[0].Rows[0]["DATE_FROM"].ToString();
                txt_date_to.Text = ds.Tables[0].Rows[0]["DATE_TO"].ToString();
                txt_due_date.Text = ds.Tables[0].Rows[0]["DUE_DATE"].ToString();
                hid_req_no.Value = ds.Tables[0].Rows[0]["REQUESTEE_USER_ID"].ToString();
                txt_req_no.Text = ds.Tables[0].Rows[0]["UserName"].ToString();
                hid_req_by_user.Value = ds.Tables[0].Rows[0]["REQUESTEE_USER_BY"].ToString();
                txt_req_by_user.Text = ds.Tables[0].Rows[0]["REQUESTEE_USER_BY_NAME"].ToString();
            }
        }

        /// <summary>
        /// Looks up the full name of the person linked to the signed-in user profile. TryParse
        /// leaves user_id at 0 when the session value is not an integer, and only that int is
        /// placed into the query text.
        /// </summary>
        private void Username()
        {
            obj_db = new Database();
            ds = new DataSet();
            int user_id;
            int.TryParse(Convert.ToString(Session["u_id"]), out user_id);
            ds = obj_db.Local_GetDataSet("select p.FULL_NAME from PER_ALL_PEOPLE as p inner join smim_userprofile_st as u on u.person_id = p.PERSON_ID where u.UserId=" + user_id);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Session["name"] = ds.Tables[0].Rows[0]["FULL_NAME"].ToString();
            }
        }

        /// <summary>
        /// Fills one row's position list, with position ids as values and names as text.
        /// </summary>
        protected void PositionType(DropDownList ddl_type)
        {
            obj_db = new Database();
            string q1 = "Select P.POSITION_ID,P.NAME From PER_POSITIONS P";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "NAME";
                ddl_type.DataValueField = "POSITION_ID";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
                // Placeholder with value "" goes first, whether or not rows were found; the other
                // binders below do the same.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
            }
            else
            {
                // With no rows the list is cleared by binding to null, leaving only the
                // placeholder.
                ddl_type.DataSource = null;
                ddl_type.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
            }
            obj_db = null;
            ds = null;
        }

        protected void CareerLevel(DropDownList ddl_type)
        {
            obj_db = new Database();
            string q1 = "Select C.CAREER_LEVEL_ID,C.NAME From SLC_HR_CAREER_LEVEL C";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "NAME";
                ddl_type.DataValueField = "CAREER_LEVEL_ID";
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

        protected void JobTitle(DropDownList ddl_type)
        {
            obj_db = new Database();
            string q1 = "Select J.JOB_ID,J.NAME From PER_JOBS J";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "NAME";
                ddl_type.DataValueField = "JOB_ID";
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

        protected void JobShift(DropDownList ddl_type)
        {
            obj_db = new Database();
            // Matches every lookup type containing JOB_SHIFT; the lookup code, not its meaning, is
            // the value saved for the line.
            string q1 = "Select L.Lookup_code,L.Meaning From FND_LOOKUP_VALUES L where LOOKUP_TYPE like '%JOB_SHIFT%'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "Meaning";
                ddl_type.DataValueField = "Lookup_code";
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

        protected void BindQualification(DropDownList ddl_qualif)
        {
            obj_db = new Database();
            // Matches every lookup type containing EDUCATION; the selected code is saved as
            // @MIN_EDUCATION.
            string q1 = "Select L.Lookup_code,L.Meaning From FND_LOOKUP_VALUES L where LOOKUP_TYPE like '%EDUCATION%'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_qualif.DataTextField = "Meaning";
                ddl_qualif.DataValueField = "Lookup_code";
                ddl_qualif.DataSource = ds;
                ddl_qualif.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_qualif.Items.Insert(0, li);
            }
            else
            {
                ddl_qualif.DataSource = null;
                ddl_qualif.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_qualif.Items.Insert(0, li);
            }
            obj_db = null;
            ds = null;
        }


        /// <summary>
        /// Reads every line of the current header: "%" is passed as the line id filter and
        /// hid_requisition as the header id.
        /// </summary>
        protected void GetAllDetailLine()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@REQUESITION_LINE_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@REQUESITION_HEADER_ID", hid_requisition.Value, "Int32", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_REQUESITION_LINES", spParam);



            // Runs exactly once, appending one empty DataRow so the grid always ends with a blank
            // line that GridView1_RowCommand treats as a new entry.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            // The grid keeps its own reference to this data set, so the binders that replace and
            // null the ds field during row binding do not disturb the binding in progress.
            GridView1.DataSource = ds;
            GridView1.DataBind();

        }

        /// <summary>
        /// Saves one line through SP_DML_SLC_HR_REQUESITION_LINES, taking the header id from
        /// hid_requisition and the business group from the header dropdown. Fields the grid does
        /// not collect are sent as empty text.
        /// </summary>
        protected void Requisition_Line_DML(string dmltype, string hid_line_id, string ddl_position, string ddl_jobtitle, string ddl_shift, string txt_vacancy, string ddl_careerlvl, string txt_applybefore, string education)
        {
            // The apply-before date is converted from day-month-year to year-month-day, like the
            // header dates.
            txt_applybefore = Global.DMYtoYMD(txt_applybefore);

            obj_db = new Database();
            spParam = new SqlParameter[24];
            spParam[0] = obj_db.dbParameter("@REQUESITION_HEADER_ID", hid_requisition.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@REQUESITION_LINE_ID", hid_line_id, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@POSITION_ID", ddl_position, "Int32", "In");
            spParam[3] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_busgroup.SelectedValue, "Int32", "In");
            spParam[4] = obj_db.dbParameter("@JOB_ID", ddl_jobtitle, "Int32", "In");
            spParam[5] = obj_db.dbParameter("@CAREER_LEVEL_ID", ddl_careerlvl, "Int32", "In");
            spParam[6] = obj_db.dbParameter("@NO_OF_VACANCIES", txt_vacancy, "Int32", "In");
            spParam[7] = obj_db.dbParameter("@EMPLOYEE_TYPE", "", "String", "In");
            // Convert.DBNull.ToString() gives the empty string, so these parameters receive the
            // same text as the "" values nearby.
            spParam[8] = obj_db.dbParameter("@WORK_HOURS", Convert.DBNull.ToString(), "Int32", "In");
            spParam[9] = obj_db.dbParameter("@GENDER", "", "String", "In");
            spParam[10] = obj_db.dbParameter("@JOB_TITLE", "", "String", "In");
            spParam[11] = obj_db.dbParameter("@MIN_AGE", Convert.DBNull.ToString(), "Int32", "In");
            spParam[12] = obj_db.dbParameter("@MAX_AGE", Convert.DBNull.ToString(), "Int32", "In");
            spParam[13] = obj_db.dbParameter("@MIN_EDUCATION", education, "String", "In");
            spParam[14] = obj_db.dbParameter("@JOB_SHIFT", ddl_shift, "Int32", "In");
            spParam[15] = obj_db.dbParameter("@ADDITIONAL_INFO", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@POSITION_DUE_DATE", txt_applybefore, "DateTime", "In");
            spParam[17] = obj_db.dbParameter("@DATE_FROM", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[18] = obj_db.dbParameter("@DATE_TO", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[19] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[20] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
            spParam[21] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[22] = obj_db.dbParameter("@DML_TYPE", dmltype, "char", "In");
            spParam[23] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // The returned line id is assigned only to the local parameter; callers see the new id
            // once GetAllDetailLine rebinds the grid.
            hid_line_id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_HR_REQUESITION_LINES", spParam, 23);
        }

        /// <summary>
        /// Builds the line procedure call with only the header and line ids, the session user and
        /// the current time filled in, and passes dmltype through as the operation. The returned
        /// value is discarded.
        /// </summary>
        protected void Requisition_Line_Delete(string dmltype, string hid_line_id, string hid_requisition)
        {
            obj_db = new Database();
            spParam = new SqlParameter[26];
            spParam[0] = obj_db.dbParameter("@REQUESITION_HEADER_ID", hid_requisition, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@REQUESITION_LINE_ID", hid_line_id, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@POSITION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[3] = obj_db.dbParameter("@BUSINESS_GROUP_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[4] = obj_db.dbParameter("@JOB_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@CAREER_LEVEL_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[6] = obj_db.dbParameter("@NO_OF_VACANCIES", Convert.DBNull.ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@EMPLOYEE_TYPE", "", "String", "In");
            spParam[8] = obj_db.dbParameter("@WORK_HOURS", Convert.DBNull.ToString(), "Int32", "In");
            spParam[9] = obj_db.dbParameter("@GENDER", "", "String", "In");
            spParam[10] = obj_db.dbParameter("@JOB_TITLE", "", "String", "In");
            spParam[11] = obj_db.dbParameter("@MIN_AGE", Convert.DBNull.ToString(), "Int32", "In");
            spParam[12] = obj_db.dbParameter("@MAX_AGE", Convert.DBNull.ToString(), "Int32", "In");
            spParam[13] = obj_db.dbParameter("@MIN_EDUCATION", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@JOB_SHIFT", Convert.DBNull.ToString(), "Int32", "In");
            spParam[15] = obj_db.dbParameter("@ADDITIONAL_INFO", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@POSITION_DUE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[17] = obj_db.dbParameter("@DATE_FROM", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[18] = obj_db.dbParameter("@DATE_TO", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[19] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            // DateTime.Now is turned into text with the server culture before being passed as a
            // DateTime parameter.
            spParam[20] = obj_db.dbParameter("@CREATION_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[21] = obj_db.dbParameter("@LAST_UPDATE_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[22] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
            spParam[23] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[24] = obj_db.dbParameter("@DML_TYPE", dmltype, "char", "In");
            spParam[25] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_HR_REQUESITION_LINES", spParam, 0);
        }



        #endregion


        /// <summary>
        /// Clears the header form and sets all four dates to today's date as yyyy-MM-dd text.
        /// Emptying hid_requisition makes the next save insert a new header instead of updating the
        /// old one.
        /// </summary>
        protected void Reset()
        {
            hid_requisition.Value = "";
            // Index 0 is the placeholder, which btn_save_Click rejects until a group is chosen.
            ddl_busgroup.SelectedIndex = 0;
            txt_req_date.Text = DateTime.Now.ToString("yyyy-MM-dd");
            hid_req_by_user.Value = "";
            txt_req_by_user.Text = "";
            txt_req_ref.Text = "";
            txt_coment.Text = "";
            txt_due_date.Text = DateTime.Now.ToString("yyyy-MM-dd");
            txt_date_frm.Text = DateTime.Now.ToString("yyyy-MM-dd");
            txt_date_to.Text = DateTime.Now.ToString("yyyy-MM-dd");
            divmessage.Visible = false;
            lbl_msg.Text = "";
        }

        /// <summary>
        /// Fills the header business group list with a leading placeholder whose value is "";
        /// btn_save_Click relies on that placeholder being at index 0.
        /// </summary>
        protected void Bind_Bus_Group()
        {
            obj_db = new Database();
            string q1 = "Select B.BUSINESS_GROUP_ID,B.BUSINESS_GROUP_NAME From HR_BUSINESS_GROUP B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_busgroup.DataTextField = "BUSINESS_GROUP_NAME";
                ddl_busgroup.DataValueField = "BUSINESS_GROUP_ID";
                ddl_busgroup.DataSource = ds;
                ddl_busgroup.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_busgroup.Items.Insert(0, li);
            }
            else
            {
                ddl_busgroup.DataSource = null;
                ddl_busgroup.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_busgroup.Items.Insert(0, li);
            }
            obj_db = null;
            ds = null;
        }

        /// <summary>
        /// Binds request types from lookup values matching REQUEST_TYPE, with codes as values and
        /// meanings as text.
        /// </summary>
        protected void Bind_Request_Type(DropDownList ddl_type)
        {
            obj_db = new Database();
            string q1 = "Select V.LOOKUP_CODE,V.MEANING From FND_LOOKUP_VALUES V Where LOOKUP_TYPE Like '%REQUEST_TYPE%'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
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
                // When no rows are found, the placeholder here gets the value "0" instead of the
                // "" used elsewhere.
                ddl_type.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            obj_db = null;
            ds = null;
        }

        /// <summary>
        /// Binds locations by id with their descriptions as text, using the same placeholder
        /// pattern.
        /// </summary>
        protected void LocationType(DropDownList ddl_type)
        {
            obj_db = new Database();
            string q1 = "Select L.LOCATION_ID,L.DESCRIPTION From HR_LOCATIONS L";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "DESCRIPTION";
                ddl_type.DataValueField = "LOCATION_ID";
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
        /// Binds all cities; its selected id is the input Bind_State_Name expects.
        /// </summary>
        protected void Bind_City_Name(DropDownList ddl_type)
        {
            obj_db = new Database();
            string q1 = "Select C.CITY_ID,C.CITY_NAME From SLC_CITY C";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "CITY_NAME";
                ddl_type.DataValueField = "CITY_ID";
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
        /// Fills the state list for one city. Single quotes in cityid are doubled so the value
        /// stays inside the SQL string literal, and null is treated as empty. No placeholder is
        /// added, so the first state returned is selected.
        /// </summary>
        protected void Bind_State_Name(DropDownList ddl_type, string cityid)
        {
            obj_db = new Database();
            string q1 = "Select c.STATE_ID,( Select S.STATE_NAME From SLC_STATE S Where S.STATE_ID = C.STATE_ID) AS STATE_NAME From SLC_CITY C Where C.CITY_ID = '" + (cityid ?? "").Replace("'", "''") + "'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "STATE_NAME";
                ddl_type.DataValueField = "STATE_ID";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
            }
            else
            {
                ddl_type.DataSource = null;
                ddl_type.DataBind();
            }
            obj_db = null;
            ds = null;
        }

        /// <summary>
        /// Fills the country list for one state, with the same quoting and null handling as
        /// Bind_State_Name and also without a placeholder.
        /// </summary>
        protected void Bind_Country_Name(DropDownList ddl_type, string stateid)
        {
            obj_db = new Database();
            string q1 = "Select S.COUNTRY_ID,(Select C.COUNTRY_NAME From SLC_COUNTRY C Where C.COUNTRY_ID = S.COUNTRY_ID) As COUNTRY_NAME From SLC_STATE S Where S.STATE_ID =  '" + (stateid ?? "").Replace("'", "''") + "'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "COUNTRY_NAME";
                ddl_type.DataValueField = "COUNTRY_ID";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
            }
            else
            {
                ddl_type.DataSource = null;
                ddl_type.DataBind();
            }
            obj_db = null;
            ds = null;
        }

        /// <summary>
        /// Builds a one-row table holding the line id and selected position id of the row that
        /// raised a grid command, with any "&amp;nbsp;" text removed from both.
        /// </summary>
        private static DataTable GridviewMethod(GridViewCommandEventArgs e)
        {
            //Create a DataTable.
            DataTable dt = new DataTable();
            // The array size 2 matches the two columns listed, Line and Position, both typed as
            // string.
            dt.Columns.AddRange(new DataColumn[2] { new DataColumn("Line", typeof(string)), new DataColumn("Position", typeof(string)), });

            // The command source must be a LinkButton inside a grid row; its naming container is
            // that GridViewRow.
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            string Line = ((HiddenField)row.FindControl("hid_line_id")).Value.Replace("&nbsp;", "");
            string Position = ((DropDownList)row.FindControl("ddl_position")).SelectedValue.Replace("&nbsp;", "");
            //Insert the Rows to the DataTable.
            dt.Rows.Add(Line, Position);
            return dt;
        }

    }
}
