/*
 * Lists tax rates in a grid and sends the user to TaxRate.aspx, with an encrypted rate id to edit
 * one or with no id to add one. After the session check, GetAll runs on the first request only. It
 * calls the same procedure with the same two "%" arguments as Tax_RecoveryRateIndex; only the edit
 * page differs.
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

namespace HRMS.EBTax
{
    public class Tax_RateIndex : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        private DataSet ds;
        protected Button btn_addnew;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        protected GridView GridView1;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the response, so a request missing either session value never
            // loads the grid.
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
            spParam = new SqlParameter[2];
            // Both filters get "%" instead of a specific rate or jurisdiction id, and every
            // returned row is bound.
            spParam[0] = obj_db.dbParameter("@TAX_RATE_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@TAX_JURISDICTION_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_RATES_B", spParam);


            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // With no rows the DataSet is bound and the grid uses its first table, showing the
                // empty state.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The id is read from the hidden field in the clicked row, with "&nbsp;" stripped
            // because an empty cell can render as that entity. It is encrypted for the query
            // string, and the edit page decrypts it.
            String ID = ((((GridViewRow)(((LinkButton)e.CommandSource).NamingContainer)).FindControl("hid_tax_RateID") as HiddenField).Value).Replace("&nbsp;", "");
            // Only "gedit" leads anywhere. The id is read before this check, so the cast requires
            // the command source to be a LinkButton in a row.
            if (e.CommandName == "gedit")
            {
                Response.Redirect("TaxRate.aspx?id=" + Global.Encrypt(ID));
            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            
            // Opens the edit page with no id in the query string.
            Response.Redirect("TaxRate.aspx");
        }

    }
}
