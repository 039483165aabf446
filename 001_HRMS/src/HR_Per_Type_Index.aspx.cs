/*
 * Lists every person type in a grid and lets the user open one for editing or delete it. Page_Load
 * sends a request that lacks either session id to the login page. On the first load it points the
 * New link at the entry page and fills the grid through get_all. A row command reads the record id
 * from the row's first cell: edit passes it encrypted to the entry page, and delete runs the DML
 * procedure with type "D" and then calls get_all again. The three fields are scratch state that
 * each method rebuilds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace HRMS
{
    public partial class HR_Per_Type_Index : System.Web.UI.Page
    {
        /// <summary>
        /// Shared scratch objects that get_all and grd_RowCommand rebuild on each call; get_all
        /// sets them back to null once the grid is bound.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                string pageUrl = "PER_PERSON_TYPES.aspx";
                // The onclick handler navigates by assigning location.href, and the relative URL
                // resolves against this page's folder.
                aNew.Attributes.Add("onclick", "return document.location.href='" + pageUrl + "'");
                // Runs only on the first request; on postbacks the grid keeps its rows in view
                // state, which grd_RowCommand reads.
                get_all();
            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // Passes "%" as the type filter instead of a single id, and sends the current user
                // id with it.
                spParams[0] = obj_db.dbParameter("@PER_PERSON_TYPES", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_PERSON_TYPES", spParams);
                // An empty result still binds a null source, so the grid drops any rows shown
                // before, such as the last row after a delete.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                else
                {
                    grd.DataSource = null;
                    grd.DataBind();
                }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                // Only the label text is set here; the visibility of diverrorMessage is left
                // unchanged.
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source must be a LinkButton placed inside a grid row; its
                // NamingContainer is that GridViewRow, which gives the index into grd.Rows.
                int RowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                // The first column must render the person type id as plain cell text, because that
                // text is the key for both edit and delete.
                string id = grd.Rows[RowIndex].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    // The id is encrypted with Global.Encrypt, and the entry page reverses it with
                    // Global.Decrypt before loading the record.
                    Response.Redirect("~/HR/Person Type/PER_PERSON_TYPES.aspx?id=" + Global.Encrypt(id));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    spParams = new SqlParameter[12];
                    ds = new DataSet();
                    // Only the id, the user and session ids and DML_TYPE "D" carry real values;
                    // the rest are blanks or zeros so the full parameter list of the save path is
                    // still sent.
                    spParams[0] = obj_db.dbParameter("@PERSON_TYPE_ID", id, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                    spParams[2] = obj_db.dbParameter("@ACTIVE_FLAG", "", "String", "In");
                    spParams[3] = obj_db.dbParameter("@DEFAULT_FLAG", "", "String", "In");
                    spParams[4] = obj_db.dbParameter("@SYSTEM_PERSON_TYPE", "", "String", "In");
                    spParams[5] = obj_db.dbParameter("@SYSTEM_NAME", "", "String", "In");
                    spParams[6] = obj_db.dbParameter("@USER_PERSON_TYPE", "", "String", "In");
                    spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[10] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    spParams[11] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    // The index 11 names the output parameter @POUT for the helper, which returns
                    // that parameter's value as a string.
                    id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_PERSON_TYPES", spParams, 11);
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // Reloads the grid so the deleted row no longer shows.
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // Hides the success panel first, so a failed delete never shows both messages.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    }
}
