/*
 * Shows rejected leave requests in a single local report. On the first authenticated request,
 * Generate_Report runs SP_GET_Leave_Rejected. If the first table has rows, show_report points the
 * viewer at the RDLC file and binds that table as DataSet1. Errors from either method are rethrown
 * with their message only.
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
    public partial class Leave_rejected : System.Web.UI.Page
    {
        Database obj_db; System.Data.SqlClient.SqlParameter[] spParams; DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirects to the login page when the session id or user id is missing. The redirect
            // ends the response, so the report below is never built for that request.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");

            }
            if (!IsPostBack)
            {
                Generate_Report();

            }
        }
        private void Generate_Report()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet("SP_GET_Leave_Rejected");
                // When no rows come back, the viewer is left with no report path and no data.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    show_report(ds, rpt_leave_rejected, "~/Report/RPT_leave_rejected.rdlc");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message.ToString());
            }
        }
        private void show_report(DataSet pds, Microsoft.Reporting.WebForms.ReportViewer rpt_vwr, String ReportPath)
        {
            try
            {
                rpt_vwr.ProcessingMode = ProcessingMode.Local;
                // The "~" path is resolved against the application root to get the RDLC file on
                // disk.
                string physicalPath = HostingEnvironment.MapPath(ReportPath);
                rpt_vwr.LocalReport.ReportPath = physicalPath;
                // DataSet1 has to match the dataset name inside the RDLC file. Clearing before
                // adding keeps a single source bound.
                Microsoft.Reporting.WebForms.ReportDataSource rdc = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", pds.Tables[0]);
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
