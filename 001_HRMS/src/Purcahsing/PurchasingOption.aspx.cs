/*
 * Edits purchasing option settings (a master record plus a grid of numbering lines) and saves the
 * master through one stored procedure. Page_Load requires the "s_id" and "u_id" session keys, then
 * on first load decrypts an optional "id" query value into hid_PurID, binds the organization list
 * and loads the line grid. hid_PurID links master and lines: DML writes the saved master ID into
 * it, and line loading and line commands read it. Each lookup button puts a GL code combination
 * DataSet and a map of target controls into session, then emits script that opens the shared
 * lookup popup, which reads both keys.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.Purcahsing
{
    public partial class PurchasingOption : System.Web.UI.Page
    {
        /// <summary>
        /// The page instance is rebuilt on every request, so these fields carry nothing between
        /// postbacks; each method creates fresh ones before use.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response by default, so a request missing either
            // session key never reaches the binding below.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // Without an id the hidden field stays empty and the page opens as a new record;
                // line commands then refuse to run until a master exists.
                if (Request.QueryString["id"] != null)
                {
                    hid_PurID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                }
                Bind_Bus_Group();
                // Must follow the decrypt above because the detail query filters on hid_PurID.
                GetAllDetail();
            }
        }
        protected void btn_lov_ExpenseAPAccrualAccount_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sqlStatment = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            // Local_GetDataSet runs a fixed statement with no parameters, so the popup always
            // lists every code combination.
            ds = obj_db.Local_GetDataSet(sqlStatment);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Maps each control's ClientID to a column number of the selected row, so the
                // popup knows which field on this page receives which value.
                Dictionary<string, int> dic = new Dictionary<string, int>();
                dic.Add(hid_RecAccount.ClientID, 1); // code cobmination id
                dic.Add(txt_ExpenseAPAccrualAccount.ClientID, 2);   // Description
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;

            }
            else
            {

                // On an empty result only the DataSet key is replaced; lov_rtn_info keeps whatever
                // mapping an earlier lookup stored in session.
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            // The popup is passed the names of the two session keys rather than the data. The
            // fixed window name "popup_window" makes repeated clicks reuse one browser window.
            string features = "window.open('" + url + "?ds=lov_ds" + "&rinfo=lov_rtn_info" + "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Response.Write sends this script ahead of the page markup, so the popup opens as
            // soon as the postback response loads.
            Response.Write("<script language=javascript>" + features + "</script>");
        }
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow gvrow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            // The row index taken from the naming container is used to find that row's controls
            // through GridView2.Rows.
            int rowIndex = gvrow.RowIndex;
            if (e.CommandName == "gadd")
            {
                // An empty hid_PurID means no master record has been saved or loaded, so line
                // commands are rejected with the error panel.
                if (hid_PurID.Value != "")
                {
                    string partID = (GridView2.Rows[rowIndex].FindControl("hid_Regimedtl") as HiddenField).Value;
                    string action_det = (GridView2.Rows[rowIndex].FindControl("txt_partname") as TextBox).Text;
                    string partCode = (GridView2.Rows[rowIndex].FindControl("hid_partcode") as HiddenField).Value;
                    // An empty hidden line ID marks a new row. For example, the blank row from
                    // GetAllDetail with a name typed in shows the save message, while an existing
                    // row keeps its ID and shows the update message. A row with no name shows the
                    // required message.
                    if (partID == "" && action_det != "")
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (partID != "" && action_det != "")
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
                    // Any earlier error panel is hidden once a master record exists, whatever
                    // message was chosen.
                    diverrmessage.Visible = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
        }
        protected void btn_lov_Ordertype_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sqlStatment = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sqlStatment);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();
                // Same lookup sequence as the expense account button, but the chosen row fills the
                // order type fields, so hid_Ordertype later feeds @ORDER_TYPE_ID in DML.
                dic.Add(hid_Ordertype.ClientID, 1); // code cobmination id
                dic.Add(txt_internalReqordtype.ClientID, 2);   // Description
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;

            }
            else
            {

                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string features = "window.open('" + url + "?ds=lov_ds" + "&rinfo=lov_rtn_info" + "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + features + "</script>");
        }
        protected void btn_lov_LineType_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sqlStatment = "Select CODE_COMBINATION_ID,DESCRIPTION From GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sqlStatment);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();
                // The selected row fills the line type fields; hid_Linetype is what DML sends as
                // @LINE_TYPE_ID.
                dic.Add(hid_Linetype.ClientID, 1); // code cobmination id
                dic.Add(txt_Linetype.ClientID, 2);   // Description
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;

            }
            else
            {

                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string features = "window.open('" + url + "?ds=lov_ds" + "&rinfo=lov_rtn_info" + "', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + features + "</script>");
        }
        protected void btn_lov_DocTypeName_Click(object sender, EventArgs e)
        {

        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Cancelling leaves without saving and goes to the ReceivingOptions index page.
            Response.Redirect("ReceivingOptions_Index.aspx");
        }
        #region User_Udf
        protected void btn_save_Click(object sender, EventArgs e)
        {
            
        }
        private void DML(string dml_type)
        {
            obj_db = new Database();
            spParams = new SqlParameter[106];
            // Columns with no control on this page are sent as Convert.DBNull.ToString() or an
            // empty string; how those become column values is decided inside dbParameter.
            spParams[0] = obj_db.dbParameter("@Purchasing_Option_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[1] = obj_db.dbParameter("@LAST_UPDATE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Convert.DBNull.ToString(), "Int32", "In");
            spParams[3] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Convert.DBNull.ToString(), "Int32", "In");
            spParams[4] = obj_db.dbParameter("@CREATION_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[5] = obj_db.dbParameter("@CREATED_BY", Convert.DBNull.ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@ACCRUED_CODE_COMBINATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            // Text boxes are passed as raw text with an "Int32" type name, so any conversion of
            // user input happens inside dbParameter.
            spParams[7] = obj_db.dbParameter("@PRICE_CHANGE_ALLOWANCE", txt_PriceTol.Text, "Int32", "In");
            spParams[8] = obj_db.dbParameter("@REQ_CAN_AUTHORIZE", "", "String", "In");
            spParams[9] = obj_db.dbParameter("@INSPECTION_REQUIRED_FLAG", "", "String", "In");
            // Each checkbox is turned into "Y" when checked and "N" otherwise; the same pattern
            // holds for every flag below that reads a checkbox.
            spParams[10] = obj_db.dbParameter("@ENFORCE_PRICE_CHANGE_ALLOWANCE", chk_eforcetol.Checked == true ? "Y" : "N", "String", "In");
            spParams[11] = obj_db.dbParameter("@DEFAULT_RATE_TYPE", ddl_RateType.SelectedValue, "String", "In");
            spParams[12] = obj_db.dbParameter("@TAXABLE_FLAG", "", "String", "In");
            spParams[13] = obj_db.dbParameter("@USER_DEFINED_RECEIPT_NUM_CODE", "", "String", "In");
            spParams[14] = obj_db.dbParameter("@MANUAL_RECEIPT_NUM_TYPE", "", "String", "In");
            spParams[15] = obj_db.dbParameter("@USER_DEFINED_QUOTE_NUM_CODE", "", "String", "In");
            spParams[16] = obj_db.dbParameter("@MANUAL_QUOTE_NUM_TYPE", "", "String", "In");
            spParams[17] = obj_db.dbParameter("@USER_DEFINED_RFQ_NUM_CODE", "", "String", "In");
            spParams[18] = obj_db.dbParameter("@MANUAL_RFQ_NUM_TYPE", "", "String", "In");
            spParams[19] = obj_db.dbParameter("@USER_DEFINED_PO_NUM_CODE", "", "String", "In");
            spParams[20] = obj_db.dbParameter("@MANUAL_PO_NUM_TYPE", "", "String", "In");
            spParams[21] = obj_db.dbParameter("@USER_DEFINED_REQ_NUM_CODE", "", "String", "In");
            spParams[22] = obj_db.dbParameter("@MANUAL_REQ_NUM_TYPE", "", "String", "In");
            spParams[23] = obj_db.dbParameter("@DEFAULT_QUOTE_WARNING_DELAY", txt_Quotewardelay.Text, "Int32", "In");
            spParams[24] = obj_db.dbParameter("@ENFORCE_BUYER_AUTHORITY_FLAG", "", "String", "In");
            spParams[25] = obj_db.dbParameter("@ENFORCE_BUYER_NAME_FLAG", Chk_EnbuyerName.Checked == true ? "Y" : "N", "String", "In");
            spParams[26] = obj_db.dbParameter("@ENFORCE_VENDOR_HOLD_FLAG", Chk_EnSupplierHold.Checked == true ? "Y" : "N", "String", "In");
            spParams[27] = obj_db.dbParameter("@NOTIFY_IF_BLANKET_FLAG", chk_Npoexists.Checked == true ? "Y" : "N", "String", "In");
            spParams[28] = obj_db.dbParameter("@RFQ_REQUIRED_FLAG", Chk_Rfqreqired.Checked == true ? "Y" : "N", "String", "In");
            spParams[29] = obj_db.dbParameter("@PO_DOCUMENT_REPORT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[30] = obj_db.dbParameter("@PO_DOCUMENT_PRINT_FLAG", "", "String", "In");
            spParams[31] = obj_db.dbParameter("@RFQ_DOCUMENT_REPORT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[32] = obj_db.dbParameter("@RFQ_DOCUMENT_PRINT_FLAG", "", "String", "In");
            // Comes from the hidden field filled by the line type lookup popup, not from anything
            // typed.
            spParams[33] = obj_db.dbParameter("@LINE_TYPE_ID", hid_Linetype.Value, "Int32", "In");
            spParams[34] = obj_db.dbParameter("@RECEIVING_FLAG", "", "String", "In");
            spParams[35] = obj_db.dbParameter("@ALLOW_ITEM_DESC_UPDATE_FLAG", chk_AllitemDescUpdate.Checked == true ? "Y" : "N", "String", "In");
            spParams[36] = obj_db.dbParameter("@DISPOSITION_WARNING_FLAG", chk_Ddisposmessge.Checked == true ? "Y" : "N", "String", "In");
            spParams[37] = obj_db.dbParameter("@ENFORCE_FULL_LOT_QUANTITIES", ddl_fullotqty.SelectedValue, "String", "In");
            // Dropdown selections go through unchanged; an unbound list or its placeholder gives
            // whatever value that item carries.
            spParams[38] = obj_db.dbParameter("@SECURITY_POSITION_STRUCTURE_ID", ddl_MatchApproLavel.SelectedValue, "Int32", "In");
            spParams[39] = obj_db.dbParameter("@MIN_RELEASE_AMOUNT", txt_MinimunReleaseAmount.Text, "Int32", "In");
            spParams[40] = obj_db.dbParameter("@PRICE_TYPE_LOOKUP_CODE", ddl_Pricetype.SelectedValue, "String", "In");
            spParams[41] = obj_db.dbParameter("@NOTIFICATION_WARNING_DELAY", Convert.DBNull.ToString(), "Int32", "In");
            spParams[42] = obj_db.dbParameter("@PRICE_BREAK_LOOKUP_CODE", ddl_PriceBreakType.SelectedValue, "String", "In");
            spParams[43] = obj_db.dbParameter("@INVOICE_CLOSE_CODE", "", "String", "In");
            spParams[44] = obj_db.dbParameter("@RECEIVE_CLOSE_CODE", ddl_recclospoint.SelectedValue, "String", "In");
            spParams[45] = obj_db.dbParameter("@INVOICE_CLOSE_TOLERANCE", txt_Invoiceclose.Text, "Int32", "In");
            spParams[46] = obj_db.dbParameter("@RECEIVE_CLOSE_TOLERANCE", txt_RecClosetol.Text, "Int32", "In");
            spParams[47] = obj_db.dbParameter("@CANCEL_REQS_ON_PO_CANCEL_FLAG", ddl_Cancrequ.SelectedValue, "String", "In");
            spParams[48] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[49] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[50] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[51] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[52] = obj_db.dbParameter("@REQIMPORT_GROUP_BY_CODE", ddl_ReqimportGroupby.SelectedValue, "String", "In");
            spParams[53] = obj_db.dbParameter("@EXPENSE_ACCRUAL_CODE", ddl_AccureExpIte.SelectedValue, "String", "In");
            spParams[54] = obj_db.dbParameter("@INVENTORY_ACCRUAL_CODE", ddl_AccureInventoryItems.SelectedValue, "String", "In");
            spParams[55] = obj_db.dbParameter("@ORDER_TYPE_ID", hid_Ordertype.Value, "Int32", "In");
            spParams[56] = obj_db.dbParameter("@ORDER_SOURCE_ID", ddl_Internalrequorder.SelectedValue, "Int32", "In");
            spParams[57] = obj_db.dbParameter("@SALESREP_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[58] = obj_db.dbParameter("@TERM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[59] = obj_db.dbParameter("@ORG_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[60] = obj_db.dbParameter("@NEXT_APPROVER_LOOKUP_CODE", "", "String", "In");
            spParams[61] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
            spParams[62] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
            spParams[63] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
            spParams[64] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
            spParams[65] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
            spParams[66] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
            spParams[67] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
            spParams[68] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
            spParams[69] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
            spParams[70] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
            spParams[71] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE11", "", "String", "In");
            spParams[72] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE12", "", "String", "In");
            spParams[73] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE13", "", "String", "In");
            spParams[74] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE14", "", "String", "In");
            spParams[75] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE15", "", "String", "In");
            spParams[76] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE16", "", "String", "In");
            spParams[77] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE17", "", "String", "In");
            spParams[78] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE18", "", "String", "In");
            spParams[79] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE19", "", "String", "In");
            spParams[80] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE20", "", "String", "In");
            spParams[81] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
            spParams[82] = obj_db.dbParameter("@TAX_FROM_SHIP_TO_LOC_FLAG", "", "String", "In");
            spParams[83] = obj_db.dbParameter("@TAX_FROM_ITEM_FLAG", "", "String", "In");
            spParams[84] = obj_db.dbParameter("@TAX_FROM_VENDOR_FLAG", "", "String", "In");
            spParams[85] = obj_db.dbParameter("@TAX_FROM_VENDOR_SITE_FLAG", "", "String", "In");
            spParams[86] = obj_db.dbParameter("@TAX_FROM_SYSTEM_FLAG", "", "String", "In");
            spParams[87] = obj_db.dbParameter("@TAX_HIER_SHIP_TO_LOC", Convert.DBNull.ToString(), "Int32", "In");
            spParams[88] = obj_db.dbParameter("@TAX_HIER_ITEM", Convert.DBNull.ToString(), "Int32", "In");
            spParams[89] = obj_db.dbParameter("@TAX_HIER_VENDOR", Convert.DBNull.ToString(), "Int32", "In");
            spParams[90] = obj_db.dbParameter("@TAX_HIER_VENDOR_SITE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[91] = obj_db.dbParameter("@TAX_HIER_SYSTEM", Convert.DBNull.ToString(), "Int32", "In");
            spParams[92] = obj_db.dbParameter("@CREATE_DEBIT_MEMO_FLAG", "", "String", "In");
            spParams[93] = obj_db.dbParameter("@ENFORCE_PRICE_CHANGE_AMOUNT", chk_pricetolamount.Checked == true ? "Y" : "N", "String", "In");
            spParams[94] = obj_db.dbParameter("@PRICE_CHANGE_AMOUNT", txt_pricetolamount.Text, "Int32", "In");
            spParams[95] = obj_db.dbParameter("@AUTO_OFFSET_METHOD", ddl_automaticoffset.SelectedValue, "String", "In");
            spParams[96] = obj_db.dbParameter("@PO_OUTPUT_FORMAT", ddl_Outputformat.SelectedValue, "String", "In");
            spParams[97] = obj_db.dbParameter("@BUYING_COMPANY_IDENTIFIER", txt_SbiBCI.Text, "String", "In");
            spParams[98] = obj_db.dbParameter("@GAPLESS_INV_NUM_FLAG", Chk_GaplessInvNumber.Checked == true ? "Y" : "N", "String", "In");
            spParams[99] = obj_db.dbParameter("@MAX_ATTACHMENT_SIZE", txt_Maxattfiles.Text, "Int32", "In");
            spParams[100] = obj_db.dbParameter("@SUPPLIER_AUTHORING_ACCEPTANCE", "", "String", "In");
            spParams[101] = obj_db.dbParameter("@CAT_ADMIN_AUTHORING_ACCEPTANCE", "", "String", "In");
            spParams[102] = obj_db.dbParameter("@EMAIL_ATTACHMENT_FILENAME", txt_EmailAttachment.Text, "String", "In");
            spParams[103] = obj_db.dbParameter("@ACCEPTANCE_REQUIRED_FLAG", ddl_AccReqFlag.SelectedValue, "String", "In");
            spParams[104] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            // The output parameter at index 105 is the value ExecuteSP_GetReturnStringVal returns
            // as a string.
            spParams[105] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // Storing the returned ID in hid_PurID turns a new record into the current one, so
            // later line operations and reloads use it.
            hid_PurID.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_PO_SYSTEM_PARAMETERS_All", spParams, 105);
        }
        /// <summary>
        /// Sends one numbering line for the master record held in hid_PurID, so a master must be
        /// saved first or the line carries an empty master ID. Index 7 is the output parameter read
        /// back after the call.
        /// </summary>
        private void DML_Line(string dml_Type, string document, string Entry, string type, string number, string ID)
        {
            obj_db = new Database();
            spParams = new SqlParameter[8];
            spParams[0] = obj_db.dbParameter("@Purchasing_Option_ID", hid_PurID.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@Purchasing_Option_line_ID", ID, "Int32", "In");
            spParams[2] = obj_db.dbParameter("@Document_Type", document, "Int32", "In");
            spParams[3] = obj_db.dbParameter("@Entry_Type", Entry, "String", "In");
            spParams[4] = obj_db.dbParameter("@Type", type, "String", "In");
            spParams[5] = obj_db.dbParameter("@Next_Number", number, "Int32", "In");
            spParams[6] = obj_db.dbParameter("@DML_TYPE", dml_Type, "String", "In");
            spParams[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            ID = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_PO_SYSTEM_PARAMETERS_Line", spParams, 7);
        }
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@Purchasing_Option_ID", "%", "String", "In");
            // Passes "%" in place of one option ID, asking the procedure for every options record.
            ds = obj_db.Local_GetDataSetSP("SP_Getall_VALVIVEL_PO_SYSTEM_PARAMETERS_All", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                int rcount = ds.Tables[0].Rows.Count;
            }
        }
        protected void Bind_Bus_Group()
        {
            obj_db = new Database();
            // The alias B is unused in the statement; every organization unit is read without a
            // filter.
            string sqlStatment = "Select ORGANIZATION_ID,Name From HR_ORGANIZATION_UNITS B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sqlStatment);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Organizations.DataTextField = "Name";
                ddl_Organizations.DataValueField = "ORGANIZATION_ID";
                ddl_Organizations.DataSource = ds;
                ddl_Organizations.DataBind();
                // The placeholder is inserted after DataBind because binding replaces the item
                // list; it sits at index 0 with value "0" in both branches, so the list always has
                // it.
                ddl_Organizations.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                ddl_Organizations.DataSource = null;
                ddl_Organizations.DataBind();
                ddl_Organizations.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            // Clearing the shared fields here does not affect later methods, since each one
            // creates its own Database and DataSet first.
            obj_db = null;
            ds = null;
        }
        private void GetAllDetail()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@Purchasing_Option_line_ID", "%", "String", "In");
            // On a new record hid_PurID is empty, so the query returns no saved lines and the grid
            // shows only the blank row added below.
            spParams[1] = obj_db.dbParameter("@Purchasing_Option_ID", hid_PurID.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_Getall_VALVIVEL_PO_SYSTEM_PARAMETERS_Line", spParams);
            // Runs once, adding one empty row after the saved lines so the grid always offers an
            // entry row; three saved lines give four grid rows. That row has an empty hidden line
            // ID, which the row command treats as a new line.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            // Binding the DataSet without a DataMember uses its first table, the one the blank row
            // was added to.
            GridView2.DataSource = ds;
            GridView2.DataBind();
        }
        #endregion 
    }
}
