/*
 * Lists the purchase locations in a grid and sends the user to PurchaseLocation.aspx. Page_Load
 * sends requests that lack either session id to the login page, and fills the grid only on the
 * first request. A row's edit command passes that location's encrypted id, which PurchaseLocation
 * decrypts into its hid_location, while the add button opens the page with no id, so its save
 * inserts.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.Purchase
{
    public class PurchaseLocationIndex : System.Web.UI.Page
    {
        Database obj_db = null;
        System.Data.SqlClient.SqlParameter[] spParam = null;
        System.Data.DataSet ds = null;
        protected System.Web.UI.WebControls.Button btn_addnew;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected System.Web.UI.WebControls.Label lbl_msg;
        protected System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected System.Web.UI.WebControls.Label lbl_err_msg;
        protected System.Web.UI.WebControls.GridView GridView1;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the response, so GetAll never runs for a
            // signed-out request.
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
            ds = new System.Data.DataSet();
          
            spParam = new System.Data.SqlClient.SqlParameter[1];
            // This is the same procedure PurchaseLocation.GetAll calls with one id, but here it
            // gets "%" and the grid binds all rows returned.
            spParam[0] = obj_db.dbParameter("@Location_ID","%", "String", "In");
          
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_PO_LOCATIONS_ALL", spParam);
          
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // With no rows the DataSet is bound and its empty first table is used, so the grid
                // shows no data rows.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            LinkButton btn = (LinkButton)e.CommandSource;
            GridViewRow gvr = (GridViewRow)btn.NamingContainer;
            // An empty cell can give "&nbsp;", which is stripped before the id is encrypted.
            HiddenField hid_Documenthead = (HiddenField)gvr.FindControl("hid_LocationID"); string sJobApplicationid = hid_Documenthead.Value.Replace("&nbsp;", "");
            if (e.CommandName == "gedit")
            {
                Response.Redirect("PurchaseLocation.aspx?id=" + Global.Encrypt(sJobApplicationid));
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("PurchaseLocation.aspx");
        }
    }
}
