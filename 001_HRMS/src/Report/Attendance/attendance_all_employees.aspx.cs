/*
 * Runs a local ReportViewer report of all employees' attendance between two typed dates, using the
 * report definition whose path is ddl_att's selected value. btn_run_Click calls generate_report,
 * which converts both date boxes in place with Global.DMYtoYMD and passes them to the stored
 * procedure and the report. The handler then converts the boxes back with Global.YMDtoDMY for
 * display.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.Report.Attendance 
{
    public partial class Attendance_all_employees : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                Response.Redirect("/Login1.aspx");
            }
        }

        private void generate_report()
        {
            try
            {               
                // Converting the boxes in place gives the stored procedure and the report
                // parameters the same converted text, and btn_run_Click must undo it afterwards.
                txt_frm.Text = Global.DMYtoYMD(txt_frm.Text);
                txt_dateto.Text = Global.DMYtoYMD(txt_dateto.Text);

                ds = new DataSet();
                obj_db = new Database();
                spParams = new SqlParameter[2];

                spParams[0] = obj_db.dbParameter("@FROM_DATE", txt_frm.Text, "DateTime", "In");
                spParams[1] = obj_db.dbParameter("@TO_DATE", txt_dateto.Text, "DateTime", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_ALL_EMPLOYEES_ATTENDANCE", spParams);

                // With no rows the viewer is left untouched, so an earlier report stays on screen.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ReportViewer1.ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local;
                    string Rpt_Name = System.Web.Hosting.HostingEnvironment.MapPath(ddl_att.SelectedValue);
                    ReportViewer1.LocalReport.ReportPath = Rpt_Name;

                    // "DataSet1", "frm" and "to" must match the names declared in the report
                    // definition.
                    ReportDataSource rpt_DS1 = new ReportDataSource("DataSet1", ds.Tables[0]);
                    ReportParameter[] rpt_params = new ReportParameter[2];
                    rpt_params[0] = new ReportParameter("frm", txt_frm.Text);
                    rpt_params[1] = new ReportParameter("to", txt_dateto.Text);

                    this.ReportViewer1.LocalReport.SetParameters(rpt_params);

                    // Clearing first keeps repeated runs from stacking data sources.
                    ReportViewer1.LocalReport.DataSources.Clear();

                    ReportViewer1.LocalReport.DataSources.Add(rpt_DS1);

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
            // The reverse conversion runs even when generate_report caught an error, because that
            // method does not rethrow.
            generate_report();
            txt_frm.Text = Global.YMDtoDMY(txt_frm.Text);
            txt_dateto.Text = Global.YMDtoDMY(txt_dateto.Text);
        }

    }

}
