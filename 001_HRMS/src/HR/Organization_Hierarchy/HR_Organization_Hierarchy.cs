/*
 * Edit page for one organization hierarchy master of type 'O', together with the grid of its
 * detail rows. On first load it fills the parent-organization list with type 2 units. When an
 * encrypted id is in the query string, it decrypts the id into a hidden field, loads the master to
 * select its organization, then binds the details. The hidden field decides whether Save inserts
 * or updates, and Save writes the procedure's output id back into it. Adding or editing a detail
 * leaves for the detail page with the master id re-encrypted, while deleting a detail runs here
 * and rebinds.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.HR.Organization_Hierarchy
{
    public partial class HR_Organization_Hierarchy : System.Web.UI.Page
    {
        /// <summary>
        /// These fields are shared by every method, and each data call assigns a fresh Database and
        /// parameter array before using them.
        /// </summary>
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
                Response.Redirect("/Login1.aspx");//re-direct to login page if user as logged off..
            
            if (!IsPostBack)
            {
                // The list is bound before GetAll so that setting SelectedValue there can find the
                // stored organization.
                bind_organization();
                if (Request.QueryString["id"] != null)
                {
                    // The decrypted master id lives in the hidden field so it survives postbacks
                    // and drives the insert or update choice on save.
                    hid_org_hierarchy.Value = Global.Decrypt(Request.QueryString["id"]);
                    GetAll();
                }
            }
        }
        void bind_organization()
        {
            db_obj = new Database();
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet("select ORGANIZATION_ID as id,NAME as [desc] from HR_ORGANIZATION_UNITS where type=2");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_org.DataTextField = "desc"; ddl_org.DataValueField = "id"; ddl_org.DataSource = ds.Tables[0]; ddl_org.DataBind();
                // The empty-valued placeholder is added only when organizations exist. Choosing it
                // sends an empty @REFERENCE_TYPE_ID.
                ListItem li = new ListItem("---- Select ----", "");
                ddl_org.Items.Insert(0, li);
            }
        }
        void GetAll()
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", hid_org_hierarchy.Value, "Int32", "In");
            ds = db_obj.Local_GetDataSetSP("sp_getall_HR_HIERARCHY_MASTER", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // This selects by value and relies on bind_organization having run earlier in the
                // same request.
                ddl_org.SelectedValue = ds.Tables[0].Rows[0]["REFERENCE_TYPE_ID"].ToString();
                GetAll_Detail();
            }
        }
        void GetAll_Detail()
        {
            db_obj = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();
            // The master id is decrypted from the query string, not taken from the hidden field,
            // so this lookup needs the id in the URL.
            spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", Global.Decrypt(Request.QueryString["id"]), "String", "In");
            // '%' is passed in place of a single detail id, the same value the index page passes
            // when listing masters.
            spParam[1] = db_obj.dbParameter("@HIERARCHY_DETAIL_ID", "%", "String", "In");
            ds = db_obj.Local_GetDataSetSP("sp_getall_HR_HIERARCHY_DETAIL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
        }
        void DML(string dml_type)
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[8];
                // The id is empty on a first save and holds the existing id otherwise. @DML_TYPE
                // tells the procedure which case applies.
                spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", hid_org_hierarchy.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@REFERENCE_TYPE_ID", ddl_org.SelectedValue, "Int32", "In");
                spParam[2] = db_obj.dbParameter("@TYPE", "O", "String", "In");
                spParam[3] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[4] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[5] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[6] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[7] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");

                // Index 6 is @P_OUT. The returned value becomes the master id, so a second click
                // on Save takes the update branch.
                hid_org_hierarchy.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_HR_HIERARCHY_MASTER", spParam, 6);
            }
            catch (Exception ex)
            {
                // Errors stay on the page, and the save handler reads diverrmessage.Visible to
                // decide whether to show the success message.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }        

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // The error panel is cleared first so an earlier error does not suppress this save's
            // success message.
            diverrmessage.Visible = false;
            if (hid_org_hierarchy.Value == "")
            {
                DML("I");
                // The success message is shown only when DML raised no error.
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_org_hierarchy.Value != "")
            {
                DML("U");
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.update_msg;
            }
        }

        protected void btn_add_detail_Click(object sender, EventArgs e)
        {
            // The detail page decrypts this id for both its lookup and its save.
            Response.Redirect("HR_Organization_Hierarchy_dtl.aspx?id=" + Global.Encrypt(hid_org_hierarchy.Value));
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("HR_Organization_Hierarchy_Index.aspx");
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source is the row's LinkButton, and its naming container is the grid
                // row, whose first cell holds the detail id.
                GridViewRow gvrow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                string pk = gvrow.Cells[0].Text.ToString();//gets value of edit,delete link row..

                if (e.CommandName == "gedit")
                {
                    // Both ids are encrypted, and the presence of d_id puts the detail page into
                    // edit mode.
                    Response.Redirect("HR_Organization_Hierarchy_dtl.aspx?id=" + Global.Encrypt(hid_org_hierarchy.Value) + "&d_id=" + Global.Encrypt(pk));
                }
                else if (e.CommandName == "gdelete")
                {
                    pk = gvrow.Cells[0].Text.ToString();//gets value of edit,delete link row..

                    db_obj = new Database();
                    spParam = new SqlParameter[10];
                    // For a delete only the detail id and 'D' carry meaning; the other slots hold
                    // zero or empty placeholders.
                    spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", "0", "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@HIERARCHY_DETAIL_ID", pk, "Int32", "In");
                    spParam[2] = db_obj.dbParameter("@EFFECTIVE_START_DATE", "", "DateTime", "In");
                    spParam[3] = db_obj.dbParameter("@EFFECTIVE_END_DATE", "", "DateTime", "In");
                    spParam[4] = db_obj.dbParameter("@REFERENCE_TYPE_DTL_ID", "0", "Int32", "In");
                    spParam[5] = db_obj.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                    spParam[6] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    spParam[7] = db_obj.dbParameter("@CREATED_BY", "0", "Int32", "In");
                    spParam[8] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                    spParam[9] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");

                    ds = db_obj.Local_GetDataSetSP("SP_DML_HR_HIERARCHY_DETAIL", spParam);
                    // Rebinding the master and the grid makes the deleted row disappear.
                    GetAll();
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                // Unlike the other handlers here, this one shows the error and then rethrows it,
                // so the request still fails.
                throw;
            }
        }
    }
}
