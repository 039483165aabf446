/*
 * Shows the signed-in user's workflow notifications in a grid. Page_Load sends visitors without
 * both s_id and u_id in session to the login page. On first load, get_all passes u_id to
 * SP_GETDATA_WF_NOTIFICATION and binds the result, and any exception appears in the error label
 * instead of propagating.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace HRMS
{
    public class See_all_notification : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds = new DataSet();

        protected Button btn_addnew;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        protected GridView GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Redirect with only a URL ends the response, so get_all is not reached for such
                // visitors.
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
                db_obj = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();

                spParam[0] = db_obj.dbParameter("ID", Session["u_id"].ToString(), "String", "In");


                ds = db_obj.Local_GetDataSetSP("SP_GETDATA_WF_NOTIFICATION", spParam);
                // Binding a whole DataSet makes the grid use its first table.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }


        }
    }
}
