/*
 * Handles the currency rate page. A request without both session keys is redirected to the login
 * page, and Cancel returns the user to the purchase order page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace HRMS.Purcahsing
{
    public partial class Currency : System.Web.UI.Page
    {
        #region All Variable Declaration
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        #endregion

        #region All Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both the session id and the user id must be present, as on the other purchasing
            // pages; Response.Redirect ends the response when either is missing.
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                string pid = Request.QueryString["id"];

            }
        }
        protected void btn_lov_Ratetypet_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region All buttons
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("PurchaseOrder.aspx");
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
