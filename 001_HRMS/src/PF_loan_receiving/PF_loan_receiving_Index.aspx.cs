/*
 * Lists loan receiving records and routes to the edit form. The first load fills GridView1 from
 * SP_GETALL_PF_LOAN_RECEIVING with "%" as the id. The add button opens PF_loan_receiving.aspx
 * blank. The g_edit row command opens it with the row's first cell, encrypted, as the id query
 * parameter.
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

namespace HRMS.PF_loan_receiving
{
    public partial class PF_loan_receiving_Index : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds = new DataSet();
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

        protected void btn_add_new_Click(object sender, EventArgs e)
        {
            Response.Redirect("PF_loan_receiving.aspx");

        }

        private void GetAll()
        {
            db_obj = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            spParam[0] = db_obj.dbParameter("@receiving_id", "%", "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GETALL_PF_LOAN_RECEIVING", spParam);
            // With no rows, the grid is not bound, so it renders nothing, not even an empty-data
            // template.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The key is the text of the row's first cell, so the first grid column must hold the
            // receiving id. The cast assumes the command came from a LinkButton.
            string code = ((System.Web.UI.WebControls.GridViewRow)((System.Web.UI.WebControls.LinkButton)e.CommandSource).NamingContainer).Cells[0].Text;
            if (e.CommandName == "g_edit")
            {
                // Global.Encrypt here pairs with the Global.Decrypt call in the edit form's
                // Page_Load.
                Response.Redirect("PF_loan_receiving.aspx?id=" + Global.Encrypt(code));
            }
        }
    }
}
