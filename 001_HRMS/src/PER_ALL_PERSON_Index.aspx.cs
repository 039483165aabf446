/*
 * Lists person records in grd for the signed-in user. Page_Load checks the session, points the New
 * link at PER_ALL_PEOPLE.aspx and, on first load only, binds the grid from SP_GET_PER_ALL_PEOPLE
 * through get_all.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class HR_per_all_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests without both s_id and u_id in the session are sent to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                string open_str;
                open_str = "PER_ALL_PEOPLE.aspx";
                aNew.Attributes.Add("onclick", "return document.location.href='" + open_str + "'");
                get_all();
            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[3];

                // Besides the "%" person id, the procedure gets the session's u_id and the value
                // of Global.GetSysDate. The list therefore depends on who is signed in and on that
                // date.
                spParams[0] = obj_db.dbParameter("@PERSON_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_ALL_PEOPLE", spParams);

                // Reads Tables[0] without checking the table count, so a missing result set throws
                // and the catch shows the message. With zero rows the grid is not bound.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }

                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }
    }
}
