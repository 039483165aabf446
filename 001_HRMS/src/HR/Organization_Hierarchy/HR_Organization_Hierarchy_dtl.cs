/*
 * Add or edit page for one detail row of an organization hierarchy: a child organization with
 * effective start and end dates, under the master whose encrypted id arrives as 'id'. First load
 * defaults the start date to the system date and fills the organization list with type 3 units.
 * When an encrypted 'd_id' is present, it also loads that detail. The hidden detail id chooses
 * insert or update on save and receives the procedure's output id afterwards. Cancel returns to
 * the master page.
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
    public partial class HR_Organization_Hierarchy_dtl : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        /// <summary>
        /// The system date is parsed on every request, but only the first load uses it.
        /// </summary>
        DateTime dt;
        DataSet ds = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
                Response.Redirect("/Login1.aspx");//re-direct to login page if user as logged off..

            // Global.GetSysDate must return yyyy-MM-dd text, or ParseExact throws a
            // FormatException.
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            if (!IsPostBack)
            {
                // The start date is shown as dd-MM-yyyy, the same text form the date boxes are
                // saved from.
                txt_start_date.Text = dt.ToString("dd-MM-yyyy");
                // The list is bound before GetAll so the stored organization can be found in it.
                bind_organization();
                if (Request.QueryString["d_id"] != null)
                {
                    hid_org_dtl_id.Value = Global.Decrypt(Request.QueryString["d_id"]);
                    GetAll();
                }
            }
        }

        void GetAll()
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", Global.Decrypt(Request.QueryString["id"]), "String", "In");
            spParam[1] = db_obj.dbParameter("@HIERARCHY_DETAIL_ID", hid_org_dtl_id.Value, "String", "In");
            ds = db_obj.Local_GetDataSetSP("sp_getall_HR_HIERARCHY_DETAIL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // ClearSelection comes first because a DropDownList will not render with two items
                // marked selected, and the first item may already be marked.
                ddl_org.ClearSelection();
                // The organization is matched by display text rather than id, because the
                // procedure's row supplies the organization name. When no name matches, nothing is
                // selected.
                ListItem org_item = ddl_org.Items.FindByText(ds.Tables[0].Rows[0]["Organization"].ToString());
                if (org_item != null)
                    org_item.Selected = true;
                // The dates are copied exactly as the procedure returns them, in whatever text
                // form it uses.
                txt_start_date.Text = ds.Tables[0].Rows[0]["start_date"].ToString();
                txt_end_date.Text = ds.Tables[0].Rows[0]["end_date"].ToString();
            }
        }
        void bind_organization()
        {
            db_obj = new Database();
            ds = new DataSet();
            // This list uses type 3 units, where the master page lists type 2.
            ds = db_obj.Local_GetDataSet("select ORGANIZATION_ID as id,NAME as [desc] from HR_ORGANIZATION_UNITS where type=3");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_org.DataTextField = "desc"; ddl_org.DataValueField = "id"; ddl_org.DataSource = ds.Tables[0]; ddl_org.DataBind();
                ListItem li = new ListItem("---- Select ----", "");
                ddl_org.Items.Insert(0, li);
            }
        }
        void DML(string dml_type)
        {
            // The error panel is reset inside DML so btn_save_Click can read it straight after the
            // call.
            diverrmessage.Visible = false;
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[10];
                // The master id always comes from the query string, so the page must be opened
                // with 'id'.
                spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", Global.Decrypt(Request.QueryString["id"]), "Int32", "In");
                // This is empty for a new detail.
                spParam[1] = db_obj.dbParameter("@HIERARCHY_DETAIL_ID", hid_org_dtl_id.Value, "Int32", "In");
                spParam[2] = db_obj.dbParameter("@REFERENCE_TYPE_DTL_ID", ddl_org.SelectedValue, "Int32", "In");
                spParam[3] = db_obj.dbParameter("@EFFECTIVE_START_DATE", txt_start_date.Text, "DateTime", "In");
                spParam[4] = db_obj.dbParameter("@EFFECTIVE_END_DATE", txt_end_date.Text, "DateTime", "In");
                spParam[5] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[6] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[7] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[8] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[9] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");

                // Index 8 is @P_OUT. Its value becomes the detail id, so later saves on this page
                // update the same row.
                hid_org_dtl_id.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_HR_HIERARCHY_DETAIL", spParam, 8);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if(hid_org_dtl_id.Value=="")
            {
                DML("I");
                // The success message is shown only when DML left the error panel hidden.
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.save_msg;
            }
            else if(hid_org_dtl_id.Value!="")
            {
                DML("U");
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.update_msg;
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // The query-string id is still encrypted, so it is passed on unchanged and the master
            // page decrypts it as usual.
            Response.Redirect("HR_Organization_Hierarchy.aspx?id=" + Request.QueryString["id"]);
        }
    }
}
