/*
 * Shows all buyers in a grid on first load and opens Buyers.aspx. The chosen row passes an
 * encrypted id, while the add button passes no id, which starts a new buyer. It calls the edit
 * page's retrieval procedure, passing "%" as the agent id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.Purcahsing
{
    public partial class Buyers_Index : System.Web.UI.Page
    {

        #region Global Declaration
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        #endregion

        #region Page load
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
        #endregion

        #region User defined function
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@agent_id", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("Sp_GETALL_SLC_PO_AGENTS", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // An empty result is still bound, so the grid renders with no rows.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        #endregion

        #region Front End Operation
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            // Each command must come from a LinkButton in a grid row that contains hid_Hid_Agent.
            // Any "&nbsp;" text is stripped from its value before use.
            HiddenField hid = (HiddenField)((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).FindControl("hid_Hid_Agent");
            string Value = hid.Value.Replace("&nbsp;", "");

            if (e.CommandName == "gedit")
            {
                // Buyers.aspx decrypts this id in Page_Load and stores it in hid_Po_Agent.
                Response.Redirect("Buyers.aspx?id=" + Global.Encrypt(Value));
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            // Without an id, the edit page starts in insert mode.
            Response.Redirect("Buyers.aspx");
        }
        #endregion
    }
}
