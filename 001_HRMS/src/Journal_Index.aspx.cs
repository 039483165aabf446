/*
 * Lists general-ledger journal headers for a date range and lets the user open or delete one.
 * Page_Load turns away requests without both session keys; on the first request it reads an
 * encrypted from/to range from the query string into the two text boxes and runs GetAll. GetAll
 * converts the range from dd-MM-yyyy to yyyy-MM-dd, calls SP_GET_GL_JE_HEADERS and binds the grid.
 * A row's edit command goes to Journal.aspx carrying the header id, its date and the current
 * range, while delete calls SP_DML_GL_JE_HEADERS with DML type D; the search button reruns GetAll
 * from the text boxes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.Security;

namespace HRMS
{
    public partial class Journal_Index : System.Web.UI.Page
    {
        #region Class level data member

        /// <summary>
        /// Rebuilt before every stored procedure call, sized to exactly the number of parameters
        /// that call passes.
        /// </summary>
        private System.Data.SqlClient.SqlParameter[] spParam;
        /// <summary>
        /// A new Database helper is created inside each method that talks to the database, so no
        /// connection state carries over between calls.
        /// </summary>
        private Database db_obj;
        /// <summary>
        /// Holds the most recent result set; only GetAll fills it.
        /// </summary>
        DataSet ds;

        #endregion

        #region Public event handler

        /// <summary>
        /// Runs the session check on every request, postbacks included, before any query-string or
        /// grid work.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both s_id and u_id must be present. Response.Redirect(string) ends the response, so
            // nothing below runs for a request without them.
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                Response.Redirect("/Login1.aspx");
            }

            // On postbacks the range already sits in the text boxes, so the query string is read
            // only on the first request.
            if (!IsPostBack)
            {
                // Only frm is tested, yet to is read as well, so the two keys have to arrive
                // together.
                if (Request.QueryString["frm"] != null)
                {
                    // The decrypted range is kept in the text boxes because btn_Click and the edit
                    // command read it from there later.
                    txt_frm.Text = Global.Decrypt(Request.QueryString["frm"].ToString());
                    txt_to.Text = Global.Decrypt(Request.QueryString["to"].ToString());

                    GetAll(txt_frm.Text, txt_to.Text);
                }
            }
        }
        #endregion

        #region Private & Public Data Access Methods

        /// <summary>
        /// Expects both dates as dd-MM-yyyy text. ParseExact throws FormatException on any other
        /// shape, an empty from date included, and the exception is not caught here. An empty to
        /// date means today.
        /// </summary>
        private void GetAll(string frmdate, string todate)
        {
            DateTime frmdate1 = DateTime.ParseExact(frmdate, "dd-MM-yyyy", null);
            // An empty to date is first formatted as today in dd-MM-yyyy and then parsed, so both
            // branches go through the same ParseExact pattern.
            DateTime todate1 = DateTime.ParseExact(todate == "" ? DateTime.Now.ToString("dd-MM-yyyy") : todate, "dd-MM-yyyy", null);

            // The day and year move to opposite ends (dd-MM-yyyy becomes yyyy-MM-dd), which reads
            // the same whatever the database's day/month order setting is.
            frmdate = frmdate1.ToString("yyyy-MM-dd");
            todate = todate1.ToString("yyyy-MM-dd");

            db_obj = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[3];
            // The header id is fixed at "%", so the date range is the only filter this page
            // supplies.
            spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", "%", "String", Global.param_IN);
            spParam[1] = db_obj.dbParameter("@DATE_FROM", frmdate, "DateTime", Global.param_IN);
            spParam[2] = db_obj.dbParameter("@DATE_TO", todate, "DateTime", Global.param_IN);

            // Only the first table of the returned set is used; the code assumes the procedure
            // always returns at least one table.
            ds = db_obj.Local_GetDataSetSP("SP_GET_GL_JE_HEADERS", spParam);
            // Both branches bind the same table, so an empty result still rebinds the grid and
            // clears the rows from an earlier search.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
        }

        #endregion

        #region Grid & button event handler

        /// <summary>
        /// The command source must be a LinkButton inside a grid row. A failed cast, like any other
        /// exception in the handler, ends in the catch block and its message is shown.
        /// </summary>
        protected void GridView1_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            try
            {
                GridViewRow gvrow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                if (e.CommandName == "gedit")
                {
                    // Reads by cell position: column 0 must hold the header id and column 2 the
                    // date, so reordering the grid's columns changes what is sent.
                    string id = gvrow.Cells[0].Text;
                    string v_date = gvrow.Cells[2].Text;

                    // The current range travels with the edit link, encrypted like the id, so the
                    // listing can be rebuilt from frm/to. An empty to box is sent as today's date
                    // in the same dd-MM-yyyy form that Page_Load expects.
                    Response.Redirect("Journal.aspx?id=" + Global.Encrypt(id) + "&date=" + Global.Encrypt(v_date) + "&frm=" + Global.Encrypt(txt_frm.Text) + "&to=" + Global.Encrypt(txt_to.Text == "" ? DateTime.Now.ToString("dd-MM-yyyy") : txt_to.Text) + "");
                }
                else if (e.CommandName == "gdelete")
                {
                    db_obj = new Database();
                    string id = gvrow.Cells[0].Text;

                    // The procedure is given its full list of 90 parameters. Only the header id,
                    // the output slot and DML type D carry values from this page; the rest are
                    // empty strings or zero.
                    spParam = new System.Data.SqlClient.SqlParameter[90];
                    // The id comes straight from the grid cell as text and is passed as Int32, so
                    // that cell must hold a plain integer.
                    spParam[0] = db_obj.dbParameter("@JE_HEADER_ID", id, "Int32", Global.param_IN);
                    spParam[1] = db_obj.dbParameter("@LAST_UPDATED_BY", "0", "Int32", Global.param_IN);
                    spParam[2] = db_obj.dbParameter("@LEDGER_ID", "0", "Int32", Global.param_IN);
                    spParam[3] = db_obj.dbParameter("@JE_CATEGORY", "", "String", Global.param_IN);
                    spParam[4] = db_obj.dbParameter("@JE_SOURCE", "", "String", Global.param_IN);
                    spParam[5] = db_obj.dbParameter("@PERIOD_NAME", "", "String", Global.param_IN);
                    spParam[6] = db_obj.dbParameter("@NAME", "", "String", Global.param_IN);
                    spParam[7] = db_obj.dbParameter("@CURRENCY_CODE", "", "String", Global.param_IN);
                    spParam[8] = db_obj.dbParameter("@STATUS", "", "String", Global.param_IN);
                    spParam[9] = db_obj.dbParameter("@DATE_CREATED", "", "DateTime", Global.param_IN);
                    spParam[10] = db_obj.dbParameter("@ACCRUAL_REV_FLAG", "", "String", Global.param_IN);
                    spParam[11] = db_obj.dbParameter("@MULTI_BAL_SEG_FLAG", "", "String", Global.param_IN);
                    spParam[12] = db_obj.dbParameter("@ACTUAL_FLAG", "", "String", Global.param_IN);
                    spParam[13] = db_obj.dbParameter("@DEFAULT_EFFECTIVE_DATE", "", "DateTime", Global.param_IN);
                    spParam[14] = db_obj.dbParameter("@TAX_STATUS_CODE", "", "String", Global.param_IN);
                    spParam[15] = db_obj.dbParameter("@CONVERSION_FLAG", "", "String", Global.param_IN);
                    spParam[16] = db_obj.dbParameter("@CREATION_DATE", "", "DateTime", Global.param_IN);
                    spParam[17] = db_obj.dbParameter("@CREATED_BY", "0", "Int32", Global.param_IN);
                    spParam[18] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", Global.param_IN);
                    spParam[19] = db_obj.dbParameter("@ENCUMBRANCE_TYPE_ID", "0", "Int32", Global.param_IN);
                    spParam[20] = db_obj.dbParameter("@BUDGET_VERSION_ID", "0", "Int32", Global.param_IN);
                    spParam[21] = db_obj.dbParameter("@BALANCED_JE_FLAG", "", "String", Global.param_IN);
                    spParam[22] = db_obj.dbParameter("@BALANCING_SEGMENT_VALUE", "", "String", Global.param_IN);
                    spParam[23] = db_obj.dbParameter("@JE_BATCH_ID", "0", "Int32", Global.param_IN);
                    spParam[24] = db_obj.dbParameter("@FROM_RECURRING_HEADER_ID", "0", "Int32", Global.param_IN);
                    spParam[25] = db_obj.dbParameter("@UNIQUE_DATE", "", "String", Global.param_IN);
                    spParam[26] = db_obj.dbParameter("@EARLIEST_POSTABLE_DATE", "", "DateTime", Global.param_IN);
                    spParam[27] = db_obj.dbParameter("@POSTED_DATE", "", "DateTime", Global.param_IN);
                    spParam[28] = db_obj.dbParameter("@ACCRUAL_REV_EFFECTIVE_DATE", "", "DateTime", Global.param_IN);
                    spParam[29] = db_obj.dbParameter("@ACCRUAL_REV_PERIOD_NAME", "", "String", Global.param_IN);
                    spParam[30] = db_obj.dbParameter("@ACCRUAL_REV_STATUS", "", "String", Global.param_IN);
                    spParam[31] = db_obj.dbParameter("@ACCRUAL_REV_JE_HEADER_ID", "0", "Int32", Global.param_IN);
                    spParam[32] = db_obj.dbParameter("@ACCRUAL_REV_CHANGE_SIGN_FLAG", "", "String", Global.param_IN);
                    spParam[33] = db_obj.dbParameter("@DESCRIPTION", "", "String", Global.param_IN);
                    spParam[34] = db_obj.dbParameter("@CONTROL_TOTAL", "0", "Int32", Global.param_IN);
                    spParam[35] = db_obj.dbParameter("@RUNNING_TOTAL_DR", "0", "Int32", Global.param_IN);
                    spParam[36] = db_obj.dbParameter("@RUNNING_TOTAL_CR", "0", "Int32", Global.param_IN);
                    spParam[37] = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_DR", "0", "Int32", Global.param_IN);
                    spParam[38] = db_obj.dbParameter("@RUNNING_TOTAL_ACCOUNTED_CR", "0", "Int32", Global.param_IN);
                    spParam[39] = db_obj.dbParameter("@CURRENCY_CONVERSION_RATE", "0", "Int32", Global.param_IN);
                    spParam[40] = db_obj.dbParameter("@CURRENCY_CONVERSION_TYPE", "", "String", Global.param_IN);
                    spParam[41] = db_obj.dbParameter("@CURRENCY_CONVERSION_DATE", "", "DateTime", Global.param_IN);
                    spParam[42] = db_obj.dbParameter("@EXTERNAL_REFERENCE", "", "String", Global.param_IN);
                    spParam[43] = db_obj.dbParameter("@PARENT_JE_HEADER_ID", "0", "Int32", Global.param_IN);
                    spParam[44] = db_obj.dbParameter("@REVERSED_JE_HEADER_ID", "0", "Int32", Global.param_IN);
                    spParam[45] = db_obj.dbParameter("@ORIGINATING_BAL_SEG_VALUE", "", "String", Global.param_IN);
                    spParam[46] = db_obj.dbParameter("@INTERCOMPANY_MODE", "0", "Int32", Global.param_IN);
                    spParam[47] = db_obj.dbParameter("@DR_BAL_SEG_VALUE", "", "String", Global.param_IN);
                    spParam[48] = db_obj.dbParameter("@CR_BAL_SEG_VALUE", "", "String", Global.param_IN);
                    spParam[49] = db_obj.dbParameter("@ATTRIBUTE1", "", "String", Global.param_IN);
                    spParam[50] = db_obj.dbParameter("@ATTRIBUTE2", "", "String", Global.param_IN);
                    spParam[51] = db_obj.dbParameter("@ATTRIBUTE3", "", "String", Global.param_IN);
                    spParam[52] = db_obj.dbParameter("@ATTRIBUTE4", "", "String", Global.param_IN);
                    spParam[53] = db_obj.dbParameter("@ATTRIBUTE5", "", "String", Global.param_IN);
                    spParam[54] = db_obj.dbParameter("@ATTRIBUTE6", "", "String", Global.param_IN);
                    spParam[55] = db_obj.dbParameter("@ATTRIBUTE7", "", "String", Global.param_IN);
                    spParam[56] = db_obj.dbParameter("@ATTRIBUTE8", "", "String", Global.param_IN);
                    spParam[57] = db_obj.dbParameter("@ATTRIBUTE9", "", "String", Global.param_IN);
                    spParam[58] = db_obj.dbParameter("@ATTRIBUTE10", "", "String", Global.param_IN);
                    spParam[59] = db_obj.dbParameter("@CONTEXT", "", "String", Global.param_IN);
                    spParam[60] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE_CATEGORY", "", "String", Global.param_IN);
                    spParam[61] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE1", "", "String", Global.param_IN);
                    spParam[62] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE2", "", "String", Global.param_IN);
                    spParam[63] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE3", "", "String", Global.param_IN);
                    spParam[64] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE4", "", "String", Global.param_IN);
                    spParam[65] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE5", "", "String", Global.param_IN);
                    spParam[66] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE6", "", "String", Global.param_IN);
                    spParam[67] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE7", "", "String", Global.param_IN);
                    spParam[68] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE8", "", "String", Global.param_IN);
                    spParam[69] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE9", "", "String", Global.param_IN);
                    spParam[70] = db_obj.dbParameter("@GLOBAL_ATTRIBUTE10", "", "String", Global.param_IN);
                    spParam[71] = db_obj.dbParameter("@USSGL_TRANSACTION_CODE", "", "String", Global.param_IN);
                    spParam[72] = db_obj.dbParameter("@CONTEXT2", "", "String", Global.param_IN);
                    spParam[73] = db_obj.dbParameter("@DOC_SEQUENCE_ID", "0", "Int32", Global.param_IN);
                    spParam[74] = db_obj.dbParameter("@DOC_SEQUENCE_VALUE", "0", "Int32", Global.param_IN);
                    spParam[75] = db_obj.dbParameter("@JGZZ_RECON_CONTEXT", "", "String", Global.param_IN);
                    spParam[76] = db_obj.dbParameter("@JGZZ_RECON_REF", "", "String", Global.param_IN);
                    spParam[77] = db_obj.dbParameter("@REFERENCE_DATE", "", "DateTime", Global.param_IN);
                    spParam[78] = db_obj.dbParameter("@LOCAL_DOC_SEQUENCE_ID", "0", "Int32", Global.param_IN);
                    spParam[79] = db_obj.dbParameter("@LOCAL_DOC_SEQUENCE_VALUE", "0", "Int32", Global.param_IN);
                    spParam[80] = db_obj.dbParameter("@DISPLAY_ALC_JOURNAL_FLAG", "", "String", Global.param_IN);
                    spParam[81] = db_obj.dbParameter("@JE_FROM_SLA_FLAG", "", "String", Global.param_IN);
                    spParam[82] = db_obj.dbParameter("@POSTING_ACCT_SEQ_VERSION_ID", "0", "Int32", Global.param_IN);
                    spParam[83] = db_obj.dbParameter("@POSTING_ACCT_SEQ_ASSIGN_ID", "0", "Int32", Global.param_IN);
                    spParam[84] = db_obj.dbParameter("@POSTING_ACCT_SEQ_VALUE", "0", "Int32", Global.param_IN);
                    spParam[85] = db_obj.dbParameter("@CLOSE_ACCT_SEQ_VERSION_ID", "0", "Int32", Global.param_IN);
                    spParam[86] = db_obj.dbParameter("@CLOSE_ACCT_SEQ_ASSIGN_ID", "0", "Int32", Global.param_IN);
                    spParam[87] = db_obj.dbParameter("@CLOSE_ACCT_SEQ_VALUE", "0", "Int32", Global.param_IN);
                    // Index 88 is the only output parameter in the array.
                    spParam[88] = db_obj.dbParameter("@P_OUT", "0", "Int32", Global.param_OUT);
                    spParam[89] = db_obj.dbParameter("@DML_TYPE", "D", "String", Global.param_IN);

                    // Any error raised by the procedure surfaces as an exception and is shown
                    // through the catch block instead of the success message.
                    string out_val = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_HEADERS", spParam, 0);

                    // The delete message appears whenever the call returns without throwing.
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                }
            }
            catch (Exception ex)
            {
                // The error panel shows the raw exception message and nothing is retried.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message.ToString();
            }
        }

        /// <summary>
        /// Opens the journal page without query parameters.
        /// </summary>
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("Journal.aspx");
        }

        protected void btn_Click(object sender, EventArgs e)
        {
            // Reruns the search with whatever the user has typed, so the same dd-MM-yyyy rule from
            // GetAll applies.
            GetAll(txt_frm.Text, txt_to.Text);
        }
        #endregion
    }
}
