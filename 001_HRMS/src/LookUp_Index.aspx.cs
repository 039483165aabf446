/*
 * Lists all lookup types in a grid and sends the user to the lookup type page: empty through the
 * New link, or for one row through the grid's edit command. The list is loaded only on the first
 * request, and postbacks rely on the grid's saved state.
 */
using System;
using System.Data;
using System.Linq;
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
    public partial class LookUp_Index : System.Web.UI.Page
    {
        #region [Declarations]

        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        #endregion

        #region [Page Load]

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {

                String Script = "FND_LOOKUP_TYPES.aspx";
                aNew.Attributes.Add("onclick", "return document.location.href='" + Script + "'");

                get_all();
            }
        }

        #endregion

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                // Passing the wildcard % as the lookup type makes the procedure return every type.
                // The grid is bound only when rows come back, so an empty result leaves it
                // unbound.
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_FND_LOOKUP_TYPES", spParams);
                if (ds.Tables[0].Rows.Count > 0)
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
                // The clicked LinkButton's naming container is its grid row, which gives the row
                // index. The id is the text of the row's second cell, and it is encrypted before
                // going into the query string.
                Int32 rowindex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                String id = grd.Rows[rowindex].Cells[1].Text;

                // Only gEdit is handled; any other command name does nothing.
                if (e.CommandName == "gEdit")
                {
                    Response.Redirect("~/SYS/Lookup/FND_LOOKUP_TYPES.aspx?id=" + Global.Encrypt(id));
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
