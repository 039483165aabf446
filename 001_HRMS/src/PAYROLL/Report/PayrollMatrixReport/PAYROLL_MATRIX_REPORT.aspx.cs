/*
 * Runs the same SP_RPT_MATRIX report as the payroll matrix page, but reformats the textbox dates
 * around the query. generate_report rewrites both textboxes through Global.DMYtoYMD before sending
 * them as DateTime parameters. btn_Click then rewrites them through Global.YMDtoDMY after the
 * report is built, so the boxes return to the format the user entered.
 */
using System;
using System.Data;

using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;


namespace HRMS.PAYROLL.Report.PayrollMatrixReport
{
    public partial class PAYROLL_MATRIX_REPORT : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }

        private void generate_report()
        {
            try
            {
                // The converted text is written back into the textboxes, not into locals. The
                // reverse calls in btn_Click must therefore follow generate_report, or the boxes
                // keep the converted form.
                txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);
                txt_end_date.Text = Global.DMYtoYMD(txt_end_date.Text);
                ds = new DataSet();
                obj_db = new Database();

                 spParams = new SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@START_DATE", txt_strt_date.Text, "DateTime", "In");
                spParams[1] = obj_db.dbParameter("@END_DATE", txt_end_date.Text, "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_RPT_MATRIX", spParams);

                // When no rows come back, the viewer is left as it was and no message is shown.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ReportViewer1.ProcessingMode = ProcessingMode.Local;
                    string path = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/GL/RPT_Matrix.rdlc");
                    ReportViewer1.LocalReport.ReportPath = path;

                    // DataSet1 has to match the dataset name inside RPT_Matrix.rdlc.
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
            // This runs whether or not the report succeeded, because generate_report catches its
            // own exceptions.
            txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
            txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
        }

    }
}
