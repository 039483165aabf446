/*
 * Lists tax statuses in a grid and opens TaxStatus.aspx. With an encrypted id that page decrypts
 * it and loads the record; with no id it starts blank and its first save inserts. The session
 * check comes first, and the grid is filled only on the first request.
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

namespace HRMS.EBTax
{
    public class TaxStatus_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        private DataSet ds;
        protected Button btn_addnew;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        protected GridView GridView1;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the response, so GetAll is never reached without both session
            // values.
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
            // TaxStatus.GetAll calls the same procedure with one decrypted id. Here "%" is passed
            // instead, and every row returned is bound.
            spParam[0] = obj_db.dbParameter("@TaxstatusID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_STATUS_B", spParam);

            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // An empty result binds the DataSet, whose first table the grid uses, so the grid
                // shows its empty state.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The id is read from the hidden field in the clicked row. "&nbsp;" is removed because
            // an empty cell can render as that entity, and the id is encrypted before going into
            // the query string.
            String taxstatus = ((((GridViewRow)(((LinkButton)e.CommandSource).NamingContainer)).FindControl("hid_tax_Status") as HiddenField).Value).Replace("&nbsp;", "");
            // Only "gedit" redirects. The cast above requires the command to come from a
            // LinkButton inside a grid row.
            if (e.CommandName == "gedit")
            {
                Response.Redirect("TaxStatus.aspx?id=" + Global.Encrypt(taxstatus));
            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            // No id goes in the query string, so TaxStatus.Page_Load skips loading and the save
            // there inserts.
            Response.Redirect("TaxStatus.aspx");
        }

    }
}
