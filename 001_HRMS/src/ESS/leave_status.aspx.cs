/*
 * Shows one of the user's own leave requests read-only, with its status, remarks and day count. On
 * first load with an "id" query value it binds the absence-type list, decrypts the id into a
 * hidden field and fills the form from the same stored procedure the approval page uses. It then
 * chains two lookups from type id to category code to category meaning, and recomputes the
 * inclusive day count from the dates. No postback handlers are defined here, so the page only
 * displays data.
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
/// <summary>
/// 
/// @Class_Name         leave_status
/// @Created            08-04-2015
/// @Description        To view the selected leave details in read only mode
/// </summary>
namespace HRMS.ESS
{
    public partial class leave_status : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        /// <summary>
        /// Every query method reassigns this shared field, so later helpers overwrite the data
        /// GetAll is reading.
        /// </summary>
        DataSet ds = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            // to check session is valid or invalid

            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                // Response.Redirect with just a URL ends the request, so nothing further runs
                // without a session.
                Response.Redirect("/Login1.aspx");
            }

            if (IsPostBack != true)
            {
                // Without an "id" value the page renders with empty fields and no error.
                if (Request.QueryString["id"] != null)
                {
                    // The type list must be filled before GetAll sets SelectedValue, since a value
                    // not among the items throws.
                    this.bind_attendance_type();
                    // GetAll takes its key from this hidden field, which holds the decrypted id.
                    hid_abs_id.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    this.GetAll();
                }
            }
            
        }
        /// <summary>
        /// 
        /// @Method             Get_TotalDays()
        /// @Created            12-03-2015
        /// @Returns            NIL
        /// @Param1             NIL
        /// @Description        Get_TotalDays()
        /// </summary>
        private void Get_TotalDays()
        {
            DateTime SDate = Convert.ToDateTime(txtstartdate.Text);
            DateTime EDate = Convert.ToDateTime(txtenddate.Text);
            // Inclusive count: start 10-04 and end 12-04 differ by 2 days, so the total shown is
            // 3. Parsing follows the server's current culture.
            double totaldays = (EDate - SDate).TotalDays + 1;
            // Replaces the ABSENCE_DAYS value GetAll wrote into this label a few steps earlier.
            total_days.Text = " " + totaldays.ToString();
        }
        /// <summary>
        /// 
        /// @Method             get_category_meaning(string code)
        /// @Created            25-02-2015
        /// @Returns            NIL
        /// @Param1             code
        /// @Description        to get category meaning
        /// </summary>
        private string get_category_meaning(string code)
        {
            db_obj = new Database();
            // Quotes are doubled and null becomes empty before the code is embedded in the
            // 'ABS_CATEGORY' lookup call.
            string str = "select  dbo.FN_GET_LOOKUP_MEANING ('ABS_CATEGORY' , '" + (code ?? "").Replace("'", "''") + "') as meaning";
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet(str);
            return ds.Tables[0].Rows[0]["meaning"].ToString();
        }
        /// <summary>
        /// 
        /// @Method             get_abstype_catcode(string type_id)
        /// @Created            20-02-2015
        /// @Returns            NIL
        /// @Param1             type_id
        /// @Description        to get category code based on type_id from 'PER_ABS_ATTENDANCE_TYPES' table
        /// </summary>
        private string get_abstype_catcode(string type_id)
        {
            db_obj = new Database();
            string str = "select ABSENCE_CATEGORY from PER_ABS_ATTENDANCE_TYPES where ABSENCE_ATTENDANCE_TYPE_ID = '" + (type_id ?? "").Replace("'", "''") + "' ";
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet(str);
            // Throws when no type matches, and GetAll's catch reports it.
            return ds.Tables[0].Rows[0]["ABSENCE_CATEGORY"].ToString();
        }
        /// <summary>
        /// 
        /// @Method            bind_attendance_type()
        /// @Created            13-03-2015
        /// @Returns            NIL
        /// @Param1             NIL
        /// @Description        Binds Absence type from table 'PER_ABS_ATTENDANCE_TYPES'
        /// </summary>
        private void bind_attendance_type()
        {

            string str = "select ABSENCE_ATTENDANCE_TYPE_ID as id , name as [desc] from PER_ABS_ATTENDANCE_TYPES";
            db_obj = new Database();
            ds = db_obj.Local_GetDataSet(str);
            // With an empty type table only "No Data Found." is added, and GetAll's SelectedValue
            // step then throws into its catch.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_absence_type.DataValueField = "id";
                ddl_absence_type.DataTextField = "desc";
                ddl_absence_type.DataSource = ds.Tables[0];
                ddl_absence_type.DataBind();
                System.Web.UI.WebControls.ListItem lstItem = new System.Web.UI.WebControls.ListItem("---- Select ----", "");
                ddl_absence_type.Items.Insert(0, lstItem);

            }
            else
            {
                System.Web.UI.WebControls.ListItem lstItem = new System.Web.UI.WebControls.ListItem("No Data Found.", "");
                ddl_absence_type.Items.Insert(0, lstItem);
            }
        }
        /// <summary>
        /// 
        /// @Method            GetAll()
        /// @Created            17-03-2015
        /// @Returns            NIL
        /// @Param1             NIL
        /// @Description        Gets all data from SP
        /// </summary>
        private void GetAll()
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                // The decrypted id is sent as a String parameter.
                spParam[0] = db_obj.dbParameter("@ABSENCE_ATTENDANCE_ID", hid_abs_id.Value, "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_PER_ABSENCE_ATTENDANCE_GETALL", spParam);
                // With no matching row the form stays blank, lbl_total stays as declared, and no
                // message appears.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txtemp_no.Text = ds.Tables[0].Rows[0]["employee_number"].ToString();
                    txtemp_name.Text = ds.Tables[0].Rows[0]["name"].ToString();
                    txtemail.Text = ds.Tables[0].Rows[0]["usr_email"].ToString();
                    txtbusinessgroup.Text = ds.Tables[0].Rows[0]["BUSINESS_GROUP_NAME"].ToString();
                    // Throws if the stored type id is missing from the list, which skips every
                    // field set below.
                    this.ddl_absence_type.SelectedValue = ds.Tables[0].Rows[0]["ABSENCE_ATTENDANCE_TYPE_ID"].ToString();
                    txtstartdate.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txtenddate.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                    total_days.Text = ds.Tables[0].Rows[0]["ABSENCE_DAYS"].ToString();
                    txtcomment.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString();
                    this.txtreplaceby.Text = ds.Tables[0].Rows[0]["replace_by"].ToString();
                    // Column names "REMAKRS" and "statuss" must match the procedure's result
                    // exactly, or the indexer throws into the catch.
                    txtreason.Text = ds.Tables[0].Rows[0]["REMAKRS"].ToString();
                    txtstatus.Text = ds.Tables[0].Rows[0]["statuss"].ToString();
                    // Both helpers replace the shared ds, so all reads from the request row must
                    // stay above this line.
                    this.txtabs_catgory.Text = get_category_meaning(get_abstype_catcode(ddl_absence_type.SelectedValue));
                    this.Get_TotalDays();
                    // Set visible only after the day count has been computed without error.
                    lbl_total.Visible = true;
                    
                }
            }
            catch (Exception ex)
            {
                // Shows the raw exception text, which covers bad dates, missing columns and
                // unknown type ids.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
    }
}
