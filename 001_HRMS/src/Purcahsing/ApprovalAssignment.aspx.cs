/*
 * Lets a signed-in user create or edit one approval assignment. An assignment links a position,
 * with its job and organization, to an operating unit, an approval group and a date range. Each
 * lookup button stores a query result and a control-to-column map in session, then writes a script
 * that opens a popup list page and passes it the names of those session keys. The hidden
 * AppassignID_ID field holds the record id. When it is empty a save sends "I" to one stored
 * procedure, otherwise "U", and the id the procedure returns is stored, so the next save becomes
 * an update. Opening the page with an encrypted id loads that record through GetAll.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;

namespace HRMS.Purcahsing
{
    public partial class ApprovalAssignment : System.Web.UI.Page
    {
        #region Global Declaration
        /// <summary>
        /// Each method assigns fresh objects to these three fields before using them, and one page
        /// instance serves one request, so no value carries over from one method or request to
        /// another.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        #endregion

        #region Page Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // DML needs both session values for its audit parameters. Response.Redirect with only
            // a URL ends the request, so nothing below runs for a visitor who lacks them.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // Lookups and record loading run only on the first GET. On a postback the controls
            // keep their values through view state, so the user's edits are not overwritten.
            if (!IsPostBack)
            {
                BindDocType();
                if (Request.QueryString["id"] != null)
                {
                    // The index page encrypts the id with Global.Encrypt, and it is decrypted here
                    // into the hidden field before GetAll runs, because GetAll reads the id from
                    // that field.
                    AppassignID_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }
            }
        }
        #endregion

        #region User defined function
        protected void btn_lov_OperatingUnit_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sqlstring;
            // The column order matters because the map below refers to columns by position: 1 is
            // the group id and 2 is the group name.
            sqlstring = "Select BUSINESS_GROUP_ID,BUSINESS_GROUP_NAME  from  HR_BUSINESS_GROUP";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sqlstring);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // The keys are client ids, so the popup can address these controls in the page's
                // HTML. The values are 1-based column positions in the query; for example, OrgID
                // gets column 1 and the operating unit textbox gets column 2.
                Dictionary<string, int> r_info = new Dictionary<string, int>();
                r_info.Add(OrgID.ClientID, 1);
                r_info.Add(txt_OperatingUnit.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = r_info;
            }
            else
            {
                // When no rows come back, only the dataset key is replaced, and lov_rtn_info keeps
                // whatever an earlier lookup stored there.
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            // The ds and rinfo query values tell the popup which session keys to read. The script
            // is written straight into the response and runs when the page loads after this
            // postback.
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }

        protected void btn_Lov_Position_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sqlstring;
            // Returns six columns, with the job name and organization name pulled in by subqueries
            // on the same row, so one pick fills the position, job and organization controls
            // together.
            sqlstring = "Select POSITION_ID,NAME,JOB_ID,(Select Name  From PER_JOBS where  S.Job_ID =JOb_ID) as JOB_NAME,ORGANIZATION_ID,(Select Name From HR_ORGANIZATION_UNITS where ORGANIZATION_ID =S.ORGANIZATION_ID ) as ORG_NAME From PER_POSITIONS S";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sqlstring);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> r_info = new Dictionary<string, int>();
                r_info.Add(PositionID_code.ClientID, 1);
                r_info.Add(txt_Position.ClientID, 2);
                r_info.Add(JOB_ID.ClientID, 3);
                r_info.Add(txt_Job.ClientID, 4);
                r_info.Add(OrganizationID.ClientID, 5);
                r_info.Add(txt_Organizatioon.ClientID, 6);
                // Uses the lovs_ keys instead of lov_, so the position lookup does not overwrite
                // what the operating unit or approval group lookups left in session.
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = r_info;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }

        /// <summary>
        /// Fills the document type list from lookup type DOCUMENT_TYPE. The procedure's result must
        /// contain "desc" and "id" columns.
        /// </summary>
        private void BindDocType()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "DOCUMENT_TYPE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_doc_type.DataTextField = "desc";
                ddl_doc_type.DataValueField = "id";
                ddl_doc_type.DataSource = ds;
                ddl_doc_type.DataBind();
                // The placeholder is inserted after DataBind because binding replaces the list
                // items; it has an empty value. When no rows come back, the list stays empty and
                // has no placeholder.
                ListItem defaulstList = new ListItem("--- Select ---", "");
                ddl_doc_type.Items.Insert(0, defaulstList);
            }
        }

        protected void btn_lov_ApprovalGroup_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sqlstring;
            // Column 1 (CONTROL_GROUP_ID) goes to GroupID and column 2 to the approval group
            // textbox. This lookup shares the lov_ keys with the operating unit lookup, so
            // whichever of the two was clicked last owns them.
            sqlstring = "Select CONTROL_GROUP_ID,CONTROL_GROUP_NAME From SLC_PO_CONTROL_GROUPS_ALL";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sqlstring);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> r_info = new Dictionary<string, int>();
                r_info.Add(GroupID.ClientID, 1);
                r_info.Add(txt_ApprovalGroup.ClientID,2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = r_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        #endregion

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("ApprovalAssignment_Index.aspx");
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hidden id means insert mode. Example: the first save with id "" calls
            // DML("I"), which stores the returned id, say "12", in AppassignID_ID. A second click
            // then takes the update branch and calls DML("U") for record 12.
            if (AppassignID_ID.Value == "")
            {
                // The operating unit text is the only field this method checks; the other required
                // fields rely on the page's validators.
                if (txt_OperatingUnit.Text != "")
                {
                    DML("I");
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Approval is required...!";
                }
            }
            else
            {
                if (AppassignID_ID.Value != "")
                {
                    if (txt_OperatingUnit.Text != "")
                    {
                        DML("U");

                        diverrmessage.Visible = false;
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        diverrmessage.Visible = true;
                        lbl_msg.Text = "Approval is required...!";
                    }
                }
            }
        }

        #region Data Base Operation
        /// <summary>
        /// Builds 34 parameters in the order the stored procedure expects, and dml_type decides
        /// between insert and update. The value the call returns replaces AppassignID_ID.
        /// </summary>
        private void DML(string dml_type)
        {
            obj_db = new Database();
            spParams = new SqlParameter[34];
            spParams[0] = obj_db.dbParameter("@POSITION_ID", PositionID_code.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@CONTROL_GROUP_ID", GroupID.Value, "Int32", "In");
            // The two "by" columns take the user id from session and LAST_UPDATE_LOGIN takes the
            // session id. Page_Load has already ensured that neither is null.
            spParams[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[3] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[4] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[5] = obj_db.dbParameter("@JOB_ID", JOB_ID.Value, "Int32", "In");
            spParams[6] = obj_db.dbParameter("@ORGANIZATION_ID", OrganizationID.Value, "Int32", "In");
            // Dates are sent as the raw textbox text with type DateTime; any conversion happens
            // inside dbParameter.
            spParams[7] = obj_db.dbParameter("@START_DATE", txt_defaultefffrom.Text, "DateTime", "In");
            spParams[8] = obj_db.dbParameter("@END_DATE", txt_defaultssefto.Text, "DateTime", "In");
            // Every parameter from here through ATTRIBUTE_CATEGORY gets the same
            // Convert.DBNull.ToString() value, and none of them is filled from the form.
            spParams[9] = obj_db.dbParameter("@CONTROL_FUNCTION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[10] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[11] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[12] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[13] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[14] = obj_db.dbParameter("@ATTRIBUTE1",Convert.DBNull.ToString(), "String", "In");
            spParams[15] = obj_db.dbParameter("@ATTRIBUTE10",Convert.DBNull.ToString(), "String", "In");
            spParams[16] = obj_db.dbParameter("@ATTRIBUTE11",Convert.DBNull.ToString(), "String", "In");
            spParams[17] = obj_db.dbParameter("@ATTRIBUTE12", Convert.DBNull.ToString(), "String", "In");
            spParams[18] = obj_db.dbParameter("@ATTRIBUTE13", Convert.DBNull.ToString(), "String", "In");
            spParams[19] = obj_db.dbParameter("@ATTRIBUTE14",Convert.DBNull.ToString(), "String", "In");
            spParams[20] = obj_db.dbParameter("@ATTRIBUTE15", Convert.DBNull.ToString(), "String", "In");
            spParams[21] = obj_db.dbParameter("@ATTRIBUTE2", Convert.DBNull.ToString(), "String", "In");
            spParams[22] = obj_db.dbParameter("@ATTRIBUTE3", Convert.DBNull.ToString(), "String", "In");
            spParams[23] = obj_db.dbParameter("@ATTRIBUTE4", Convert.DBNull.ToString(), "String", "In");
            spParams[24] = obj_db.dbParameter("@ATTRIBUTE5", Convert.DBNull.ToString(), "String", "In");
            spParams[25] = obj_db.dbParameter("@ATTRIBUTE6", Convert.DBNull.ToString(), "String", "In");
            spParams[26] = obj_db.dbParameter("@ATTRIBUTE7", Convert.DBNull.ToString(), "String", "In");
            spParams[27] = obj_db.dbParameter("@ATTRIBUTE8", Convert.DBNull.ToString(), "String", "In");
            spParams[28] = obj_db.dbParameter("@ATTRIBUTE9", Convert.DBNull.ToString(), "String", "In");
            spParams[29] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", Convert.DBNull.ToString(), "String", "In");
            spParams[30] = obj_db.dbParameter("@ORG_ID", OrgID.Value, "Int32", "In");
            // Empty on insert; on update, the id of the record being edited.
            spParams[31] = obj_db.dbParameter("@POSITION_CONTROL_ID", AppassignID_ID.Value, "Int32", "In");
            spParams[32] = obj_db.dbParameter("@DML_Type", dml_type, "String", "In");
            spParams[33] = obj_db.dbParameter("@POUT", "0", "Int32", "OUT");
            // The last argument, 33, is the index of @POUT, the only OUT parameter. The call's
            // result becomes the page's record id.
            AppassignID_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_For_SLC_PO_POSITION_CONTROLS_ALL", spParams, 33);
        }

        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            // The index page calls this same procedure with "%" to list every record. Here the
            // decrypted id is passed as a string, and only the first row is read.
            spParams[0] = obj_db.dbParameter("@AppassignID", AppassignID_ID.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_PO_POSITION_CONTROLS_ALL", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Code is written back into the hidden id, so later saves update the loaded
                    // record.
                    AppassignID_ID.Value = ds.Tables[0].Rows[0]["Code"].ToString();
                    OrgID.Value= ds.Tables[0].Rows[0]["ORG_ID"].ToString();
                    txt_OperatingUnit.Text = ds.Tables[0].Rows[0]["OpUnit"].ToString();
                    txt_Position.Text= ds.Tables[0].Rows[0]["Position"].ToString();
                    PositionID_code.Value=ds.Tables[0].Rows[0]["POSITION_ID"].ToString();
                    JOB_ID.Value= ds.Tables[0].Rows[0]["Job_ID"].ToString();
                    txt_Job.Text= ds.Tables[0].Rows[0]["Job"].ToString();
                    OrganizationID.Value= ds.Tables[0].Rows[0]["ORGANIZATION_ID"].ToString();
                    txt_Organizatioon.Text= ds.Tables[0].Rows[0]["ORGANIZATION"].ToString();
                    GroupID.Value= ds.Tables[0].Rows[0]["CONTROL_GROUP_ID"].ToString();
                    txt_ApprovalGroup.Text= ds.Tables[0].Rows[0]["Groups"].ToString();
                    // The dates appear in whatever text form ToString gives the returned values,
                    // and that text is what DML sends back on the next save.
                    txt_defaultefffrom.Text= ds.Tables[0].Rows[0]["START_DATE"].ToString();
                    txt_defaultssefto.Text= ds.Tables[0].Rows[0]["END_DATE"].ToString();
                }
            }
        }
        #endregion

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {

        }
    }
}
