/*
 * Runs the expense report for a date range. The run button converts the two date boxes from
 * day-month-year to year-month-day, passes them as DateTime parameters to SP_GET_GL_EXPENSE, and
 * binds the first result table to a local RDLC report viewer. When no rows come back, the viewer
 * is hidden and "No Data Found.." is shown. Afterwards the boxes are converted back so the user
 * sees the format they typed.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


namespace HRMS.GL.RPT_Expense
{
    public partial class RPT_Expense : System.Web.UI.Page
    {

        Database obj_db;
        SqlParameter[] spParams;
        System.Data.DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }

        private void Generate_Report()
        {
            // The boxes themselves are rewritten here, and btn_run_Click converts them back after
            // this method returns. A caller that skips that step would leave them in
            // year-month-day form.
            txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
            obj_db = new Database();
            ds = new DataSet();

            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@DateFrom", txt_date_frm.Text, "DateTime", "In");
            spParams[1] = obj_db.dbParameter("@DateTo", txt_date_to.Text, "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_GL_EXPENSE", spParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                diverrorMessage.Visible = false;
                rpt_expense.Visible = true;
                rpt_expense.ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local;
                string path = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/GL/RPT_Expense.rdlc");
                rpt_expense.LocalReport.ReportPath = path;
                Microsoft.Reporting.WebForms.ReportDataSource source = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", ds.Tables[0]);
                string dateFrm = Global.YMDtoDMY(txt_date_frm.Text);
                string dateTo = Global.YMDtoDMY(txt_date_to.Text);
                Microsoft.Reporting.WebForms.ReportParameter[] p = new Microsoft.Reporting.WebForms.ReportParameter[2];
                p[0] = new Microsoft.Reporting.WebForms.ReportParameter("from", dateFrm);
                // An empty converted end date is replaced with today's date as yyyy-MM-dd for the
                // "to" parameter; "from" gets no such default.
                p[1] = new Microsoft.Reporting.WebForms.ReportParameter("to", (dateTo == "") ? System.DateTime.Now.ToString("yyyy-MM-dd") : dateTo);
                rpt_expense.LocalReport.SetParameters(p);

                // Clearing before adding keeps only this run's table bound under "DataSet1", the
                // name the RDLC dataset is matched by.
                rpt_expense.LocalReport.DataSources.Clear();
                rpt_expense.LocalReport.DataSources.Add(source);


            }
            else
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "No Data Found..";
                rpt_expense.Visible = false;
            }

        }

        protected void btn_run_Click(object sender, EventArgs e)
        {
            Generate_Report();
            txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);
            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
        }
    }
}
