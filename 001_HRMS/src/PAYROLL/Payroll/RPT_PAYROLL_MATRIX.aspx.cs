/*
 * Renders a payroll matrix report for a date range the user types in. Page_Load sends any visitor
 * without s_id or u_id in session to the login page. The button handler calls generate_report,
 * which sends both textbox values as DateTime parameters to SP_RPT_MATRIX and binds the first
 * result table to ReportViewer1 through the RPT_Matrix.rdlc local report. An exception is shown in
 * the error panel and is not passed up.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;


namespace HRMS.PAYROLL.Payroll
{
    public partial class RPT_PAYROLL_MATRIX : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be present. The one-argument Response.Redirect ends the
            // response, so nothing after it runs for a signed-out visitor.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }

        private void generate_report()
        {
            try
            {
                ds = new DataSet();
                obj_db = new Database();

                spParams = new SqlParameter[2];
                // The textbox text goes to the parameters unchanged, so its format must be one the
                // DateTime conversion accepts. If it is not, the exception lands in the catch
                // below.
                spParams[0] = obj_db.dbParameter("@START_DATE", txt_strt_date.Text, "DateTime", "In");
                spParams[1] = obj_db.dbParameter("@END_DATE", txt_end_date.Text, "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_RPT_MATRIX", spParams);

                // When the procedure returns no rows, the viewer is not reconfigured and no
                // message is shown.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ReportViewer1.ProcessingMode = ProcessingMode.Local;
                    string path = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/GL/RPT_Matrix.rdlc");
                    ReportViewer1.LocalReport.ReportPath = path;

                    // The name DataSet1 must match the dataset name declared inside the .rdlc
                    // file. Clearing the sources first keeps a single source bound when the report
                    // is run again.
                    ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                    ReportViewer1.LocalReport.DataSources.Clear();
                    ReportViewer1.LocalReport.DataSources.Add(rds);

                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }

        }

        protected void btn_Click(object sender, EventArgs e)
        {
            generate_report();
        }

      
    }
}
