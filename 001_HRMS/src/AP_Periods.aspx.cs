/*
 * Lets a user pick a ledger and maintain that ledger's accounting period rows in an editable grid.
 * On first load BindLedger fills the ledger list, and choosing a real ledger calls GetAll. GetAll
 * loads that ledger's periods through a stored procedure and appends one blank row. While the grid
 * binds, GridView1_RowDataBound fills each row's status list from lookup values. A gAdd command
 * sends the row's fields to DML as an insert when the row's hidden id is empty and as an update
 * otherwise, then GetAll rebinds the grid.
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
    public partial class AP_Periods : System.Web.UI.Page
    {

        /// <summary>
        /// Each method assigns a fresh Database before using it, so no method depends on the
        /// instance an earlier call left behind.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        /// <summary>
        /// Holds whatever the last method loaded. During GetAll's DataBind, RowDataBound reassigns
        /// it for every data row. The grid is unaffected because it already holds its own reference
        /// to the period DataSet.
        /// </summary>
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so the event handlers below
            // can read Session["u_id"] and Session["s_id"] without a null check.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // The ledger list is filled only on the first request; on postbacks view state
            // restores it along with the user's selection.
            if (!IsPostBack)
            {
                BindLedger();
            }
        }

        private void BindLedger()
        {
            obj_db = new Database();
            ds = new DataSet();
            // Ledger ids become the option values and ledger names the visible text. The "---
            // Select ---" placeholder with value "" is inserted only when at least one ledger
            // exists, so with none the list stays empty.
            ds = obj_db.Local_GetDataSet("select LDGER_ID as id,LEDGER_NAME as [desc] from GL_ACCOUNTING_SETUP");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_ledger.DataTextField = "desc";
                ddl_ledger.DataValueField = "id";
                ddl_ledger.DataSource = ds;
                ddl_ledger.DataBind();
                ListItem list_item_1 = new ListItem("--- Select ---", "");
                ddl_ledger.Items.Insert(0, list_item_1);
            }
        }

        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LEDGER_ID", ddl_ledger.SelectedValue, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_GL_PERIOD_STATUSES", spParam);
            // Appends exactly one empty row after the stored rows, even when there are none. The
            // grid therefore always shows one blank row that GridView1_RowCommand can save as a
            // new period.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }

        /// <summary>
        /// Returns true when SYS_GL_PERIOD_STATUSES already has a row with this period name for the
        /// selected ledger. A non-numeric or empty ledger selection parses to 0. A null name is
        /// treated as empty. Single quotes are doubled, so the name stays inside the SQL string
        /// literal.
        /// </summary>
        public bool Check(string period_name)
        {
            obj_db = new Database();
            ds = new DataSet();
            int ledger_id;
            int.TryParse(ddl_ledger.SelectedValue, out ledger_id);
            ds =obj_db.Local_GetDataSet("select PERIOD_NAME from SYS_GL_PERIOD_STATUSES where LEDGER_ID="+ledger_id+" and PERIOD_NAME='" + (period_name ?? "").Replace("'", "''") +"'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes one period row through SP_DML_SYS_GL_PERIOD_STATUSES, with dml_type "I" or "U" as
        /// chosen by GridView1_RowCommand. Values go in as text tagged with a type name, and the
        /// Database helper converts them, so dates and numbers are whatever the user typed.
        /// </summary>
        private void DML(string dml_type, string pr_status_id, string period_name, string ddl_status, string strt_date, string end_date, string year, string pr_no)
        {
            
            obj_db = new Database();
            // The array has 31 slots, and every index from 0 to 30 is filled. Index 30 is set out
            // of order, so adding a parameter means growing the size and picking an unused index.
            spParam = new SqlParameter[31];
            spParam[0] = obj_db.dbParameter("@APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[30] = obj_db.dbParameter("@PERIOD_STATUS_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[1] = obj_db.dbParameter("@SET_OF_BOOKS_ID", pr_status_id, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@PERIOD_NAME", period_name, "String", "In");
            // Audit columns come from the session: u_id for both last-updated-by and created-by,
            // and s_id for the login.
            spParam[3] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[4] = obj_db.dbParameter("@CLOSING_STATUS", ddl_status, "String", "In");
            spParam[5] = obj_db.dbParameter("@START_DATE", strt_date, "DateTime", "In");
            spParam[6] = obj_db.dbParameter("@END_DATE", end_date, "DateTime", "In");
            spParam[7] = obj_db.dbParameter("@PERIOD_TYPE", "", "String", "In");
            spParam[8] = obj_db.dbParameter("@PERIOD_YEAR", year, "Int32", "In");
            spParam[9] = obj_db.dbParameter("@PERIOD_NUM", pr_no, "Int32", "In");
            spParam[10] = obj_db.dbParameter("@QUARTER_NUM", Convert.DBNull.ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@ADJUSTMENT_PERIOD_FLAG", "", "String", "In");
            spParam[12] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[13] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[14] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@YEAR_START_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[21] = obj_db.dbParameter("@QUARTER_START_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[22] = obj_db.dbParameter("@EFFECTIVE_PERIOD_NUM", Convert.DBNull.ToString(), "Int32", "In");
            spParam[23] = obj_db.dbParameter("@ELIMINATION_CONFIRMED_FLAG", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@CHRONOLOGICAL_SEQ_STATUS_CODE", "", "String", "In");
            // The ledger comes from the dropdown, not from the row, so every saved period belongs
            // to the currently selected ledger.
            spParam[25] = obj_db.dbParameter("@LEDGER_ID", ddl_ledger.SelectedValue, "Int32", "In");
            spParam[26] = obj_db.dbParameter("@MIGRATION_STATUS_CODE", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@TRACK_BC_YTD_FLAG", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParam[29] = obj_db.dbParameter("@P_OUT", Convert.DBNull.ToString(), "Int32", "Out");
            // The helper reads back @P_OUT at index 29, but its value is discarded here.
            obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_GL_PERIOD_STATUSES", spParam, 29);

        }

        /// <summary>
        /// Only gAdd is handled. The command source must be a LinkButton, or the cast throws before
        /// the command name is checked.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "gAdd")
            {
                HiddenField hid_pr_status_id = (HiddenField)row.FindControl("hid_pr_status_id");
                DropDownList ddl_status = (DropDownList)row.FindControl("ddl_status");
                TextBox txt_pr_no = (TextBox)row.FindControl("txt_pr_no");
                TextBox txt_year = (TextBox)row.FindControl("txt_year");
                TextBox txt_name = (TextBox)row.FindControl("txt_name");
                TextBox txt_strt_date = (TextBox)row.FindControl("txt_strt_date");
                TextBox txt_end_date = (TextBox)row.FindControl("txt_end_date");

                // An empty hidden id marks a row that is not yet stored, such as the blank row
                // from GetAll, and that row is inserted. Any other value updates that row. Either
                // way GetAll then rebinds, showing the stored rows plus a fresh blank row.
                if (hid_pr_status_id.Value == "")
                {
                    DML("I", hid_pr_status_id.Value, txt_name.Text, ddl_status.SelectedValue, txt_strt_date.Text, txt_end_date.Text, txt_year.Text, txt_pr_no.Text);
                    GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_pr_status_id.Value != "")
                {
                    DML("U", hid_pr_status_id.Value, txt_name.Text, ddl_status.SelectedValue, txt_strt_date.Text, txt_end_date.Text, txt_year.Text, txt_pr_no.Text);
                    GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
            }
        }
        /// <summary>
        /// Runs once per grid row during DataBind; header and footer rows are skipped.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_status = (DropDownList)e.Row.FindControl("ddl_status");
                obj_db = new Database();
                ds = new DataSet();
                // Queries the AP_PERIODS_STATUS lookup again for every data row, so a grid of n
                // periods plus the blank row makes n + 1 queries.
                ds = obj_db.Local_GetDataSet("select LOOKUP_CODE as id,MEANING as [desc] from FND_LOOKUP_VALUES where LOOKUP_TYPE='AP_PERIODS_STATUS'");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_status.DataTextField = "desc";
                    ddl_status.DataValueField = "id";
                    ddl_status.DataSource = ds;
                    ddl_status.DataBind();
                    ListItem list_item_1 = new ListItem("--- Select ---", "");
                    ddl_status.Items.Insert(0, list_item_1);

                }
                // hid_adj carries the row's status code, which must match one of the lookup codes
                // just bound, because setting SelectedValue to a value not in Items throws. An
                // empty value leaves the placeholder selected.
                HiddenField hid = e.Row.FindControl("hid_adj") as HiddenField;
                if (hid.Value != "")
                {
                    ddl_status.SelectedValue = hid.Value;
                }

            }
        }
        protected void ddl_ledger_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the "--- Select ---" placeholder, so picking it leaves the grid
            // unchanged.
            if (ddl_ledger.SelectedIndex > 0)
            {
                GetAll();
            }
        }
    }
}
