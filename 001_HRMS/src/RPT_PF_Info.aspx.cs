/*
 * Report page. Clicking Run sends the day-month-year range from the two date boxes to
 * SP_GET_PF_DETAIL_INFO and shows the rows in a locally processed ReportViewer using an RDLC file.
 * When no rows come back, a "No Data Found.." message is shown instead. Visitors without both
 * session ids are sent to the login page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.Reporting.WebForms;
using System.Data.SqlClient;

namespace HRMS
{
public partial class RPT_PF_Info : System.Web.UI.Page
{
    #region Variable & Objects
    Database obj_db;
    SqlParameter[] spParams;
    DataSet ds;
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if(Session["s_id"] == null || Session["u_id"] == null)
        {
            Response.Redirect("/Login1.aspx");
        }
    }

    /// <summary>
    /// The dates are converted to year-month-day into local variables, so the date boxes keep the
    /// day-month-year text for the next run.
    /// </summary>
    private void generate_report()
    {
        try
        {
            string frmYMD = Global.DMYtoYMD(txt_frm.Text);
            string toYMD = Global.DMYtoYMD(txt_dateto.Text);

            ds = new DataSet();
            obj_db = new Database();
            spParams = new SqlParameter[2];

            spParams[0] = obj_db.dbParameter("@START_DATE", frmYMD, "DateTime", "In");
            spParams[1] = obj_db.dbParameter("@END_DATE", toYMD, "DateTime", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GET_PF_DETAIL_INFO", spParams);

            // Reading Tables[0] throws if the procedure returns no table; the catch shows the
            // error.
            if (ds.Tables[0].Rows.Count > 0)
            {
                rpt_pf.ProcessingMode = ProcessingMode.Local;
                string path = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/PF/RPT_PF_Detail.rdlc");
                rpt_pf.LocalReport.ReportPath = path;
                // "DataSet1" must match the dataset name inside the RDLC file, or the report
                // cannot find its data.
                ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                // Clearing first keeps repeated runs from stacking data sources on the viewer.
                rpt_pf.LocalReport.DataSources.Clear();
                rpt_pf.LocalReport.DataSources.Add(rds);                
                divMessage.Visible = false;
            }
            else
            {
                divMessage.Visible = true;
                lblMessage.Text = "No Data Found..";
            }

        }
        catch(System.Exception ae)
        {
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application Error :" + ae.Message;
        }
    }
    protected void btn_run_Click(object sender, EventArgs e)
    {
        generate_report();
    }
}
}
