/*
 * Lists investment companies in GridView1 and sends the user to InvestmentCompany.aspx to add or
 * edit one. The first request calls GetAll, which sends '%' as the company id to
 * SP_GETALL_PF_COMPANIES and binds the first table. The edit link on a row passes that row's
 * first-cell id through Global.Encrypt in the query string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace HRMS
{
    public partial class InvCompanyIndex : System.Web.UI.Page
    {
        Database db_obj = null;
        SqlParameter[] spParam = null;
        DataSet ds = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response, so the grid loads only when both
            // session keys exist.
            if ((Session["s_id"]) == null || (Session["u_id"]) == null)
            {
                Response.Redirect("/Login1.aspx");

            }
            if (Page.IsPostBack == false)
            {
                GetAll();
            }
        }


        private void GetAll()
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                spParam[0] = db_obj.dbParameter("@COMPANY_ID", "%", "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_GETALL_PF_COMPANIES", spParam); 
                // With zero rows GridView1 is not bound; if no table comes back, Tables[0] throws
                // and the catch shows the message.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds.Tables[0];
                    GridView1.DataBind();
                    
                }

            }
            catch (Exception ex)
            {

                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("InvestmentCompany.aspx");
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            LinkButton lnkbtn = (LinkButton)e.CommandSource;
            GridViewRow gvr = (GridViewRow)lnkbtn.NamingContainer;
            // The company id comes from the first column's rendered text; commands other than
            // "iedit" are ignored.
            string id = gvr.Cells[0].Text;
            if (e.CommandName == "iedit")
            {
                Response.Redirect("InvestmentCompany.aspx?id=" + Global.Encrypt(id));

            }
        }


    }
}
