/*
 * Lists distribution sets in a grid and opens the edit page for a new set or for the row the user
 * picks.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS
{
    public partial class DistIndex : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        System.Data.DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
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
            spParam = new SqlParameter[1];
            // "%" is passed as the set id so the procedure returns all sets for the grid.
            spParam[0] = obj_db.dbParameter("@DISTRIBUTION_SET_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_AP_DISTRIBUTION_SETS_ALL", spParam);
            // Bound even when no rows come back, which leaves the grid empty.
            grd.DataSource = ds;
            grd.DataBind();
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Distribution Set/DistSet.aspx");
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Every row command redirects, whatever its name, as long as its source is a
            // LinkButton in a grid row.
            LinkButton lnkbtn = ((LinkButton)(e.CommandSource));
            GridViewRow row = (GridViewRow)lnkbtn.NamingContainer;
            // The first cell must hold the set id; it is encrypted before going into the query
            // string.
            string id = row.Cells[0].Text;
            Response.Redirect("~/Payables/Distribution Set/DistSet.aspx?id=" + Global.Encrypt(id));
        }
    }
}
