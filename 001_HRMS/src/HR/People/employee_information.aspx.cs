/*
 * Shows employee information in a grid, loaded once on the first request from a stored procedure
 * that takes no parameters.
 */
using System;
using System.Data;

namespace HRMS.HR.People
{
    public partial class employee_information : System.Web.UI.Page
    {
        Database obj_db;
        System.Data.SqlClient.SqlParameter[] spParams;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                get_all();
            }

        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                ds = obj_db.Local_GetDataSetSP("SP_GET_EMPLOYEE_INFORMATION");
                // Only a first table with rows is bound. Any exception, including a missing table,
                // is swallowed by the empty catch, which leaves the grid empty and shows no
                // message.
                if (ds.Tables[0].Rows.Count > 0)
                 {
                     grd.DataSource = ds.Tables[0];
                     grd.DataBind();
                 }

                 // The fields are cleared after binding because nothing else on the page reads
                 // them.
                 obj_db = null;
                 ds = null;
                 spParams = null;
            }
            catch (Exception)
            { 
            
            }
        }
    }
}
