/*
 * Lists purchasing items and sends the user to Item.aspx to edit or add one. Page_Load sends the
 * user to the login page unless both session ids are set, and on the first request GetAll fills
 * GridView1. The edit command puts the row's encrypted item id in Item.aspx's query string.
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

namespace HRMS.Purcahsing
{
    public partial class Item_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be set. Redirect with one argument ends the request, so
            // GetAll never runs for a logged-out user.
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
            // "%" is sent in place of a single item id, and only the first result table is shown.
            spParam[0] = obj_db.dbParameter("@inventory_item_id", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_Getall_VALVIVEL_MTL_SYSTEM_ITEMS_B", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // With no rows the grid is still bound, to the DataSet, so it is refreshed rather
                // than left as it was.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The id comes from the row's hidden field; any "&nbsp;" left by an empty cell is
            // stripped before it is encrypted into the edit link.
            string id = ((HiddenField)(((LinkButton)e.CommandSource).NamingContainer as GridViewRow).FindControl("hid_inventory_item_id")).Value.Replace(@"&nbsp;", "");
            if (e.CommandName == "gedit")
            {
                Response.Redirect("Item.aspx?id=" + Global.Encrypt(id));
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("Item.aspx");
        }
    }
}
