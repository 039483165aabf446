/*
 * Renders a termination report from SP_GETALL_PER_PERIODS_OF_SERVICE into ReportViewer1 when
 * btn_run is clicked. Page_Load only redirects sessions lacking s_id or u_id to the login page.
 * There are no user filters: "%" is sent as the period-of-service id and Global.sysdate as the
 * date.
 */
using Microsoft.Reporting.WebForms;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.HR.People
{
    public partial class RPT_Termination : System.Web.UI.Page
    {
        Database obj_db;
        System.Data.SqlClient.SqlParameter[] spParams;
        System.Data.DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }

        protected void btn_run_Click(object sender, EventArgs e)
        {
            Generate_Report();
        }

        /// <summary>
        /// There is no try/catch here, so a database or report failure is not shown in
        /// lblerrorMessage and propagates out of the click handler.
        /// </summary>
        private void Generate_Report()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();
            spParams = new System.Data.SqlClient.SqlParameter[2];            
            spParams[0] = obj_db.dbParameter("@PERIOD_OF_SERVICE_ID", "%", "String", "In");
            spParams[1] = obj_db.dbParameter("@Date", Global.sysdate, "DateTime", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GETALL_PER_PERIODS_OF_SERVICE", spParams);
            // The viewer is hidden when nothing comes back and shown again on the next run that
            // returns rows, so an earlier report never sits beside the message.
            if (ds.Tables[0].Rows.Count > 0)
            {
                diverrorMessage.Visible = false;

                ReportViewer1.Visible = true;
                ReportViewer1.ProcessingMode = ProcessingMode.Local;
                string reportPath = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/HR/RPT_Emp_Termination.rdlc");
                ReportViewer1.LocalReport.ReportPath = reportPath;

                ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                ReportViewer1.LocalReport.DataSources.Clear();
                ReportViewer1.LocalReport.DataSources.Add(rds);
            }
            else
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "No Data Found..";
                ReportViewer1.Visible = false;
            }
        }
    }
}
