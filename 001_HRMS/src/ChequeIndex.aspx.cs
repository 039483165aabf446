/*
 * Lists every payment document in a grid and sends the user to the edit page, either empty for a
 * new record or with the chosen row's id encrypted in the query string.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace HRMS
{
    public partial class ChequeIndex : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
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
            spParams = new SqlParameter[1];
            // "%" stands in for a single id so the same procedure the edit page uses returns all
            // documents.
            spParams[0] = obj_db.dbParameter("@PAYMENT_DOCUMENT_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_CE_PAYMENT_DOCUMENTS", spParams);
            // Both branches bind, so an empty result still binds and clears the grid.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }

            else
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }
        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            LinkButton ibtnid = (LinkButton)e.CommandSource;
            GridViewRow grdrow = (GridViewRow)ibtnid.NamingContainer;
            // The first cell of the grid row must hold the document id; the edit page decrypts
            // this value and uses it for loading and updating.
            string id = grdrow.Cells[0].Text;
            // Only the "gEdit" command redirects; other row commands do nothing.
            if (e.CommandName == "gEdit")
            {
                Response.Redirect("~/Payables/Bank Setup/ChequeBook.aspx?id=" + Global.Encrypt(id));
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Bank Setup/ChequeBook.aspx");
        }
    }
}
