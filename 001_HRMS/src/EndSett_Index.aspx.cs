/*
 * Lists end-settlement element headers in GridView1 and sends the user to the End_Set_Element
 * page. The page opens empty for a new record, or with the clicked row's first-cell value
 * encrypted into the id query string. Page_Load turns away requests that lack either session key.
 * It binds the grid only on the first request, so later postbacks keep the rows through view
 * state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class EndSett_Index : System.Web.UI.Page
    {
        Database obj_db;
        private SqlParameter[] spParam;
        private DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            { Response.Redirect("/Login1.aspx"); }
            if (!IsPostBack)
            {
                GetAll();
            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/PAYROLL/End Settlement Elements/End_Set_Element.aspx");
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow selectedRow;
            // Row commands are raised by LinkButtons, so the button's NamingContainer is the
            // GridViewRow that holds it.
            selectedRow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "gedit")
            {
                string business_group_id = selectedRow.Cells[0].Text;

                Response.Redirect("~/PAYROLL/End Settlement Elements/End_Set_Element.aspx?id=" + Global.Encrypt(business_group_id));
            }
        }
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            // The header id is given as "%" here, where End_Set_Element passes one decrypted id to
            // the same procedure.
            spParam[0] = obj_db.dbParameter("@END_SET_ELEMENT_HEADER_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SLC_END_SET_ELEMENT_HEADER", spParam);
            // When no rows come back, GridView1 is left unbound.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }
    }
}
