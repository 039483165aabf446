/*
 * Lists every provident fund opening-balance header and sends the user to provident_fund.aspx to
 * edit one or add a new one. The edit link passes the header id encrypted in the query string, and
 * the edit page decrypts it. The add button passes no id, so that page starts empty and inserts on
 * save.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.Provident_Fund
{
    public partial class provident_fund_index : System.Web.UI.Page
    {
        #region All Variables

        private Database db_obj;

        private SqlParameter[] spParam;

        private DataSet ds = new DataSet();

        #endregion

        #region All Methods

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
            db_obj = new Database();
            ds = new DataSet();

            spParam = new SqlParameter[1];
            // "%" is sent as the id to list all headers, while the edit page sends one decrypted
            // id to the same procedure.
            spParam[0] = db_obj.dbParameter("@id", "%", "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GETALL_FND_OPN_BAL_MST", spParam);

            // When no rows come back, the grid is left unbound.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }
        #endregion

        #region AllEvents

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow gr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;

            if (e.CommandName == "iedit")
            {
                // The header id is read from the first cell's text, so that column must stay first
                // in the grid.
                string hid = gr.Cells[0].Text.ToString();

                Response.Redirect("provident_fund.aspx?id=" + Global.Encrypt(hid));
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("provident_fund.aspx");
        }

        #endregion
    }
}
