/*
 * Lists all clause records in a grid and routes to the edit page. On first load it calls the edit
 * page's procedure with "%" as the id to get every row. A "gedit" row command encrypts that row's
 * id into the query string, which Clauses.aspx decrypts. Add New opens the edit page with no id,
 * so it starts in insert mode.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.Purcahsing
{
    public partial class Clauses_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        System.Data.DataSet ds;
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
            spParam[0] = obj_db.dbParameter("@article_version_id", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_Getall_SLC_OKC_ARTICLE_VERSIONS", spParam);
            if(ds.Tables[0].Rows.Count>0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // An empty result is still bound so the grid renders its empty state.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The id comes from the clicked row's hidden field; any "&nbsp;" text is stripped
            // before encrypting.
            string str = (((HiddenField)((GridViewRow)(((LinkButton)e.CommandSource).NamingContainer)).FindControl("hid_article_version_id")).Value.ToString()).Replace("&nbsp;", "");
            if (e.CommandName == "gedit")
            {
                Response.Redirect("Clauses.aspx?id=" + Global.Encrypt(str));

            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("Clauses.aspx");
        }
    }
}
