/*
 * Lets a user split one supplier payment across that vendor's invoices in a grid and save the new
 * split lines. Payment's btn_inv_payment_Click opens it with a vendor id (vid), a payment id (id)
 * and an amount (pmt), each passed through Global.Encrypt. Page_Load decrypts vid and pmt into
 * controls, and GetAll loads the existing lines plus four blank rows. GridView1_RowDataBound fills
 * each row's invoice list, and choosing an invoice prefills that row's amount with the invoice's
 * unpaid balance. btn_save_Click requires the grid's amounts to total the payment amount, then
 * inserts each new line through DML and reloads the grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.Odbc;

namespace HRMS
{
    public partial class InvPayment : System.Web.UI.Page
    {
        /// <summary>
        /// Working objects shared by the helpers below. Each method assigns fresh instances before
        /// use, so no value carries from one call to the next, and the grid keeps its own reference
        /// to whatever set it was bound to.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The session check runs on every request, including postbacks.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Response.Redirect with a single argument ends the response, so nothing below
                // runs for a request that lacks either session value.
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // Without vid the page stays empty: the grid is never bound and the payment amount
                // boxes stay blank.
                if (Request.QueryString["vid"] != null)
                {
                    // vid keeps the decrypted vendor id across postbacks. GetAll and
                    // GridView1_RowDataBound both read it from this hidden field rather than from
                    // the query string.
                    vid.Value = Global.Decrypt(Request.QueryString["vid"].ToString());
                    // The amount arrives as Payment's txt_pay_amt text, which may already be
                    // formatted like "1,250.00". Only txt_h_amt is read back later, as the target
                    // total in btn_save_Click.
                    txt_h_amt.Text = Global.Decrypt(Request.QueryString["pmt"].ToString());
                    txt_h_total.Text = Global.Decrypt(Request.QueryString["pmt"].ToString());
                    GetAll();
                }
            }
        }

        /// <summary>
        /// Loads the lines already recorded for this vendor and payment, then appends blank rows
        /// for new entries. The payment id is re-read from the query string on every call, so it is
        /// still there when btn_save_Click reloads the grid on a postback.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[3];
            spParams[0] = obj_db.dbParameter("@VENDOR_ID", vid.Value, "String", "In");
            spParams[1] = obj_db.dbParameter("@INVOICE_PAYMENT_ID", "%", "String", "In");
            spParams[2] = obj_db.dbParameter("@CHECK_ID", Global.Decrypt(Request.QueryString["id"] ?? ""), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_AP_INVOICE_PAYMENTS_ALL", spParams);
            // Four empty rows follow the stored lines, so the grid always offers four blank rows
            // for new split lines. For example, two saved lines give a six-row grid.
            // btn_save_Click treats any row whose hid_line is empty as a new entry.
            for (int i = 0; i < 4; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }

        /// <summary>
        /// Inserts one payment line through SP_DML_AP_INVOICE_PAYMENTS_ALL; btn_save_Click calls it
        /// with "I" for each new row. The amount, invoice id, payment id, user and session ids and
        /// the operation letter carry values. Every other column is sent as an empty string or as
        /// Convert.DBNull.ToString().
        /// </summary>
        private void DML(string dml_type,string Inv_id,string amount)
        {
            obj_db = new Database();

            spParams = new SqlParameter[101];
            spParams[0] = obj_db.dbParameter("@ACCOUNTING_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[1] = obj_db.dbParameter("@ACCRUAL_POSTED_FLAG", "", "String", "In");
            // The amount is the row's text as typed, or as prefilled by
            // ddl_inv_no_SelectedIndexChanged, handed to dbParameter with type "Double".
            spParams[2] = obj_db.dbParameter("@AMOUNT", amount, "Double", "In");
            spParams[3] = obj_db.dbParameter("@CASH_POSTED_FLAG", "", "String", "In");
            // Re-read from the query string, so the line attaches to the payment the page was
            // opened for.
            spParams[4] = obj_db.dbParameter("@CHECK_ID", Global.Decrypt(Request.QueryString["id"] ?? ""), "Int32", "In");
            spParams[5] = obj_db.dbParameter("@INVOICE_ID", Inv_id, "Int32", "In");
            spParams[6] = obj_db.dbParameter("@INVOICE_PAYMENT_ID", Convert.DBNull.ToString(), "Int32", "In");
            // The session values are read without null checks; Page_Load has already redirected
            // any request that lacks them.
            spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[8] = obj_db.dbParameter("@PAYMENT_NUM", Convert.DBNull.ToString(), "Int32", "In");
            spParams[9] = obj_db.dbParameter("@PERIOD_NAME", "", "String", "In");
            spParams[10] = obj_db.dbParameter("@POSTED_FLAG", "", "String", "In");
            spParams[11] = obj_db.dbParameter("@SET_OF_BOOKS_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[12] = obj_db.dbParameter("@ACCTS_PAY_CODE_COMBINATION_ID",Convert.DBNull.ToString(), "Int32", "In");
            spParams[13] = obj_db.dbParameter("@ASSET_CODE_COMBINATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[14] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[15] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[16] = obj_db.dbParameter("@BANK_ACCOUNT_NUM", "", "String", "In");
            spParams[17] = obj_db.dbParameter("@BANK_ACCOUNT_TYPE", "", "String", "In");
            spParams[18] = obj_db.dbParameter("@BANK_NUM", "", "String", "In");
            spParams[19] = obj_db.dbParameter("@DISCOUNT_LOST", Convert.DBNull.ToString(), "Int32", "In");
            spParams[20] = obj_db.dbParameter("@DISCOUNT_TAKEN", Convert.DBNull.ToString(), "Int32", "In");
            spParams[21] = obj_db.dbParameter("@EXCHANGE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[22] = obj_db.dbParameter("@EXCHANGE_RATE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[23] = obj_db.dbParameter("@EXCHANGE_RATE_TYPE", "", "String", "In");
            spParams[24] = obj_db.dbParameter("@GAIN_CODE_COMBINATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[25] = obj_db.dbParameter("@INVOICE_BASE_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[26] = obj_db.dbParameter("@LOSS_CODE_COMBINATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[27] = obj_db.dbParameter("@PAYMENT_BASE_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[28] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParams[29] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParams[30] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParams[31] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParams[32] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParams[33] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParams[34] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParams[35] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParams[36] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParams[37] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParams[38] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParams[39] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParams[40] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParams[41] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParams[42] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParams[43] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParams[44] = obj_db.dbParameter("@CASH_JE_BATCH_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[45] = obj_db.dbParameter("@FUTURE_PAY_CODE_COMBINATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[46] = obj_db.dbParameter("@FUTURE_PAY_POSTED_FLAG","", "String", "In");
            spParams[47] = obj_db.dbParameter("@JE_BATCH_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[48] = obj_db.dbParameter("@ELECTRONIC_TRANSFER_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[49] = obj_db.dbParameter("@ASSETS_ADDITION_FLAG", "", "String", "In");
            spParams[50] = obj_db.dbParameter("@INVOICE_PAYMENT_TYPE", "", "String", "In");
            spParams[51] = obj_db.dbParameter("@OTHER_INVOICE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[52] = obj_db.dbParameter("@ORG_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[53] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
            spParams[54] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
            spParams[55] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
            spParams[56] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
            spParams[57] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
            spParams[58] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
            spParams[59] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
            spParams[60] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
            spParams[61] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
            spParams[62] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
            spParams[63] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE10",  "", "String", "In");
            spParams[64] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE11", "", "String", "In");
            spParams[65] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE12", "", "String", "In");
            spParams[66] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE13", "", "String", "In");
            spParams[67] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE14", "", "String", "In");
            spParams[68] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE15", "", "String", "In");
            spParams[69] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE16", "", "String", "In");
            spParams[70] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE17", "", "String", "In");
            spParams[71] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE18", "", "String", "In");
            spParams[72] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE19", "", "String", "In");
            spParams[73] = obj_db.dbParameter("@GLOBAL_ATTRIBUTE20", "", "String", "In");
            spParams[74] = obj_db.dbParameter("@EXTERNAL_BANK_ACCOUNT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[75] = obj_db.dbParameter("@MRC_ACCRUAL_POSTED_FLAG", "", "String", "In");
            spParams[76] = obj_db.dbParameter("@MRC_CASH_POSTED_FLAG", "", "String", "In");
            spParams[77] = obj_db.dbParameter("@MRC_POSTED_FLAG", "", "String", "In");
            spParams[78] = obj_db.dbParameter("@MRC_EXCHANGE_DATE", "", "String", "In");
            spParams[79] = obj_db.dbParameter("@MRC_EXCHANGE_RATE", "", "String", "In");
            spParams[80] = obj_db.dbParameter("@MRC_EXCHANGE_RATE_TYPE", "", "String", "In");
            spParams[81] = obj_db.dbParameter("@MRC_GAIN_CODE_COMBINATION_ID", "", "String", "In");
            spParams[82] = obj_db.dbParameter("@MRC_INVOICE_BASE_AMOUNT", "", "String", "In");
            spParams[83] = obj_db.dbParameter("@MRC_LOSS_CODE_COMBINATION_ID", "", "String", "In");
            spParams[84] = obj_db.dbParameter("@MRC_PAYMENT_BASE_AMOUNT", "", "String", "In");
            spParams[85] = obj_db.dbParameter("@MRC_CASH_JE_BATCH_ID", "", "String", "In");
            spParams[86] = obj_db.dbParameter("@MRC_FUTURE_PAY_POSTED_FLAG", "", "String", "In");
            spParams[87] = obj_db.dbParameter("@MRC_JE_BATCH_ID", "", "String", "In");
            spParams[88] = obj_db.dbParameter("@ACCOUNTING_EVENT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[89] = obj_db.dbParameter("@REVERSAL_FLAG", "", "String", "In");
            spParams[90] = obj_db.dbParameter("@REVERSAL_INV_PMT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[91] = obj_db.dbParameter("@IBAN_NUMBER", "", "String", "In");
            spParams[92] = obj_db.dbParameter("@INVOICING_PARTY_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[93] = obj_db.dbParameter("@INVOICING_PARTY_SITE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[94] = obj_db.dbParameter("@INVOICING_VENDOR_SITE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[95] = obj_db.dbParameter("@REMIT_TO_SUPPLIER_NAME", "", "String", "In");
            spParams[96] = obj_db.dbParameter("@REMIT_TO_SUPPLIER_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[97] = obj_db.dbParameter("@REMIT_TO_SUPPLIER_SITE", "", "String", "In");
            spParams[98] = obj_db.dbParameter("@REMIT_TO_SUPPLIER_SITE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[99] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            // The output slot at index 100 is the one ExecuteSP_GetReturnStringVal is told to
            // return. Its result is not kept here, so the new line only shows up when GetAll
            // reloads the grid.
            spParams[100] = obj_db.dbParameter("@P_OUT", Convert.DBNull.ToString(), "Int32", "Out");
            obj_db.ExecuteSP_GetReturnStringVal("SP_DML_AP_INVOICE_PAYMENTS_ALL", spParams, 100);
                
        }

        /// <summary>
        /// Returns to the payment page and forwards the id query value unchanged, still in the
        /// encrypted form that Payment's Page_Load decrypts.
        /// </summary>
        protected void btn_bck_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Payment/Payment.aspx?id="+ Request.QueryString["id"]);
        }

        /// <summary>
        /// Validates and saves the grid in two passes. The first pass sums every row that has an
        /// amount, both saved lines and new ones, and stops with a message if a new row has an
        /// amount but no invoice. The second pass runs only when that sum equals the payment
        /// amount, and it inserts each new row that has both an amount and an invoice; saved rows
        /// are counted but never re-sent. Example: a payment of 500 with a saved line of 300 and a
        /// new line of 200 sums to 500, so only the 200 line is inserted; a new line of 150 instead
        /// gives 450 and "Amount Mismatch".
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            double tt = 0.00;
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                TextBox amt_s = (TextBox)GridView1.Rows[i].FindControl("txt_amount");
                if (amt_s.Text != "")
                {
                    DropDownList ddl_s = (DropDownList)GridView1.Rows[i].FindControl("ddl_inv_no");
                    HiddenField line_s = (HiddenField)GridView1.Rows[i].FindControl("hid_line");
                    // A saved row (hid_line set) passes without a selected invoice; only new rows
                    // must pick one.
                    if (line_s.Value == "" && ddl_s.SelectedValue == "")
                    {
                        divmessage.Visible = false;
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = "Select an invoice for each amount";
                        return;
                    }
                    // tt starts at 0, so both branches build the same running total. A row with a
                    // blank amount is skipped entirely rather than counted as zero.
                    if (i == 0)
                    {
                        tt = Convert.ToDouble(amt_s.Text);
                    }
                    else
                    {
                        tt += Convert.ToDouble(amt_s.Text);
                    }
                }
            }
            if (tt == Convert.ToDouble(txt_h_amt.Text))
            {

                foreach (GridViewRow gvr in GridView1.Rows)
                {
                    HiddenField hid_id = (HiddenField)gvr.FindControl("hid_inv");
                    HiddenField hid_amt = (HiddenField)gvr.FindControl("hid_inv_amt");
                    HiddenField hid_line = (HiddenField)gvr.FindControl("hid_line");
                    TextBox txt_inv = (TextBox)gvr.FindControl("txt_inv");
                    TextBox txt_amt = (TextBox)gvr.FindControl("txt_amount");
                    DropDownList ddl_inv_no = (DropDownList)gvr.FindControl("ddl_inv_no");
                    TextBox txt_status = (TextBox)gvr.FindControl("txt_status");
                    // Rows that carry a saved line id are skipped; this loop only inserts.
                    if (hid_line.Value == "")
                    {
                        if (txt_amt.Text != "")
                        {
                            // A new row that has an amount but no chosen invoice was already
                            // rejected with a message before the total check above.
                            if (ddl_inv_no.SelectedValue != "")
                            {
                                // Each insert is followed by GetAll, which rebinds GridView1 from
                                // the database with four fresh blank rows. The success message is
                                // set once for each insert.
                                DML("I", ddl_inv_no.SelectedValue, txt_amt.Text);
                                GetAll();
                                diverrmessage.Visible = false;
                                divmessage.Visible = true;
                                lbl_msg.Text = Global.save_msg;
                            }
                        }
                    }
                }
            }


            else
            {
                divmessage.Visible = false;
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "Amount Mismatch";
            }
        }

        /// <summary>
        /// Fills the invoice list of each data row as it is bound, so header and footer rows are
        /// skipped. The vendor's invoices are queried once per row, so a six-row grid runs the same
        /// query six times.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_inv_no = (DropDownList)e.Row.FindControl("ddl_inv_no");
                HiddenField hid_inv_no = (HiddenField)e.Row.FindControl("hid_inv_no");

                long vendorId;
                // If vid does not parse, vendorId stays 0 and the filter uses 0. Only the parsed
                // number is placed in the SQL text.
                long.TryParse(vid.Value, out vendorId);
                obj_db = new Database();
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet("select INVOICE_ID,INVOICE_NUM from AP_INVOICES_ALL where VENDOR_ID=" + vendorId);
                // When the vendor has no invoices the list is left unbound, with no "--- Select
                // ---" entry. Its selected value is then empty, so btn_save_Click rejects any
                // amount typed into a new row.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_inv_no.DataTextField = "INVOICE_NUM";
                    ddl_inv_no.DataValueField = "INVOICE_ID";
                    ddl_inv_no.DataSource = ds;
                    ddl_inv_no.DataBind();
                    // The placeholder has an empty value, which btn_save_Click reads as "no
                    // invoice chosen"; ddl_inv_no_SelectedIndexChanged skips it by its index 0.
                    ListItem lst = new ListItem("--- Select ---", "");
                    ddl_inv_no.Items.Insert(0, lst);

                    // hid_inv_no carries the invoice of a saved line, so that row shows its
                    // invoice already selected. Blank rows keep the placeholder.
                    if (hid_inv_no.Value != "")
                    {
                        ddl_inv_no.SelectedValue = hid_inv_no.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Prefills the amount box of the row whose invoice list changed with that invoice's unpaid
        /// balance: the invoice amount minus the sum of all payment lines recorded against it,
        /// where no lines count as 0. Example: an invoice of 1000 with saved lines of 250 and 150
        /// gives 600. Choosing the placeholder (index 0) leaves the amount box as it was.
        /// </summary>
        protected void ddl_inv_no_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownList dd = (DropDownList)sender;
            if (dd.SelectedIndex > 0)
            {
                long invoiceId;
                long.TryParse(dd.SelectedValue, out invoiceId);
                obj_db = new Database();
                ds = new DataSet();
                // The balance is computed in SQL. An id that fails to parse becomes 0, finds no
                // invoice, and the else branch clears the box.
                ds = obj_db.Local_GetDataSet("select INVOICE_AMOUNT - (select isnull(sum(p.AMOUNT),0) from AP_INVOICE_PAYMENTS_ALL as p where p.INVOICE_ID=i.INVOICE_ID) as amt from AP_INVOICES_ALL as i  where i.INVOICE_ID=" + invoiceId);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ((TextBox)dd.Parent.FindControl("txt_amount")).Text = ds.Tables[0].Rows[0]["amt"].ToString();
                }
                else
                {
                    ((TextBox)dd.Parent.FindControl("txt_amount")).Text = "";
                }
            }
        }

       
    }
}
