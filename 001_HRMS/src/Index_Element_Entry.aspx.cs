/*
 * Shows the pay element entries of one assignment in a grid and lets the user edit or delete them.
 * On the first request the page builds its navigation links from the query string values a_id,
 * prl_id, p_id and bg_id. It stores the decrypted assignment id in ViewState, and get_all binds
 * the grid from it. Grid commands come back as postbacks. Edit redirects to the entry form. Delete
 * sends the entry id to the shared DML procedure and then calls get_all again, so both paths
 * depend on ViewState["a_id"] having been set on the first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace HRMS
{
    public partial class Index_Element_Entry : System.Web.UI.Page
    {
        /// <summary>
        /// These fields are shared by get_all and the delete branch. Each call creates fresh
        /// instances, and get_all sets them back to null when it finishes.
        /// </summary>
        Database obj_db; System.Data.SqlClient.SqlParameter[] spParams; System.Data.DataSet ds;
        
        protected void Page_Load(object sender, EventArgs e)
        {

            // This check runs on every request, postbacks included. The delete branch relies on
            // it, because it reads Session["u_id"] and Session["s_id"] without checking them
            // again.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Response.Redirect(string) ends the response, so the rest of Page_Load does not
                // run for a request without a session.
                Response.Redirect("/Login1.aspx");
            }

            // Links and grid data are set up only on the first request. On postbacks the anchors'
            // attributes and the grid rows come back from view state.
            if (!IsPostBack)
            {
                #region 'Hyper Links'
                String f2 = "PAY_ELEMENT_ENTRIES.aspx";
                String href_ppl = "PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"];

                // The query values are forwarded exactly as received, so a_id stays in its
                // encrypted form. JavaScriptStringEncode escapes quotes and backslashes so the URL
                // stays inside the single-quoted script literal. All four keys must be present,
                // because ToString on a missing value throws here, outside any try block.
                aNew.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(f2 + "?a_id=" + Request.QueryString["a_id"].ToString() + "&prl_id=" + Request.QueryString["prl_id"].ToString() + "&p_id=" + Request.QueryString["p_id"].ToString() + "&bg_id=" + Request.QueryString["bg_id"].ToString()) + "'");
                aback_asg.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode("PER_ALL_ASSIGNMENTS.aspx?p_id=" + Request.QueryString["p_id"].ToString() + "&a_id=" + Request.QueryString["a_id"].ToString() + "&bg_id=" + Request.QueryString["bg_id"].ToString()) + "'");
                ppl.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(href_ppl) + "'");
                // This is a fixed target with no query values, so it needs no encoding.
                ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");
                #endregion

                // The grid is filled only when an assignment id is supplied.
                if (Request.QueryString["a_id"] != null)
                {
                    // Keeping the decrypted id in ViewState lets grid postbacks and the reload
                    // after a delete use it without reading the query string again.
                    ViewState["a_id"] = Global.Decrypt(Request.QueryString["a_id"].ToString());
                    
                    get_all();
                }
            }
        }

        /// <summary>
        /// This method fills the grid with the entries of the assignment in ViewState["a_id"]. It
        /// is called on first load and again after each delete. Any failure leaves the grid as it
        /// was and writes the message to lblerrorMessage.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
               
               
                ds = new System.Data.DataSet();
               
               
                spParams = new System.Data.SqlClient.SqlParameter[3];
               
               
                spParams[0] = obj_db.dbParameter("@ASSIGNMENT_ID", ViewState["a_id"].ToString(), "String", "In");
                // "%" is sent in place of a single entry id, and the current system date is passed
                // as @DATE.
                spParams[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", "%", "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
               
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PAY_ELEMENT_ENTRIES", spParams);
                // This line expects the procedure to return at least one result set. If Tables[0]
                // does not exist, the exception is caught below.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                  
                }
                else
                {
                    // Binding null clears rows left from an earlier bind, for example after the
                    // last entry has been deleted.
                    grd.DataSource = null;
                    grd.DataBind();
                }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #region 'Grid Events'

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {

                // The command source must be a LinkButton inside a grid row. Any other control
                // makes the cast throw, and the catch below reports it.
                int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                // The entry id is read from the rendered text of the first column, so that column
                // must show the id.
                String effective_id = grd.Rows[index].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    // Only the entry id is encrypted here. The other query values are passed on as
                    // they arrived, and they are already in the form the target page receives from
                    // this page's links.
                    Response.Redirect("~/HR/People/PAY_ELEMENT_ENTRIES.aspx?id=" + Global.Encrypt(effective_id) + "&a_id=" + Request.QueryString["a_id"].ToString() + "&prl_id=" + Request.QueryString["prl_id"].ToString() + "&p_id=" + Request.QueryString["p_id"].ToString() + "&bg_id=" + Request.QueryString["bg_id"].ToString());
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                   
                    // The delete sends the full list of 54 parameters to the same procedure used
                    // for other DML operations. The list order must match the indexes used below.
                    spParams = new System.Data.SqlClient.SqlParameter[54];
                   
                  
                    ds = new System.Data.DataSet(); 
                   
                    spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", effective_id, "Int32", "In");
                    // DBNull.Value.ToString() gives an empty string, so these slots carry "".
                    // Converting that to the declared type is left to dbParameter.
                    spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                    spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                    spParams[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    // The assignment id comes from ViewState, not from the grid row.
                    spParams[4] = obj_db.dbParameter("@ASSIGNMENT_ID", ViewState["a_id"].ToString(), "Int32", "In");
                    spParams[5] = obj_db.dbParameter("@UPDATING_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@ELEMENT_LINK_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[7] = obj_db.dbParameter("@ORIGINAL_ENTRY_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[8] = obj_db.dbParameter("@CREATOR_TYPE", System.DBNull.Value.ToString(), "String", "In");
                    spParams[9] = obj_db.dbParameter("@ENTRY_TYPE", System.DBNull.Value.ToString(), "String", "In");
                    spParams[10] = obj_db.dbParameter("@COMMENT_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[11] = obj_db.dbParameter("@CREATOR_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[12] = obj_db.dbParameter("@REASON", System.DBNull.Value.ToString(), "String", "In");
                    spParams[13] = obj_db.dbParameter("@TARGET_ENTRY_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[14] = obj_db.dbParameter("@SOURCE_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[15] = obj_db.dbParameter("@ATTRIBUTE1", System.DBNull.Value.ToString(), "String", "In");
                    spParams[16] = obj_db.dbParameter("@ATTRIBUTE2", System.DBNull.Value.ToString(), "String", "In");
                    spParams[17] = obj_db.dbParameter("@ATTRIBUTE3", System.DBNull.Value.ToString(), "String", "In");
                    spParams[18] = obj_db.dbParameter("@ATTRIBUTE4", System.DBNull.Value.ToString(), "String", "In");
                    spParams[19] = obj_db.dbParameter("@ATTRIBUTE5", System.DBNull.Value.ToString(), "String", "In");
                    // The audit columns take the user id and session id from the session, which
                    // Page_Load has checked.
                    spParams[20] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[21] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[22] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[23] = obj_db.dbParameter("@SUBPRIORITY", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[24] = obj_db.dbParameter("@PERSONAL_PAYMENT_METHOD_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[25] = obj_db.dbParameter("@DATE_EARNED", System.DBNull.Value.ToString(), "DateTime", "In");
                    spParams[26] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[27] = obj_db.dbParameter("@BALANCE_ADJ_COST_FLAG", System.DBNull.Value.ToString(), "String", "In");
                    spParams[28] = obj_db.dbParameter("@SOURCE_ASG_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[29] = obj_db.dbParameter("@SOURCE_LINK_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[30] = obj_db.dbParameter("@SOURCE_TRIGGER_ENTRY", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[31] = obj_db.dbParameter("@SOURCE_PERIOD", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[32] = obj_db.dbParameter("@SOURCE_RUN_TYPE", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[33] = obj_db.dbParameter("@UPDATING_ACTION_TYPE", System.DBNull.Value.ToString(), "String", "In");
                    spParams[34] = obj_db.dbParameter("@SOURCE_START_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                    spParams[35] = obj_db.dbParameter("@SOURCE_END_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                    spParams[36] = obj_db.dbParameter("@ELEMENT_TYPE_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    spParams[37] = obj_db.dbParameter("@ALL_ENTRY_VALUES_NULL", System.DBNull.Value.ToString(), "String", "In");
                    spParams[38] = obj_db.dbParameter("@LABEL_IDENTIFIER", System.DBNull.Value.ToString(), "String", "In");
                    spParams[39] = obj_db.dbParameter("@PREV_UPD_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                    // Each segment and the balance account are sent as empty strings.
                    spParams[40] = obj_db.dbParameter("@segment1","", "String", "In");
                    spParams[41] = obj_db.dbParameter("@segment2", "", "String", "In");
                    spParams[42] = obj_db.dbParameter("@segment3", "", "String", "In");
                    spParams[43] = obj_db.dbParameter("@segment4", "", "String", "In");
                    spParams[44] = obj_db.dbParameter("@segment5", "", "String", "In");
                    spParams[45] = obj_db.dbParameter("@segment6", "", "String", "In");
                    spParams[46] = obj_db.dbParameter("@segment7", "", "String", "In");
                    spParams[47] = obj_db.dbParameter("@segment8", "", "String", "In");
                    spParams[48] = obj_db.dbParameter("@segment9", "", "String", "In");
                    spParams[49] = obj_db.dbParameter("@segment10", "", "String", "In");
                    spParams[50] = obj_db.dbParameter("@balance_account", "", "String", "In");
                    // "D" is the DML type that marks this call as a delete.
                    spParams[51] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    // @POUT is the only output parameter. Its position, 52, is the index passed to
                    // ExecuteSP_GetReturnStringVal.
                    spParams[52] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    spParams[53] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In"); 
                    // The value returned is read from spParams[52]. If the list is reordered, that
                    // index must move with @POUT.
                    effective_id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRIES", spParams, 52);
                  
                    // The success message is shown before the grid is rebound. A failure in
                    // get_all reports only through lblerrorMessage.
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // Rebinding takes the deleted row off the grid.
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // The success panel is hidden so an earlier success message is not shown next to
                // this error.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    #endregion
    }
    }
