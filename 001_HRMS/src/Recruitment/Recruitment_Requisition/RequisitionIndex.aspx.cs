/*
 * Lists recruitment requisition headers in a grid and sends the user to the requisition form. The
 * form opens blank for a new requisition, or with an encrypted id to edit an existing row. Users
 * missing either session id are redirected to the login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Web.Services;

namespace HRMS.Recruitment.Recruitment_Requisition
{
    public partial class RequisitionIndex : System.Web.UI.Page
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
            // The header id is sent as '%' to the same procedure the read-only pages call with a
            // single decrypted id.
            spParam[0] = obj_db.dbParameter("@REQUESITION_HEADER_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_REQUESITION_HEADER", spParam);

            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();

            }
            else
            {
                // An empty result is still bound, so the grid shows no stale rows.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The id comes from the clicked row's hidden field. Any '&nbsp;' is stripped so a
            // blank cell yields an empty string.
            string Id = ((HiddenField)((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).FindControl("hid_requesitionid")).Value.Replace("&nbsp;", "");
            if (e.CommandName == "gedit")
            {
                // Only the gedit command navigates, and the id travels encrypted in the query
                // string.
                Response.Redirect("Recruitment_requisition.aspx?id=" + Global.Encrypt(Id));
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("Recruitment_requisition.aspx");
        }
    }
}
