/*
 * Loads employee bank details through a stored procedure and shows them in a locally processed
 * report viewer. Page_Load checks the session and, on first load only, calls
 * Get_Employees_Bank_Detail, which hands the first result table to show_report; show_report points
 * the viewer at the report definition and binds that table as its single data source.
 */
using System;
using System.Web.Hosting;

namespace HRMS.HR
{
    public partial class RPT_bank_report : System.Web.UI.Page
    {
        #region Global Declaration
        private Database obj_db;
        private System.Data.SqlClient.SqlParameter[] spParams;
        private System.Data.DataSet ds;
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing value under either session key sends the user to the login page before any
            // data is read.
            if (Session["s_id"] == null || Session["u_id"] == null) { Response.Redirect("/Login1.aspx"); }

            if (!IsPostBack)
            {
                Get_Employees_Bank_Detail();
            }
        }
        #region Get_Employees_Bank_Detail

        private void Get_Employees_Bank_Detail ()
        { 
            obj_db = new Database();
            spParams = new System.Data.SqlClient.SqlParameter[1];
            ds = new System.Data.DataSet();
            

            ds = obj_db.Local_GetDataSetSP("SP_GET_EMPLOYEES_BANK_DETAIL");
            // With zero rows the viewer is never configured, so the page shows no report.
            if (ds.Tables[0].Rows.Count > 0)
            {
                  show_report(ds, "~/Report/HR/RPT_bank_report.rdlc");
            }
        }
        
        #endregion
        #region show report
        private void show_report(System.Data.DataSet pds, String ReportPath)
        {
                   
            try {
                    rpt_emp_bank_dtl.ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local;

                    string sReportPath = HostingEnvironment.MapPath(ReportPath);

                    this.rpt_emp_bank_dtl.LocalReport.ReportPath = sReportPath;
                    // The name "DataSet1" must match the data set name declared inside the report
                    // definition, or the report cannot find its data.
                    Microsoft.Reporting.WebForms.ReportDataSource rds = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", pds.Tables[0]);
                    // Clearing first leaves exactly one data source on the viewer's local report.
                    this.rpt_emp_bank_dtl.LocalReport.DataSources.Clear();
                    this.rpt_emp_bank_dtl.LocalReport.DataSources.Add(rds);

                 }
            catch(Exception error){
            throw new Exception(error.Message.ToString());
            }

        }
        #endregion
    }

}
