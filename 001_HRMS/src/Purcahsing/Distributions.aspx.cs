/*
 * Handles the distributions page. On the first load it reads the id query value, and Cancel
 * returns to the buyers index page. Unlike the template and currency pages, it checks no session
 * keys before running.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace HRMS.Purcahsing
{
    public partial class Distributions : System.Web.UI.Page
    {
        #region All Variable Declaration
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        #endregion

        #region All Events
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Request.QueryString returns null when the id value is absent, so pid is null on
                // a plain visit.
                string pid = Request.QueryString["id"];
            }
        }
        protected void btn_lov_Agent_Click(object sender, EventArgs e)
        {

        }
        protected void btn_lov_Cat_Click(object sender, EventArgs e)
        {

        }
        protected void btn_lov_Ship_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region All buttons
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Buyers_Index.aspx");
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
        }
        #endregion

        private void DML(string dml_type)
        {
        }

        private void GetAll()
        {
        }

        protected void btn_lov_Type_ServerClick(object sender, EventArgs e)
        {

        }
    }
}
