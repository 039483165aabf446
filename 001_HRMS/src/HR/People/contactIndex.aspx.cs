/*
 * Lists the contact relationships of one person, identified by the encrypted p_id query value, and
 * links to the contact edit page and back to the person page. The grid is filled only on first
 * load, from a stored procedure called with "%" as the relationship ID and the decrypted person
 * ID. The navigation handlers forward p_id, bg_id and emp exactly as received; only the row ID
 * chosen for editing is encrypted here.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;



namespace HRMS.HR.People
{
    public partial class contactIndex : System.Web.UI.Page
    {
        Database Obj_db;
        System.Data.SqlClient.SqlParameter[] SpPrams;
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
            Obj_db = new Database();
            SpPrams = new System.Data.SqlClient.SqlParameter[2];
            ds = new System.Data.DataSet();

            SpPrams[0] = Obj_db.dbParameter("@CONTACT_RELATIONSHIP_ID", "%", "String", "In");
            // A missing p_id is passed to Decrypt as an empty string rather than as null.
            SpPrams[1] = Obj_db.dbParameter("@PERSON_ID", HRMS.Global.Decrypt(Request.QueryString["p_id"] ?? ""), "String", "In");

            ds = Obj_db.Local_GetDataSetSP("SP_GET_PER_CONTACT_RELATIONSHIPS", SpPrams);
            // With no rows the grid is left unbound and shows no data.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("EmployeeContact.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"] + "&emp=" + Request.QueryString["emp"]);
        }

        protected void btn_bck_to_person_Click(object sender, EventArgs e)
        {
            // The person page receives the p_id value under the name id, still in the form it
            // arrived.
            Response.Redirect("PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"]);
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "gEdit")
            {
                string id;
                LinkButton lnk = (LinkButton)e.CommandSource;
                GridViewRow rowSelected = (GridViewRow)lnk.NamingContainer;
                // Cells[0].Text is the first column's rendered text, so that column must show the
                // relationship ID; it is encrypted before it goes into the query string.
                id = rowSelected.Cells[0].Text.ToString();
                Response.Redirect("EmployeeContact.aspx?id=" + HRMS.Global.Encrypt(id) + "&p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"] + "&emp=" +Request.QueryString["emp"]);
            }

        }
    }
}
