/*
 * Lists voucher template headers in a grid and handles its row commands. On first load the grid is
 * filled from SP_GET_VOUCHER_TEMPLATE_HEADERS with "%" as the id filter. "gedit" redirects to
 * Voucher_Template.aspx with the row's id passed through Global.Encrypt. "gdelete" calls
 * SP_DML_VOUCHER_TEMPLATE_HEADERS with DML type "D" and the session ids, then rebinds the grid.
 * The add button opens Voucher_Template.aspx with no id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class V_Template_Index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A redirect with only a URL ends the request, which keeps later Session reads in the
            // delete branch from seeing null.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                this.GetAll();
            }
        }
        #region DMS Object Declaration
        Database db_obj;
        System.Data.SqlClient.SqlParameter[] spParam;
        System.Data.DataSet ds;
        #endregion
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("Voucher_Template.aspx");
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The cast requires the command to come from a LinkButton; the row is that button's
            // naming container.
            LinkButton Lnk = (LinkButton)e.CommandSource;
            GridViewRow row = (GridViewRow)Lnk.NamingContainer;
            // The id is read as the first cell's text, so the grid's first column must show the
            // template id.
            String id = row.Cells[0].Text;
            if (e.CommandName == "gedit")
            {
                Response.Redirect("Voucher_Template.aspx?id=" + Global.Encrypt(id));
            }
            else if (e.CommandName == "gdelete")
            {
                db_obj = new Database();
                // Only the id, the session user and login ids, and the "D" type carry data; the
                // type, title and description are sent empty.
                spParam = new SqlParameter[9];
                spParam[0] = db_obj.dbParameter("@VOUCHER_TEMP_ID", id, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@VOUCHER_TYPE", "", "String", "In");
                spParam[2] = db_obj.dbParameter("@VOUCHER_TEMP_TITLE", "", "String", "In");
                spParam[3] = db_obj.dbParameter("@DESCRIPTION", "", "String", "In");
                spParam[4] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[5] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[6] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[7] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[8] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                // Index 7 points at the @POUT output; its returned value is not used.
                db_obj.ExecuteSP_GetReturnStringVal("SP_DML_VOUCHER_TEMPLATE_HEADERS", spParam, 7);
                // Rebinding right away drops the deleted row from the grid.
                GetAll();
            }
        }
        private void GetAll()
        {
            db_obj = new Database();
            ds = new System.Data.DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = db_obj.dbParameter("@VOUCHER_TEMP_ID", "%", "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GET_VOUCHER_TEMPLATE_HEADERS", spParam);
            // Both branches bind the same table, so an empty result still binds and leaves the
            // grid with no rows.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
        }
    }
}
