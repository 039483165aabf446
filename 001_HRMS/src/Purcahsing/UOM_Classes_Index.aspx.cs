/*
 * Lists all unit-of-measure classes and sends the user to UOM_Classes.aspx to edit one or add a
 * new one. Page_Load requires both session ids and binds the grid only on the first request. An
 * edit command passes the clicked row's first cell, encrypted, as the id query value that
 * UOM_Classes decrypts.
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
    public partial class UOM_Classes_Index : System.Web.UI.Page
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
            // This is the same procedure UOM_Classes uses to load one class, but here it is given
            // "%" in place of an id, and the returned table is bound as a whole.
            spParam[0] = obj_db.dbParameter("@uom_class_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_MTL_UOM_CLASSES_TL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {

                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // With no rows, the DataSet itself is bound; both branches end in DataBind, so the
                // grid is refreshed either way.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {



            LinkButton lnkbtn = e.CommandSource as LinkButton;
            GridViewRow gvr = (GridViewRow)lnkbtn.NamingContainer;
            // The class id is read from the text of the row's first cell, so that column must
            // display the id.
            string uom = (gvr.Cells[0].Text);
            if (e.CommandName == "gedit")
            {
                Response.Redirect("UOM_Classes.aspx?id=" + Global.Encrypt(uom));
            }
            else if (e.CommandName == "gdlt")
            {
            }
        }

        /// <summary>
        /// Reads the hid_uom_class hidden field from the clicked row and strips "&amp;nbsp;", the
        /// text a GridView renders for an empty cell.
        /// </summary>
        private static string NewMethod(GridViewCommandEventArgs e)
        {
            return (((HiddenField)((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).FindControl("hid_uom_class")).Value.Replace("&nbsp;", ""));
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("UOM_Classes.aspx");
        }
    }
}
