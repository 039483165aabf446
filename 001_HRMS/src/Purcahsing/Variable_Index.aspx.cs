/*
 * Lists business variables and sends the user to Variables.aspx to edit one or add a new one.
 * GetAll loads every row on the first request, and the grid's edit link passes the row's variable
 * id, encrypted, in the query string.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace HRMS.Purcahsing
{
    public partial class Variable_Index : System.Web.UI.Page
    {

        #region All Variables

        private Database obj_db;

        private SqlParameter[] spParam;

        private DataSet ds;

        #endregion

        #region All Methods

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
            // "%" is sent as the variable id instead of a single id.
            spParam[0] = obj_db.dbParameter("@Variable_id", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("sp_Getall_VALVIVEL_OKC_BUS_VARIABLES_B", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // When no rows come back, the whole DataSet is still bound, so the grid is rebound
                // even when it is empty.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        #endregion

        #region AllEvents

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Reads the hidden id from the clicked row and strips "&nbsp;", so a blank value
            // becomes an empty string before it is encrypted.
            string hid = ((HiddenField)((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).FindControl("hid_Variable_id")).Value.Replace("&nbsp;", ""); 
            if (e.CommandName == "gedit")
            {
                Response.Redirect("Variables.aspx?id=" + Global.Encrypt(hid));
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            // Unlike the edit link, this redirect carries no id.
            Response.Redirect("Variables.aspx");
        }

        #endregion

    }
}
