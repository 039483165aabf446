/*
 * Sends any request whose session lacks the s_id or u_id value to the login page. Beyond that
 * check, loading the page runs no code.
 */
using System;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class Recruitment_request : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        System.Data.DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null) { Response.Redirect("/Login1.aspx"); }
            if (!IsPostBack)
            { 
                

            }
        }

        
          
      

    }
}
