/*
 * Lists purchasing option records in a grid and sends the user to PurchasingOption.aspx. A chosen
 * row opens that page with its ID passed through Global.Encrypt into the query string, and the add
 * button opens it with no ID. The grid is loaded only on the first request, not on postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.Purcahsing
{
    public class PurchasingOption_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        protected Button btn_addnew;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        protected GridView GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the request, so a visitor missing either
            // session key never reaches the grid load.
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
            // Passes "%" in place of a single purchasing option ID.
            spParam[0] = obj_db.dbParameter("@Purchasing_Option_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_Getall_SLC_PO_SYSTEM_PARAMETERS_All", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // Binding still runs when no rows come back, so the grid renders in its empty
                // state.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The ID is read before the command name is checked. Every row command must therefore
            // come from a LinkButton inside a row holding the Hid_purchasingoption field, or the
            // casts throw.
            string id = NewMethod(e);
            if (e.CommandName == "gedit")
            {
                Response.Redirect("PurchasingOption.aspx?id=" + Global.Encrypt(id));
            }
        }
        /// <summary>
        /// Walks from the clicked LinkButton to its GridViewRow, reads the Hid_purchasingoption
        /// hidden field and removes any "&amp;nbsp;" text from its value.
        /// </summary>
        private static string NewMethod(GridViewCommandEventArgs e)
        {
            return ((HiddenField)((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).FindControl("Hid_purchasingoption")).Value.Replace("&nbsp;", "");
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("PurchasingOption.aspx");
        }
    }
}
