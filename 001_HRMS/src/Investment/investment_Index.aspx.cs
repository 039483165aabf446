/*
 * Lists all investment master records and opens investment.aspx to edit or create one. After the
 * session check, GetAll binds every master row to the grid on first load. An edit command encrypts
 * the id from the row's first cell into the query string, while the add button opens the page
 * without an id so its first save is an insert.
 */
#region Namespaces
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
#endregion
namespace HRMS.Investment
{
    public partial class investment_Index : System.Web.UI.Page
    {
        #region Define
        private Database db_obj;
        private SqlParameter[] spParam;
        private DataSet ds = new DataSet();
        #endregion
        #region Page Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            { Response.Redirect("/Login1.aspx"); }

            if (!IsPostBack)
            {
                GetAll();
            }
        }
        #endregion

        #region GetAll
        private void GetAll()
        {
            db_obj = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            // "%" asks the procedure for every master record.
            spParam[0] = db_obj.dbParameter("@id", "%", "String", "In");

            ds = db_obj.Local_GetDataSetSP("sp_getall_PF_INVESTMENT_MASTER", spParam);
            // An empty result leaves the grid unbound.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        #endregion

        #region GridView RowCommand
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The first cell of the clicked row must hold the master id.
            string id = (((e.CommandSource as LinkButton).NamingContainer) as GridViewRow).Cells[0].Text;
            if (e.CommandName == "g_edit")
            {
                Response.Redirect("investment.aspx?id=" + Global.Encrypt(id));
            }
        }
        #endregion
        #region Add New Click
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("investment.aspx");
        }
        #endregion
    }
}
