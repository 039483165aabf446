/*
 * Lets a signed-in user create or edit one job record. On first load it fills the business-group
 * and job-group dropdowns and, when an encrypted id is in the query string, loads that job. It
 * then builds a repeater of extra attribute fields holding their current values. Saving sends the
 * form values and the repeater attributes to one stored procedure with an "I" or "U" flag, and
 * keeps the returned id in a hidden field. Each method catches its own errors and shows them in
 * the error label.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web.Security;
namespace HRMS
{
    public partial class PER_JOBS : System.Web.UI.Page
    {
        /// <summary>
        /// Each data method assigns a fresh Database here before use.
        /// </summary>
        Database obj_db = new Database();
        /// <summary>
        /// Shared scratch fields that each data method overwrites; no method reads values another
        /// one left behind.
        /// </summary>
        SqlParameter[] spParams;
        DataSet ds;
        /// <summary>
        /// Set on every request from Global.GetSysDate; in this class it is read only to pre-fill
        /// the from-date on first load.
        /// </summary>
        DateTime dt;
        string PageName = "PER_JOBS.aspx";
        /// <summary>
        /// A new page instance is created per request, so this starts false; only DML's catch sets
        /// it, and btnSave_Click reads it to suppress the success message.
        /// </summary>
        bool dml_failed = false;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                // ParseExact throws FormatException unless the text is exactly yyyy-MM-dd, e.g.
                // "2020-03-15"; the catch below shows that as an application error.
                dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                if (IsPostBack == false)
                {
                    
                    // Default from-date for a new job; get_all overwrites it when editing.
                    Txtfdate.Text = dt.ToString("dd-MM-yyyy");
                    // Both dropdowns are bound before get_all, because setting SelectedValue to a
                    // value missing from a bound list throws ArgumentOutOfRangeException.
                    bind_businessGroup();
                    bind_job_group();

                    string uplUrl = "Index.aspx";
                    // The cancel link navigates to Index.aspx in the browser, without a postback.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + uplUrl + "'");
                    if (Request.QueryString["id"] != null)
                    {
                        // The decrypted id in the hidden field decides later whether a save
                        // inserts or updates, and which row get_add_fields reads.
                        hid_JOB_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();                        
                    }
                    // Runs after get_all so the hidden id is already set; with no id the attribute
                    // values are read for job_id '0'.
                    get_add_fields();
                    
                }
            }
            catch (Exception Ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + Ex.Message;
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty hidden id means a new record, so insert; any other value updates that
                // id.
                if (string.IsNullOrEmpty(hid_JOB_ID.Value))
                {
                    DML("I");
                    if (!dml_failed)
                    {
                        divMessage.Visible = true;
                        lblMessage.Text = Global.save_msg;
                    }
                }
                else if (!string.IsNullOrEmpty(hid_JOB_ID.Value))
                {
                    DML("U");
                    if (!dml_failed)
                    {
                        divMessage.Visible = true;
                        lblMessage.Text = Global.update_msg;
                    }
                }
                
                
                // DML rewrote both date boxes to year-month-day in place; this turns them back
                // into day-month-year for display whether or not the save succeeded.
                Txtfdate.Text = Global.YMDtoDMY(Txtfdate.Text);
                Txttdate.Text = Global.YMDtoDMY(Txttdate.Text);
            }
            catch (Exception Ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + Ex.Message;
            }
        }
        private void DML(string DML_Type)
        {
            try
            {
                // The textboxes themselves are converted, not copies, so the caller has to convert
                // them back afterwards.
                Txtfdate.Text = Global.DMYtoYMD(Txtfdate.Text);
                Txttdate.Text = Global.DMYtoYMD(Txttdate.Text);
                obj_db = new Database();

                // Twenty slots, indexes 0 to 19; the output @POUT sits at index 19, which is the
                // index passed to ExecuteSP_GetReturnStringVal below.
                spParams = new SqlParameter[20];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@JOB_ID", hid_JOB_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@DATE_FROM", Txtfdate.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@DATE_TO", Txttdate.Text, "DateTime", "In");
                spParams[4] = obj_db.dbParameter("@NAME", txt_NAME.Text, "String", "In");
                spParams[5] = obj_db.dbParameter("@COMMENTS", txt_COMMENTS.Text, "String", "In");
                
                // Each attribute is looked up by name in the repeater; a name with no matching row
                // sends an empty string.
                spParams[6] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[7] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[8] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[9] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[10] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                
                // Stored as "Y" or "N", the same encoding get_all tests when it reloads the
                // checkbox.
                spParams[11] = obj_db.dbParameter("@BENCHMARK_JOB_FLAG", chk_benchmark_job.Checked ? "Y" : "N", "String", "In");
                spParams[12] = obj_db.dbParameter("@BENCHMARK_JOB_ID", txt_BENCHMARK_JOB_ID.Text, "Int32", "In");
                spParams[13] = obj_db.dbParameter("@EMP_RIGHTS_FLAG", txt_EMP_RIGHTS_FLAG.Text, "String", "In");


                spParams[14] = obj_db.dbParameter("@JOB_GROUP_ID", ddl_job_group.SelectedValue.ToString(), "Int32", "In");

                // The same session user id is sent as updater and as creator, and the session id
                // as the update login.
                spParams[15] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[16] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[17] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[18] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[19] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                
                // The returned id replaces the hidden value, so after a successful insert the next
                // save on this page takes the update branch.
                hid_JOB_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_JOBS", spParams,19);
                
            }
            catch (Exception Ex)
            {
                dml_failed = true;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + Ex.Message;
            }
        }
        /// <summary>
        /// Scans the repeater rows in order and returns the textbox text of the first row whose
        /// hidden field name equals field. It returns "" when no row matches, and null if a lookup
        /// throws, for example when FindControl returns null.
        /// </summary>
        private string get_rptr_field_value(string field)
        {
            try
            {
                string value = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                         value = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        
                        return value;
                    }
                }
                return value;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }
   
        /// <summary>
        /// Loads the job by id and session user through SP_GET_PER_JOBS and copies the first row
        /// into the controls.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@JOB_ID", hid_JOB_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_JOBS", spParams);
                // With no rows the form keeps its defaults and no message is shown.
                if (ds.Tables[0].Rows.Count > 0)
                {
                   
                  
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    
                    txt_NAME.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                    txt_COMMENTS.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString();
                    // Only an exact "Y" ticks the box; any other value, including null, leaves it
                    // unticked.
                    chk_benchmark_job.Checked = ds.Tables[0].Rows[0]["BENCHMARK_JOB_FLAG"].ToString() == "Y" ? true : false;
                    txt_BENCHMARK_JOB_ID.Text = ds.Tables[0].Rows[0]["BENCHMARK_JOB_ID"].ToString();
                    txt_EMP_RIGHTS_FLAG.Text = ds.Tables[0].Rows[0]["EMP_RIGHTS_FLAG"].ToString();

                    ddl_job_group.SelectedValue = ds.Tables[0].Rows[0]["JOB_GROUP_ID"].ToString();
                    Txtfdate.Text = ds.Tables[0].Rows[0]["date_from"].ToString();
                    Txttdate.Text = ds.Tables[0].Rows[0]["date_to"].ToString();
                                
                }
            }
            catch (Exception Ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + Ex.Message;
            }
        }
        /// <summary>
        /// Asks SP_BIND_ADD_FIELD for the extra field definitions of PER_JOBS. For each definition
        /// it reads that column's current value for this job into the row's "value" column, then
        /// binds the rows to the repeater.
        /// </summary>
        private void get_add_fields()
        {
            try
            {
                string sql = "";
                string tbl_name = "PER_JOBS";
                // With no job id, rows are read for job_id '0'.
                string cond = " WHERE job_id = '0'";
                if (!string.IsNullOrEmpty(hid_JOB_ID.Value))
                {
                    // Single quotes in the id are doubled so the text stays inside the literal,
                    // e.g. id 12 gives " WHERE job_id = '12'".
                    cond = " WHERE job_id = '" + hid_JOB_ID.Value.Replace("'", "''") + "'";
                }
                obj_db = new Database();

                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", tbl_name, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Example: COL_NAME ATTRIBUTE1 and id 12 build "SELECT ATTRIBUTE1 as col_value
                    // FROM PER_JOBS WHERE job_id = '12'".
                    sql = "SELECT " + dr["COL_NAME"].ToString() + " as col_value FROM " + tbl_name + cond;
                    // The value is written into the dataset row before binding, so the repeater's
                    // textboxes show it.
                    dr["value"] = obj_db.ExecuteScalar(sql);
                }
                // With no definitions the repeater stays unbound, and every attribute sent by DML
                // is then an empty string.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }
                obj_db = null;
                ds = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        private void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();
                // The table function is called with the session user id (quotes doubled) and
                // Global.sysdate embedded as literals.
                string p_select_stmt = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString().Replace("'", "''") + "','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(p_select_stmt);
                if (ds.Tables[0].Rows.Count > 0)
                {

                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    // The placeholder is inserted at index 0 after binding, with an empty value,
                    // so it becomes the default choice.
                    ListItem lst = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, lst);
                }
                else
                {
                    // With no rows the list holds only this entry, whose value is empty.
                    ListItem lst = new ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, lst);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        private void bind_job_group()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                // The same lookup procedure serves other lists; the type JOB_GROUP selects the
                // job-group entries.
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "JOB_GROUP", "String", "In");
                
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_job_group.DataValueField = "id";
                    ddl_job_group.DataTextField = "desc";
                    ddl_job_group.DataSource = ds.Tables[0];
                    ddl_job_group.DataBind();
                    ListItem lst = new ListItem("---- Select ----", "");
                    ddl_job_group.Items.Insert(0, lst);
                }
                else
                {
                    ListItem lst = new ListItem("No Data Found.", "");
                    ddl_job_group.Items.Insert(0, lst);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
    }
}
