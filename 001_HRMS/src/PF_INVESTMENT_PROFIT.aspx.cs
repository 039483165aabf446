/*
 * Edits one provident-fund investment profit record (an investment chosen from a dropdown, a
 * profit amount and a date range) and the grid of that investment's members, whose share of the
 * profit is worked out from each member's percentage and saved as detail rows. The hidden field
 * hid_INV_PROF_ID carries the record id across postbacks. When it is empty, the next save inserts.
 * When it holds a value, the save updates, and DML writes back the id the procedure returns.
 * Opening the page with encrypted id and inv_id query values loads the header through get_all and
 * then the member grid through get_members. The grid query filters on the saved record id, so
 * members only show for a stored record. Further methods build payroll element entries and their
 * input values for element type 27; they share the ElementEntryID and ds fields.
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

namespace HRMS
{
public partial class PF_INVESTMENT_PROFIT : System.Web.UI.Page
{ 
    //Table Name
    //TABLE_1  :  PF_INVESTMENT_PROFIT


    #region "Variable & Object"

    /// <summary>
    /// Object Declaration
    /// </summary>
    /// 
    Database obj_db = new Database();
    /// <summary>
    /// spParams and ds are shared by every method below, and each method replaces them before use,
    /// so no method can rely on what another left in them.
    /// </summary>
    SqlParameter[] spParams;
    DataSet ds;
    /// <summary>
    /// Filled by DML_Element from its procedure's output and read by DML_Input_Values and
    /// get_add_fields_Input_Values. It starts empty because a page object is created for each
    /// request.
    /// </summary>
    string ElementEntryID = "";
    string PageName = "PF_INVESTMENT_PROFIT.aspx";

    #endregion


    #region PageEvents

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Both session values are needed later as the user and login ids sent as audit
            // parameters, so without either one the visitor goes to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                // The list has to be bound before the investment from the query string is selected
                // in it.
                bind_Investment();// The Method Is For Binding Investment
               
                string link = "PF_INV_PROF_INDX.aspx";
                aCancel.Attributes.Add("onclick", "return document.location.href='" + link + "'");

                // Only id is tested, but inv_id is read as well, so an edit link must carry both.
                // The index page's edit command sends both, encrypted.
                if (Request.QueryString["id"] != null)
                {
                    hid_INV_PROF_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    ddl_INV_ID.SelectedValue= Global.Decrypt(Request.QueryString["inv_id"].ToString());
                    // get_all may replace the dropdown selection with the stored investment.
                    // get_members then parses that selection and the hidden id as integers.
                    get_all();// The Method Is For GEtting Multiple Values
                    get_members();
                }
            }
         
        }
        catch (Exception ae)
        {
            // Any failure while loading is shown in the error box, and the page still renders.
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application Error :" + ae.Message;
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {        
            // The first save on a new record has an empty hidden id and sends "I". DML then stores
            // the returned id, so clicking Save again sends "U" for the same record.
            if (string.IsNullOrEmpty(hid_INV_PROF_ID.Value))
            {
                DML("I");
                divMessage.Visible = true;
                lblMessage.Text = Global.save_msg;
            }
            else if (!string.IsNullOrEmpty(hid_INV_PROF_ID.Value))
            {
                DML("U");
                divMessage.Visible = true;
                lblMessage.Text = Global.update_msg;
            }
        }
        catch (Exception ae)
        {
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application Error :" + ae.Message;
        }
        finally
        {
            // DML leaves the date boxes in year-month-day form for the database; they are switched
            // back to day-month-year here for display, also when DML throws.
            txt_DATE_FROM.Text = Global.YMDtoDMY(txt_DATE_FROM.Text);
            txt_DATE_TO.Text = Global.YMDtoDMY(txt_DATE_TO.Text);
        }
    }

    #endregion

    #region "Procedure & Functions"

    /// <summary>
    /// The DML Funcation is used for inserting and updating investment profit details
    /// </summary>  
    private void DML(string DML_Type)
    {
        try
        {
            // The boxes are converted in place because the parameters below read the box text.
            // btnSave_Click's finally converts them back for display.
            txt_DATE_FROM.Text = Global.DMYtoYMD(txt_DATE_FROM.Text);
            txt_DATE_TO.Text = Global.DMYtoYMD(txt_DATE_TO.Text);

            obj_db = new Database();
            // Ten parameters. Slot 9 is the output @POUT, and its value is what the procedure call
            // returns.
            spParams = new SqlParameter[10];
            ds = new DataSet();

            // The same hidden value is sent for insert and update; @DML_TYPE tells the procedure
            // which one to do.
            spParams[0] = obj_db.dbParameter("@INV_PROF_ID", hid_INV_PROF_ID.Value.ToString(), "Int32", "In");
            spParams[1] = obj_db.dbParameter("@INV_ID", ddl_INV_ID.SelectedValue.ToString(), "Int32", "In");
            spParams[2] = obj_db.dbParameter("@AMOUNT", txt_AMOUNT.Text, "Double", "In");
            spParams[3] = obj_db.dbParameter("@DATE_FROM", txt_DATE_FROM.Text, "DateTime", "In");
            spParams[4] = obj_db.dbParameter("@DATE_TO",txt_DATE_TO.Text, "DateTime", "In");
            // The session user id is sent both as the last updater and as the creator.
            spParams[5] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[8] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
            spParams[9] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

            // The returned id becomes the hidden record id, so later saves and the member grid
            // target this record.
            hid_INV_PROF_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PF_INVESTMENT_PROFIT", spParams, 9);
        }
        catch (System.Exception ae)
        {
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application Error :" + ae.Message;
            // Rethrowing keeps btnSave_Click from showing its success message. Its own catch then
            // sets the error label again.
            throw;
        }
    }

    /// <summary>
    /// Saves one member's profit detail row, tied to the current record through hid_INV_PROF_ID and
    /// to the selected investment. "I" inserts a new detail and "U" updates the given detail id.
    /// The output is slot 10.
    /// </summary>
    private void DML_DTL(string DML_Type ,string dtl_id ,string employee_id ,string percentage,string amount)
    {
        try
        {
            obj_db = new Database();
            spParams = new SqlParameter[11];
            ds = new DataSet();


            spParams[0] = obj_db.dbParameter("@INV_PROF_ID", hid_INV_PROF_ID.Value.ToString(), "Int32", "In");
            spParams[1] = obj_db.dbParameter("@INV_PROF_DTL_ID", dtl_id , "Int32", "In");
            spParams[2] = obj_db.dbParameter("@INV_ID",ddl_INV_ID.SelectedValue , "Int32", "In");
            spParams[3] = obj_db.dbParameter("@EMPLOYEE_ID", employee_id, "Int32", "In");
            spParams[4] = obj_db.dbParameter("@PERCENTAGE", percentage , "Double", "In");
            spParams[5] = obj_db.dbParameter("@AMOUNT", amount , "Double", "In");
            spParams[6] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[7] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[8] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[9] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
            spParams[10] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

            // The returned id goes only into the local parameter copy. The caller reloads the grid
            // afterwards to show new detail ids.
            dtl_id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_PF_INVESTMENT_PROFIT_DTL", spParams, 10);
        }
        catch (System.Exception ae)
        {
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application Error :" + ae.Message;
            // The rethrow ends btn_save_dtl_Click's loop at the first failing row. Rows written
            // earlier in that loop are not undone here.
            throw;
        }
    }

    /// <summary>
    /// Creates or changes a payroll element entry of element type 27 for the assignment, covering
    /// the calendar month of the From date. On insert it then writes the entry's input values. The
    /// link id comes from the first PAY_ELEMENT_LINKS row for type 27. If there is no such row, the
    /// row access throws and the catch shows the message.
    /// </summary>
    private void DML_Element(string DML_Type, string assignmentID, string value)
    {
        try
        {

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select ELEMENT_LINK_ID from PAY_ELEMENT_LINKS where ELEMENT_TYPE_ID=27");
            string ELEMENT_LINK_ID = ds.Tables[0].Rows[0]["ELEMENT_LINK_ID"].ToString();
            obj_db = new Database();
            spParams = new SqlParameter[54];
            ds = new DataSet();

            DateTime FromDate = DateTime.Parse(txt_DATE_FROM.Text);
            // Snapping to day 1 makes the entry span the whole month, whatever day was entered.
            DateTime start_date = new DateTime(FromDate.Year, FromDate.Month, 1);
            DateTime end_date;
            // Example: a From date in mid-February of a leap year gives a start of February 1.
            // AddMonths(1) gives March 1, and one day less gives February 29.
            end_date = new DateTime(FromDate.Year, FromDate.Month, 1).AddMonths(1).AddDays(-1);
    
            // On insert in a fresh request this is still empty. An update needs the existing entry
            // id already stored in the field.
            spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", ElementEntryID, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", start_date.ToString("yyyy-MM-dd"), "DateTime", "In");
            spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", end_date.ToString("yyyy-MM-dd"), "DateTime", "In");
            spParams[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[4] = obj_db.dbParameter("@ASSIGNMENT_ID", assignmentID, "Int32", "In");
            spParams[5] = obj_db.dbParameter("@UPDATING_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@ELEMENT_LINK_ID", ELEMENT_LINK_ID, "Int32", "In");
            spParams[7] = obj_db.dbParameter("@ORIGINAL_ENTRY_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[8] = obj_db.dbParameter("@CREATOR_TYPE", "0", "String", "In");
            spParams[9] = obj_db.dbParameter("@ENTRY_TYPE", "0", "String", "In");
            spParams[10] = obj_db.dbParameter("@COMMENT_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[11] = obj_db.dbParameter("@CREATOR_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[12] = obj_db.dbParameter("@REASON", DBNull.Value.ToString(), "String", "In");
            spParams[13] = obj_db.dbParameter("@TARGET_ENTRY_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[14] = obj_db.dbParameter("@SOURCE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[15] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParams[16] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParams[53] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParams[17] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParams[18] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParams[19] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
            spParams[20] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
            spParams[21] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
            spParams[22] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
            spParams[23] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
            spParams[24] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
            spParams[25] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
            spParams[26] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
            spParams[27] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
            spParams[28] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
            spParams[29] = obj_db.dbParameter("@balance_account", "", "String", "In");
            spParams[30] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[31] = obj_db.dbParameter("@LAST_UPDATE_LOGIN",Session["s_id"].ToString(), "Int32", "In");
            spParams[32] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[33] = obj_db.dbParameter("@SUBPRIORITY", DBNull.Value.ToString(), "Int32", "In");
            spParams[34] = obj_db.dbParameter("@PERSONAL_PAYMENT_METHOD_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[35] = obj_db.dbParameter("@DATE_EARNED", DBNull.Value.ToString(), "DateTime", "In");
            spParams[36] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", DBNull.Value.ToString(), "Int32", "In");
            spParams[37] = obj_db.dbParameter("@BALANCE_ADJ_COST_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[38] = obj_db.dbParameter("@SOURCE_ASG_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[39] = obj_db.dbParameter("@SOURCE_LINK_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[40] = obj_db.dbParameter("@SOURCE_TRIGGER_ENTRY", DBNull.Value.ToString(), "Int32", "In");
            spParams[41] = obj_db.dbParameter("@SOURCE_PERIOD", DBNull.Value.ToString(), "Int32", "In");
            spParams[42] = obj_db.dbParameter("@SOURCE_RUN_TYPE", DBNull.Value.ToString(), "Int32", "In");
            spParams[43] = obj_db.dbParameter("@UPDATING_ACTION_TYPE", DBNull.Value.ToString(), "String", "In");
            spParams[44] = obj_db.dbParameter("@SOURCE_START_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[45] = obj_db.dbParameter("@SOURCE_END_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[46] = obj_db.dbParameter("@ELEMENT_TYPE_ID", "27", "Int32", "In");
            spParams[47] = obj_db.dbParameter("@ALL_ENTRY_VALUES_NULL", DBNull.Value.ToString(), "String", "In");
            spParams[48] = obj_db.dbParameter("@LABEL_IDENTIFIER", DBNull.Value.ToString(), "String", "In");
            spParams[49] = obj_db.dbParameter("@PREV_UPD_ACTION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[50] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
            // The procedure's result is read from slot 51, so this output must stay at that index
            // even though the slots are not in name order (ATTRIBUTE3 sits in the last slot).
            spParams[51] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParams[52] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

            // The new or changed entry id is kept in the field because DML_Input_Values and
            // get_add_fields_Input_Values read it from there.
            ElementEntryID = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRIES", spParams, 51);

            // Input values are written only when an insert returned an entry id.
            if (DML_Type == "I" && ElementEntryID != "")
            {
                
                // This refills ds with the input-value rows of element type 27. The loop below
                // walks those rows, so the call must come first.
                get_add_fields_Input_Values();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {                  

                    DML_Input_Values("I", "0", dr["INPUT_VALUE_ID"].ToString(), value, start_date.ToString(),end_date.ToString());
                    // Only the first input value gets the passed value, and each later one gets an
                    // empty text. The dates are passed as DateTime.ToString() text in the current
                    // culture's format.
                    value = "";
                }
            }
        }
        catch (System.Exception ae)
        {
            // Unlike DML and DML_DTL, this handler does not rethrow, so the caller carries on
            // after a failure.
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application Error :" + ae.Message;
        }
    }

    /// <summary>
    /// Writes one screen entry value for the entry in ElementEntryID. The output is slot 7, and the
    /// returned value is not kept.
    /// </summary>
    private void DML_Input_Values(string DML_Type,string ELEMENT_ENTRY_VALUE_ID,string INPUT_VALUE_ID,string SCREEN_ENTRY_VALUE, string start_date,string end_date )
    {
        try
        {      
            obj_db = new Database();
            spParams = new SqlParameter[9];

            spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_VALUE_ID", ELEMENT_ENTRY_VALUE_ID, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", start_date, "DateTime", "In");
            spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", end_date, "DateTime", "In");
            spParams[3] = obj_db.dbParameter("@INPUT_VALUE_ID", INPUT_VALUE_ID, "Int32", "In");
            spParams[4] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", ElementEntryID, "Int32", "In");
            spParams[5] = obj_db.dbParameter("@SCREEN_ENTRY_VALUE", SCREEN_ENTRY_VALUE, "String", "In");
            spParams[6] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
            spParams[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParams[8] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

            obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRY_VALUES", spParams, 7);

        }
        catch (System.Exception ae)
        {
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application Error :" + ae.Message;
        }
    }

    /// <summary>
    /// Loads the input values of element type 27 through SP_BIND_ADD_INPUT_VALUES into ds. It then
    /// fills each row's value column with the current SCREEN_ENTRY_VALUE, using one scalar query
    /// per input value. A stored entry value counts as current when the system date falls in its
    /// effective range; an open end date is treated as 100 years ahead.
    /// </summary>
    private void get_add_fields_Input_Values()
    {
        try
        {
            string ssql;
            string table = "", where;
            table = "PAY_ELEMENT_ENTRY_VALUES";
            where = "  WHERE ELEMENT_ENTRY_ID = '" + int.Parse(ElementEntryID).ToString() + "'  AND '" + Global.GetSysDate() + "' BETWEEN EFFECTIVE_START_DATE AND ISNULL(EFFECTIVE_END_DATE,DATEADD(YEAR,100,GETDATE()))";

            obj_db = new Database();
            spParams = new SqlParameter[3];
            ds = new DataSet();

            spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", "27", "String", "In");
            spParams[1] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", ElementEntryID, "String", "In");
            spParams[2] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

            ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_INPUT_VALUES", spParams);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ssql = "SELECT SCREEN_ENTRY_VALUE as col_value FROM " + table + where + " AND INPUT_VALUE_ID = '" + int.Parse(dr["INPUT_VALUE_ID"].ToString()).ToString() + "'";
                // The procedure's result must have a column named value, or this assignment
                // throws.
                dr["value"] = obj_db.ExecuteScalar(ssql);

            }
        }
        catch (System.Exception ae)
        {
            // Unlike the other handlers, this one makes only the label visible, not the error box.
            lblerrorMessage.Visible = true;
            lblerrorMessage.Text = ae.Message;
        }
    }

    /// <summary>
    /// The method is used for binding Investment
    /// </summary>
    private void bind_Investment()
    {
        try
        {
            obj_db = new Database();

            string ssql;

            ssql = "SELECT INV_ID AS ID , NAME AS [DESC] FROM PF_INVESTMENT_MASTER";

            ds = new DataSet();

            ds = obj_db.Local_GetDataSet(ssql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // The query aliases the columns ID and DESC. DataTable column lookup ignores case,
                // so "id" and "desc" still match.
                ddl_INV_ID.DataValueField = "id";
                ddl_INV_ID.DataTextField = "desc";


                ddl_INV_ID.DataSource = ds.Tables[0];

                ddl_INV_ID.DataBind();

                // An item with an empty value is put on top so the form starts with no investment
                // chosen.
                ListItem li = new ListItem("---- Select ----", "");
                ddl_INV_ID.Items.Insert(0, li);
            }
            else
            {
                // With no investments, the list holds just this one item.
                ListItem li = new ListItem("No Data Found.", "");
                ddl_INV_ID.Items.Insert(0, li);

            }

        }
        catch (Exception ae)
        {
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = ae.Message;
        }
    }

    /// <summary>
    /// The method is used for getting all details on particulaer id
    /// </summary>
    private void get_all()
    {
        try
        {           
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[2];

            // Exact ids are passed. The index page calls the same procedure with "%" for both ids
            // to list every record.
            spParams[0] = obj_db.dbParameter("@INV_PROF_ID", hid_INV_PROF_ID.Value, "String", "In");
            spParams[1] = obj_db.dbParameter("@INV_ID", ddl_INV_ID.SelectedValue.ToString(), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_PF_INVESTMENT_PROFIT", spParams);


            // Only the first returned row is used. With no rows, the boxes keep their current
            // text.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_INV_ID.SelectedValue= ds.Tables[0].Rows[0]["INV_ID"].ToString();
                txt_AMOUNT.Text = ds.Tables[0].Rows[0]["AMOUNT"].ToString();
                txt_DATE_FROM.Text = ds.Tables[0].Rows[0]["DATE_FROM"].ToString();
                txt_DATE_TO.Text = ds.Tables[0].Rows[0]["DATE_TO"].ToString();                        
            }

        }
        catch (Exception ae)
        {
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application Error :" + ae.Message;
        }
    }

    /// <summary>
    /// Fills the member grid for the selected investment and this profit record. Each row has the
    /// member's employee id, the current full name and assignment as of Global.sysdate, the
    /// percentage Amt_per, and the detail id when a detail row matches by INV_MEM_ID. Before the
    /// first save the hidden id is empty, so int.Parse throws and the error box shows instead of a
    /// grid.
    /// </summary>
    private void get_members()
    {
        try
        {

            string query;

            query = "select distinct PD.INV_PROF_DTL_ID ,I.EMPLOYEE_ID ,  (select FULL_NAME from per_all_people as p where PERSON_ID = I.EMPLOYEE_ID and '" + Global.sysdate + "' between p.EFFECTIVE_START_DATE and ISNULL(p.EFFECTIVE_END_DATE, GETDATE())) as Employee,  (select ASSIGNMENT_ID from PER_ALL_ASSIGNMENTS as a where a.PERSON_ID=i.EMPLOYEE_ID and '" + Global.sysdate + "' between a.EFFECTIVE_START_DATE and ISNULL(a.EFFECTIVE_END_DATE,GETDATE())) as assignment_id, Amt_per from PF_INVESTMENT_MEMBER I INNER JOIN PF_INVESTMENT_PROFIT AS P ON P.INV_ID = I.INV_ID full outer join PF_INVESTMENT_PROFIT_DTL as PD on PD.INV_PROF_ID = P.INV_PROF_ID and i.INV_MEM_ID=PD.INV_PROF_DTL_ID where I.INV_ID = " + int.Parse(ddl_INV_ID.SelectedValue).ToString() + " and P.INV_PROF_ID = " + int.Parse(hid_INV_PROF_ID.Value).ToString();


            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(query);

            grd_members.DataSource = ds.Tables[0];
            // Binding runs grd_members_RowDataBound for each row, which computes the amounts.
            grd_members.DataBind();
        }
        catch(Exception ae)
        {
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application Error :" + ae.Message;
        }

    }

    #endregion

    protected void grd_members_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Cell positions follow the grid's column order: cell 1 is the percentage, 2 the amount, 3
        // the detail id and 4 the value saved as employee id.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Example: an amount of 12000 and a percentage of 12.5 give 1500, shown as "1,500.00".
            // Rounding uses Math.Round's default to-even rule. An empty amount box makes
            // Double.Parse throw during binding, and get_members' catch reports it.
            e.Row.Cells[2].Text = (Math.Round(((Double.Parse(txt_AMOUNT.Text) * Double.Parse(e.Row.Cells[1].Text)) / 100), 2)).ToString("#,#.00");
        }
    }

    protected void btncal_Click(object sender, EventArgs e)
    {
        try
        {
            // Rebinding recomputes every row's amount from the amount box as it now stands,
            // without saving anything.
            get_members();
        }
        catch(Exception ae)
        {
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application Error :" + ae.Message;
        }
    }
    protected void btn_save_dtl_Click(object sender, EventArgs e)
    {
        try
        {
        foreach (GridViewRow row in grd_members.Rows)
        {
            // Values are read from the rendered cell text, so the saved amount is the rounded,
            // formatted figure from grd_members_RowDataBound.
            string percentage = row.Cells[1].Text;
            string amount = row.Cells[2].Text;
            // An empty grid cell renders as "&nbsp;", so that text is stripped before checking
            // whether a detail id exists.
            string dtlID = row.Cells[3].Text.Replace("&nbsp;","");
            string assiDetails = row.Cells[4].Text;

            // A row without a detail id is inserted and a row with one is updated. The message
            // shown reflects the last row processed.
            if (dtlID == "")
            {
                // Thousands separators are removed so "1,500.00" is sent as 1500.00.
                DML_DTL("I", dtlID, assiDetails, percentage, amount.Replace(",", ""));
                divMessage.Visible = true;
                lblMessage.Text = Global.save_msg;
            }
            else if (dtlID != "")
            {
                DML_DTL("U", dtlID, assiDetails, percentage, amount.Replace(",", ""));
                divMessage.Visible = true;
                lblMessage.Text = Global.update_msg;
            }
            
        }
        }
        catch (Exception ae)
        {
            divMessage.Visible = false;
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application Error :" + ae.Message;
        }
        // The grid is reloaded even after a failure, so detail ids from rows already inserted
        // appear.
        get_members();
    }
}
}
