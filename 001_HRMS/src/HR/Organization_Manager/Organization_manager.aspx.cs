/*
 * Edits one organization-manager record, which links an organization unit to a person for a start
 * and end date. On first load it fills both dropdowns from their tables and defaults the start
 * date to the system date. When an encrypted id arrives in the query string, it decrypts the id
 * into a hidden field and loads that record. Save calls one stored procedure for both insert and
 * update, chosen by whether the hidden field holds an id, and writes the id the procedure returns
 * back into that field.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace HRMS.HR.Organization_Manager
{
    public partial class Organization_manager : System.Web.UI.Page
    {

        /// <summary>
        /// Each method creates a new Database and DataSet before use, so these fields carry nothing
        /// from one method to the next or between requests.
        /// </summary>
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds = new DataSet();
        DateTime dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            // If either session key is missing, the visitor is sent to the login page;
            // Response.Redirect ends the response, so nothing below runs for them.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // GetSysDate must return year-month-day text or ParseExact throws; the parsed date is
            // shown day-month-year in the start-date box.
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

            if (!IsPostBack)
            {
                txt_strt_date.Text = dt.ToString("dd-MM-yyyy");
              
                // Both lists must be bound before GetAll runs, because setting SelectedValue needs
                // the matching item to already be in the list.
                bind_organization();
                bind_person();
                

                if (Request.QueryString["id"] != null)
                {
                    // The hidden field keeps the record id across postbacks, and a non-empty value
                    // is what makes Save update instead of insert.
                    hid_org_manager.Value = Global.Decrypt(Request.QueryString["id"]);
                    GetAll();
                }
            }
        }

        void bind_organization()
        {
            db_obj = new Database();
            ds = new DataSet();

            ds = db_obj.Local_GetDataSet("select ORGANIZATION_ID as id,NAME as [desc] from HR_ORGANIZATION_UNITS");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_org.DataTextField = "desc";
                ddl_org.DataValueField = "id";
                ddl_org.DataSource = ds.Tables[0];
                ddl_org.DataBind();

                // The placeholder has an empty value and is inserted at position 0 only when rows
                // came back; with no rows the list stays empty.
                ListItem lst = new ListItem("---- Select ----", "");
                ddl_org.Items.Insert(0, lst);
            }
        }

        void GetAll()
        {
            db_obj = new Database();
            ds = new DataSet();

            spParam = new SqlParameter[1];
            // This passes the single decrypted id; the index page calls the same procedure with
            // '%' to fill its grid.
            spParam[0] = db_obj.dbParameter("@ORRGANIZATION_MANAGER_ID", hid_org_manager.Value, "String", "In");
            ds = db_obj.Local_GetDataSetSP("sp_getall_ORGANIZATION_MANAGER", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first returned row is used, and the dates are copied as the procedure
                // returns them, through ToString, with no reformatting.
                ddl_org.SelectedValue = ds.Tables[0].Rows[0]["ORGANIZATION_ID"].ToString();
                ddl_person.SelectedValue = ds.Tables[0].Rows[0]["PERSON_ID"].ToString();
                txt_strt_date.Text = ds.Tables[0].Rows[0]["start_date"].ToString();
                txt_end_date.Text = ds.Tables[0].Rows[0]["end_date"].ToString();
            }
        }

        void bind_person()
        {
            db_obj = new Database();
            ds = new DataSet();

            ds = db_obj.Local_GetDataSet("select PERSON_ID as id , FIRST_NAME+' '+LAST_NAME as [desc] from PER_ALL_PEOPLE");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_person.DataTextField = "desc";
                ddl_person.DataValueField = "id";
                ddl_person.DataSource = ds.Tables[0];
                ddl_person.DataBind();

                ListItem lst = new ListItem("---- Select ----", "");
                ddl_person.Items.Insert(0, lst);
            }
        }

        void DML(string dml_type)
        {
            try
            {
            db_obj = new Database();
            spParam = new SqlParameter[10];

            // On insert the hidden field is empty, so this id goes in as an empty value typed
            // Int32 and the procedure hands back the real id.
            spParam[0] = db_obj.dbParameter("@ORRGANIZATION_MANAGER_ID", hid_org_manager.Value, "Int32", "In");
            spParam[1] = db_obj.dbParameter("@ORGANIZATION_ID", ddl_org.SelectedValue.ToString(), "Int32", "In");
            spParam[2] = db_obj.dbParameter("@PERSON_ID",ddl_person.SelectedValue , "Int32", "In");
            spParam[3] = db_obj.dbParameter("@EFFECTIVE_START_DATE", txt_strt_date.Text, "DateTime", "In");
            spParam[4] = db_obj.dbParameter("@EFFECTIVE_end_DATE",txt_end_date.Text, "DateTime", "In");
            spParam[5] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[6] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[7] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            // @P_OUT sits at index 8, and the 8 passed to ExecuteSP_GetReturnStringVal below is
            // that same index.
            spParam[8] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
            spParam[9] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");

            // Because the returned id is stored in the hidden field, a second Save on the same
            // page updates the new row instead of inserting another.
            hid_org_manager.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_ORGANIZATION_MANAGER", spParam,8);
            }
            catch (Exception ex)
            {
                // The message is shown and the exception is rethrown, so btn_save_Click skips its
                // success message; that handler then sets the same label again.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                throw;
            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty hidden field means no record exists yet (no id in the query string and
                // no earlier save), so the row is inserted; otherwise it is updated.
                if (hid_org_manager.Value == "")
                {
                    DML("I");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_org_manager.Value != "")
                {
                    DML("U");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Organization_manager_Index.aspx");
        }

    }

}
