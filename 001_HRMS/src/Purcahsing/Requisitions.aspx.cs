/*
 * Edits one purchase requisition: a header (number, type, description, status, operating unit) and
 * its lines, which are shown across four grids (Grd_Line, Grd_Source, Grd_Dtl, Grd_Curr). All four
 * grids bind the same line query plus one blank row, so row index N in every grid stands for the
 * same line. On first load the page decrypts the id from the query string into hid_REQUISITION_ID,
 * loads the header, fills the lookup dropdowns and binds the grids. Saving the header calls DML,
 * and row commands gather one row index from all four grids and pass it to DML_Lines. Lookup
 * buttons hand a DataSet to a popup page through Session; obj_db, spParams and ds are scratch
 * fields that every method overwrites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.UI.DataVisualization.Charting;

namespace HRMS.Purcahsing
{
    public partial class Requisitions : System.Web.UI.Page
    {
        #region LocalVariables
        /// <summary>
        /// Data-access helper shared by all methods. Each method assigns a new instance at its
        /// start, so no method depends on the instance another method left behind.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Parameter array, rebuilt for each call. Its length must equal the number of slots
        /// filled. In DML and DML_Lines the index of the output slot is also passed separately to
        /// ExecuteSP_GetReturnStringVal, so that number and this array must change together.
        /// </summary>
        SqlParameter[] spParams;
        /// <summary>
        /// Holds the latest fetched result set. The lookup handlers set it to null after storing it
        /// in Session, which leaves the Session entry as the only reference the popup can use.
        /// </summary>
        DataSet ds;
        #endregion

        #region Events
        /// <summary>
        /// Runs on every request, but all loading sits inside the first-request branch. On
        /// postbacks the controls come back from view state, and each event handler rebinds the
        /// grids it needs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // If grids were rebound here on postback, the values typed into their rows would be
            // replaced before the row command handlers could read them.
            if (!IsPostBack)
            {
                if ((Request.QueryString["id"] ?? "") != null)
                {
                    #region Global Functions
                    // The id arrives encrypted in the query string. The decrypted text is kept in
                    // hid_REQUISITION_ID, which GetAll, GetAllLines, DML, DML_Lines and the
                    // distribution redirect all read. That hidden field is therefore the only link
                    // between this page and the stored requisition.
                    hid_REQUISITION_ID.Value = Global.Decrypt(Request.QueryString["id"] ?? "");
                    #endregion

                    #region LocalFunctions

                    // GetAll runs before BindType and BindStatus have filled ddl_type and
                    // ddl_status. A DropDownList with no items keeps a SelectedValue assigned to
                    // it and applies that value when DataBind fills the list, so the header's type
                    // and status still end up selected. If the stored value is missing from the
                    // lookup, DataBind throws.
                    GetAll();
                    #endregion
                }
                // The header-level lookups are filled before any grid is bound. The grids'
                // RowDataBound handlers fill their own per-row dropdowns while the grids bind.
                BindType();
                BindStatus();
                // ddl_loc and ddl_DestinationType get their items here. When GetAllLines later
                // sets their SelectedValue from the first stored line, the value is matched
                // against this loaded list at once, and a value that is not in the list throws.
                BindLoc();
                BindOrg();
                BindDeliveryType();
                // Each grid is bound separately from the same line query. The row command handlers
                // read the controls at one row index from all four grids, so they rely on every
                // call returning the lines in the same order and count.
                GetAllLines(Grd_Line);
                GetAllLines(Grd_Source);
                GetAllLines(Grd_Dtl);
                GetAllLines(Grd_Curr);
            }
        }
        # endregion
        #region LocalFunctions
        private void BindType()
        {
            #region DataTable Declaration
            obj_db = new Database();
            ds = new DataSet();
            #endregion
            #region PROC PARAMETERS
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "REQ_DOC_TYPE", "String", "In");
            #endregion

            #region RETRIEVED DATA FROM DATABASE
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
            #endregion

            #region ASSIGN RETRIEVED DATA TO CONTROL
            // With no lookup rows the list is neither bound nor given a placeholder. It then stays
            // empty, and its SelectedValue reads as an empty string.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "desc";
                ddl_type.DataValueField = "id";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();

                // The placeholder is inserted after DataBind because DataBind replaces the item
                // list. Its empty value is what DML receives when nothing is chosen, and it also
                // matches a stored value that reads back as empty.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
            }
            #endregion
        }
        private void BindStatus()
        {
            #region DataTable Declaration
            obj_db = new Database();
            ds = new DataSet();

            #endregion

            #region PROC PARAMETERS
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PO_STATUS", "String", "In");
            #endregion

            #region RETRIEVED DATA FROM DATABASE
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
            #endregion

            #region ASSIGN RETRIEVED DATA TO CONTROL
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_status.DataTextField = "desc";
                ddl_status.DataValueField = "id";
                ddl_status.DataSource = ds;
                ddl_status.DataBind();

                ListItem li = new ListItem("--- Select ---", "");
                ddl_status.Items.Insert(0, li);
            }
            #endregion
        }
        /// <summary>
        /// Fills one currency dropdown inside a Grd_Curr row. Grd_Curr_RowDataBound calls it once
        /// per data row, so a grid of five rows runs five identical queries against FND_CURRENCIES.
        /// </summary>
        private void BindCurrency(DropDownList ddl_curr)
        {
            #region DataTable Declaration
            obj_db = new Database();
            ds = new DataSet();

            #endregion
            // The aliases rename CURRENCY_CODE and NAME to id and desc, the column names the
            // binding below expects. desc is bracketed because it is a SQL keyword.
            ds = obj_db.Local_GetDataSet("select CURRENCY_CODE as id,NAME as [desc] from FND_CURRENCIES");

            #region ASSIGN RETRIEVED DATA TO CONTROL
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_curr.DataTextField = "desc";
                ddl_curr.DataValueField = "id";
                ddl_curr.DataSource = ds;
                ddl_curr.DataBind();

                // This placeholder's value is "0", not empty as in the other lookups. DML_Lines
                // only swaps out an empty currency, so with the placeholder selected, "0" reaches
                // @CURRENCY_CODE as it is.
                ListItem li = new ListItem("--- Select ---", "0");
                ddl_curr.Items.Insert(0, li);
            }
            #endregion
        }
        /// <summary>
        /// Loads the current requisition's lines into the given grid and adds one empty row at the
        /// end for entering a new line. It is called for each of the four grids on first load and
        /// again after row commands. Each call also sets the header-level delivery dropdowns from
        /// the first line.
        /// </summary>
        private void GetAllLines(GridView grd)
        {
            #region DataTable Declaration
            obj_db = new Database();
            spParams = new SqlParameter[2];
            ds = new DataSet();
            #endregion
            #region PROC PARAMETERS        
            // The header id is read from hid_REQUISITION_ID, which is set on first load from the
            // query string or by DML after a header save.
            spParams[0] = obj_db.dbParameter("@REQUISITION_HEADER_ID", hid_REQUISITION_ID.Value, "String", "In");
            // "%" goes in place of a single line id. This is how the method asks for the header's
            // whole line set; how it is matched is up to the procedure.
            spParams[1] = obj_db.dbParameter("@REQUISITION_LINE_ID", "%", "String", "In");
            #endregion

            #region RETRIEVED DATA FROM DATABASE            
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_PO_REQUISITION_LINES", spParams);
            // Delivery location and destination type are stored per line but shown once, above the
            // grids. They are taken from the first returned line only, so the dropdowns show line
            // one's values. A null column reads back as an empty string, which matches the
            // placeholder item.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // This runs on every call, so binding all four grids sets both dropdowns four
                // times to the same values.
                ddl_DestinationType.SelectedValue = ds.Tables[0].Rows[0]["DESTINATION_TYPE_CODE"].ToString();
                ddl_loc.SelectedValue = ds.Tables[0].Rows[0]["DELIVER_TO_LOCATION_ID"].ToString();
            }
            #endregion
            // The loop adds one blank DataRow after the stored lines. For example, three saved
            // lines bind as four grid rows, and the fourth row has empty fields. Grd_Line's
            // handler inserts that blank row as a new line, while the other grids' handlers skip
            // it. With no saved lines, the grid still shows this one entry row.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }            
            // Binding raises RowDataBound once per row. Grd_Line_RowDataBound and
            // Grd_Curr_RowDataBound use it to fill each row's dropdown and restore its saved
            // value.
            grd.DataSource = ds.Tables[0];
            grd.DataBind();

        }
        /// <summary>
        /// Fills the line-type dropdown of one Grd_Line row from the PO_LINE_TYPE lookup. The
        /// caller sets the row's saved value afterwards, so the items must exist first for that
        /// value to match.
        /// </summary>
        private void BindLineType(DropDownList ddl_line_type)
        {
            #region DataTable Declaration
            obj_db = new Database();
            ds = new DataSet();
            #endregion

            #region PROC PARAMETERS
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PO_LINE_TYPE", "String", "In");
            #endregion

            #region RETRIEVED DATA FROM DATABASE
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
            #endregion

            #region ASSIGN RETRIEVED DATA TO CONTROL
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_line_type.DataValueField = "id";
                ddl_line_type.DataTextField = "desc";
                ddl_line_type.DataSource = ds;
                ddl_line_type.DataBind();

                ListItem li = new ListItem("--- Select ---", "");
                ddl_line_type.Items.Insert(0, li);
            }
            #endregion
        }
        private void BindDeliveryType()
        {
            #region DataTable Declaration
            obj_db = new Database();
            ds = new DataSet();

            #endregion

            #region PROC PARAMETERS
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "DELIVER_TYPE", "String", "In");
            #endregion

            #region RETRIEVED DATA FROM DATABASE
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
            #endregion

            #region ASSIGN RETRIEVED DATA TO CONTROL
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_DestinationType.DataValueField = "id";
                ddl_DestinationType.DataTextField = "desc";
                ddl_DestinationType.DataSource = ds;
                ddl_DestinationType.DataBind();

                ListItem li = new ListItem("--- Select ---", "");
                ddl_DestinationType.Items.Insert(0, li);
            }
            #endregion
        }
        private void BindOrg()
        {
            #region DataTable Declaration
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];

            #endregion

            #region PROC PARAMETERS

            #endregion

            #region RETRIEVED DATA FROM DATABASE
            // Aliases map the table's id and name to the id and desc names used by the binding
            // below.
            ds = obj_db.Local_GetDataSet("select ORGANIZATION_ID as id,NAME as [desc] from HR_ORGANIZATION_UNITS");
            #endregion

            #region ASSIGN RETRIEVED DATA TO CONTROL
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_org.DataValueField = "id";
                ddl_org.DataTextField = "desc";
                ddl_org.DataSource = ds;
                ddl_org.DataBind();

                ListItem li = new ListItem("--- Select ---", "");
                ddl_org.Items.Insert(0, li);
            }
            #endregion
        }
        private void BindLoc()
        {
            #region DataTable Declaration
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            #endregion

            #region PROC PARAMETERS
            #endregion

            #region RETRIEVED DATA FROM DATABASE
            // Every location id stored on a line must appear in this result. Otherwise setting
            // SelectedValue in GetAllLines throws when the page loads.
            ds = obj_db.Local_GetDataSet("select LOCATION_ID as id,DESCRIPTION as [desc] from HR_LOCATIONS");
            #endregion

            #region ASSIGN RETRIEVED DATA TO CONTROL
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_loc.DataValueField = "id";
                ddl_loc.DataTextField = "desc";
                ddl_loc.DataSource = ds;
                ddl_loc.DataBind();

                ListItem li = new ListItem("--- Select ---", "");
                ddl_loc.Items.Insert(0, li);
            }
            #endregion
        }
        /// <summary>
        /// Reads the header row for hid_REQUISITION_ID and copies its fields into the header
        /// controls. Only the first returned row is used.
        /// </summary>
        private void GetAll()
        {
            #region DataTable Declaration
            obj_db = new Database();
            spParams = new SqlParameter[1];
            #endregion

            ds = new DataSet();
            // The requisition being edited (hid_REQUISITION_ID) is passed; a new one finds no row.
            spParams[0] = obj_db.dbParameter("@REQUISITION_HEADER_ID", hid_REQUISITION_ID.Value, "String", "In");

            #region RETRIEVED DATA FROM DATABASE

            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_PO_REQUISITION_HEADERS_ALL", spParams);
            #endregion
            // With no row, the controls keep their defaults and hid_ORG_ID stays empty, and DML
            // later sends that empty value as @ORG_ID.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // ORG_ID goes to a hidden field and ORG_NAME to the visible text box. The
                // operating-unit lookup fills the same pair, so the saved id and the displayed
                // name stay together.
                hid_ORG_ID.Value = ds.Tables[0].Rows[0]["ORG_ID"].ToString();
                txt_operatingUnit.Text = ds.Tables[0].Rows[0]["ORG_NAME"].ToString();
                txt_Number.Text = ds.Tables[0].Rows[0]["SEGMENT1"].ToString();
                // ddl_type and ddl_status have no items yet at this point, so these values are
                // held and applied when BindType and BindStatus call DataBind.
                ddl_type.SelectedValue = ds.Tables[0].Rows[0]["TYPE_LOOKUP_CODE"].ToString();
                txt_Desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                ddl_status.SelectedValue = ds.Tables[0].Rows[0]["AUTHORIZATION_STATUS"].ToString();
            }
        }
        /// <summary>
        /// Saves the header through one procedure with a fixed array of 84 parameters. The
        /// operation code is "I" or "U", as btn_save_Click chooses. From the page come the id,
        /// number, description, status, type and org, plus the user and session ids from Session;
        /// every other slot gets DBNull.Value.ToString(). The returned id replaces
        /// hid_REQUISITION_ID.
        /// </summary>
        private void DML(string dml_type)
        {
            #region DataTable Declaration
            obj_db = new Database();
            // Indices 0 through 83 are filled. Adding a parameter means growing this array and
            // keeping @POUT's index equal to the last argument of ExecuteSP_GetReturnStringVal.
            spParams = new SqlParameter[84];
            #endregion
            #region PROC PARAMETERS

            // When btn_save_Click chooses an insert, this hidden id is empty, and this Int32
            // parameter receives that empty text. How dbParameter converts it is decided inside
            // dbParameter.
            spParams[0] = obj_db.dbParameter("@REQUISITION_HEADER_ID", hid_REQUISITION_ID.Value, "Int32", "In");
            // DBNull.Value.ToString() returns an empty string. Every slot filled this way
            // therefore hands dbParameter an empty string with the declared type.
            spParams[1] = obj_db.dbParameter("@PREPARER_ID", DBNull.Value.ToString(), "Int32", "In");
            // A missing Session entry becomes an empty string through ?. and ?? instead of
            // throwing. The "u_id" value fills both @LAST_UPDATED_BY and @CREATED_BY, and "s_id"
            // fills @LAST_UPDATE_LOGIN.
            spParams[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"] ?.ToString() ?? "", "Int32", "In");
            // The requisition number is taken from the text box as typed; GetAll fills it from
            // SEGMENT1 when loading.
            spParams[3] = obj_db.dbParameter("@SEGMENT1", txt_Number.Text, "String", "In");
            spParams[4] = obj_db.dbParameter("@SUMMARY_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[5] = obj_db.dbParameter("@ENABLED_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[6] = obj_db.dbParameter("@SEGMENT2", DBNull.Value.ToString(), "String", "In");
            spParams[7] = obj_db.dbParameter("@SEGMENT3", DBNull.Value.ToString(), "String", "In");
            spParams[8] = obj_db.dbParameter("@SEGMENT4", DBNull.Value.ToString(), "String", "In");
            spParams[9] = obj_db.dbParameter("@SEGMENT5", DBNull.Value.ToString(), "String", "In");
            spParams[10] = obj_db.dbParameter("@START_DATE_ACTIVE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[11] = obj_db.dbParameter("@END_DATE_ACTIVE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[12] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"] ?.ToString() ?? "", "Int32", "In");
            spParams[13] = obj_db.dbParameter("@CREATED_BY", Session["u_id"] ?.ToString() ?? "", "Int32", "In");
            spParams[14] = obj_db.dbParameter("@DESCRIPTION", txt_Desc.Text, "String", "In");
            // Status and type use the dropdowns' selected values, so with the placeholder chosen
            // both are sent as an empty string.
            spParams[15] = obj_db.dbParameter("@AUTHORIZATION_STATUS", ddl_status.SelectedValue, "String", "In");
            spParams[16] = obj_db.dbParameter("@NOTE_TO_AUTHORIZER", DBNull.Value.ToString(), "String", "In");
            spParams[17] = obj_db.dbParameter("@TYPE_LOOKUP_CODE", ddl_type.SelectedValue, "String", "In");
            spParams[18] = obj_db.dbParameter("@TRANSFERRED_TO_OE_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[19] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", DBNull.Value.ToString(), "String", "In");
            spParams[20] = obj_db.dbParameter("@ATTRIBUTE1", DBNull.Value.ToString(), "String", "In");
            spParams[21] = obj_db.dbParameter("@ATTRIBUTE2", DBNull.Value.ToString(), "String", "In");
            spParams[22] = obj_db.dbParameter("@ATTRIBUTE3", DBNull.Value.ToString(), "String", "In");
            spParams[23] = obj_db.dbParameter("@ATTRIBUTE4", DBNull.Value.ToString(), "String", "In");
            spParams[24] = obj_db.dbParameter("@ATTRIBUTE5", DBNull.Value.ToString(), "String", "In");
            spParams[25] = obj_db.dbParameter("@ON_LINE_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[26] = obj_db.dbParameter("@PRELIMINARY_RESEARCH_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[27] = obj_db.dbParameter("@RESEARCH_COMPLETE_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[28] = obj_db.dbParameter("@PREPARER_FINISHED_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[29] = obj_db.dbParameter("@PREPARER_FINISHED_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[30] = obj_db.dbParameter("@AGENT_RETURN_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[31] = obj_db.dbParameter("@AGENT_RETURN_NOTE", DBNull.Value.ToString(), "String", "In");
            spParams[32] = obj_db.dbParameter("@CANCEL_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[33] = obj_db.dbParameter("@ATTRIBUTE6", DBNull.Value.ToString(), "String", "In");
            spParams[34] = obj_db.dbParameter("@ATTRIBUTE7", DBNull.Value.ToString(), "String", "In");
            spParams[35] = obj_db.dbParameter("@ATTRIBUTE8", DBNull.Value.ToString(), "String", "In");
            spParams[36] = obj_db.dbParameter("@ATTRIBUTE9", DBNull.Value.ToString(), "String", "In");
            spParams[37] = obj_db.dbParameter("@ATTRIBUTE10", DBNull.Value.ToString(), "String", "In");
            spParams[38] = obj_db.dbParameter("@ATTRIBUTE11", DBNull.Value.ToString(), "String", "In");
            spParams[39] = obj_db.dbParameter("@ATTRIBUTE12", DBNull.Value.ToString(), "String", "In");
            spParams[40] = obj_db.dbParameter("@ATTRIBUTE13", DBNull.Value.ToString(), "String", "In");
            spParams[41] = obj_db.dbParameter("@ATTRIBUTE14", DBNull.Value.ToString(), "String", "In");
            spParams[42] = obj_db.dbParameter("@ATTRIBUTE15", DBNull.Value.ToString(), "String", "In");
            spParams[43] = obj_db.dbParameter("@USSGL_TRANSACTION_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[44] = obj_db.dbParameter("@GOVERNMENT_CONTEXT", DBNull.Value.ToString(), "String", "In");
            spParams[45] = obj_db.dbParameter("@REQUEST_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[46] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[47] = obj_db.dbParameter("@PROGRAM_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[48] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[49] = obj_db.dbParameter("@INTERFACE_SOURCE_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[50] = obj_db.dbParameter("@INTERFACE_SOURCE_LINE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[51] = obj_db.dbParameter("@CLOSED_CODE", DBNull.Value.ToString(), "String", "In");
            // The org id comes from the hidden field that GetAll or the operating-unit lookup
            // popup fills. It is empty for a new header until a lookup is made.
            spParams[52] = obj_db.dbParameter("@ORG_ID", hid_ORG_ID.Value, "Int32", "In");
            spParams[53] = obj_db.dbParameter("@WF_ITEM_TYPE", DBNull.Value.ToString(), "String", "In");
            spParams[54] = obj_db.dbParameter("@WF_ITEM_KEY", DBNull.Value.ToString(), "String", "In");
            spParams[55] = obj_db.dbParameter("@EMERGENCY_PO_NUM", DBNull.Value.ToString(), "String", "In");
            spParams[56] = obj_db.dbParameter("@PCARD_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[57] = obj_db.dbParameter("@APPS_SOURCE_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[58] = obj_db.dbParameter("@CBC_ACCOUNTING_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[59] = obj_db.dbParameter("@CHANGE_PENDING_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[60] = obj_db.dbParameter("@ACTIVE_SHOPPING_CART_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[61] = obj_db.dbParameter("@CONTRACTOR_STATUS", DBNull.Value.ToString(), "String", "In");
            spParams[62] = obj_db.dbParameter("@CONTRACTOR_REQUISITION_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[63] = obj_db.dbParameter("@SUPPLIER_NOTIFIED_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[64] = obj_db.dbParameter("@EMERGENCY_PO_ORG_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[65] = obj_db.dbParameter("@APPROVED_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[66] = obj_db.dbParameter("@TAX_ATTRIBUTE_UPDATE_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[67] = obj_db.dbParameter("@FIRST_APPROVER_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[68] = obj_db.dbParameter("@FIRST_POSITION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[69] = obj_db.dbParameter("@FEDERAL_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[70] = obj_db.dbParameter("@CONFORMED_HEADER_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[71] = obj_db.dbParameter("@REVISION_NUM", DBNull.Value.ToString(), "Int32", "In");
            spParams[72] = obj_db.dbParameter("@AMENDMENT_TYPE", DBNull.Value.ToString(), "String", "In");
            spParams[73] = obj_db.dbParameter("@AMENDMENT_STATUS", DBNull.Value.ToString(), "String", "In");
            spParams[74] = obj_db.dbParameter("@AMENDMENT_REASON", DBNull.Value.ToString(), "String", "In");
            spParams[75] = obj_db.dbParameter("@UDA_TEMPLATE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[76] = obj_db.dbParameter("@UDA_TEMPLATE_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[77] = obj_db.dbParameter("@CLM_ISSUING_OFFICE", DBNull.Value.ToString(), "String", "In");
            spParams[78] = obj_db.dbParameter("@CLM_COTR_OFFICE", DBNull.Value.ToString(), "String", "In");
            spParams[79] = obj_db.dbParameter("@CLM_COTR_CONTACT", DBNull.Value.ToString(), "String", "In");
            spParams[80] = obj_db.dbParameter("@CLM_PRIORITY_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[81] = obj_db.dbParameter("@SUGGESTED_AWARD_NO", DBNull.Value.ToString(), "String", "In");
            // The operation code tells the procedure whether to insert or update; both use the
            // same parameter set.
            spParams[82] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            // The only output parameter. Its position, 83, is the index given to
            // ExecuteSP_GetReturnStringVal below.
            spParams[83] = obj_db.dbParameter("@POUT", DBNull.Value.ToString(), "Int32", "Out");

            #endregion
            // The procedure's output replaces the hidden id. After an insert, the page therefore
            // holds the new header's id: the next save click takes the update branch, and later
            // line saves use it as @REQUISITION_HEADER_ID.
            hid_REQUISITION_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_PO_REQUISITION_HEADERS_ALL", spParams, 83);
        }
        private void DML_Lines(string dml_type, string line_id, string num, string line_type_id, string item_id, string cat_id, string desc, string uom_id, string qty, string price, string need_by, string amt, string note_to_agnt, string buyer, string rfq, string sup_itm, string rev, string urgnt, string justif, string nt_to_rcvr, string trans_id, string ref_no, string un_num, string hazard_id, string currency, string rate_type, string rate_date, string rate, string curr_price)
        {

            #region DataTable Declaration
            obj_db = new Database();
            // Size 212 matches indices 0 through 211. @OKE_CONTRACT_HEADER_ID comes after the
            // output slot, so the index given to ExecuteSP_GetReturnStringVal must follow @POUT's
            // position, not the array length.
            spParams = new SqlParameter[212];
            #endregion
            #region PROC PARAMETERS

            // The line id is passed as it comes, without the empty test the other inputs get. On
            // an insert from Grd_Line's blank row it is an empty string.
            spParams[0] = obj_db.dbParameter("@REQUISITION_LINE_ID", line_id, "Int32", "In");
            // The parent header id comes from hid_REQUISITION_ID, so lines saved before the header
            // has been saved carry whatever that field held.
            spParams[1] = obj_db.dbParameter("@REQUISITION_HEADER_ID", hid_REQUISITION_ID.Value, "Int32", "In");
            // Each caller value goes through the same test: an empty string becomes
            // DBNull.Value.ToString(), and anything else passes unchanged. For example, a qty of
            // "12" goes on as "12" typed Int32.
            spParams[2] = obj_db.dbParameter("@LINE_NUM", num == "" ? DBNull.Value.ToString() : num, "Int32", "In");
            spParams[3] = obj_db.dbParameter("@LINE_TYPE_ID", line_type_id == "" ? DBNull.Value.ToString() : line_type_id, "Int32", "In");
            spParams[4] = obj_db.dbParameter("@CATEGORY_ID", cat_id == "" ? DBNull.Value.ToString() : cat_id, "Int32", "In");
            spParams[5] = obj_db.dbParameter("@ITEM_DESCRIPTION", desc == "" ? DBNull.Value.ToString() : desc, "String", "In");
            spParams[6] = obj_db.dbParameter("@UNIT_MEAS_LOOKUP_CODE", uom_id == "" ? DBNull.Value.ToString() : uom_id, "Int32", "In");
            // Numeric and date texts are sent as the user typed them. Turning "12.5" into a Double
            // or a date string into a DateTime is left to dbParameter and the procedure, so the
            // text must be in a format they accept.
            spParams[7] = obj_db.dbParameter("@UNIT_PRICE", price == "" ? DBNull.Value.ToString() : price, "Double", "In");
            spParams[8] = obj_db.dbParameter("@QUANTITY", qty == "" ? DBNull.Value.ToString() : qty, "Int32", "In");
            // The delivery location is a header-level choice, not a row field, so saving any row
            // stamps it with the location selected at that moment.
            spParams[9] = obj_db.dbParameter("@DELIVER_TO_LOCATION_ID", ddl_loc.SelectedValue == "" ? DBNull.Value.ToString() : ddl_loc.SelectedValue, "Int32", "In");
            spParams[10] = obj_db.dbParameter("@TO_PERSON_ID", DBNull.Value.ToString(), "Int32", "In");
            // The same Session lookups as in DML. A missing entry becomes an empty string.
            spParams[11] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"] ?.ToString() ?? "", "Int32", "In");
            spParams[12] = obj_db.dbParameter("@SOURCE_TYPE_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[13] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"] ?.ToString() ?? "", "Int32", "In");
            spParams[14] = obj_db.dbParameter("@CREATED_BY", Session["u_id"] ?.ToString() ?? "", "Int32", "In");
            spParams[15] = obj_db.dbParameter("@ITEM_ID", item_id == "" ? DBNull.Value.ToString() : item_id, "Int32", "In");
            spParams[16] = obj_db.dbParameter("@ITEM_REVISION", rev, "String", "In");
            spParams[17] = obj_db.dbParameter("@QUANTITY_DELIVERED", DBNull.Value.ToString(), "Int32", "In");
            spParams[18] = obj_db.dbParameter("@SUGGESTED_BUYER_ID", buyer == "" ? DBNull.Value.ToString() : buyer, "Int32", "In");
            spParams[19] = obj_db.dbParameter("@ENCUMBERED_FLAG", DBNull.Value.ToString(), "String", "In");
            // The callers always map the checkbox to "Y" or "N", so the empty branch of this test
            // is never taken.
            spParams[20] = obj_db.dbParameter("@RFQ_REQUIRED_FLAG", rfq == "" ? DBNull.Value.ToString() : rfq, "String", "In");
            // The need-by date is the raw text from the row's need-by box, typed DateTime.
            spParams[21] = obj_db.dbParameter("@NEED_BY_DATE", need_by == "" ? DBNull.Value.ToString() : need_by, "DateTime", "In");
            spParams[22] = obj_db.dbParameter("@LINE_LOCATION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[23] = obj_db.dbParameter("@MODIFIED_BY_AGENT_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[24] = obj_db.dbParameter("@PARENT_REQ_LINE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[25] = obj_db.dbParameter("@JUSTIFICATION", justif == "" ? DBNull.Value.ToString() : justif, "String", "In");
            spParams[26] = obj_db.dbParameter("@NOTE_TO_AGENT", note_to_agnt == "" ? DBNull.Value.ToString() : note_to_agnt, "String", "In");
            spParams[27] = obj_db.dbParameter("@NOTE_TO_RECEIVER", nt_to_rcvr == "" ? DBNull.Value.ToString() : nt_to_rcvr, "String", "In");
            spParams[28] = obj_db.dbParameter("@PURCHASING_AGENT_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[29] = obj_db.dbParameter("@DOCUMENT_TYPE_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[30] = obj_db.dbParameter("@BLANKET_PO_HEADER_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[31] = obj_db.dbParameter("@BLANKET_PO_LINE_NUM", DBNull.Value.ToString(), "Int32", "In");
            // The currency comes from the Grd_Curr row's dropdown. With its placeholder selected
            // this is "0", not empty.
            spParams[32] = obj_db.dbParameter("@CURRENCY_CODE", currency == "" ? DBNull.Value.ToString() : currency, "String", "In");
            spParams[33] = obj_db.dbParameter("@RATE_TYPE", rate_type == "" ? DBNull.Value.ToString() : rate_type, "String", "In");
            spParams[34] = obj_db.dbParameter("@RATE_DATE", rate_date == "" ? DBNull.Value.ToString() : rate_date, "DateTime", "In");
            spParams[35] = obj_db.dbParameter("@RATE", rate == "" ? DBNull.Value.ToString() : rate, "Double", "In");
            spParams[36] = obj_db.dbParameter("@CURRENCY_UNIT_PRICE", curr_price == "" ? DBNull.Value.ToString() : curr_price, "Double", "In");
            spParams[37] = obj_db.dbParameter("@SUGGESTED_VENDOR_NAME", DBNull.Value.ToString(), "String", "In");
            spParams[38] = obj_db.dbParameter("@SUGGESTED_VENDOR_LOCATION", DBNull.Value.ToString(), "String", "In");
            spParams[39] = obj_db.dbParameter("@SUGGESTED_VENDOR_CONTACT", DBNull.Value.ToString(), "String", "In");
            spParams[40] = obj_db.dbParameter("@SUGGESTED_VENDOR_PHONE", DBNull.Value.ToString(), "String", "In");
            spParams[41] = obj_db.dbParameter("@SUGGESTED_VENDOR_PRODUCT_CODE", sup_itm == "" ? DBNull.Value.ToString() : sup_itm, "String", "In");
            spParams[42] = obj_db.dbParameter("@UN_NUMBER_ID", un_num == "" ? DBNull.Value.ToString() : un_num, "Int32", "In");
            // The hazard id comes from a hidden field that the hazard lookup fills with a
            // LOOKUP_CODE. Because the parameter is typed Int32, those codes must be numeric text.
            spParams[43] = obj_db.dbParameter("@HAZARD_CLASS_ID", hazard_id == "" ? DBNull.Value.ToString() : hazard_id, "Int32", "In");
            spParams[44] = obj_db.dbParameter("@MUST_USE_SUGG_VENDOR_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[45] = obj_db.dbParameter("@REFERENCE_NUM", ref_no == "" ? DBNull.Value.ToString() : ref_no, "String", "In");
            spParams[46] = obj_db.dbParameter("@ON_RFQ_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[47] = obj_db.dbParameter("@URGENT_FLAG", urgnt == "" ? DBNull.Value.ToString() : urgnt, "String", "In");
            spParams[48] = obj_db.dbParameter("@CANCEL_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[49] = obj_db.dbParameter("@SOURCE_ORGANIZATION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[50] = obj_db.dbParameter("@SOURCE_SUBINVENTORY", DBNull.Value.ToString(), "String", "In");
            // The header-level destination type, shared by all lines like the location above.
            spParams[51] = obj_db.dbParameter("@DESTINATION_TYPE_CODE", ddl_DestinationType.SelectedValue == "" ? DBNull.Value.ToString() : ddl_DestinationType.SelectedValue, "String", "In");
            // The destination organization comes from the header's ddl_org. It is empty when the
            // placeholder is selected, and the empty test turns that into DBNull.Value.ToString().
            spParams[52] = obj_db.dbParameter("@DESTINATION_ORGANIZATION_ID", ddl_org.SelectedValue == "" ? DBNull.Value.ToString() : ddl_org.SelectedValue, "Int32", "In");
            spParams[53] = obj_db.dbParameter("@DESTINATION_SUBINVENTORY", DBNull.Value.ToString(), "String", "In");
            spParams[54] = obj_db.dbParameter("@QUANTITY_CANCELLED", DBNull.Value.ToString(), "Int32", "In");
            spParams[55] = obj_db.dbParameter("@CANCEL_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[56] = obj_db.dbParameter("@CANCEL_REASON", DBNull.Value.ToString(), "String", "In");
            spParams[57] = obj_db.dbParameter("@CLOSED_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[58] = obj_db.dbParameter("@AGENT_RETURN_NOTE", DBNull.Value.ToString(), "String", "In");
            spParams[59] = obj_db.dbParameter("@CHANGED_AFTER_RESEARCH_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[60] = obj_db.dbParameter("@VENDOR_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[61] = obj_db.dbParameter("@VENDOR_SITE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[62] = obj_db.dbParameter("@VENDOR_CONTACT_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[63] = obj_db.dbParameter("@RESEARCH_AGENT_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[64] = obj_db.dbParameter("@ON_LINE_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[65] = obj_db.dbParameter("@WIP_ENTITY_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[66] = obj_db.dbParameter("@WIP_LINE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[67] = obj_db.dbParameter("@WIP_REPETITIVE_SCHEDULE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[68] = obj_db.dbParameter("@WIP_OPERATION_SEQ_NUM", DBNull.Value.ToString(), "Int32", "In");
            spParams[69] = obj_db.dbParameter("@WIP_RESOURCE_SEQ_NUM", DBNull.Value.ToString(), "Int32", "In");
            spParams[70] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", DBNull.Value.ToString(), "String", "In");
            spParams[71] = obj_db.dbParameter("@DESTINATION_CONTEXT", DBNull.Value.ToString(), "String", "In");
            spParams[72] = obj_db.dbParameter("@INVENTORY_SOURCE_CONTEXT", DBNull.Value.ToString(), "String", "In");
            spParams[73] = obj_db.dbParameter("@VENDOR_SOURCE_CONTEXT", DBNull.Value.ToString(), "String", "In");
            spParams[74] = obj_db.dbParameter("@ATTRIBUTE1", DBNull.Value.ToString(), "Strng", "In");
            spParams[75] = obj_db.dbParameter("@ATTRIBUTE2", DBNull.Value.ToString(), "Strng", "In");
            spParams[76] = obj_db.dbParameter("@ATTRIBUTE3", DBNull.Value.ToString(), "Strng", "In");
            spParams[77] = obj_db.dbParameter("@ATTRIBUTE4", DBNull.Value.ToString(), "Strng", "In");
            spParams[78] = obj_db.dbParameter("@ATTRIBUTE5", DBNull.Value.ToString(), "Strng", "In");
            spParams[79] = obj_db.dbParameter("@ATTRIBUTE6", DBNull.Value.ToString(), "Strng", "In");
            spParams[80] = obj_db.dbParameter("@ATTRIBUTE7", DBNull.Value.ToString(), "Strng", "In");
            spParams[81] = obj_db.dbParameter("@ATTRIBUTE8", DBNull.Value.ToString(), "Strng", "In");
            spParams[82] = obj_db.dbParameter("@ATTRIBUTE9", DBNull.Value.ToString(), "Strng", "In");
            spParams[83] = obj_db.dbParameter("@ATTRIBUTE10", DBNull.Value.ToString(), "Strng", "In");
            spParams[84] = obj_db.dbParameter("@ATTRIBUTE11", DBNull.Value.ToString(), "Strng", "In");
            spParams[85] = obj_db.dbParameter("@ATTRIBUTE12", DBNull.Value.ToString(), "Strng", "In");
            spParams[86] = obj_db.dbParameter("@ATTRIBUTE13", DBNull.Value.ToString(), "Strng", "In");
            spParams[87] = obj_db.dbParameter("@ATTRIBUTE14", DBNull.Value.ToString(), "Strng", "In");
            spParams[88] = obj_db.dbParameter("@ATTRIBUTE15", DBNull.Value.ToString(), "Strng", "In");
            spParams[89] = obj_db.dbParameter("@BOM_RESOURCE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[90] = obj_db.dbParameter("@REQUEST_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[91] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[92] = obj_db.dbParameter("@PROGRAM_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[93] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[94] = obj_db.dbParameter("@USSGL_TRANSACTION_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[95] = obj_db.dbParameter("@GOVERNMENT_CONTEXT", DBNull.Value.ToString(), "String", "In");
            spParams[96] = obj_db.dbParameter("@CLOSED_REASON", DBNull.Value.ToString(), "String", "In");
            spParams[97] = obj_db.dbParameter("@CLOSED_DATE", DBNull.Value.ToString(), "DateTime", "In");
            // The transaction reason code is taken from the hidden field that the Transnature
            // lookup fills, passed without the empty test.
            spParams[98] = obj_db.dbParameter("@TRANSACTION_REASON_CODE", trans_id, "String", "In");
            spParams[99] = obj_db.dbParameter("@QUANTITY_RECEIVED", DBNull.Value.ToString(), "Int32", "In");
            spParams[100] = obj_db.dbParameter("@SOURCE_REQ_LINE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[101] = obj_db.dbParameter("@ORG_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[102] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1", DBNull.Value.ToString(), "String", "In");
            spParams[103] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", DBNull.Value.ToString(), "String", "In");
            spParams[104] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", DBNull.Value.ToString(), "String", "In");
            spParams[105] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", DBNull.Value.ToString(), "String", "In");
            spParams[106] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", DBNull.Value.ToString(), "String", "In");
            spParams[107] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6", DBNull.Value.ToString(), "String", "In");
            spParams[108] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7", DBNull.Value.ToString(), "String", "In");
            spParams[109] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8", DBNull.Value.ToString(), "String", "In");
            spParams[110] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", DBNull.Value.ToString(), "String", "In");
            spParams[111] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10", DBNull.Value.ToString(), "String", "In");
            spParams[112] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE11", DBNull.Value.ToString(), "String", "In");
            spParams[113] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE12", DBNull.Value.ToString(), "String", "In");
            spParams[114] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE13", DBNull.Value.ToString(), "String", "In");
            spParams[115] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE14", DBNull.Value.ToString(), "String", "In");
            spParams[116] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE15", DBNull.Value.ToString(), "String", "In");
            spParams[117] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE16", DBNull.Value.ToString(), "String", "In");
            spParams[118] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE17", DBNull.Value.ToString(), "String", "In");
            spParams[119] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE18", DBNull.Value.ToString(), "String", "In");
            spParams[120] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE19", DBNull.Value.ToString(), "String", "In");
            spParams[121] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE20", DBNull.Value.ToString(), "String", "In");
            spParams[122] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", DBNull.Value.ToString(), "String", "In");
            spParams[123] = obj_db.dbParameter("@KANBAN_CARD_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[124] = obj_db.dbParameter("@CATALOG_TYPE", DBNull.Value.ToString(), "String", "In");
            spParams[125] = obj_db.dbParameter("@CATALOG_SOURCE", DBNull.Value.ToString(), "String", "In");
            spParams[126] = obj_db.dbParameter("@MANUFACTURER_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[127] = obj_db.dbParameter("@MANUFACTURER_NAME", DBNull.Value.ToString(), "String", "In");
            spParams[128] = obj_db.dbParameter("@MANUFACTURER_PART_NUMBER", DBNull.Value.ToString(), "String", "In");
            spParams[129] = obj_db.dbParameter("@REQUESTER_EMAIL", DBNull.Value.ToString(), "String", "In");
            spParams[130] = obj_db.dbParameter("@REQUESTER_FAX", DBNull.Value.ToString(), "String", "In");
            spParams[131] = obj_db.dbParameter("@REQUESTER_PHONE", DBNull.Value.ToString(), "String", "In");
            spParams[132] = obj_db.dbParameter("@UNSPSC_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[133] = obj_db.dbParameter("@OTHER_CATEGORY_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[134] = obj_db.dbParameter("@SUPPLIER_DUNS", DBNull.Value.ToString(), "String", "In");
            spParams[135] = obj_db.dbParameter("@TAX_STATUS_INDICATOR", DBNull.Value.ToString(), "String", "In");
            spParams[136] = obj_db.dbParameter("@PCARD_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[137] = obj_db.dbParameter("@NEW_SUPPLIER_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[138] = obj_db.dbParameter("@AUTO_RECEIVE_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[139] = obj_db.dbParameter("@TAX_USER_OVERRIDE_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[140] = obj_db.dbParameter("@TAX_CODE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[141] = obj_db.dbParameter("@NOTE_TO_VENDOR", DBNull.Value.ToString(), "String", "In");
            spParams[142] = obj_db.dbParameter("@OKE_CONTRACT_VERSION_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[143] = obj_db.dbParameter("@ITEM_SOURCE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[144] = obj_db.dbParameter("@SUPPLIER_REF_NUMBER", DBNull.Value.ToString(), "String", "In");
            spParams[145] = obj_db.dbParameter("@SECONDARY_UNIT_OF_MEASURE", DBNull.Value.ToString(), "String", "In");
            spParams[146] = obj_db.dbParameter("@SECONDARY_QUANTITY", DBNull.Value.ToString(), "Int32", "In");
            spParams[147] = obj_db.dbParameter("@PREFERRED_GRADE", DBNull.Value.ToString(), "String", "In");
            spParams[148] = obj_db.dbParameter("@SECONDARY_QUANTITY_RECEIVED", DBNull.Value.ToString(), "Int32", "In");
            spParams[149] = obj_db.dbParameter("@SECONDARY_QUANTITY_CANCELLED", DBNull.Value.ToString(), "Int32", "In");
            spParams[150] = obj_db.dbParameter("@VMI_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[151] = obj_db.dbParameter("@AUCTION_HEADER_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[152] = obj_db.dbParameter("@AUCTION_DISPLAY_NUMBER", DBNull.Value.ToString(), "String", "In");
            spParams[153] = obj_db.dbParameter("@AUCTION_LINE_NUMBER", DBNull.Value.ToString(), "Int32", "In");
            spParams[154] = obj_db.dbParameter("@REQS_IN_POOL_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[155] = obj_db.dbParameter("@BID_NUMBER", DBNull.Value.ToString(), "Int32", "In");
            spParams[156] = obj_db.dbParameter("@BID_LINE_NUMBER", DBNull.Value.ToString(), "Int32", "In");
            spParams[157] = obj_db.dbParameter("@NONCAT_TEMPLATE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[158] = obj_db.dbParameter("@SUGGESTED_VENDOR_CONTACT_FAX", DBNull.Value.ToString(), "String", "In");
            spParams[159] = obj_db.dbParameter("@SUGGESTED_VENDOR_CONTACT_EMAIL", DBNull.Value.ToString(), "String", "In");
            // The amount is taken from Grd_Line's amount box. The callers do not pass the Grd_Curr
            // price and amount boxes.
            spParams[160] = obj_db.dbParameter("@AMOUNT", amt == "" ? DBNull.Value.ToString() : amt, "Double", "In");
            spParams[161] = obj_db.dbParameter("@CURRENCY_AMOUNT", DBNull.Value.ToString(), "Int32", "In");
            spParams[162] = obj_db.dbParameter("@LABOR_REQ_LINE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[163] = obj_db.dbParameter("@JOB_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[164] = obj_db.dbParameter("@JOB_LONG_DESCRIPTION", DBNull.Value.ToString(), "String", "In");
            spParams[165] = obj_db.dbParameter("@CONTRACTOR_STATUS", DBNull.Value.ToString(), "String", "In");
            spParams[166] = obj_db.dbParameter("@CONTACT_INFORMATION", DBNull.Value.ToString(), "String", "In");
            spParams[167] = obj_db.dbParameter("@SUGGESTED_SUPPLIER_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[168] = obj_db.dbParameter("@CANDIDATE_SCREENING_REQD_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[169] = obj_db.dbParameter("@CANDIDATE_FULL_NAME", DBNull.Value.ToString(), "String", "In");
            spParams[170] = obj_db.dbParameter("@ASSIGNMENT_END_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[171] = obj_db.dbParameter("@OVERTIME_ALLOWED_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[172] = obj_db.dbParameter("@CONTRACTOR_REQUISITION_FLAG", DBNull.Value.ToString(), "Int32", "In");
            spParams[173] = obj_db.dbParameter("@DROP_SHIP_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[174] = obj_db.dbParameter("@CANDIDATE_FIRST_NAME", DBNull.Value.ToString(), "String", "In");
            spParams[175] = obj_db.dbParameter("@CANDIDATE_LAST_NAME", DBNull.Value.ToString(), "String", "In");
            spParams[176] = obj_db.dbParameter("@ASSIGNMENT_START_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[177] = obj_db.dbParameter("@ORDER_TYPE_LOOKUP_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[178] = obj_db.dbParameter("@PURCHASE_BASIS", DBNull.Value.ToString(), "String", "In");
            spParams[179] = obj_db.dbParameter("@MATCHING_BASIS", DBNull.Value.ToString(), "String", "In");
            spParams[180] = obj_db.dbParameter("@NEGOTIATED_BY_PREPARER_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[181] = obj_db.dbParameter("@SHIP_METHOD", DBNull.Value.ToString(), "String", "In");
            spParams[182] = obj_db.dbParameter("@ESTIMATED_PICKUP_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[183] = obj_db.dbParameter("@SUPPLIER_NOTIFIED_FOR_CANCEL", DBNull.Value.ToString(), "String", "In");
            spParams[184] = obj_db.dbParameter("@BASE_UNIT_PRICE", DBNull.Value.ToString(), "Int32", "In");
            spParams[185] = obj_db.dbParameter("@AT_SOURCING_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[186] = obj_db.dbParameter("@TAX_ATTRIBUTE_UPDATE_CODE", DBNull.Value.ToString(), "String", "In");
            spParams[187] = obj_db.dbParameter("@TAX_NAME", DBNull.Value.ToString(), "String", "In");
            spParams[188] = obj_db.dbParameter("@TRANSFERRED_TO_OE_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[189] = obj_db.dbParameter("@CONFORMED_LINE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[190] = obj_db.dbParameter("@AMENDMENT_TYPE", DBNull.Value.ToString(), "String", "In");
            spParams[191] = obj_db.dbParameter("@AMENDMENT_STATUS", DBNull.Value.ToString(), "String", "In");
            spParams[192] = obj_db.dbParameter("@LINE_NUM_DISPLAY", DBNull.Value.ToString(), "String", "In");
            spParams[193] = obj_db.dbParameter("@GROUP_LINE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[194] = obj_db.dbParameter("@CLM_INFO_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[195] = obj_db.dbParameter("@CLM_OPTION_INDICATOR", DBNull.Value.ToString(), "String", "In");
            spParams[196] = obj_db.dbParameter("@CLM_BASE_LINE_NUM", DBNull.Value.ToString(), "Int32", "In");
            spParams[197] = obj_db.dbParameter("@CLM_OPTION_NUM", DBNull.Value.ToString(), "Int32", "In");
            spParams[198] = obj_db.dbParameter("@CLM_OPTION_FROM_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[199] = obj_db.dbParameter("@CLM_OPTION_TO_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[200] = obj_db.dbParameter("@CLM_FUNDED_FLAG", DBNull.Value.ToString(), "String", "In");
            spParams[201] = obj_db.dbParameter("@UDA_TEMPLATE_ID", DBNull.Value.ToString(), "Int32", "In");
            spParams[202] = obj_db.dbParameter("@CONTRACT_TYPE", DBNull.Value.ToString(), "String", "In");
            spParams[203] = obj_db.dbParameter("@COST_CONSTRAINT", DBNull.Value.ToString(), "String", "In");
            spParams[204] = obj_db.dbParameter("@AMENDMENT_RESPONSE_REASON", DBNull.Value.ToString(), "String", "In");
            spParams[205] = obj_db.dbParameter("@CLM_PERIOD_PERF_START_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[206] = obj_db.dbParameter("@CLM_PERIOD_PERF_END_DATE", DBNull.Value.ToString(), "DateTime", "In");
            spParams[207] = obj_db.dbParameter("@CLM_EXTENDED_ITEM_DESCRIPTION", DBNull.Value.ToString(), "String", "In");
            spParams[208] = obj_db.dbParameter("@CLM_OPTION_EXERCISED", DBNull.Value.ToString(), "String", "In");
            // The operation code chosen by the row handlers: "I" only from Grd_Line's handler for
            // a row with no line id, and "U" otherwise.
            spParams[209] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            // The output slot sits at index 210. That is the index passed in the execute call
            // below.
            spParams[210] = obj_db.dbParameter("@POUT", DBNull.Value.ToString(), "Int32", "Out");
            spParams[211] = obj_db.dbParameter("@OKE_CONTRACT_HEADER_ID", DBNull.Value.ToString(), "Int32", "In");
            #endregion

            // Runs the line procedure and reads the value of the @POUT slot, index 210.
            line_id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_PO_REQUISITION_LINES_ALL", spParams, 210);
        }
        #endregion
        #region Lov's
        /// <summary>
        /// Opens the shared lookup popup with business groups for the header's operating unit. Data
        /// reaches the popup through Session under "lovs_ds" and "lovs_rtn_info". Those key names
        /// go in the popup's query string so it knows where to look. These keys differ from the
        /// "lov_" keys used by the row lookups.
        /// </summary>
        protected void btn_lov_operatingUnit_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // The id column comes first and the name second. That order matches positions 1 and 2
            // recorded in rInfo below.
            string ls_qry = "select BUSINESS_GROUP_ID id,BUSINESS_GROUP_NAME as [desc] from HR_BUSINESS_GROUP";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(ls_qry);

            string url, sScriptAngular;
            if (ds.Tables[0].Rows.Count > 0)
            {
                // rInfo pairs a control's ClientID, the id the browser sees, with a column
                // position in the result. Here hid_ORG_ID gets position 1 (the id), and
                // txt_operatingUnit gets position 2 (the name).
                Dictionary<string, int> rInfo = new Dictionary<string, int>();
                rInfo.Add(hid_ORG_ID.ClientID, 1);
                rInfo.Add(txt_operatingUnit.ClientID, 2);

                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = rInfo;
            }
            else
            {
                // With no rows, only the empty DataSet is stored, and "lovs_rtn_info" keeps
                // whatever an earlier lookup in this session put there.
                Session["lovs_ds"] = ds;                
            }
            url = "/Lov/lov.aspx";
            // The window name 'popup_window' is shared by all lookups on this page, so the browser
            // reuses one window for a second lookup.
            sScriptAngular = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Response.Write during event handling puts the script ahead of the page's own markup,
            // so it runs as soon as the browser parses the postback response.
            Response.Write("<script language=javascript>" + sScriptAngular + "</script>");
        }
        protected void btn_lov_partname_Click(object sender, EventArgs e)
        {
            
        }
        #endregion

        protected void Grd_Line_RowCommand(object sender, GridViewCommandEventArgs e)
        {

        }

        /// <summary>
        /// For each data row of Grd_Line, fills the line-type dropdown and restores the row's saved
        /// value from hid_line_type. The RowType check skips header and footer rows, which lack
        /// these controls.
        /// </summary>
        protected void Grd_Line_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_line_type = e.Row.FindControl("ddl_line_type") as DropDownList;
                HiddenField hid_line_type = e.Row.FindControl("hid_line_type") as HiddenField;

                // The items must be loaded before the selection is set. The blank entry row has an
                // empty hidden value, so it stays on the placeholder.
                BindLineType(ddl_line_type);

                // A saved line type that is missing from the PO_LINE_TYPE lookup makes this
                // assignment throw during binding.
                if (hid_line_type.Value != "")
                {
                    ddl_line_type.SelectedValue = hid_line_type.Value;
                }
            }

        }

        /// <summary>
        /// Saves a line from the Grd_Source tab. It takes the clicked row's index and reads that
        /// index from all four grids, so the values in the other tabs' matching rows are saved
        /// together with this grid's edits.
        /// </summary>
        protected void Grd_Source_RowCommand(object sender, GridViewCommandEventArgs e)

        {

            // The command source must be a LinkButton, or the cast throws. A control inside a
            // GridView template has its GridViewRow as NamingContainer, which gives the row index.
            LinkButton lnkBtn = (LinkButton)e.CommandSource;

            GridViewRow gvr = (GridViewRow)lnkBtn.NamingContainer;

            int gRow = gvr.RowIndex;

            // Only "gadd" saves anything. Any other command name falls through to the rebind at
            // the end.
            if (e.CommandName == "gadd")

            {

                // Reading Grd_Line.Rows[gRow] works because each grid is bound to the same line
                // rows plus one blank row, so all four grids have the same row count.
                HiddenField hid_line_Number = Grd_Line.Rows[gRow].FindControl("hid_line_id") as HiddenField;
                
                string line_id = hid_line_Number.Value;

                TextBox txt_line_Number = Grd_Line.Rows[gRow].FindControl("txt_line_Number") as TextBox;
                string num =  txt_line_Number.Text;

                DropDownList ddl_line_type = Grd_Line.Rows[gRow].FindControl("ddl_line_type") as DropDownList;
                string line_type_id =  ddl_line_type.SelectedValue;

                HiddenField hid_Item = Grd_Line.Rows[gRow].FindControl("hid_Item") as HiddenField;
                string item_id = hid_Item.Value;

                TextBox txt_rev = Grd_Line.Rows[gRow].FindControl("txt_rev") as TextBox;
                string rev= txt_rev.Text;

                HiddenField hid_Cat = Grd_Line.Rows[gRow].FindControl("hid_Cat") as HiddenField;
                string cat_id = hid_Cat.Value;

                TextBox txt_Desc = Grd_Line.Rows[gRow].FindControl("txt_Desc") as TextBox;
                string desc = txt_Desc.Text;

                HiddenField hid_UOM = Grd_Line.Rows[gRow].FindControl("hid_UOM") as HiddenField;
                string uom_id = hid_UOM.Value;

                TextBox txt_qty = Grd_Line.Rows[gRow].FindControl("txt_qty") as TextBox;
                string qty =  txt_qty.Text;

                TextBox txt_Price = Grd_Line.Rows[gRow].FindControl("txt_Price") as TextBox;
                string price = txt_Price.Text;

                TextBox txt_Promised = Grd_Line.Rows[gRow].FindControl("txt_Promised") as TextBox;
                string promsd = txt_Promised.Text;

                TextBox txt_Needby = Grd_Line.Rows[gRow].FindControl("txt_Needby") as TextBox;
                string need_by = txt_Needby.Text;

                TextBox txt_Amount = Grd_Line.Rows[gRow].FindControl("txt_Amount") as TextBox;
                string amt = txt_Amount.Text;

                TextBox txt_chargAccount = Grd_Line.Rows[gRow].FindControl("txt_chargAccount") as TextBox;
                string ac = txt_chargAccount.Text;

                CheckBox chk_rsvrd = Grd_Line.Rows[gRow].FindControl("chk_rsvrd") as CheckBox;
                bool rv = chk_rsvrd.Checked;

                // hid_src_id holds this grid's line id and decides below whether an update
                // happens.
                HiddenField hid_src_id = Grd_Source.Rows[gRow].FindControl("hid_src_id") as HiddenField;
                string src_id = hid_src_id.Value;

                TextBox txt_note_buyr = Grd_Source.Rows[gRow].FindControl("txt_note_buyr") as TextBox;
                string note_to_agnt =  txt_note_buyr.Text;

                HiddenField hid_sug_buyer = Grd_Source.Rows[gRow].FindControl("hid_sug_buyer") as HiddenField;
                string buyer =  hid_sug_buyer.Value;

                CheckBox chk_rfq = Grd_Source.Rows[gRow].FindControl("chk_rfq") as CheckBox;
                // Checkbox states are turned into the "Y"/"N" text the line procedure receives.
                string rfq = chk_rfq.Checked==true?"Y":"N";

                TextBox txt_sup_itm = Grd_Source.Rows[gRow].FindControl("txt_sup_itm") as TextBox;
                string sup_itm = txt_sup_itm.Text;

                TextBox txt_Doctype = Grd_Source.Rows[gRow].FindControl("txt_Doctype") as TextBox;
                string d_id = txt_Doctype.Text;

                TextBox txt_Doc = Grd_Source.Rows[gRow].FindControl("Doc") as TextBox;
                string d_num = txt_Doc.Text;

                TextBox txt_Line = Grd_Source.Rows[gRow].FindControl("txt_Line") as TextBox;
                string l_num = txt_Line.Text;

                CheckBox chk_globl = Grd_Source.Rows[gRow].FindControl("chk_globl") as CheckBox;
                bool gl = chk_globl.Checked;

                TextBox txt_Owningorg1 = Grd_Source.Rows[gRow].FindControl("txt_Owningorg1") as TextBox;
                string org = txt_Owningorg1.Text;

                TextBox txt_ContractNum = Grd_Source.Rows[gRow].FindControl("txt_ContractNum") as TextBox;
                string c_num = txt_ContractNum.Text;

                TextBox txt_Rev = Grd_Source.Rows[gRow].FindControl("txt_Rev") as TextBox;
                string crev = txt_Rev.Text;

                // Values from the detail tab's row at the same index.
                HiddenField hid_dtl_req = Grd_Dtl.Rows[gRow].FindControl("hid_dtl_req") as HiddenField;
                string dtl_req = hid_dtl_req.Value;

                TextBox txt_dtl_Number = Grd_Dtl.Rows[gRow].FindControl("txt_dtl_Number") as TextBox;
                string dtl_num = txt_dtl_Number.Text;

                CheckBox chk_urg = Grd_Dtl.Rows[gRow].FindControl("chk_urg") as CheckBox;
                string urgnt = chk_urg.Checked==true?"Y":"N";

                TextBox txt_justif = Grd_Dtl.Rows[gRow].FindControl("txt_justif") as TextBox;
                string justif = txt_justif.Text;

                TextBox txt_NotetoRcvr = Grd_Dtl.Rows[gRow].FindControl("txt_NotetoRcvr") as TextBox;
                string nt_to_rcvr = txt_NotetoRcvr.Text;

                HiddenField hid_trans = Grd_Dtl.Rows[gRow].FindControl("hid_trans") as HiddenField;
                string trans_id = hid_trans.Value;

                TextBox txt_refnumber = Grd_Dtl.Rows[gRow].FindControl("txt_refnumber") as TextBox;
                string ref_no = txt_refnumber.Text;

                TextBox txt_Unnumber = Grd_Dtl.Rows[gRow].FindControl("txt_Unnumber") as TextBox;
                string un_num = txt_Unnumber.Text;

                HiddenField hid_hzrd_cls = Grd_Dtl.Rows[gRow].FindControl("hid_hzrd_cls") as HiddenField;
                string hazard_id = hid_hzrd_cls.Value;

                // Values from the currency tab's row at the same index, including that row's
                // currency dropdown.
                HiddenField hid_curr_req = Grd_Curr.Rows[gRow].FindControl("hid_curr_req") as HiddenField;
                string curr_req = hid_curr_req.Value;

                TextBox txt_curr_Number = Grd_Curr.Rows[gRow].FindControl("txt_curr_Number") as TextBox;
                string curr_num = txt_curr_Number.Text;

                DropDownList ddl_curr = Grd_Curr.Rows[gRow].FindControl("ddl_curr") as DropDownList;
                string currency =  ddl_curr.SelectedValue;

                TextBox txt_rt_typ = Grd_Curr.Rows[gRow].FindControl("txt_rt_typ") as TextBox;
                string rate_type = txt_rt_typ.Text;

                TextBox txt_rt_dt = Grd_Curr.Rows[gRow].FindControl("txt_rt_dt") as TextBox;
                string rate_date = txt_rt_dt.Text;

                TextBox txt_rate = Grd_Curr.Rows[gRow].FindControl("txt_rate") as TextBox;
                string rate = txt_rate.Text;

                TextBox txt_prc = Grd_Curr.Rows[gRow].FindControl("txt_prc") as TextBox;
                string price1 = txt_prc.Text;

                TextBox txt_amt = Grd_Curr.Rows[gRow].FindControl("txt_amt") as TextBox;
                string amount = txt_amt.Text;

                TextBox txt_curr_prc = Grd_Curr.Rows[gRow].FindControl("txt_curr_prc") as TextBox;
                string c_price = txt_curr_prc.Text;

                TextBox txt_curr_amt = Grd_Curr.Rows[gRow].FindControl("txt_curr_amt") as TextBox;
                string c_amt = txt_curr_amt.Text;

                // Only a row with a saved id is updated. For the blank entry row src_id is empty,
                // so nothing is saved and no message is shown. The id used is hid_src_id, and the
                // line number comes from Grd_Line's row.
                if (src_id != "")
                {
                   
                    DML_Lines("U", src_id, num, line_type_id, item_id,cat_id,desc,uom_id, qty,price, need_by, amt, note_to_agnt, buyer, rfq, sup_itm,rev,urgnt,justif,nt_to_rcvr,trans_id,ref_no,un_num,hazard_id, currency, rate_type, rate_date, rate, c_price);
                   
                    // The success panel is shown and the error panel hidden; the procedure's
                    // outcome is not checked here.
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg; 
                }
            }

            // Only Grd_Source is rebound here. The other three grids keep their posted-back values
            // until a handler or a new page load rebinds them.
            GetAllLines(Grd_Source);

        }
        /// <summary>
        /// Opens the item lookup for one Grd_Line row. The row's hidden item id and item text box
        /// become the popup's targets through Session keys "lov_ds" and "lov_rtn_info".
        /// </summary>
        protected void btn_lov_Item_ServerClick(object sender, EventArgs e)
        {
            #region Local Variables
            obj_db = new Database();
            string ls_qry = "select INVENTORY_ITEM_ID,DESCRIPTION from SLC_MTL_SYSTEM_ITEMS_B";
            #endregion

            #region Global Functions
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(ls_qry);
            #endregion

            #region LocalFunction Call
            // The button sits in a grid cell, so Parent is the cell and Parent.Parent is the
            // GridViewRow. If the button is moved into another container, the "as" cast yields
            // null and reading RowIndex throws.
            int gRow = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
            // FindControl called on a cell searches the cell's naming container, the row, so
            // Cells[0] does not limit where the control may sit.
            HiddenField hid_Item = (HiddenField)Grd_Line.Rows[gRow].Cells[0].FindControl("hid_Item");
            TextBox txt_Item = (TextBox)Grd_Line.Rows[gRow].Cells[0].FindControl("txt_Item");
            #endregion

            string url, sScriptAngular;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rInfo = new Dictionary<string, int>();
                // The hidden item field gets column 1, INVENTORY_ITEM_ID. The visible text box
                // gets column 2, DESCRIPTION, matching the select order above.
                rInfo.Add(hid_Item.ClientID, 1);
                rInfo.Add(txt_Item.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rInfo;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            url = "/Lov/lov.aspx";
            sScriptAngular = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + sScriptAngular + "</script>");

            // The startup script runs after the page renders and shows the Line tab again. That
            // way the user lands back on the grid they were editing after the postback.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#Line_click').tab('show');", true);


            #region Closing Connections
            // Clears the shared fields. The DataSet stays reachable through Session for the popup.
            ds = null;
            obj_db = null;
            #endregion
        }
        /// <summary>
        /// Opens the unit-of-measure lookup for one Grd_Line row. It works like the item lookup:
        /// hid_UOM gets uom_id and txt_UOM gets the description. Each row lookup overwrites
        /// "lov_ds", so only the latest one is available to the popup.
        /// </summary>
        protected void btn_lov_UOMLine_ServerClick(object sender, EventArgs e)
        {
            #region Local Variables
            obj_db = new Database();
            string ls_qry = "Select uom_id,description  From SLC_MTL_UNITS_OF_MEASURE_TL";
            #endregion

            #region Global Functions
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(ls_qry);
            #endregion

            #region LocalFunction Call            
            // Row index from the button's grandparent, as in the item lookup.
            int gRow = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
            HiddenField hid_UOM = (HiddenField)Grd_Line.Rows[gRow].Cells[0].FindControl("hid_UOM");
            TextBox txt_UOM = (TextBox)Grd_Line.Rows[gRow].Cells[0].FindControl("txt_UOM");            
            #endregion

            string url, sScriptAngular;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rInfo = new Dictionary<string, int>();
                rInfo.Add(hid_UOM.ClientID, 1);
                rInfo.Add(txt_UOM.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rInfo;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            url = "/Lov/lov.aspx";
            sScriptAngular = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + sScriptAngular + "</script>");

            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#Line_click').tab('show');", true);
            #region Closing Connections
            ds = null;
            obj_db = null;
            #endregion
        }
        protected void btn_lov_Transnature_ServerClick(object sender, EventArgs e)
        {
            #region Local Variables
            obj_db = new Database();
            string ls_qry = "Select L.LOOKUP_CODE,L.MEANING From FND_LOOKUP_VALUES L Where L.LOOKUP_TYPE Like '%TRANS_REASON%'";
            #endregion

            #region Global Functions
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(ls_qry);
            #endregion

            #region LocalFunction Call            
            // The buttons here sit in Grd_Dtl rows, so the index is applied to Grd_Dtl, not
            // Grd_Line.
            int gRow = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
            HiddenField hid_trans = (HiddenField)Grd_Dtl.Rows[gRow].Cells[0].FindControl("hid_trans");
            TextBox txt_Transnature = (TextBox)Grd_Dtl.Rows[gRow].Cells[0].FindControl("txt_Transnature");
            #endregion

            string url, sScriptAngular;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rInfo = new Dictionary<string, int>();
                rInfo.Add(hid_trans.ClientID, 1);
                rInfo.Add(txt_Transnature.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rInfo;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            url = "/Lov/lov.aspx";
            sScriptAngular = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + sScriptAngular + "</script>");

            // The Detail tab is reopened here, not the Line tab, because these controls live in
            // the detail grid.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#Detail_click').tab('show');", true);
            #region Closing Connections
            ds = null;
            obj_db = null;
            #endregion
        }
        /// <summary>
        /// Opens the hazard-class lookup for a Grd_Dtl row. It follows the same flow as the
        /// transaction-reason lookup, with lookup types containing HAZARD_CLASS. LOOKUP_CODE goes
        /// into hid_hzrd_cls, and MEANING goes into the visible text box.
        /// </summary>
        protected void btn_lov_hzrd_ServerClick(object sender, EventArgs e)
        {
            #region Local Variables
            obj_db = new Database();
            string ls_qry = "Select L.LOOKUP_CODE,L.MEANING From FND_LOOKUP_VALUES L Where L.LOOKUP_TYPE Like '%HAZARD_CLASS%'";
            #endregion

            #region Global Functions
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(ls_qry);
            #endregion

            #region LocalFunction Call            
            int gRow = ((sender as Control).Parent.Parent as GridViewRow).RowIndex;
            HiddenField hid_hzrd_cls = (HiddenField)Grd_Dtl.Rows[gRow].Cells[0].FindControl("hid_hzrd_cls");
            TextBox txt_Hazard = (TextBox)Grd_Dtl.Rows[gRow].Cells[0].FindControl("txt_Hazard");
            #endregion

            string url, sScriptAngular;
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rInfo = new Dictionary<string, int>();
                rInfo.Add(hid_hzrd_cls.ClientID, 1);
                rInfo.Add(txt_Hazard.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rInfo;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            url = "/Lov/lov.aspx";
            sScriptAngular = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + sScriptAngular + "</script>");

            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#Detail_click').tab('show');", true);
            #region Closing Connections
            ds = null;
            obj_db = null;
            #endregion
        }

        /// <summary>
        /// For each data row of Grd_Curr, fills the currency dropdown and restores the row's saved
        /// currency from hid_curr. The blank entry row has an empty hid_curr, so it stays on the
        /// "0" placeholder.
        /// </summary>
        protected void Grd_Curr_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_curr = e.Row.FindControl("ddl_curr") as DropDownList;
                HiddenField hid_curr = e.Row.FindControl("hid_curr") as HiddenField;

                BindCurrency(ddl_curr);

                // A saved currency code that is missing from FND_CURRENCIES makes this assignment
                // throw during binding.
                if (hid_curr.Value != "")
                {
                    ddl_curr.SelectedValue = hid_curr.Value;
                }
            }
        }

        /// <summary>
        /// The main handler for line rows. "gadd" inserts the blank row as a new line or updates a
        /// saved one. "gDist" goes to the distribution page for a saved line. Both read values from
        /// the clicked row index across all four grids, as the other row handlers do.
        /// </summary>
        protected void Grd_Line_RowCommand1(object sender, GridViewCommandEventArgs e)
        {

            LinkButton lnkBtn = (LinkButton)e.CommandSource;

            GridViewRow gvr = (GridViewRow)lnkBtn.NamingContainer;

            int gRow = gvr.RowIndex;

            if (e.CommandName == "gadd")

            {

                HiddenField hid_line_Number = Grd_Line.Rows[gRow].FindControl("hid_line_id") as HiddenField;

                string line_id = hid_line_Number.Value;

                TextBox txt_line_Number = Grd_Line.Rows[gRow].FindControl("txt_line_Number") as TextBox;
                string num = txt_line_Number.Text;

                DropDownList ddl_line_type = Grd_Line.Rows[gRow].FindControl("ddl_line_type") as DropDownList;
                string line_type_id = ddl_line_type.SelectedValue;

                HiddenField hid_Item = Grd_Line.Rows[gRow].FindControl("hid_Item") as HiddenField;
                string item_id = hid_Item.Value;

                TextBox txt_rev = Grd_Line.Rows[gRow].FindControl("txt_rev") as TextBox;
                string rev = txt_rev.Text;

                HiddenField hid_Cat = Grd_Line.Rows[gRow].FindControl("hid_Cat") as HiddenField;
                string cat_id = hid_Cat.Value;

                TextBox txt_Desc = Grd_Line.Rows[gRow].FindControl("txt_Desc") as TextBox;
                string desc = txt_Desc.Text;

                HiddenField hid_UOM = Grd_Line.Rows[gRow].FindControl("hid_UOM") as HiddenField;
                string uom_id = hid_UOM.Value;

                TextBox txt_qty = Grd_Line.Rows[gRow].FindControl("txt_qty") as TextBox;
                string qty = txt_qty.Text;

                TextBox txt_Price = Grd_Line.Rows[gRow].FindControl("txt_Price") as TextBox;
                string price = txt_Price.Text;

                TextBox txt_Promised = Grd_Line.Rows[gRow].FindControl("txt_Promised") as TextBox;
                string promsd = txt_Promised.Text;

                TextBox txt_Needby = Grd_Line.Rows[gRow].FindControl("txt_Needby") as TextBox;
                string need_by = txt_Needby.Text;

                TextBox txt_Amount = Grd_Line.Rows[gRow].FindControl("txt_Amount") as TextBox;
                string amt = txt_Amount.Text;

                TextBox txt_chargAccount = Grd_Line.Rows[gRow].FindControl("txt_chargAccount") as TextBox;
                string ac = txt_chargAccount.Text;

                CheckBox chk_rsvrd = Grd_Line.Rows[gRow].FindControl("chk_rsvrd") as CheckBox;
                bool rv = chk_rsvrd.Checked;

                HiddenField hid_src_id = Grd_Source.Rows[gRow].FindControl("hid_src_id") as HiddenField;
                string src_id = hid_src_id.Value;

                TextBox txt_note_buyr = Grd_Source.Rows[gRow].FindControl("txt_note_buyr") as TextBox;
                string note_to_agnt = txt_note_buyr.Text;

                HiddenField hid_sug_buyer = Grd_Source.Rows[gRow].FindControl("hid_sug_buyer") as HiddenField;
                string buyer = hid_sug_buyer.Value;

                CheckBox chk_rfq = Grd_Source.Rows[gRow].FindControl("chk_rfq") as CheckBox;
                string rfq = chk_rfq.Checked == true ? "Y" : "N";

                TextBox txt_sup_itm = Grd_Source.Rows[gRow].FindControl("txt_sup_itm") as TextBox;
                string sup_itm = txt_sup_itm.Text;

                TextBox txt_Doctype = Grd_Source.Rows[gRow].FindControl("txt_Doctype") as TextBox;
                string d_id = txt_Doctype.Text;

                TextBox txt_Doc = Grd_Source.Rows[gRow].FindControl("Doc") as TextBox;
                string d_num = txt_Doc.Text;

                TextBox txt_Line = Grd_Source.Rows[gRow].FindControl("txt_Line") as TextBox;
                string l_num = txt_Line.Text;

                CheckBox chk_globl = Grd_Source.Rows[gRow].FindControl("chk_globl") as CheckBox;
                bool gl = chk_globl.Checked;

                TextBox txt_Owningorg1 = Grd_Source.Rows[gRow].FindControl("txt_Owningorg1") as TextBox;
                string org = txt_Owningorg1.Text;

                TextBox txt_ContractNum = Grd_Source.Rows[gRow].FindControl("txt_ContractNum") as TextBox;
                string c_num = txt_ContractNum.Text;

                TextBox txt_Rev = Grd_Source.Rows[gRow].FindControl("txt_Rev") as TextBox;
                string crev = txt_Rev.Text;

                HiddenField hid_dtl_req = Grd_Dtl.Rows[gRow].FindControl("hid_dtl_req") as HiddenField;
                string dtl_req = hid_dtl_req.Value;

                TextBox txt_dtl_Number = Grd_Dtl.Rows[gRow].FindControl("txt_dtl_Number") as TextBox;
                string dtl_num = txt_dtl_Number.Text;

                CheckBox chk_urg = Grd_Dtl.Rows[gRow].FindControl("chk_urg") as CheckBox;
                string urgnt = chk_urg.Checked == true ? "Y" : "N";

                TextBox txt_justif = Grd_Dtl.Rows[gRow].FindControl("txt_justif") as TextBox;
                string justif = txt_justif.Text;

                TextBox txt_NotetoRcvr = Grd_Dtl.Rows[gRow].FindControl("txt_NotetoRcvr") as TextBox;
                string nt_to_rcvr = txt_NotetoRcvr.Text;

                HiddenField hid_trans = Grd_Dtl.Rows[gRow].FindControl("hid_trans") as HiddenField;
                string trans_id = hid_trans.Value;

                TextBox txt_refnumber = Grd_Dtl.Rows[gRow].FindControl("txt_refnumber") as TextBox;
                string ref_no = txt_refnumber.Text;

                TextBox txt_Unnumber = Grd_Dtl.Rows[gRow].FindControl("txt_Unnumber") as TextBox;
                string un_num = txt_Unnumber.Text;

                HiddenField hid_hzrd_cls = Grd_Dtl.Rows[gRow].FindControl("hid_hzrd_cls") as HiddenField;
                string hazard_id = hid_hzrd_cls.Value;

                HiddenField hid_curr_req = Grd_Curr.Rows[gRow].FindControl("hid_curr_req") as HiddenField;
                string curr_req = hid_curr_req.Value;

                TextBox txt_curr_Number = Grd_Curr.Rows[gRow].FindControl("txt_curr_Number") as TextBox;
                string curr_num = txt_curr_Number.Text;

                DropDownList ddl_curr = Grd_Curr.Rows[gRow].FindControl("ddl_curr") as DropDownList;
                string currency = ddl_curr.SelectedValue;

                TextBox txt_rt_typ = Grd_Curr.Rows[gRow].FindControl("txt_rt_typ") as TextBox;
                string rate_type = txt_rt_typ.Text;

                TextBox txt_rt_dt = Grd_Curr.Rows[gRow].FindControl("txt_rt_dt") as TextBox;
                string rate_date = txt_rt_dt.Text;

                TextBox txt_rate = Grd_Curr.Rows[gRow].FindControl("txt_rate") as TextBox;
                string rate = txt_rate.Text;

                TextBox txt_prc = Grd_Curr.Rows[gRow].FindControl("txt_prc") as TextBox;
                string price1 = txt_prc.Text;

                TextBox txt_amt = Grd_Curr.Rows[gRow].FindControl("txt_amt") as TextBox;
                string amount = txt_amt.Text;

                TextBox txt_curr_prc = Grd_Curr.Rows[gRow].FindControl("txt_curr_prc") as TextBox;
                string c_price = txt_curr_prc.Text;

                TextBox txt_curr_amt = Grd_Curr.Rows[gRow].FindControl("txt_curr_amt") as TextBox;
                string c_amt = txt_curr_amt.Text;

                // The line id decides the operation. An empty id, as on the blank entry row, means
                // insert. For example, with three saved lines, saving the fourth row inserts a
                // line; after the rebind below there are four saved lines and a new blank fifth
                // row.
                if (line_id == "")
                {
                    // The insert path sets no message panel; only the update path below does.
                    DML_Lines("I", line_id, num, line_type_id, item_id, cat_id, desc, uom_id, qty, price, need_by, amt, note_to_agnt, buyer, rfq, sup_itm, rev, urgnt, justif, nt_to_rcvr, trans_id, ref_no, un_num, hazard_id, currency, rate_type, rate_date, rate, c_price);
                }
                else if (line_id != "")
                {
                    DML_Lines("U", line_id, num, line_type_id, item_id, cat_id, desc, uom_id, qty, price, need_by, amt, note_to_agnt, buyer, rfq, sup_itm, rev, urgnt, justif, nt_to_rcvr, trans_id, ref_no, un_num, hazard_id, currency, rate_type, rate_date, rate, c_price);

                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
            }
            else if (e.CommandName == "gDist")
            {
                // For "gDist" the controls are looked up in the clicked row directly, which is the
                // same row Grd_Line.Rows[gRow] would give.
                HiddenField hid_line_Number = gvr.FindControl("hid_line_id") as HiddenField;
                TextBox txt_qty = gvr.FindControl("txt_qty") as TextBox;

                string line_id = hid_line_Number.Value;

                // Only a saved line has an id to pass; on the blank row nothing happens and the
                // grids are rebound.
                if (line_id != "")
                {
                    // Line id, quantity and header id are each encrypted with Global.Encrypt
                    // before going in the query string, matching the Decrypt done on this page's
                    // own id. Response.Redirect ends the response by default, so the rebinding
                    // below is skipped on this path.
                    Response.Redirect("~/Purcahsing/Req_Distribution.aspx?req_line_id=" + Global.Encrypt(line_id) + "&qty=" + Global.Encrypt(txt_qty.Text) + "&id=" + Global.Encrypt(hid_REQUISITION_ID.Value));
                }
            }

            // All four grids are rebound after a line command. A newly inserted line then shows in
            // every grid, and each grid again ends with one blank row, keeping row indexes
            // aligned.
            GetAllLines(Grd_Line);
            GetAllLines(Grd_Source);
            GetAllLines(Grd_Dtl);
            GetAllLines(Grd_Curr);

        }

        /// <summary>
        /// Chooses the header operation from whether an id is known. For example, the first save of
        /// a new requisition sees an empty hidden id and calls DML("I"). DML stores the returned
        /// id, say "57", in the hidden field, so the second click finds "57" and calls DML("U").
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_REQUISITION_ID.Value == "")
            {
                 DML("I");
            
                // The success message is shown without checking the procedure's result; any
                // exception from DML stops before this line.
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }

            else if (hid_REQUISITION_ID.Value != "")
            {
                DML("U");
             
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
           
        }

        /// <summary>
        /// Saves a line from the Grd_Dtl tab. It reads the same row index in all four grids, but it
        /// uses this grid's own hid_dtl_req as the line id and txt_dtl_Number as the line number.
        /// Only Grd_Dtl is rebound afterwards.
        /// </summary>
        protected void Grd_Dtl_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            LinkButton lnkBtn = (LinkButton)e.CommandSource;

            GridViewRow gvr = (GridViewRow)lnkBtn.NamingContainer;

            int gRow = gvr.RowIndex;

            if (e.CommandName == "gadd")

            {
                HiddenField hid_line_Number = Grd_Line.Rows[gRow].FindControl("hid_line_id") as HiddenField;

                string line_id = hid_line_Number.Value;

                TextBox txt_line_Number = Grd_Line.Rows[gRow].FindControl("txt_line_Number") as TextBox;
                string num = txt_line_Number.Text;

                DropDownList ddl_line_type = Grd_Line.Rows[gRow].FindControl("ddl_line_type") as DropDownList;
                string line_type_id = ddl_line_type.SelectedValue;

                HiddenField hid_Item = Grd_Line.Rows[gRow].FindControl("hid_Item") as HiddenField;
                string item_id = hid_Item.Value;

                TextBox txt_rev = Grd_Line.Rows[gRow].FindControl("txt_rev") as TextBox;
                string rev = txt_rev.Text;

                HiddenField hid_Cat = Grd_Line.Rows[gRow].FindControl("hid_Cat") as HiddenField;
                string cat_id = hid_Cat.Value;

                TextBox txt_Desc = Grd_Line.Rows[gRow].FindControl("txt_Desc") as TextBox;
                string desc = txt_Desc.Text;

                HiddenField hid_UOM = Grd_Line.Rows[gRow].FindControl("hid_UOM") as HiddenField;
                string uom_id = hid_UOM.Value;

                TextBox txt_qty = Grd_Line.Rows[gRow].FindControl("txt_qty") as TextBox;
                string qty = txt_qty.Text;

                TextBox txt_Price = Grd_Line.Rows[gRow].FindControl("txt_Price") as TextBox;
                string price = txt_Price.Text;

                TextBox txt_Promised = Grd_Line.Rows[gRow].FindControl("txt_Promised") as TextBox;
                string promsd = txt_Promised.Text;

                TextBox txt_Needby = Grd_Line.Rows[gRow].FindControl("txt_Needby") as TextBox;
                string need_by = txt_Needby.Text;

                TextBox txt_Amount = Grd_Line.Rows[gRow].FindControl("txt_Amount") as TextBox;
                string amt = txt_Amount.Text;

                TextBox txt_chargAccount = Grd_Line.Rows[gRow].FindControl("txt_chargAccount") as TextBox;
                string ac = txt_chargAccount.Text;

                CheckBox chk_rsvrd = Grd_Line.Rows[gRow].FindControl("chk_rsvrd") as CheckBox;
                bool rv = chk_rsvrd.Checked;

                HiddenField hid_src_id = Grd_Source.Rows[gRow].FindControl("hid_src_id") as HiddenField;
                string src_id = hid_src_id.Value;

                TextBox txt_note_buyr = Grd_Source.Rows[gRow].FindControl("txt_note_buyr") as TextBox;
                string note_to_agnt = txt_note_buyr.Text;

                HiddenField hid_sug_buyer = Grd_Source.Rows[gRow].FindControl("hid_sug_buyer") as HiddenField;
                string buyer = hid_sug_buyer.Value;

                CheckBox chk_rfq = Grd_Source.Rows[gRow].FindControl("chk_rfq") as CheckBox;
                string rfq = chk_rfq.Checked == true ? "Y" : "N";

                TextBox txt_sup_itm = Grd_Source.Rows[gRow].FindControl("txt_sup_itm") as TextBox;
                string sup_itm = txt_sup_itm.Text;

                TextBox txt_Doctype = Grd_Source.Rows[gRow].FindControl("txt_Doctype") as TextBox;
                string d_id = txt_Doctype.Text;

                TextBox txt_Doc = Grd_Source.Rows[gRow].FindControl("Doc") as TextBox;
                string d_num = txt_Doc.Text;

                TextBox txt_Line = Grd_Source.Rows[gRow].FindControl("txt_Line") as TextBox;
                string l_num = txt_Line.Text;

                CheckBox chk_globl = Grd_Source.Rows[gRow].FindControl("chk_globl") as CheckBox;
                bool gl = chk_globl.Checked;

                TextBox txt_Owningorg1 = Grd_Source.Rows[gRow].FindControl("txt_Owningorg1") as TextBox;
                string org = txt_Owningorg1.Text;

                TextBox txt_ContractNum = Grd_Source.Rows[gRow].FindControl("txt_ContractNum") as TextBox;
                string c_num = txt_ContractNum.Text;

                TextBox txt_Rev = Grd_Source.Rows[gRow].FindControl("txt_Rev") as TextBox;
                string crev = txt_Rev.Text;

                HiddenField hid_dtl_req = Grd_Dtl.Rows[gRow].FindControl("hid_dtl_req") as HiddenField;
                string dtl_req = hid_dtl_req.Value;

                TextBox txt_dtl_Number = Grd_Dtl.Rows[gRow].FindControl("txt_dtl_Number") as TextBox;
                string dtl_num = txt_dtl_Number.Text;

                CheckBox chk_urg = Grd_Dtl.Rows[gRow].FindControl("chk_urg") as CheckBox;
                string urgnt = chk_urg.Checked == true ? "Y" : "N";

                TextBox txt_justif = Grd_Dtl.Rows[gRow].FindControl("txt_justif") as TextBox;
                string justif = txt_justif.Text;

                TextBox txt_NotetoRcvr = Grd_Dtl.Rows[gRow].FindControl("txt_NotetoRcvr") as TextBox;
                string nt_to_rcvr = txt_NotetoRcvr.Text;

                HiddenField hid_trans = Grd_Dtl.Rows[gRow].FindControl("hid_trans") as HiddenField;
                string trans_id = hid_trans.Value;

                TextBox txt_refnumber = Grd_Dtl.Rows[gRow].FindControl("txt_refnumber") as TextBox;
                string ref_no = txt_refnumber.Text;

                TextBox txt_Unnumber = Grd_Dtl.Rows[gRow].FindControl("txt_Unnumber") as TextBox;
                string un_num = txt_Unnumber.Text;

                HiddenField hid_hzrd_cls = Grd_Dtl.Rows[gRow].FindControl("hid_hzrd_cls") as HiddenField;
                string hazard_id = hid_hzrd_cls.Value;

                HiddenField hid_curr_req = Grd_Curr.Rows[gRow].FindControl("hid_curr_req") as HiddenField;
                string curr_req = hid_curr_req.Value;

                TextBox txt_curr_Number = Grd_Curr.Rows[gRow].FindControl("txt_curr_Number") as TextBox;
                string curr_num = txt_curr_Number.Text;

                DropDownList ddl_curr = Grd_Curr.Rows[gRow].FindControl("ddl_curr") as DropDownList;
                string currency = ddl_curr.SelectedValue;

                TextBox txt_rt_typ = Grd_Curr.Rows[gRow].FindControl("txt_rt_typ") as TextBox;
                string rate_type = txt_rt_typ.Text;

                TextBox txt_rt_dt = Grd_Curr.Rows[gRow].FindControl("txt_rt_dt") as TextBox;
                string rate_date = txt_rt_dt.Text;

                TextBox txt_rate = Grd_Curr.Rows[gRow].FindControl("txt_rate") as TextBox;
                string rate = txt_rate.Text;

                TextBox txt_prc = Grd_Curr.Rows[gRow].FindControl("txt_prc") as TextBox;
                string price1 = txt_prc.Text;

                TextBox txt_amt = Grd_Curr.Rows[gRow].FindControl("txt_amt") as TextBox;
                string amount = txt_amt.Text;

                TextBox txt_curr_prc = Grd_Curr.Rows[gRow].FindControl("txt_curr_prc") as TextBox;
                string c_price = txt_curr_prc.Text;

                TextBox txt_curr_amt = Grd_Curr.Rows[gRow].FindControl("txt_curr_amt") as TextBox;
                string c_amt = txt_curr_amt.Text;

                // Blank entry rows have no stored id here and are skipped, so this tab cannot
                // insert lines.
                if (dtl_req != "")
                {

                    DML_Lines("U", dtl_req, dtl_num, line_type_id, item_id, cat_id, desc, uom_id, qty, price, need_by, amt, note_to_agnt, buyer, rfq, sup_itm, rev, urgnt, justif, nt_to_rcvr, trans_id, ref_no, un_num, hazard_id, currency, rate_type, rate_date, rate, c_price);

                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
            }

            // Rebinding only the detail grid leaves the other tabs as posted back.
            GetAllLines(Grd_Dtl);

        }

        /// <summary>
        /// Saves a line from the Grd_Curr tab. It follows the same flow as the detail handler,
        /// using hid_curr_req as the line id and txt_curr_Number as the line number. The currency
        /// sent is this row's dropdown value.
        /// </summary>
        protected void Grd_Curr_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            LinkButton lnkBtn = (LinkButton)e.CommandSource;

            GridViewRow gvr = (GridViewRow)lnkBtn.NamingContainer;

            int gRow = gvr.RowIndex;

            if (e.CommandName == "gadd")

            {

                HiddenField hid_line_Number = Grd_Line.Rows[gRow].FindControl("hid_line_id") as HiddenField;

                string line_id = hid_line_Number.Value;

                TextBox txt_line_Number = Grd_Line.Rows[gRow].FindControl("txt_line_Number") as TextBox;
                string num = txt_line_Number.Text;

                DropDownList ddl_line_type = Grd_Line.Rows[gRow].FindControl("ddl_line_type") as DropDownList;
                string line_type_id = ddl_line_type.SelectedValue;

                HiddenField hid_Item = Grd_Line.Rows[gRow].FindControl("hid_Item") as HiddenField;
                string item_id = hid_Item.Value;

                TextBox txt_rev = Grd_Line.Rows[gRow].FindControl("txt_rev") as TextBox;
                string rev = txt_rev.Text;

                HiddenField hid_Cat = Grd_Line.Rows[gRow].FindControl("hid_Cat") as HiddenField;
                string cat_id = hid_Cat.Value;

                TextBox txt_Desc = Grd_Line.Rows[gRow].FindControl("txt_Desc") as TextBox;
                string desc = txt_Desc.Text;

                HiddenField hid_UOM = Grd_Line.Rows[gRow].FindControl("hid_UOM") as HiddenField;
                string uom_id = hid_UOM.Value;

                TextBox txt_qty = Grd_Line.Rows[gRow].FindControl("txt_qty") as TextBox;
                string qty = txt_qty.Text;

                TextBox txt_Price = Grd_Line.Rows[gRow].FindControl("txt_Price") as TextBox;
                string price = txt_Price.Text;

                TextBox txt_Promised = Grd_Line.Rows[gRow].FindControl("txt_Promised") as TextBox;
                string promsd = txt_Promised.Text;

                TextBox txt_Needby = Grd_Line.Rows[gRow].FindControl("txt_Needby") as TextBox;
                string need_by = txt_Needby.Text;

                TextBox txt_Amount = Grd_Line.Rows[gRow].FindControl("txt_Amount") as TextBox;
                string amt = txt_Amount.Text;

                TextBox txt_chargAccount = Grd_Line.Rows[gRow].FindControl("txt_chargAccount") as TextBox;
                string ac = txt_chargAccount.Text;

                CheckBox chk_rsvrd = Grd_Line.Rows[gRow].FindControl("chk_rsvrd") as CheckBox;
                bool rv = chk_rsvrd.Checked;

                HiddenField hid_src_id = Grd_Source.Rows[gRow].FindControl("hid_src_id") as HiddenField;
                string src_id = hid_src_id.Value;

                TextBox txt_note_buyr = Grd_Source.Rows[gRow].FindControl("txt_note_buyr") as TextBox;
                string note_to_agnt = txt_note_buyr.Text;

                HiddenField hid_sug_buyer = Grd_Source.Rows[gRow].FindControl("hid_sug_buyer") as HiddenField;
                string buyer = hid_sug_buyer.Value;

                CheckBox chk_rfq = Grd_Source.Rows[gRow].FindControl("chk_rfq") as CheckBox;
                string rfq = chk_rfq.Checked == true ? "Y" : "N";

                TextBox txt_sup_itm = Grd_Source.Rows[gRow].FindControl("txt_sup_itm") as TextBox;
                string sup_itm = txt_sup_itm.Text;

                TextBox txt_Doctype = Grd_Source.Rows[gRow].FindControl("txt_Doctype") as TextBox;
                string d_id = txt_Doctype.Text;

                TextBox txt_Doc = Grd_Source.Rows[gRow].FindControl("Doc") as TextBox;
                string d_num = txt_Doc.Text;

                TextBox txt_Line = Grd_Source.Rows[gRow].FindControl("txt_Line") as TextBox;
                string l_num = txt_Line.Text;

                CheckBox chk_globl = Grd_Source.Rows[gRow].FindControl("chk_globl") as CheckBox;
                bool gl = chk_globl.Checked;

                TextBox txt_Owningorg1 = Grd_Source.Rows[gRow].FindControl("txt_Owningorg1") as TextBox;
                string org = txt_Owningorg1.Text;

                TextBox txt_ContractNum = Grd_Source.Rows[gRow].FindControl("txt_ContractNum") as TextBox;
                string c_num = txt_ContractNum.Text;

                TextBox txt_Rev = Grd_Source.Rows[gRow].FindControl("txt_Rev") as TextBox;
                string crev = txt_Rev.Text;

                HiddenField hid_dtl_req = Grd_Dtl.Rows[gRow].FindControl("hid_dtl_req") as HiddenField;
                string dtl_req = hid_dtl_req.Value;

                TextBox txt_dtl_Number = Grd_Dtl.Rows[gRow].FindControl("txt_dtl_Number") as TextBox;
                string dtl_num = txt_dtl_Number.Text;

                CheckBox chk_urg = Grd_Dtl.Rows[gRow].FindControl("chk_urg") as CheckBox;
                string urgnt = chk_urg.Checked == true ? "Y" : "N";

                TextBox txt_justif = Grd_Dtl.Rows[gRow].FindControl("txt_justif") as TextBox;
                string justif = txt_justif.Text;

                TextBox txt_NotetoRcvr = Grd_Dtl.Rows[gRow].FindControl("txt_NotetoRcvr") as TextBox;
                string nt_to_rcvr = txt_NotetoRcvr.Text;

                HiddenField hid_trans = Grd_Dtl.Rows[gRow].FindControl("hid_trans") as HiddenField;
                string trans_id = hid_trans.Value;

                TextBox txt_refnumber = Grd_Dtl.Rows[gRow].FindControl("txt_refnumber") as TextBox;
                string ref_no = txt_refnumber.Text;

                TextBox txt_Unnumber = Grd_Dtl.Rows[gRow].FindControl("txt_Unnumber") as TextBox;
                string un_num = txt_Unnumber.Text;

                HiddenField hid_hzrd_cls = Grd_Dtl.Rows[gRow].FindControl("hid_hzrd_cls") as HiddenField;
                string hazard_id = hid_hzrd_cls.Value;

                HiddenField hid_curr_req = Grd_Curr.Rows[gRow].FindControl("hid_curr_req") as HiddenField;
                string curr_req = hid_curr_req.Value;

                TextBox txt_curr_Number = Grd_Curr.Rows[gRow].FindControl("txt_curr_Number") as TextBox;
                string curr_num = txt_curr_Number.Text;

                DropDownList ddl_curr = Grd_Curr.Rows[gRow].FindControl("ddl_curr") as DropDownList;
                string currency = ddl_curr.SelectedValue;

                TextBox txt_rt_typ = Grd_Curr.Rows[gRow].FindControl("txt_rt_typ") as TextBox;
                string rate_type = txt_rt_typ.Text;

                TextBox txt_rt_dt = Grd_Curr.Rows[gRow].FindControl("txt_rt_dt") as TextBox;
                string rate_date = txt_rt_dt.Text;

                TextBox txt_rate = Grd_Curr.Rows[gRow].FindControl("txt_rate") as TextBox;
                string rate = txt_rate.Text;

                TextBox txt_prc = Grd_Curr.Rows[gRow].FindControl("txt_prc") as TextBox;
                string price1 = txt_prc.Text;

                TextBox txt_amt = Grd_Curr.Rows[gRow].FindControl("txt_amt") as TextBox;
                string amount = txt_amt.Text;

                TextBox txt_curr_prc = Grd_Curr.Rows[gRow].FindControl("txt_curr_prc") as TextBox;
                string c_price = txt_curr_prc.Text;

                TextBox txt_curr_amt = Grd_Curr.Rows[gRow].FindControl("txt_curr_amt") as TextBox;
                string c_amt = txt_curr_amt.Text;

                // Only rows with a saved id are updated; the blank row is ignored.
                if (curr_req != "")
                {

                    DML_Lines("U", curr_req, curr_num, line_type_id, item_id, cat_id, desc, uom_id, qty, price, need_by, amt, note_to_agnt, buyer, rfq, sup_itm, rev, urgnt, justif, nt_to_rcvr, trans_id, ref_no, un_num, hazard_id, currency, rate_type, rate_date, rate, c_price);

                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }

            }

            // Only Grd_Curr is rebound, which also rebuilds its currency dropdowns through
            // RowDataBound.
            GetAllLines(Grd_Curr);
        }

        /// <summary>
        /// Leaves the page without saving anything. The relative URL resolves against this page's
        /// folder.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Requisition_Index.aspx");
        }
    }
}
