/*
 * Lists all tax groups and leads to TaxGrp.aspx, either for a new group or to edit an existing
 * one. Page_Load redirects anyone missing either session id to login, and binds the grid on first
 * load only. The edit command passes the row's id to the editor encrypted in the query string,
 * where TaxGrp decrypts it into its group key.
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
using System.Web.SessionState;
using HRMS;

namespace HRMS
{
    public partial class TaxGrpIndex : System.Web.UI.Page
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

        void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParam = new SqlParameter[1];
            // '%' in place of one group id requests every group.
            spParam[0] = obj_db.dbParameter("@GROUP_ID", "%", "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_AP_AWT_GROUPS", spParam);
            // With no groups, the grid is left unbound.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            // No id is sent, so TaxGrp opens empty and its first save inserts a new group.
            Response.Redirect("~/Payables/TaxGroup/TaxGrp.aspx");
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow gdr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;

            if (e.CommandName == "gEdit")
            {
                // Relies on column 0 of the grid rendering the group id as plain text.
                String id = gdr.Cells[0].Text;
                Response.Redirect("~/Payables/TaxGroup/TaxGrp.aspx?id=" + Global.Encrypt(id));
            }
        }

    }
}
