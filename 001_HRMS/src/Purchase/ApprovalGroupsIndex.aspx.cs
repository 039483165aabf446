/*
 * Shows the approval control groups in a grid and sends the user to Approval_Groups.aspx.
 * Page_Load sends requests that lack either session id to the login page. On the first request
 * only, it fills the grid through GetAll, so later postbacks keep the rows from view state. A
 * row's edit command passes that group's encrypted id in the query string, while the add button
 * opens the same page with no id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.Purchase
{
    /// <summary>
    /// Lists every approval group in a grid and hands off to Approval_Groups.aspx for adding or
    /// editing one.
    /// </summary>
    public class ApprovalGroupsIndex : System.Web.UI.Page
    {
        Database obj_db = null;
        System.Data.SqlClient.SqlParameter[] spParam = null;
        System.Data.DataSet ds = null;
        protected System.Web.UI.WebControls.Button btn_addnew;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected System.Web.UI.WebControls.Label lbl_msg;
        protected System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected System.Web.UI.WebControls.Label lbl_err_msg;
        protected System.Web.UI.WebControls.GridView GridView1;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session ids must be present. Response.Redirect with only a URL ends the
            // response, so nothing below runs for a signed-out request.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                GetAll();
            }
        }

        private void GetAll()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();
          
            spParam = new System.Data.SqlClient.SqlParameter[1];
            // The id parameter gets "%" instead of one group's id, and the grid binds whatever
            // rows the procedure returns for it.
            spParam[0] = obj_db.dbParameter("@CONTROL_GROUP_ID", "%", "String", "In");
          
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_PO_CONTROL_GROUPS_ALL", spParam);
          
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // A DataSet bound with no DataMember binds its first table, which is empty here,
                // so the grid shows no data rows.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            LinkButton btn = (LinkButton)e.CommandSource;
            GridViewRow gvr = (GridViewRow)btn.NamingContainer;
            // The hidden id can arrive as "&nbsp;" when the cell was empty, so that marker is
            // stripped before the id is encrypted.
            HiddenField hid_Documenthead = (HiddenField)gvr.FindControl("hid_controlgroupid"); string sJobApplicationid = hid_Documenthead.Value.Replace("&nbsp;", "");
            // Only "gedit" acts, and any other command name raised by a row is ignored.
            if (e.CommandName == "gedit")
            {
                Response.Redirect("Approval_Groups.aspx?id=" + Global.Encrypt(sJobApplicationid));
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("Approval_Groups.aspx");
        }
    }
}
