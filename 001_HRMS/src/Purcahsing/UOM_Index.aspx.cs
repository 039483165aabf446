/*
 * Lists all units of measure and links to UOM.aspx for editing or adding. Page_Load requires both
 * session ids and binds the grid once, on the first request. The edit command encrypts the clicked
 * row's first-cell text and passes it as the id query value.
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
using Microsoft.Reporting.WebForms;

namespace HRMS.Purcahsing
{
    public partial class UOM_Index : System.Web.UI.Page
    {
        Database obj_db; SqlParameter[] spParam; DataSet ds;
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
            // @uom_code is given "%" rather than a specific code, and the resulting table is
            // bound.
            spParam[0] = obj_db.dbParameter("@uom_code", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_MTL_UNITS_OF_MEASURE_TL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {

                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // An empty result binds the DataSet itself; the grid is rebound in both cases.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {



            LinkButton lnkbtn = e.CommandSource as LinkButton;
            GridViewRow gvr = (GridViewRow)lnkbtn.NamingContainer;
            // The row is found through the link button's naming container, and its index is used
            // to read the first cell back from GridView1.Rows; that cell's text is the value sent
            // as the id.
            int rowIndex = gvr.RowIndex;
            string uom = (GridView1.Rows[rowIndex].Cells[0].Text);
            if (e.CommandName == "gedit")
            {
                Response.Redirect("UOM.aspx?id=" + Global.Encrypt(uom));
            }
            else if (e.CommandName == "gdlt")
            {
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            // No id is passed, so UOM.aspx opens without a record to load.
            Response.Redirect("UOM.aspx");
        }
    }
}
