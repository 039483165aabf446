/*
 * Edits one value of a lookup type. Page_Load reads the encrypted lk_id and id query values, loads
 * an existing record through get_all, then builds the extra attribute rows through get_add_fields.
 * Whether a save inserts or updates depends on txt_LOOKUP_CODE.Enabled, which get_all and a
 * successful insert turn off. DML sends the form fields, plus the attribute values found by
 * get_rptr_field_value, to Sp_DML_FND_LOOKUP_VALUES. Each method catches its own errors and shows
 * them in diverrorMessage, and btnSave_Click reads that panel's visibility afterwards to decide
 * whether the save worked.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data.OleDb;

namespace HRMS
{
    public partial class FND_LOOKUP_VALUES : System.Web.UI.Page
    {

        /// <summary>
        /// All methods share this field. Each database method replaces it, along with spParams and
        /// ds, with a fresh instance before use.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        string PageName = "FND_LOOKUP_VALUES.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Without both session keys the request goes to the login page before any query
                // string is read.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                if (!IsPostBack)
                {
                    // The Cancel link returns to the lookup type page, passing lk_id on exactly as
                    // received, still encrypted. JavaScriptStringEncode stops quotes in it from
                    // ending the script string.
                    string script = "FND_LOOKUP_TYPES.aspx?id=" + Request.QueryString["lk_id"];
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(script) + "'");
                    // A missing lk_id leaves no lookup type to attach the value to, so the user is
                    // sent back to the lookup index.
                    if (Request.QueryString["lk_id"] != null)
                    {
                        hid_LOOKUP_TYPE.Value = Global.Decrypt(Request.QueryString["lk_id"].ToString());
                    }
                    else if (Request.QueryString["lk_id"] == null)
                    {
                        Response.Redirect("~/SYS/Lookup/Index.aspx");
                    }

                    // With an id the page edits an existing code. get_all must run before
                    // get_add_fields, because get_all disables txt_LOOKUP_CODE, and get_add_fields
                    // filters the attribute query by type and code only when that box is disabled.
                    // Without an id the box stays enabled and the page starts as a new entry.
                    if (Request.QueryString["id"] != null)
                    {
                        txt_LOOKUP_CODE.Text = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }
                    get_add_fields();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }

        #region [PROCEDURES]

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The enabled state of the code box is the insert/update switch. A new page, or a
                // code that get_all did not find, takes the insert branch. After a successful
                // insert the box is disabled, so the next click updates the same row.
                if (txt_LOOKUP_CODE.Enabled == true)
                {
                    // DML catches its own errors and only shows diverrorMessage. The panel is
                    // therefore hidden first and checked afterwards as the success test.
                    diverrorMessage.Visible = false;
                    DML("I");
                    if (!diverrorMessage.Visible)
                    {
                        divMessage.Visible = true;
                        lblMessage.Text = Global.save_msg;
                        txt_LOOKUP_CODE.Enabled = false;
                    }
                }
                else if (txt_LOOKUP_CODE.Enabled == false)
                {
                    diverrorMessage.Visible = false;
                    DML("U");
                    if (!diverrorMessage.Visible)
                    {
                        divMessage.Visible = true;
                        lblMessage.Text = Global.update_msg;
                    }
                }
                // DML rewrote both date boxes with Global.DMYtoYMD for the procedure. Converting
                // them back here, after either branch, restores the display format whether the
                // save worked or not.
                txt_START_DATE_ACTIVE.Text = Global.YMDtoDMY(txt_START_DATE_ACTIVE.Text);
                txt_END_DATE_ACTIVE.Text = Global.YMDtoDMY(txt_END_DATE_ACTIVE.Text);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }

        /// <summary>
        /// Builds the 18 parameters of Sp_DML_FND_LOOKUP_VALUES and runs it with DML_Type as the
        /// operation code, "I" or "U" from btnSave_Click. The date boxes are converted in place, so
        /// the caller must convert them back afterwards.
        /// </summary>
        private void DML(String DML_Type)
        {
            try
            {
                txt_START_DATE_ACTIVE.Text = Global.DMYtoYMD(txt_START_DATE_ACTIVE.Text);
                txt_END_DATE_ACTIVE.Text = Global.DMYtoYMD(txt_END_DATE_ACTIVE.Text);
                obj_db = new Database();
                spParams = new SqlParameter[18];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", hid_LOOKUP_TYPE.Value.ToString(), "String", "In");
                spParams[1] = obj_db.dbParameter("@LOOKUP_CODE", txt_LOOKUP_CODE.Text, "String", "In");
                spParams[2] = obj_db.dbParameter("@MEANING", txt_MEANING.Text, "String", "In");
                spParams[3] = obj_db.dbParameter("@DESCRIPTION", txt_DESCRIPTION.Text, "String", "In");
                spParams[4] = obj_db.dbParameter("@ENABLED_FLAG", chk_enable.Checked == true ? "Y" : "N", "String", "In");
                spParams[5] = obj_db.dbParameter("@SECURITY_GROUP_ID", "0", "Int32", "In");
                spParams[6] = obj_db.dbParameter("@TAG", txt_TAG.Text, "String", "In");
                spParams[7] = obj_db.dbParameter("@START_DATE_ACTIVE", txt_START_DATE_ACTIVE.Text, "DateTime", "In");
                spParams[8] = obj_db.dbParameter("@END_DATE_ACTIVE", txt_END_DATE_ACTIVE.Text, "DateTime", "In");
                // ATTRIBUTE1 to ATTRIBUTE5 come from the repeater rows built by get_add_fields. An
                // attribute with no row is sent as an empty string.
                spParams[9] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[10] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[11] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[12] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[13] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                // The current user's u_id goes in as both creator and last updater, and the
                // session's s_id as the update login, for inserts and updates alike.
                spParams[14] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[16] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[17] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                obj_db.ExecuteSP_NoReturnVal("Sp_DML_FND_LOOKUP_VALUES", spParams);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }

        #endregion

        #region [FUNCTIONS]

        /// <summary>
        /// Returns the text of the first repeater row whose hidden field name equals field. For
        /// example, with rows for ATTRIBUTE1 and ATTRIBUTE3 only, a call for ATTRIBUTE2 passes both
        /// rows without a match and returns an empty string. An exception returns null and puts its
        /// message in lblerrorMessage.
        /// </summary>
        String get_rptr_field_value(String field)
        {
            try
            {

                string str = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value.ToString() == field)
                    {
                        str = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return str;
                    }
                }
                return str;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Loads the first row that SP_GET_FND_LOOKUP_VALUES returns for the lookup type and the
        /// code in txt_LOOKUP_CODE. When no row comes back the form is left unchanged and the code
        /// box stays enabled, so a later save inserts.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[2];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", hid_LOOKUP_TYPE.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@LOOKUP_CODE", txt_LOOKUP_CODE.Text, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_FND_LOOKUP_VALUES", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_LOOKUP_CODE.Text = ds.Tables[0].Rows[0]["LOOKUP_CODE"].ToString();
                    txt_MEANING.Text = ds.Tables[0].Rows[0]["MEANING"].ToString();
                    txt_DESCRIPTION.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    txt_TAG.Text = ds.Tables[0].Rows[0]["TAG"].ToString();
                    txt_START_DATE_ACTIVE.Text = ds.Tables[0].Rows[0]["START_DATE_ACTIVE"].ToString();
                    txt_END_DATE_ACTIVE.Text = ds.Tables[0].Rows[0]["END_DATE_ACTIVE"].ToString();
                    chk_enable.Checked = (ds.Tables[0].Rows[0]["ENABLED_FLAG"].ToString() == "Y" ? true : false);
                    // Locking the code box marks the page as editing this record. Both
                    // btnSave_Click and get_add_fields read this state.
                    txt_LOOKUP_CODE.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }

        /// <summary>
        /// Builds the extra attribute rows of the repeater. SP_BIND_ADD_FIELD names the columns for
        /// the FND_LOOKUP_VALUES table, and each column's current value is read with its own scalar
        /// query.
        /// </summary>
        private void get_add_fields()
        {

            try
            {
                string str = "";
                string table_name = "FND_LOOKUP_VALUES";
                // The default filter stays unless an existing record is being edited. For an
                // existing record the filter names both the lookup type and the code, with single
                // quotes doubled so the values stay inside their SQL literals: a code AB'C is
                // written as 'AB''C'.
                string where_str = " WHERE LOOKUP_TYPE = '0'";
                if (!string.IsNullOrEmpty(hid_LOOKUP_TYPE.Value) && txt_LOOKUP_CODE.Enabled == false)
                {
                    where_str = " WHERE LOOKUP_TYPE = '" + hid_LOOKUP_TYPE.Value.Replace("'", "''") + "' ";
                    where_str = where_str + "AND   LOOKUP_CODE = '" + txt_LOOKUP_CODE.Text.Replace("'", "''") + "' ";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", table_name, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Each row's COL_NAME becomes the selected column. The scalar result is
                    // written into that row's value column, which the repeater shows next to the
                    // field.
                    str = "SELECT " + dr["COL_NAME"].ToString() + " as col_value ";
                    str = str + "FROM " + table_name + where_str;
                    dr["value"] = obj_db.ExecuteScalar(str);
                }
                // When no rows come back on first load the repeater is never bound, so it has no
                // items and get_rptr_field_value returns an empty string for every attribute.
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

        #endregion
    }
}
