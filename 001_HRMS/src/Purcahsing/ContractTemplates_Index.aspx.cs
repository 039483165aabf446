/*
 * Lists every contract terms template in a grid and links each row to the edit page. GetAll calls
 * the same procedure that the edit page uses, with a wildcard instead of an id. The row command
 * reads the row's hidden template id, encrypts it into the query string and redirects. Add New
 * redirects with no id, so the edit page starts blank.
 */
using System.Data;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace HRMS.Purcahsing
{
    public partial class ContractTemplates_Index : System.Web.UI.Page
    {
        #region All Variable Declaration
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        #endregion

        #region All Events
        protected void Page_Load(object sender, EventArgs e)
        {
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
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
            // A % instead of an id makes the procedure return the whole list rather than the
            // single template the edit page asks for.
            spParam[0] = obj_db.dbParameter("@template_id", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_OKC_TERMS_TEMPLATES_ALL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {

                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // With no rows the whole DataSet is bound, so the grid still rebinds and clears
                // its earlier rows.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }
        #endregion

        #region All Button
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string pid = NewMethod(e);
            if (e.CommandName == "gedit")
            {
                Response.Redirect("ContractTemplates.aspx?id=" + Global.Encrypt(pid));
            }
        }

        private static string NewMethod(GridViewCommandEventArgs e)
        {
            // Reads the hidden template id from the clicked row and removes the &nbsp; text a
            // GridView uses for empty cells, so a blank id comes through as an empty string.
            return ((HiddenField)((GridViewRow)(e.CommandSource as LinkButton).NamingContainer).FindControl("hid_Hid_Templete")).Value.Replace("&nbsp;", "");
        }
        #endregion

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("ContractTemplates.aspx");
        }
    }
}
