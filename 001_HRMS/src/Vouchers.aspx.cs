/*
 * Renders a journal voucher as a local RDLC report. On first load it runs SP_GENERATE_VOUCHERS for
 * the decrypted header ID, binds the first result table to the report, and passes the voucher
 * number, date and currency as report parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace HRMS
{
    public partial class Vouchers : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                db_obj = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[1];
                // If the id, date or curr key is missing, ToString throws and the page fails
                // instead of rendering.
                spParam[0] = db_obj.dbParameter("@HEADER_ID", Global.Decrypt(Request.QueryString["id"].ToString()), "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_GENERATE_VOUCHERS", spParam);
                ReportViewer1.Visible = true;
                ReportViewer1.ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local;
                string reportPath = ReportViewer1.LocalReport.ReportPath = Server.MapPath("~/Report/GL/JV_Voucher.rdlc");
                ReportViewer1.LocalReport.ReportPath = reportPath;
                // "DataSet1" must match the data set name inside JV_Voucher.rdlc; only the first
                // table of the result is used.
                Microsoft.Reporting.WebForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", ds.Tables[0]);
                Microsoft.Reporting.WebForms.ReportParameter[] reportParms = new Microsoft.Reporting.WebForms.ReportParameter[3];
                reportParms[0] = new Microsoft.Reporting.WebForms.ReportParameter("date", Global.Decrypt(Request.QueryString["date"].ToString()));
                // v_no reuses the decrypted header ID, the same value sent to the procedure.
                reportParms[1] = new Microsoft.Reporting.WebForms.ReportParameter("v_no", Global.Decrypt(Request.QueryString["id"].ToString()));
                reportParms[2] = new Microsoft.Reporting.WebForms.ReportParameter("currency", Global.Decrypt(Request.QueryString["curr"].ToString()));
                this.ReportViewer1.LocalReport.SetParameters(reportParms);
                // Clearing first leaves exactly one data source on the report.
                this.ReportViewer1.LocalReport.DataSources.Clear();
                this.ReportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            }
        }
    }
}
