/*
 * Lists tax regimes in a grid and sends the user to Tax_Regimes.aspx, with an encrypted regime id
 * to edit one or with no id to add one. Page_Load checks both session values and then fills the
 * grid on the first request only; postbacks do not reload it.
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
    public class TaxregimesIndex : System.Web.UI.Page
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
            // Both session values are needed. Response.Redirect with one argument ends the
            // response, so a request missing either one never reaches GetAll.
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
            // The id parameter gets "%" rather than one regime id, and every row the procedure
            // returns for it becomes a grid row.
            spParam[0] = obj_db.dbParameter("@TaxregimeID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_REGIMES_B", spParam);               
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // With no rows the DataSet itself is bound. Without a DataMember the grid takes
                // its first table, so it shows its empty state.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The id comes from the hidden field in the row that raised the command. "&nbsp;" is
            // stripped because an empty cell can render as that entity. The id is encrypted for
            // the query string, and the edit page decrypts it.
            String ID = ((((GridViewRow)(((LinkButton)e.CommandSource).NamingContainer)).FindControl("hid_RegimeID") as HiddenField).Value).Replace("&nbsp;", "");
            // Only the "gedit" command redirects. Any other command still reads the id above and
            // then does nothing.
            if (e.CommandName == "gedit")
            {
                Response.Redirect("Tax_Regimes.aspx?id=" + Global.Encrypt(ID));
            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("Tax_Regimes.aspx");
        }

    }
}
