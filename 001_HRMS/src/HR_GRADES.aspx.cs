/*
 * Creates or updates one grade record and its configurable extra attributes. On first load the
 * page fills the business-group list. When the query string carries an id, it decrypts it into
 * hid_GRADE_ID, loads the record through get_all, and then builds the attribute repeater through
 * get_add_fields, whose values depend on that id. Saving goes from btnSave_Click to DML, which
 * packs the form, the repeater values found by get_rptr_field_value and the session ids into one
 * stored-procedure call, then writes the returned id back into hid_GRADE_ID. The obj_db, spParams
 * and ds fields are shared scratch state that each method replaces before use.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI.WebControls;

namespace HRMS
{
    public partial class HR_GRADES : System.Web.UI.Page
    {
        Database obj_db = new Database();
        string PageName = "HR_GRADES.aspx";
        SqlParameter[] spParams; DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both session values are later read as ids for the audit parameters and the
                // business-group query, so a request missing either one is sent to the login page.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                if (!IsPostBack)
                {
                    // The dropdown is filled before get_all runs so that the loaded record's
                    // BUSINESS_GROUP_ID can be selected among its items.
                    bind_businessGroup();
                    string pageURI = "Index.aspx";
                    // The cancel link sends the browser to the index page through client script
                    // instead of posting back.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + pageURI + "'");
                    if (Request.QueryString["id"] != null)
                    {
                        // The decrypted id is kept in a hidden field so it survives postbacks, and
                        // whether it is empty later decides between insert and update in
                        // btnSave_Click.
                        hid_GRADE_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }

                    // Runs after the id is set so the repeater shows this grade's stored attribute
                    // values; with no id the lookup uses GRADE_ID '0'.
                    get_add_fields();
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
                // An empty hidden id means a new record, so DML inserts. DML then stores the new
                // id in hid_GRADE_ID, so a second click on the same page sends "U" instead of a
                // second "I".
                if (string.IsNullOrEmpty(hid_GRADE_ID.Value))
                {
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_GRADE_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;

                }
                // DML converted both date boxes in place before the call. They are converted back
                // here so the user sees the entry format again, and the catch below does the same
                // when DML rethrows.
                Txtfdate.Text = Global.YMDtoDMY(Txtfdate.Text);
                Txttdate.Text = Global.YMDtoDMY(Txttdate.Text);

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                Txtfdate.Text = Global.YMDtoDMY(Txtfdate.Text);
                Txttdate.Text = Global.YMDtoDMY(Txttdate.Text);
            }

        }
        /// <summary>
        /// Sends the whole form as the 17 parameters of SP_DML_HR_GRADES, and DML_Type "I" or "U"
        /// chooses the operation. Errors are shown on the page and then rethrown so that
        /// btnSave_Click skips its success message.
        /// </summary>
        void DML(string DML_Type)
        {
            try
            {
                // The boxes themselves are changed, which is why btnSave_Click must convert them
                // back after this method returns or throws.
                Txtfdate.Text = Global.DMYtoYMD(Txtfdate.Text);
                Txttdate.Text = Global.DMYtoYMD(Txttdate.Text);
                obj_db = new Database();
                spParams = new SqlParameter[17];
                ds = new DataSet();

                // On insert this is the empty hidden value, still passed with type Int32.
                spParams[0] = obj_db.dbParameter("@GRADE_ID", hid_GRADE_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@DATE_FROM", Txtfdate.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@DATE_TO", Txttdate.Text, "DateTime", "In");
                spParams[4] = obj_db.dbParameter("@NAME", txt_NAME.Text, "String", "In");
                spParams[5] = obj_db.dbParameter("@SHORT_NAME", txt_SHORT_NAME.Text, "String", "In");
                spParams[6] = obj_db.dbParameter("@COMMENTS", txt_COMMENTS.Text, "String", "In");

                // Each attribute comes from the repeater row whose hidden field name matches; an
                // attribute with no such row is sent as an empty string.
                spParams[7] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[8] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[9] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[10] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[11] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");

                spParams[12] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[13] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[16] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                // Index 16 is the @POUT output parameter, and the string returned for it replaces
                // the hidden id, which gives a newly inserted grade its id.
                hid_GRADE_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_HR_GRADES", spParams, 16);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                throw;
            }
        }
        /// <summary>
        /// Finds the repeater row whose hid_field_name equals field and returns the text of that
        /// row's txt_r_value box. Returns "" when no row matches, for example for "ATTRIBUTE4" when
        /// only ATTRIBUTE1 to ATTRIBUTE3 are configured, and null if a matching lookup throws, such
        /// as when a row lacks one of the two controls.
        /// </summary>
        string get_rptr_field_value(string field)
        {
            try
            {
                string rValue = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        rValue = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return rValue;
                    }
                }
                return rValue;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Fills the form from the first row of the first table for the id in hid_GRADE_ID. When no
        /// row comes back, the fields keep their defaults. The dates are placed in the boxes as the
        /// row's values convert to string, with no format conversion.
        /// </summary>
        void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];

                spParams[0] = obj_db.dbParameter("@GRADE_ID", hid_GRADE_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@userid", Session["u_id"].ToString(), "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_HR_GRADES", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                   txt_NAME.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                    txt_SHORT_NAME.Text = ds.Tables[0].Rows[0]["SHORT_NAME"].ToString();
                    txt_COMMENTS.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString();
                    Txtfdate.Text = ds.Tables[0].Rows[0]["date_from"].ToString();
                    Txttdate.Text = ds.Tables[0].Rows[0]["date_to"].ToString();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Builds the extra-attribute repeater. SP_BIND_ADD_FIELD lists the configurable columns of
        /// HR_GRADES, and for each one a scalar query reads that column for the current grade into
        /// the row's "value" column before the table is bound.
        /// </summary>
        void get_add_fields()
        {
            try
            {
                string SelStr = "";
                string tablename = "HR_GRADES";
                string WhereStr = " WHERE GRADE_ID = '0'";
                int gradeId;
                // Only an id that parses as an integer goes into the where clause, and an empty or
                // non-numeric value keeps GRADE_ID '0'. For example, "12" gives " WHERE GRADE_ID =
                // '12'".
                if (!string.IsNullOrEmpty(hid_GRADE_ID.Value) && int.TryParse(hid_GRADE_ID.Value, out gradeId))
                {
                    WhereStr = " WHERE GRADE_ID = '" + gradeId + "'";
                }
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@TABLE", tablename, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // With COL_NAME "ATTRIBUTE1" and id 12, this builds "SELECT ATTRIBUTE1 as
                    // col_value FROM HR_GRADES WHERE GRADE_ID = '12'".
                    SelStr = "SELECT " + dr["COL_NAME"].ToString() + " as col_value FROM " + tablename + WhereStr;
                    dr["value"] = obj_db.ExecuteScalar(SelStr);
                }
                // When no columns are configured, the repeater is left unbound.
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
        /// <summary>
        /// Fills the business-group dropdown from FN_GET_BG_USERS, called with the session user and
        /// the system date.
        /// </summary>
        void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();
                // Single quotes in the user id are doubled so the value stays inside its SQL
                // string literal.
                string SelStr = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString().Replace("'", "''") + "','" + Global.GetSysDate() + "')";
                ds = new DataSet();

                ds = obj_db.Local_GetDataSet(SelStr);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    // The first item has an empty value and stands for no selection. When the
                    // function returns no rows, only the "No Data Found." item, also with an empty
                    // value, is added.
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
    }
}
