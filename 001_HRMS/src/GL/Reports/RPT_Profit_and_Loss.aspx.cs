/*
 * Produces an income statement for a date range. The run button converts both date boxes and
 * passes them to SP_GET_INCOME_STATEMENT. When rows come back, they are bound to a local RDLC
 * report with the dates as its "from" and "to" parameters. Page_Load only sends requests that lack
 * either session key to the login page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;

namespace HRMS.GL.Reports
{
    public partial class RPT_Profit_and_Loss : System.Web.UI.Page
    {
        Database obj_db; SqlParameter[] spParams; DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }

        private void GenerateReport()
        {
            txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);

            obj_db = new Database();
            spParams = new SqlParameter[2];
            ds = new DataSet();
            spParams[0] = obj_db.dbParameter("@START_DATE", txt_date_frm.Text, "DateTime", "In");
            spParams[1] = obj_db.dbParameter("@END_DATE", txt_date_to.Text, "DateTime", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GET_INCOME_STATEMENT", spParams);
            
            // When no rows come back nothing on the page changes: the viewer keeps its earlier
            // state and no message is shown.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ReportViewer1.Visible = true;
                ReportViewer1.ProcessingMode = ProcessingMode.Local;
                string reportPath = Server.MapPath("~/Report/GL/RPT_IncomeStatement.rdlc");
                ReportViewer1.LocalReport.ReportPath = reportPath;

                ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);
                txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
                ReportParameter[] reportParameter = new ReportParameter[2];
                reportParameter[0] = new ReportParameter("from", txt_date_frm.Text);
                // If the end box is empty, the header shows today's date in year-month-day form;
                // the query itself received the empty text.
                reportParameter[1] = new ReportParameter("to", txt_date_to.Text == "" ? DateTime.Now.ToString("yyyy-MM-dd") : txt_date_to.Text);

                ReportViewer1.LocalReport.SetParameters(reportParameter);

                ReportViewer1.LocalReport.DataSources.Clear();
                ReportViewer1.LocalReport.DataSources.Add(rds);
            }
        }

        protected void btn_run_Click(object sender, EventArgs e)
        {
            // On the empty-result path GenerateReport leaves the boxes in converted form, so the
            // next two lines convert them back.
            GenerateReport();
            txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);
            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
        }
    }
}
