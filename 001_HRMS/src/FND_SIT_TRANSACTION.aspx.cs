/*
 * The page edits one record of a configurable set of segment fields. On first load it reads the
 * segment definitions for a sit_id and fills each repeater row with a stored, default or empty
 * value. Each row is shown as a text box or a dropdown. On save it reads the rows back by segment
 * name and sends thirty segment slots to one stored procedure that inserts or updates. Hidden
 * fields carry the decrypted transaction id and the sit_id across postbacks, and an empty
 * transaction id selects insert. The fields obj_db, spParams and ds are shared scratch state that
 * each data method reassigns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;

namespace HRMS
{
    public partial class FND_SIT_TRANSACTION : System.Web.UI.Page    
    {
        /// <summary>
        /// Each data method replaces these with fresh instances, so nothing carries over between
        /// calls; get_add_fields also sets obj_db and ds to null when it finishes.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        string PageName = "FND_SIT_TRANSACTION.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {

            // Runs on every request, postbacks included, so btnSave_Click and DML can read both
            // session keys after this point.
            if (Session["s_id"] == null || Session["u_id"] == null)
            { Response.Redirect("/Login1.aspx"); }

            // Binding only on the first request keeps a postback from reloading the repeater and
            // replacing what the user typed before btnSave_Click reads it.
            if (!IsPostBack)
            {

                if (Request.QueryString["id"] != null)
                {
                    // The id arrives encrypted; its decrypted value in the hidden field is what
                    // later decides between update and insert.
                    hid_SIT_TRANS_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                }
                if (Request.QueryString["sit_id"] != null)
                {
                    // Stored raw, while get_add_fields turns it into an int with TryParse for its
                    // query text.
                    hid_sit_id.Value = Request.QueryString["sit_id"].ToString();
                    string Path = "FND_SIT_TRANSACTION_IND.aspx?sit_id=" + Request.QueryString["sit_id"].ToString();
                    // Cancel returns to the list page for the same sit_id; JavaScriptStringEncode
                    // escapes quotes so the path fits inside the single-quoted script literal.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(Path) + "'");

                    // Called after both hidden fields are set, because get_add_fields reads them;
                    // with no sit_id in the query string the repeater stays empty.
                    get_add_fields();
                }

            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // After an insert, DML writes the id returned by the procedure into this field, so
                // a second click on Save runs an update.
                if (string.IsNullOrEmpty(hid_SIT_TRANS_ID.Value))
                {
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_SIT_TRANS_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                // DML sets its own message and then rethrows, so this catch runs too, skipping the
                // success text and rewriting lblerrorMessage with the same prefixed text.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void rpt_add_info_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items are skipped because they lack these controls.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // "T" rows keep only the text box, and "D" rows keep only the dropdown. Rows of
                // any other type show both controls, and get_rptr_field_value returns "" for them.
                if (((HiddenField)e.Item.FindControl("hid_type")).Value == "T")
                {
                    ((DropDownList)e.Item.FindControl("ddl_r_value")).Visible = false;
                }
                else if (((HiddenField)e.Item.FindControl("hid_type")).Value == "D")
                {
                    ((TextBox)e.Item.FindControl("txt_r_value")).Visible = false;

                    // The list is bound before SelectedValue is set, so the items exist to be
                    // matched; an empty stored value matches the placeholder item that
                    // bind_dropdown inserts with value "".
                    bind_dropdown(((DropDownList)e.Item.FindControl("ddl_r_value")), ((HiddenField)e.Item.FindControl("hid_vs_name")).Value.ToString());
                    ((DropDownList)e.Item.FindControl("ddl_r_value")).SelectedValue = ((HiddenField)e.Item.FindControl("hid_value")).Value.ToString();
                }
            }
        }
    
        /// <summary>
        /// Fills the repeater with one row per segment of the current sit_id, setting each row's
        /// value column before binding so the item template can read it.
        /// </summary>
        private void get_add_fields()
        {
            try
            {
                string values= "";
                string from = "FND_SIT_TRANSACTIONS ";
                int sit_id;
                // TryParse yields 0 for empty or non-numeric text, giving " WHERE SIT_ID = 0".
                int.TryParse(hid_sit_id.Value, out sit_id);
                string where = " WHERE SIT_ID = " + sit_id;

                // Example: sit 5 with transaction 12 gives " WHERE SIT_ID = 5 AND
                // SIT_TRANSACTION_ID = '12'"; a new record is looked up under transaction id '0'.
                if (!string.IsNullOrEmpty(hid_SIT_TRANS_ID.Value))
                {
                    int trans_id;
                    int.TryParse(hid_SIT_TRANS_ID.Value, out trans_id);
                    where = where + " AND SIT_TRANSACTION_ID = '" + trans_id + "'";
                }
                else if (string.IsNullOrEmpty(hid_SIT_TRANS_ID.Value))
                {
                    where = where + " AND SIT_TRANSACTION_ID = '0'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();

                // Each returned row must carry SEGMENT_NAME, DEFAULT_VALUE, SIT_NAME and a
                // writable value column, since the loop and the heading read and write these
                // names.
                spParams[0] = obj_db.dbParameter("@SIT_ID", hid_sit_id.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_SIT_SEGMENTS", spParams);
                foreach(DataRow dr in ds.Tables[0].Rows)
                {
                    // An existing record always shows its stored column. A new record shows the
                    // column from the id '0' row when no default is set; otherwise DEFAULT_VALUE
                    // is run as a SQL expression.
                    if(dr["DEFAULT_VALUE"].ToString()=="" || !string.IsNullOrEmpty(hid_SIT_TRANS_ID.Value))
                    {
                       // Example: "SELECT SEGMENT3 as col_value FROM FND_SIT_TRANSACTIONS  WHERE
                       // SIT_ID = 5 AND SIT_TRANSACTION_ID = '12'"; the scalar result becomes the
                       // row's value.
                       values = "SELECT " + dr["SEGMENT_NAME"].ToString() + " as col_value FROM " + from + where;
                       dr["value"] = obj_db.ExecuteScalar(values);
                    }
                    else if (dr["DEFAULT_VALUE"].ToString() != "")
                    {
                        // The default is placed directly after SELECT, so it must be a valid
                        // expression such as a quoted literal, and its result is what the field
                        // shows.
                        values = "SELECT "+ dr["DEFAULT_VALUE"].ToString()+" as col_value ";
                        dr["value"] = obj_db.ExecuteScalar(values);
                    }
                    
                }

                // The heading comes from the first row's SIT_NAME; with no rows the heading and
                // repeater keep their markup state.
                if (ds.Tables[0].Rows.Count>0)
                {
                    lbl_sit_heading.Text= ds.Tables[0].Rows[0]["SIT_NAME"].ToString();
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
                lblerrorMessage.Text = (ex.Message);
            }
        }
    
        /// <summary>
        /// Loads a value-set lookup into one dropdown, with "id" as the value and "desc" as the
        /// text, and always puts an item with value "" at index 0.
        /// </summary>
        private void bind_dropdown(DropDownList ddl, string value_set)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];

                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", value_set, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl.DataValueField = "id";
                    ddl.DataTextField = "desc";
                    ddl.DataSource = ds.Tables[0];
                    ddl.DataBind();

                    ListItem itm1 = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, itm1);
                }
                else
                {
                    ListItem itm1 = new ListItem("No Data Found.", "");
                    ddl.Items.Insert(0, itm1);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Finds the repeater row whose hid_field_name equals field and returns its text box text
        /// or dropdown value. It returns "" when no row has that name or the row type is neither
        /// "T" nor "D", and null after an exception.
        /// </summary>
        private string get_rptr_field_value(string field)
        {
            try
            {
                string value = "";
                // A linear scan per call; DML calls this thirty times, once per segment slot.
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    HiddenField hid_sval = (HiddenField)add_info.Items[i].FindControl("hid_field_name");
                    HiddenField hid_stype = (HiddenField)add_info.Items[i].FindControl("hid_type");
                    if (hid_sval.Value == field)
                    {
                        if (hid_stype.Value == "T")
                        {
                            value = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                            return value;
                        }
                        else if (hid_stype.Value == "D")
                        {
                            value = ((DropDownList)add_info.Items[i].FindControl("ddl_r_value")).SelectedValue;
                            return value;
                        }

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
        /// Sends every segment and audit value to one procedure, with DML_Type "I" for insert or
        /// "U" for update, and stores the id it returns.
        /// </summary>
        private void DML(string DML_Type)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[38];

                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@SIT_ID", hid_sit_id.Value.ToString(), "Int32", "In");
                // Segments not configured for this sit_id have no repeater row and are sent as "".
                spParams[1] = obj_db.dbParameter("@SEGMENT1", get_rptr_field_value("SEGMENT1"), "String", "In");
                spParams[2] = obj_db.dbParameter("@SEGMENT2", get_rptr_field_value("SEGMENT2"), "String", "In");
                spParams[3] = obj_db.dbParameter("@SEGMENT3", get_rptr_field_value("SEGMENT3"), "String", "In");
                spParams[4] = obj_db.dbParameter("@SEGMENT4", get_rptr_field_value("SEGMENT4"), "String", "In");
                spParams[5] = obj_db.dbParameter("@SEGMENT5", get_rptr_field_value("SEGMENT5"), "String", "In");
                spParams[6] = obj_db.dbParameter("@SEGMENT6", get_rptr_field_value("SEGMENT6"), "String", "In");
                spParams[7] = obj_db.dbParameter("@SEGMENT7", get_rptr_field_value("SEGMENT7"), "String", "In");
                spParams[8] = obj_db.dbParameter("@SEGMENT8", get_rptr_field_value("SEGMENT8"), "String", "In");
                spParams[9] = obj_db.dbParameter("@SEGMENT9", get_rptr_field_value("SEGMENT9"), "String", "In");
                spParams[10] = obj_db.dbParameter("@SEGMENT10", get_rptr_field_value("SEGMENT10"), "String", "In");
                spParams[11] = obj_db.dbParameter("@SEGMENT11", get_rptr_field_value("SEGMENT11"), "String", "In");
                spParams[12] = obj_db.dbParameter("@SEGMENT12", get_rptr_field_value("SEGMENT12"), "String", "In");
                spParams[13] = obj_db.dbParameter("@SEGMENT13", get_rptr_field_value("SEGMENT13"), "String", "In");
                spParams[14] = obj_db.dbParameter("@SEGMENT14", get_rptr_field_value("SEGMENT14"), "String", "In");
                spParams[15] = obj_db.dbParameter("@SEGMENT15", get_rptr_field_value("SEGMENT15"), "String", "In");
                spParams[16] = obj_db.dbParameter("@SEGMENT16", get_rptr_field_value("SEGMENT16"), "String", "In");
                spParams[17] = obj_db.dbParameter("@SEGMENT17", get_rptr_field_value("SEGMENT17"), "String", "In");
                spParams[18] = obj_db.dbParameter("@SEGMENT18", get_rptr_field_value("SEGMENT18"), "String", "In");
                spParams[19] = obj_db.dbParameter("@SEGMENT19", get_rptr_field_value("SEGMENT19"), "String", "In");
                spParams[20] = obj_db.dbParameter("@SEGMENT20", get_rptr_field_value("SEGMENT20"), "String", "In");
                spParams[21] = obj_db.dbParameter("@SEGMENT21", get_rptr_field_value("SEGMENT21"), "String", "In");
                spParams[22] = obj_db.dbParameter("@SEGMENT22", get_rptr_field_value("SEGMENT22"), "String", "In");
                spParams[23] = obj_db.dbParameter("@SEGMENT23", get_rptr_field_value("SEGMENT23"), "String", "In");
                spParams[24] = obj_db.dbParameter("@SEGMENT24", get_rptr_field_value("SEGMENT24"), "String", "In");
                spParams[25] = obj_db.dbParameter("@SEGMENT25", get_rptr_field_value("SEGMENT25"), "String", "In");
                spParams[26] = obj_db.dbParameter("@SEGMENT26", get_rptr_field_value("SEGMENT26"), "String", "In");
                spParams[27] = obj_db.dbParameter("@SEGMENT27", get_rptr_field_value("SEGMENT27"), "String", "In");
                spParams[28] = obj_db.dbParameter("@SEGMENT28", get_rptr_field_value("SEGMENT28"), "String", "In");
                spParams[29] = obj_db.dbParameter("@SEGMENT29", get_rptr_field_value("SEGMENT29"), "String", "In");
                spParams[30] = obj_db.dbParameter("@SEGMENT30", get_rptr_field_value("SEGMENT30"), "String", "In");
                spParams[31] = obj_db.dbParameter("@STATUS", "", "String", "In");

                // The user id fills both updated-by and created-by, and the session id fills the
                // login column.
                spParams[32] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[33] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[34] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // Empty on insert, and the existing id on update.
                spParams[35] = obj_db.dbParameter("@SIT_TRANSACTION_ID", hid_SIT_TRANS_ID.Value.ToString(), "Int32", "In");
                spParams[36] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");

                // Index 37 is the output parameter whose value ExecuteSP_GetReturnStringVal
                // returns.
                spParams[37] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                // Overwriting the hidden id puts the page into update mode for later saves.
                hid_SIT_TRANS_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_FND_SIT_TRANSACTIONS", spParams, 37);
                         
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Rethrown so btnSave_Click skips its success message.
                throw;
            }
        }
    
    }
}
