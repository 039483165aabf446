/*
 * Renders the candidate marks report in a local ReportViewer. On the first request it runs a
 * stored procedure with no parameters. If the first table has rows, it binds that table to the
 * report file under the name "DataSet1". Any exception is shown in the error panel instead of the
 * report.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;

namespace HRMS.Recruitment.Reports
{
  public class CandidateMrksPanelWise : Page
  {
    private Database obj_db;
    private SqlParameter[] spParams;
    private DataSet ds;
    protected ScriptManager ScriptManager1;
    protected HtmlGenericControl divMessage;
    protected Label lblMessage;
    protected HtmlGenericControl diverrorMessage;
    protected Label lblerrorMessage;
    protected ReportViewer ReportViewer1;

    protected void Page_Load(object sender, EventArgs e)
    {
      if (this.IsPostBack)
        return;
      this.generate_report();
    }

    private void generate_report()
    {
      try
      {
        this.ds = new DataSet();
        this.obj_db = new Database();
        this.ds = this.obj_db.Local_GetDataSetSP("SP_GET_CANDIDATE_MARKS");
        // With no rows the viewer is left unconfigured, so no report path or data source is set.
        if (this.ds.Tables[0].Rows.Count <= 0)
          return;
        this.ReportViewer1.ProcessingMode = ProcessingMode.Local;
        string path = HostingEnvironment.MapPath("~/Report/Recruitment/RPT_CandidateMrksPanelWise.rdlc");
        this.ReportViewer1.LocalReport.ReportPath = path;
        // "DataSet1" is the dataset name the report file binds to. Existing sources are cleared
        // first so that only this one table is bound.
        ReportDataSource reportDataSource = new ReportDataSource("DataSet1", this.ds.Tables[0]);
        this.ReportViewer1.LocalReport.DataSources.Clear();
        this.ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
      }
      catch (Exception ex)
      {
        this.diverrorMessage.Visible = true;
        this.lblerrorMessage.Text = "Application Error :" + ex.Message;
      }
    }
  }
}
