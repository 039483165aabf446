/*
 * Shows and edits the accounting distributions of one invoice line. On the first request it fills
 * the line summary boxes from session values, builds the account-segment repeater and binds the
 * grid from one of two queries chosen by the Enb query value. A grid row's add command saves that
 * row through a stored procedure, inserting when the row's hidden distribution number is empty and
 * updating otherwise, then binds the grid again. A row's account comes from one of two sources: a
 * pop-up pick list that reads its rows and target controls from session, or the segment repeater,
 * whose selected values are joined into a code and looked up to get a combination id. The fields
 * obj_db, spParams and ds are shared scratch state, and each method that uses them assigns new
 * values before reading them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class Distributions : System.Web.UI.Page
    {
        /// <summary>
        /// Methods that query assign a new Database here first, so none depends on a value left by
        /// an earlier method or request.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Replaced on every use. The array length must equal the number of slots filled, as in
        /// DML, where 244 slots run from index 0 to 243.
        /// </summary>
        SqlParameter[] spParams;
        /// <summary>
        /// Holds the latest query result. GetAll gives the grid this object as its data source
        /// before DataBind. The RowDataBound handler then points this field at new DataSets, and
        /// the grid keeps reading the object it was given.
        /// </summary>
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so later handlers can call ToString on
            // Session["u_id"] and Session["s_id"]. Response.Redirect with one argument ends the
            // response, so nothing below runs for a visitor who has no session.
            if (Session["s_id"] == null || Session["u_id"] == null) { Response.Redirect("/Login1.aspx"); }

            // Postbacks do not rebind. The grid rows and repeater items come back from view state,
            // which is why btn_rpt_load_Click and btn_lov_ServerClick can index GridView2.Rows
            // directly.
            if (!IsPostBack)
            {
                // Binding the repeater raises rpt_cost_ItemDataBound for each segment, and that
                // handler fills the segment's dropdown.
                get_add_fields_Cost();
                // These session keys are set elsewhere. When a key is missing, its box is left
                // empty instead of throwing.
                txt_dist_total.Text = Session["DistTotalAmt"] != null ? Session["DistTotalAmt"].ToString() : "";
                txt_line_desc.Text = Session["Desc"] != null ? Session["Desc"].ToString() : "";
                txt_line_total.Text = Session["Line_Amount"] != null ? Session["Line_Amount"].ToString() : "";
                txt_line_no.Text = Session["RowNo"] != null ? Session["RowNo"].ToString() : "";
                // A missing Enb becomes "", which takes the non-"Y" query branch in GetAll, the
                // same branch as an explicit "N".
                GetAll(Request.QueryString["Enb"] ?? "");
            }
        }
        /// <summary>
        /// Binds the grid for the line named by the lid query value. With chk "Y" it lists the
        /// line's stored distributions and appends one blank row for a new entry. With any other
        /// chk it reads the line joined to its invoice header, taking the GL date from the header
        /// and the account from the line's default combination. For example, a line with two stored
        /// distributions and chk "Y" shows three rows, and the last one is empty.
        /// </summary>
        void GetAll(string chk)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            int line_no;
            // lid must be present, because ToString on a missing query value throws. When the
            // decrypted text is not a whole number, TryParse leaves line_no at 0, and the queries
            // then look for line number 0.
            int.TryParse(Global.Decrypt(Request.QueryString["lid"].ToString()), out line_no);
            if (chk == "Y")
            {
                // CONVERT style 121 cut to varchar(10) keeps only the year-month-day part, which
                // the grid's date box shows as text. The correlated subquery turns the
                // distribution's combination id into its account code. A combination id with no
                // match gives a null Account.
                ds = obj_db.Local_GetDataSet("select DISTRIBUTION_LINE_NUMBER,AMOUNT,LINE_TYPE_LOOKUP_CODE as type, " + 
                    "CONVERT(varchar(10),ACCOUNTING_DATE,121) as GL_DATE,DIST_CODE_COMBINATION_ID as CC_ID," + 
                    "DESCRIPTION,(select ACCOUNT_ID from GL_CODE_COMBINATIONS where CODE_COMBINATION_ID= d.DIST_CODE_COMBINATION_ID) as Account " +
                    "from AP_INVOICE_DISTRIBUTIONS_ALL as d where INVOICE_LINE_NUMBER=" + line_no);
            }
            else
            {
                // The CASE uses the line's DEFAULT_DIST_CCID when it has one and falls back to the
                // distribution's own combination id otherwise. The inner join to AP_INVOICES_ALL
                // drops any joined row that has no invoice line, because such a row has a null
                // INVOICE_ID.
                ds = obj_db.Local_GetDataSet("select d.DISTRIBUTION_LINE_NUMBER,l.AMOUNT,l.LINE_TYPE_LOOKUP_CODE as type,CONVERT(varchar(10), h.GL_DATE, 121) as GL_DATE,l.DEFAULT_DIST_CCID  CC_ID," +
                    "d.DESCRIPTION,(select ACCOUNT_ID from GL_CODE_COMBINATIONS where CODE_COMBINATION_ID = case when DEFAULT_DIST_CCID is null then d.DIST_CODE_COMBINATION_ID else DEFAULT_DIST_CCID end) as Account " + 
                    "from AP_INVOICE_LINES_ALL as l full outer join AP_INVOICE_DISTRIBUTIONS_ALL as d on d.INVOICE_LINE_NUMBER = l.LINE_NUMBER " + 
                    "inner join AP_INVOICES_ALL as h on h.INVOICE_ID = l.INVOICE_ID " + 
                    "where LINE_NUMBER=" + line_no);
            }

            // The blank row is added after the query, not in SQL. Each of its columns is DBNull,
            // which gives an empty row whose saved distribution number is empty, and
            // GridView2_RowCommand treats that as an insert.
            if (chk == "Y")
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            // With no DataMember set, the grid binds the DataSet's first table, the query result
            // above.
            GridView2.DataSource = ds;
            GridView2.DataBind();

        }
        /// <summary>
        /// Fills one segment dropdown from SP_BIND_VS_DTL for the given value-set name, using the
        /// result's "id" column as values and "desc" as text. When rows come back, a "---- Select
        /// ----" item with an empty value goes first, so an empty stored value selects it. With no
        /// rows, the list holds only a "No Data Found." item, also with an empty value. A failure
        /// shows in the error panel and is not rethrown.
        /// </summary>
        void bind_cost_rpt_dropdoown(DropDownList ddl, string value_set)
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
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        /// <summary>
        /// Binds the account-segment repeater to the flex segments whose qualifier lookup type is
        /// 'GL_QUAL_LST'. The ORDER BY SEG_COLUMN sets the repeater order, and get_rptr_ddl_value
        /// joins segment values in that same order. With no rows the repeater is not bound, so it
        /// has no items and the segment builder adds nothing to the account box.
        /// </summary>
        void get_add_fields_Cost()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                // VALUE is an empty string on every row. rpt_cost_ItemDataBound selects each
                // dropdown item by its item's hid_value, and an empty value matches the leading
                // item that bind_cost_rpt_dropdoown inserts with an empty value.
                string sel = "SELECT SEG_PROMPT AS PROMPT,SEG_COLUMN AS COL_NAME, SEG_VALUE_SET,''  AS VALUE,IS_ENABLE,IS_VISIBLE "+
                "FROM sys_flex_segments AS  S where QUALIFIER_LOOKUP_TYPE='GL_QUAL_LST' order by SEG_COLUMN";
                ds = obj_db.Local_GetDataSet(sel);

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
        /// <summary>
        /// Joins the selected value of every segment, in repeater order, with "-". For example,
        /// "01", "200" and "5000" give "01-200-5000". The result replaces whatever txt_acc
        /// already holds.
        /// </summary>
        void get_rptr_ddl_value(TextBox txt_acc, string txt_desc)
        {
            // An exception, such as a repeater item without a ddl_r_value dropdown, stops the join
            // partway. The error then shows in the panel, and the box keeps whatever segments were
            // written so far.
            try
            {
                for (int r = 0; r < rpt_cost.Items.Count; r++)
                {
                    DropDownList ddl_ac_seg = (DropDownList)rpt_cost.Items[r].FindControl("ddl_r_value");

                    // The first segment overwrites the box, so text from an earlier build or from
                    // the pick list does not carry over.
                    if (r == 0)
                    {
                        txt_acc.Text = ddl_ac_seg.SelectedValue.ToString();
                    }
                    else if (r > 0)
                    {
                        // An unselected segment contributes its empty value, so "01", nothing and
                        // "5000" give "01--5000".
                        txt_acc.Text = txt_acc.Text + "-" + ddl_ac_seg.SelectedValue.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        /// <summary>
        /// Inserts ("I") or updates ("U") one distribution through
        /// SP_DML_AP_INVOICE_DISTRIBUTIONS_ALL. Only the id, date, account, type, amount, description,
        /// invoice, line and user fields carry values. Every other parameter is sent empty.
        /// </summary>
        void DML(string dml_type, string Type, string amount, string desc, string dist_cc_id, string gl_date, string dist_id)
        {
            obj_db = new Database();
            // Slots 0 to 241 carry the distribution columns, 242 is the output parameter and 243
            // is the DML type. Adding a parameter means growing this size and keeping the output
            // index passed to ExecuteSP_GetReturnStringVal in step.
            spParams = new SqlParameter[244];
            // The GL date goes in as the text from the row's date box. How it becomes a DateTime
            // is up to dbParameter.
            spParams[0] = obj_db.dbParameter("@ACCOUNTING_DATE", gl_date, "DateTime", "In");
            spParams[1] = obj_db.dbParameter("@ACCRUAL_POSTED_FLAG", "", "String", "In");
            spParams[2] = obj_db.dbParameter("@ASSETS_ADDITION_FLAG", "", "String", "In");
            spParams[3] = obj_db.dbParameter("@ASSETS_TRACKING_FLAG", "", "String", "In");
            spParams[4] = obj_db.dbParameter("@CASH_POSTED_FLAG", "", "String", "In");
            // On insert this is the empty hidden value. On update it is the row's existing
            // distribution number, which identifies the row to change.
            spParams[5] = obj_db.dbParameter("@DISTRIBUTION_LINE_NUMBER", dist_id, "Int32", "In");
            // The account comes from the row's hidden field, set either by the pick list or by the
            // combination lookup in btn_rpt_load_Click.
            spParams[6] = obj_db.dbParameter("@DIST_CODE_COMBINATION_ID", dist_cc_id, "Int32", "In");
            // The invoice id arrives encrypted in the id query value. A missing value is passed to
            // Decrypt as an empty string.
            spParams[7] = obj_db.dbParameter("@INVOICE_ID", Global.Decrypt(Request.QueryString["id"] ?? ""), "Int32", "In");
            // Page_Load has already redirected any request without u_id, so ToString here does not
            // meet a null session value.
            spParams[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[9] = obj_db.dbParameter("@LINE_TYPE_LOOKUP_CODE", Type, "String", "In");
            spParams[10] = obj_db.dbParameter("@PERIOD_NAME", "", "String", "In");
            // Convert.DBNull.ToString() is the empty string, so these slots send the same text as
            // the "" slots. They differ only in the declared type given to dbParameter.
            spParams[11] = obj_db.dbParameter("@SET_OF_BOOKS_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[12] = obj_db.dbParameter("@ACCTS_PAY_CODE_COMBINATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            // The amount is declared as Double, so an amount with paisas keeps them.
            spParams[13] = obj_db.dbParameter("@AMOUNT", amount, "Double", "In");
            spParams[14] = obj_db.dbParameter("@BASE_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[15] = obj_db.dbParameter("@BASE_INVOICE_PRICE_VARIANCE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[16] = obj_db.dbParameter("@BATCH_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[17] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[18] = obj_db.dbParameter("@DESCRIPTION", desc, "String", "In");
            spParams[19] = obj_db.dbParameter("@EXCHANGE_RATE_VARIANCE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[20] = obj_db.dbParameter("@FINAL_MATCH_FLAG", "", "String", "In");
            spParams[21] = obj_db.dbParameter("@INCOME_TAX_REGION", "", "String", "In");
            spParams[22] = obj_db.dbParameter("@INVOICE_PRICE_VARIANCE", Convert.DBNull.ToString(), "Int32", "In");
            // The session id, not the user id, fills the login column.
            spParams[23] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[24] = obj_db.dbParameter("@MATCH_STATUS_FLAG", "", "String", "In");
            spParams[25] = obj_db.dbParameter("@POSTED_FLAG", "", "String", "In");
            spParams[26] = obj_db.dbParameter("@PO_DISTRIBUTION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[27] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[28] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[29] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            // Decrypts the same lid value that GetAll uses to choose the grid rows, so the saved
            // distribution belongs to the line being shown.
            spParams[30] = obj_db.dbParameter("@QUANTITY_INVOICED", Convert.DBNull.ToString(), "Int32", "In");
            spParams[31] = obj_db.dbParameter("@RATE_VAR_CODE_COMBINATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[32] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[33] = obj_db.dbParameter("@REVERSAL_FLAG", "", "String", "In");
            spParams[34] = obj_db.dbParameter("@TYPE_1099", "", "String", "In");
            spParams[35] = obj_db.dbParameter("@UNIT_PRICE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[36] = obj_db.dbParameter("@AMOUNT_ENCUMBERED", Convert.DBNull.ToString(), "Int32", "In");
            spParams[37] = obj_db.dbParameter("@BASE_AMOUNT_ENCUMBERED", Convert.DBNull.ToString(), "Int32", "In");
            spParams[38] = obj_db.dbParameter("@ENCUMBERED_FLAG", "", "String", "In");
            spParams[39] = obj_db.dbParameter("@EXCHANGE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[40] = obj_db.dbParameter("@EXCHANGE_RATE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[41] = obj_db.dbParameter("@EXCHANGE_RATE_TYPE", "", "String", "In");
            spParams[42] = obj_db.dbParameter("@PRICE_ADJUSTMENT_FLAG", "", "String", "In");
            spParams[43] = obj_db.dbParameter("@PRICE_VAR_CODE_COMBINATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[44] = obj_db.dbParameter("@QUANTITY_UNENCUMBERED", Convert.DBNull.ToString(), "Int32", "In");
            spParams[45] = obj_db.dbParameter("@STAT_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[46] = obj_db.dbParameter("@AMOUNT_TO_POST", Convert.DBNull.ToString(), "Int32", "In");
            spParams[47] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParams[48] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParams[49] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParams[50] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParams[51] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParams[52] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParams[53] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParams[54] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParams[55] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParams[56] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParams[57] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParams[58] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParams[59] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParams[60] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParams[61] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParams[62] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParams[63] = obj_db.dbParameter("@BASE_AMOUNT_TO_POST", Convert.DBNull.ToString(), "Int32", "In");
            spParams[64] = obj_db.dbParameter("@CASH_JE_BATCH_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[65] = obj_db.dbParameter("@EXPENDITURE_ITEM_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[66] = obj_db.dbParameter("@EXPENDITURE_ORGANIZATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[67] = obj_db.dbParameter("@EXPENDITURE_TYPE", "", "String", "In");
            spParams[68] = obj_db.dbParameter("@JE_BATCH_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[69] = obj_db.dbParameter("@PARENT_INVOICE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[70] = obj_db.dbParameter("@PA_ADDITION_FLAG", "", "String", "In");
            spParams[71] = obj_db.dbParameter("@PA_QUANTITY", Convert.DBNull.ToString(), "Int32", "In");
            spParams[72] = obj_db.dbParameter("@POSTED_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[73] = obj_db.dbParameter("@POSTED_BASE_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[74] = obj_db.dbParameter("@PREPAY_AMOUNT_REMAINING", Convert.DBNull.ToString(), "Int32", "In");
            spParams[75] = obj_db.dbParameter("@PROJECT_ACCOUNTING_CONTEXT", "", "String", "In");
            spParams[76] = obj_db.dbParameter("@PROJECT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[77] = obj_db.dbParameter("@TASK_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[78] = obj_db.dbParameter("@USSGL_TRANSACTION_CODE", "", "String", "In");
            spParams[79] = obj_db.dbParameter("@USSGL_TRX_CODE_CONTEXT", "", "String", "In");
            spParams[80] = obj_db.dbParameter("@EARLIEST_SETTLEMENT_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[81] = obj_db.dbParameter("@REQ_DISTRIBUTION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[82] = obj_db.dbParameter("@QUANTITY_VARIANCE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[83] = obj_db.dbParameter("@BASE_QUANTITY_VARIANCE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[84] = obj_db.dbParameter("@PACKET_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[85] = obj_db.dbParameter("@AWT_FLAG", "", "String", "In");
            spParams[86] = obj_db.dbParameter("@AWT_GROUP_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[87] = obj_db.dbParameter("@AWT_TAX_RATE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[88] = obj_db.dbParameter("@AWT_GROSS_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[89] = obj_db.dbParameter("@AWT_INVOICE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[90] = obj_db.dbParameter("@AWT_ORIGIN_GROUP_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[91] = obj_db.dbParameter("@REFERENCE_1", "", "String", "In");
            spParams[92] = obj_db.dbParameter("@REFERENCE_2", "", "String", "In");
            spParams[93] = obj_db.dbParameter("@ORG_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[94] = obj_db.dbParameter("@OTHER_INVOICE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[95] = obj_db.dbParameter("@AWT_INVOICE_PAYMENT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[96] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
            spParams[97] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
            spParams[98] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
            spParams[99] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
            spParams[100] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
            spParams[101] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
            spParams[102] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
            spParams[103] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
            spParams[104] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
            spParams[105] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
            spParams[106] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
            spParams[107] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE11", "", "String", "In");
            spParams[108] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE12", "", "String", "In");
            spParams[109] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE13", "", "String", "In");
            spParams[110] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE14", "", "String", "In");
            spParams[111] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE15", "", "String", "In");
            spParams[112] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE16", "", "String", "In");
            spParams[113] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE17", "", "String", "In");
            spParams[114] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE18", "", "String", "In");
            spParams[115] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE19", "", "String", "In");
            spParams[116] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE20", "", "String", "In");
            spParams[117] = obj_db.dbParameter("@LINE_GROUP_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParams[118] = obj_db.dbParameter("@RECEIPT_VERIFIED_FLAG", "", "String", "In");
            spParams[119] = obj_db.dbParameter("@RECEIPT_REQUIRED_FLAG", "", "String", "In");
            spParams[120] = obj_db.dbParameter("@RECEIPT_MISSING_FLAG", "", "String", "In");
            spParams[121] = obj_db.dbParameter("@JUSTIFICATION", "", "String", "In");
            spParams[122] = obj_db.dbParameter("@EXPENSE_GROUP", "", "String", "In");
            spParams[123] = obj_db.dbParameter("@START_EXPENSE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[124] = obj_db.dbParameter("@END_EXPENSE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[125] = obj_db.dbParameter("@RECEIPT_CURRENCY_CODE", "", "String", "In");
            spParams[126] = obj_db.dbParameter("@RECEIPT_CONVERSION_RATE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[127] = obj_db.dbParameter("@RECEIPT_CURRENCY_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[128] = obj_db.dbParameter("@DAILY_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[129] = obj_db.dbParameter("@WEB_PARAMETER_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[130] = obj_db.dbParameter("@ADJUSTMENT_REASON", "", "String", "In");
            spParams[131] = obj_db.dbParameter("@AWARD_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[132] = obj_db.dbParameter("@MRC_ACCRUAL_POSTED_FLAG", "", "String", "In");
            spParams[133] = obj_db.dbParameter("@MRC_CASH_POSTED_FLAG", "", "String", "In");
            spParams[134] = obj_db.dbParameter("@MRC_DIST_CODE_COMBINATION_ID", "", "String", "In");
            spParams[135] = obj_db.dbParameter("@MRC_AMOUNT", "", "String", "In");
            spParams[136] = obj_db.dbParameter("@MRC_BASE_AMOUNT", "", "String", "In");
            spParams[137] = obj_db.dbParameter("@MRC_BASE_INV_PRICE_VARIANCE", "", "String", "In");
            spParams[138] = obj_db.dbParameter("@MRC_EXCHANGE_RATE_VARIANCE", "", "String", "In");
            spParams[139] = obj_db.dbParameter("@MRC_POSTED_FLAG", "", "String", "In");
            spParams[140] = obj_db.dbParameter("@MRC_PROGRAM_APPLICATION_ID", "", "String", "In");
            spParams[141] = obj_db.dbParameter("@MRC_PROGRAM_ID", "", "String", "In");
            spParams[142] = obj_db.dbParameter("@MRC_PROGRAM_UPDATE_DATE", "", "String", "In");
            spParams[143] = obj_db.dbParameter("@MRC_RATE_VAR_CCID", "", "String", "In");
            spParams[144] = obj_db.dbParameter("@MRC_REQUEST_ID", "", "String", "In");
            spParams[145] = obj_db.dbParameter("@MRC_EXCHANGE_DATE", "", "String", "In");
            spParams[146] = obj_db.dbParameter("@MRC_EXCHANGE_RATE", "", "String", "In");
            spParams[147] = obj_db.dbParameter("@MRC_EXCHANGE_RATE_TYPE", "", "String", "In");
            spParams[148] = obj_db.dbParameter("@MRC_AMOUNT_TO_POST", "", "String", "In");
            spParams[149] = obj_db.dbParameter("@MRC_BASE_AMOUNT_TO_POST", "", "String", "In");
            spParams[150] = obj_db.dbParameter("@MRC_CASH_JE_BATCH_ID", "", "String", "In");
            spParams[151] = obj_db.dbParameter("@MRC_JE_BATCH_ID", "", "String", "In");
            spParams[152] = obj_db.dbParameter("@MRC_POSTED_AMOUNT", "", "String", "In");
            spParams[153] = obj_db.dbParameter("@MRC_POSTED_BASE_AMOUNT", "", "String", "In");
            spParams[154] = obj_db.dbParameter("@MRC_RECEIPT_CONVERSION_RATE", "", "String", "In");
            spParams[155] = obj_db.dbParameter("@CREDIT_CARD_TRX_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[156] = obj_db.dbParameter("@DIST_MATCH_TYPE", "", "String", "In");
            spParams[157] = obj_db.dbParameter("@RCV_TRANSACTION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[158] = obj_db.dbParameter("@INVOICE_DISTRIBUTION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[159] = obj_db.dbParameter("@PARENT_REVERSAL_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[160] = obj_db.dbParameter("@TAX_RECOVERABLE_FLAG", "", "String", "In");
            spParams[161] = obj_db.dbParameter("@PA_CC_AR_INVOICE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[162] = obj_db.dbParameter("@PA_CC_AR_INVOICE_LINE_NUM", Convert.DBNull.ToString(), "Int32", "In");
            spParams[163] = obj_db.dbParameter("@PA_CC_PROCESSED_CODE", "", "String", "In");
            spParams[164] = obj_db.dbParameter("@MERCHANT_DOCUMENT_NUMBER", "", "String", "In");
            spParams[165] = obj_db.dbParameter("@MERCHANT_NAME", "", "String", "In");
            spParams[166] = obj_db.dbParameter("@MERCHANT_REFERENCE", "", "String", "In");
            spParams[167] = obj_db.dbParameter("@MERCHANT_TAX_REG_NUMBER", "", "String", "In");
            spParams[168] = obj_db.dbParameter("@MERCHANT_TAXPAYER_ID", "", "String", "In");
            spParams[169] = obj_db.dbParameter("@COUNTRY_OF_SUPPLY", "", "String", "In");
            spParams[170] = obj_db.dbParameter("@MATCHED_UOM_LOOKUP_CODE", "", "String", "In");
            spParams[171] = obj_db.dbParameter("@GMS_BURDENABLE_RAW_COST", Convert.DBNull.ToString(), "Int32", "In");
            spParams[172] = obj_db.dbParameter("@ACCOUNTING_EVENT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[173] = obj_db.dbParameter("@PREPAY_DISTRIBUTION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[174] = obj_db.dbParameter("@UPGRADE_POSTED_AMT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[175] = obj_db.dbParameter("@UPGRADE_BASE_POSTED_AMT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[176] = obj_db.dbParameter("@INVENTORY_TRANSFER_STATUS", "", "String", "In");
            spParams[177] = obj_db.dbParameter("@COMPANY_PREPAID_INVOICE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[178] = obj_db.dbParameter("@CC_REVERSAL_FLAG", "", "String", "In");
            spParams[179] = obj_db.dbParameter("@AWT_WITHHELD_AMT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[180] = obj_db.dbParameter("@INVOICE_INCLUDES_PREPAY_FLAG", "", "String", "In");
            spParams[181] = obj_db.dbParameter("@PRICE_CORRECT_INV_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[182] = obj_db.dbParameter("@PRICE_CORRECT_QTY", Convert.DBNull.ToString(), "Int32", "In");
            spParams[183] = obj_db.dbParameter("@PA_CMT_XFACE_FLAG", "", "String", "In");
            spParams[184] = obj_db.dbParameter("@CANCELLATION_FLAG", "", "String", "In");
            spParams[185] = obj_db.dbParameter("@INVOICE_LINE_NUMBER", Global.Decrypt(Request.QueryString["lid"] ?? ""), "Int32", "In");
            spParams[186] = obj_db.dbParameter("@CORRECTED_INVOICE_DIST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[187] = obj_db.dbParameter("@ROUNDING_AMT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[188] = obj_db.dbParameter("@CHARGE_APPLICABLE_TO_DIST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[189] = obj_db.dbParameter("@CORRECTED_QUANTITY", Convert.DBNull.ToString(), "Int32", "In");
            spParams[190] = obj_db.dbParameter("@RELATED_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[191] = obj_db.dbParameter("@ASSET_BOOK_TYPE_CODE", "", "String", "In");
            spParams[192] = obj_db.dbParameter("@ASSET_CATEGORY_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[193] = obj_db.dbParameter("@DISTRIBUTION_CLASS", "", "String", "In");
            spParams[194] = obj_db.dbParameter("@FINAL_PAYMENT_ROUNDING", Convert.DBNull.ToString(), "Int32", "In");
            spParams[195] = obj_db.dbParameter("@FINAL_APPLICATION_ROUNDING", Convert.DBNull.ToString(), "Int32", "In");
            spParams[196] = obj_db.dbParameter("@AMOUNT_AT_PREPAY_XRATE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[197] = obj_db.dbParameter("@CASH_BASIS_FINAL_APP_ROUNDING", Convert.DBNull.ToString(), "Int32", "In");
            spParams[198] = obj_db.dbParameter("@AMOUNT_AT_PREPAY_PAY_XRATE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[199] = obj_db.dbParameter("@INTENDED_USE", "", "String", "In");
            spParams[200] = obj_db.dbParameter("@DETAIL_TAX_DIST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[201] = obj_db.dbParameter("@REC_NREC_RATE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[202] = obj_db.dbParameter("@RECOVERY_RATE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[203] = obj_db.dbParameter("@RECOVERY_RATE_NAME", "", "String", "In");
            spParams[204] = obj_db.dbParameter("@RECOVERY_TYPE_CODE", "", "String", "In");
            spParams[205] = obj_db.dbParameter("@RECOVERY_RATE_CODE", "", "String", "In");
            spParams[206] = obj_db.dbParameter("@WITHHOLDING_TAX_CODE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[207] = obj_db.dbParameter("@TAX_ALREADY_DISTRIBUTED_FLAG", "", "String", "In");
            spParams[208] = obj_db.dbParameter("@SUMMARY_TAX_LINE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[209] = obj_db.dbParameter("@TAXABLE_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[210] = obj_db.dbParameter("@TAXABLE_BASE_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[211] = obj_db.dbParameter("@EXTRA_PO_ERV", Convert.DBNull.ToString(), "Int32", "In");
            spParams[212] = obj_db.dbParameter("@PREPAY_TAX_DIFF_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[213] = obj_db.dbParameter("@TAX_CODE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[214] = obj_db.dbParameter("@VAT_CODE", "", "String", "In");
            spParams[215] = obj_db.dbParameter("@AMOUNT_INCLUDES_TAX_FLAG", "", "String", "In");
            spParams[216] = obj_db.dbParameter("@TAX_CALCULATED_FLAG", "", "String", "In");
            spParams[217] = obj_db.dbParameter("@TAX_RECOVERY_RATE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[218] = obj_db.dbParameter("@TAX_RECOVERY_OVERRIDE_FLAG", "", "String", "In");
            spParams[219] = obj_db.dbParameter("@TAX_CODE_OVERRIDE_FLAG", "", "String", "In");
            spParams[220] = obj_db.dbParameter("@TOTAL_DIST_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[221] = obj_db.dbParameter("@TOTAL_DIST_BASE_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[222] = obj_db.dbParameter("@PREPAY_TAX_PARENT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[223] = obj_db.dbParameter("@CANCELLED_FLAG", "", "String", "In");
            spParams[224] = obj_db.dbParameter("@OLD_DISTRIBUTION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[225] = obj_db.dbParameter("@OLD_DIST_LINE_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParams[226] = obj_db.dbParameter("@AMOUNT_VARIANCE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[227] = obj_db.dbParameter("@BASE_AMOUNT_VARIANCE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[228] = obj_db.dbParameter("@HISTORICAL_FLAG", "", "String", "In");
            spParams[229] = obj_db.dbParameter("@RCV_CHARGE_ADDITION_FLAG", "", "String", "In");
            spParams[230] = obj_db.dbParameter("@AWT_RELATED_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[231] = obj_db.dbParameter("@RELATED_RETAINAGE_DIST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[232] = obj_db.dbParameter("@RETAINED_AMOUNT_REMAINING", Convert.DBNull.ToString(), "Int32", "In");
            spParams[233] = obj_db.dbParameter("@BC_EVENT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[234] = obj_db.dbParameter("@RETAINED_INVOICE_DIST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[235] = obj_db.dbParameter("@FINAL_RELEASE_ROUNDING", Convert.DBNull.ToString(), "Int32", "In");
            spParams[236] = obj_db.dbParameter("@FULLY_PAID_ACCTD_FLAG", "", "String", "In");
            spParams[237] = obj_db.dbParameter("@ROOT_DISTRIBUTION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[238] = obj_db.dbParameter("@XINV_PARENT_REVERSAL_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[239] = obj_db.dbParameter("@RECURRING_PAYMENT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[240] = obj_db.dbParameter("@RELEASE_INV_DIST_DERIVED_FROM", Convert.DBNull.ToString(), "Int32", "In");
            spParams[241] = obj_db.dbParameter("@PAY_AWT_GROUP_ID", Convert.DBNull.ToString(), "Int32", "In");


            // Output slot at index 242. The execute call below names this index, so the two must
            // change together.
            spParams[242] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
            // "I" or "U", chosen by GridView2_RowCommand from whether the row already has a
            // distribution number.
            spParams[243] = obj_db.dbParameter("@DML", dml_type, "String", "In");
            // Runs the insert or update in a single stored-procedure call. Any exception goes back
            // to the caller, GridView2_RowCommand, which shows it.
            obj_db.ExecuteSP_GetReturnStringVal("SP_DML_AP_INVOICE_DISTRIBUTIONS_ALL", spParams, 242);
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Passes the id query value back unchanged, still in its encrypted form, so the
            // invoice page gets the id it sent.
            Response.Redirect("~/Payables/Invoices/Invoices.aspx?id=" + Request.QueryString["id"]);
        }

        /// <summary>
        /// Handles only the "gadd" command. It reads the clicked row's controls, saves the row
        /// through DML and rebinds the grid from the database, so the grid shows stored values and
        /// not just what was posted.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "gadd")
                {
                    // A LinkButton inside a grid row has that GridViewRow as its naming container,
                    // which lets FindControl reach the row's own controls.
                    GridViewRow row = (GridViewRow)(((LinkButton)e.CommandSource).NamingContainer);
                    HiddenField hid_dist = (HiddenField)row.FindControl("hid_dist");
                    HiddenField hid_acc = (HiddenField)row.FindControl("hid_acc");
                    TextBox txt_amount = (TextBox)row.FindControl("txt_amount");
                    TextBox txt_gl_date = (TextBox)row.FindControl("txt_gl_date");
                    TextBox txt_desc = (TextBox)row.FindControl("txt_desc");
                    DropDownList ddl_type = (DropDownList)row.FindControl("ddl_type");

                    // An empty hidden distribution number, as on the blank row GetAll adds, means
                    // the row is new and is inserted. Any other value updates that distribution.
                    if (hid_dist.Value == "")
                    {
                        DML("I", ddl_type.SelectedValue, txt_amount.Text, txt_desc.Text, hid_acc.Value, txt_gl_date.Text, hid_dist.Value);
                        // Rebinds with the same branch the page was opened with: Enb "Y" keeps
                        // "Y", and anything else becomes "N". Under "Y", a fresh blank row appears
                        // again after each save.
                        GetAll((Request.QueryString["Enb"] ?? "") == "Y" ? "Y" : "N");
                        diverrmessage.Visible = false;
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (hid_dist.Value != "")
                    {
                        // Same arguments as the insert, with the row's existing distribution
                        // number identifying the record.
                        DML("U", ddl_type.SelectedValue, txt_amount.Text, txt_desc.Text, hid_acc.Value, txt_gl_date.Text, hid_dist.Value);
                        GetAll((Request.QueryString["Enb"] ?? "") == "Y" ? "Y" : "N");
                        diverrmessage.Visible = false;
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // A failure in DML or in the rebind lands here. The success panel keeps whatever
                // state it had, and the error panel shows the message.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }



        /// <summary>
        /// For each data row it binds the type dropdown, restores the row's saved type, makes the
        /// account box read-only in the browser and enables the pick-list button only when Enb is
        /// "Y". Header and footer rows are skipped.
        /// </summary>
        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {                
                HiddenField hid_acc = (HiddenField)e.Row.FindControl("hid_acc");
                HiddenField hid_type = (HiddenField)e.Row.FindControl("hid_type");
                TextBox txt_acc = (TextBox)e.Row.FindControl("txt_account");
                HtmlButton btn_lov = (HtmlButton)e.Row.FindControl("btn_lov");
                DropDownList ddl_type = (DropDownList)e.Row.FindControl("ddl_type");

                // Uses the HTML attribute and not the TextBox.ReadOnly property. The user cannot
                // type in the box, but a value written into it by the pick list's script still
                // posts back to the server.
                txt_acc.Attributes.Add("readonly", "readonly");
                
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "INVOICE_TYPE", "String", "In");
                // The lookup runs once for each data row, so a grid with three rows makes three
                // SP_BIND_LOOKUP_DTL calls with the same "INVOICE_TYPE" argument.
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_type.DataTextField = "desc";
                    ddl_type.DataValueField = "id";
                    // Bound to the DataSet itself, so the dropdown reads its first table, the
                    // lookup result.
                    ddl_type.DataSource = ds;
                    ddl_type.DataBind();

                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_type.Items.Insert(0, li);

                    // A row with no saved type keeps the leading "---- Select ----" item. A saved
                    // type that is missing from the list makes the SelectedValue setter throw, and
                    // nothing in this handler catches it.
                    if (hid_type.Value != "") 
                    {
                        ddl_type.SelectedValue = hid_type.Value;
                    }
                }
                // Only the Enb "Y" view lets the user open the pick list. In the other view the
                // button is disabled and the row's account stays as loaded.
                if ((Request.QueryString["Enb"] ?? "") == "Y")
                {
                    HtmlButton btn_cc = (HtmlButton)e.Row.FindControl("btn_cc");
                    btn_lov.Disabled = false;
                }
                else
                {
                    btn_lov.Disabled = true;
                }
            }
        }

        /// <summary>
        /// Loads the combinations active today, meaning a start date on or before now and an end
        /// date on or after now, with a null end date counting as open. It stores them in session
        /// for the pop-up and then writes script that opens the pop-up. The column map tells the
        /// pop-up which of this row's controls receive which column of the chosen row.
        /// </summary>
        protected void btn_lov_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sel = "select CODE_COMBINATION_ID, account_id,DESCRIPTION " + 
            " from GL_CODE_COMBINATIONS where getdate() between START_DATE_ACTIVE and isnull(END_DATE_ACTIVE,getdate())";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sel);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The button sits in a cell inside the row, so its parent's parent is the
                // GridViewRow. Changing that nesting in the markup breaks this cast.
                int rid = (((sender as HtmlButton).Parent).Parent as GridViewRow).RowIndex;
                HiddenField hid_acc = (HiddenField)GridView2.Rows[rid].FindControl("hid_acc");
                TextBox txt_acc = (TextBox)GridView2.Rows[rid].FindControl("txt_account");
                
                // Maps each target control's client id to a column of the pick list, counted from
                // 1. Column 1 is CODE_COMBINATION_ID and column 2 is account_id.
                Dictionary<string, int> dic_Col_indx = new Dictionary<string, int>();
                dic_Col_indx.Add(hid_acc.ClientID, 1);
                dic_Col_indx.Add(txt_acc.ClientID, 2);

                // The pop-up URL below names these two session keys, so the keys and the ds and
                // rinfo query values must match.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic_Col_indx;
            }
            else
            {
                // With no active combinations only the rows are stored. Any lov_rtn_info left from
                // an earlier click stays in session.
                Session["lov_ds"] = ds;
            }

            String url = "/Lov/lov.aspx";
            string fulls = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Writes the script straight into the response ahead of the page markup, so the pop-up
            // opens when the browser reads the page.
            Response.Write("<script language=javascript>" + fulls + "</script>");
        }

        /// <summary>
        /// Builds the account code for the grid row whose index is in row_id from the segment
        /// dropdowns, then looks up that code's combination id. A non-numeric row_id or an index
        /// out of range throws, and the catch below shows the error.
        /// </summary>
        protected void btn_rpt_load_Click(object sender, EventArgs e)
        {
            try
            {
                int rid = Convert.ToInt32(row_id.Value);
                TextBox txt_acc = (TextBox)GridView2.Rows[rid].FindControl("txt_account");
                HiddenField hid_acc = (HiddenField)GridView2.Rows[rid].FindControl("hid_acc");
                // The built code replaces the row's account box, and its combination id the row's
                // hidden account id (empty when no combination has that code).
                get_rptr_ddl_value(txt_acc, "");
                SqlCommand cmd = new SqlCommand("select CODE_COMBINATION_ID from GL_CODE_COMBINATIONS where account_id = @ACCOUNT_ID", new Database().GetConnection());
                cmd.Parameters.AddWithValue("@ACCOUNT_ID", txt_acc.Text);
                // ExecuteScalar returns the first column of the first row, so if several
                // combinations share one account code, the first one returned is used.
                cmd.Connection.Open(); hid_acc.Value = Convert.ToString(cmd.ExecuteScalar()); cmd.Connection.Close();
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Fills each segment's dropdown from its value set and selects the item's stored value.
        /// Header, footer and separator items are skipped because they have no dropdown.
        /// </summary>
        protected void rpt_cost_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    DropDownList ddl_ac_y_seg = (DropDownList)e.Item.FindControl("ddl_r_value");
                    HiddenField cvs_nm = (HiddenField)e.Item.FindControl("hid_vs_name");
                    HiddenField hid_vs_val = (HiddenField)e.Item.FindControl("hid_value");

                    // The value-set name comes from the item's hid_vs_name field, so each segment
                    // lists only its own set's values.
                    bind_cost_rpt_dropdoown(ddl_ac_y_seg, cvs_nm.Value.ToString());
                    // Runs after the list is filled, so the value can match a bound item. A value
                    // that is not in the list throws, and the catch shows the message while later
                    // items still bind.
                    ddl_ac_y_seg.SelectedValue = hid_vs_val.Value.ToString();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }


    }
}
