/*
 * Builds a leave dashboard of four local RDLC reports. On the first request only, it runs three
 * loads in a row: leave in process, rejected leave, and leave statistics for the current year.
 * Each load fills a DataSet and passes it to show_report, which binds the first table to a
 * ReportViewer as the data source named DataSet1. The statistics load feeds one DataSet to two
 * viewers. The obj_db and ds fields are overwritten by each load, so no load can rely on values
 * left by another.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Hosting;
using Microsoft.Reporting.WebForms;
using System.Data;
using System.Data.SqlClient;
namespace HRMS.Leave.Dashboard
{
    public partial class Leave_in_process : System.Web.UI.Page
    {
        Database obj_db; System.Data.SqlClient.SqlParameter[] spParams; DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both the session id and the user id are set at login. Response.Redirect ends the
            // response, so an unauthenticated request never reaches the report loading below.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");

            }
            // Reports are bound on the first load only, so postbacks do not query the database
            // again.
            if (!IsPostBack)
            {
                Generate_Report_leave_inprocess();
                Generate_Report_Rejected();
                generate_report_leave_statistics();
            }
        }
        private void Generate_Report_leave_inprocess()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet("SP_GET_Leave_in_process");
                // If the first table is empty, the viewer keeps no report path and no data source.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    show_report(ds, rpt_leave_pending, "~/Report/Leave/RPT_Leave_in_process.rdlc");
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept, so whatever handles this upstream sees a plain
                // Exception without the original type or stack trace.
                throw new Exception(ex.Message.ToString());
            }
        }
        private void Generate_Report_Rejected()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet("SP_GET_Leave_Rejected");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    show_report(ds, rpt_leave_rejected, "~/Report/Leave/RPT_leave_rejected.rdlc");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message.ToString());
            }
        }
        private void generate_report_leave_statistics()
        {
            try
            {
                ds = new DataSet();
                obj_db = new Database();
                spParams = new System.Data.SqlClient.SqlParameter[2];
                // The year comes from the server clock as text, and the wildcard "%" is passed for
                // @dept, the same arguments the management dashboard uses.
                spParams[0] = obj_db.dbParameter("@year", System.DateTime.Now.Year.ToString(), "String", "In");
                spParams[1] = obj_db.dbParameter("@dept","%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("sp_get_leave_report_by_dept", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Both viewers are bound to the same table, and each RDLC file lays out those
                    // rows in its own way.
                    show_report(ds, rpt_monthly_leave_statistics, "~/Report/Leave/RPT_lv_statistic_all.rdlc");
                    show_report(ds, rpt_sick_days_by_dept, "~/Report/Leave/RPT_lv_statistic_dept_wise.rdlc");
                }
            }
            catch (Exception ex)
            {
                // Unlike the other two loads, a failure here is shown in the page's error panel
                // and not rethrown, so the rest of the page still renders.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        private void show_report(DataSet pds, Microsoft.Reporting.WebForms.ReportViewer rpt_vwr, String ReportPath)
        {
            try
            {
                // Local mode renders the RDLC on the web server from the data supplied here, not
                // from a report server.
                rpt_vwr.ProcessingMode = ProcessingMode.Local;
                // MapPath turns the app-relative "~" path into a physical file path on the server.
                string physicalPath = HostingEnvironment.MapPath(ReportPath);
                rpt_vwr.LocalReport.ReportPath = physicalPath;
                // The name DataSet1 must match the dataset name declared inside each RDLC file, or
                // the report cannot find its data.
                Microsoft.Reporting.WebForms.ReportDataSource rdc = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", pds.Tables[0]);
                // Clearing first leaves exactly one data source, even if this viewer was bound
                // before.
                rpt_vwr.LocalReport.DataSources.Clear();
                rpt_vwr.LocalReport.DataSources.Add(rdc);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message.ToString());
            }
        }
    }
}
