/*
 * Code-behind for a payroll page that posts monthly PF contributions. On first load it fills a
 * year-month list; View calls SP_GET_CONTR_VALUE for the chosen month and binds the result to the
 * grid. Run then takes each grid row as it stands and passes it to DML, which sends it to
 * SP_DML_PF_CONTR_TRANSACTION with the month's first and last days. Run therefore depends on View
 * having filled the grid beforehand. Errors are caught in each helper and shown in the error label
 * rather than thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace HRMS
{
    /// <summary>
    /// Module              : Payroll
    /// Page Name           : PF_CONTR_TRANSACTION
    /// Purpose             : To run and post the PF contribution for the employees
    /// </summary>
    public class PF_CONTR_TRANSACTION : System.Web.UI.Page
    {
        /// <summary>
        /// Each DML and bind_grid call replaces these three fields, so they only hold objects from
        /// the latest call.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;

        String PageName = "PF_CONTR_TRANSACTION.aspx";

        protected Panel main_pnl;
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected DropDownList ddl_yr_month;
        protected Button btn_run;
        protected Button btn_view;
        protected GridView grd;

        #region PAGE LOAD
        /// <summary>
        /// Page Load 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // The one-argument Redirect ends the response, so the month list is not built for
                // a session without both ids.
                Response.Redirect("/Login1.aspx");
            }

            if (!Page.IsPostBack)
            {
                // The month list is filled only on the first request; on postbacks the dropdown
                // keeps its items and selection through view state.
                bind_months();
            }
        }

        #endregion

        #region Button Click Events
        /// <summary>
        /// Remarks :Posting the contribution of every grid row on run button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_run_Click(object sender, EventArgs e)
        {
            // If the grid has no rows, nothing is sent to the database but the success message
            // still appears. DML catches its own exceptions, so a failing row sets the error label
            // and the loop moves on.
            for (int i = 0; i < grd.Rows.Count; i++)
            {
                // Columns 0, 2 and 3 are read as the account id, employee contribution and
                // employer contribution, so they must match the column order that
                // SP_GET_CONTR_VALUE returns.
                DML("I", grd.Rows[i].Cells[0].Text, grd.Rows[i].Cells[2].Text, grd.Rows[i].Cells[3].Text);
            }
            divMessage.Visible = true;
            lblMessage.Text = "Contribution has been posted...!";
        }

        /// <summary>
        /// Remarks :Binding the grid on view button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_view_Click(object sender, EventArgs e)
        {
            bind_grid();
        }

        #endregion

        #region User defined functions

        private void DML(string DML_Type, string accountid, string employee_contr, string employer_contr)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[10];
                ds = new DataSet();

                // The transaction id is sent as 0 for every insert.
                spParams[0] = obj_db.dbParameter("@TRANS_ID", "0", "Int32", "In");
                spParams[1] = obj_db.dbParameter("@DATEFROM", ddl_yr_month.SelectedValue.ToString(), "Date", "In");
                // The period end is the first of the next month minus one day. A value ending
                // "-2-1" gives the 28th or 29th depending on the leap year, and "-1-1" gives the
                // 31st.
                spParams[2] = obj_db.dbParameter("@DATETO", Convert.ToDateTime(ddl_yr_month.SelectedValue.ToString()).AddMonths(1).AddDays(-1).ToString(), "Date", "In");
                spParams[3] = obj_db.dbParameter("@ACCOUNT_ID", accountid, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@EMP_CONTR_VALUE", employee_contr, "String", "In");
                spParams[5] = obj_db.dbParameter("@EMPLR_CONTR_VALUE", employer_contr, "String", "In");
                // The Page_Load check guarantees both session ids are present here; they are sent
                // as Int32.
                spParams[6] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[7] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");

                obj_db.ExecuteSP_NoReturnVal("SP_DML_PF_CONTR_TRANSACTION", spParams);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }


        private void bind_months()
        {
            //To generate months from Jan 1990.
            try
            {
                int start_year = 1990;
                // Years run from 1990 up to this year, twelve months each and this year's up to
                // the current month; if the clock reads before 1990 the list stays empty.
                while (start_year <= DateTime.Now.Year)
                {
                    for (int month = 1; month <= 12 && (start_year < DateTime.Now.Year || month <= DateTime.Now.Month); month++)
                    {
                        // The shown text pairs the year with the current culture's month name. The
                        // value is an unpadded "year-month-1", for example month 3 gives "-3-1",
                        // which DML and bind_grid read as the month's first day.
                        ddl_yr_month.Items.Add(new ListItem(start_year.ToString() + " - " + System.Globalization.DateTimeFormatInfo.CurrentInfo.GetMonthName(month), start_year.ToString() + '-' + month.ToString() + '-' + '1'));
                    }
                    start_year++;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Remarks :Function to bind all the PF EMployees.
        /// </summary>
        private void bind_grid()
        {
            try
            {
                // The procedure call is built as text, with single quotes in the value doubled so
                // it stays one quoted argument.
                String SqlText = "SP_GET_CONTR_VALUE '" + ddl_yr_month.SelectedValue.ToString().Replace("'", "''") + "' ";
                ds = new DataSet();
                obj_db = new Database();
                ds = obj_db.Local_GetDataSet(SqlText);
                // Only the first table of the result is bound.
                grd.DataSource = ds.Tables[0];
                grd.DataBind();
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        #endregion
    }
}
