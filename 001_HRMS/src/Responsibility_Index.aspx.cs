/*
 * Lists responsibilities in a grid and, through the grid's row commands, opens one for editing or
 * deletes it. get_all loads the list on the first request and again after each delete, so the grid
 * reflects the table after the change. An error in a command hides the success message and shows
 * the error panel instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data.OleDb;

namespace HRMS
{
    public partial class Responsibility_Index : System.Web.UI.Page
    {
        #region [Declarations]

        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        #endregion

        #region [Page Load]

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without both session keys the user is sent to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {

                String Script = "SYS_RESPONSIBILITY.aspx";
                aNew.Attributes.Add("onclick", "return document.location.href='" + Script + "'");


                get_all();
            }
        }

        #endregion

        #region [PROCEDURES]

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                // The wildcard % asks SP_GET_SYS_RESPONSIBILITY for all responsibilities. Binding
                // depends on the procedure returning a table, not on that table having rows.
                spParams[0] = obj_db.dbParameter("@RESP_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_RESPONSIBILITY", spParams);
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
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }

        #endregion

        #region [Grid Events]

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                Int32 rowindex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                // The id is the first cell's text in the row holding the clicked LinkButton. Edit
                // passes it, encrypted, to the responsibility page.
                String id = grd.Rows[rowindex].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    Response.Redirect("~/SYS/RESPONSIBILITY/SYS_RESPONSIBILITY.aspx?id=" + Global.Encrypt(id));
                }
                else if (e.CommandName == "gDelete")
                {
                    // A delete uses the same procedure as insert and update, with DML type D. Only
                    // @RESP_ID and the audit values carry data; the other fields are sent empty.
                    // @POUT at index 11 is the output that ExecuteSP_GetReturnStringVal reads
                    // back.
                    obj_db = new Database();
                    spParams = new SqlParameter[12];
                    ds = new DataSet();
                    spParams[0] = obj_db.dbParameter("@RESP_ID", id, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@RESP_NAME", "", "String", "In");
                    spParams[2] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
                    spParams[3] = obj_db.dbParameter("@DATE_FROM", "", "DateTime", "In");
                    spParams[4] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                    spParams[5] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[8] = obj_db.dbParameter("@MENUCODE", "", "String", "In");
                    spParams[9] = obj_db.dbParameter("@DG_CODE", "","String", "In");
                    spParams[10] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    spParams[11] = obj_db.dbParameter("@POUT", "0", "int", "Out");
                    id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_SYS_RESPONSIBILITY", spParams, 11);

                    // The delete message is set only if the procedure call returns without
                    // throwing. An exception skips it and goes to the catch below.
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // The grid is rebound so the deleted row disappears. When no rows remain,
                    // get_all binds the empty table.
                    get_all();
                }

            }
            catch (Exception ex)
            {
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

        #endregion
    }
}
