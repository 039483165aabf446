/*
 * Runs the employee tax report for the signed-in person over a date range. btn_run_Click calls
 * generate_report, which converts both dates with Global.DMYtoYMD and sends SP_GET_EMPLOYEE_TAX
 * the day after the entered end date. It then loads EmpTaxRpt.rdlc into the local ReportViewer
 * with the rows. The entered dates, not the shifted one, become the report's frm and to
 * parameters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;

namespace HRMS
{
    public partial class RPT_EmpTax : System.Web.UI.Page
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
                string frmYMD = Global.DMYtoYMD(txt_frm.Text);
                string toYMD = Global.DMYtoYMD(txt_dateto.Text);
                DateTime dt;
                // DateTime.Parse uses the server culture, so the converted string must be in a
                // form that culture accepts.
                dt = DateTime.Parse(toYMD);
                int i = int.Parse("1");
                // The day after the entered end is sent; for example, an end of day N is passed as
                // day N+1 in yyyy-MM-dd form.
                DateTime dt1 = dt.AddDays(i);
                ds = new DataSet();
                obj_db = new Database();
                spParams = new SqlParameter[3];
                // Session["person_id"] must be set; if it is missing, ToString throws and the
                // catch below shows the error.
                spParams[0] = obj_db.dbParameter("@PERSON_ID", Session["person_id"].ToString(), "String", "In");
                spParams[1] = obj_db.dbParameter("@FROM_DATE", frmYMD, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@TO_DATE", dt1.ToString("yyyy-MM-dd"), "DateTime", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_EMPLOYEE_TAX", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_tax.ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local;
                    string Path = Server.MapPath("~/Report/Employee Tax Report/EmpTaxRpt.rdlc");
                    rpt_tax.LocalReport.ReportPath = Path;
                    // "DataSet1" must match the dataset name defined in the rdlc, or the report
                    // cannot find its rows.
                    Microsoft.Reporting.WebForms.ReportDataSource RDS = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", ds.Tables[0]);
                    // The text boxes are rewritten from the converted values, and those strings
                    // become the frm and to parameters, so the report shows the entered end date.
                    txt_frm.Text = Global.YMDtoDMY(frmYMD);
                    txt_dateto.Text = Global.YMDtoDMY(toYMD);
                    Microsoft.Reporting.WebForms.ReportParameter[] Parameters = new Microsoft.Reporting.WebForms.ReportParameter[2];
                    Parameters[0] = new Microsoft.Reporting.WebForms.ReportParameter("frm", txt_frm.Text);
                    Parameters[1] = new Microsoft.Reporting.WebForms.ReportParameter("to", txt_dateto.Text);
                    rpt_tax.LocalReport.SetParameters(Parameters);
                    // Clearing before adding keeps a rerun from leaving two sources on the report.
                    rpt_tax.LocalReport.DataSources.Clear();
                    rpt_tax.LocalReport.DataSources.Add(RDS);
                    divMessage.Visible = false;
                }
                else
                {
                    // With no rows, the viewer keeps its previous report and only the message is
                    // shown.
                    divMessage.Visible = true;
                    lblMessage.Text = "No Data Found..";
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
