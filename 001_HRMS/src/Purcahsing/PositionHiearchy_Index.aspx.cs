/*
 * Lists every position hierarchy and links each row to the edit page. After the session check, the
 * first request binds all structures. "gedit" encrypts the row's id, and PositionHiearchy.aspx
 * decrypts it into its hidden structure id. The add button opens that page with no id, for a new
 * hierarchy.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS.Purcahsing
{
    public partial class PositionHiearchy_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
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
            ds = new DataSet();
            spParams = new SqlParameter[1];
            // "%" is sent in place of a single structure id. When nothing comes back, the grid is
            // not bound.
            spParams[0] = obj_db.dbParameter("@POSITION_STRUCTURE_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_PER_POSITION_STRUCTURES", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
        }

        protected void btn_add_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Purcahsing/PositionHiearchy.aspx");
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "gedit")
            {
                // The id is read from the first cell's text, so the grid's first column must hold
                // the structure id.
                string id = ((GridViewRow)(((LinkButton)e.CommandSource).NamingContainer)).Cells[0].Text;
                Response.Redirect("~/Purcahsing/PositionHiearchy.aspx?id=" + Global.Encrypt(id));
            }
        }
      
    }
}
