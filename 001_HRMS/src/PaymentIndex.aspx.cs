/*
 * Lists payment checks in a grid and opens Payment.aspx to edit one or create one. Page_Load binds
 * the grid once from SP_GETALL_SYS_AP_CHECKS_ALL. A gEdit command passes the first cell's id
 * through Global.Encrypt in the query string. Add New opens the page with no id.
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
    public partial class PaymentIndex : System.Web.UI.Page
    {

        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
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
            ds = new DataSet();
            spParam = new SqlParameter[1];
            // Passes "%" rather than a single check id.
            spParam[0] = obj_db.dbParameter("@CHECK_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SYS_AP_CHECKS_ALL", spParam);
            // With no rows the grid is not bound at all.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Payment/Payment.aspx");
        }
        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command source must be a LinkButton. The id is read before the command name is
            // checked, so every command reads cell 0, and that column must hold the check id.
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            string id = row.Cells[0].Text;
            if (e.CommandName == "gEdit")
            {
                Response.Redirect("~/Payables/Payment/Payment.aspx?id=" + Global.Encrypt(id));
            }
        }

    }
}
