/*
 * Lists data groups in a grid and handles row edit and delete for it. Page_Load checks the
 * session, then on the first request wires the New anchor and calls get_all, which binds the
 * stored procedure's first table to grd. grd_RowCommand reads the group code from the clicked
 * row's first cell. Edit redirects with that code encrypted, and delete runs the DML procedure
 * with type "D" and then rebinds through get_all. The fields obj_db, spParams and ds are scratch
 * shared by both methods and rebuilt on every call.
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


namespace HRMS
{
    public partial class DataGroup_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {

            // Both session keys are needed. Response.Redirect ends the response, so nothing below
            // runs for a visitor who has no session.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // Rows are bound only on the first request. Postbacks rebuild them from view state, so
            // the rows already exist when RowCommand fires.
            if (!IsPostBack)
            {
                string id = "DataGroup.aspx";
                aNew.Attributes.Add("onclick", "return document.location.href='" + id + "'");

                get_all();
            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();

                spParams = new SqlParameter[1];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@DG_CODE", "%", "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_DATAGROUP_MST", spParams);

                // When the procedure returns no table, the grid keeps whatever it showed before.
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
                // The cast assumes the command came from a LinkButton inside a grid row. Any other
                // source throws, and the catch below handles it.
                int index = Convert.ToInt32(((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex);
                //Case for Update Button
                string col_value = grd.Rows[index].Cells[0].Text;
                // Cells[0].Text is the bound cell's rendered text, and it identifies the group for
                // both commands.
                if (e.CommandName == "gEdit")
                {
                    Response.Redirect("~/SYS/Data Group/DataGroup.aspx?id=" + Global.Encrypt(col_value));
                }
                else if (e.CommandName == "gDelete")
                {
                    //Case for Delete Button
                    obj_db = new Database();

                    // There are ten parameters, and @POUT sits at index 9, the index passed to
                    // ExecuteSP_GetReturnStringVal.
                    spParams = new SqlParameter[10];
                    ds = new DataSet();

                    spParams[0] = obj_db.dbParameter("@DG_CODE", col_value, "String", "In");
                    spParams[1] = obj_db.dbParameter("@DG_NAME", "", "String", "In");
                    spParams[2] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
                    // For a delete, only the code, the DML type, the current date and the
                    // session's user and login ids carry values.
                    spParams[3] = obj_db.dbParameter("@DATE_FROM", Global.sysdate, "DateTime", "In");
                    spParams[4] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                    spParams[5] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[8] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    spParams[9] = obj_db.dbParameter("@POUT", "0", "String", "Out");

                    // The returned string is not checked, so the delete message appears whenever
                    // no exception is thrown.
                    col_value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_SYS_DATAGROUP_MST", spParams, 9);

                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // Rebinding drops the deleted row from the grid.
                    get_all();
                }
            }
            catch (Exception Ex)
            {
                // The success panel is hidden so that only the error panel shows.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + Ex.Message.ToString();
            }
        }
    }
}
