/*
 * Edits one GL journal batch. On the first request, an encrypted id in the query string is
 * decrypted into hid_batch and the batch's fields are loaded. After that, the period and journal
 * type lists are filled. Saving calls DML as an insert while hid_batch is empty, and as an update
 * once it holds an id. DML writes the procedure's returned value back into hid_batch, so a second
 * save on the same page takes the update path. Both date boxes pass through Global.DMYtoYMD before
 * saving and through Global.YMDtoDMY afterwards.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.GL.Journal_Batches
{
    public partial class JournalBatch : System.Web.UI.Page
    {
        /// <summary>
        /// Every method shares these fields but recreates them at its start, so no call relies on
        /// what an earlier one left.
        /// </summary>
        Database db_obj;
        System.Data.SqlClient.SqlParameter[] spParam;
        System.Data.DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request loads data; on postbacks the controls keep their values and
            // list items through view state.
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] !=null)
                {
                    // hid_batch persists across postbacks and is the only thing btn_sv_Click
                    // checks to choose between insert and update.
                    hid_batch.Value = Global.Decrypt(Request.QueryString["id"]??"");
                    // GetAll runs before BindPeriod, so the period it assigns to ddl_pr is held by
                    // the list and applied when BindPeriod calls DataBind. A stored period missing
                    // from GL_PERIODS makes that DataBind throw.
                    GetAll();
                }

                BindPeriod();
                // The journal type list is filled on every first request, whether or not an id was
                // supplied.
                Bind_JType();
            }
        }

        void GetAll()
        {
            db_obj = new Database();
            ds = new System.Data.DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[1];

           
            // The decrypted id is sent here as a string parameter, whereas DML sends the same
            // value as Int32.
            spParam[0] = db_obj.dbParameter("@JE_BATCH_ID", hid_batch.Value, "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GET_GL_JE_BATCHES", spParam);
            // Fields are filled only when the batch is found. Otherwise the form stays blank while
            // hid_batch still holds the id, so a save runs as an update.
            if (ds.Tables[0].Rows.Count>0)
            {
                txt_btch.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                ddl_pr.SelectedValue = ds.Tables[0].Rows[0]["DEFAULT_PERIOD_NAME"].ToString();
                // The dates show whatever the DataRow value's ToString produces, and that text is
                // what DML later passes to Global.DMYtoYMD.
                txt_posted_dt.Text = ds.Tables[0].Rows[0]["POSTED_DATE"].ToString();
                txt_created_dt.Text = ds.Tables[0].Rows[0]["DATE_CREATED"].ToString();
            }
        }

        void BindPeriod()
        {
            db_obj = new Database();
            ds = new System.Data.DataSet();
            // PERIOD_NAME is aliased as desc and used for both text and value, so each item's Text
            // equals its Value; DML sends SelectedItem.Text.
            ds = db_obj.Local_GetDataSet("select PERIOD_NAME as [desc] from GL_PERIODS");
            if (ds.Tables[0].Rows.Count >0)
            {
                ddl_pr.DataTextField = "desc";
                ddl_pr.DataValueField = "desc";
                ddl_pr.DataSource = ds;
                ddl_pr.DataBind();
                // The placeholder, which has an empty value, is inserted after binding so it stays
                // first. It is added only when periods exist.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_pr.Items.Insert(0, li);
            }
        }

        void Bind_JType()
        {
            db_obj = new Database();
            ds = new System.Data.DataSet();
            spParam =new System.Data.SqlClient.SqlParameter[1];
            // Lookup rows for type JOURNAL_TYPE must come back with id and desc columns, which
            // become the list's value and text.
            spParam[0] =db_obj.dbParameter("@LOOKUP_TYPE", "JOURNAL_TYPE", "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_jtype.DataTextField = "desc";
                ddl_jtype.DataValueField = "id";
                ddl_jtype.DataSource = ds;
                ddl_jtype.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_jtype.Items.Insert(0, li);
            }

        }

        void DML(string dml_type)
        {

            // The boxes are overwritten in place, so they hold the converted text until
            // btn_sv_Click converts them back. The conversion has to come before the parameters
            // below read the boxes.
            txt_posted_dt.Text = Global.DMYtoYMD(txt_posted_dt.Text);
            txt_created_dt.Text = Global.DMYtoYMD(txt_created_dt.Text);

            db_obj = new Database();

            // All 73 entries are filled before the call. The output parameter sits at index 71,
            // which is the index passed to ExecuteSP_GetReturnStringVal.
            spParam = new System.Data.SqlClient.SqlParameter[73];
            // Empty on insert; on update, the current batch id.
            spParam[0]    = db_obj.dbParameter("@JE_BATCH_ID",               hid_batch.Value,                    "Int32",  "In");
            // DBNull.Value.ToString() returns an empty string, so these parameters receive the
            // same "" as the literal blanks. How that becomes an Int32 or DateTime is left to
            // dbParameter.
            spParam[1]    = db_obj.dbParameter("@SET_OF_BOOKS_ID",           DBNull.Value.ToString(),            "Int32",  "In");
            spParam[2]    = db_obj.dbParameter("@NAME",                      txt_btch.Text,                      "String", "In");
            spParam[3]    = db_obj.dbParameter("@STATUS",                    "",                                 "String", "In");
            spParam[4]    = db_obj.dbParameter("@STATUS_VERIFIED",           "",                                 "String", "In");
            spParam[5]    = db_obj.dbParameter("@ACTUAL_FLAG",               "",                                  "String", "In");
            // The effective date reuses the created date, which has already been converted above.
            spParam[6]    = db_obj.dbParameter("@DEFAULT_EFFECTIVE_DATE",    txt_created_dt.Text,                "DateTime", "In");
            spParam[7]    = db_obj.dbParameter("@BUDGETARY_CONTROL_STATUS",  "",                                  "String", "In");
            spParam[8]    = db_obj.dbParameter("@CREATED_BY",                Session["u_id"]?.ToString() ?? "",    "Int32", "In");
            spParam[9]    = db_obj.dbParameter("@LAST_UPDATE_LOGIN",         Session["s_id"]?.ToString() ?? "",    "Int32", "In");
            spParam[10]   = db_obj.dbParameter("@STATUS_RESET_FLAG",         "",                                  "String", "In");
            spParam[11]   = db_obj.dbParameter("@DEFAULT_PERIOD_NAME",       ddl_pr.SelectedItem.Text,            "String", "In");
            spParam[12]   = db_obj.dbParameter("@UNIQUE_DATE",               "",                                  "String", "In");
            spParam[13]   = db_obj.dbParameter("@EARLIEST_POSTABLE_DATE",    DBNull.Value.ToString(),            "DateTime", "In");
            spParam[14]   = db_obj.dbParameter("@POSTED_DATE",               txt_posted_dt.Text,                 "DateTime", "In");
            spParam[15]   = db_obj.dbParameter("@DATE_CREATED",              txt_created_dt.Text,                "DateTime", "In");
            spParam[16]   = db_obj.dbParameter("@DESCRIPTION",               txt_desc.Text,                       "String", "In");
            spParam[17]   = db_obj.dbParameter("@CONTROL_TOTAL",             DBNull.Value.ToString(),             "Int32",   "In");
            spParam[18]   = db_obj.dbParameter("@RUNNING_TOTAL_DR",          DBNull.Value.ToString(),             "Int32",   "In");
            spParam[19]   = db_obj.dbParameter("@RUNNING_TOTAL_CR",          DBNull.Value.ToString(),             "Int32",   "In");
            spParam[20]   = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_DR", DBNull.Value.ToString(),           "Int32",   "In");
            spParam[21]   = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_CR", DBNull.Value.ToString(),           "Int32",   "In");
            spParam[22]   = db_obj.dbParameter("@ATTRIBUTE1",                "",                                  "String", "In");
            spParam[23]   = db_obj.dbParameter("@ATTRIBUTE2",                "",                                  "String", "In");
            spParam[24]   = db_obj.dbParameter("@ATTRIBUTE3",                "",                                  "String", "In");
            spParam[25]   = db_obj.dbParameter("@ATTRIBUTE4",                "",                                  "String", "In");
            spParam[26]   = db_obj.dbParameter("@ATTRIBUTE5",                "",                                  "String", "In");
            spParam[27]   = db_obj.dbParameter("@ATTRIBUTE6",                "",                                  "String", "In");
            spParam[28]   = db_obj.dbParameter("@ATTRIBUTE7",                "",                                  "String", "In");
            spParam[29]   = db_obj.dbParameter("@ATTRIBUTE8",                "",                                  "String", "In");
            spParam[30]   = db_obj.dbParameter("@ATTRIBUTE9",                "",                                  "String", "In");
            spParam[31]   = db_obj.dbParameter("@ATTRIBUTE10",               "",                                  "String", "In");
            spParam[32]   = db_obj.dbParameter("@CONTEXT",                   "",                                  "String", "In");
            spParam[33]   = db_obj.dbParameter("@PACKET_ID",                 DBNull.Value.ToString(),             "Int32",   "In");
            spParam[34]   = db_obj.dbParameter("@USSGL_TRANSACTION_CODE",    "",                                  "String", "In");
            spParam[35]   = db_obj.dbParameter("@CONTEXT2",                  "",                                  "String", "In");
            spParam[36]   = db_obj.dbParameter("@POSTING_RUN_ID",            DBNull.Value.ToString(),             "Int32",   "In");
            spParam[37]   = db_obj.dbParameter("@REQUEST_ID",                DBNull.Value.ToString(),             "Int32",   "In");
            spParam[38]   = db_obj.dbParameter("@UNRESERVATION_PACKET_ID",   DBNull.Value.ToString(),             "Int32",   "In");
            spParam[39]   = db_obj.dbParameter("@AVERAGE_JOURNAL_FLAG",      DBNull.Value.ToString(),             "String",  "In");
            spParam[40]   = db_obj.dbParameter("@ORG_ID",                    DBNull.Value.ToString(),             "Int32",   "In");
            spParam[41]   = db_obj.dbParameter("@APPROVAL_STATUS_CODE",      "",                                  "String", "In");
            spParam[42]   = db_obj.dbParameter("@PARENT_JE_BATCH_ID",        DBNull.Value.ToString(),             "Int32",   "In");
            // The current session user is recorded as poster as well as creator and updater.
            spParam[43]   = db_obj.dbParameter("@POSTED_BY",                 Session["u_id"]?.ToString() ?? "",    "Int32", "In");
            spParam[44]   = db_obj.dbParameter("@CHART_OF_ACCOUNTS_ID",      DBNull.Value.ToString(),             "Int32",   "In");
            spParam[45]   = db_obj.dbParameter("@PERIOD_SET_NAME",           "",                                  "String",         "In");
            spParam[46]   = db_obj.dbParameter("@ACCOUNTED_PERIOD_TYPE",     "",                                  "String", "In");
            spParam[47]   = db_obj.dbParameter("@GROUP_ID",                  DBNull.Value.ToString(),             "Int32",   "In");
            spParam[48]   = db_obj.dbParameter("@APPROVER_EMPLOYEE_ID",      "",                                  "Int32", "In");
            spParam[49]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "",                                  "String", "In");
            spParam[50]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE1",         "",                                  "String", "In");
            spParam[51]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE2",         "",                                  "String", "In");
            spParam[52]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE3",         "",                                  "String", "In");
            spParam[53]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE4",         "",                                  "String", "In");
            spParam[54]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE5",         "",                                  "String", "In");
            spParam[55]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE6",         "",                                  "String", "In");
            spParam[56]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE7",         "",                                  "String", "In");
            spParam[57]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE8",         "",                                  "String", "In");
            spParam[58]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE9",         "",                                  "String", "In");
            spParam[59]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE10",        "",                                  "String", "In");
            spParam[60]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE11",        "",                                  "String", "In");
            spParam[61]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE12",        "",                                  "String", "In");
            spParam[62]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE13",        "",                                  "String", "In");
            spParam[63]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE14",        "",                                  "String", "In");
            spParam[64]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE15",        "",                                  "String", "In");
            spParam[65]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE16",        "",                                  "String", "In");
            spParam[66]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE17",        "",                                  "String", "In");
            spParam[67]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE18",        "",                                  "String", "In");
            spParam[68]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE19",        "",                                  "String", "In");
            spParam[69]   = db_obj.dbParameter("@GLOBAL_ATTRIBUTE20",        "",                                  "String", "In");
            spParam[70]   = db_obj.dbParameter("@DML_TYPE",                  dml_type,                            "String", "In");
            spParam[71]   = db_obj.dbParameter("@POUT",                      "0",                                 "Int32",   "Out");
            // This entry sits after the output entry, so it does not shift index 71.
            spParam[72]   = db_obj.dbParameter("@LAST_UPDATED_BY",           Session["u_id"]?.ToString() ?? "",    "Int32",  "In");


            // The returned output value replaces hid_batch. After an insert the hidden field
            // therefore holds what the procedure returned, and the next save takes the update
            // path.
            hid_batch.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_BATCHES", spParam, 71);

        }

        protected void btn_sv_Click(object sender, EventArgs e)
        {

            // The two conditions are complements, so each click runs exactly one of insert or
            // update.
            if (hid_batch.Value == "")
            {
                DML("I");
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_batch.Value != "")
            {
                // The update reuses the id loaded from the query string or returned by an earlier
                // insert.
                DML("U");
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }

            // Runs after either branch to put the boxes back into the form Global.YMDtoDMY
            // produces for display. If DML throws, these lines are skipped and the boxes keep the
            // converted text.
            txt_created_dt.Text = Global.YMDtoDMY(txt_created_dt.Text);
            txt_posted_dt.Text = Global.YMDtoDMY(txt_posted_dt.Text);
        }

        protected void btn_bck_Click(object sender, EventArgs e)
        {
            // Returns to the batch list without saving.
            Response.Redirect("Index.aspx");
        }
    }
}
