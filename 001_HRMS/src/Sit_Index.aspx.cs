/*
 * Lists SIT master records in a grid and lets the user open one for editing or delete it. The
 * first request checks for a session id and a user id, wires the new link and loads the grid
 * through get_all. Grid row commands then either redirect to the master page with an encrypted id,
 * or call the DML procedure in delete mode and reload the grid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlTypes;

namespace HRMS
{
    public class Sit_Index : System.Web.UI.Page
    {
        Database obj_db; SqlParameter[] spParams; DataSet ds;

        protected HtmlAnchor aNew;
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected GridView grd;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Both session values are later sent as audit ids on deletes; Response.Redirect ends
            // the response, so the page stops here when either one is missing.
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!Page.IsPostBack)
            {
                // A relative link, so it resolves against this page's folder.
                var qrystr = "FND_SIT_MASTER.aspx";
                aNew.Attributes.Add("onclick", "return document.location.href='" + qrystr + "'");
                get_all();
            }

        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@SIT_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_FND_SIT_MASTER", spParams);
                // With no rows the grid is still bound, so it does not keep what it held before.
                if (ds.Tables.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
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

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The clicked LinkButton's naming container is its GridViewRow, which gives the
                // row index, and the first cell's text is used as the record id.
                int gvrow = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                String qryStr = grd.Rows[gvrow].Cells[0].Text;
                if (e.CommandName == "gEdit")
                {
                    // The id goes through Global.Encrypt before it is put in the query string.
                    Response.Redirect("~/SYS/Sit Setup/FND_SIT_MASTER.aspx?id=" + Global.Encrypt(qryStr));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // A delete sends the full DML parameter set: only the id, the user and session
                    // ids and the D type carry data, and the rest are blank or zero; the output at
                    // index 10 is read back into qryStr.
                    spParams = new SqlParameter[11];
                    ds = new DataSet();
                    spParams[0] = obj_db.dbParameter("@SIT_ID", qryStr, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@SIT_NAME", "", "String", "In");
                    spParams[2] = obj_db.dbParameter("@WORKFLOW_ID", "0", "Int32", "In");
                    spParams[3] = obj_db.dbParameter("@COMMENTS", "", "String", "In");
                    spParams[4] = obj_db.dbParameter("@DATE_FROM", "", "DateTime", "In");
                    spParams[5] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                    spParams[6] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[7] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[8] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[9] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    spParams[10] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    qryStr = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_FND_SIT_MASTER", spParams, 10);
                    // After the call the delete message is shown and the grid is loaded again from
                    // the database.
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // On failure the success banner is hidden, so only the error banner shows.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    }
}
