/*
 * Code-behind for a page that shows and saves one line of a GL journal voucher. On first load it
 * decrypts the "d_id" query value into hid_detail and fills the text boxes from a stored procedure
 * keyed by the decrypted header "id" and that line number. The account button puts a dataset of
 * currently active code combinations and a map of target client IDs into Session, then opens a
 * popup page that reads them by key. Save runs one DML stored procedure with "I" when hid_detail
 * is empty and "U" otherwise, and writes the returned string back into hid_detail, so the next
 * save on the same page is an update. Back returns to Journal.aspx with the still-encrypted id and
 * date.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS.GL.Voucher
{
    public partial class journal_detail : System.Web.UI.Page
    {
        /// <summary>
        /// Working fields that each method reassigns before use; a new page instance serves every
        /// request, so they carry nothing between postbacks.
        /// </summary>
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading runs only on the first request; on postbacks hid_detail keeps its value
            // through the posted form, and the text boxes keep whatever the user typed.
            if (!IsPostBack)
            {
                // Without "d_id" the form stays blank and hid_detail stays empty, which makes the
                // first save an insert.
                if (Request.QueryString["d_id"] != null)
                {
                    // The line number is kept in the hidden field because btn_save_Click and
                    // DML_dtl read it instead of the query string.
                    hid_detail.Value = Global.Decrypt(Request.QueryString["d_id"]);
                    GetAllDtl();
                }
            }
        }

        protected void btn_lov_Click(object sender, EventArgs e)
        {
             db_obj = new Database();
            // A row is returned when today falls between START_DATE_ACTIVE and END_DATE_ACTIVE; a
            // null end date is replaced by getdate(), so open-ended rows always pass the upper
            // bound.
            string query = "select CODE_COMBINATION_ID, account_id,DESCRIPTION  from GL_CODE_COMBINATIONS where getdate() between START_DATE_ACTIVE and isnull(END_DATE_ACTIVE,getdate())";
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet(query);
            // Session is filled only when at least one row exists, but the popup script below is
            // written either way.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Maps the client ID of each control the popup should fill to a number (1 for
                // hid_allias, 2 for txt_account) that the popup uses to choose the value it
                // returns there.
                Dictionary<string, int> dict_info = new Dictionary<string, int>();
                dict_info.Add(hid_allias.ClientID, 1);
                dict_info.Add(txt_account.ClientID, 2);
                // These Session key names must match the ds and rinfo values in the popup URL
                // built below.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict_info;
            }
            string path = "/Lov/lov.aspx";
            string popupScript = "window.open('" + path + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script is written straight into the response, so the popup opens when this
            // postback's response loads in the browser.
            Response.Write("<script language=javascript>" + popupScript + "</script>");
        }
        private void GetAllDtl()
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            // The header id is decrypted from the query string on every call; both keys are sent
            // as "String" here, although DML_dtl sends the same two as "Int32".
            spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", Global.Decrypt(Request.QueryString["id"]), "String", "In");
            spParam[1] = db_obj.dbParameter("@JE_LINE_NUM", hid_detail.Value, "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GET_GL_JE_LINES", spParam);
            // With no matching row the text boxes are left as they are.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The account box shows the "name" column; hid_allias, which DML_dtl sends as
                // @CODE_COMBINATION_ID, is set only by the account popup, not here.
                txt_account.Text=ds.Tables[0].Rows[0]["name"].ToString();
                txt_debit.Text = ds.Tables[0].Rows[0]["ACCOUNTED_DR"].ToString();
                txt_credit.Text = ds.Tables[0].Rows[0]["ACCOUNTED_CR"].ToString();
                txt_dtl_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
            }
        }

        /// <summary>
        /// Inserts or updates one journal line; dml_type is "I" or "U" as chosen by btn_save_Click.
        /// Only the header id, line number, account id, debit, credit, description and the two
        /// session ids come from the request; every other parameter gets a fixed empty string, "0"
        /// or a fixed date. Any exception, including a missing session key or text that cannot be
        /// converted, is caught and shown in the error panel instead of propagating.
        /// </summary>
        private void DML_dtl(string dml_type)
        {
            try
            {
                db_obj = new Database();
                // The array length must equal the number of parameters set below, and the position
                // of @P_OUT must stay equal to the index 92 passed to
                // ExecuteSP_GetReturnStringVal.
                spParam = new SqlParameter[94];
                spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", Global.Decrypt(Request.QueryString["id"]), "Int32", "In");
                spParam[1] = db_obj.dbParameter("@JE_LINE_NUM", hid_detail.Value, "Int32", "In");
                // Session["u_id"] and Session["s_id"] are dereferenced directly, so an expired
                // session throws here and ends in the catch block.
                spParam[2] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[3] = db_obj.dbParameter("@LEDGER_ID", "0", "Int32", "In");
                spParam[4] = db_obj.dbParameter("@CODE_COMBINATION_ID", hid_allias.Value, "Int32", "In");
                spParam[5] = db_obj.dbParameter("@PERIOD_NAME", "", "String", "In");
                spParam[6] = db_obj.dbParameter("@EFFECTIVE_DATE", "2017-01-01", "DateTime", "In");
                spParam[7] = db_obj.dbParameter("@STATUS", "", "String", "In");
                spParam[8] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[9] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[10] = db_obj.dbParameter("@ENTERED_DR", "0", "Int32", "In");
                spParam[11] = db_obj.dbParameter("@ENTERED_CR", "0", "Int32", "In");
                // Debit and credit go in as raw text typed "Double"; text that does not convert
                // raises an exception that the catch block reports.
                spParam[12] = db_obj.dbParameter("@ACCOUNTED_DR", txt_debit.Text, "Double", "In");
                spParam[13] = db_obj.dbParameter("@ACCOUNTED_CR", txt_credit.Text, "Double", "In");
                spParam[14] = db_obj.dbParameter("@DESCRIPTION", txt_dtl_desc.Text, "String", "In");
                spParam[15] = db_obj.dbParameter("@LINE_TYPE_CODE", "", "String", "In");
                spParam[16] = db_obj.dbParameter("@REFERENCE_1", "", "String", "In");
                spParam[17] = db_obj.dbParameter("@REFERENCE_2", "", "String", "In");
                spParam[18] = db_obj.dbParameter("@REFERENCE_3", "", "String", "In");
                spParam[19] = db_obj.dbParameter("@REFERENCE_4", "", "String", "In");
                spParam[20] = db_obj.dbParameter("@REFERENCE_5", "", "String", "In");
                spParam[21] = db_obj.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[22] = db_obj.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[23] = db_obj.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[24] = db_obj.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[25] = db_obj.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[26] = db_obj.dbParameter("@ATTRIBUTE6", "", "String", "In");
                spParam[27] = db_obj.dbParameter("@ATTRIBUTE7", "", "String", "In");
                spParam[28] = db_obj.dbParameter("@ATTRIBUTE8", "", "String", "In");
                spParam[29] = db_obj.dbParameter("@ATTRIBUTE9", "", "String", "In");
                spParam[30] = db_obj.dbParameter("@ATTRIBUTE10", "", "String", "In");
                spParam[31] = db_obj.dbParameter("@ATTRIBUTE11", "", "String", "In");
                spParam[32] = db_obj.dbParameter("@ATTRIBUTE12", "", "String", "In");
                spParam[33] = db_obj.dbParameter("@ATTRIBUTE13", "", "String", "In");
                spParam[34] = db_obj.dbParameter("@ATTRIBUTE14", "", "String", "In");
                spParam[35] = db_obj.dbParameter("@ATTRIBUTE15", "", "String", "In");
                spParam[36] = db_obj.dbParameter("@ATTRIBUTE16", "", "String", "In");
                spParam[37] = db_obj.dbParameter("@ATTRIBUTE17", "", "String", "In");
                spParam[38] = db_obj.dbParameter("@ATTRIBUTE18", "", "String", "In");
                spParam[39] = db_obj.dbParameter("@ATTRIBUTE19", "", "String", "In");
                spParam[40] = db_obj.dbParameter("@ATTRIBUTE20", "", "String", "In");
                spParam[41] = db_obj.dbParameter("@CONTEXT", "", "String", "In");
                spParam[42] = db_obj.dbParameter("@CONTEXT2", "", "String", "In");
                spParam[43] = db_obj.dbParameter("@INVOICE_DATE", "2017-01-01", "DateTime", "In");
                spParam[44] = db_obj.dbParameter("@TAX_CODE", "", "String", "In");
                spParam[45] = db_obj.dbParameter("@INVOICE_IDENTIFIER", "", "String", "In");
                spParam[46] = db_obj.dbParameter("@INVOICE_AMOUNT", "0", "Int32", "In");
                spParam[47] = db_obj.dbParameter("@NO1", "", "String", "In");
                spParam[48] = db_obj.dbParameter("@STAT_AMOUNT", "0", "Int32", "In");
                spParam[49] = db_obj.dbParameter("@IGNORE_RATE_FLAG", "", "String", "In");
                spParam[50] = db_obj.dbParameter("@CONTEXT3", "", "String", "In");
                spParam[51] = db_obj.dbParameter("@USSGL_TRANSACTION_CODE", "", "String", "In");
                spParam[52] = db_obj.dbParameter("@SUBLEDGER_DOC_SEQUENCE_ID", "0", "Int32", "In");
                spParam[53] = db_obj.dbParameter("@CONTEXT4", "", "String", "In");
                spParam[54] = db_obj.dbParameter("@SUBLEDGER_DOC_SEQUENCE_VALUE", "0", "Int32", "In");
                spParam[55] = db_obj.dbParameter("@REFERENCE_6", "", "String", "In");
                spParam[56] = db_obj.dbParameter("@REFERENCE_7", "", "String", "In");
                spParam[57] = db_obj.dbParameter("@GL_SL_LINK_ID", "0", "Int32", "In");
                spParam[58] = db_obj.dbParameter("@GL_SL_LINK_TABLE", "", "String", "In");
                spParam[59] = db_obj.dbParameter("@REFERENCE_8", "", "String", "In");
                spParam[60] = db_obj.dbParameter("@REFERENCE_9", "", "String", "In");
                spParam[61] = db_obj.dbParameter("@REFERENCE_10", "", "String", "In");
                spParam[62] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", "In");
                spParam[63] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", "In");
                spParam[64] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", "In");
                spParam[65] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", "In");
                spParam[66] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", "In");
                spParam[67] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", "In");
                spParam[68] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", "In");
                spParam[69] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", "In");
                spParam[70] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", "In");
                spParam[71] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", "In");
                spParam[72] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", "In");
                spParam[73] = db_obj.dbParameter("@JGZZ_RECON_STATUS_11I", "", "String", "In");
                spParam[74] = db_obj.dbParameter("@JGZZ_RECON_DATE_11I", "2017-01-01", "DateTime", "In");
                spParam[75] = db_obj.dbParameter("@JGZZ_RECON_ID_11I", "0", "Int32", "In");
                spParam[76] = db_obj.dbParameter("@JGZZ_RECON_REF_11I", "", "String", "In");
                spParam[77] = db_obj.dbParameter("@JGZZ_RECON_CONTEXT_11I", "", "String", "In");
                spParam[78] = db_obj.dbParameter("@TAXABLE_LINE_FLAG", "", "String", "In");
                spParam[79] = db_obj.dbParameter("@TAX_TYPE_CODE", "", "String", "In");
                spParam[80] = db_obj.dbParameter("@TAX_CODE_ID", "", "Int32", "In");
                spParam[81] = db_obj.dbParameter("@TAX_ROUNDING_RULE_CODE", "", "String", "In");
                spParam[82] = db_obj.dbParameter("@AMOUNT_INCLUDES_TAX_FLAG", "", "String", "In");
                spParam[83] = db_obj.dbParameter("@TAX_DOCUMENT_IDENTIFIER", "", "String", "In");
                spParam[84] = db_obj.dbParameter("@TAX_DOCUMENT_DATE", "2017-01-01", "DateTime", "In");
                spParam[85] = db_obj.dbParameter("@TAX_CUSTOMER_NAME", "", "String", "In");
                spParam[86] = db_obj.dbParameter("@TAX_CUSTOMER_REFERENCE", "", "String", "In");
                spParam[87] = db_obj.dbParameter("@TAX_REGISTRATION_NUMBER", "", "String", "In");
                spParam[88] = db_obj.dbParameter("@TAX_LINE_FLAG", "", "String", "In");
                spParam[89] = db_obj.dbParameter("@TAX_GROUP_ID", "0", "Int32", "In");
                spParam[90] = db_obj.dbParameter("@CO_THIRD_PARTY", "", "String", "In");
                spParam[91] = db_obj.dbParameter("@CO_PROCESSED_FLAG", "", "String", "In");
                // The only "Out" parameter; its index, 92, is what the call below passes as the
                // value to return.
                spParam[92] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[93] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // The returned string replaces hid_detail, so after an insert the field is no
                // longer empty and the next save takes the "U" branch.
                hid_detail.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_LINES", spParam, 92);
            }
            catch (Exception ex)
            {
                // Making the error panel visible is how btn_save_Click learns the operation
                // failed, since DML_dtl returns nothing.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // Hidden first so that the visibility checked after DML_dtl reflects only this
            // attempt.
            diverrmessage.Visible = false;
            // An empty hidden field means no line exists yet for this page, so the line is
            // inserted.
            if (hid_detail.Value == "")
            {
                DML_dtl("I");
                // The success panel appears only when DML_dtl did not show the error panel; the
                // message label text is set in both cases.
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_detail.Value != "")
            {
                // A non-empty hidden field holds the line number, so the existing line is updated.
                DML_dtl("U");
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.update_msg;
            }
        }

        protected void btn_bck_Click(object sender, EventArgs e)
        {
            // The "id" and "date" values are forwarded exactly as received, still encrypted, for
            // Journal.aspx to handle.
            Response.Redirect("Journal.aspx?id=" + Request.QueryString["id"] + "&date=" + Request.QueryString["date"]);
        }
    }
}
