/*
 * Shows a contribution detail report on the first, non-postback load of the page. run_report calls
 * SP_RPT_GET_CONTR_DETAILS with @ACCOUNT_ID set to "%". If rows come back, it turns on hyperlinks
 * and hands the data to show_report. show_report points ReportViewer6 at pf_detail_report.rdlc and
 * binds the first table as DataSet1.
 */
using System;
using System.Data;

using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;


namespace HRMS.PF
{
    public partial class PF_CONTR_DETAIL_RPT : System.Web.UI.Page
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

            // The query runs only on the first load, so postbacks raised by the viewer do not run
            // it again.
            if (!IsPostBack)
            {
                run_report();
            }
        }





        /// <summary>
        /// This works for any viewer and any application-relative .rdlc path. A failure is rethrown
        /// as a new Exception that carries only the original message.
        /// </summary>
        private void show_report(DataSet pds,ReportViewer rpt_vwr,string ReportPath)
        {
            try
            {
                rpt_vwr.ProcessingMode = ProcessingMode.Local;
                string path = System.Web.Hosting.HostingEnvironment.MapPath(ReportPath);
                rpt_vwr.LocalReport.ReportPath = path;

                // DataSet1 must match the dataset name declared in the .rdlc. Clearing first
                // leaves exactly one bound source.
                ReportDataSource rds = new ReportDataSource("DataSet1", pds.Tables[0]);
                rpt_vwr.LocalReport.DataSources.Clear();
                rpt_vwr.LocalReport.DataSources.Add(rds);
            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message.ToString());
            }
        }


        private void run_report()
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@ACCOUNT_ID", "%", "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_RPT_GET_CONTR_DETAILS", spParam);

                if (ds.Tables[0].Rows.Count > 0)
                {
                   

             

              
                    // LocalReport ignores hyperlink actions in a report unless EnableHyperlinks is
                    // true. It is set here, before show_report loads the definition.
                    ReportViewer6.LocalReport.EnableHyperlinks = true;
                   
                 
                    show_report(ds, ReportViewer6, "~/Report/pf_detail_report.rdlc");
                
                
                }


               
            }

            catch (Exception)
            {

            }
        }



        

    }
}
