/*
 * Loads, shows and saves one position record. On first load it fills the drop-downs from database
 * functions and stored procedures. If the query string carries an id, it decrypts that id, keeps
 * it in ViewState and loads the record's fields and its extra attribute rows. Saving sends the
 * form fields and five attribute values to one stored procedure with an insert or update flag,
 * then keeps the id the procedure returns. Dates are shown as day-month-year but converted around
 * each save. Each method replaces the shared obj_db, spParams and ds fields with its own, so they
 * carry nothing from one call to the next.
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

namespace HRMS
{
    public partial class PER_POSITIONS : System.Web.UI.Page
    {
        private Database obj_db = new Database();
        private string PageName = "PER_POSITIONS.aspx";
        private SqlParameter[] spParams;
        private DataSet ds;
         /// <summary>
         /// Holds the system date for the current request; only its first-load use fills the
         /// effective-date box.
         /// </summary>
         DateTime dt;
       
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Redirect(url) ends the response, so a session without both keys never reaches
                // the binding or loading below.
                if (Session["s_id"] == null || Session["u_id"] == null) { Response.Redirect("/Login1.aspx"); }
                // Global.GetSysDate must return year-month-day text; any other shape makes
                // ParseExact throw a FormatException, which the catch below shows in the error
                // label.
                dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd",System.Globalization.CultureInfo.InvariantCulture);
                // Binding runs only on the first request, because on postback the lists and text
                // boxes come back through view state. Rebinding them here would reset the user's
                // selections before btnSave_Click reads them.
                if (!IsPostBack)
                {
                    txt_DATE_EFFECTIVE.Text = dt.ToString("dd-MM-yyyy");
                    // The lists are bound before get_all, so it can select the stored ids. If a
                    // stored value is missing from a bound list, the SelectedValue setter throws.
                    // get_all catches that, and the fields after it stay unfilled.
                    bind_businessGroup();
                    bind_location();
                    bind_organization();
                    bind_job();
                    bind_uom();
                    bind_status();
                    string str_back = "Index.aspx";
                    // The onclick sends the browser to Index.aspx on the client, without a
                    // postback.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + str_back + "'");
                    if (Request.QueryString["id"] != null)
                    {
                        // The decrypted id is kept in the hidden field and in ViewState.
                        // btnSave_Click takes the id from ViewState, not from the posted hidden
                        // field.
                        hid_POSITION_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        ViewState["POSITION_ID"] = hid_POSITION_ID.Value;
                        // This runs after the hidden id is set, so the successor list is built for
                        // this position. In the else branch the id is empty and bind_suc_position
                        // sends "0" instead.
                        bind_suc_position();
                        get_all();
                    }
                    else
                    {
                        bind_suc_position();
                    }
                    // get_add_fields reads the hidden id to pick which row's attribute values to
                    // show, so it must come after the id is set. For a new position it queries
                    // POSITION_ID 0.
                    get_add_fields();
                }
            }

            catch (Exception ex)
            {
                // Any exception thrown while loading ends up here, and its message is shown in the
                // error panel.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Chooses insert or update from the id in ViewState, then shows the matching message. DML
        /// rethrows its errors, so a failed save skips the success message and lands in this
        /// method's catch.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // On a new record ViewState holds nothing and Convert.ToString(null) gives "",
                // which selects the insert. After an insert, DML stores the new id in ViewState,
                // so a second save on the same page becomes an update.
                hid_POSITION_ID.Value = Convert.ToString(ViewState["POSITION_ID"]);
                if (String.IsNullOrEmpty(hid_POSITION_ID.Value))
                {
                  
                        DML("I");
                        divMessage.Visible = true;
                        lblMessage.Text = Global.save_msg;
                }
                else if (!String.IsNullOrEmpty(hid_POSITION_ID.Value))
                {
                    
                       
                        DML("U");
                        divMessage.Visible = true; lblMessage.Text = Global.update_msg;
                }
            }

               
             catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
            finally
            {
                // DML rewrites both date boxes to year-month-day for the database, so they are
                // turned back to day-month-year here for display, also when DML failed.
                txt_DATE_EFFECTIVE.Text = Global.YMDtoDMY(txt_DATE_EFFECTIVE.Text);
                txt_DATE_END.Text = Global.YMDtoDMY(txt_DATE_END.Text);
            }
        }
      
                
        /// <summary>
        /// DML_Type is "I" or "U". The method fills 31 parameters in a fixed order and runs
        /// Sp_DML_PER_POSITIONS. It then stores the returned id in the hidden field and in
        /// ViewState. On failure it shows the message and rethrows, so btnSave_Click does not
        /// report success.
        /// </summary>
        private void DML(string DML_Type)
        {
            try
            {
                // The dates are converted in the text boxes themselves, not in local copies, so
                // btnSave_Click's finally block has to convert them back for display.
                txt_DATE_EFFECTIVE.Text = Global.DMYtoYMD(txt_DATE_EFFECTIVE.Text);
                txt_DATE_END.Text = Global.DMYtoYMD(txt_DATE_END.Text);
                obj_db = new Database();
                // The array size must cover indexes 0 to 30. Adding a parameter means enlarging
                // it, and keeping index 29 pointed at the output parameter.
                spParams = new SqlParameter[31];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@POSITION_ID", hid_POSITION_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@NAME", txt_NAME.Text, "String", "In");
                spParams[2] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@JOB_ID", ddl_JOB_ID.SelectedValue.ToString(), "Int32", "In");
                // JOB_NAME, ORG_NAME, SUCC_NAME and PROB_UNITS_DESC are sent as empty strings.
                // Only the matching id fields carry the user's choices.
                spParams[4] = obj_db.dbParameter("@JOB_NAME","", "String", "In");
                spParams[5] = obj_db.dbParameter("@ORGANIZATION_ID", ddl_ORGANIZATION_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ORG_NAME","", "String", "In");
                spParams[7] = obj_db.dbParameter("@SUCCESSOR_POSITION_ID", ddl_SUCCESSOR_POSITION_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@SUCC_NAME","", "String", "In");
                spParams[9] = obj_db.dbParameter("@LOCATION_ID", ddl_LOCATION_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@DATE_EFFECTIVE", txt_DATE_EFFECTIVE.Text, "DateTime", "In");
                spParams[11] = obj_db.dbParameter("@DATE_END", txt_DATE_END.Text, "DateTime", "In");
                spParams[12] = obj_db.dbParameter("@COMMENTS", txt_COMMENTS.Text, "String", "In");
                spParams[13] = obj_db.dbParameter("@PROBATION_PERIOD", txt_PROBATION_PERIOD.Text, "Double", "In");
                spParams[14] = obj_db.dbParameter("@PROBATION_PERIOD_UNITS", ddl_probation_uom.SelectedValue.ToString(), "String", "In");
                spParams[15] = obj_db.dbParameter("@PROB_UNITS_DESC", "", "String", "In");
                spParams[16] = obj_db.dbParameter("@STATUS", ddl_status.SelectedValue, "String", "In");
                spParams[17] = obj_db.dbParameter("@TIME_NORMAL_FINISH", txt_TIME_NORMAL_FINISH.Text, "String", "In");
                spParams[18] = obj_db.dbParameter("@TIME_NORMAL_START", txt_TIME_NORMAL_START.Text,"String", "In");
                spParams[19] = obj_db.dbParameter("@WORKING_HOURS", txt_WORKING_HOURS.Text, "Int32", "In");
                // Each attribute value comes from the repeater row whose hidden field name
                // matches. If no row matches, the value is "".
                spParams[20] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[21] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[22] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[23] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[24] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                // The user id fills both LAST_UPDATED_BY and CREATED_BY, for inserts and updates
                // alike. The session id fills LAST_UPDATE_LOGIN.
                spParams[25] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[26] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[27] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[28] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                // @POUT is the only output parameter. Its index, 29, is the third argument of the
                // call below.
                spParams[29] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[30] = obj_db.dbParameter("@permanent", chk_permanent.Checked ? "Y" : "N", "char", "In");
                // The string returned from parameter 29 becomes the position id.
                this.hid_POSITION_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_POSITIONS", spParams, 29);
                ViewState["POSITION_ID"] = this.hid_POSITION_ID.Value;
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message; throw; }

        }
        /// <summary>
        /// Walks the repeater rows and returns the text box value of the first row whose hidden
        /// field name equals field. Returns "" when no row matches, for example when get_add_fields
        /// bound nothing. Returns null, and puts the message in the error label, when a lookup or
        /// cast in a row throws.
        /// </summary>
        private string get_rptr_field_value(string field)
        {
            try
            {
                string val = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if ((((HiddenField)add_info.Items[i].FindControl("hid_field_name"))).Value == field)
                    {
                        val = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return val;
                    }
                }
                return val;
            }
            catch (Exception ex) { lblerrorMessage.Text = ex.Message; return null;
               }
        }
        /// <summary>
        /// Calls SP_GET_PER_POSITIONS with the hidden id and the user id, and fills the form from
        /// the first row only. When no row comes back, the form keeps its defaults, including
        /// today's effective date.
        /// </summary>
        private void get_all()
        {
           
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@POSITION_ID", hid_POSITION_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_POSITIONS", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.txt_NAME.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                    this.ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    this.ddl_JOB_ID.SelectedValue = ds.Tables[0].Rows[0]["JOB_ID"].ToString();
                    this.ddl_ORGANIZATION_ID.SelectedValue = ds.Tables[0].Rows[0]["ORGANIZATION_ID"].ToString();
                    this.ddl_SUCCESSOR_POSITION_ID.SelectedValue = ds.Tables[0].Rows[0]["SUCCESSOR_POSITION_ID"].ToString();
                    this.ddl_LOCATION_ID.SelectedValue = ds.Tables[0].Rows[0]["LOCATION_ID"].ToString();
                    this.txt_DATE_EFFECTIVE.Text = ds.Tables[0].Rows[0]["DATE_EFFECTIVE"].ToString();
                    this.txt_DATE_END.Text = ds.Tables[0].Rows[0]["DATE_END"].ToString();
                    this.txt_COMMENTS.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString();
                    this.txt_PROBATION_PERIOD.Text = ds.Tables[0].Rows[0]["PROBATION_PERIOD"].ToString();
                    this.ddl_probation_uom.SelectedValue = ds.Tables[0].Rows[0]["PROBATION_PERIOD_UNITS"].ToString();
                    this.ddl_status.SelectedValue = ds.Tables[0].Rows[0]["STATUS"].ToString();
                    this.txt_TIME_NORMAL_FINISH.Text = ds.Tables[0].Rows[0]["TIME_NORMAL_FINISH"].ToString();
                    this.txt_TIME_NORMAL_START.Text = ds.Tables[0].Rows[0]["TIME_NORMAL_START"].ToString();
                    this.txt_WORKING_HOURS.Text = ds.Tables[0].Rows[0]["WORKING_HOURS"].ToString();
                    // Only "Y" checks the box. Any other value, including a database null (whose
                    // ToString is ""), leaves it unchecked.
                    this.chk_permanent.Checked = ds.Tables[0].Rows[0]["permanent"].ToString() == "Y" ? true : false;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
            
        }

        /// <summary>
        /// SP_BIND_ADD_FIELD lists the extra columns of PER_POSITIONS. For each one, a scalar query
        /// reads that column from this position's row and writes it into the row's value column.
        /// The filled table then feeds the add_info repeater, which get_rptr_field_value reads back
        /// on save.
        /// </summary>
        private void get_add_fields()
        {
            try
            {
                string qry, table;
                string wh_clause;
                int position_id;
                table = "PER_POSITIONS";
                wh_clause = " WHERE POSITION_ID = '0'";
                // Only a parsed integer goes into the where clause. For example, "42" gives "
                // WHERE POSITION_ID = '42'", while "" keeps the '0' default.
                if (int.TryParse(hid_POSITION_ID.Value, out position_id))
                {
                    wh_clause = " WHERE POSITION_ID = '" + position_id + "'";
                }
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // The column name comes from the COL_NAME field of the current row, so each
                    // row builds its own query.
                    qry = "SELECT " + dr["COL_NAME"].ToString() + " as col_value FROM " + table + wh_clause;
                    // Assigning a field value does not change the Rows collection, so the foreach
                    // can keep going. The result table must contain a column named value.
                    dr["value"] = obj_db.ExecuteScalar(qry);
                }
                // With no rows the repeater is not bound. get_rptr_field_value then finds no items
                // and returns "" for every attribute.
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
                // Unlike the other handlers, this one shows the label itself rather than
                // diverrorMessage.
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Fills the business group list from FN_GET_BG_USERS for the current user and
        /// Global.sysdate, using its id and desc columns. A "---- Select ----" item with an empty
        /// value goes on top. An empty result leaves only a "No Data Found." item, also with an
        /// empty value.
        /// </summary>
        private void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();
                string qry = "select * from dbo.FN_GET_BG_USERS('"+Session["u_id"].ToString()+"','"+Global.sysdate+"')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Same pattern as bind_businessGroup, filling the location list from FN_GET_LOC_USERS.
        /// </summary>
        private void bind_location()
        {
            try
            {
                obj_db = new Database();
                  string qry = "select * from dbo.FN_GET_LOC_USERS('"+Session["u_id"].ToString()+"','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_LOCATION_ID.DataValueField = "id";
                    ddl_LOCATION_ID.DataTextField = "desc";
                    ddl_LOCATION_ID.DataSource = ds.Tables[0];
                    ddl_LOCATION_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_LOCATION_ID.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_LOCATION_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Same pattern as bind_businessGroup, filling the organization list from FN_GET_ORG_USERS.
        /// </summary>
        private void bind_organization()
        {
            try
            {
                obj_db = new Database();
            string qry = "select * from dbo.FN_GET_ORG_USERS('"+Session["u_id"].ToString()+"','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ORGANIZATION_ID.DataValueField = "id";
                    ddl_ORGANIZATION_ID.DataTextField = "desc";
                    ddl_ORGANIZATION_ID.DataSource = ds.Tables[0];
                    ddl_ORGANIZATION_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_ORGANIZATION_ID.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_ORGANIZATION_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Runs SP_BIND_PER_JOBS as query text with '%' as its argument, and fills the job list the
        /// same way as the other lists.
        /// </summary>
        private void bind_job()
        {
            try
            {
                obj_db = new Database();
                string qry = "SP_BIND_PER_JOBS '%'";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(qry);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_JOB_ID.DataValueField = "id";
                    ddl_JOB_ID.DataTextField = "desc";
                    ddl_JOB_ID.DataSource = ds.Tables[0];
                    ddl_JOB_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_JOB_ID.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_JOB_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Fills the successor list from SP_BIND_PER_POSITIONS, passing the current id, or "0" when
        /// there is none yet, along with the user id.
        /// </summary>
        private void bind_suc_position()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[2];
                ds = new DataSet();
                // An empty hidden id becomes "0", so a new position still sends a numeric-looking
                // value.
                spParams[0] = obj_db.dbParameter("@POSITION_ID", hid_POSITION_ID.Value == "" ? "0" : hid_POSITION_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_PER_POSITIONS", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_SUCCESSOR_POSITION_ID.DataValueField = "id";
                    ddl_SUCCESSOR_POSITION_ID.DataTextField = "desc";
                    ddl_SUCCESSOR_POSITION_ID.DataSource = ds.Tables[0];
                    ddl_SUCCESSOR_POSITION_ID.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                  
                    ddl_SUCCESSOR_POSITION_ID.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_SUCCESSOR_POSITION_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Reads lookup type UOM_DURATION through SP_BIND_LOOKUP_DTL for the probation unit list.
        /// Its top item reads "-- Select --", not the longer text the other lists use.
        /// </summary>
        private void bind_uom()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "UOM_DURATION", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_probation_uom.DataValueField = "id";
                    ddl_probation_uom.DataTextField = "desc";
                    ddl_probation_uom.DataSource = ds.Tables[0];
                    ddl_probation_uom.DataBind();
                    ListItem li = new ListItem("-- Select --", "");
                    ddl_probation_uom.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_probation_uom.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Same as bind_uom, but reads lookup type STATUS_LIST into the status list.
        /// </summary>
        private void bind_status()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "STATUS_LIST", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_status.DataValueField = "id";
                    ddl_status.DataTextField = "desc";
                    ddl_status.DataSource = ds.Tables[0];
                    ddl_status.DataBind();
                    ListItem li = new ListItem("-- Select --", "");
                    ddl_status.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_status.Items.Insert(0, li);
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
