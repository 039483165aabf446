/*
 * Lists bank accounts in a grid and sends the user to the account edit page, either blank for a
 * new record or with the chosen row's id encrypted in the query string. Requests missing either
 * session key are redirected to login before anything loads.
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

namespace HRMS
{
    public partial class BankAccIndex : System.Web.UI.Page
    {
        Database obj_db = new Database();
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
            // The only argument is the literal '%' rather than a particular id, so this page asks
            // for the list without naming one account.
            spParams[0] = obj_db.dbParameter("@BANK_ACCOUNT_ID", "%", "String", "In"); 
            ds = obj_db.Local_GetDataSetSP("SP_GET_BANK_ACCOUNTS", spParams);
            // With zero rows the grid is never bound and stays empty.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }

        protected void grd_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
            // The cast requires every command control in the grid to be a LinkButton, and the
            // first cell of its row must hold the account id.
            LinkButton link_sender = (LinkButton)e.CommandSource;
            GridViewRow SelectRow = (GridViewRow)link_sender.NamingContainer;
            string id = SelectRow.Cells[0].Text;

            if (e.CommandName == "gEdit")
            {
                Response.Redirect("~/Payables/Bank Setup/BankAccounts.aspx?id=" + Global.Encrypt(id));
            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Bank Setup/BankAccounts.aspx");
        }

    }
}
