/*
 * Opens and closes GL accounting periods for a chosen ledger. First load fills the ledger, status,
 * period and target-period dropdowns. Find loads the status rows for the chosen period name into
 * GridView1 and enables the open controls. Saving a grid row writes that status through
 * SP_DML_SYS_GL_PERIOD_STATUSES and also copies it onto GL_PERIODS by period name. The open button
 * marks each period not yet open, from the start of the target's year up to the target's start
 * date, as 'O' and inserts an open status record for each.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace HRMS.GL.Accounting_Calender
{
    public partial class OpenClose : System.Web.UI.Page
    {
        #region Global Declaration
        Database obj_db;
        DataSet ds;
        SqlParameter[] spParam;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // The dropdowns are filled only once. Postbacks keep their items and selections from
            // view state, and btn_find_Click and DML read them from there.
            if (!IsPostBack)
            {
                BindLedger();
                Bind_PR_Status(ddl_status);
                BindPeriod();
                BindTargetPeriod();
            }
        }
        #region METHODS

        private void BindLedger()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select LDGER_ID as id,LEDGER_NAME as [desc] from GL_ACCOUNTING_SETUP");
            // With no rows the list stays empty and no placeholder is added.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_ledg.DataValueField = "id";
                ddl_ledg.DataTextField = "desc";
                ddl_ledg.DataSource = ds;
                ddl_ledg.DataBind();
                // The placeholder value is '0', not empty, so btn_find_Click tests SelectedIndex
                // instead of the value.
                ListItem item = new ListItem("--- Select ---", "0");
                ddl_ledg.Items.Insert(0, item);
            }
        }
        private void BindPeriod()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select period_id as id , PERIOD_NAME as [desc] from GL_PERIODS");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_period.DataValueField = "id";
                ddl_period.DataTextField = "desc";
                ddl_period.DataSource = ds;
                ddl_period.DataBind();
                ListItem item = new ListItem("--- Select ---", "0");
                ddl_period.Items.Insert(0, item);
            }
        }
        private void BindTargetPeriod()
        {
            obj_db = new Database();
            ds = new DataSet();
            // The value is START_DATE converted with style 121 and cut to ten characters, which
            // leaves yyyy-mm-dd. btn_opn_Click uses this text directly as the target date. Periods
            // whose status is 'O' or 'C' are left out.
            ds = obj_db.Local_GetDataSet("select convert(varchar(10),START_DATE,121) as id,PERIOD_NAME as [desc] from GL_PERIODS where STATUS !='O' and STATUS !='C'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_trgt.DataValueField = "id";
                ddl_trgt.DataTextField = "desc";
                ddl_trgt.DataSource = ds;
                ddl_trgt.DataBind();
                ListItem item = new ListItem("--- Select ---", "0");
                ddl_trgt.Items.Insert(0, item);
            }
        }
        /// <summary>
        /// Fills both the page-level ddl_status and each grid row's ddl_status. It uses desc as the
        /// text and id as the value, and puts a select entry with an empty value first. With no
        /// lookup rows the list is left unchanged.
        /// </summary>
        private void Bind_PR_Status(DropDownList ddl)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "AP_PERIODS_STATUS", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl.DataTextField = "desc";
                ddl.DataValueField = "id";
                ddl.DataSource = ds;
                ddl.DataBind();
                ListItem lsi = new ListItem("--- Select ---", "");
                ddl.Items.Insert(0, lsi);
            }
        }
        /// <summary>
        /// Looks up status rows by the selected period's display text, not its id. When the
        /// procedure returns no rows, Rows[0] throws; the catch shows that message and the grid
        /// keeps its old contents. txt_ltst is filled from latest_opn in the first row.
        /// </summary>
        private void get_GL_periods()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@PERIOD_NAME", ddl_period.SelectedItem.Text, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_GL_PERIOD_STATUSES", spParam);
                txt_ltst.Text = ds.Tables[0].Rows[0]["latest_opn"].ToString();
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            catch (Exception EX)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = EX.Message;
            }
        }

        private void DML(string dmltype, string id, string pr_name, string status, string start_date, string enddate, string pyear, string pnum, string qnum)
        {
            start_date = Global.DMYtoYMD(start_date);
            enddate = Global.DMYtoYMD(enddate);
            obj_db = new Database();
            spParam = new SqlParameter[31];
            spParam[0] = obj_db.dbParameter("@PERIOD_STATUS_ID", id, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@APPLICATION_ID", "0", "Int32", "In");
            spParam[2] = obj_db.dbParameter("@SET_OF_BOOKS_ID", "0", "Int32", "In");
            spParam[3] = obj_db.dbParameter("@PERIOD_NAME", pr_name, "String", "In");
            spParam[4] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@CLOSING_STATUS", status, "String", "In");
            spParam[6] = obj_db.dbParameter("@START_DATE", start_date, "DateTime", "In");
            spParam[7] = obj_db.dbParameter("@END_DATE", enddate, "DateTime", "In");
            spParam[8] = obj_db.dbParameter("@PERIOD_TYPE", "", "String", "In");
            spParam[9] = obj_db.dbParameter("@PERIOD_YEAR", pyear, "Int32", "In");
            spParam[10] = obj_db.dbParameter("@PERIOD_NUM", pnum, "Int32", "In");
            spParam[11] = obj_db.dbParameter("@QUARTER_NUM", qnum, "Int32", "In");
            spParam[12] = obj_db.dbParameter("@ADJUSTMENT_PERIOD_FLAG", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[14] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[15] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@YEAR_START_DATE", start_date, "DateTime", "In");
            spParam[22] = obj_db.dbParameter("@QUARTER_START_DATE", enddate, "DateTime", "In");
            spParam[23] = obj_db.dbParameter("@EFFECTIVE_PERIOD_NUM", pnum, "Int32", "In");
            spParam[24] = obj_db.dbParameter("@ELIMINATION_CONFIRMED_FLAG", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@CHRONOLOGICAL_SEQ_STATUS_CODE", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@LEDGER_ID", ddl_ledg.SelectedValue, "Int32", "In");
            spParam[27] = obj_db.dbParameter("@MIGRATION_STATUS_CODE", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@TRACK_BC_YTD_FLAG", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@DML_TYPE", dmltype, "String", "In");
            spParam[30] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
            // Index 30 must stay on @P_OUT, the slot this call reads back. The value ends up only
            // in the local id.
            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_GL_PERIOD_STATUSES", spParam, 30);
        }
        #endregion
        #region CONTROLS EVENTS
        protected void btn_find_Click(object sender, EventArgs e)
        {
            // Both lists must be past their '--- Select ---' entry at index 0. Otherwise nothing
            // is loaded and the open controls keep their current state.
            if (ddl_ledg.SelectedIndex > 0 && ddl_period.SelectedIndex > 0)
            {
                get_GL_periods();
                btn_opn.Enabled = true;
                ddl_trgt.Enabled = true;
            }
        }
        /// <summary>
        /// Each data row gets its own status list and is set to the saved status from hid_status.
        /// Binding n rows therefore runs n lookup queries.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl = e.Row.FindControl("ddl_status") as DropDownList;
                HiddenField hid = e.Row.FindControl("hid_status") as HiddenField;
                Bind_PR_Status(ddl);
                if (hid.Value != "")
                {
                    ddl.SelectedValue = hid.Value;
                }
            }
        }
        /// <summary>
        /// 'gAdd' saves one row. An empty hid_pr_status means the row has no status record yet, so
        /// it is inserted; otherwise it is updated by that id. The row's date text boxes pass
        /// through DML's date conversion.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "gAdd")
            {
                int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                GridViewRow row = GridView1.Rows[index];
                HiddenField hid = row.FindControl("hid_pr_status") as HiddenField;
                HiddenField hid_q = row.FindControl("hid_qtr") as HiddenField;
                DropDownList rrd = row.FindControl("ddl_status") as DropDownList;
                TextBox txt_n = row.FindControl("txt_name") as TextBox;
                TextBox txt_P = row.FindControl("txt_num") as TextBox;
                TextBox txt_Y = row.FindControl("txt_year") as TextBox;
                TextBox txt_f = row.FindControl("txt_fdate") as TextBox;
                TextBox txt_to = row.FindControl("txt_tdate") as TextBox;
                if (hid.Value == "")
                {
                    DML("I", hid.Value, txt_n.Text, rrd.SelectedValue, txt_f.Text, txt_to.Text, txt_Y.Text, txt_P.Text, hid_q.Value);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid.Value != "")
                {
                    DML("U", hid.Value, txt_n.Text, rrd.SelectedValue, txt_f.Text, txt_to.Text, txt_Y.Text, txt_P.Text, hid_q.Value);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                // obj_db here is the instance DML left behind, and DML always runs in one of the
                // two branches above. The status is then copied onto every GL_PERIODS row with
                // this name. Quotes are doubled, so ab'c becomes ab''c inside the SQL literal.
                obj_db.ExecuteNonQuery("update GL_PERIODS set STATUS='" + rrd.SelectedValue.Replace("'", "''") + "' where PERIOD_NAME='" + txt_n.Text.Replace("'", "''") + "'");
                get_GL_periods();
                txt_f.Text = Global.YMDtoDMY(txt_f.Text);
                txt_to.Text = Global.YMDtoDMY(txt_to.Text);
            }
        }

        protected void btn_opn_Click(object sender, EventArgs e)
        {
            // Does nothing until a target period is chosen. Its value is that period's start date
            // as yyyy-mm-dd.
            if (ddl_trgt.SelectedIndex > 0)
            {
                string trgt = ddl_trgt.SelectedValue.Replace("'", "''");
                obj_db = new Database();
                ds = new DataSet();
                // Picks periods that are not open and whose start date falls between 1 January of
                // the target's year and the target's start date. BETWEEN includes both ends, so
                // the target is part of the set. For example, with monthly periods and a target
                // starting yyyy-04-01, the four periods starting January through April are chosen.
                ds = obj_db.Local_GetDataSet("select PERIOD_NAME from GL_PERIODS where START_DATE between DATEFROMPARTS(YEAR('" + trgt + "'), 1, 1) and '" + trgt + "' and STATUS !='O'");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // ds is reassigned inside the loop, but foreach keeps walking the row
                    // collection it started with, so the outer list is not affected.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        string pr_nm = dr["PERIOD_NAME"].ToString();
                        string pr_nm_sql = pr_nm.Replace("'", "''");
                        obj_db.ExecuteNonQuery("update GL_PERIODS set STATUS = 'O' where PERIOD_NAME='"+ pr_nm_sql +"'");
                        // The period's values are read back by name, and only the first row is
                        // used if the name occurs more than once.
                        ds = obj_db.Local_GetDataSet("select START_DATE,END_DATE,PERIOD_YEAR,PERIOD_NUM,QUARTER_NUM from GL_PERIODS where PERIOD_NAME='" + pr_nm_sql + "'");
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // DML takes the dates day-first (dd-MM-yyyy), as the grid shows them.
                            string start_dt = Convert.ToDateTime(ds.Tables[0].Rows[0]["START_DATE"]).ToString("dd-MM-yyyy");
                            string end_dt = Convert.ToDateTime(ds.Tables[0].Rows[0]["END_DATE"]).ToString("dd-MM-yyyy");
                            string year = ds.Tables[0].Rows[0]["PERIOD_YEAR"].ToString();
                            string num = ds.Tables[0].Rows[0]["PERIOD_NUM"].ToString();
                            string qtr = ds.Tables[0].Rows[0]["QUARTER_NUM"].ToString();
                            // Each opened period gets a new status record with id '0' and status
                            // 'O'.
                            DML("I", "0", pr_nm, "O", start_dt, end_dt, year, num, qtr);
                        }
                    }
                    // The message is shown once, and only when at least one period matched. With
                    // no match the page shows nothing.
                    divmessage.Visible = true;
                    lbl_msg.Text = "Periods Successfully Opened";
                }
            }
        }
        #endregion
    }
}
