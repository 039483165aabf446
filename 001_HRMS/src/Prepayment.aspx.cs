/*
 * Lists a vendor's prepayments next to a given amount: Page_Load shows the decrypted amt query
 * value, and GetAll binds the rows that SP_GET_PREPAYMENT returns for the decrypted vendor id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.Odbc;

namespace HRMS
{
    public partial class Prepayment : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!Page.IsPostBack)
            {
                txt_pp_amt.Text = Global.Decrypt(Request.QueryString["amt"] ?? "");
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
                // The vendor id is read from the query string on each call and is not stored on
                // the page.
                spParams[0] = obj_db.dbParameter("@VENDOR_ID", Global.Decrypt(Request.QueryString["vid"] ?? ""), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PREPAYMENT", spParams);
                // When the procedure returns no rows, the grid is never bound and shows nothing.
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

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {

        }
    }
}
