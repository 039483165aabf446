/*
 * Edits one SIT header record and shows the segments that belong to it. On first load the page
 * fills the workflow list. If an encrypted id is in the query string, it decrypts that id into
 * hid_SIT_ID and loads the header and the segment grid. Save sends an insert or an update to
 * Sp_DML_FND_SIT_MASTER, chosen by whether hid_SIT_ID is empty, then writes the returned key back
 * into hid_SIT_ID and reloads the form. That hidden field is the state every method reads. Grid
 * commands either open the segment page for a row or delete the row through
 * Sp_DML_FND_SIT_SEGMENTS.
 */
#region NameSpaces...
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
#endregion


namespace HRMS
{
    public partial class FND_SIT_MASTER : System.Web.UI.Page
    {
        /// <summary>
        /// Each method replaces these shared fields with fresh instances before using them, so no
        /// parameters or results carry over from one call to the next.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        string PageName = "FND_SIT_MASTER.aspx";

        #region Page Events...
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both session keys are checked because the save and delete paths call ToString on
                // Session["u_id"] and Session["s_id"].
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                // Lists and record values load only on the first request, so a postback keeps what
                // the user typed instead of reloading it from the database.
                if (!IsPostBack)
                {
                    string backURL = "Index.aspx";
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + backURL + "'");
                   
                  
                        // This must run before get_all, so the stored WORKFLOW_ID already has a
                        // list item for SelectedValue to match.
                        bind_Workflow();
                        if (Request.QueryString["id"] != null)
                        {
                            // hid_SIT_ID holds the decrypted key, which every later load, save and
                            // grid command reads.
                            hid_SIT_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                           
                            get_all();
                        }
                    
                }
            }
            catch (Exception ex)
            {
                // Load errors are shown in the page's error panel instead of being raised to the
                // caller.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty key means the record is not stored yet. For example, the first save
                // sends "I", the procedure returns the new key (say 42) into hid_SIT_ID, and the
                // next click sends "U" with @SIT_ID 42.
                if (String.IsNullOrEmpty(hid_SIT_ID.Value))
                {
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!String.IsNullOrEmpty(hid_SIT_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #endregion

        #region Functions
        private void DML(string DML_Type)
        {
            try
            {
                obj_db = new Database();
                // Eleven parameters are built, and @POUT must stay at index 10 because that index
                // is passed to the execute call.
                spParams = new SqlParameter[11];
                ds = new DataSet();
              
                spParams[0] = obj_db.dbParameter("@SIT_ID", hid_SIT_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@SIT_NAME", txt_SIT_NAME.Text, "String", "In");
                spParams[2] = obj_db.dbParameter("@WORKFLOW_ID", ddl_WORKFLOW_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@COMMENTS", txt_COMMENTS.Text, "String", "In");
                spParams[4] = obj_db.dbParameter("@DATE_FROM", txt_DATE_FROM.Text, "DateTime", "In");
                spParams[5] = obj_db.dbParameter("@DATE_TO", txt_DATE_TO.Text, "DateTime", "In");
                spParams[6] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[7] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // DML_Type is "I" or "U", as chosen by btnSave_Click.
                spParams[9] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[10] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // The value of the output parameter at index 10 replaces hid_SIT_ID, so after an
                // insert the page refers to the new record.
                hid_SIT_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_FND_SIT_MASTER", spParams, 10);
                // Reloading fills the form with the stored values, refreshes the segment grid and
                // points the aNew link at the saved key.
                get_all();

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Rethrowing makes btnSave_Click's catch run, so the success message is skipped
                // when the save fails.
                throw;
            }
        }

        /// <summary>
        /// Reads the header row for hid_SIT_ID into the form controls, then binds its segments and
        /// wires the link for adding a segment.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[1];

                spParams[0] = obj_db.dbParameter("@SIT_ID", hid_SIT_ID.Value, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_FND_SIT_MASTER", spParams);
                // With no matching row, the controls keep their current values and neither the
                // grid nor the aNew link is set.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_SIT_NAME.Text = ds.Tables[0].Rows[0]["SIT_NAME"].ToString();
                    // Setting SelectedValue depends on bind_Workflow having already added an item
                    // with this id.
                    ddl_WORKFLOW_ID.SelectedValue = ds.Tables[0].Rows[0]["WORKFLOW_ID"].ToString();
                    txt_COMMENTS.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString();
                    txt_DATE_FROM.Text = ds.Tables[0].Rows[0]["DATE_FROM"].ToString();
                    txt_DATE_TO.Text = ds.Tables[0].Rows[0]["DATE_TO"].ToString();
                    get_all_dtl();
                    // The link passes the encrypted header id as st_id, so the segment page opens
                    // under this header.
                    string backURL = "FND_SIT_SEGMENTS.aspx?st_id=" + Global.Encrypt(hid_SIT_ID.Value);
                    aNew.Attributes.Add("onclick", "return document.location.href='" + backURL + "'");

                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Loads the segment rows for the current header into grd_dtl.
        /// </summary>
        private void get_all_dtl()
        {
          
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];

                spParams[0] = obj_db.dbParameter("@SIT_ID", hid_SIT_ID.Value, "String", "In");
                // A literal "%" is sent in place of one segment id. How the procedure treats it
                // decides which segments are returned.
                spParams[1] = obj_db.dbParameter("@SIT_SEQ_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_FND_SIT_SEGMENTS", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd_dtl.DataSource = ds.Tables[0];
                    grd_dtl.DataBind();
                }
                else
                {
                    // Binding null clears rows left from an earlier bind when the header has no
                    // segments.
                    grd_dtl.DataSource = null;
                    grd_dtl.DataBind();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Handles the edit and delete link buttons in grd_dtl. The command source is cast to
        /// LinkButton, so only link-button commands fit this handler.
        /// </summary>
        protected void grd_dtl_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow gvrow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            int RowIndex = gvrow.RowIndex;
            // The first cell's rendered text is taken as the segment id for both commands.
            string id = grd_dtl.Rows[RowIndex].Cells[0].Text;

            if (e.CommandName == "gEdit")
            {

                // The edit page receives both the header id and the segment id, each encrypted.
                Response.Redirect("~/SYS/Sit Setup/FND_SIT_SEGMENTS.aspx?st_id=" + Global.Encrypt(hid_SIT_ID.Value) + "&id=" + Global.Encrypt(id));

            }
            else if (e.CommandName == "gDelete")
            {
                obj_db = new Database();
                // The delete call fills all seventeen parameters of the segment procedure. Only
                // the two ids, the audit fields and "D" carry values; the rest are blank or zero
                // placeholders.
                spParams = new SqlParameter[17];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@SIT_SEQ_ID", id, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@SIT_ID", hid_SIT_ID.Value.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@SEQ_NO", "0", "Int32", "In");
                spParams[3] = obj_db.dbParameter("@SEGMENT_NAME", "", "String", "In");
                spParams[4] = obj_db.dbParameter("@PROMPT", "", "String", "In");
                spParams[5] = obj_db.dbParameter("@LOOKUP_TYPE", "", "String", "In");
                spParams[6] = obj_db.dbParameter("@FIELD_TYPE", "", "String", "In");
                spParams[7] = obj_db.dbParameter("@DEFAULT_VALUE", "", "String", "In");
                spParams[8] = obj_db.dbParameter("@IS_REQUIRED", "", "char", "In");
                spParams[9] = obj_db.dbParameter("@IS_READONLY", "", "char", "In");
                spParams[10] = obj_db.dbParameter("@DATE_FROM", "", "DateTime", "In");
                spParams[11] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                spParams[12] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[13] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                spParams[16] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // 16 is the index of @POUT in the array above.
                id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_FND_SIT_SEGMENTS", spParams, 16);
                
                divMessage.Visible = true;
                lblMessage.Text = "The record has been successfully deleted...";
                obj_db = null;
                spParams = null;
            }
        }

        /// <summary>
        /// Fills the workflow drop-down with header_id values and form_function_name text.
        /// </summary>
        private void bind_Workflow()
        {
            try
            {
                string strsql = "SELECT header_id as id ,form_function_name as [desc] FROM WF_SETUP_HEADER";
                obj_db = new Database();
                ds = obj_db.Local_GetDataSet(strsql);


                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_WORKFLOW_ID.DataValueField = "id";
                    ddl_WORKFLOW_ID.DataTextField = "desc";
                    ddl_WORKFLOW_ID.DataSource = ds.Tables[0];
                    ddl_WORKFLOW_ID.DataBind();
                    // The placeholder is inserted after DataBind because binding replaces the list
                    // items. Its empty value stands for no selection.
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_WORKFLOW_ID.Items.Insert(0, li);
                }
                else
                {
                    // When no workflows exist, the list holds only this empty-valued item.
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_WORKFLOW_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }


        #endregion
    }
}
