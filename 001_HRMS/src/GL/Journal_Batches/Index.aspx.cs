/*
 * Loads journal batches on first page load by calling a stored procedure with "%" as the batch id,
 * and binds the result to a grid. The grid's edit command sends the user to the batch editor page,
 * passing the row's id encrypted in the query string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.GL.Journal_Batches
{
    public partial class Index : System.Web.UI.Page
    {
        Database obj_db;
        System.Data.DataSet ds;
        System.Data.SqlClient.SqlParameter[] spParam;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on the first request; postbacks keep the grid's rows from view state.
            if(!IsPostBack)
            {
                GetAll();
            }
        }

        void GetAll()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@JE_BATCH_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_GL_JE_BATCHES", spParam);
            // With zero rows the grid is left unbound.
            if (ds.Tables[0].Rows.Count>0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "gEdit")
            {
                // Finds the clicked row through the LinkButton's naming container, so the edit
                // command must come from a LinkButton.
                GridViewRow gvRow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                // The first grid column must hold the batch id.
                string id = gvRow.Cells[0].Text;
                Response.Redirect("JournalBatch.aspx?id=" + Global.Encrypt(id));
            }
        }
    }
}
