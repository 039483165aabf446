/*
 * Drives a page for creating and editing a GL code combination, whose account ID is built from one
 * dropdown per segment. On first load it builds the segment dropdowns from sys_flex_segments. When
 * an encrypted id is in the query string, it fills the header fields, reselects each dropdown from
 * the stored account string and fills the extra-attribute rows. A load button joins the chosen
 * segment values and descriptions with '-' and looks up the account type from the fifth segment.
 * Saving inserts or updates through one stored procedure, choosing by whether hid_acc holds an ID.
 * The shared fields obj_db, spParam and ds are overwritten by every method that queries the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.GL.GL_Code_Combination
{
    public partial class GL_Accounts : System.Web.UI.Page
    {
        /// <summary>
        /// Replaced with a new Database in every method that queries, so no connection state is
        /// carried from one call to the next.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Resized per call: one slot for the single-argument procedures, 116 for the save
        /// procedure in DML.
        /// </summary>
        SqlParameter[] spParam;
        /// <summary>
        /// Holds the last result set fetched. Each method reads Tables[0] right after its own query
        /// fills it, before any other method can overwrite it.
        /// </summary>
        System.Data.DataSet ds;

        /// <summary>
        /// Set from Global.GetSysDate on every request, and used only to prefill the start date on
        /// first load.
        /// </summary>
        DateTime dt;

        /// <summary>
        /// Runs the first-load sequence in a fixed order: build the segment dropdowns, prefill the
        /// start date, then load the stored record, then bind the attribute rows. get depends on
        /// both steps before it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set as an HTML attribute rather than through the ReadOnly property, so the browser
            // blocks typing while the posted value is still loaded back into the control. Both
            // boxes are filled only by code.
            txt_acc.Attributes.Add("readonly", "readonly");
            txt_type.Attributes.Add("readonly", "readonly");
            #region session
            // Either session key missing sends the user to the login page. Response.Redirect ends
            // the request here, so no later code runs without a session.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            #endregion

            // ParseExact throws if the system date is not in yyyy-MM-dd form. That exception is
            // outside any try block in this method.
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

            if (!IsPostBack)
            {
                // Binding rpt_cost here raises ItemDataBound for each segment row, which fills
                // that row's dropdown. The dropdowns must exist before get selects values in them.
                get_add_fields_Cost();
                txt_date_from.Text = dt.ToString("dd-MM-yyyy");
                // Without an id the page opens in insert mode: hid_acc stays empty and the form
                // stays blank except for the start date.
                if (Request.QueryString["id"] != null)
                {
                    // hid_acc keeps the record ID across postbacks. btn_save_Click treats a
                    // non-empty value as an update.
                    hid_acc.Value = Global.Decrypt(Request.QueryString["id"]);
                    // GetAll must run before get, because get splits the txt_acc text that GetAll
                    // loads. GetAll also replaces the default start date when the record is found.
                    GetAll();
                    get();
                }
                // Runs in both modes. With hid_acc empty, get_all_fields queries ID '0', so the
                // attribute rows bind with whatever that lookup returns.
                get_all_fields();
            }
        }

        #region repeter event
        /// <summary>
        /// Only data rows are handled, so header and footer templates, which lack these controls,
        /// are skipped.
        /// </summary>
        protected void rpt_cost_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    // Each row's hidden hid_vs_name holds the value set name, which decides the
                    // list of choices. The next line then selects the row's bound value, which is
                    // always empty from get_add_fields_Cost and so matches the placeholder item.
                    this.bind_cost_rpt_dropdoown(((DropDownList)e.Item.FindControl("ddl_r_value")), ((HiddenField)e.Item.FindControl("hid_vs_name")).Value.ToString()); 
                    ((DropDownList)e.Item.FindControl("ddl_r_value")).SelectedValue = ((HiddenField)e.Item.FindControl("hid_value")).Value.ToString();

                }
            }
            catch (Exception ex)
            {
                // Any failure is shown in the page's error panel instead of breaking the bind, so
                // the rows after the failing one are still processed.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion




        /// <summary>
        /// Rebuilds the account ID, description and type from the current dropdown choices.
        /// </summary>
        protected void btn_rpt_load_Click(object sender, EventArgs e)
        {
            try
            {
                get_rptr_ddl_value();
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }



        
        /// <summary>
        /// Returns the text typed into the add_info row whose hidden hid_field_name equals the
        /// given name. It returns "" when no row matches and null when reading a row throws. DML
        /// calls it once for each ATTRIBUTE1 to ATTRIBUTE10.
        /// </summary>
        private string get_repeater_field_value(string field)
        {
            try
            {
                string str = "";
                // Rows are scanned in order and the first match wins, so a duplicate field name
                // later in the list is never read.
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        str = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return str;
                    }
                }
                return str;
            }
            catch (Exception ex)
            {
                lbl_err_msg.Text = ex.Message;
                // Only the message text is set here. Unlike the other handlers, this one does not
                // make diverrmessage visible.
                return null;
            }
        }

        
        
        #region GetAll
        /// <summary>
        /// Loads the header fields for the record in hid_acc from SP_GETALL_GL_CODE_COMBINATIONS.
        /// Only the first returned row is read.
        /// </summary>
        void GetAll()
        {
            try
            {

                obj_db = new Database();
                spParam = new SqlParameter[1];
                ds = new System.Data.DataSet();
                // Sent as a String here, while DML sends the same ID as Int32.
                spParam[0] = obj_db.dbParameter("@CODE_COMBINATION_ID", hid_acc.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_GL_CODE_COMBINATIONS", spParam);
                // With no matching row the text boxes keep their current values, so the start date
                // keeps the system-date default.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_acc.Text = ds.Tables[0].Rows[0]["ACCOUNT_ID"].ToString();
                    txt_type.Text = ds.Tables[0].Rows[0]["ACCOUNT_TYPE"].ToString();
                    txt_date_from.Text = ds.Tables[0].Rows[0]["START_DATE_ACTIVE"].ToString();
                    txt_date_to.Text = ds.Tables[0].Rows[0]["END_DATE_ACTIVE"].ToString();
                    txt_altrnate_acc.Text = ds.Tables[0].Rows[0]["ALTERNATE_CODE_COMBINATION_ID"].ToString();
                    txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();

                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        #endregion

        /// <summary>
        /// Joins the selected segment values into txt_acc and their display text into txt_desc, in
        /// repeater order, then looks up the account type. For three rows with values 01, 100 and
        /// 5000, txt_acc becomes "01-100-5000".
        /// </summary>
        void get_rptr_ddl_value()
        {
            try
            {

                // Both boxes are cleared first so that repeated clicks rebuild the strings instead
                // of appending to the previous result.
                txt_acc.Text = "";
                txt_desc.Text = "";

                // The first item gets no leading '-', and every later item is prefixed with one. A
                // row left on the placeholder adds an empty part, for example "01--5000".
                for (int i = 0; i < rpt_cost.Items.Count; i++)
                {
                    DropDownList ddl = (DropDownList)rpt_cost.Items[i].FindControl("ddl_r_value");

                    if (i == 0)
                    {

                        txt_acc.Text = txt_acc.Text + ddl.SelectedValue.ToString();
                        // SelectedItem is a ListItem, and its string form is its Text, so the
                        // description gets the display text rather than the value.
                        txt_desc.Text = txt_desc.Text + ddl.SelectedItem;
                    }
                    else if (i > 0)
                    {
                        txt_acc.Text = txt_acc.Text + "-" + ddl.SelectedValue.ToString();
                        txt_desc.Text = txt_desc.Text + "-" + ddl.SelectedItem;
                    }
                }
                // Runs after txt_acc is rebuilt, but reads the dropdown directly instead of
                // parsing the string.
                GetAccountType();

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }



        # region bind_cost_rpt_dropdoown
        /// <summary>
        /// Fills one segment dropdown from SP_BIND_VS_DTL for the given value set, using the "id"
        /// column as the value and "desc" as the text.
        /// </summary>
        private void bind_cost_rpt_dropdoown(DropDownList ddl, string value_set)
        {
            try
            {

                obj_db = new Database();
                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@VS_NAME", value_set, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_VS_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // These column names must match what SP_BIND_VS_DTL returns, or DataBind
                    // throws and the catch shows the error.
                    ddl.DataValueField = "id";
                    ddl.DataTextField = "desc";
                    ddl.DataSource = ds.Tables[0];
                    ddl.DataBind();
                    // The placeholder is added after DataBind so it is not wiped by the bind. Its
                    // empty value lets the OnItemDataBound handler select it for new records.
                    ListItem li_Fun = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, li_Fun);
                }
                else
                {
                    // With no rows the list holds only this item, so any saved non-empty value
                    // cannot be selected in this row.
                    ListItem li_Fun = new ListItem("No Data Found.", "");
                    ddl.Items.Insert(0, li_Fun);
                }
            }
            catch (Exception ex)
            {

                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        # region get_add_fields_Cost
        /// <summary>
        /// Binds rpt_cost to one row per segment of the GL_QUAL_LST flex structure, ordered by
        /// SEG_COLUMN. The repeater's row order decides the segment order used everywhere else on
        /// the page.
        /// </summary>
        private void get_add_fields_Cost()
        {
            try
            {

                obj_db = new Database();
                ds = new System.Data.DataSet();
                // VALUE is returned as an empty literal so each row binds a blank hid_value.
                // Stored selections are applied later by get, not by this bind.
                string sql = "SELECT SEG_PROMPT AS PROMPT,SEG_COLUMN AS COL_NAME, SEG_VALUE_SET,''  AS VALUE,IS_ENABLE,IS_VISIBLE FROM sys_flex_segments AS  S where QUALIFIER_LOOKUP_TYPE='GL_QUAL_LST' order by SEG_COLUMN";
                ds = obj_db.Local_GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_cost.DataSource = ds.Tables[0];
                    rpt_cost.DataBind();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion

        #region value to text at edit
        /// <summary>
        /// Builds the attribute rows for add_info. It reads the column list for
        /// GL_CODE_COMBINATIONS from SP_BIND_ADD_FIELD, then fetches each column's stored value for
        /// the current record one query at a time.
        /// </summary>
        private void get_all_fields()
        {

            try
            {
                string val = "";
                string table = "GL_CODE_COMBINATIONS";
                // Default filter used when no record is loaded.
                string whr = " where CODE_COMBINATION_ID = '0'";
                if (!string.IsNullOrEmpty(hid_acc.Value))
                {
                    // The ID is quote-escaped by sql_text before being placed inside the literal.
                    whr = " where CODE_COMBINATION_ID= '" + sql_text(hid_acc.Value) + "'";
                }

                obj_db = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                // Each returned row must carry col_name and value columns, because the loop below
                // reads one and writes the other.
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParam);

                foreach (DataRow mrow in ds.Tables[0].Rows)
                {
                    // The column name comes straight from the procedure's result and is placed
                    // into the SELECT unescaped.
                    val = "Select " + mrow["col_name"].ToString() + " as col_value from " + table + whr;
                    

                    // One scalar query runs per column. The result is written back into the
                    // DataTable so that the bind below shows it in the row.
                    mrow["value"] = obj_db.ExecuteScalar(val);

                }

                // With no columns returned, add_info keeps whatever it was bound to before, and
                // get_repeater_field_value then finds no rows.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }

            }
            catch (Exception)
            {

                // Unlike the other methods, errors here are rethrown rather than shown, so a
                // failure stops Page_Load.
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Sets txt_type from the lookup meaning of the value chosen in the fifth segment row,
        /// index 4. With fewer than five rows nothing is looked up, and when the lookup finds no
        /// row txt_type keeps its previous text.
        /// </summary>
        void GetAccountType()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();

            for (int i = 0; i < rpt_cost.Items.Count; i++)
            {
                // Only index 4 is queried. The loop exists just to reach that item, and all other
                // rows are skipped.
                if (i == 4)
                {
                    string vs_name = ((DropDownList)rpt_cost.Items[i].FindControl("ddl_r_value")).SelectedValue.ToString();

                    // The value is quote-escaped by sql_text before being embedded. The join maps
                    // the flex value's ACCOUNT_TYPE code to its MEANING text.
                    ds = obj_db.Local_GetDataSet("select l.MEANING as meaning from FND_FLEX_VALUES as v inner join FND_LOOKUP_VALUES as l on l.LOOKUP_CODE=v.ACCOUNT_TYPE where FLEX_VALUE='" + sql_text(vs_name) + "'");
                    // No try block surrounds this method. A failure here propagates to the caller,
                    // get_rptr_ddl_value, whose catch shows it.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        txt_type.Text = ds.Tables[0].Rows[0]["meaning"].ToString();
                    }
                }

            }

        }

        /// <summary>
        /// Reselects each segment dropdown from txt_acc when editing. It splits the account string
        /// on '-' with dbo.Split and assigns the parts by position, so the string's part order must
        /// match the repeater's row order.
        /// </summary>
        void get()
        {
            try
            {
                obj_db = new Database();

                ds = new System.Data.DataSet();
                // The account text is quote-escaped before being embedded in the call to
                // dbo.Split.
                ds = obj_db.Local_GetDataSet("select value from dbo.Split('" + sql_text(txt_acc.Text) + "','-')");
                // Rows[i] throws when the account string has fewer parts than there are segment
                // rows. DropDownList also throws when a part is not among its items. Either error
                // is caught below and shown.
                for (int i = 0; i < rpt_cost.Items.Count; i++)
                {
                    ((DropDownList)rpt_cost.Items[i].FindControl("ddl_r_value")).SelectedValue = ds.Tables[0].Rows[i]["value"].ToString();
                }

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        
        /// <summary>
        /// Sends the whole record to SP_DML_GL_CODE_COMBINATIONS, with dml as "I" for insert or "U"
        /// for update, and stores the returned value in hid_acc. The date boxes are changed in
        /// place, so callers pass them back through Global.YMDtoDMY afterwards.
        /// </summary>
        void DML(string dml)
        {
            // These conversions run before any parameter is built, so the DateTime parameters at
            // slots 41 and 42 receive the converted text.
            txt_date_from.Text = Global.DMYtoYMD(txt_date_from.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
            obj_db = new Database();
            ds = new System.Data.DataSet();
            // The array must hold exactly 116 slots. Slots 110 to 115 are filled out of index
            // order below, but every slot from 0 to 115 is assigned.
            spParam = new SqlParameter[116];
            // On an insert hid_acc is still empty at this point.
            spParam[0] = obj_db.dbParameter("@CODE_COMBINATION_ID", hid_acc.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@CHART_OF_ACCOUNTS_ID", "0", "Int32", "In");
            spParam[2] = obj_db.dbParameter("@ACCOUNT_ID", txt_acc.Text, "String", "In");
            spParam[3] = obj_db.dbParameter("@DETAIL_POSTING_ALLOWED_FLAG", "", "String", "In");
            spParam[4] = obj_db.dbParameter("@DETAIL_BUDGETING_ALLOWED_FLAG", "", "String", "In");
            spParam[5] = obj_db.dbParameter("@ACCOUNT_TYPE", txt_type.Text, "String", "In");
            spParam[6] = obj_db.dbParameter("@ENABLED_FLAG", "", "String", "In");
            spParam[7] = obj_db.dbParameter("@SUMMARY_FLAG", "", "String", "In");
            // All thirty SEGMENT parameters are sent empty. The segment values travel only inside
            // the joined @ACCOUNT_ID string.
            spParam[8] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
            spParam[9] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
            spParam[10] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
            spParam[11] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
            spParam[12] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@SEGMENT11", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@SEGMENT12", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@SEGMENT13", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@SEGMENT14", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@SEGMENT15", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@SEGMENT16", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@SEGMENT17", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@SEGMENT18", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@SEGMENT19", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@SEGMENT20", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@SEGMENT21", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@SEGMENT22", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@SEGMENT23", "", "String", "In");
            spParam[31] = obj_db.dbParameter("@SEGMENT24", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@SEGMENT25", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@SEGMENT26", "", "String", "In");
            spParam[34] = obj_db.dbParameter("@SEGMENT27", "", "String", "In");
            spParam[35] = obj_db.dbParameter("@SEGMENT28", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@SEGMENT29", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@SEGMENT30", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
            spParam[39] = obj_db.dbParameter("@TEMPLATE_ID", "0", "Int32", "In");
            spParam[40] = obj_db.dbParameter("@ALLOCATION_CREATE_FLAG", "0", "String", "In");
            spParam[41] = obj_db.dbParameter("@START_DATE_ACTIVE", txt_date_from.Text, "DateTime", "In");
            spParam[42] = obj_db.dbParameter("@END_DATE_ACTIVE", txt_date_to.Text, "DateTime", "In");
            // Each attribute value comes from the add_info row whose field name matches. A row
            // that is absent sends "".
            spParam[43] = obj_db.dbParameter("@ATTRIBUTE1", get_repeater_field_value("ATTRIBUTE1"), "String", "In");
            spParam[44] = obj_db.dbParameter("@ATTRIBUTE2", get_repeater_field_value("ATTRIBUTE2"), "String", "In");
            spParam[45] = obj_db.dbParameter("@ATTRIBUTE3", get_repeater_field_value("ATTRIBUTE3"), "String", "In");
            spParam[46] = obj_db.dbParameter("@ATTRIBUTE4", get_repeater_field_value("ATTRIBUTE4"), "String", "In");
            spParam[47] = obj_db.dbParameter("@ATTRIBUTE5", get_repeater_field_value("ATTRIBUTE5"), "String", "In");
            spParam[48] = obj_db.dbParameter("@ATTRIBUTE6", get_repeater_field_value("ATTRIBUTE6"), "String", "In");
            spParam[49] = obj_db.dbParameter("@ATTRIBUTE7", get_repeater_field_value("ATTRIBUTE7"), "String", "In");
            spParam[50] = obj_db.dbParameter("@ATTRIBUTE8", get_repeater_field_value("ATTRIBUTE8"), "String", "In");
            spParam[51] = obj_db.dbParameter("@ATTRIBUTE9", get_repeater_field_value("ATTRIBUTE9"), "String", "In");
            spParam[52] = obj_db.dbParameter("@ATTRIBUTE10", get_repeater_field_value("ATTRIBUTE10"), "String", "In");
            spParam[53] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE1", "", "String", "In");
            spParam[55] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE2", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE3", "", "String", "In");
            spParam[57] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE4", "", "String", "In");
            spParam[58] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE5", "", "String", "In");
            spParam[59] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE6", "", "String", "In");
            spParam[60] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE7", "", "String", "In");
            spParam[61] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE8", "", "String", "In");
            spParam[62] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE9", "", "String", "In");
            spParam[63] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE10", "", "String", "In");
            spParam[64] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE11", "", "String", "In");
            spParam[65] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE12", "", "String", "In");
            spParam[66] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE13", "", "String", "In");
            spParam[67] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE14", "", "String", "In");
            spParam[68] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE15", "", "String", "In");
            spParam[69] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE16", "", "String", "In");
            spParam[70] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE17", "", "String", "In");
            spParam[71] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE18", "", "String", "In");
            spParam[72] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE19", "", "String", "In");
            spParam[73] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE20", "", "String", "In");
            spParam[74] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE21", "", "String", "In");
            spParam[75] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE22", "", "String", "In");
            spParam[76] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE23", "", "String", "In");
            spParam[77] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE24", "", "String", "In");
            spParam[78] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE25", "", "String", "In");
            spParam[79] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE26", "", "String", "In");
            spParam[80] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE27", "", "String", "In");
            spParam[81] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE28", "", "String", "In");
            spParam[82] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE29", "", "String", "In");
            spParam[83] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE30", "", "String", "In");
            spParam[84] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE31", "", "String", "In");
            spParam[85] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE32", "", "String", "In");
            spParam[86] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE33", "", "String", "In");
            spParam[87] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE34", "", "String", "In");
            spParam[88] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE35", "", "String", "In");
            spParam[89] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE36", "", "String", "In");
            spParam[90] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE37", "", "String", "In");
            spParam[91] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE38", "", "String", "In");
            spParam[92] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE39", "", "String", "In");
            spParam[93] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE40", "", "String", "In");
            spParam[94] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE41", "", "String", "In");
            spParam[95] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE42", "", "String", "In");
            spParam[96] = obj_db.dbParameter("@REFERENCE1", "", "String", "In");
            spParam[97] = obj_db.dbParameter("@REFERENCE2", "", "String", "In");
            spParam[98] = obj_db.dbParameter("@REFERENCE3", "", "String", "In");
            spParam[99] = obj_db.dbParameter("@REFERENCE4", "", "String", "In");
            spParam[100] = obj_db.dbParameter("@REFERENCE5", "", "String", "In");
            spParam[101] = obj_db.dbParameter("@JGZZ_RECON_FLAG", "", "String", "In");
            spParam[102] = obj_db.dbParameter("@JGZZ_RECON_CONTEXT", "", "String", "In");
            spParam[103] = obj_db.dbParameter("@PRESERVE_FLAG", "", "String", "In");
            spParam[104] = obj_db.dbParameter("@REFRESH_FLAG", "", "String", "In");
            spParam[105] = obj_db.dbParameter("@IGI_BALANCED_BUDGET_FLAG", "", "String", "In");
            spParam[106] = obj_db.dbParameter("@COMPANY_COST_CENTER_ORG_ID", "0", "Int32", "In");
            spParam[107] = obj_db.dbParameter("@REVALUATION_ID", "0", "Int32", "In");
            spParam[108] = obj_db.dbParameter("@LEDGER_SEGMENT", "", "String", "In");
            spParam[109] = obj_db.dbParameter("@LEDGER_TYPE_CODE", "", "String", "In");
            // Both creator and updater are the session user on every call, for inserts and updates
            // alike.
            spParam[113] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[114] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[115] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            // Sent as Double, the only parameter of that type.
            spParam[110] = obj_db.dbParameter("@ALTERNATE_CODE_COMBINATION_ID", txt_altrnate_acc.Text, "Double", "In");
            spParam[111] = obj_db.dbParameter("@DML_TYPE", dml, "String", "In");
            // The output slot's index, 112, is passed to ExecuteSP_GetReturnStringVal below, so
            // the two must stay in step if parameters are reordered.
            spParam[112] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");




            // Storing the returned value in hid_acc after an insert makes the next save on the
            // same page take the update branch.
            hid_acc.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_CODE_COMBINATIONS", spParam, 112);


        }




        # region button_event
        /// <summary>
        /// Opens the shared list-of-values popup. The query result goes into Session["lov_ds"] and
        /// a map of target controls into Session["lov_rtn_info"], and the popup reads both by the
        /// key names passed in its URL.
        /// </summary>
        protected void btn_lov_parent_acc_Click(object sender, EventArgs e)        // find click event
        {
            try
            {
                obj_db = new Database();
                // The set ID comes from the same encrypted query-string id that names the record
                // in Page_Load. Only rows with SUMMARY_FLAG 'Y' are listed.
                string sql = "select flex_value as Value ,description as Description from FND_FLEX_VALUES where SUMMARY_FLAG='Y' and FLEX_VALUE_SET_ID='" + sql_text(Global.Decrypt(Request.QueryString["id"])) + "'";
                ds = new System.Data.DataSet();
                ds = obj_db.Local_GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The map is keyed by the client ID of each page control, with the result
                    // column position to copy into it: column 1, Value, goes to hid_acc and column
                    // 2, Description, to txt_acc.
                    Dictionary<string, int> rtn_info = new Dictionary<string, int>();  // key- lov id, value- page control id (rtn_value)
                    rtn_info.Add(hid_acc.ClientID, 1);
                    rtn_info.Add(txt_acc.ClientID, 2);

                    // A DataSet can hold several tables, and the popup gets all of them through
                    // the session.
                    Session["lov_ds"] = ds;                                            // passing multiple table value

                    Session["lov_rtn_info"] = rtn_info;



                }
                else
                {
                    // With no rows, only the empty DataSet is stored, and Session["lov_rtn_info"]
                    // keeps whatever an earlier call left in it.
                    Session["lov_ds"] = ds;
                }

                string url = "/Lov/lov.aspx";
                // The script opens the popup in a window named popup_window, so a second click
                // reuses that window instead of opening another.
                string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
                Response.Write("<script language=javascript>" + s + "</script>");


            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }







        #endregion


        #region save
        /// <summary>
        /// Chooses insert or update by whether hid_acc holds an ID. A new record is inserted only
        /// after checking that no row has the same account_id.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // Empty hid_acc means a new record. The duplicate check below compares the full
                // joined account string.
                if (hid_acc.Value == "")
                {
                    obj_db = new Database();
                    ds = new System.Data.DataSet();
                    // The account text is quote-escaped before being embedded in the duplicate
                    // check.
                    ds = obj_db.Local_GetDataSet("select account_id  from gl_code_combinations where account_id='" + sql_text(txt_acc.Text) + "'");
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = "Account ID can not be Duplicated...";
                    }
                    else
                    {
                        // On success hid_acc holds the value returned by the procedure, so saving
                        // again on this page updates instead of inserting.
                        DML("I");

                        diverrmessage.Visible = false;
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                        // Reverses the in-place date conversion done by DML, so the boxes show the
                        // format the user entered. If DML throws, the catch runs instead and this
                        // reversal is skipped.
                        txt_date_from.Text = Global.YMDtoDMY(txt_date_from.Text);
                        txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
                    }
                }
                else if (hid_acc.Value != "")
                {
                    // Updates run without the duplicate check, so changing the segments of an
                    // existing record is not compared against other rows.
                    DML("U");

                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                    txt_date_from.Text = Global.YMDtoDMY(txt_date_from.Text);
                    txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;

            }
        }

        #endregion

        #region cancel
        /// <summary>
        /// Leaves the form for the index page, and no unsaved input is kept.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("GL_Accounts_Index.aspx");
        }
        #endregion

        #region clear
        /// <summary>
        /// Reloads the page without a query string, which brings it up in insert mode with an empty
        /// hid_acc.
        /// </summary>
        protected void btn_clear_Click(object sender, EventArgs e)
        {
            Response.Redirect("GL_Accounts.aspx");
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal. Null
        /// becomes "". For example, O'Brien becomes O''Brien.
        /// </summary>
        private static string sql_text(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
