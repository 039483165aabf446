/*
 * Lists all user access policies in a grid and handles the grid's row commands. gEdit redirects to
 * the edit page and gDelete deletes the row and re-binds the grid. On first load a message query
 * value picks the confirmation text to show, and the New link points at the policy form with no
 * id.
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
    public class SMIM_Index : System.Web.UI.Page
    {
        private Database obj_db;
        private System.Data.SqlClient.SqlParameter[] spParams;
        private DataSet ds;
        private QueryStringModule qrystr = new QueryStringModule();
        private string decryptMenuUrl = "";
        protected HtmlAnchor aNew;
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected GridView grdUserAccessPolicy;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // GetAll runs before the message check, so a failure there rethrows out of
                // Page_Load and no message is set.
                GetAll();
                if (Request.QueryString["message"] != null)
                {
                    diverrorMessage.Visible = false;
                    divMessage.Visible = true;
                    // "1" and "2" choose the saved or updated text; any other value shows
                    // divMessage without setting lblMessage.
                    if (Request.QueryString["message"].ToString() == "1")
                    {
                        lblMessage.Text = "Access Policy successfully saved.";
                    }
                    if (Request.QueryString["message"].ToString() == "2")
                    {
                        lblMessage.Text = "Access Policy successfully updated.";
                    }
                }
                else
                {
                    divMessage.Visible = false;
                    lblMessage.Text = "";
                }
                // With no id in the query string, the form opens empty and its first save inserts.
                string url = "UserAccessPolicy.aspx";
                aNew.Attributes.Add("onclick", "return document.location.href='" + url + "'");
            }
        }
        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                spParams = new System.Data.SqlClient.SqlParameter[2];
                ds = new DataSet();
                // Both filters are sent as "%" to request the full list.
                spParams[0] = obj_db.dbParameter("@UAccPolicy", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@Description", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GetAll_SMIM_UAccess_Policy_ST", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    grdUserAccessPolicy.DataSource = ds.Tables[0];
                    grdUserAccessPolicy.DataBind();
                }
                else
                {
                    // Binding null clears rows left from a previous bind, such as after the last
                    // policy is deleted.
                    grdUserAccessPolicy.DataSource = null;
                    grdUserAccessPolicy.DataBind();
                }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        protected void grdUserAccessPolicy_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The row comes from the clicked LinkButton's naming container, which is the
                // GridViewRow; a command from any other control type fails the cast and lands in
                // the catch.
                int rowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                // The policy id is read from the rendered text of the first cell, so that column
                // must show the id.
                string PolicyId = grdUserAccessPolicy.Rows[rowIndex].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    // The id is sent through HRMS.Global.Encrypt in the id query parameter.
                    Response.Redirect("~/SMIM/User Access Policy/UserAccessPolicy.aspx?id=" + HRMS.Global.Encrypt(PolicyId));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // Uses the same eight parameters, in the same order, as the save path in
                    // UserAccessPolicy, with empty or zero policy fields and DML type "D".
                    spParams = new System.Data.SqlClient.SqlParameter[8];
                    spParams[0] = obj_db.dbParameter("@UAccPolicyId", PolicyId, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@Description", "", "String", "In");
                    spParams[2] = obj_db.dbParameter("@MinPass", "0", "Int32", "In");
                    spParams[3] = obj_db.dbParameter("@MaxPass", "0", "Int32", "In");
                    spParams[4] = obj_db.dbParameter("@ExpireOn", "0", "Int32", "In");
                    spParams[5] = obj_db.dbParameter("@WrongLimit", "0", "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@DMLType", "D", "String", "In");
                    spParams[7] = obj_db.dbParameter("@pOutput", "0", "", "Out");
                    // The output value is not used here; success is assumed once the call returns
                    // without an exception.
                    obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SMIM_UAccess_Policy_ST", spParams, 7);
                    divMessage.Visible = true;
                    lblMessage.Text = "Access Policy successfully deleted.";
                    // Re-binding after the delete removes the row from the grid on this same
                    // response.
                    GetAll();
                    obj_db = null;
                    spParams = null;

                }
            }
            catch (Exception ex)
            {
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    }
}
