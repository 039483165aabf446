/*
 * Maintains one segment definition and the set of screens it is enabled for. First load fills the
 * segment column and value set lists. If an encrypted id is in the query string, it decrypts that
 * id into hid_SEG_ID, loads the segment and binds the screen grid. Save writes the segment through
 * Sp_DML_sys_flex_segments, choosing insert or update by whether hid_SEG_ID is empty, stores the
 * returned key and rebinds the screen grid. A separate button rewrites the segment's screen rows
 * from the grid's checkboxes. The qlf lookup type is sent on save, load and grid binding, so all
 * three refer to the same qualifier list.
 */
#region NameSpaces...
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
#endregion

namespace HRMS
{
    public partial class sys_flex_segments : System.Web.UI.Page
    {
        /// <summary>
        /// Each method replaces these shared fields before use, so nothing carries over between
        /// calls.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        string PageName = "sys_flex_segments.aspx";
        string id = "";
        // The segments' qualifier lookup: costing (COS_SCRN_LST) unless the GL segment index asks for GL_QUAL_LST.
        string qlf { get { return Request.QueryString["qlf"] ?? "COS_SCRN_LST"; } }

        #region Page Events...
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both keys are required because the save paths call ToString on Session["u_id"]
                // and Session["s_id"].
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }

                // Both lists are filled before get_all, so the stored SEG_COLUMN and SEG_VALUE_SET
                // already have items for SelectedValue to match.
                if (!IsPostBack)
                {
                    bind_segment();
                    bind_value_set();

                    string backURL = "Index.aspx";
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + backURL + "'");
                    if (Request.QueryString["id"] != null)
                    {
                        hid_SEG_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                        // The screen grid is bound here only for an existing segment. For a new
                        // one it stays empty until the first save rebinds it through DML.
                        bind_Screen();
                    }
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag is cleared first because DML catches its own errors and only sets
                // diverrorMessage.Visible. For example, if the procedure throws, the flag becomes
                // true, so the next line hides the success panel.
                diverrorMessage.Visible = false;
                if (String.IsNullOrEmpty(hid_SEG_ID.Value))
                {
                    DML("I");
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!String.IsNullOrEmpty(hid_SEG_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Replaces the segment's screen list as a whole: it deletes every row for seg_id and then
        /// inserts one row per checked grid row.
        /// </summary>
        protected void btn_save_qual_Click(object sender, EventArgs e)
        {
            try
            {

                string strInsCode = "";
                // Single quotes are doubled so that the id stays inside the quoted SQL literal
                // below.
                string segId = hid_SEG_ID.Value.Replace("'", "''");
                strInsCode = "Delete from sys_flex_segments_qlf where seg_id  = '" + segId + "'";
                obj_db = new Database();
                obj_db.ExecuteNonQuery(strInsCode);

                for (int i = 0; i < grd_screenName.Rows.Count; i++)
                {
                    CheckBox chk_enable = (CheckBox)grd_screenName.Rows[i].FindControl("chk_enable");
                    HiddenField hid_screen = (HiddenField)grd_screenName.Rows[i].FindControl("hid_screen");
                    // Only checked rows are inserted, so saving with nothing checked leaves the
                    // segment with no screen rows.
                    if (chk_enable.Checked == true)
                    {
                        // Creation_date comes from the database server's getdate(), and Created_by
                        // is the session user id.
                        strInsCode = "Insert into sys_flex_segments_qlf (seg_id , screen_Name , Creation_date , Created_by ) values ('"
                            + segId + "' , '" + hid_screen.Value.Replace("'", "''") + "' , getdate() , '" + Session["u_id"].ToString() + "' )";
                        obj_db.ExecuteNonQuery(strInsCode);
                    }
                }


            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Inserts or updates the segment and, after the call, rebinds the screen grid with the key
        /// the procedure returned.
        /// </summary>
        private void DML(string DML_Type)
        {

            try
            {
                obj_db = new Database();
                // Fourteen slots are allocated, and @POUT must sit at index 12 because that index
                // is passed to the execute call.
                spParams = new SqlParameter[14];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@SEG_ID", hid_SEG_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@SEG_CODE", txt_SEG_CODE.Text, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@SEG_NAME", txt_SEG_NAME.Text, "String", "In");
                spParams[3] = obj_db.dbParameter("@SEG_PROMPT", txt_SEG_PROMPT.Text, "String", "In");
                spParams[4] = obj_db.dbParameter("@SEG_COLUMN", ddl_SEG_COLUMN.SelectedValue.ToString(), "String", "In");
                spParams[5] = obj_db.dbParameter("@SEG_VALUE_SET", ddl_SEG_VALUE_SET.SelectedValue.ToString(), "String", "In");
                // Checkbox state is stored as "Y" or "N", the same codes get_all compares when
                // reading.
                spParams[6] = obj_db.dbParameter("@IS_ENABLE", chk_enable.Checked ? "Y" : "N", "char", "In");
                spParams[7] = obj_db.dbParameter("@IS_VISIBLE", chk_display.Checked ? "Y" : "N", "char", "In");
                // This slot is filled out of order. Only the array index matters, not the order of
                // the assignments.
                spParams[13] = obj_db.dbParameter("@QUALIFIER_LOOKUP_TYPE", qlf, "String", "In");
                spParams[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[12] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // The value of the output parameter at index 12 replaces hid_SEG_ID, so after an
                // insert the page refers to the new segment.
                hid_SEG_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_sys_flex_segments", spParams, 12);
                // Rebinding uses the key just returned, so a newly inserted segment shows its
                // screen list right away.
                bind_Screen();

            }
            catch (Exception ex)
            {
                // The exception is not rethrown. btnSave_Click detects the failure only through
                // this visibility flag.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Loads the segment row for hid_SEG_ID, passing qlf as the lookup type, and copies its
        /// columns into the form.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];

                spParams[0] = obj_db.dbParameter("@SEG_ID", hid_SEG_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@lookup_type", qlf, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_sys_flex_segments", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_SEG_CODE.Text = ds.Tables[0].Rows[0]["SEG_CODE"].ToString();
                    txt_SEG_NAME.Text = ds.Tables[0].Rows[0]["SEG_NAME"].ToString();
                    txt_SEG_PROMPT.Text = ds.Tables[0].Rows[0]["SEG_PROMPT"].ToString();
                    ddl_SEG_COLUMN.SelectedValue = ds.Tables[0].Rows[0]["SEG_COLUMN"].ToString();
                    ddl_SEG_VALUE_SET.SelectedValue = ds.Tables[0].Rows[0]["SEG_VALUE_SET"].ToString();
                    // Only the exact value "Y" checks a box. Any other value, including an empty
                    // one, leaves it unchecked.
                    chk_enable.Checked = ds.Tables[0].Rows[0]["IS_ENABLE"].ToString() == "Y" ? true : false;
                    chk_display.Checked = ds.Tables[0].Rows[0]["IS_VISIBLE"].ToString() == "Y" ? true : false;

                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Fills the segment column list from the SEGMENT_LST lookup. The procedure's result must
        /// provide id and desc columns.
        /// </summary>
        private void bind_segment()
        {
            try
            {


                obj_db = new Database();
                spParams = new SqlParameter[1];

                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "SEGMENT_LST", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_SEG_COLUMN.DataValueField = "id";
                    ddl_SEG_COLUMN.DataTextField = "desc";
                    ddl_SEG_COLUMN.DataSource = ds.Tables[0];
                    ddl_SEG_COLUMN.DataBind();
                    // The placeholder is added after DataBind because binding replaces the items.
                    // Its empty value stands for no selection.
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_SEG_COLUMN.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_SEG_COLUMN.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }



        /// <summary>
        /// The value field is FLEX_VALUE_SET_NAME, so the set's name, not a numeric id, is what DML
        /// saves as SEG_VALUE_SET.
        /// </summary>
        private void bind_value_set()
        {
            try
            {

                obj_db = new Database();
                string strsql = "select FLEX_VALUE_SET_NAME as  id , DESCRIPTION as [desc] from FND_FLEX_VALUE_SETS";

                ds = obj_db.Local_GetDataSet(strsql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_SEG_VALUE_SET.DataValueField = "id";
                    ddl_SEG_VALUE_SET.DataTextField = "desc";
                    ddl_SEG_VALUE_SET.DataSource = ds.Tables[0];
                    ddl_SEG_VALUE_SET.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_SEG_VALUE_SET.Items.Insert(0, li);
                }
                else
                {
                    // When no value sets exist, the list holds only this empty-valued item.
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_SEG_VALUE_SET.Items.Insert(0, li);

                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }


        /// <summary>
        /// Runs SP_BIND_SEGMENT_QUALIFIER with the segment key and qlf as quoted string arguments.
        /// For a segment that is not yet saved, the key argument is ''.
        /// </summary>
        private void bind_Screen()
        {
            try
            {

                obj_db = new Database();
                ds = obj_db.Local_GetDataSet("SP_BIND_SEGMENT_QUALIFIER '" + hid_SEG_ID.Value.ToString().Replace("'", "''") + "','" + qlf.Replace("'", "''") + "'");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd_screenName.DataSource = ds.Tables[0];
                    grd_screenName.DataBind();

                }
                else
                {
                    // Binding null clears rows left from a segment bound earlier.
                    grd_screenName.DataSource = null;
                    grd_screenName.DataBind();
                }


            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        #endregion

        protected void ddl_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
