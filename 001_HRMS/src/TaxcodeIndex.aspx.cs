/*
 * Lists every tax code and sends the user to TaxCode.aspx, either with the chosen row's id
 * encrypted in the query string or with no id to create a new code. Both session ids are checked
 * first, and the grid is filled only on the first load, with "%" as the id so the procedure
 * returns all codes.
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
    public partial class TaxcodeIndex : System.Web.UI.Page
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
            spParam[0] = obj_db.dbParameter("@TAX_CODE_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_AP_TAX_CODES_ALL", spParam);
            // With no rows the grid is not bound.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            // Cell 0 of the row must hold the tax code id; it is encrypted here and decrypted by
            // TaxCode's Page_Load.
            String taxCodeId = row.Cells[0].Text;
            if (e.CommandName == "gEdit")
            {

                Response.Redirect("~/Payables/TaxCode/TaxCode.aspx?id=" + Global.Encrypt(taxCodeId));
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/TaxCode/TaxCode.aspx");
        }

    }
}
