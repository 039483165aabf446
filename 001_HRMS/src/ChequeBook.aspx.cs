/*
 * Edits one payment document (cheque book) record through stored procedures. On first load it
 * fills the bank account list, then, if the query string carries an encrypted id, decrypts it into
 * hid_chq and loads that record into the form. hid_chq is the state the page keeps between
 * requests: empty means the next save inserts, non-empty means it updates, and each save
 * overwrites it with the string the save procedure returns. The format lookup does not return data
 * directly; it leaves a dataset and a control map in Session for a popup page to read.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS
{
    public partial class ChequeBook : System.Web.UI.Page
    {
        /// <summary>
        /// Recreated inside each method that uses them, so nothing in these fields carries over
        /// between methods or requests.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        System.Data.DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the current request, so an unauthenticated
            // visitor never reaches the loading code below; the session ids are also read later as
            // the audit user and login values in DML.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // The bank list must be bound before GetAll runs, because GetAll selects the saved
            // account by value and needs the list items to be there.
            if (!IsPostBack)
            {
                BindBankAccount();
                if (Request.QueryString["id"] != null)
                {
                    // The id arrives encrypted by the index page's Global.Encrypt; keeping the
                    // decrypted value in a hidden field lets it survive postbacks and switches
                    // btn_save_Click to the update branch.
                    hid_chq.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }
            }
        }

        private void BindBankAccount()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();
            // The aliases id and desc match the DataValueField and DataTextField names set below.
            ds = obj_db.Local_GetDataSet("select BANK_ACCOUNT_ID as id,BANK_ACCOUNT_NAME as [desc] from SYS_CE_BANK_ACCOUNTS");
            // With no accounts the list is left unbound and gets no placeholder item.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_acc.DataTextField = "desc";
                ddl_acc.DataValueField = "id";
                ddl_acc.DataSource = ds;
                ddl_acc.DataBind();
                // The placeholder has an empty value, so nothing is selected until the user picks
                // a real account.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_acc.Items.Insert(0, li);
            }
        }
        private void GetAll()
        {
            
            obj_db = new Database();
            ds = new System.Data.DataSet();
            spParam = new SqlParameter[1];
            // The procedure is asked for the single document whose id is in hid_chq.
            spParam[0] = obj_db.dbParameter("@PAYMENT_DOCUMENT_ID", hid_chq.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_CE_PAYMENT_DOCUMENTS", spParam);
            // If no row comes back, the form stays blank but hid_chq keeps the id, so a later save
            // still takes the update branch.
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_name.Text = ds.Tables[0].Rows[0]["PAYMENT_DOCUMENT_NAME"].ToString();
                txt_setup_doc.Text = ds.Tables[0].Rows[0]["NUMBER_OF_SETUP_DOCUMENTS"].ToString();
                hid_format.Value = ds.Tables[0].Rows[0]["FORMAT_CODE"].ToString();
                txt_format.Text = ds.Tables[0].Rows[0]["FORMAT_TYPE"].ToString();
                // Only the stored value "Y" ticks the box; any other value, null included, leaves
                // it unticked.
                chk_manual_issue.Checked = ds.Tables[0].Rows[0]["MANUAL_PAYMENTS_ONLY_FLAG"].ToString() == "Y" ? true : false;
                // The category value goes both to the hidden field, which DML sends back, and to
                // the visible text box.
                hid_pay_doc_cat.Value = ds.Tables[0].Rows[0]["PAYMENT_DOC_CATEGORY"].ToString();
                txt_pay_doc_cat.Text = ds.Tables[0].Rows[0]["PAYMENT_DOC_CATEGORY"].ToString();
                txt_f_doc_no.Text = ds.Tables[0].Rows[0]["FIRST_AVAILABLE_DOCUMENT_NUM"].ToString();
                txt_l_doc_no.Text = ds.Tables[0].Rows[0]["LAST_AVAILABLE_DOCUMENT_NUMBER"].ToString();
                txt_remt.Text = ds.Tables[0].Rows[0]["NUMBER_OF_LINES_PER_REMIT_STUB"].ToString();
                ddl_acc.SelectedValue = ds.Tables[0].Rows[0]["INTERNAL_BANK_ACCOUNT_ID"].ToString();
            }
        }
        private void DML(string dml_type)
        {
            obj_db = new Database();
            // Thirty-seven parameters, filled by position. Insert and update share this one list
            // and differ only in the @DML value ("I" or "U") at index 36.
            spParam = new SqlParameter[37];
            spParam[0] = obj_db.dbParameter("@PAYMENT_DOCUMENT_ID", hid_chq.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@PAYMENT_DOC_CATEGORY", hid_pay_doc_cat.Value, "String", "In");
            spParam[2] = obj_db.dbParameter("@PAYMENT_DOCUMENT_NAME", txt_name.Text, "String", "In");
            spParam[3] = obj_db.dbParameter("@PAYMENT_INSTRUCTION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[4] = obj_db.dbParameter("@INTERNAL_BANK_ACCOUNT_ID", ddl_acc.SelectedValue, "Int32", "In");
            spParam[5] = obj_db.dbParameter("@PAPER_STOCK_TYPE", "", "String", "In");
            spParam[6] = obj_db.dbParameter("@ATTACHED_REMITTANCE_STUB_FLAG", "", "String", "In");
            // An empty remit-stub box is sent as Convert.DBNull.ToString() rather than as the
            // empty text.
            spParam[7] = obj_db.dbParameter("@NUMBER_OF_LINES_PER_REMIT_STUB", txt_remt.Text == "" ? Convert.DBNull.ToString() : txt_remt.Text, "Int32", "In");
            spParam[8] = obj_db.dbParameter("@NUMBER_OF_SETUP_DOCUMENTS", txt_setup_doc.Text, "Int32", "In");
            spParam[9] = obj_db.dbParameter("@FORMAT_CODE", hid_format.Value, "String", "In");
            spParam[10] = obj_db.dbParameter("@FIRST_AVAILABLE_DOCUMENT_NUM", txt_f_doc_no.Text, "Int32", "In");
            spParam[11] = obj_db.dbParameter("@LAST_AVAILABLE_DOCUMENT_NUMBER", txt_l_doc_no.Text, "Int32", "In");
            spParam[12] = obj_db.dbParameter("@LAST_ISSUED_DOCUMENT_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParam[13] = obj_db.dbParameter("@MANUAL_PAYMENTS_ONLY_FLAG", chk_manual_issue.Checked ? "Y" : "N", "String", "In");
            spParam[14] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@INACTIVE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            // Created-by and last-updated-by both get the session user on every call; the
            // procedure receives both on insert and update.
            spParam[31] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[32] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[33] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[34] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParam[35] = obj_db.dbParameter("@P_OUT", Convert.DBNull.ToString(), "Int32", "Out");
            spParam[36] = obj_db.dbParameter("@DML", dml_type, "String", "In");
            // The 35 passed here is the position of @P_OUT in spParam. Whatever string the call
            // returns replaces hid_chq, so after an insert that returns a non-empty value the next
            // click of Save runs an update rather than a second insert.
            hid_chq.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_CE_PAYMENT_DOCUMENTS", spParam, 35);
        }




        protected void btn_save_Click(object sender, EventArgs e)
        {
            // The return ends the method after an insert, so a single click never runs both
            // branches.
            if (hid_chq.Value == "")
            {
                DML("I");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
                return;
            }
            if (hid_chq.Value != "")
            {
                DML("U");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
        }

        protected void btn_lov_format_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();

            string ss = "select FORMAT_ID as id,FORMAT_TYPE_CODE as [desc] from SYS_IBY_FORMATS_B";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(ss);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rinfo = new Dictionary<string, int>();
                // Maps each control that should receive the chosen row to a number: 1 for
                // hid_format and 2 for txt_format, in the same order as the id and desc columns of
                // the query.
                rinfo.Add(hid_format.ClientID, 1);
                rinfo.Add(txt_format.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rinfo;
            }
            else
            {
                // With no formats, only the empty dataset is stored; any lov_rtn_info already in
                // Session stays as it was.
                Session["lov_ds"] = ds;
            }
            string URL1 = "/Lov/lov.aspx";
            // The query string carries only the Session key names, so the popup reads the dataset
            // and map from the same session instead of from the URL.
            string strpopwindow = "window.open('" + URL1 + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Registering against btn_lov_format makes the script run after a partial postback
            // from that button as well as after a full page load.
            ScriptManager.RegisterStartupScript(btn_lov_format, this.GetType(), "Print", strpopwindow, true);
        }
        protected void lov_pay_doc_cat_ServerClick(object sender, EventArgs e)
        {

        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Leaves without saving; a relative path under the application root.
            Response.Redirect("~/Payables/Bank Setup/ChequeIndex.aspx");
        }
    }
}
