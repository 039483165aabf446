/*
 * Shows invoices for a date range in a local ReportViewer, but only to users who are logged in.
 * Page_Load sends any request that lacks either session key to the login page. The run button
 * calls generate_report, which fetches invoices through a stored procedure and binds the first
 * result table to the RDLC report, or hides the viewer when nothing comes back. Any exception is
 * shown as text in an error panel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;

namespace HRMS
{
    public partial class DeptWise_Invoices : System.Web.UI.Page
    {

        /// <summary>
        /// These fields are created anew on each report run, so no data carries over between
        /// postbacks.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // This check runs on every request, postbacks included, so the run button works only
            // while both keys stay set.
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
                spParam = new SqlParameter[3];
                // "%" is passed as the invoice id, so every invoice dated from txt_frm to
                // txt_dateto is listed.
                spParam[0] = obj_db.Parameter("@INVOICE_ID", "%", "String", "In");
                // The textbox text is passed as typed, tagged with the DateTime type.
                spParam[1] = obj_db.Parameter("@START_DATE", txt_frm.Text, "DateTime", "In");
                spParam[2] = obj_db.Parameter("@END_DATE", txt_dateto.Text, "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_INVOICES", spParam);
                // When no invoices come back, the viewer is hidden and no message is shown.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ReportViewer1.Visible = true;
                    ReportViewer1.ProcessingMode = ProcessingMode.Local;

                    String sPath; sPath = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/AP Reports/RPT_DeptWise_Invoices.rdlc");
                    ReportViewer1.LocalReport.ReportPath = sPath;
                    // "DataSet1" must match the dataset name inside the RDLC file, or the report
                    // cannot find its rows.
                    ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);

                    // Clearing first stops repeated runs from piling up data sources.
                    ReportViewer1.LocalReport.DataSources.Clear();
                    ReportViewer1.LocalReport.DataSources.Add(rds);

                }
                else
                {
                    ReportViewer1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;

            }
        }
        protected void btn_run_Click(object sender, EventArgs e)
        {
            generate_report();
        }
    }
}
