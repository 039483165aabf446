/*
 * Maintains one payroll element entry for an employee assignment. It loads an existing entry or
 * shows a blank form, lets the user pick an element from a popup list, and saves the entry header,
 * its descriptive attributes, its cost segments and its per-input screen values through stored
 * procedures. Page_Load decrypts the query-string ids and keeps the assignment id in view state.
 * When an entry id is given, Page_Load fills the form through get_all before the attribute and
 * cost repeaters are bound. Saving runs DML, which writes the header, takes the entry id from the
 * procedure's output and then writes input values through DML_Input_Values. All helpers share and
 * overwrite the obj_db, ds and spParams fields, so no caller may rely on them after calling
 * another helper.
 */
namespace HRMS
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data.SqlClient;
    using System.Globalization;

    public partial class PAY_ELEMENT_ENTRIES : System.Web.UI.Page
     {
        /// <summary>
        /// Every helper replaces this with a new Database, and some set it to null when done, so a
        /// caller must not use it after calling another helper.
        /// </summary>
        Database obj_db = new Database();
        
        /// <summary>
        /// Like obj_db, these two are rebuilt by each helper call, and the parameter array size
        /// must match the procedure being called.
        /// </summary>
        SqlParameter[] spParams;
        DataSet ds;
        /// <summary>
        /// Today's system date, parsed on every request including postbacks, so btn_update_Click
        /// can stamp it as the end date.
        /// </summary>
        DateTime dt;
        string PageName = "PAY_ELEMENT_ENTRIES.aspx";
        /// <summary>
        /// Filled by GetAccrualRate and read only by DML's insert path; a new page instance serves
        /// each request, so it starts empty every time.
        /// </summary>
        string AnnualRate = "";

        /// <summary>
        /// Checks the session and parses the system date on every request, but everything else runs
        /// only on the first load. Any exception is shown in the error panel instead of
        /// propagating.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // If either session key is missing, the user is sent to the login page.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                 
				// Global.GetSysDate must return exactly the yyyy-MM-dd shape here; any other shape
				// makes ParseExact throw into the catch below.
				dt = DateTime.ParseExact (Global.GetSysDate(),"yyyy-MM-dd",System.Globalization.CultureInfo.InvariantCulture);
                if (!IsPostBack)
                {
                    obj_db = new Database();
                    ds = new DataSet();
                    
                    // The balance account list is bound only on the first load and is not rebound
                    // on postback.
                    bind_balance_account();
                    // A new entry starts with the input-value button disabled and the
                    // save-input-values button shown; get_all reverses both once a stored entry is
                    // found.
                    btn_input_value.Disabled = true;
                    show_hide_modal_btn(false);

                    string AshPageName = "Index_Element_Entry.aspx";
                    // The query-string values are still encrypted here and are only escaped for
                    // the JavaScript string. a_id, prl_id, p_id and bg_id must all be present, or
                    // the ToString calls below throw into the catch.
                    string ppl_PageName = "PER_ALL_PEOPLE.aspx?id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["p_id"]);
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + AshPageName + "?a_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["a_id"].ToString()) + "&prl_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["prl_id"].ToString()) + "&p_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["p_id"].ToString()) + "&bg_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["bg_id"].ToString()) + "'");
                    ppl.Attributes.Add("onclick", "return document.location.href='" + ppl_PageName + "'");
                    ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");
                    assgn_url.Attributes.Add("onclick", "return document.location.href='PER_ALL_ASSIGNMENTS.aspx?p_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["p_id"].ToString()) + "&a_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["a_id"].ToString()) + "&bg_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["bg_id"].ToString()) + "'");


                    if (Request.QueryString["a_id"] != null)
                    {
                        // The decrypted assignment id is kept in view state because postbacks
                        // (DML, get_all and the element popup) read it from there rather than from
                        // the query string.
                        this.ViewState["a_id"] = Global.Decrypt(Request.QueryString["a_id"].ToString());
                        // Finds the payroll period whose name is the month name followed by the
                        // year of Global.sysdate, for the decrypted payroll id. ToIdLiteral throws
                        // when prl_id does not decrypt to an integer.
                        ds = obj_db.Local_GetDataSet("select convert(varchar(10),p.START_DATE,105) As START_DATE,convert(varchar(10),p.END_DATE,105) As END_DATE,(SELECT DATENAME(month,'" + Global.sysdate + "')+' '+DATENAME(YEAR, '" + Global.sysdate + "')as a) AS 'MonthName' from PER_TIME_PERIODS as p inner join PER_ALL_ASSIGNMENTS as a on a.PAYROLL_ID=p.PAYROLL_ID where p.PERIOD_NAME =(SELECT DATENAME(month,'" + Global.sysdate + "')+' '+DATENAME(YEAR, '" + Global.sysdate + "'))  and a.PAYROLL_ID=" + ToIdLiteral(Global.Decrypt(Request.QueryString["prl_id"].ToString())));
                        // With no matching period, the period name and start date stay empty.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
							txt_period_name.Text = ds.Tables[0].Rows[0]["MonthName"].ToString();
							txt_EFFECTIVE_START_DATE.Text = ds.Tables[0].Rows[0]["START_DATE"].ToString();
                        }
                    }

                    if (Request.QueryString["id"] != null)
                    {
                        // The decrypted entry id puts the page into edit mode. get_all must run
                        // before the two binders below, because they read this hidden field to
                        // choose which entry row to show.
                        hid_ELEMENT_ENTRY_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }

                    // Without an entry id, both binders look up ELEMENT_ENTRY_ID '0'.
                    get_add_fields();
                    get_add_fields_Cost();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Runs for each cost-segment row while rpt_cost is bound; header and footer items are
        /// skipped. The dropdown is filled from the value set named in hid_vs_name first, and only
        /// then is the stored segment value selected, because SelectedValue can only pick an item
        /// already in the list. An empty stored value matches the inserted placeholder item.
        /// </summary>
        protected void rpt_cost_OnItemDataBound(Object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item ||
                  e.Item.ItemType == ListItemType.AlternatingItem))
            {
                bind_cost_rpt_dropdoown((DropDownList)e.Item.FindControl("ddl_r_value"), ((HiddenField)e.Item.FindControl("hid_vs_name")).Value.ToString());
                ((DropDownList)e.Item.FindControl("ddl_r_value")).SelectedValue = ((HiddenField)e.Item.FindControl("hid_value")).Value.ToString();
            }
        }

        /// <summary>
        /// An empty hidden entry id means the form has never been saved, so the header is inserted;
        /// otherwise it is updated. DML stores the returned id in the hidden field, so a second
        /// click on the same page updates instead of inserting again.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(hid_ELEMENT_ENTRY_ID.Value))
                {
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_ELEMENT_ENTRY_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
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
        /// Builds the element list for the popup from two sources joined by UNION. The first is the
        /// links whose eight criteria columns match the values in the el_cri session dictionary;
        /// the second is the elements returned by FN_GET_ELEMENT_ALL for the current assignment.
        /// Both must return the same four columns in the same order, and UNION drops rows that
        /// appear in both.
        /// </summary>
        protected void btn_lov_Element_Type_Click(object sender, System.EventArgs e)
        {
            Dictionary<String, String> tbl_criteria = (Dictionary<String, String>)(Session["el_cri"]);
            obj_db = new Database();
            
            String str = "SELECT ELEMENT_TYPE_ID ";
            str += ", (SELECT ELEMENT_NAME FROM PAY_ELEMENT_TYPES WHERE ELEMENT_TYPE_ID = L.ELEMENT_TYPE_ID) AS [ELEMENT_TYPE_NAME] ";
            str += ", ELEMENT_LINK_ID ";
            str += ", (SELECT CASE PROCESSING_TYPE WHEN 'N' THEN 'Nonrecurring' WHEN 'R' THEN 'Recurring' END  FROM PAY_ELEMENT_TYPES WHERE  ELEMENT_TYPE_ID = L.ELEMENT_TYPE_ID) As [PROCESSING_TYPE] ";
            str += " FROM PAY_ELEMENT_LINKS AS L ";
            // Each criterion is compared with LIKE, so a value holding a wildcard such as %
            // matches any link, and a NULL column is compared as 0. The dictionary must hold all
            // eight keys or the lookup throws.
            str = str + " WHERE ISNULL(L.ORGANIZATION_ID,0) LIKE '" + tbl_criteria["ORGANIZATION_ID"].ToString().Replace("'", "''") + "' ";
            str = str + " AND   ISNULL(L.PEOPLE_GROUP_ID,0) LIKE '" + tbl_criteria["PEOPLE_GROUP_ID"].ToString().Replace("'", "''") + "' ";
            str = str + " AND   ISNULL(L.JOB_ID,0)          LIKE '" + tbl_criteria["JOB_ID"].ToString().Replace("'", "''") + "' ";
            str = str + " AND   ISNULL(L.POSITION_ID,0)     LIKE '" + tbl_criteria["POSITION_ID"].ToString().Replace("'", "''") + "' ";
            str = str + " AND   ISNULL(L.GRADE_ID,0)        LIKE '" + tbl_criteria["GRADE_ID"].ToString().Replace("'", "''") + "' ";
            str = str + " AND   ISNULL(L.PAYROLL_ID,0)      LIKE '" + tbl_criteria["PAYROLL_ID"].ToString().Replace("'", "''") + "' ";
            str = str + " AND   ISNULL(L.LOCATION_ID,0)     LIKE '" + tbl_criteria["LOCATION_ID"].ToString().Replace("'", "''") + "'  ";
            str = str + " AND   ISNULL(L.EMPLOYMENT_CATEGORY,0)     LIKE '" + tbl_criteria["EMPLOYMENT_CATEGORY"].ToString().Replace("'", "''") + "'  ";
            str = str + " union ";
            // Reads the assignment id from view state, so Page_Load must have stored it on the
            // first visit.
            str = str + " SELECT * FROM dbo.FN_GET_ELEMENT_ALL(" + ToIdLiteral(this.ViewState["a_id"].ToString()) + ") ";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(str);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<String, int> lov_return_info = new Dictionary<String, int>();
                Dictionary<String, int> lov_return_hinfo = new Dictionary<String, int>();

                // Maps each target control's client id to a 1-based column of the result: type id,
                // name, link id, processing type.
                lov_return_info.Add(hid_ELEMENT_TYPE_ID.ClientID, 1);
                lov_return_info.Add(txt_ELEMENT_TYPE_Name.ClientID, 2);
                lov_return_info.Add(hid_ELEMENT_LINK_ID.ClientID, 3);
                lov_return_info.Add(txt_processing_type.ClientID, 4);

                lov_return_hinfo.Add("ELEMENT_LINK_ID", 3);

                // The popup page gets only the session key names in its URL and reads the data set
                // and both maps from the session. With no rows these keys keep whatever they held
                // before, and the popup still opens.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = lov_return_info;
                Session["lov_rtn_hinfo"] = lov_return_hinfo;

            }
            String s_lov_page_path = "/Lov/lov.aspx";
            String script = "window.open('" + s_lov_page_path + "?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + script + "</script>");

        }

        /// <summary>
        /// Saves only the input values of an entry that is already saved. The two date boxes go
        /// through Global.DMYtoYMD for the procedure and are restored in finally, so the user keeps
        /// seeing the original text even when a save throws.
        /// </summary>
        protected void btn_save_inputvalues_Click(object sender, System.EventArgs e)
        {
            string start_date = txt_EFFECTIVE_START_DATE.Text;
            string end_date = txt_EFFECTIVE_END_DATE.Text;
            try
            {
                txt_EFFECTIVE_START_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_END_DATE.Text);


                for (int i = 0; i < rpt_inputEntries.Items.Count; i++)
                {
                    string ELEMENT_ENTRY_VALUE_ID = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_ELEMENT_ENTRY_VALUE_ID")).Value.ToString();
                    string INPUT_VALUE_ID = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_INPUT_VALUE_ID")).Value.ToString();
                    // Commas are stripped because amount rows are displayed with thousands
                    // separators; for example, 1,234.50 is sent as 1234.50.
                    string SCREEN_ENTRY_VALUE = ((TextBox)rpt_inputEntries.Items[i].FindControl("txt_SCREEN_ENTRY_VALUE")).Text.Replace(",","").ToString();

                    // A row with no value id has never been stored, so it is inserted; otherwise
                    // its existing value row is updated.
                    if (ELEMENT_ENTRY_VALUE_ID == "")
                    {
                        DML_Input_Values("I", ELEMENT_ENTRY_VALUE_ID, INPUT_VALUE_ID, SCREEN_ENTRY_VALUE);
                    }
                    else if (ELEMENT_ENTRY_VALUE_ID != "")
                    {
                        DML_Input_Values("U", ELEMENT_ENTRY_VALUE_ID, INPUT_VALUE_ID, SCREEN_ENTRY_VALUE);
                    }
                }
                divMessage.Visible = true;
                lblMessage.Text = Global.save_msg;
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
            finally
            {
                txt_EFFECTIVE_START_DATE.Text = start_date;
                txt_EFFECTIVE_END_DATE.Text = end_date;
            }
        }

        /// <summary>
        /// Closes the current entry as of today. The end date is set from dt in dd-MM-yyyy form
        /// because DML passes it through Global.DMYtoYMD like a typed date. Type H makes DML also
        /// send every input value with that same type.
        /// </summary>
        protected void btn_update_Click(object sender, System.EventArgs e)
        {
            try
            {
                txt_EFFECTIVE_END_DATE.Text = dt.ToString("dd-MM-yyyy");
                DML("H");
                divMessage.Visible = true;
                lblMessage.Text = Global.update_msg;
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void DML(string DML_Type)
        {
            try
            {
                txt_EFFECTIVE_START_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_END_DATE.Text);
                // Must run before the insert loop below, which reads AnnualRate. It also replaces
                // the shared ds and obj_db, so both are recreated afterwards.
                GetAccrualRate();
                obj_db = new Database();
                // The array holds 54 parameters whose positions matter. Index 52 is the @POUT
                // output read back below, so adding a parameter means resizing the array and
                // keeping that index in step.
                spParams = new SqlParameter[54];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", this.hid_ELEMENT_ENTRY_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", this.txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", this.txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ASSIGNMENT_ID", this.ViewState["a_id"].ToString(), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@UPDATING_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ELEMENT_LINK_ID", this.hid_ELEMENT_LINK_ID.Value.ToString(), "Int32", "In");
                spParams[7] = obj_db.dbParameter("@ORIGINAL_ENTRY_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@CREATOR_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@ENTRY_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[10] = obj_db.dbParameter("@COMMENT_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@CREATOR_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@REASON", System.DBNull.Value.ToString(), "String", "In");
                spParams[13] = obj_db.dbParameter("@TARGET_ENTRY_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@SOURCE_ID", System.DBNull.Value.ToString(), "Int32", "In");

                // Descriptive attributes come from the add_info repeater, matched by exact field
                // name; a field with no row is sent as an empty string.
                spParams[15] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[16] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[17] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[18] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[19] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");

                // Cost segments come from rpt_cost, matched by field name ignoring case.
                spParams[20] = obj_db.dbParameter("@SEGMENT1", get_cost_rptr_field_value("SEGMENT1"), "String", "In");
                spParams[21] = obj_db.dbParameter("@SEGMENT2", get_cost_rptr_field_value("SEGMENT2"), "String", "In");
                spParams[22] = obj_db.dbParameter("@SEGMENT3", get_cost_rptr_field_value("SEGMENT3"), "String", "In");
                spParams[23] = obj_db.dbParameter("@SEGMENT4", get_cost_rptr_field_value("SEGMENT4"), "String", "In");
                spParams[24] = obj_db.dbParameter("@SEGMENT5", get_cost_rptr_field_value("SEGMENT5"), "String", "In");
                spParams[25] = obj_db.dbParameter("@SEGMENT6", get_cost_rptr_field_value("SEGMENT6"), "String", "In");
                spParams[26] = obj_db.dbParameter("@SEGMENT7", get_cost_rptr_field_value("SEGMENT7"), "String", "In");
                spParams[27] = obj_db.dbParameter("@SEGMENT8", get_cost_rptr_field_value("SEGMENT8"), "String", "In");
                spParams[28] = obj_db.dbParameter("@SEGMENT9", get_cost_rptr_field_value("SEGMENT9"), "String", "In");
                spParams[29] = obj_db.dbParameter("@SEGMENT10", get_cost_rptr_field_value("SEGMENT10"), "String", "In");

                spParams[30] = obj_db.dbParameter("@balance_account", ddl_bal_account.SelectedValue, "String", "In");

                // The user id and session id come from the session keys checked in Page_Load.
                spParams[31] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[32] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[33] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[34] = obj_db.dbParameter("@SUBPRIORITY", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[35] = obj_db.dbParameter("@PERSONAL_PAYMENT_METHOD_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[36] = obj_db.dbParameter("@DATE_EARNED", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[37] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[38] = obj_db.dbParameter("@BALANCE_ADJ_COST_FLAG", System.DBNull.Value.ToString(), "String", "In");
                spParams[39] = obj_db.dbParameter("@SOURCE_ASG_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[40] = obj_db.dbParameter("@SOURCE_LINK_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[41] = obj_db.dbParameter("@SOURCE_TRIGGER_ENTRY", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[42] = obj_db.dbParameter("@SOURCE_PERIOD", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[43] = obj_db.dbParameter("@SOURCE_RUN_TYPE", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[44] = obj_db.dbParameter("@UPDATING_ACTION_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[45] = obj_db.dbParameter("@SOURCE_START_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[46] = obj_db.dbParameter("@SOURCE_END_DATE", System.DBNull.Value.ToString(), "DateTime", "In");
                spParams[47] = obj_db.dbParameter("@ELEMENT_TYPE_ID", this.hid_ELEMENT_TYPE_ID.Value.ToString(), "Int32", "In");
                spParams[48] = obj_db.dbParameter("@ALL_ENTRY_VALUES_NULL", System.DBNull.Value.ToString(), "String", "In");
                spParams[49] = obj_db.dbParameter("@LABEL_IDENTIFIER", System.DBNull.Value.ToString(), "String", "In");
                spParams[50] = obj_db.dbParameter("@PREV_UPD_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");

                spParams[51] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[52] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[53] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

                // The procedure's output value becomes the entry id, so after an insert the page
                // switches to update mode for later saves.
                hid_ELEMENT_ENTRY_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRIES", spParams, 52);
                // Input values are written only after an insert that produced an id.
                if (DML_Type == "I" && hid_ELEMENT_ENTRY_ID.Value != "")
                {

                    // Rebinds the input-value rows for the chosen element type and the new entry
                    // id. The rows read below are therefore the ones just bound, not the ones
                    // posted back.
                    get_add_fields_Input_Values();
                    for (int i = 0; i < rpt_inputEntries.Items.Count; i++)
                    {
                        string ELEMENT_ENTRY_VALUE_ID = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_ELEMENT_ENTRY_VALUE_ID")).Value.ToString();
                        string INPUT_VALUE_ID = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_INPUT_VALUE_ID")).Value.ToString();
                        string SCREEN_ENTRY_VALUE = ((TextBox)rpt_inputEntries.Items[i].FindControl("txt_SCREEN_ENTRY_VALUE")).Text.ToString();
                        
                        // When GetAccrualRate found a rate, it replaces the first row's value. For
                        // example, with a rate of 20, the first input value is stored as 20
                        // whatever its text box holds.
                        if (AnnualRate != "" && i==0)
                        {
                            // Every row is inserted with value id 0, because no value rows exist
                            // yet for the new entry.
                            DML_Input_Values("I", "0", INPUT_VALUE_ID, AnnualRate);
                        }
                        else
                        {
                            DML_Input_Values("I", "0", INPUT_VALUE_ID, SCREEN_ENTRY_VALUE);                        
                        }
                    }
                }
                // For H, every existing value row is sent with its own id, its comma-free text and
                // the dates now in the text boxes.
                if (DML_Type == "H")
                {
                    for (int i = 0; i < rpt_inputEntries.Items.Count; i++)
                    {
                        string ELEMENT_ENTRY_VALUE_ID = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_ELEMENT_ENTRY_VALUE_ID")).Value.ToString();
                        string INPUT_VALUE_ID = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_INPUT_VALUE_ID")).Value.ToString();
                        string SCREEN_ENTRY_VALUE = ((TextBox)rpt_inputEntries.Items[i].FindControl("txt_SCREEN_ENTRY_VALUE")).Text.Replace(",", "").ToString();
                        DML_Input_Values("H", ELEMENT_ENTRY_VALUE_ID, INPUT_VALUE_ID, SCREEN_ENTRY_VALUE);
                    }
                }
                // Reloads the header from the database. When a row is found, this also puts the
                // stored dates back into the date boxes in place of the converted ones.
                get_all();
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }

        }

        /// <summary>
        /// Returns the selected value of the first rpt_cost row whose hid_field_name equals field,
        /// ignoring case. It returns an empty string when no row matches, or null if reading the
        /// controls throws.
        /// </summary>
        private String get_cost_rptr_field_value(string field)
        {
            try
            {
                string val = "";
                for (int i = 0; i < rpt_cost.Items.Count; i++)
                {
                    if (((HiddenField)rpt_cost.Items[i].FindControl("hid_field_name")).Value.ToUpper() == field.ToUpper())
                    {
                        val = ((DropDownList)rpt_cost.Items[i].FindControl("ddl_r_value")).SelectedValue.ToString();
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

        /// <summary>
        /// Binds the cost-segment repeater. SP_BIND_ADD_FIELD_COST lists the segment columns of
        /// PAY_ELEMENT_ENTRIES. Each row's value is filled by reading that column from the current
        /// entry, or from ELEMENT_ENTRY_ID '0' when no entry id is set.
        /// </summary>
        private void get_add_fields_Cost()
        {
            try
            {
                string query = "";
                string table_name = "PAY_ELEMENT_ENTRIES";
                string where = " WHERE ELEMENT_ENTRY_ID = '0'";

                if (!string.IsNullOrEmpty(hid_ELEMENT_ENTRY_ID.Value))
                {
                    where = " WHERE ELEMENT_ENTRY_ID = '" + hid_ELEMENT_ENTRY_ID.Value.Replace("'", "''") + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", table_name, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD_COST", spParams);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // The column name comes from the procedure's COL_NAME, so every listed column
                    // costs one extra query against the entry row.
                    query = "SELECT " + row["COL_NAME"].ToString() + " as col_value " +
                            "FROM " + table_name +
                            where;
                    row["value"] = obj_db.ExecuteScalar(query);
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The data source is assigned before DataBind because binding fires
                    // rpt_cost_OnItemDataBound, whose dropdown helper replaces the shared ds and
                    // obj_db fields. With no rows, the repeater keeps its previous items.
                    rpt_cost.DataSource = ds.Tables[0];
                    rpt_cost.DataBind();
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
        /// Fills one dropdown from the value set named by value_set through SP_BIND_VS_DTL, using
        /// its id and desc columns, and puts an empty-valued placeholder first. An empty set yields
        /// only a No Data Found. item, also with an empty value.
        /// </summary>
        private void bind_cost_rpt_dropdoown(DropDownList ddl, String value_set)
        {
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

                    ListItem li = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, li);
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
        /// Fills the balance account list from the shorthand flex aliases, with the concatenated
        /// segments as value and the alias as text, preceded by an empty-valued placeholder.
        /// </summary>
        private void bind_balance_account()
        {
            try
            {
                obj_db = new Database();
                String str = "select concatenated_segments as id , Alias_name as [desc]  from FND_SHORTHAND_FLEX_ALIASES";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(str);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_bal_account.DataValueField = "id";
                    ddl_bal_account.DataTextField = "desc";
                    ddl_bal_account.DataSource = ds.Tables[0];
                    ddl_bal_account.DataBind();

                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_bal_account.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_bal_account.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Returns the text of the first add_info row whose hid_field_name equals field exactly,
        /// case included unlike the cost lookup. It returns an empty string when none matches, or
        /// null if reading the controls throws.
        /// </summary>
        private String get_rptr_field_value(string field)
        {
            try
            {
                string val = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        val = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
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

        /// <summary>
        /// Loads the stored entry for the assignment and entry id at the system date and copies the
        /// first row's header values into the form. Finding a row switches the button pair to the
        /// modal popup, enables the input-value button and binds the input-value rows. Finding no
        /// row leaves the form unchanged.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[3];
                spParams[0] = obj_db.dbParameter("@ASSIGNMENT_ID", this.ViewState["a_id"].ToString(), "String", "In");
                spParams[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", this.hid_ELEMENT_ENTRY_ID.Value, "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PAY_ELEMENT_ENTRIES", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {

                    show_hide_modal_btn(true);
                    this.txt_EFFECTIVE_START_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    this.txt_EFFECTIVE_END_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                    this.hid_ELEMENT_LINK_ID.Value = ds.Tables[0].Rows[0]["ELEMENT_LINK_ID"].ToString();
                    this.hid_ELEMENT_TYPE_ID.Value = ds.Tables[0].Rows[0]["ELEMENT_TYPE_ID"].ToString();
                    this.txt_ELEMENT_TYPE_Name.Text = ds.Tables[0].Rows[0]["ELEMENT_TYPE_NAME"].ToString();
                    // The stored balance account must be one of the items bound by
                    // bind_balance_account.
                    this.ddl_bal_account.SelectedValue = ds.Tables[0].Rows[0]["balance_account"].ToString();
                    this.txt_processing_type.Text = ds.Tables[0].Rows[0]["PROCESSING_TYPE"].ToString();

                    btn_input_value.Disabled = false;
                    // Must follow setting the hidden type id above, because the input-value
                    // procedure receives it.
                    get_add_fields_Input_Values();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Binds the descriptive attribute repeater the same way get_add_fields_Cost binds
        /// segments, using the column list from SP_BIND_ADD_FIELD; a data source with no rows
        /// leaves add_info as it was.
        /// </summary>
        private void get_add_fields()
        {
            try
            {
                string query = "";
                string table_name = "PAY_ELEMENT_ENTRIES";
                string where = " WHERE ELEMENT_ENTRY_ID = '0'";

                if (!string.IsNullOrEmpty(hid_ELEMENT_ENTRY_ID.Value))
                {
                    where = " WHERE ELEMENT_ENTRY_ID = '" + hid_ELEMENT_ENTRY_ID.Value.Replace("'", "''") + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", table_name, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    query = "SELECT " + row["COL_NAME"].ToString() + " as col_value " +
                            "FROM " + table_name + where;
                    row["value"] = obj_db.ExecuteScalar(query);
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
        /// Writes one input value row through Sp_DML_PAY_ELEMENT_ENTRY_VALUES. Dates are taken from
        /// the text boxes as they stand, so callers must convert them first. The entry id comes
        /// from the hidden field, so for a new entry this must run after DML has stored the
        /// returned id. Errors are caught here, so one failing row does not stop the caller's loop.
        /// </summary>
        private void DML_Input_Values(string DML_Type, string ELEMENT_ENTRY_VALUE_ID, string INPUT_VALUE_ID, string SCREEN_ENTRY_VALUE)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[9];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_VALUE_ID", ELEMENT_ENTRY_VALUE_ID, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@INPUT_VALUE_ID", INPUT_VALUE_ID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_ELEMENT_ENTRY_ID.Value, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@SCREEN_ENTRY_VALUE", SCREEN_ENTRY_VALUE, "String", "In");

                spParams[6] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[8] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

                obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRY_VALUES", spParams, 7);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Binds the input-value rows for the current element type and entry, each with its value
        /// read from the PAY_ELEMENT_ENTRY_VALUES row effective at the system date.
        /// </summary>
        private void get_add_fields_Input_Values()
        {
            try
            {
                string query = "";
                string table_name = "PAY_ELEMENT_ENTRY_VALUES";
                // A value row with no end date counts as open, because its end is treated as 100
                // years from now.
                string where = "  WHERE ELEMENT_ENTRY_ID = '" + hid_ELEMENT_ENTRY_ID.Value.Replace("'", "''") + "'" +
                               "  AND '" + Global.GetSysDate() + "' BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";

                obj_db = new Database();
                spParams = new SqlParameter[3];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_ELEMENT_TYPE_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_ELEMENT_ENTRY_ID.Value, "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_INPUT_VALUES", spParams);

                string IO_CASE_SELECTOR_FLAG = "";

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // The fifth column of the procedure's result is the flag. A value of 1 shows
                    // the stored text as a number with two decimals and thousands separators, so
                    // 1234.5 becomes 1,234.50; this is why the save paths strip commas.
                    IO_CASE_SELECTOR_FLAG = row.ItemArray[4].ToString();
                    if (IO_CASE_SELECTOR_FLAG == "1")
                    {
                        // An empty stored value stays empty instead of being cast to numeric.
                        query = "SELECT case when SCREEN_ENTRY_VALUE != '' then FORMAT(CAST(SCREEN_ENTRY_VALUE as numeric(18,2)),'#,#.00') else '' end as col_value FROM " + table_name + where + " AND INPUT_VALUE_ID = '" + row["INPUT_VALUE_ID"].ToString() + "'";
                    }
                    else
                    {
                        query = "SELECT SCREEN_ENTRY_VALUE as col_value FROM " + table_name + where + " AND INPUT_VALUE_ID = '" + row["INPUT_VALUE_ID"].ToString() + "'";
                    }

                    row["value"] = obj_db.ExecuteScalar(query);
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_inputEntries.DataSource = ds.Tables[0];
                    rpt_inputEntries.DataBind();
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
        /// Sets AnnualRate only when the chosen element's name equals the first accrual plan name
        /// returned. The rate is the first ANNUAL_RATE in PAY_ACCRUAL_BANDS for the assignment's
        /// current grade; in any other case AnnualRate is left as it was. It has no catch of its
        /// own, so its errors reach DML's handler.
        /// </summary>
        private void GetAccrualRate()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select ACCRUAL_PLAN_NAME from PAY_ACCRUAL_PLANS");
            if(ds.Tables[0].Rows.Count>0)
            {
                string AccrulPlan = ds.Tables[0].Rows[0]["ACCRUAL_PLAN_NAME"].ToString();
                if (txt_ELEMENT_TYPE_Name.Text== AccrulPlan)
                {
                    ds = new DataSet();
                    // The grade comes from the assignment row whose effective range covers the
                    // current date, with a NULL end date counting as still open. ToIdLiteral
                    // throws if a_id does not decrypt to an integer.
                    ds = obj_db.Local_GetDataSet("select ANNUAL_RATE from PAY_ACCRUAL_BANDS as b where GRADE_ID=(select GRADE_ID from PER_ALL_ASSIGNMENTS where ASSIGNMENT_ID=" + ToIdLiteral(Global.Decrypt(Request.QueryString["a_id"]??"")) + " and GETDATE() between EFFECTIVE_START_DATE and ISNULL(EFFECTIVE_END_DATE,GETDATE()))");
                    if (ds.Tables[0].Rows.Count>0)
                    {
                        AnnualRate = ds.Tables[0].Rows[0]["ANNUAL_RATE"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Parses the value as an int with invariant culture and writes it back, so only a plain
        /// integer is placed in the SQL text. For example, 0042 becomes 42, 12a throws
        /// FormatException, and a value beyond int range throws OverflowException.
        /// </summary>
        private static string ToIdLiteral(string value)
        {
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Shows exactly one of the two buttons. True shows the modal popup button used for a saved
        /// entry; false shows the button that saves input values directly.
        /// </summary>
        private void show_hide_modal_btn(bool show_hide)
        {
            btn_modal_popup.Visible = show_hide;
            btn_save_inputvalues.Visible = !show_hide;
        }

    
        
    }
}
