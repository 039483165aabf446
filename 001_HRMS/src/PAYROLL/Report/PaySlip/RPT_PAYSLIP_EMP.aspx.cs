/*
 * Lets the signed-in employee pick one of their own payroll periods and view the payslip for it.
 * On the first load, the user's person and assignment ids are looked up from u_id and kept in
 * hidden fields. The period button loads the periods that have assignment actions for the user's
 * assignment. It stores the rows and column-to-control maps in session and opens the /Lov/lov.aspx
 * popup, naming those session keys in the query string. The run button then calls generate_report,
 * which sends the chosen period id and the assignment id to SP_RPT_EMPLOYEE_PAYSLIP and binds the
 * result to RPT_PAYSLIP.rdlc.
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
using Microsoft.Reporting.WebForms;
using System.Data.SqlClient;

namespace HRMS.PAYROLL.Report.PaySlip
{
    public partial class RPT_PAYSLIP_EMP : System.Web.UI.Page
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

            // This sets the HTML attribute rather than the ReadOnly property. ASP.NET keeps a
            // posted value for the attribute form, so text written into the box by client script
            // is still read on postback.
            txt_period_name.Attributes.Add("readonly", "readonly");

            if (!IsPostBack)
            {
                obj_db = new Database();

                int user_id;
                // If u_id is not numeric, TryParse leaves user_id at 0, and that 0 is the value
                // the query filters on.
                int.TryParse(Session["u_id"].ToString(), out user_id);
                string strSQL = "select P.PERSON_ID AS [ID] , FULL_NAME AS [NAME] ,A.ASSIGNMENT_ID  from PER_ALL_PEOPLE_VW P INNER JOIN PER_ALL_ASSIGNMENTS_VW A ON P.PERSON_ID = A.PERSON_ID inner join SMIM_UserProfile_ST st on st.PERSON_ID=A.PERSON_ID WHERE st.UserId=" + user_id;

                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(strSQL);
                // If the user maps to several assignments, only the first returned row is used.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    hid_person_id.Value = ds.Tables[0].Rows[0]["ID"].ToString();
                    hid_assignment_id.Value = ds.Tables[0].Rows[0]["ASSIGNMENT_ID"].ToString();
                }
            }
        }

        protected void btn_lov_period_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            int assignment_id;
            // The assignment id is queried again through Get_Assignment_Id. An empty result parses
            // to 0.
            int.TryParse(Get_Assignment_Id(), out assignment_id);
            // Column order matters for the maps below: PAYROLL_ID, ID, NAME, PAYROLL, START DATE,
            // END DATE. Style 121 cut to 10 characters gives the dates as yyyy-mm-dd.
            string strSQL = "select PAYROLL_ID,TIME_PERIOD_ID AS [ID], PERIOD_NAME AS [NAME] , (select PAYROLL_NAME from PAY_PAYROLLS WHERE PAYROLL_ID = T.PAYROLL_ID) PAYROLL , CONVERT(VARCHAR(10),START_DATE,121) AS [START DATE] , CONVERT(VARCHAR(10),END_DATE,121) AS [END DATE] from PER_TIME_PERIODS T WHERE TIME_PERIOD_ID IN (SELECT TIME_PERIOD_ID FROM PAY_PAYROLL_ACTIONS where PAYROLL_ACTION_ID in (select PAYROLL_ACTION_ID from PAY_ASSIGNMENT_ACTIONS where ASSIGNMENT_ID = " + assignment_id + ")) Order by TIME_PERIOD_ID DESC";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strSQL);

            // With no rows, nothing is written to session, but the popup is still opened below
            // with the same keys.
            if (ds.Tables[0].Rows.Count > 0)
            {

                Dictionary<string, int> dic1 = new Dictionary<string, int>();
                Dictionary<string, int> dic2 = new Dictionary<string, int>();


                // The numbers line up with the query's columns counted from 1: 1 PAYROLL_ID into
                // hid_payroll_id, 2 ID into hid_period_id, 3 NAME into the textbox, and 5 and 6
                // into the start and end date fields. Column 4, PAYROLL, has no target.
                dic1.Add(hid_payroll_id.ClientID, 1);
                dic1.Add(hid_period_id.ClientID, 2);
                dic1.Add(txt_period_name.ClientID, 3);
                dic1.Add(hid_period_start_date.ClientID, 5);
                dic1.Add(hid_period_end_date.ClientID, 6);


                dic2.Add("PAYROLL_ID", 1);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic1;
                Session["lov_rtn_hinfo"] = dic2;


            }

            string url = "/Lov/lov.aspx";
            string script = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Registering through ScriptManager against the button lets the window.open script run
            // after an asynchronous postback as well as a full one.
            ScriptManager.RegisterStartupScript(btn_lov_period, this.GetType(), "Print", script, true);

        }

        private void generate_report()
        {
            try
            {
                ds = new DataSet();
                obj_db = new Database();

                SqlParameter[] spParams = new SqlParameter[2];
                // The period id comes from the hidden field that the period selection fills. The
                // assignment id is looked up again from the session user.
                spParams[0] = obj_db.Parameter("@TIME_PERIOD_ID", hid_period_id.Value, "Int32", "In");
                spParams[1] = obj_db.Parameter("@ASSIGNMENT_ID", Get_Assignment_Id(), "Int32", "In");
                ds = obj_db.Local_GetDataSetSP("SP_RPT_EMPLOYEE_PAYSLIP", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ReportViewer1.ProcessingMode = ProcessingMode.Local;
                    string path = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/HR/RPT_PAYSLIP.rdlc");
                    ReportViewer1.LocalReport.ReportPath = path;

                    ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                    ReportParameter rp1 = new ReportParameter("orgname", "Quaretec Consulting Pvt Ltd");
                    // Month and year both come from the period start date. A start date in April
                    // gives the month name "April" and that date's four-digit year. An empty
                    // hidden field makes Convert.ToDateTime throw, which lands in the catch.
                    ReportParameter rp2 = new ReportParameter("month", Convert.ToDateTime(hid_period_start_date.Value).ToString("MMMM"));
                    ReportParameter rp3 = new ReportParameter("year", Convert.ToDateTime(hid_period_start_date.Value).Year.ToString());

                    // The names orgname, month and year must be parameters declared in
                    // RPT_PAYSLIP.rdlc. This call comes after ReportPath is set, so the parameters
                    // are checked against that definition.
                    ReportViewer1.LocalReport.SetParameters(new ReportParameter[] { rp1, rp2, rp3 });

                    ReportViewer1.LocalReport.DataSources.Clear();
                    ReportViewer1.LocalReport.DataSources.Add(rds);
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

        /// <summary>
        /// Returns the first ASSIGNMENT_ID linked to the session user through SMIM_UserProfile_ST,
        /// or an empty string when there is none. btn_lov_period_Click parses the result to an int;
        /// generate_report passes it as a string.
        /// </summary>
        private string Get_Assignment_Id()
        {
            Database user_db = new Database();
            int user_id;
            int.TryParse(Session["u_id"].ToString(), out user_id);
            string strSQL = "select A.ASSIGNMENT_ID from PER_ALL_PEOPLE_VW P INNER JOIN PER_ALL_ASSIGNMENTS_VW A ON P.PERSON_ID = A.PERSON_ID inner join SMIM_UserProfile_ST st on st.PERSON_ID=A.PERSON_ID WHERE st.UserId=" + user_id;
            DataSet user_ds = user_db.Local_GetDataSet(strSQL);
            if (user_ds.Tables[0].Rows.Count > 0)
            {
                return user_ds.Tables[0].Rows[0]["ASSIGNMENT_ID"].ToString();
            }
            return "";
        }
    }
}
