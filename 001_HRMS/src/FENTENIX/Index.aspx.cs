/*
 * Lists invoices in a grid for a logged-in session. On the first, non-postback load it fetches
 * rows from a stored procedure and binds them. The add button and the grid's edit command redirect
 * to the invoice editor, and an edit carries the row's encrypted id.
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
using HRMS;

namespace FENTENIX
{
    public partial class InvoiceIndex : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be set. The one-argument Response.Redirect ends the response,
            // so the code below never runs without them.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Loading only on the first request keeps postbacks from rebinding the grid.
            if (!IsPostBack)
            {
                GetAll();
            }

        }
        private void GetAll()
        {

            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@INVOICE_ID", "%", "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GETALL_AP_INVOICES_ALL", spParams);

                // With no rows the grid stays unbound.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd.DataSource = ds;
                    grd.DataBind();
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Invoices/Invoices.aspx");
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The id is the text of the first cell in the row holding the clicked LinkButton; any
            // other command source fails the cast.
            string id = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).Cells[0].Text;

            if (e.CommandName == "gEdit")
            {
                Response.Redirect("~/Payables/Invoices/Invoices.aspx?id=" + Global.Encrypt(id));
            }
        }
    }
}
