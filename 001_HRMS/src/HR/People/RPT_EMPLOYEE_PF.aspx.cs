/*
 * Renders the PF report into the rpt_pf viewer for the date range typed into txt_frm and
 * txt_dateto. Page_Load only sends sessions lacking s_id or u_id to the login page; the work
 * starts when btn_run is clicked. The click picks the per-person report when the query string
 * carries chk, and the all-rows report otherwise. Both report methods follow one path: rewrite the
 * date boxes with Global.DMYtoYMD, call a stored procedure, bind its first result table to a local
 * RDLC report, then put the boxes back with Global.YMDtoDMY.
 */
using Microsoft.Reporting.WebForms;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.HR.People
{
    public partial class RPT_EMPLOYEE_PF : System.Web.UI.Page
    {
        /// <summary>
        /// Scratch holders that each report method assigns afresh, so no value carries from one
        /// call to the next.
        /// </summary>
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

        private void generate_report()
        {
            // The typed text is kept so both boxes can be put back exactly as entered when no rows
            // come back or anything throws.
            string frmText = txt_frm.Text;
            string toText = txt_dateto.Text;
            try
            {
                txt_frm.Text = Global.DMYtoYMD(txt_frm.Text);
                txt_dateto.Text = Global.DMYtoYMD(txt_dateto.Text);

                // The end bound sent is one day past the entered to-date, formatted as yyyy-MM-dd,
                // so the last day of a month is sent as the first of the next. A to-date that
                // won't parse throws and is handled by the catch.
                DateTime dt = DateTime.Parse(txt_dateto.Text);
                DateTime dt2 = dt.AddDays(int.Parse("1"));

                ds = new System.Data.DataSet();
                obj_db = new Database();
                spParams = new System.Data.SqlClient.SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@DATE_FROM", txt_frm.Text, "DateTime", "In");
                spParams[1] = obj_db.dbParameter("@DATE_TO", dt2.ToString("yyyy-MM-dd"), "DateTime", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_PF_VALUES", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_pf.ProcessingMode = ProcessingMode.Local;
                    // The report path is set before SetParameters, because "frm" and "to" are
                    // checked against this report definition.
                    string reportPath = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/pf_detail_report.rdlc");
                    rpt_pf.LocalReport.ReportPath = reportPath;

                    ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                    ReportParameter[] ReportParam = new ReportParameter[2];
                    // The parameters get the converted text here, because the boxes are only
                    // turned back after the data source is added.
                    ReportParam[0] = new ReportParameter("frm", txt_frm.Text);
                    ReportParam[1] = new ReportParameter("to", txt_dateto.Text);

                    
                    rpt_pf.LocalReport.SetParameters(ReportParam);
                    // Clearing first leaves exactly one source named DataSet1 on the local report.
                    rpt_pf.LocalReport.DataSources.Clear();
                    rpt_pf.LocalReport.DataSources.Add(rds);
                    divMessage.Visible = false;

                    txt_frm.Text = Global.YMDtoDMY(txt_frm.Text);
                    txt_dateto.Text = Global.YMDtoDMY(txt_dateto.Text);
                }
                else
                {
                    txt_frm.Text = frmText;
                    txt_dateto.Text = toText;
                    divMessage.Visible = true;
                    lblMessage.Text = "No Data Found..";
                }
            }
            catch (Exception ex)
            {
                txt_frm.Text = frmText;
                txt_dateto.Text = toText;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Follows the same flow as generate_report, but filters by Session["person_id"] and
        /// renders RPT_EmpPF.rdlc. A missing person_id makes ToString throw, and the catch reports
        /// this as an application error.
        /// </summary>
        private void generate_PF_report()
        {
            string frmText = txt_frm.Text;
            string toText = txt_dateto.Text;
            try
            {
                txt_frm.Text = Global.DMYtoYMD(txt_frm.Text);
                txt_dateto.Text = Global.DMYtoYMD(txt_dateto.Text);

                DateTime dt = DateTime.Parse(txt_dateto.Text);
                DateTime dt2 = dt.AddDays(int.Parse("1"));

                ds = new System.Data.DataSet();
                obj_db = new Database();
                spParams = new System.Data.SqlClient.SqlParameter[3];
                spParams[0] = obj_db.dbParameter("@DATE_FROM", txt_frm.Text, "DateTime", "In");
                spParams[1] = obj_db.dbParameter("@DATE_TO", dt2.ToString("yyyy-MM-dd"), "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@PERSON_ID", Session["person_id"].ToString(), "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_EMPLOYEE_PF_VALUES", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The boxes are turned back before the report parameters are built, so "frm"
                    // and "to" receive the display form rather than the converted one.
                    txt_frm.Text = Global.YMDtoDMY(txt_frm.Text);
                    txt_dateto.Text = Global.YMDtoDMY(txt_dateto.Text);
                    rpt_pf.ProcessingMode = ProcessingMode.Local;
                    string reportPath = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/HR/RPT_EmpPF.rdlc");
                    rpt_pf.LocalReport.ReportPath = reportPath;

                    ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                    ReportParameter[] ReportParam = new ReportParameter[2];
                    ReportParam[0] = new ReportParameter("frm", txt_frm.Text);
                    ReportParam[1] = new ReportParameter("to", txt_dateto.Text);

                    this.rpt_pf.LocalReport.SetParameters(ReportParam);

                    rpt_pf.LocalReport.DataSources.Clear();
                    rpt_pf.LocalReport.DataSources.Add(rds);
                    divMessage.Visible = false;


                }
                else
                {
                    txt_frm.Text = frmText;
                    txt_dateto.Text = toText;
                    divMessage.Visible = true;
                    lblMessage.Text = "No Data Found..";
                }
            }
            catch (Exception ex)
            {
                txt_frm.Text = frmText;
                txt_dateto.Text = toText;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        protected void btn_run_Click(object sender, EventArgs e)
        {
            // Any value of chk, even an empty one, selects the per-person report; only its absence
            // runs the all-rows report.
            if (Request.QueryString["chk"] != null)
            {
                generate_PF_report();
            }
            else
            {
                generate_report();
            }
        }
    }
}
