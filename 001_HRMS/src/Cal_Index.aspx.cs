/*
 * Lists the special period types in a grid and routes to Special_cal.aspx to edit one or add one.
 * Page_Load binds the grid once from SP_GET_SYS_AP_OTHER_PERIOD_TYPES. A gEdit row command passes
 * the first cell's id through Global.Encrypt, which Special_cal reverses with Global.Decrypt. Add
 * New redirects with no id, so Special_cal starts a new record.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class Cal_Index : System.Web.UI.Page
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
            // Passes "%" instead of a single id; Special_cal calls the same procedure with one id
            // to load one record.
            spParam[0] = obj_db.dbParameter("@PERIOD_TYPE_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_AP_OTHER_PERIOD_TYPES", spParam);
            // With no rows the grid is not bound at all.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }
        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "gEdit")
            {
                // The id is read from the text of the first cell, so that column must stay first
                // and must hold the period type id.
                string id =row.Cells[0].Text;
                Response.Redirect("~/Payables/Special Calender/Special_cal.aspx?id=" + Global.Encrypt(id));
            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Special Calender/Special_cal.aspx");
        }
    }
}
