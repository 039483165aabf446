/*
 * Produces a ledger report for one account over a date range. On first load the account drop-down
 * is filled from GL_CODE_COMBINATIONS, with a "--- Select ---" entry on top. The run button
 * converts the date boxes, calls SP_GET_LEDGER with both dates and the chosen account id, and
 * binds the first table to a local RDLC report. Blank dates fall back to the current time, an
 * empty result shows "No Data Found..", and any exception is shown as an application error.
 * btn_run_Click converts the boxes back afterward.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using System.Data;
using System.Data.SqlClient;
using System.Web.Hosting;

namespace HRMS
{
    public partial class RPT_ledger : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Page_Load runs before the click handler, so rebinding on a postback would replace
            // the items and lose the user's choice before Generate_Report reads it.
            if (!IsPostBack)
            {
                BindAccounts();
            }
        }
        #region DMS Object Declaration
        Database obj_db;
        SqlParameter[] spParams;
        System.Data.DataSet ds;
        #endregion
        private void BindAccounts()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();
            string sql = "select code_combination_id as id, DESCRIPTION as [desc] from GL_CODE_COMBINATIONS order by ACCOUNT_ID";
            ds = obj_db.Local_GetDataSet(sql);

            // With no rows the list is not bound, and the placeholder is not added either.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_acc.DataValueField = "id";
                ddl_acc.DataTextField = "desc";
                ddl_acc.DataSource = ds.Tables[0];
                ddl_acc.DataBind();
                // It is inserted after DataBind, which replaces the items, and its empty value
                // becomes the default selection.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_acc.Items.Insert(0, li);
            }
        }
        private void Generate_Report()
        {
            try
            {
                txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
                txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
                obj_db = new Database();
                spParams = new SqlParameter[3];
                ds = new DataSet();

                // A blank box becomes DateTime.Now.ToString() in the server's format; with both
                // boxes blank, start and end are the same moment.
                string sdate = txt_date_frm.Text == "" ? DateTime.Now.ToString() : txt_date_frm.Text;
                string edate = txt_date_to.Text == "" ? DateTime.Now.ToString() : txt_date_to.Text;

                spParams[0] = obj_db.dbParameter("@START_DATE", sdate, "DateTime", "In");
                spParams[1] = obj_db.dbParameter("@END_DATE", edate, "DateTime", "In");
                // The value is the code_combination_id bound in BindAccounts; the placeholder
                // sends an empty string.
                spParams[2] = obj_db.dbParameter("@CODE_COMBINATION_ID", ddl_acc.SelectedValue, "Int32", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_LEDGER", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    diverrorMessage.Visible = false;
                    rpt_ledger.Visible = true;
                    rpt_ledger.ProcessingMode = ProcessingMode.Local;
                    string path = HostingEnvironment.MapPath("~/Report/GL/RPT_legder.rdlc");
                    rpt_ledger.LocalReport.ReportPath = path;

                    ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                    // Dates go back to day-month-year here so the report headings show that form;
                    // btn_run_Click converts the text boxes themselves.
                    string frm = Global.YMDtoDMY(txt_date_frm.Text);
                    string to = Global.YMDtoDMY(txt_date_to.Text);
                    ReportParameter[] param = new ReportParameter[2];
                    param[0] = new ReportParameter("frm", frm);
                    param[1] = new ReportParameter("to", to);
                    rpt_ledger.LocalReport.SetParameters(param);

                    // Clearing first keeps exactly one "DataSet1" source when the report is run
                    // again.
                    rpt_ledger.LocalReport.DataSources.Clear();
                    rpt_ledger.LocalReport.DataSources.Add(rds);
                }
                else
                {
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "No Data Found..";
                    rpt_ledger.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // The viewer's visibility is left as it was, and because the exception stops here,
                // btn_run_Click still converts the dates back.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        protected void btn_run_Click(object sender, EventArgs e)
        {
            Generate_Report();
            // Undoes the conversion made at the top of Generate_Report, including when that method
            // failed.
            txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);
            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
        }
    }
}
