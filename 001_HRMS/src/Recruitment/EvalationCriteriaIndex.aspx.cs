/*
 * Lists every evaluation header and sends the user to the edit page. On first load only, GetAll
 * asks SP_GETALL_SLC_HR_EVAL_HEADER for all headers using the % wildcard and binds the result to
 * GridView1. The gedit row command reads the row's header id, encrypts it and redirects to
 * EvalationCeriteria.aspx, which decrypts it. The add button opens that page with no id, so it
 * starts a new header.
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

namespace HRMS.Recruitment
{
    public partial class EvalationCeriteriaIndex : System.Web.UI.Page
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
            spParam[0] = obj_db.dbParameter("@EVAL_HEADER_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_EVAL_HEADER", spParam);
            // Both branches bind the same result, either the table or the whole DataSet, so an
            // empty result still rebinds the grid.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            LinkButton lnk = (LinkButton)e.CommandSource;
            GridViewRow gvrow = (GridViewRow)lnk.NamingContainer;
            HiddenField ID = (HiddenField)gvrow.FindControl("hid_EVAL_HEADER_ID");
            // Any &nbsp; text is removed from the hidden value before it is encrypted into the
            // query string.
            string hid_EVAL_HEADER_ID = ID.Value.Replace("&nbsp;", "");
            if (e.CommandName == "gedit")
            {
              
                Response.Redirect("EvalationCeriteria.aspx?id=" + Global.Encrypt(hid_EVAL_HEADER_ID));
            }
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("EvalationCeriteria.aspx");
        }
    }
}
