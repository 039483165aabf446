/*
 * Lists all SMAM objects in a grid for signed-in users and handles each row's edit and delete
 * commands. Without s_id and u_id in Session the user is sent to the login page before anything
 * else runs. Edit redirects to the object form with the row's encrypted id. Delete calls the DML
 * procedure with type "D" and then reloads the grid from the database.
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
    public class SMAM_Object_Index : System.Web.UI.Page
    {
        /// <summary>
        /// Created fresh inside each method and set to null after use, together with spParams and
        /// ds.
        /// </summary>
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
        protected GridView grdObjects;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session values are required. Response.Redirect(string) ends the response, so
            // the code below does not run for a user who is not signed in.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                GetAll();
                string sMessage = Request.QueryString["message"];
                string url = "Objects.aspx";
                // The onclick sets the location to Objects.aspx, relative to the current page's
                // folder.
                aNew.Attributes.Add("onclick", "return document.location.href='" + url + "'");
            }
        }

        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                spParams = new System.Data.SqlClient.SqlParameter[1];
                ds = new DataSet();
                // "%" asks the procedure for every object.
                spParams[0] = obj_db.dbParameter("@ObjectId", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GetAll_SMAM_ObjectMst_ST", spParams);
                grdObjects.DataSource = ds.Tables[0];
                grdObjects.DataBind();
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {                
                // Rethrows the original exception with its stack intact, so a load failure is not
                // shown as a message on the page.
                throw;
            }

        }
        /// <summary>
        /// Finds the row through the clicked LinkButton's naming container, so the command source
        /// must be a LinkButton inside a grid row.
        /// </summary>
        protected void grdUserAccessPolicy_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                int rowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                // The object id is read as the text of the first cell, so the first grid column
                // must show the id as plain bound text.
                string ObjectId = grdObjects.Rows[rowIndex].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    Response.Redirect("~/SMAM/Objects/Objects.aspx?id=" + HRMS.Global.Encrypt(ObjectId));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    spParams = new System.Data.SqlClient.SqlParameter[7];

                    // For a delete only the id and DML type carry meaning; the other fields are
                    // sent empty.
                    spParams[0] = obj_db.dbParameter("@ObjectId", ObjectId, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@Description", "", "String", "In");
                    spParams[2] = obj_db.dbParameter("@ObjectName", "", "String", "In");
                    spParams[3] = obj_db.dbParameter("@AppCode", "", "String", "In");
                    spParams[4] = obj_db.dbParameter("@MdlCOde", "", "String", "In");
                    spParams[5] = obj_db.dbParameter("@DMLType", "D", "String", "In");
                    // Index 6 is the @pOutput parameter whose value the helper returns.
                    spParams[6] = obj_db.dbParameter("@pOutput", "0", "", "Out");
                    obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SMAM_ObjectMst_ST", spParams, 6);
                    // Rebinding after the delete removes the row from the grid and makes row
                    // indexes match the database again.
                    GetAll();
                    obj_db = null;
                    spParams = null;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the handler, edit or delete, shows this same message.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "The record could not be deleted.";
            }
        }
    }
}
