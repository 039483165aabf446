/*
 * Runs the loan report for the logged-in user's own person id over a date range the user types.
 * The date boxes are converted with Global.DMYtoYMD before the query and converted back with
 * Global.YMDtoDMY afterward, so the user sees the format they typed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class RPT_Loan_Userwise : System.Web.UI.Page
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
            if (!IsPostBack)
            {

            }
        }
        #region Methods

        private void Generate_Report()
        {
            // The boxes themselves are rewritten, so any caller must convert them back afterward,
            // as btn_run_Click does.
            txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
            obj_db = new Database();
            spParams = new SqlParameter[3];
            ds = new DataSet();

            spParams[0] = obj_db.dbParameter("@DateFrom", txt_date_frm.Text, "DateTime", "In");
            spParams[1] = obj_db.dbParameter("@DateTo", txt_date_to.Text, "DateTime", "In");
            // Unlike RPT_Loan, the person id comes from Session and is sent without '%' wrapping.
            // A session without person_id makes this ToString throw.
            spParams[2] = obj_db.dbParameter("@Person_ID", Session["person_id"].ToString(), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_RPT_LOAN", spParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                diverrorMessage.Visible = false;
                rpt_loan.Visible = true;
                rpt_loan.ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local;
                string path = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/Loan/RPT_Loan.rdlc");
                rpt_loan.LocalReport.ReportPath = path;
                Microsoft.Reporting.WebForms.ReportDataSource reportDataSource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", ds.Tables[0]);
                Microsoft.Reporting.WebForms.ReportParameter[] param = new Microsoft.Reporting.WebForms.ReportParameter[2];
                param[0] = new Microsoft.Reporting.WebForms.ReportParameter("from", txt_date_frm.Text);
                // An empty to-date appears on the report as today's date in yyyy-MM-dd form, while
                // the query itself still receives the empty text.
                param[1] = new Microsoft.Reporting.WebForms.ReportParameter("to", (txt_date_to.Text == "" ? DateTime.Now.ToString("yyyy-MM-dd") : txt_date_to.Text));
                // RPT_Loan.rdlc must define parameters named from and to, or SetParameters fails.
                rpt_loan.LocalReport.SetParameters(param);
                rpt_loan.LocalReport.DataSources.Clear();
                rpt_loan.LocalReport.DataSources.Add(reportDataSource);
            }
            else
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "No Data Found..";
                rpt_loan.Visible = false;
            }
            
        }

            
        

        #endregion


        #region Events
        
        protected void btn_run_Click(object sender, EventArgs e)
        {
            Generate_Report();
            // This runs after the report is built, since Generate_Report needs the converted
            // values in the boxes.
            txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);
            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
           }
        #endregion
    }
}
