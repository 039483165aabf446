/*
 * Sends requests whose session lacks s_id or u_id to the login page. GetAll creates a database
 * object, a one-slot parameter array and a new DataSet, then binds that DataSet to GridView1
 * without filling it.
 */
using System;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class Recruitment_requisition : System.Web.UI.Page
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

        private void GetAll()
        {
            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new System.Data.DataSet();
            GridView1.DataSource = ds;
            GridView1.DataBind();
           
        }

      

    }
}
