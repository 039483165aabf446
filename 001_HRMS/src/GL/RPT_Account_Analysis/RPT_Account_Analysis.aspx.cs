/*
 * Runs a transaction report for a range of accounts. On first load both account lists are filled
 * from GL_CODE_COMBINATIONS. The run button sends the chosen range and two dates to
 * SP_GET_ACC_WISE_TRANS, then either shows the rows in a local RDLC report or shows a no-data
 * message. The date boxes are converted with Global.DMYtoYMD before the query and back with
 * Global.YMDtoDMY afterwards, so their text changes in place during a run.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;

namespace HRMS.GL.RPT_Account_Analysis
{
    public partial class RPT_Account_Analysis : System.Web.UI.Page
    {
        /// <summary>
        /// Shared scratch fields; each method creates fresh instances before using them, so nothing
        /// carries over between calls.
        /// </summary>
        Database obj_db; SqlParameter[] spParams; DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so the list binding below
            // does not run without both session keys.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Lists are bound only on the first request; on postbacks view state keeps the items
            // and the user's selection.
            if (!IsPostBack)
            {
                GetCombination(ddl_rng_frm);
                GetCombination(ddl_rng_to);
            }
        }

        private void GetCombination(DropDownList ddl)
        {
            obj_db = new Database();
            ds = new DataSet();

            ds = obj_db.Local_GetDataSet("select ACCOUNT_ID as id, DESCRIPTION as [desc] from GL_CODE_COMBINATIONS order by ACCOUNT_ID");
            // With no rows nothing is bound and no placeholder is added, so the list stays empty.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl.DataValueField = "id";
                ddl.DataTextField = "desc";
                ddl.DataSource = ds.Tables[0];
                ddl.DataBind();
                // The empty value of this placeholder is what lets a blank "to" selection fall
                // back to the "from" account.
                ListItem li = new ListItem("--- Select ---", "");
                ddl.Items.Insert(0, li);
            }
        }

        private void GetAccountAnalysis()
        {
            txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
            
            obj_db = new Database(); spParams = new SqlParameter[4]; ds = new DataSet();

            spParams[0] = obj_db.dbParameter("@From_Account", ddl_rng_frm.SelectedValue, "String", "In");
            // A blank upper bound reuses the lower one: choosing account X with "to" left on the
            // placeholder sends X for both parameters, which reports that single account.
            spParams[1] = obj_db.dbParameter("@To_Account", ddl_rng_to.SelectedValue == "" ? ddl_rng_frm.SelectedValue : ddl_rng_to.SelectedValue, "String", "In");
            spParams[2] = obj_db.dbParameter("@START_DATE", txt_date_frm.Text, "DateTime", "In");
            spParams[3] = obj_db.dbParameter("@END_DATE", txt_date_to.Text, "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_ACC_WISE_TRANS", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                diverrorMessage.Visible = false;
                ReportViewer1.Visible = true;
                // The report path must be set before SetParameters, which checks the names "from"
                // and "to" against the report definition.
                ReportViewer1.ProcessingMode = ProcessingMode.Local;
                string reportPath = Server.MapPath("~/Report/GL/RPT_Acc_Analysis.rdlc");
                ReportViewer1.LocalReport.ReportPath = reportPath;

                ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);
                txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
                ReportParameter[] reportParameter = new ReportParameter[2];
                reportParameter[0] = new ReportParameter("from", txt_date_frm.Text);
                // If the end box is empty, today's date is shown in the header; only the label
                // gets this fallback, not the query parameter.
                reportParameter[1] = new ReportParameter("to", txt_date_to.Text == "" ? DateTime.Now.ToString("dd-MM-yyyy") : txt_date_to.Text);

                ReportViewer1.LocalReport.SetParameters(reportParameter);

                // Clearing first keeps a repeated run from adding a second "DataSet1" source next
                // to the old one.
                ReportViewer1.LocalReport.DataSources.Clear();
                ReportViewer1.LocalReport.DataSources.Add(rds);
            }
            else
            {
                txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);
                txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
                ReportViewer1.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "No Data Found..";
            }
        }
        protected void btn_run_Click(object sender, EventArgs e)
        {
            // The dates are switched back to day-first after the query, whether or not rows are
            // found.
            GetAccountAnalysis();
        }
    }
}
