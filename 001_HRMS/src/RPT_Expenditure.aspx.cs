/*
 * Builds an expenditure report for the date range typed on the page. The run button passes both
 * dates to SP_GET_EXPENDITURE and loads the first returned table into a local RDLC report, or
 * shows "No Data Found.." when that table is empty. generate_report rewrites the date text boxes
 * in place before querying, and btn_run_Click rewrites them back afterward, so the two steps
 * belong together. Page load only checks that both session keys are set.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using System.Data;
using System.Data.SqlClient;
using System.Web.Hosting;

namespace HRMS
{
    public partial class RPT_Expenditure : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the request, so nothing after it runs for a
            // visitor without both session keys.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }
        #region DMS Object Declaration
        /// <summary>
        /// These fields are used only inside generate_report, which creates them anew on each call,
        /// so they hold nothing between requests.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        System.Data.DataSet ds;
        #endregion
        private void generate_report()
        {
            // The text boxes themselves are overwritten rather than copies, so the procedure and
            // the report parameters get the converted text; btn_run_Click converts it back.
            txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
            obj_db = new Database();
            spParams = new SqlParameter[2];
            ds = new DataSet();

            spParams[0] = obj_db.dbParameter("@START_DATE", txt_date_frm.Text, "DateTime", "In");
            spParams[1] = obj_db.dbParameter("@END_DATE", txt_date_to.Text, "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_EXPENDITURE", spParams);

            // Only the first table counts; an empty result hides the viewer instead of showing an
            // empty report.
            if (ds.Tables[0].Rows.Count > 0)
            {
                diverrorMessage.Visible = false;
                rpt_expd.Visible = true;
                rpt_expd.ProcessingMode = ProcessingMode.Local;
                string path = HostingEnvironment.MapPath("~/Report/GL/RPT_Expenditure.rdlc");
                rpt_expd.LocalReport.ReportPath = path;
                ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                ReportParameter[] param = new ReportParameter[2];
                // The headings get the same converted text that the procedure received.
                param[0] = new ReportParameter("frm", txt_date_frm.Text);
                param[1] = new ReportParameter("to", txt_date_to.Text);
                rpt_expd.LocalReport.SetParameters(param);

                // Clearing first lets a second run replace "DataSet1" instead of adding a second
                // source.
                this.rpt_expd.LocalReport.DataSources.Clear();
                this.rpt_expd.LocalReport.DataSources.Add(rds);
            }
            else
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "No Data Found..";
                rpt_expd.Visible = false;
            }
        }
        protected void btn_run_Click(object sender, EventArgs e)
        {
            generate_report();
            // This runs after the report is built, so the user sees their dates in the form they
            // typed.
            txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);
            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
        }
    }
}
