/*
 * Builds the HR dashboard from RDLC local reports. Each loader runs one stored procedure and hands
 * its first result table to one or two ReportViewer controls through show_report, and
 * GetAttendance binds an attendance grid covering one day. Page_Load redirects when the s_id or
 * u_id session key is missing and loads everything only on the first request. Loader failures are
 * caught and shown in diverrorMessage. Loading carries on after a failure, so the label ends up
 * holding the message of the last loader that failed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.DynamicData;
using System.Web.Security;
using System.Net.Mail;
using System.Web.UI.DataVisualization.Charting;
using Microsoft.Reporting.WebForms;

namespace HRMS
{
    public partial class Hr_Dashboard : System.Web.UI.Page
    {
 
        Database obj_db;
        DataSet ds;
        SqlParameter[] spParam;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                get_chart_types();
                get_chart_data();
                get_chart_data_gender();
                get_chart_data_payroll_summary_dept_wise();
                get_chart_data_joining_mm_yy();
                GetAttendance();
            }
        }
 
        private void GetAttendance()
        {
            obj_db = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();
            // The upper bound is one day after Global.sysdate, which must be a string
            // DateTime.Parse accepts under the server culture. A sysdate at midnight on a given
            // day gives a range ending at midnight of the next day.
            DateTime FinalDate = DateTime.Parse(Global.sysdate).AddDays(int.Parse("1"));
            spParam[0] = obj_db.dbParameter("@FROM_DATE", Global.sysdate, "DateTime", "In");
            spParam[1] = obj_db.dbParameter("@TO_DATE", FinalDate.ToString(), "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_ALL_EMPLOYEES_ATTENDANCE", spParam);
            if(ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }

        /// <summary>
        /// One head-count table feeds two reports, one by organization and one by location, so both
        /// report definitions must read the columns this procedure returns.
        /// </summary>
        private void get_chart_data()
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@date", Global.GetSysDate(), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_HEADCOUNT_SUMMARY", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    show_report(ds, ReportViewer1, @"~/Report/HR/head_count_org_wise.rdlc");                    

                    show_report(ds, ReportViewer5, @"~/Report/HR/head_count_loc_wise.rdlc");                    
                    
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message.ToString();
            }

        }

        private void get_chart_data_gender()
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@date", Global.GetSysDate(), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_HEADCOUNT_GENDER_WISE", spParam);
                
                if (ds.Tables[0].Rows.Count > 0)
                {              
                    // Hyperlinks are switched on for the gender report before it is configured, so
                    // links defined in that RDLC can render.
                    ReportViewer2.LocalReport.EnableHyperlinks = true;
                    show_report(ds, ReportViewer2, @"~/Report/HR/head_count_gender_wise.rdlc");
                }
            }
            catch (Exception ex)
            {               
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message.ToString();
            }

        }

        private void get_chart_data_joining_mm_yy()
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                // The year comes from the server clock as a string, not from Global.sysdate as in
                // the other loaders.
                spParam[0] = obj_db.dbParameter("@year", DateTime.Now.Year.ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_EMP_YR_MM_WISE", spParam);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    show_report(ds, ReportViewer4, @"~/Report/HR/joining_mm_yy_wise.rdlc");
                }               
            }
            catch (Exception ex)
            {                
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message.ToString();
            }
        }

        private void get_chart_types()
        {
            foreach (SeriesChartType chartType in Enum.GetValues(typeof(SeriesChartType)))
            {
                var item = new ListItem(
                    Enum.GetName(typeof(SeriesChartType), chartType),
                    ((int)chartType).ToString());
           
            }
        }
        
        private void get_chart_data_payroll_summary_dept_wise()
        {
            try
            {               
                obj_db = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[1];
                // The same payroll table drives both the department-wise report and the general
                // payroll summary.
                spParam[0] = obj_db.dbParameter("@DateFrom", Global.sysdate, "Datetime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_RPT_PAYROLL_SUMMARY_DEPT_WISE", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    show_report(ds, ReportViewer3, @"~/Report/HR/payroll_summary_dept_wise.rdlc");

                    show_report(ds, ReportViewer6, @"~/Report/HR/payroll_summary.rdlc");
                }
            }
            catch (Exception ex)
            {                
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message.ToString();
            }
        }

        /// <summary>
        /// Points the viewer at the RDLC file under the application root and binds the table as its
        /// only data source. The name "DataSet1" must match the dataset name inside every RDLC
        /// passed here. Clearing first stops repeated calls from stacking data sources. Failures
        /// are rethrown with only their message, which the calling loader's catch then displays.
        /// </summary>
        private void show_report(DataSet pds, ReportViewer rpt_vwr, string ReportPath)
        {
            try
            {               
                ReportViewer1.ProcessingMode = ProcessingMode.Local;

                string path = HostingEnvironment.MapPath(ReportPath);
                rpt_vwr.LocalReport.ReportPath = path;
                ReportDataSource datasource = new ReportDataSource("DataSet1", pds.Tables[0]);
                rpt_vwr.LocalReport.DataSources.Clear();
                rpt_vwr.LocalReport.DataSources.Add(datasource);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message.ToString());
            }
        }
    }
}
