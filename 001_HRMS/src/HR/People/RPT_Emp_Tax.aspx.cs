/*
 * Renders the tax report into rpt_tax for the date range in txt_frm and txt_dateto, after the
 * login check in Page_Load. btn_run calls generate_report, which rewrites the boxes with
 * Global.DMYtoYMD and runs SP_RPT_EMP_TAX. It passes a start date and an end date one day past the
 * entered to-date, then binds the first result table to RPT_EMP_Tax.rdlc. The click handler then
 * passes both boxes through Global.YMDtoDMY.
 */
using Microsoft.Reporting.WebForms;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.HR.People
{
    public partial class RPT_Emp_Tax : System.Web.UI.Page
    {
        Database obj_db;
        System.Data.SqlClient.SqlParameter[] spParams;
        System.Data.DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }

        /// <summary>
        /// The entered text is not saved here. Putting the boxes back is left to btn_run_Click,
        /// which applies YMDtoDMY after every outcome, including no data and a caught exception.
        /// </summary>
        private void generate_report()
        {
            try
            {
                txt_frm.Text = Global.DMYtoYMD(txt_frm.Text);
                txt_dateto.Text = Global.DMYtoYMD(txt_dateto.Text);

                DateTime dt = DateTime.Parse(txt_dateto.Text);
                DateTime dt2 = dt.AddDays(int.Parse("1"));

                ds = new System.Data.DataSet();
                obj_db = new Database();
                spParams = new System.Data.SqlClient.SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@StartDATE", txt_frm.Text, "DateTime", "In");
                // The to-date is parsed, one day is added, and the result is sent as yyyy-MM-dd,
                // so the last day of a month goes out as the first of the next.
                spParams[1] = obj_db.dbParameter("@EndDate", dt2.ToString("yyyy-MM-dd"), "DateTime", "In");

                    ds = obj_db.Local_GetDataSetSP("SP_RPT_EMP_TAX", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_tax.ProcessingMode = ProcessingMode.Local;
                    string reportPath = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/HR/RPT_EMP_Tax.rdlc");
                    rpt_tax.LocalReport.ReportPath = reportPath;

                    ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                    ReportParameter[] ReportParam = new ReportParameter[2];
                    // The report parameters carry the converted text, because the boxes are only
                    // turned back after this method returns.
                    ReportParam[0] = new ReportParameter("frm", txt_frm.Text);
                    ReportParam[1] = new ReportParameter("to", txt_dateto.Text);


                    rpt_tax.LocalReport.SetParameters(ReportParam);
                    rpt_tax.LocalReport.DataSources.Clear();
                    rpt_tax.LocalReport.DataSources.Add(rds);

                    divMessage.Visible = false;
                   

                }
                else
                {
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

        void GetAll()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();

            ds = obj_db.Local_GetDataSet("SELECT distinct  DBO.FN_GET_EMPLOYEE_ID(A.ASSIGNMENT_ID) AS [EMPLOYEE_ID],DBO.FN_GET_EMPLOYEE_NAME(A.ASSIGNMENT_ID) AS [EMPLOYEE] FROM       PER_ALL_PEOPLE P INNER JOIN PER_ALL_ASSIGNMENTS AS A ON A.PERSON_ID=P.PERSON_ID where P.EFFECTIVE_START_DATE between convert(varchar(10),'" + txt_frm.Text.Replace("'", "''") + "',121) and ISNULL(convert(varchar(10),'" + txt_dateto.Text.Replace("'", "''") + "',121),GETDATE())");

            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds.Tables[0];
                grd.DataBind();
            }
        }

        protected void btn_run_Click(object sender, EventArgs e)
        {
            generate_report();

            txt_frm.Text = Global.YMDtoDMY(txt_frm.Text);
            txt_dateto.Text = Global.YMDtoDMY(txt_dateto.Text);
        }
    }
}
