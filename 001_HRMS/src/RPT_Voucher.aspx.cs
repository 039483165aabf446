/*
 * Shows vouchers for a date range: the run button passes both text box values to
 * SP_GET_VOUCHERS_DATE_WISE and binds its first table to the DateWiseVouchers local RDLC report.
 * Dates are sent as typed, with no format conversion, and the viewer is made visible whatever the
 * row count.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;

namespace HRMS
{
    public partial class RPT_Voucher : System.Web.UI.Page
    {
        #region Dms Object Definitions
        Database db_obj;
        SqlParameter[] spParam;
        System.Data.DataSet ds;
        #endregion
        DataTable dt = new DataTable();
        protected void Page_Load(object sender, EventArgs e)
        {
            // A redirect with only a URL ends the request, so a visitor without both session keys
            // never reaches the button handler.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }
        private void GetVoucherDateWise()
        {
            db_obj = new Database();
            ds = new System.Data.DataSet();
            spParam = new SqlParameter[2];
            // Both values go in unchanged, unlike the other report pages, which convert them
            // first.
            spParam[0] = db_obj.dbParameter("@DateFrom", txt_date_frm.Text, "DateTime", "In");
            spParam[1] = db_obj.dbParameter("@DateTo", txt_date_to.Text, "DateTime", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GENERATE_VOUCHERS_DATE_WISE", spParam);
            ReportViewer1.Visible = true;
            ReportViewer1.ProcessingMode = ProcessingMode.Local;
            // The chained assignment sets ReportPath and keeps the mapped disk path; the next line
            // assigns the same value again.
            string path = ReportViewer1.LocalReport.ReportPath = Server.MapPath("~/Report/GL/DateWiseVouchers.rdlc");
            ReportViewer1.LocalReport.ReportPath = path;
            ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
            // Clearing before adding keeps exactly one "DataSet1" source when the button is
            // clicked again.
            this.ReportViewer1.LocalReport.DataSources.Clear();
            this.ReportViewer1.LocalReport.DataSources.Add(rds);
        }
        protected void btn_run_Click(object sender, EventArgs e)
        {
            GetVoucherDateWise();
        }
    }
}
