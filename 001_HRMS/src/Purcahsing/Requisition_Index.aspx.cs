/*
 * Lists all requisition headers and sends the user to Requisitions.aspx, either with the header id
 * passed through Global.Encrypt when a row's edit link is clicked, or with no id from the add
 * button.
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
using System.Data.OleDb;


namespace HRMS.Purcahsing
{
    public partial class Requisition_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetAll();
            }
        }

        private void GetAll()
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            ds = new DataSet();
            // "%" is passed in place of a single header id.
            spParams[0] = obj_db.dbParameter("@REQUISITION_HEADER_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_PO_REQUISITION_HEADERS_ALL", spParams);
            // With no headers the grid is not bound at all.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            // The id is the first cell's text, so the grid's first column must show the header id.
            string id = gvr.Cells[0].Text;
            if (e.CommandName == "gedit")
            {
                Response.Redirect("~/Purcahsing/Requisitions.aspx?id=" + Global.Encrypt(id));
            }
        }

        protected void btn_add_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Purcahsing/Requisitions.aspx");
        }
    }
}
