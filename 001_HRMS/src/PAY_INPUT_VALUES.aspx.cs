/*
 * Creates or updates one pay input value for an element type, and shows extra per-table fields in
 * the add_info repeater. The element type id and input value id arrive encrypted in the el_id and
 * id query strings and are kept in hidden fields. An empty hid_INPUT_VALUE_ID makes a save insert,
 * and the id returned by the DML procedure is written back so the next save updates. Each handler
 * and helper catches its own exceptions and shows the message on the page. DML converts dates with
 * Global.DMYtoYMD, and the save handler converts them back with Global.YMDtoDMY.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class PAY_INPUT_VALUES : System.Web.UI.Page
    {
        /// <summary>
        /// Created when the page object is built, but every helper replaces it with a new instance
        /// before use.
        /// </summary>
        Database obj_db = new Database();
        private SqlParameter[] spParams;
        private DataSet ds;
        private string PageName = "PAY_INPUT_VALUES.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["s_id"] == null || Session["u_id"] == null)
                { Response.Redirect("/Login1.aspx"); }
                if (!IsPostBack)
                {
                    // The UOM list is bound before get_all, so ddl_UOM.SelectedValue can match a
                    // loaded item.
                    bind_uom();
                    string page = "Index_InputValues.aspx";
                    // el_id and bg_id are passed on exactly as received, without decrypting, so
                    // the index page gets them in the same form this page was given.
                    string cancelUrl = page + "?el_id=" + Request.QueryString["el_id"].ToString() + "&bg_id=" + Request.QueryString["bg_id"].ToString();
                    // JavaScriptStringEncode escapes the URL for use inside the single-quoted
                    // script string.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(cancelUrl) + "'");

                    if (Request.QueryString["el_id"] != null)
                    { hid_ELEMENT_TYPE_ID.Value = Global.Decrypt(Request.QueryString["el_id"].ToString()); }

                    if (Request.QueryString["id"] != null)
                    {
                        hid_INPUT_VALUE_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }
                    // Runs after hid_INPUT_VALUE_ID is set, so the extra fields are read for the
                    // record being edited, or for input value id 0 when it is new.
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
                // The error panel is hidden first because DML catches its own errors and shows
                // that panel. divMessage is therefore visible only if DML finished without an
                // error.
                diverrorMessage.Visible = false;
                if (string.IsNullOrEmpty(hid_INPUT_VALUE_ID.Value))
                {
                    DML("I");
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_INPUT_VALUE_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.update_msg;
                }
                // DML rewrote these boxes in year-month-day form; this turns them back for
                // display.
                txt_EFFECTIVE_START_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_END_DATE.Text);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #region Custome Methods
        /// <summary>
        /// Only the dates, element type, display sequence, name, UOM and session ids come from the
        /// page. The other columns are sent as DBNull.Value.ToString() or as empty text.
        /// </summary>
        private void DML(string DML_Type)
        {
            try
            {
                // Converted in place, which is why btnSave_Click converts them back after calling
                // this.
                txt_EFFECTIVE_START_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_END_DATE.Text);
                obj_db = new Database();
                spParams = new SqlParameter[24];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@INPUT_VALUE_ID", hid_INPUT_VALUE_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_ELEMENT_TYPE_ID.Value.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@LOOKUP_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[5] = obj_db.dbParameter("@VALUE_SET_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@VALUE_SET_NAME", DBNull.Value.ToString(), "String", "In");
                spParams[7] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "", "Int32", "In");
                spParams[8] = obj_db.dbParameter("@LEGISLATION_CODE", DBNull.Value.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@FORMULA_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@DISPLAY_SEQUENCE", txt_DISPLAY_SEQUENCE.Text, "Int32", "In");
                spParams[11] = obj_db.dbParameter("@NAME", txt_NAME.Text, "String", "In");
                spParams[12] = obj_db.dbParameter("@BASE_NAME", DBNull.Value.ToString(), "String", "In");
                spParams[13] = obj_db.dbParameter("@DEFAULT_VALUE", DBNull.Value.ToString(), "String", "In");
                spParams[14] = obj_db.dbParameter("@MAX_VALUE", DBNull.Value.ToString(), "String", "In");
                spParams[15] = obj_db.dbParameter("@MIN_VALUE", DBNull.Value.ToString(), "String", "In");
                spParams[16] = obj_db.dbParameter("@UOM", ddl_UOM.SelectedValue.ToString(), "String", "In");
                spParams[17] = obj_db.dbParameter("@MANDATORY_FLAG", DBNull.Value.ToString(), "String", "In");
                spParams[18] = obj_db.dbParameter("@USER_ENTERABLE_FLAG", DBNull.Value.ToString(), "String", "In");
                spParams[19] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[20] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[21] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[22] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                // Index 23 is this @POUT slot, and the same index is passed to
                // ExecuteSP_GetReturnStringVal below.
                spParams[23] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // The returned id replaces the hidden value, so a second click on Save sends "U"
                // for the same record.
                hid_INPUT_VALUE_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_INPUT_VALUES", spParams, 23);
            }
            catch (Exception ex)
            {
                // Because the error is caught here, btnSave_Click still sets its success text, but
                // divMessage stays hidden since this panel is now visible.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Fetches the extra columns listed for PAY_INPUT_VALUES through SP_BIND_ADD_FIELD. It
        /// fills each row's value with a scalar query of that column for the current record, then
        /// binds the rows to add_info.
        /// </summary>
        private void get_add_fields()
        {
            try
            {
                string get_qry; string tb_nm = "PAY_INPUT_VALUES";
                // Falls back to id 0 when the hidden id is empty or not an integer. For example,
                // "" fails TryParse and keeps '0', while "17" gives WHERE INPUT_VALUE_ID = '17'.
                string where_cond = " WHERE INPUT_VALUE_ID = '0'";
                int input_value_id;
                if (int.TryParse(hid_INPUT_VALUE_ID.Value, out input_value_id)) { where_cond = " WHERE INPUT_VALUE_ID = '" + input_value_id + "'"; }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", tb_nm, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // One query runs per extra column: three rows from the procedure mean three
                    // scalar queries, each selecting the column named in COL_NAME.
                    get_qry = "SELECT " + dr["COL_NAME"].ToString() + " as col_value FROM " + tb_nm + where_cond;
                    // Writes into the value column of the returned table, so the procedure's
                    // result must include that column.
                    dr["value"] = obj_db.ExecuteScalar(get_qry);
                }
                // With no extra columns, add_info is left unbound.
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
        /// Returns the txt_r_value text of the first repeater item whose hid_field_name equals
        /// field. It returns an empty string when no item matches and null if the lookup throws.
        /// </summary>
        private string get_rptr_field_value(string field)
        {
            try
            {
                string val = ""; HiddenField hid_field_nm; TextBox txt_grd_val;
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    hid_field_nm = (HiddenField)add_info.Items[i].FindControl("hid_field_name");
                    if (hid_field_nm.Value == field)
                    {
                        txt_grd_val = (TextBox)add_info.Items[i].FindControl("txt_r_value");
                        val = txt_grd_val.Text;
                        return val;
                    }
                }
                return val;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }        
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // Both ids are sent as strings taken from the hidden fields; the input value id is
                // empty when no id query string was given.
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_ELEMENT_TYPE_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@INPUT_VALUE_ID", hid_INPUT_VALUE_ID.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PAY_INPUT_VALUES", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_EFFECTIVE_START_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txt_EFFECTIVE_END_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                    txt_DISPLAY_SEQUENCE.Text = ds.Tables[0].Rows[0]["DISPLAY_SEQUENCE"].ToString();
                    txt_NAME.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                    // This works only if the stored UOM is one of the ids bind_uom loaded.
                    ddl_UOM.SelectedValue = ds.Tables[0].Rows[0]["UOM"].ToString();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// Loads ddl_UOM from the UOM_INPUTVAL lookup; the procedure's id and desc columns feed the
        /// value and text fields.
        /// </summary>
        private void bind_uom()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "UOM_INPUTVAL", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_UOM.DataValueField = "id";
                    ddl_UOM.DataTextField = "desc";
                    ddl_UOM.DataSource = ds.Tables[0];
                    ddl_UOM.DataBind();
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_UOM.Items.Insert(0, item);
                }
                else
                {
                    // With no rows, a single "No Data Found." item with an empty value is added,
                    // so the list is never empty.
                    ListItem item = new ListItem("No Data Found.", "");
                    ddl_UOM.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #endregion
    }
}
