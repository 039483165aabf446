/*
 * Backs a page that lists and edits the element entries of one assignment, identified by the "id"
 * query-string value passed through Global.Decrypt. On first load it checks the session, fills
 * text boxes from the query string, binds current entries to GridView1 and fills the element
 * drop-down. Saving calls DML with "I" or "U". DML runs the entry stored procedure, keeps the
 * returned id in hid_element_entry_id and, on insert, writes one value row per input shown in
 * rpt_inputEntries; get_all then reloads the form. hid_element_entry_id is the state carried
 * across postbacks, while obj_db, spParams and ds are reassigned by every method before use.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class add_element : System.Web.UI.Page
    {
        # region Objects/Variable
        /// <summary>
        /// Shared scratch fields: every method creates fresh instances, so no method relies on
        /// values another method left here.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are required because DML later sends u_id and s_id as the updater,
            // login and creator ids.
            if ((Session["s_id"] == null || (Session["u_id"] == null)))
            {
                // Response.Redirect(string) ends the response, so the loading below does not run
                // for a user without a session.
                Response.Redirect("/Login1.aspx");
            }
            // Only the first request fills the form; on postbacks the controls keep their values
            // through view state.
            if ((!IsPostBack))
            {
                // The ?? "" supplies an empty string instead of null when a key is missing from
                // the query string.
                txt_pr_name.Text = HRMS.Global.Decrypt(Request.QueryString["pernm"] ?? "");
                txt_date_frm.Text = HRMS.Global.Decrypt(Request.QueryString["SD"] ?? "");
                txt_date_to.Text = HRMS.Global.Decrypt(Request.QueryString["ED"] ?? "");
                Get_Elements();
                GetElement();
            }
        }

        /// <summary>
        /// Turns text into a SQL numeric literal for splicing into query strings: "42" gives "42",
        /// "abc" or null gives the literal NULL. Under default ANSI_NULLS settings, a comparison
        /// with NULL matches no rows, so bad input selects or updates nothing.
        /// </summary>
        private static string SqlNumber(string value)
        {
            long number;
            return long.TryParse(value, out number) ? number.ToString() : "NULL";
        }

        /// <summary>
        /// Lists the assignment's element entries whose effective range covers Global.sysdate; a
        /// missing end date is treated as today by ISNULL(..., GETDATE()). The checkbox handler
        /// below reads the entry id from the first cell of a grid row.
        /// </summary>
        public void Get_Elements()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                ds = obj_db.Local_GetDataSet("select e.ELEMENT_ENTRY_ID,t.ELEMENT_TYPE_ID as ID ,t.ELEMENT_NAME as NAME,STATUS " +
                                             "  from PAY_ELEMENT_ENTRIES as e     " +
                                               "inner join PAY_ELEMENT_TYPES as t on t.ELEMENT_TYPE_ID=e.ELEMENT_TYPE_ID    " +
                                              "where e.ASSIGNMENT_ID=" + SqlNumber(Global.Decrypt(Request.QueryString["id"])) + "" +
                                              " and '" + Global.sysdate + "' between e.EFFECTIVE_START_DATE and  ISNULL(e.EFFECTIVE_END_DATE,GETDATE()) ");
                                               
                // When no rows match, the grid is not rebound and keeps whatever it showed before.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.GridView1.DataSource = ds.Tables[0];
                    this.GridView1.DataBind();
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Inserts or updates one element entry through Sp_DML_PAY_ELEMENT_ENTRIES, with DML_Type
        /// ("I", "U" or "H") as the action code. Afterwards it writes or rewrites the entry's input
        /// values and reloads the form through get_all.
        /// </summary>
        private void DML(string DML_Type)
        {
            try
            {
                obj_db = new Database();
                // The array length must equal the number of slots filled below (0 to 53); adding a
                // parameter means growing it and keeping the @POUT index in step.
                spParams = new SqlParameter[54];
                ds = new DataSet();

                // Empty on a first save, which is how btn_save_Click chooses "I"; after that it
                // holds the id returned below.
                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_element_entry_id.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_date_frm.Text, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_date_to.Text, "DateTime", "In");
                // DBNull.Value.ToString() is an empty string, so these optional columns are sent
                // as empty text for dbParameter to convert.
                spParams[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ASSIGNMENT_ID", Global.Decrypt(Request.QueryString["id"]), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@UPDATING_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ELEMENT_LINK_ID", hid_elm_lnk.Value, "Int32", "In");
                spParams[7] = obj_db.dbParameter("@ORIGINAL_ENTRY_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@CREATOR_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@ENTRY_TYPE", System.DBNull.Value.ToString(), "String", "In");
                spParams[10] = obj_db.dbParameter("@COMMENT_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@CREATOR_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@REASON", System.DBNull.Value.ToString(), "String", "In");
                spParams[13] = obj_db.dbParameter("@TARGET_ENTRY_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@SOURCE_ID", System.DBNull.Value.ToString(), "Int32", "In");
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
                // The element type comes from the drop-down; its placeholder item has the value
                // "".
                spParams[47] = obj_db.dbParameter("@ELEMENT_TYPE_ID", ddl_elemnt_name.SelectedValue, "Int32", "In");
                spParams[48] = obj_db.dbParameter("@ALL_ENTRY_VALUES_NULL", System.DBNull.Value.ToString(), "String", "In");
                spParams[49] = obj_db.dbParameter("@LABEL_IDENTIFIER", System.DBNull.Value.ToString(), "String", "In");
                spParams[50] = obj_db.dbParameter("@PREV_UPD_ACTION_ID", System.DBNull.Value.ToString(), "Int32", "In");
                spParams[51] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                // Output parameter at index 52, the same index passed to
                // ExecuteSP_GetReturnStringVal below.
                spParams[52] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[53] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

                // Overwrites the hidden id with the procedure's returned value, so the next save
                // takes the update branch.
                hid_element_entry_id.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRIES", spParams, 52);

                // After a successful insert, the input values for the chosen element are loaded
                // into the repeater first, then each row is inserted with "0" as its value id.
                if (DML_Type == "I" && hid_element_entry_id.Value != "")
                {
                    get_add_fields_Input_Values();

                    
                    for (int i = 0; i < this.rpt_inputEntries.Items.Count; i++)
                    {
                        string element_entry_value_id = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_ELEMENT_ENTRY_VALUE_ID")).Value.ToString();
                        string input_value_id = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_INPUT_VALUE_ID")).Value.ToString();
                        string SCREEN_ENTRY_VALUE = ((TextBox)rpt_inputEntries.Items[i].FindControl("txt_SCREEN_ENTRY_VALUE")).Text.ToString();
                        DML_Input_Values("I", "0", input_value_id, SCREEN_ENTRY_VALUE);
                    }
                }
                

                // For "H", each row keeps its existing value id, so the value rows are sent for
                // the same entry rather than as new ones.
                if (DML_Type == "H")
                {
                    for (int i = 0; i < this.rpt_inputEntries.Items.Count; i++)
                    {
                        string element_entry_value_id = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_ELEMENT_ENTRY_VALUE_ID")).Value.ToString();
                        string input_value_id = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_INPUT_VALUE_ID")).Value.ToString();
                        string SCREEN_ENTRY_VALUE = ((TextBox)rpt_inputEntries.Items[i].FindControl("txt_SCREEN_ENTRY_VALUE")).Text.ToString();
                        DML_Input_Values("H", element_entry_value_id, input_value_id, SCREEN_ENTRY_VALUE);
                    }
                }
                // Reloads dates, link, element and input values from the saved entry, so the form
                // shows what the database now holds.
                get_all();
            }
            catch (Exception ex)
            {
                // btn_save_Click reads this div's visibility to decide whether to show the success
                // message.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void DML_Input_Values(string DML_Type, string ELEMENT_ENTRY_VALUE_ID,string INPUT_VALUE_ID, string SCREEN_ENTRY_VALUE)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[9];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_VALUE_ID", ELEMENT_ENTRY_VALUE_ID, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_date_frm.Text, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_date_to.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@INPUT_VALUE_ID", INPUT_VALUE_ID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_element_entry_id.Value, "Int32", "In");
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
        /// Builds the repeater's rows: SP_BIND_ADD_INPUT_VALUES returns the input values for the
        /// selected element type and entry. Each row's "value" column is then filled with the
        /// stored SCREEN_ENTRY_VALUE for that input, valid on the system date. The procedure's
        /// result must therefore contain INPUT_VALUE_ID and a writable "value" column.
        /// </summary>
        private void get_add_fields_Input_Values()
        {
            try
            {
                string sqlvalue = "";
                string db_table = "PAY_ELEMENT_ENTRY_VALUES";
                // Quotes in the entry id are doubled for the string literal; a missing end date
                // counts as 100 years after today, so open-ended value rows always match.
                string col__or_con = "  WHERE ELEMENT_ENTRY_ID = '" + hid_element_entry_id.Value.Replace("'", "''") + "' " +
                    " AND '" + Global.GetSysDate() + "' BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";

                obj_db = new Database();
                spParams = new SqlParameter[3];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", ddl_elemnt_name.SelectedValue, "String", "In");
                spParams[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_element_entry_id.Value, "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_INPUT_VALUES", spParams);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // One scalar query per input row, for example INPUT_VALUE_ID 5 looks up only
                    // the value row with INPUT_VALUE_ID = '5' for this entry.
                    sqlvalue = "SELECT SCREEN_ENTRY_VALUE as col_value FROM " + db_table + col__or_con + " AND INPUT_VALUE_ID = '" + dr["INPUT_VALUE_ID"].ToString() + "'";
                    dr["value"] = obj_db.ExecuteScalar(sqlvalue);
                }

                // With zero rows the repeater is not rebound, so the save loops see its earlier
                // items.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.rpt_inputEntries.DataSource = ds.Tables[0];
                    this.rpt_inputEntries.DataBind();
                }
                // Releases the shared fields.
                obj_db = null;
                ds = null;
            }
            catch (Exception ex)
            {
                // Errors here show the raw message on the label alone.
                this.lblerrorMessage.Visible = true;
                this.lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Reloads the saved entry through SP_GETALL_PAY_ELEMENT_ENTRIES by assignment and entry
        /// id, copies the first row into the form, enables the input-values link and rebinds the
        /// repeater. With no row, the form is left as it was.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();


                spParams = new SqlParameter[3];
                spParams[0] = obj_db.dbParameter("@ASSIGNMENT_ID", Global.Decrypt(Request.QueryString["id"]), "String", "In");
                spParams[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_element_entry_id.Value, "String", "In");
                spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PAY_ELEMENT_ENTRIES", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_date_frm.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txt_date_to.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                    hid_elm_lnk.Value = ds.Tables[0].Rows[0]["ELEMENT_LINK_ID"].ToString();
                    // Setting SelectedValue to an id missing from the drop-down throws an
                    // exception, which the catch below turns into an error message.
                    ddl_elemnt_name.SelectedValue = ds.Tables[0].Rows[0]["ELEMENT_TYPE_ID"].ToString();
                    // The processing type goes into txt_pr_name here, while the drop-down handler
                    // writes it into txt_type.
                    txt_pr_name.Text = ds.Tables[0].Rows[0]["PROCESSING_TYPE"].ToString();
                    btn_input_value.Disabled = false;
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
        /// Fills the element drop-down from every element link plus rows from
        /// dbo.FN_GET_ELEMENT_ALL for the assignment. UNION removes duplicate rows, and SELECT *
        /// requires the function to return the same four columns in the same order. Processing code
        /// 'N' shows as Nonrecurring, 'R' as Recurring, and any other code as NULL.
        /// </summary>
        private void GetElement()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                string sql = "SELECT ELEMENT_TYPE_ID "+
                           ", (SELECT ELEMENT_NAME FROM PAY_ELEMENT_TYPES WHERE ELEMENT_TYPE_ID = L.ELEMENT_TYPE_ID) AS [ELEMENT_TYPE_NAME] "+
                           ", ELEMENT_LINK_ID "+
                           ", (SELECT CASE PROCESSING_TYPE WHEN 'N' THEN 'Nonrecurring' WHEN 'R' THEN 'Recurring' END  "+
                           " FROM PAY_ELEMENT_TYPES "+
                           " WHERE  ELEMENT_TYPE_ID = L.ELEMENT_TYPE_ID) As [PROCESSING_TYPE] "+
                           " FROM PAY_ELEMENT_LINKS AS L "+
                           " union "+
                           " SELECT * FROM dbo.FN_GET_ELEMENT_ALL("+ SqlNumber(Global.Decrypt(Request.QueryString["id"])) +") ";
                           
                ds = obj_db.Local_GetDataSet(sql);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.ddl_elemnt_name.DataValueField = "ELEMENT_TYPE_ID";
                    this.ddl_elemnt_name.DataTextField = "ELEMENT_TYPE_NAME";
                    this.ddl_elemnt_name.DataSource = ds.Tables[0];
                    this.ddl_elemnt_name.DataBind();
                    // The placeholder is inserted after DataBind, because binding replaces the
                    // item list.
                    ListItem li = new ListItem("---- Select ----", "");
                    this.ddl_elemnt_name.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                // Rethrown, so a failure while loading the drop-down surfaces from Page_Load.
                throw;
            }
        }

        /// <summary>
        /// Chooses insert or update from whether an entry id is already held, then refreshes the
        /// grid.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // Reset first, so an error from an earlier postback cannot hide this save's
                // success message.
                diverrorMessage.Visible = false;
                if (hid_element_entry_id.Value == "")
                {
                    DML("I");
                    Get_Elements();
                    // DML catches its own errors and shows diverrorMessage, so success is shown
                    // only when that div stayed hidden.
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.save_msg;
                }
                else if (hid_element_entry_id.Value != "")
                {
                    DML("U");
                    Get_Elements();
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Saves each repeater row: a row with no value id is inserted, and a row with one is
        /// updated. One message covers all rows; if any row failed, its error keeps diverrorMessage
        /// visible and the success message hidden.
        /// </summary>
        protected void btn_save_inputvalues_Click(object sender, EventArgs e)
        {
            try
            {
                this.diverrorMessage.Visible = false;
                for (int i = 0; i < this.rpt_inputEntries.Items.Count; i++)
                {
                    string element_entry_value_id = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_ELEMENT_ENTRY_VALUE_ID")).Value.ToString();
                    string input_value_id = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_INPUT_VALUE_ID")).Value.ToString();
                    string SCREEN_ENTRY_VALUE = ((TextBox)rpt_inputEntries.Items[i].FindControl("txt_SCREEN_ENTRY_VALUE")).Text.ToString();
                    if (element_entry_value_id == "")
                    {
                        DML_Input_Values("I", element_entry_value_id, input_value_id, SCREEN_ENTRY_VALUE);
                    }
                    else if (element_entry_value_id != "")
                    {
                        DML_Input_Values("U", element_entry_value_id, input_value_id, SCREEN_ENTRY_VALUE);
                    }
                }
                this.divMessage.Visible = !this.diverrorMessage.Visible;
                this.lblMessage.Text = Global.save_msg;
            }
            catch (Exception ex)
            {
                this.diverrorMessage.Visible = true;
                this.lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

       

          /// <summary>
          /// Looks up the first link row for the chosen element type and its processing-type label.
          /// Choosing the placeholder gives NULL through SqlNumber, so no row matches and the
          /// fields keep their values.
          /// </summary>
          protected void ddl_elemnt_name_SelectedIndexChanged(object sender, EventArgs e)
          {
                obj_db = new Database();
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet("select ELEMENT_LINK_ID, (SELECT CASE PROCESSING_TYPE "+
                                            "WHEN 'N' THEN 'Nonrecurring' "+
                                            "WHEN 'R' THEN 'Recurring' "+
                                            "END  FROM PAY_ELEMENT_TYPES "+
                                            "WHERE  ELEMENT_TYPE_ID ="+SqlNumber(ddl_elemnt_name.SelectedValue)+") As [PROCESSING_TYPE] from  PAY_ELEMENT_LINKS where ELEMENT_TYPE_ID=" + SqlNumber(ddl_elemnt_name.SelectedValue));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    hid_elm_lnk.Value = ds.Tables[0].Rows[0]["ELEMENT_LINK_ID"].ToString();
                    txt_type.Text =ds.Tables[0].Rows[0]["PROCESSING_TYPE"].ToString();
                }

           
          }



          /// <summary>
          /// Sets STATUS to 'Y' or 'N' for the entry in the clicked grid row, restricted to the
          /// page's assignment. The checkbox's NamingContainer is its GridViewRow, and the row's
          /// first cell supplies the entry id.
          /// </summary>
          protected void chk_elemnt_CheckedChanged(object sender, EventArgs e)
          {
              CheckBox chk = (CheckBox)sender;
              string Eid = ((GridViewRow)chk.NamingContainer).Cells[0].Text;
              obj_db = new Database();
              if (chk.Checked == true )
              {
                  obj_db.ExecuteNonQuery("update PAY_ELEMENT_ENTRIES set STATUS ='Y' where ASSIGNMENT_ID = " + SqlNumber(Global.Decrypt(Request.QueryString["id"])) + " and ELEMENT_ENTRY_ID=" + SqlNumber(Eid));
              }
              else if (chk.Checked == false)
              {
                  obj_db.ExecuteNonQuery("update PAY_ELEMENT_ENTRIES set STATUS ='N' where ASSIGNMENT_ID = " + SqlNumber(Global.Decrypt(Request.QueryString["id"])) + " and ELEMENT_ENTRY_ID=" + SqlNumber(Eid));

              }

              // After the postback, client script re-shows the #gdv tab so the user stays on the
              // grid tab.
              this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#gdv').tab('show');", true);
          }

         
    }
}
