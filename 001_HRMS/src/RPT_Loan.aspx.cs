/*
 * Runs a loan report for a date range and an employee picked from a popup list. The picker button
 * loads currently effective people into Session and writes a script that opens /Lov/lov.aspx,
 * which fills the hidden person id and the name box. The run button then calls the stored
 * procedure and binds the result to a local report viewer, or shows a no-data message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class RPT_Loan : System.Web.UI.Page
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
            obj_db = new Database();
            spParams = new SqlParameter[3];
            ds = new DataSet();

            spParams[0] = obj_db.dbParameter("@DateFrom", txt_date_frm.Text, "DateTime", "In");
            spParams[1] = obj_db.dbParameter("@DateTo", txt_date_to.Text, "DateTime", "In");
            // The person id is wrapped in '%' on both sides, so with no employee picked the value
            // sent is '%%'.
            spParams[2] = obj_db.dbParameter("@Person_ID", "%" + hid_per.Value + "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_RPT_LOAN", spParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                diverrorMessage.Visible = false;
                rpt_loan.Visible = true;
                rpt_loan.ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local;
                string path = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/Loan/Report1.rdlc");
                rpt_loan.LocalReport.ReportPath = path;
                // The data source name DataSet1 must match the dataset name defined in
                // Report1.rdlc.
                Microsoft.Reporting.WebForms.ReportDataSource reportDataSource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", ds.Tables[0]);

                // Clearing first keeps repeated runs from stacking data sources on the viewer.
                rpt_loan.LocalReport.DataSources.Clear();
                rpt_loan.LocalReport.DataSources.Add(reportDataSource);
            }
            else
            {
                rpt_loan.LocalReport.DataSources.Clear();
                rpt_loan.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "No Data Found..";
            }
        }

        #endregion

        #region Events

        protected void btn_lov_emp_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // A person is included when today falls between the start and end dates, with a
            // missing end date treated as today.
            string sql = "select distinct PERSON_ID,FULL_NAME from PER_ALL_PEOPLE where getdate() between EFFECTIVE_START_DATE and ISNULL(EFFECTIVE_END_DATE,getdate())";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_per.ClientID, 1);
                rtn_info.Add(txt_emp.ClientID, 2);
                Session["lov_ds"] = ds;
                // These session keys must match the ds and rinfo names in the popup URL below. On
                // zero rows only lov_ds is replaced, and lov_rtn_info keeps whatever an earlier
                // request stored.
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";

            // The script is written straight into the response ahead of the rendered page, so the
            // popup opens when this response loads.
            Response.Write("<script language=javascript>" + s + "</script>");

        }
        protected void btn_run_Click(object sender, EventArgs e)
        {
            Generate_Report();
        }
        #endregion
    }
}
