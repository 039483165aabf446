/*
 * Lists system payment process profiles and links to their edit page. GetAll runs on the first
 * load: it calls SP_GET_SYS_PMT_PROFILES_TL with "%" for @SYSTEM_PROFILE_ID and binds the result
 * to grd. The gEdit row command and the add button both redirect to PayProcessProfile.aspx. For
 * edits, the row's first cell is passed encrypted as id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS.Payables.Payment_Process_Profile
{
    public partial class Index : System.Web.UI.Page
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

            // The list is loaded only on the first request, so row commands posting back do not
            // query again first.
            if (!IsPostBack)
            {
                GetAll();
            }
        }

        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();


            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@SYSTEM_PROFILE_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_PMT_PROFILES_TL", spParams);


            // Both branches bind the same data. Binding even when the result is empty lets the
            // grid render its empty-data content.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
            else
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The grid's first column must hold the profile id, taken as the cell text. The cast
            // assumes the command came from a LinkButton.
            string code = ((System.Web.UI.WebControls.GridViewRow)((System.Web.UI.WebControls.LinkButton)e.CommandSource).NamingContainer).Cells[0].Text;
            if (e.CommandName == "gEdit")
            {
                Response.Redirect("~/Payables/Payment Process Profile/PayProcessProfile.aspx?id=" + Global.Encrypt(code));
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Payment Process Profile/PayProcessProfile.aspx");
        }
    }
}
