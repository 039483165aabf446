/*
 * Imports overtime hours from an uploaded spreadsheet and records them as pay element entries.
 * Upload saves the file under ~/MyFolder with an .xls extension, reads every sheet through the Jet
 * OLE DB provider and shows the rows in grd. The user picks an element through a pop-up list,
 * which fills the hidden element and link ids, and enters a date range. Save walks the checked
 * rows, multiplies each row's hours by the rate found for its assignment, inserts an element
 * entry, and then inserts one value row for each input value of that element. The Element_Entry_ID
 * and ds fields carry results from one step to the next within a single request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;
using System.IO;

namespace HRMS.HR.OverTimeRate_Setup
{
    public partial class UploadAtt : System.Web.UI.Page
    {
        /// <summary>
        /// Every method that uses obj_db replaces it with a new Database first.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        /// <summary>
        /// ds is shared: get_add_fields_Input_Values leaves the input-value rows in it and
        /// DML_Element reads them right afterwards, so no other query may reassign ds between those
        /// two calls.
        /// </summary>
        DataSet ds;
        DateTime dt;
        /// <summary>
        /// This starts empty on every request because each request gets a new page instance;
        /// DML_Element sets it, and the value methods read it.
        /// </summary>
        string Element_Entry_ID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

            }
        }
        public DataSet GetExcelData(string filepath, Boolean hasHeaders)
        {
            string sheetName = string.Empty;
            // The workbook at filepath is opened as a data source whose tables are its sheets.
            string connectionString = "Provider=" + "Microsoft.Jet.OLEDB.4.0" + ";Data Source=" + filepath + ";Extended Properties=\"" + "Excel 8.0;IMEX=0" + "\"";
            DataSet data = new DataSet();
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                // The restriction array keeps only schema rows whose type is TABLE; each row's
                // TABLE_NAME becomes one query.
                var schemaTable = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                foreach (DataRow row in schemaTable.Rows)
                {
                    string sheet = row["TABLE_NAME"].ToString();
                    // Names ending in an underscore are skipped; every other entry becomes a
                    // DataTable named after it.
                    if (!sheet.EndsWith("_"))
                    {
                        try
                        {
                            OleDbCommand cmd = new OleDbCommand(@"SELECT * FROM [" + sheet + "]", conn);
                            cmd.CommandType = CommandType.Text;
                            DataTable outputTable = new DataTable(sheet);
                            // The table is added before Fill, so if the read throws, the catch
                            // leaves an empty table of that name in the set and the loop moves on
                            // to the next entry.
                            data.Tables.Add(outputTable);
                            new OleDbDataAdapter(cmd).Fill(outputTable);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            // Every sheet's table is returned, and the grid binds to the first one because no
            // DataMember is set.
            return data;
        }
        protected void btn_upld_Click(object sender, EventArgs e)
        {
            // FileName is empty when no file was chosen, and then nothing is saved or bound.
            if (FileUpload1.FileName.ToString() != string.Empty)
            {
                // GetFileName drops any client-side folder part and ChangeExtension forces .xls,
                // so 'hours.xlsx' is saved as 'hours.xls' in ~/MyFolder and replaces any earlier
                // file of that name.
                string path = Server.MapPath("~/MyFolder/" + Path.ChangeExtension(Path.GetFileName(FileUpload1.PostedFile.FileName), ".xls"));
                FileUpload1.SaveAs(path);
                // btn_save_Click later reads cell 1 as the assignment id and cell 3 as the hours,
                // next to a 'chk' checkbox in cell 0, so the sheet's columns must land in those
                // positions.
                grd.DataSource = GetExcelData(path, true);
                grd.DataBind();
            }
        }
        void get_add_fields_Input_Values(string element_type_id)
        {
            try
            {
                string q = "";
                string table_name = "PAY_ELEMENT_ENTRY_VALUES";
                // Only values effective on the system date are selected; an open end date counts
                // as 100 years from now.
                string where = "  WHERE ELEMENT_ENTRY_ID = '" + Element_Entry_ID + "'  AND '" + Global.GetSysDate() + "' BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";
                obj_db = new Database();
                spParams = new SqlParameter[3];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", element_type_id, "String", "In");
                spParams[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                // This fetches the input values defined for the element type; each returned row
                // must have INPUT_VALUE_ID and a writable value column.
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_INPUT_VALUES", spParams);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    q = "SELECT SCREEN_ENTRY_VALUE as col_value FROM " + table_name + where + " AND INPUT_VALUE_ID = '" + dr["INPUT_VALUE_ID"].ToString() + "'";
                    // Each row's value is set to the stored SCREEN_ENTRY_VALUE for the current
                    // entry and that input value.
                    dr["value"] = obj_db.ExecuteScalar(q);
                }
            }
            catch (Exception EX) { }
        }
        void DML_Element(string DML_Type, string assignment_ids,string ScreenValue)
        {
            try
            {
                obj_db = new Database();
                // The 54 parameters are in a fixed order; @POUT is at index 52, the same number
                // passed to ExecuteSP_GetReturnStringVal below.
                spParams = new SqlParameter[54];
                ds = new DataSet();
                // On insert Element_Entry_ID is still the empty string it had when the page was
                // created.
                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_dt_frm.Text, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_dt_to.Text, "DateTime", "In");
                // DBNull.Value.ToString() is an empty string, so these optional columns go in as
                // empty values, like the ATTRIBUTE and SEGMENT ones.
                spParams[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ASSIGNMENT_ID", assignment_ids, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@UPDATING_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ELEMENT_LINK_ID", hid_elem_lnk_id.Value, "Int32", "In");
                spParams[7] = obj_db.dbParameter("@ORIGINAL_ENTRY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@CREATOR_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@ENTRY_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[10] = obj_db.dbParameter("@COMMENT_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@CREATOR_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@REASON", DBNull.Value.ToString(), "String", "In");
                spParams[13] = obj_db.dbParameter("@TARGET_ENTRY_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@SOURCE_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParams[16] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParams[17] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParams[18] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParams[19] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParams[20] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
                spParams[21] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
                spParams[22] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
                spParams[23] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
                spParams[24] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
                spParams[25] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
                spParams[26] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
                spParams[27] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
                spParams[28] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
                spParams[29] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
                spParams[30] = obj_db.dbParameter("@balance_account", "", "String", "In");
                spParams[31] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[32] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[33] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[34] = obj_db.dbParameter("@SUBPRIORITY", DBNull.Value.ToString(), "Int32", "In");
                spParams[35] = obj_db.dbParameter("@PERSONAL_PAYMENT_METHOD_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[36] = obj_db.dbParameter("@DATE_EARNED", DBNull.Value.ToString(), "DateTime", "In");
                spParams[37] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", DBNull.Value.ToString(), "Int32", "In");
                spParams[38] = obj_db.dbParameter("@BALANCE_ADJ_COST_FLAG", DBNull.Value.ToString(), "String", "In");
                spParams[39] = obj_db.dbParameter("@SOURCE_ASG_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[40] = obj_db.dbParameter("@SOURCE_LINK_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[41] = obj_db.dbParameter("@SOURCE_TRIGGER_ENTRY", DBNull.Value.ToString(), "Int32", "In");
                spParams[42] = obj_db.dbParameter("@SOURCE_PERIOD", DBNull.Value.ToString(), "Int32", "In");
                spParams[43] = obj_db.dbParameter("@SOURCE_RUN_TYPE", DBNull.Value.ToString(), "Int32", "In");
                spParams[44] = obj_db.dbParameter("@UPDATING_ACTION_TYPE", DBNull.Value.ToString(), "String", "In");
                spParams[45] = obj_db.dbParameter("@SOURCE_START_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParams[46] = obj_db.dbParameter("@SOURCE_END_DATE", DBNull.Value.ToString(), "DateTime", "In");
                spParams[47] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_elem_id.Value, "Int32", "In");
                spParams[48] = obj_db.dbParameter("@ALL_ENTRY_VALUES_NULL", DBNull.Value.ToString(), "String", "In");
                spParams[49] = obj_db.dbParameter("@LABEL_IDENTIFIER", DBNull.Value.ToString(), "String", "In");
                spParams[50] = obj_db.dbParameter("@PREV_UPD_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
                spParams[51] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[52] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[53] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

                // The returned id becomes Element_Entry_ID, which DML_Input_Values then sends with
                // each value row.
                Element_Entry_ID = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRIES", spParams, 52);
                // Value rows are added only after an insert that returned an id.
                if (DML_Type == "I" && Element_Entry_ID != "")
                {
                    // This reloads ds with the element's input values, and the loop below depends
                    // on it having run.
                    get_add_fields_Input_Values(hid_elem_id.Value);
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        DML_Input_Values("I", "0", dr["INPUT_VALUE_ID"].ToString(), txt_dt_frm.Text, txt_dt_to.Text, ScreenValue);
                        // Only the first input value receives the amount; clearing ScreenValue
                        // gives the rest an empty value. With three input values and an amount of
                        // 1200, the rows get '1200', '' and ''.
                        ScreenValue = "";
                    }
                }
            }
            catch (Exception) { throw; }
        }
        /// <summary>
        /// Inserts or changes one value of the current element entry. Callers pass '0' as
        /// ELEMENT_ENTRY_VALUE_ID on insert, and the entry id comes from the Element_Entry_ID
        /// field, not from a parameter.
        /// </summary>
        void DML_Input_Values(string DML_Type, string ELEMENT_ENTRY_VALUE_ID, string INPUT_VALUE_ID, string period_start_date, string period_end_date, string SCREEN_ENTRY_VALUE)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[9];
                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_VALUE_ID", ELEMENT_ENTRY_VALUE_ID, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", period_start_date, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", period_end_date, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@INPUT_VALUE_ID", INPUT_VALUE_ID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", Element_Entry_ID, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@SCREEN_ENTRY_VALUE", SCREEN_ENTRY_VALUE, "String", "In");
                spParams[6] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[8] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

                // The value read back from @POUT at index 7 is not used.
                obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRY_VALUES", spParams, 7);
            }
            catch (Exception) { throw; }
        }
        public string OvertimeValue(string assignment_id)
        {
            int assignmentId;
            // A non-numeric id returns empty, which btn_save_Click treats as no rate and skips the
            // row; after parsing, only the integer's digits go into the query text.
            if (!int.TryParse(assignment_id, out assignmentId))
                return "";
            obj_db = new Database();
            ds = new DataSet();
            // This finds the rate for the group tied to the assignment record effective today; an
            // open end date counts as today.
            ds = obj_db.Local_GetDataSet("select RATE from VALVIVEL_HR_OVERTIME_RATE_ST where GROUP_ID=(select GROUP_ID from PER_ALL_ASSIGNMENTS as a where ASSIGNMENT_ID=" + assignmentId + " and GETDATE() between a.EFFECTIVE_START_DATE and ISNULL(a.EFFECTIVE_END_DATE,GETDATE()) and a.PEOPLE_GROUP_ID=GROUP_ID)");
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first matching rate is used.
                return ds.Tables[0].Rows[0]["RATE"].ToString();
            }
            else
                return "";
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
            foreach (GridViewRow row in grd.Rows)
            {
                // Cell 0 must hold a CheckBox with the id chk, and unchecked rows are skipped.
                CheckBox chkdRow = ((row.Cells[0].FindControl("chk")) as CheckBox);
                if (chkdRow.Checked)
                {
                    
                    // Grid cells render empty values as &nbsp;, which HtmlDecode turns into a
                    // non-breaking space that Trim removes, so a blank cell becomes an empty
                    // string.
                    string assig_id = HttpUtility.HtmlDecode(row.Cells[1].Text).Trim();
                    string val = HttpUtility.HtmlDecode(row.Cells[3].Text).Trim();
                    double hours;
                    // Rows with no id, with non-numeric hours, or with zero or negative hours are
                    // skipped.
                    if (assig_id != "" && double.TryParse(val, out hours) && hours > 0)
                    {
                        string t = OvertimeValue(assig_id);
                        if (t == "") continue;
                        // For example, 8 hours at a rate of '150' gives 1200, which is sent as
                        // text formatted by the current culture.
                        double amt = hours * Convert.ToDouble(t);
                        // Each row gets its own element entry; an exception stops the loop, and
                        // rows saved before it stay saved.
                        DML_Element("I",assig_id,amt.ToString());
                    }
                }
            }
            }
            catch (Exception ex)
            {
                // JavaScriptStringEncode escapes quotes and line breaks in the message so the
                // alert script stays well formed.
                ClientScript.RegisterStartupScript(GetType(), "save_error", "alert('" + HttpUtility.JavaScriptStringEncode("Application Error :" + ex.Message) + "');", true);
            }
        }

        protected void btn_lov_elem_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();
            // This lists element types joined to their links, limited to those whose effective
            // dates cover today; an open end date counts as today.
            string query = @"select t.ELEMENT_TYPE_ID as ID,ELEMENT_NAME as [Element Name],l.ELEMENT_LINK_ID from PAY_ELEMENT_TYPES as t
                            inner join PAY_ELEMENT_LINKS as l on l.ELEMENT_TYPE_ID=t.ELEMENT_TYPE_ID
                            where GETDATE() between EFFECTIVE_START_DATE  and isnull(EFFECTIVE_END_DATE,GETDATE())";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(query);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtnprop = new Dictionary<string, int>();
                Dictionary<string, int> hiddenprop = new Dictionary<string, int>();
                // Each entry pairs a target control's client id with a column position counted
                // from 1 in the select's order: 1 is ID, 2 is Element Name, 3 is ELEMENT_LINK_ID.
                rtnprop.Add(hid_elem_id.ClientID, 1);
                rtnprop.Add(txt_elem_name.ClientID, 2);
                rtnprop.Add(hid_elem_lnk_id.ClientID, 3);
                // ELEMENT_LINK_ID is listed here at position 3, the same column that fills the
                // hidden link id.
                hiddenprop.Add("ELEMENT_LINK_ID", 3);
                // The popup finds this data through these session keys, whose names are passed in
                // its query string.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtnprop;
                Session["lov_rtn_hinfo"] = hiddenprop;
            }
            string url = "/Lov/lov.aspx";
            // The window opens whether or not rows were found; when none were, the session keys
            // still hold whatever an earlier call stored.
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo" + "', 'popup_window', 'width=700,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
    }
}
