/*
 * Edits one pay element link record. On first load the page fills the lookup dropdowns. If the
 * query string carries an encrypted id, it decrypts that id into hid_ELEMENT_LINK_ID and loads the
 * saved row. It then builds three repeaters of extra fields (text attributes, costing segments,
 * balancing segments), reading their current values from PAY_ELEMENT_LINKS for that id. Saving
 * first writes the cost allocation keyflex row and keeps its returned id in hid_cost, then writes
 * the link row with that id and the repeater values, and the returned link id goes back into
 * hid_ELEMENT_LINK_ID. A grid of calculation detail rows, keyed by link id and element type, is
 * edited row by row through grid commands and rebound after each change. The fields obj_db,
 * spParams and ds are scratch state that almost every method replaces before use.
 */
using HRMS;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace HRMS
{
    public partial class PAY_ELEMENT_LINKS : System.Web.UI.Page
    {
        /// <summary>
        /// Every method that touches the database gives this field a new Database instance first.
        /// The get_add_fields methods set it to null when they finish, so no method may rely on an
        /// instance left over from an earlier call.
        /// </summary>
        Database obj_db = new Database();
        /// <summary>
        /// Re-created by each method with exactly the number of slots its stored procedure call
        /// fills, so the length must change together with the parameter list.
        /// </summary>
        private SqlParameter[] spParams;
        /// <summary>
        /// Holds whatever result set the last method loaded. Methods overwrite it freely, so a
        /// value read here is only good until the next database call.
        /// </summary>
        private DataSet ds = null;
        string PageName = "PAY_ELEMENT_LINKS.aspx";

        /// <summary>
        /// Runs on every request. The binding work happens only on the first GET, and postbacks
        /// rely on the controls' view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both session keys are read later as the user id and login id for every write and
                // for the per-user lookup functions, so a request without them is sent to the
                // login page.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }

                // The dropdowns and repeaters keep their items and selections in view state across
                // postbacks. Rebinding here on a postback would wipe what the user picked before
                // btnSave_Click reads it.
                if (!IsPostBack)
                {

                    // All dropdowns must be filled before get_all runs, because get_all assigns
                    // SelectedValue on them and needs the saved values to already be among the
                    // items.
                    bind_businessGroup();
                    bind_organization();
                    bind_location();
                    bind_job();
                    bind_people_group();
                    bind_position();
                    bind_Employee_category();
                    bind_grade();
                    bind_payroll();
                    bind_element_type();

                    string redirectURL = "Index.aspx";
                    // The Cancel anchor navigates to Index.aspx in the browser, so leaving the
                    // page posts nothing back.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + redirectURL + "'");

                    // An id in the query string means an existing link is being edited. Without
                    // one, the hidden field stays empty and btnSave_Click treats the save as an
                    // insert.
                    if (Request.QueryString["id"] != null)
                    {
                        // The decrypted id is kept in a hidden field so it survives postbacks. The
                        // record, detail grid and repeater queries all read it from there.
                        hid_ELEMENT_LINK_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }

                    // The repeaters are bound after the id is known, so their column values come
                    // from this link's row. With no id, each method falls back to ELEMENT_LINK_ID
                    // = '0'.
                    get_add_fields();
                    get_add_fields_Cost();
                    get_add_fields_Bal();
                }
            }
            catch (Exception ex)
            {
                // Any failure during setup is shown in the error panel instead of an error page,
                // and the page still renders with whatever was bound so far.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }

        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The error panel is cleared first, so the success message below shows only if no
                // later step made it visible again.
                diverrorMessage.Visible = false;
                if (string.IsNullOrEmpty(hid_ELEMENT_LINK_ID.Value))
                {
                    // DML_Costing has no catch of its own. If it throws, control jumps straight to
                    // this method's catch, and DML("I") and the success message are skipped.
                    // Example: hid_cost "" → the keyflex procedure returns, say, 40 into hid_cost
                    // → DML sends 40 and gets back the new link id.
                    DML_Costing("I");
                    DML("I");
                    // Shows the detail grid for the link id and element type that DML just stored.
                    bindDetailGrid();
                    // DML and DML_Costing report failures only through the error panel, so its
                    // visibility decides which of the two messages the user sees.
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_ELEMENT_LINK_ID.Value))
                {
                    // hid_cost is empty when the loaded link has no cost allocation keyflex yet,
                    // as left by get_all. In that case a keyflex row is created instead of
                    // updated, and its new id is then sent with the link update.
                    if (hid_cost.Value == "")
                    {
                        DML_Costing("I");
                    }
                    else
                    {
                        DML_Costing("U");
                    }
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

        #region DML

        /// <summary>
        /// Builds the 62 parameters for Sp_DML_PAY_ELEMENT_LINKS from the header dropdowns, session
        /// ids and the three repeaters. Slots 46 to 51 are filled after 52 to 61, but all slots 0
        /// to 61 are set before the call. Slot 51 is the output whose value becomes the link id.
        /// </summary>
        private void DML(string DML_Type)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[62];
                ds = new DataSet();
                // Empty on insert. The procedure's output then supplies the id, which replaces
                // this hidden value below.
                spParams[0] = obj_db.dbParameter("@ELEMENT_LINK_ID", hid_ELEMENT_LINK_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@PAYROLL_ID", ddl_PAYROLL_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@JOB_ID", ddl_JOB_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@POSITION_ID", ddl_POSITION_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@PEOPLE_GROUP_ID", ddl_PEOPLE_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                // Carries the keyflex id that DML_Costing stored in hid_cost just before this
                // method runs in btnSave_Click.
                spParams[5] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", hid_cost.Value, "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ORGANIZATION_ID", ddl_ORGANIZATION_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[7] = obj_db.dbParameter("@LOCATION_ID", ddl_LOCATION_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@GRADE_ID", ddl_GRADE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@EMPLOYMENT_CATEGORY", ddl_EMPLOYMENT_CATEGORY.SelectedValue.ToString(), "String", "In");
                // DBNull.Value.ToString() yields an empty string, so these fields are sent with
                // the same empty text as the literal "" arguments further down.
                spParams[10] = obj_db.dbParameter("@QUALIFYING_AGE", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@QUALIFYING_LENGTH_OF_SERVICE", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@QUALIFYING_UNITS", System.DBNull.Value.ToString(), "String", "In");
                spParams[13] = obj_db.dbParameter("@ELEMENT_TYPE_ID", ddl_ELEMENT_TYPE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@INPUT_CURRENCY_CODE", System.DBNull.Value.ToString(), "String", "In");
                spParams[15] = obj_db.dbParameter("@PROCESSING_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[16] = obj_db.dbParameter("@DESCRIPTION", System.DBNull.Value.ToString(), "String", "In");
                spParams[17] = obj_db.dbParameter("@COSTING_DEBIT_OR_CREDIT", System.DBNull.Value.ToString(), "String", "In");
                spParams[18] = obj_db.dbParameter("@CLASSIFICATION_COSTABLE_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[19] = obj_db.dbParameter("@BALANCING_KEYFLEX_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[20] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[21] = obj_db.dbParameter("@PAY_BASIS_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[22] = obj_db.dbParameter("@COSTABLE_TYPE", System.DBNull.Value.ToString(), "String", "In");
                // Stored as "Y" or "N". get_all turns "Y" back into a checked box and anything
                // else into unchecked.
                spParams[23] = obj_db.dbParameter("@LINK_TO_ALL_PAYROLLS_FLAG", chk_LINK_TO_ALL_PAYROLLS_FLAG.Checked ? "Y" : "N", "String", "In");
                spParams[24] = obj_db.dbParameter("@STANDARD_LINK_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[25] = obj_db.dbParameter("@TRANSFER_TO_GL_FLAG", "", "String", "In");
                spParams[26] = obj_db.dbParameter("@COMMENT_ID", "", "Int32", "In");
                spParams[27] = obj_db.dbParameter("@CONTRIBUTIONS_USED", "", "String", "In");
                spParams[28] = obj_db.dbParameter("@BATCH_ELEMENT_LINK_ID", "", "Int32", "In");
                spParams[29] = obj_db.dbParameter("@LINK_STATUS", "", "String", "In");
                spParams[30] = obj_db.dbParameter("@LINK_STATUS_MEANING", "", "String", "In");
                // Attribute values come from the add_info repeater's text boxes by exact field
                // name. A name with no matching item sends "".
                spParams[31] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[32] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[33] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[34] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[35] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                // Costing segments 1 to 10 come from rpt_cost, matched by name without regard to
                // case, so "SEGMENT1" finds an item named "segment1".
                spParams[36] = obj_db.dbParameter("@SEGMENT1", get_cost_rptr_field_value("SEGMENT1"), "String", "In");
                spParams[37] = obj_db.dbParameter("@SEGMENT2", get_cost_rptr_field_value("SEGMENT2"), "String", "In");
                spParams[38] = obj_db.dbParameter("@SEGMENT3", get_cost_rptr_field_value("SEGMENT3"), "String", "In");
                spParams[39] = obj_db.dbParameter("@SEGMENT4", get_cost_rptr_field_value("SEGMENT4"), "String", "In");
                spParams[40] = obj_db.dbParameter("@SEGMENT5", get_cost_rptr_field_value("SEGMENT5"), "String", "In");
                spParams[41] = obj_db.dbParameter("@SEGMENT6", get_cost_rptr_field_value("SEGMENT6"), "String", "In");
                spParams[42] = obj_db.dbParameter("@SEGMENT7", get_cost_rptr_field_value("SEGMENT7"), "String", "In");
                spParams[43] = obj_db.dbParameter("@SEGMENT8", get_cost_rptr_field_value("SEGMENT8"), "String", "In");
                spParams[44] = obj_db.dbParameter("@SEGMENT9", get_cost_rptr_field_value("SEGMENT9"), "String", "In");
                spParams[45] = obj_db.dbParameter("@SEGMENT10", get_cost_rptr_field_value("SEGMENT10"), "String", "In");
                // Balancing Account 

                spParams[52] = obj_db.dbParameter("@segment11", get_bal_rptr_field_value("segment11"), "String", "In");
                spParams[53] = obj_db.dbParameter("@segment12", get_bal_rptr_field_value("segment12"), "String", "In");
                spParams[54] = obj_db.dbParameter("@segment13", get_bal_rptr_field_value("segment13"), "String", "In");
                spParams[55] = obj_db.dbParameter("@segment14", get_bal_rptr_field_value("segment14"), "String", "In");
                spParams[56] = obj_db.dbParameter("@segment15", get_bal_rptr_field_value("segment15"), "String", "In");
                spParams[57] = obj_db.dbParameter("@segment16", get_bal_rptr_field_value("segment16"), "String", "In");
                spParams[58] = obj_db.dbParameter("@segment17", get_bal_rptr_field_value("segment17"), "String", "In");
                spParams[59] = obj_db.dbParameter("@segment18", get_bal_rptr_field_value("segment18"), "String", "In");
                spParams[60] = obj_db.dbParameter("@segment19", get_bal_rptr_field_value("segment19"), "String", "In");
                spParams[61] = obj_db.dbParameter("@segment20", get_bal_rptr_field_value("segment20"), "String", "In");

                spParams[46] = obj_db.dbParameter("@balance_account", "", "String", "In");
                // The user id fills both the updater and creator parameters. The session id is
                // sent as the login.
                spParams[47] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[48] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[49] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // "I" or "U", as passed by btnSave_Click. The same procedure handles both cases.
                spParams[50] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                // The output parameter at index 51. The third argument of the call below names
                // this same index, so the two must change together.
                spParams[51] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // The procedure's output replaces the hidden id, so after an insert the page is in
                // edit mode for the new link and a second save updates it.
                hid_ELEMENT_LINK_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_LINKS", spParams, 51);
                // Reloads the saved row into the controls and rebinds the detail grid for the
                // returned id.
                get_all();
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Writes one SYS_PAY_COST_ALLOCATION_KEYFLEX row through
        /// SP_DML_SYS_PAY_COST_ALLOCATION_KEYFLEX. Segments 1 to 10 come from the costing repeater
        /// and 11 to 20 from the balancing repeater. The output id is left in hid_cost for DML.
        /// Exceptions are not caught here; they go to the caller.
        /// </summary>
        private void DML_Costing(string dml_type)
        {
            obj_db = new Database();
            // Forty-two slots: 37 inputs up to SEGMENT30, three audit ids, the output at 40 and
            // the DML type at 41.
            spParams = new SqlParameter[42];
            // Empty when inserting. On update it is the keyflex id that get_all or an earlier
            // insert stored in hid_cost.
            spParams[0] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", hid_cost.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@CONCATENATED_SEGMENTS", "0", "String", "In");
            spParams[2] = obj_db.dbParameter("@ID_FLEX_NUM", "0", "Int32", "In");
            spParams[3] = obj_db.dbParameter("@SUMMARY_FLAG", "0", "String", "In");
            spParams[4] = obj_db.dbParameter("@ENABLED_FLAG", "0", "String", "In");
            spParams[5] = obj_db.dbParameter("@START_DATETIME_ACTIVE", "", "DateTime", "In");
            spParams[6] = obj_db.dbParameter("@END_DATETIME_ACTIVE", "", "DateTime", "In");
            // The field names are lower case here. get_cost_rptr_field_value upper-cases both
            // sides before comparing, so they still match the repeater's names.
            spParams[7] = obj_db.dbParameter("@SEGMENT1", get_cost_rptr_field_value("segment1"), "String", "In");
            spParams[8] = obj_db.dbParameter("@SEGMENT2", get_cost_rptr_field_value("segment2"), "String", "In");
            spParams[9] = obj_db.dbParameter("@SEGMENT3", get_cost_rptr_field_value("segment3"), "String", "In");
            spParams[10] = obj_db.dbParameter("@SEGMENT4", get_cost_rptr_field_value("segment4"), "String", "In");
            spParams[11] = obj_db.dbParameter("@SEGMENT5", get_cost_rptr_field_value("segment5"), "String", "In");
            spParams[12] = obj_db.dbParameter("@SEGMENT6", get_cost_rptr_field_value("segment6"), "String", "In");
            spParams[13] = obj_db.dbParameter("@SEGMENT7", get_cost_rptr_field_value("segment7"), "String", "In");
            spParams[14] = obj_db.dbParameter("@SEGMENT8", get_cost_rptr_field_value("segment8"), "String", "In");
            spParams[15] = obj_db.dbParameter("@SEGMENT9", get_cost_rptr_field_value("segment9"), "String", "In");
            spParams[16] = obj_db.dbParameter("@SEGMENT10", get_cost_rptr_field_value("segment10"), "String", "In");
            // Balancing segments fill keyflex slots 11 to 20, so one keyflex row holds both the
            // costing and the balancing segments.
            spParams[17] = obj_db.dbParameter("@SEGMENT11", get_bal_rptr_field_value("segment11"), "String", "In");
            spParams[18] = obj_db.dbParameter("@SEGMENT12", get_bal_rptr_field_value("segment12"), "String", "In");
            spParams[19] = obj_db.dbParameter("@SEGMENT13", get_bal_rptr_field_value("segment13"), "String", "In");
            spParams[20] = obj_db.dbParameter("@SEGMENT14", get_bal_rptr_field_value("segment14"), "String", "In");
            spParams[21] = obj_db.dbParameter("@SEGMENT15", get_bal_rptr_field_value("segment15"), "String", "In");
            spParams[22] = obj_db.dbParameter("@SEGMENT16", get_bal_rptr_field_value("segment16"), "String", "In");
            spParams[23] = obj_db.dbParameter("@SEGMENT17", get_bal_rptr_field_value("segment17"), "String", "In");
            spParams[24] = obj_db.dbParameter("@SEGMENT18", get_bal_rptr_field_value("segment18"), "String", "In");
            spParams[25] = obj_db.dbParameter("@SEGMENT19", get_bal_rptr_field_value("segment19"), "String", "In");
            spParams[26] = obj_db.dbParameter("@SEGMENT20", get_bal_rptr_field_value("segment20"), "String", "In");
            // Segments 21 to 30 have no control on the page and are always sent as empty strings.
            spParams[27] = obj_db.dbParameter("@SEGMENT21", "", "String", "In");
            spParams[28] = obj_db.dbParameter("@SEGMENT22", "", "String", "In");
            spParams[29] = obj_db.dbParameter("@SEGMENT23", "", "String", "In");
            spParams[30] = obj_db.dbParameter("@SEGMENT24", "", "String", "In");
            spParams[31] = obj_db.dbParameter("@SEGMENT25", "", "String", "In");
            spParams[32] = obj_db.dbParameter("@SEGMENT26", "", "String", "In");
            spParams[33] = obj_db.dbParameter("@SEGMENT27", "", "String", "In");
            spParams[34] = obj_db.dbParameter("@SEGMENT28", "", "String", "In");
            spParams[35] = obj_db.dbParameter("@SEGMENT29", "", "String", "In");
            spParams[36] = obj_db.dbParameter("@SEGMENT30", "", "String", "In");
            spParams[37] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[38] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[39] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[40] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParams[41] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            // Index 40 is the output slot. Its returned value becomes the keyflex id that DML
            // sends as @COST_ALLOCATION_KEYFLEX_ID.
            hid_cost.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_PAY_COST_ALLOCATION_KEYFLEX", spParams, 40);
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Gets the costing value.
        /// </summary>
        /// <param name="field">
        /// The field.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// Value.
        /// </returns>
        private string get_cost_rptr_field_value(string field)
        {
            // Scans rpt_cost items for the first one whose hidden field name equals the requested
            // name, ignoring case, and returns that item's dropdown selection. It returns "" if
            // nothing matches. On an exception it returns null and sets the error text without
            // showing the error panel.
            try
            {
                string r_value = "";

                for (int r_cnt = 0; r_cnt < rpt_cost.Items.Count; r_cnt++)
                {
                    // Both sides are upper-cased, so "segment3" and "SEGMENT3" match. Every item
                    // is expected to contain a hid_field_name control; if one does not, the cast
                    // value is null and the exception path returns null.
                    if (((HiddenField)rpt_cost.Items[r_cnt].FindControl("hid_field_name")).Value.ToUpper() == field.ToUpper())
                    {
                        // An item whose dropdown still shows the placeholder returns "", because
                        // bind_cost_rpt_dropdoown gives the placeholder an empty value.
                        r_value = ((DropDownList)rpt_cost.Items[r_cnt].FindControl("ddl_r_value")).SelectedValue.ToString();
                        return r_value;
                    }
                }

                return r_value;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Gets the balacing value.
        /// </summary>
        /// <param name="field">
        /// The field.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// value.
        /// </returns>
        private string get_bal_rptr_field_value(string field)
        {
            // Same lookup as get_cost_rptr_field_value, but over rpt_bal and its hid_b_field_name
            // and ddl_br_value controls. It also ignores case, returns "" when no item matches and
            // null on an exception.
            try
            {
                string r_value = "";

                for (int r_cnt = 0; r_cnt < rpt_bal.Items.Count; r_cnt++)
                {
                    if (((HiddenField)rpt_bal.Items[r_cnt].FindControl("hid_b_field_name")).Value.ToUpper() == field.ToUpper())
                    {
                        r_value = ((DropDownList)rpt_bal.Items[r_cnt].FindControl("ddl_br_value")).SelectedValue.ToString();
                        return r_value;
                    }
                }

                return r_value;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The get_add_fields_ cost.
        /// </summary>
        private void get_add_fields_Cost()
        {
            // Fills the costing repeater. SP_BIND_ADD_FIELD_COST lists the fields to show for
            // PAY_ELEMENT_LINKS. Each row's COL_NAME is then read from this link's row into its
            // value column, and rpt_cost_OnItemDataBound selects that value in the item's
            // dropdown.
            try
            {
                string tsql = "";
                string table = "PAY_ELEMENT_LINKS";
                // Used when no link is loaded yet, so new records query the fixed id 0.
                string p_where_condition = " WHERE ELEMENT_LINK_ID = '0'";
                int link_id;
                // Only a value that parses as an int is written into the query text. Anything else
                // keeps the id 0 condition.
                if (!string.IsNullOrEmpty(hid_ELEMENT_LINK_ID.Value) && int.TryParse(hid_ELEMENT_LINK_ID.Value, out link_id))
                {
                    p_where_condition = " WHERE ELEMENT_LINK_ID = '" + link_id + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD_COST", spParams);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Example: COL_NAME "SEGMENT1" with link id 15 gives SELECT SEGMENT1 as
                    // col_value FROM PAY_ELEMENT_LINKS WHERE ELEMENT_LINK_ID = '15'. The column
                    // name is taken as returned by the procedure.
                    tsql = "SELECT " + row["COL_NAME"].ToString() + " as col_value FROM " + table + p_where_condition + "";
                    // One scalar query runs per field row, and the result is written back into the
                    // same DataRow before binding.
                    row["value"] = obj_db.ExecuteScalar(tsql);
                }

                // With no field rows the repeater is not bound and keeps any items it already had.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_cost.DataSource = ds.Tables[0];
                    rpt_cost.DataBind();
                }

                // Clearing the shared fields here is why every other method creates its own
                // Database before use.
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
        /// The get_add_fields_ bal.
        /// </summary>
        private void get_add_fields_Bal()
        {
            // Balancing counterpart of get_add_fields_Cost. The field list comes from
            // SP_BIND_ADD_FIELD_BALN, whose columns are named COL_NAMEE and valuee, and the result
            // is bound to rpt_bal, whose item handler selects the stored values.
            try
            {
                string tsql = "";
                string table = "PAY_ELEMENT_LINKS";
                string p_where_condition = " WHERE ELEMENT_LINK_ID = '0'";
                int link_id;
                if (!string.IsNullOrEmpty(hid_ELEMENT_LINK_ID.Value) && int.TryParse(hid_ELEMENT_LINK_ID.Value, out link_id))
                {
                    p_where_condition = " WHERE ELEMENT_LINK_ID = '" + link_id + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD_BALN", spParams);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Same shape of query as the costing version, reading the column named in
                    // COL_NAMEE from the current link row.
                    tsql = "SELECT " + row["COL_NAMEE"].ToString() + " as col_value FROM " + table + p_where_condition + "";
                    row["valuee"] = obj_db.ExecuteScalar(tsql);
                }

                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_bal.DataSource = ds.Tables[0];
                    rpt_bal.DataBind();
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
        /// bind dropdown content in costing table
        /// </summary>
        /// <param name="ddl"></param>
        /// <param name="value_set"></param>
        private void bind_cost_rpt_dropdoown(DropDownList ddl, string value_set)
        {
            // Shared by both repeater item handlers. SP_BIND_VS_DTL returns id/desc rows for the
            // value set named in the item, and the method binds them and puts an empty-valued
            // placeholder first. An empty set gives a single "No Data Found." item, whose value is
            // also empty.
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@VS_NAME", value_set, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_VS_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl.DataValueField = "id";
                    ddl.DataTextField = "desc";
                    ddl.DataSource = ds.Tables[0];
                    ddl.DataBind();
                    // The placeholder's empty value is what the segment getters return when no
                    // choice is made.
                    var i = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, i);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl.Items.Insert(0, li);
                }

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// The bind_balance_account.
        /// </summary>
        private void bind_balance_account()
        {
            try
            {
                obj_db = new Database();

                string tsql = "select concatenated_segments as id , Alias_name as [desc]  from FND_SHORTHAND_FLEX_ALIASES";
                DataSet ds = new DataSet();

                if (obj_db.Local_GetDataSet(tsql).Tables[0].Rows.Count <= 0)
                {
                    ListItem li = new ListItem("No Data Found.", "");
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// The get_rptr_field_value.
        /// </summary>
        /// <param name="field">
        /// The field.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string get_rptr_field_value(string field)
        {
            // Looks up an add_info item by exact, case-sensitive field name and returns its text
            // box text. This differs from the two segment getters, which ignore case and read
            // dropdowns. It returns "" when no item matches and null on an exception.
            try
            {
                string r_value = "";

                for (int r_cnt = 0; r_cnt < add_info.Items.Count; r_cnt++)
                {
                    if (((HiddenField)add_info.Items[r_cnt].FindControl("hid_field_name")).Value == field)
                    {
                        // The text is returned exactly as typed, with no trimming or checking, and
                        // DML passes it on as a string parameter.
                        r_value = ((TextBox)add_info.Items[r_cnt].FindControl("txt_r_value")).Text;
                        return r_value;
                    }
                }

                return r_value;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The get_all.
        /// </summary>
        private void get_all()
        {
            // Loads the link named by hid_ELEMENT_LINK_ID, for the current user, through
            // SP_GETALL_PAY_ELEMENT_LINKS and copies the first row into the header controls. If no
            // row comes back, every control keeps its current value. Used on first load and after
            // every DML call.
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@ELEMENT_LINK_ID", hid_ELEMENT_LINK_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PAY_ELEMENT_LINKS", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Setting SelectedValue to a value missing from a filled list throws
                    // ArgumentOutOfRangeException. The catch below then stops the remaining
                    // assignments, so the controls that follow keep their old values.
                    ddl_PAYROLL_ID.SelectedValue = ds.Tables[0].Rows[0]["PAYROLL_ID"].ToString();
                    ddl_JOB_ID.SelectedValue = ds.Tables[0].Rows[0]["JOB_ID"].ToString();
                    ddl_POSITION_ID.SelectedValue = ds.Tables[0].Rows[0]["POSITION_ID"].ToString();
                    ddl_PEOPLE_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["PEOPLE_GROUP_ID"].ToString();
                    ddl_ORGANIZATION_ID.SelectedValue = ds.Tables[0].Rows[0]["ORGANIZATION_ID"].ToString();
                    ddl_LOCATION_ID.SelectedValue = ds.Tables[0].Rows[0]["LOCATION_ID"].ToString();
                    ddl_GRADE_ID.SelectedValue = ds.Tables[0].Rows[0]["GRADE_ID"].ToString();
                    ddl_EMPLOYMENT_CATEGORY.SelectedValue = ds.Tables[0].Rows[0]["EMPLOYMENT_CATEGORY"].ToString();
                    // The element type must be selected before get_rpt_name and bindDetailGrid
                    // run, because both read it from this dropdown.
                    ddl_ELEMENT_TYPE_ID.SelectedValue = ds.Tables[0].Rows[0]["ELEMENT_TYPE_ID"].ToString();
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    // An empty value here means the link has no costing keyflex, which makes
                    // btnSave_Click insert one rather than update it.
                    hid_cost.Value = ds.Tables[0].Rows[0]["COST_ALLOCATION_KEYFLEX_ID"].ToString();
                    chk_LINK_TO_ALL_PAYROLLS_FLAG.Checked = ds.Tables[0].Rows[0]["LINK_TO_ALL_PAYROLLS_FLAG"].ToString() == "Y" ? true : false;
                    // Fills the reporting name for the element type just selected.
                    get_rpt_name();
                    bindDetailGrid();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// The get_add_fields.
        /// </summary>
        private void get_add_fields()
        {
            // Fills the add_info repeater in the same way as the costing and balancing versions.
            // SP_BIND_ADD_FIELD lists the fields, and each field's current column value is read
            // from this link's row into the value column before binding. get_rptr_field_value
            // later reads the edited text back.
            try
            {
                string tsql = "";
                string table = "PAY_ELEMENT_LINKS";
                string p_where_condition = " WHERE ELEMENT_LINK_ID = '0'";
                int link_id;
                if (!string.IsNullOrEmpty(hid_ELEMENT_LINK_ID.Value) && int.TryParse(hid_ELEMENT_LINK_ID.Value, out link_id))
                {
                    p_where_condition = " WHERE ELEMENT_LINK_ID = '" + link_id + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Example: COL_NAME "ATTRIBUTE2" with no link loaded gives SELECT ATTRIBUTE2
                    // as col_value FROM PAY_ELEMENT_LINKS WHERE ELEMENT_LINK_ID = '0'.
                    tsql = "SELECT " + row["COL_NAME"].ToString() + " as col_value FROM " + table + p_where_condition + "";
                    row["value"] = obj_db.ExecuteScalar(tsql);
                }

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
        /// The bind_business group.
        /// </summary>
        private void bind_businessGroup()
        {
            // Binds business groups from dbo.FN_GET_BG_USERS, called with the session user id and
            // Global.sysdate. The same function limits the payroll and element type lists to those
            // groups.
            try
            {
                obj_db = new Database();

                string tsql = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(tsql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    // The empty-valued placeholder at index 0 is what an unselected list posts
                    // back. DML then sends it as @BUSINESS_GROUP_ID.
                    var i = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, i);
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
        /// The bind_grade.
        /// </summary>
        private void bind_grade()
        {
            // Lists every row of HR_GRADES as id/desc with no user filter, plus the placeholder at
            // the top.
            try
            {
                obj_db = new Database();

                string tsql = "Select grade_id as [id]  , name as [desc] from HR_GRADES";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(tsql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_GRADE_ID.DataValueField = "id";
                    ddl_GRADE_ID.DataTextField = "desc";
                    ddl_GRADE_ID.DataSource = ds.Tables[0];
                    ddl_GRADE_ID.DataBind();
                    var i = new ListItem("---- Select ----", "");
                    ddl_GRADE_ID.Items.Insert(0, i);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_GRADE_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Bind People group
        /// </summary>
        private void bind_people_group()
        {
            // Reads lookup type "PER_GROUP" through SP_BIND_LOOKUP_DTL. bind_Employee_category
            // uses the same procedure with a different type.
            try
            {
                obj_db = new Database();

                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PER_GROUP", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_PEOPLE_GROUP_ID.DataValueField = "id";
                    ddl_PEOPLE_GROUP_ID.DataTextField = "desc";
                    ddl_PEOPLE_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_PEOPLE_GROUP_ID.DataBind();
                    var i = new ListItem("---- Select ----", "");
                    ddl_PEOPLE_GROUP_ID.Items.Insert(0, i);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_PEOPLE_GROUP_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// The bind_position.
        /// </summary>
        private void bind_position()
        {
            // Lists every position from PER_POSITIONS as id/desc, with no user filter.
            try
            {
                obj_db = new Database();

                string tsql = "Select POSITION_ID as [id] , NAME as [desc] from PER_POSITIONS";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(tsql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_POSITION_ID.DataValueField = "id";
                    ddl_POSITION_ID.DataTextField = "desc";
                    ddl_POSITION_ID.DataSource = ds.Tables[0];
                    ddl_POSITION_ID.DataBind();
                    var i = new ListItem("---- Select ----", "");
                    ddl_POSITION_ID.Items.Insert(0, i);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_POSITION_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// The bind_location.
        /// </summary>
        private void bind_location()
        {
            // Locations come from dbo.FN_GET_LOC_USERS, with the same user and date arguments as
            // the business group function.
            try
            {
                obj_db = new Database();

                string tsql = "select * from dbo.FN_GET_LOC_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(tsql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_LOCATION_ID.DataValueField = "id";
                    ddl_LOCATION_ID.DataTextField = "desc";
                    ddl_LOCATION_ID.DataSource = ds.Tables[0];
                    ddl_LOCATION_ID.DataBind();
                    var i = new ListItem("---- Select ----", "");
                    ddl_LOCATION_ID.Items.Insert(0, i);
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
        /// The bind_organization.
        /// </summary>
        private void bind_organization()
        {
            // Organizations come from dbo.FN_GET_ORG_USERS, with the session user id and
            // Global.sysdate.
            try
            {
                obj_db = new Database();

                string tsql = "select * from dbo.FN_GET_ORG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(tsql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ORGANIZATION_ID.DataValueField = "id";
                    ddl_ORGANIZATION_ID.DataTextField = "desc";
                    ddl_ORGANIZATION_ID.DataSource = ds.Tables[0];
                    ddl_ORGANIZATION_ID.DataBind();
                    var i = new ListItem("---- Select ----", "");
                    ddl_ORGANIZATION_ID.Items.Insert(0, i);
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
        /// The bind_job.
        /// </summary>
        private void bind_job()
        {
            // Runs SP_BIND_PER_JOBS as a text command with '%' as its single argument, and expects
            // id/desc columns back.
            try
            {
                obj_db = new Database();

                string tsql = "SP_BIND_PER_JOBS '%'";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(tsql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_JOB_ID.DataValueField = "id";
                    ddl_JOB_ID.DataTextField = "desc";
                    ddl_JOB_ID.DataSource = ds.Tables[0];
                    ddl_JOB_ID.DataBind();
                    var i = new ListItem("---- Select ----", "");
                    ddl_JOB_ID.Items.Insert(0, i);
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
        /// Bind Employement category
        /// </summary>
        private void bind_Employee_category()
        {
            // Lookup type "EMP_CATEGORY". The selected value is sent to DML as a string, not an
            // integer like the other ids.
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "EMP_CATEGORY", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_EMPLOYMENT_CATEGORY.DataValueField = "id";
                    ddl_EMPLOYMENT_CATEGORY.DataTextField = "desc";
                    ddl_EMPLOYMENT_CATEGORY.DataSource = ds.Tables[0];
                    ddl_EMPLOYMENT_CATEGORY.DataBind();
                    var i = new ListItem("---- Select ----", "");
                    ddl_EMPLOYMENT_CATEGORY.Items.Insert(0, i);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_EMPLOYMENT_CATEGORY.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// The bind_payroll.
        /// </summary>
        private void bind_payroll()
        {
            // Lists only payrolls whose business group is in the user's list from FN_GET_BG_USERS,
            // so a saved link whose payroll falls outside that list cannot be selected by get_all.
            try
            {
                obj_db = new Database();

                string tsql = "select PAYROLL_ID As [id] , PAYROLL_NAME As [desc] from PAY_PAYROLLS where BUSINESS_GROUP_ID in (Select id from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "'))";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(tsql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_PAYROLL_ID.DataValueField = "id";
                    ddl_PAYROLL_ID.DataTextField = "desc";
                    ddl_PAYROLL_ID.DataSource = ds.Tables[0];
                    ddl_PAYROLL_ID.DataBind();
                    var i = new ListItem("---- Select ----", "");
                    ddl_PAYROLL_ID.Items.Insert(0, i);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_PAYROLL_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// The bind_element type.
        /// </summary>
        private void bind_element_type()
        {
            // Element types are filtered by the user's business groups, just like payrolls.
            // GetElement runs the same query again for each grid row's dropdown.
            try
            {
                obj_db = new Database();

                string tsql = "select ELEMENT_TYPE_ID As [ID] , ELEMENT_NAME As [desc] from PAY_ELEMENT_TYPES where BUSINESS_GROUP_ID in (Select id from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "'))";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(tsql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ELEMENT_TYPE_ID.DataValueField = "id";
                    ddl_ELEMENT_TYPE_ID.DataTextField = "desc";
                    ddl_ELEMENT_TYPE_ID.DataSource = ds.Tables[0];
                    ddl_ELEMENT_TYPE_ID.DataBind();
                    var i = new ListItem("---- Select ----", "");
                    ddl_ELEMENT_TYPE_ID.Items.Insert(0, i);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_ELEMENT_TYPE_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// The DML_Detail.
        /// </summary>
        /// <param name="DML_Type">
        /// The DML_ type.
        /// </param>
        private void DMLDetail(string DML_Type, string CALC_ELEMENT_TYPE_ID, string CALCULATION_VALUE, string EFFECTIVE_START_DATE, string EFFECTIVE_END_DATE)
        {
            // Inserts, updates or deletes one calculation detail row through
            // Sp_DML_HR_CALC_ELIGIBIILTY_DTL. The row is keyed to the page's current business
            // group, link id and element type, and the calculation element, value and dates come
            // from a grid row. Failures only show in the error panel, so OnRowCommand still
            // rebinds the grid afterwards.
            try
            {
                // Both dates go through Global.DMYtoYMD before being sent as DateTime parameters,
                // so the text boxes are expected to hold dates in the form that conversion
                // accepts.
                EFFECTIVE_START_DATE = Global.DMYtoYMD(EFFECTIVE_START_DATE);
                EFFECTIVE_END_DATE = Global.DMYtoYMD(EFFECTIVE_END_DATE);

                obj_db = new Database();
                spParams = new SqlParameter[12];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@ELEMENT_LINK_ID", hid_ELEMENT_LINK_ID.Value.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@ELEMENT_TYPE_ID", ddl_ELEMENT_TYPE_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@CALC_ELEMENT_TYPE_ID", CALC_ELEMENT_TYPE_ID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@CALCULATION_VALUE", CALCULATION_VALUE, "Double", "In");
                // @CALC_TYPE is always "U" for rows saved from this page. Slot 11 is filled out of
                // order, but all twelve slots are set before the call.
                spParams[11] = obj_db.dbParameter("@CALC_TYPE", "U", "String", "In");
                spParams[5] = obj_db.dbParameter("@EFFECTIVE_START_DATE", EFFECTIVE_START_DATE, "DateTime", "In");
                spParams[6] = obj_db.dbParameter("@EFFECTIVE_END_DATE", EFFECTIVE_END_DATE, "DateTime", "In");
                spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");

                // Nothing is returned, and the grid row's new state is seen only after the grid is
                // rebound.
                obj_db.ExecuteSP_NoReturnVal("Sp_DML_HR_CALC_ELIGIBIILTY_DTL", spParams);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message.ToString();
            }
        }

        /// <summary>
        /// The GetElement.
        /// </summary>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        private DataSet GetElement()
        {
            // Returns the user's element types for a grid row dropdown. It returns null after
            // showing the error panel if the query fails. It runs once per data row, so a grid of
            // n rows issues n identical queries.
            try
            {
                obj_db = new Database();

                string tsql = "select ELEMENT_TYPE_ID As [ID] , ELEMENT_NAME As [desc] from PAY_ELEMENT_TYPES where BUSINESS_GROUP_ID in (Select id from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "'))";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(tsql);
                return ds;
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
                return null;
            }

        }

        /// <summary>
        /// The bindDetailGrid.
        /// </summary>
        private void bindDetailGrid()
        {
            // Loads the detail rows for the current link and element type, then appends one empty
            // row so the grid always offers a blank line for adding a calculation. There is no
            // catch here, so a failing query propagates to the caller.
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@ELEMENT_LINK_ID", hid_ELEMENT_LINK_ID.Value, "String", "In");
            spParams[1] = obj_db.dbParameter("@ELEMENT_TYPE_ID", ddl_ELEMENT_TYPE_ID.SelectedValue.ToString(), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_HR_CALC_ELIGIBIILTY_DTL", spParams);
            // The appended row has no values, so its calculation element label is empty.
            // OnRowDataBound leaves that row's dropdown editable, and OnRowCommand treats gAdd on
            // it as an insert.
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            grdObject.DataSource = ds;
            grdObject.DataBind();
        }

        /// <summary>
        /// The get_rpt_name.
        /// </summary>
        private void get_rpt_name()
        {
            // Shows the reporting name of the selected element type in txt_rpt_name, or clears the
            // box when no row matches.
            try
            {
                obj_db = new Database();

                int element_type_id;
                // The placeholder's empty value or any non-numeric value leaves element_type_id at
                // 0, so only a whole number is written into the query.
                int.TryParse(ddl_ELEMENT_TYPE_ID.SelectedValue, out element_type_id);
                string tsql = "select REPORTING_NAME As [RPT_NAME] from PAY_ELEMENT_TYPES where ELEMENT_TYPE_ID = " + element_type_id;
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(tsql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The lower-case "rpt_name" still finds the RPT_NAME alias, because DataTable
                    // column lookup falls back to a case-insensitive match.
                    txt_rpt_name.Text = ds.Tables[0].Rows[0]["rpt_name"].ToString();
                }
                else
                {
                    txt_rpt_name.Text = "";
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        #endregion

        #region GRID

        /// <summary>
        /// For each data row, fills the calculation element dropdown from GetElement and puts a
        /// placeholder with value "0" first. An unselected new row therefore submits "0", not an
        /// empty string.
        /// </summary>
        protected void OnRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_CALC_ELEMENT_TYPE_ID = (e.Row.FindControl("ddl_CALC_ELEMENT_TYPE_ID") as DropDownList);
                ddl_CALC_ELEMENT_TYPE_ID.DataSource = GetElement();
                ddl_CALC_ELEMENT_TYPE_ID.DataTextField = "desc";
                ddl_CALC_ELEMENT_TYPE_ID.DataValueField = "id";
                ddl_CALC_ELEMENT_TYPE_ID.DataBind();
                ddl_CALC_ELEMENT_TYPE_ID.Items.Insert(0, new ListItem("---- Select ----", "0"));

                // A non-empty label means the row already exists. Its element is selected and the
                // dropdown is locked, so the value identifying the row cannot change on update or
                // delete.
                var value = (e.Row.FindControl("lbl_CALC_ELEMENT_TYPE_ID") as Label).Text;
                if (value != "")
                {
                    // The stored id must be among the items GetElement returned. FindByValue
                    // returns null when it is not.
                    ddl_CALC_ELEMENT_TYPE_ID.Items.FindByValue(value).Selected = true;
                    ddl_CALC_ELEMENT_TYPE_ID.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Updates only the reporting name. The detail grid still shows rows for the previous
        /// element type until it is next bound.
        /// </summary>
        protected void ddl_ELEMENT_TYPE_ID_SelectedIndexChanged(object sender, EventArgs e)
        {
            get_rpt_name();
        }

        /// <summary>
        /// Reads the clicked row's controls and sends them to DMLDetail. An empty label means
        /// insert and a filled one means update for "gAdd"; "gDelete" deletes. The grid is rebound
        /// after any command, including unrecognised ones.
        /// </summary>
        protected void OnRowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Expects the command to come from a LinkButton inside a GridViewRow. The row
                // index then finds the same row in grdObject.Rows.
                int rowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                var id = (grdObject.Rows[rowIndex].FindControl("lbl_CALC_ELEMENT_TYPE_ID") as Label).Text.ToString();
                var ddl_CALC_ELEMENT_TYPE_ID = (grdObject.Rows[rowIndex].FindControl("ddl_CALC_ELEMENT_TYPE_ID") as DropDownList).SelectedValue.ToString();
                var txt_CALCULATION_VALUE = (grdObject.Rows[rowIndex].FindControl("txt_CALCULATION_VALUE") as TextBox).Text;
                var txt_EFFECTIVE_START_DATE = (grdObject.Rows[rowIndex].FindControl("txt_EFFECTIVE_START_DATE") as TextBox).Text;
                var txt_EFFECTIVE_END_DATE = (grdObject.Rows[rowIndex].FindControl("txt_EFFECTIVE_END_DATE") as TextBox).Text;

                if (e.CommandName == "gAdd")
                {
                    if (id == "")
                    {
                        DMLDetail("I", ddl_CALC_ELEMENT_TYPE_ID, txt_CALCULATION_VALUE, txt_EFFECTIVE_START_DATE, txt_EFFECTIVE_END_DATE);
                    }
                    else if (id != "")
                    {
                        DMLDetail("U", ddl_CALC_ELEMENT_TYPE_ID, txt_CALCULATION_VALUE, txt_EFFECTIVE_START_DATE, txt_EFFECTIVE_END_DATE);
                    }
                }
                else if (e.CommandName == "gDelete")
                {
                    // The delete sends the row's current values, including the locked element id,
                    // together with the page's link and element type.
                    DMLDetail("D", ddl_CALC_ELEMENT_TYPE_ID, txt_CALCULATION_VALUE, txt_EFFECTIVE_START_DATE, txt_EFFECTIVE_END_DATE);
                }
                bindDetailGrid();

            }
            catch (Exception)
            {
                // Unlike the rest of the page, exceptions here are rethrown instead of being shown
                // in the error panel. Failures inside DMLDetail are still caught there.
                throw;
            }
        }
        #endregion

        #region Repeater

        /// <summary>
        /// Handles only data items; header, footer and separator items have no value controls. It
        /// fills each costing dropdown from the value set named in hid_vs_name, then selects the
        /// stored value that get_add_fields_Cost placed in hid_value.
        /// </summary>
        protected void rpt_cost_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // The list must be bound before the stored value is selected. If the stored value
                // is missing from a filled list, the SelectedValue assignment throws
                // ArgumentOutOfRangeException.
                bind_cost_rpt_dropdoown((DropDownList)e.Item.FindControl("ddl_r_value"), ((HiddenField)e.Item.FindControl("hid_vs_name")).Value.ToString());
                ((DropDownList)e.Item.FindControl("ddl_r_value")).SelectedValue = ((HiddenField)e.Item.FindControl("hid_value")).Value.ToString();
            }
        }

        /// <summary>
        /// Same as the costing handler, but for rpt_bal and its hid_b_vs_name, ddl_br_value and
        /// hid_b_value controls. It also reuses bind_cost_rpt_dropdoown for the list.
        /// </summary>
        protected void rpt_bal_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                bind_cost_rpt_dropdoown((DropDownList)e.Item.FindControl("ddl_br_value"), ((HiddenField)e.Item.FindControl("hid_b_vs_name")).Value.ToString());
                ((DropDownList)e.Item.FindControl("ddl_br_value")).SelectedValue = ((HiddenField)e.Item.FindControl("hid_b_value")).Value.ToString();
            }
        }



        #endregion

    }

}
