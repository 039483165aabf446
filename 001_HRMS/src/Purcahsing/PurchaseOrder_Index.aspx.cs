/*
 * Lists purchase order headers in a grid and sends the user to the PurchaseOrder.aspx editor,
 * either empty for a new order or with an encrypted header ID for an existing one. The grid is
 * filled only on the first load, and a row command reads that row's hidden ID to build the edit
 * link.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.Purcahsing
{
    public partial class PurchaseOrder_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetAll();
            }
        }
        #region User_Udf
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@po_header_id", "%", "String", "In");
            // Passes "%" instead of one header ID, so the procedure's full header list is
            // requested.
            ds = obj_db.Local_GetDataSetSP("Sp_Getall_VALVIVEL_PO_HEADERS_ALL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // The grid is bound even when there are no rows, so it renders its empty state.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }

        }
        #endregion

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Only LinkButtons may raise row commands here; any other command source fails this
            // cast.
            GridViewRow gvrow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            // Strips a literal "&nbsp;" so an empty hidden value gives an empty Id, not the HTML
            // entity.
            string Id = ((HiddenField)gvrow.FindControl("hid_POID")).Value.Replace("&nbsp;", "");
            if (e.CommandName == "gedit")
            {
                Response.Redirect("PurchaseOrder.aspx?id=" + Global.Encrypt(Id));
            }

        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("PurchaseOrder.aspx");
        }
    }
}
