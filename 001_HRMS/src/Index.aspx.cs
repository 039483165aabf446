/*
 * Lists flex segment records in a grid and acts on row commands. On first load it binds what
 * SP_GET_sys_flex_segments returns. An edit command redirects to the segment form with the row's
 * id encrypted. A delete command runs Sp_DML_sys_flex_segments with DML type "D" and rebinds the
 * grid. Both session values, s_id and u_id, must be present, because the delete passes them as the
 * audit user and login ids.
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

namespace HRMS
{
    public partial class Index : System.Web.UI.Page
    {

        #region [Declarations]

        /// <summary>
        /// Shared by get_all and grd_RowCommand; each creates new instances before use, and get_all
        /// sets all three back to null when it finishes.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Either missing value sends the user to login; grd_RowCommand later reads both with
            // ToString.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                String Script = "sys_flex_segments.aspx";
                // Client-side click handler that opens the segment form with no id query value.
                aNew.Attributes.Add("onclick", "return document.location.href='" + Script + "'");
                
                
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
                // @SEG_ID is given "%" in place of a specific id, and @lookup_type is fixed to
                // COS_SCRN_LST.
                spParams[0] = obj_db.dbParameter("@SEG_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@lookup_type", "COS_SCRN_LST", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_sys_flex_segments", spParams);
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

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source must be a LinkButton inside a GridViewRow; its naming
                // container gives the row, whose first cell must hold the segment id as plain
                // text.
                Int32 rowindex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                String id = grd.Rows[rowindex].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    Response.Redirect("~/SYS/Segment/sys_flex_segments.aspx?id=" + Global.Encrypt(id));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // Fourteen slots, with slot 13 filled before slots 8 to 12; slot 12 holds the
                    // @POUT output, and its index is passed to ExecuteSP_GetReturnStringVal. For a
                    // delete, only @SEG_ID, the audit ids and @DML_TYPE carry data; the other
                    // inputs are empty strings.
                    spParams = new SqlParameter[14];
                    ds = new DataSet();
                    spParams[0] = obj_db.dbParameter("@SEG_ID", id, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@SEG_CODE", "", "Int32", "In");
                    spParams[2] = obj_db.dbParameter("@SEG_NAME", "", "String", "In");
                    spParams[3] = obj_db.dbParameter("@SEG_PROMPT", "", "String", "In");
                    spParams[4] = obj_db.dbParameter("@SEG_COLUMN", "", "String", "In");
                    spParams[5] = obj_db.dbParameter("@SEG_VALUE_SET", "", "String", "In");
                    spParams[6] = obj_db.dbParameter("@IS_ENABLE", "", "char", "In");
                    spParams[7] = obj_db.dbParameter("@IS_VISIBLE", "", "char", "In");
                    spParams[13] = obj_db.dbParameter("@QUALIFIER_LOOKUP_TYPE", "", "String", "In");
                    spParams[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[10] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[11] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    spParams[12] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_sys_flex_segments", spParams, 12);

                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // The grid is rebound after a delete. When no rows remain, get_all binds
                    // the empty table.
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // Hides any success message from an earlier step so that only the error box shows.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

    }
}
