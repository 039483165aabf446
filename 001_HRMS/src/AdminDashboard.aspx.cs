/*
 * Builds an admin dashboard of five Chart.js charts and an attendance grid, all fed by stored
 * procedures dated with Global.GetSysDate(). Page_Load turns away requests that lack the s_id or
 * u_id session keys. On the first request it draws every chart with a default type and binds the
 * grid. Each chart builder runs one procedure, writes a script block into its Literal that draws
 * on a fixed canvas id, and shows or hides the surrounding div depending on whether rows came
 * back. The LinkButton handlers rerun one builder on postback, using the clicked button's
 * CommandName as the chart type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.DynamicData;
using System.Web.Security;
using System.Net.Mail;

namespace HRMS
{
    public partial class AdminDashboard : System.Web.UI.Page
    {
 
        /// <summary>
        /// Shared scratch state. Every data method replaces all three with fresh objects before
        /// using them, so nothing carries over from one method to the next and nothing reads them
        /// between calls.
        /// </summary>
        Database obj_db;
        DataSet ds;
        SqlParameter[] spParam;
 
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be present. Response.Redirect ends the response by default,
            // so a request without them never reaches the chart or grid code below.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Charts and the grid are built only on the first request. On a postback, only the
            // handler of the clicked LinkButton rebuilds its own chart.
            if (!IsPostBack)
            {
                get_chart_data_gender("pie");
                get_chart_data_EmpDeptWise("pie");
                get_chart_data_EmpLoctWise("doughnut");
                get_PayrollSummartPayrollWise("bar");
                get_PayrollSummartOrgWise("horizontalBar");
                GetAttendance();
            }
        }
        #region Get Today Employee List
        /// <summary>
        /// All five handlers follow this pattern. The clicked LinkButton's CommandName is passed
        /// through unchanged as the Chart.js type, so each button's CommandName in the markup must
        /// be a type name such as pie, bar, line or polarArea.
        /// </summary>
        protected void lnk_chart_Click(object sender, EventArgs e)
        {
             
            // The cast assumes the handler is wired only to LinkButtons; any other sender throws
            // InvalidCastException.
            var lnk = (LinkButton)sender;
            get_chart_data_EmpDeptWise(lnk.CommandName);           
           
        }
        protected void lnk_chart_gndr_Click(object sender, EventArgs e)
        {

            var lnk = (LinkButton)sender;
            get_chart_data_gender(lnk.CommandName);

        }
        protected void lnk_chart_pay_summary_Click(object sender, EventArgs e)
        {

            var lnk = (LinkButton)sender;
            get_PayrollSummartOrgWise(lnk.CommandName);

        }
        protected void lnk_chart_LocWise_headcount_Click(object sender, EventArgs e)
        {

            var lnk = (LinkButton)sender;
            get_chart_data_EmpLoctWise(lnk.CommandName);

        }

        protected void lnk_chart_payroll_Click(object sender, EventArgs e)
        {

            var lnk = (LinkButton)sender;
            get_PayrollSummartPayrollWise(lnk.CommandName);

        }
        /// <summary>
        /// Binds the attendance grid from SP_GET_ALL_EMPLOYEES_ATTENDANCE.
        /// </summary>
        private void GetAttendance()
        {
            obj_db = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();
            // Both bounds are set from Global.GetSysDate(), so the procedure gets a range whose
            // two ends are the same value.
            spParam[0] = obj_db.dbParameter("@FROM_DATE", Global.GetSysDate(), "DateTime", "In");
            spParam[1] = obj_db.dbParameter("@TO_DATE", Global.GetSysDate(), "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_ALL_EMPLOYEES_ATTENDANCE", spParam);
            // Tables[0] is read without checking the table count, so the procedure must always
            // return at least one result set. With zero rows the grid is never bound and shows no
            // rows.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }
        #endregion
        #region Chart
        /// <summary>
        /// Draws the gender head-count chart. Labels come from GENDER and values from count_, one
        /// entry per row in result order, so label i always pairs with value i. The labels array is
        /// written in full before the data array starts, which is why the rows are walked twice.
        /// </summary>
        private void get_chart_data_gender(string chart_type)
        {

            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            spParam[0] = obj_db.dbParameter("@date", Global.GetSysDate(), "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_HEADCOUNT_GENDER_WISE_FOR_CHART", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                div_gen.Visible = true;
                string scipt1 = "";
                scipt1 = "<script>";
                // The canvas id must match a canvas element in the page markup. chart_type becomes
                // the quoted type string of the Chart.js config.
                scipt1 = scipt1 + "new Chart(document.getElementById('myCanvas'), {type: '" + chart_type + "', data:{labels: [";
                string vallist1;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Labels are JavaScript-string-encoded so that a quote or backslash in the
                    // data cannot end the quoted literal early.
                    scipt1 = scipt1 + "'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["GENDER"].ToString()) + "',";
                    
                } 
                scipt1 = scipt1 + "],datasets: [{ data: [";
                vallist1 = "";
                // Values are written unquoted, so count_ must print as a plain number. Every item
                // gets a trailing comma: for rows (Male, 12) and (Female, 9) the output is labels
                // ['Male','Female',] and data [12,9,], which JavaScript reads as two-element
                // arrays.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    vallist1 = vallist1 + ds.Tables[0].Rows[i]["count_"].ToString() + ",";
                }               
                    
                scipt1 = scipt1 + vallist1;                
                // Only two background colors are listed, applied by index to the first and second
                // row.
                scipt1 = scipt1 + "],label:'Gender Wise Head Count',backgroundColor:['rgba(218,165,32)','rgba(48, 144, 199)']}";
                scipt1 = scipt1 + "]},options: { title: { display: true,text:'Gender Wise Head Count'}}";
                scipt1 = scipt1 + "});";
                scipt1 = scipt1 + "</script>";
                // Assigning Text replaces any earlier script, so a redraw on postback leaves a
                // single Chart constructor for this canvas.
                ltChart.Text = scipt1;
                return;
            }
            else
            {
                // With no rows the whole chart block is hidden, so the page never shows an empty
                // canvas.
                div_gen.Visible = false;
            }
           
        }

        /// <summary>
        /// Department head-count chart, built the same way as the gender chart. NAME supplies the
        /// labels and Position supplies the numeric values, drawn on CanvasEmpDept; on first load
        /// it is a pie.
        /// </summary>
        private void get_chart_data_EmpDeptWise(string chart_type)
        {

            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            spParam[0] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_HEADCOUNT_SUMMARY_DEPT_WISE", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                div_emdDept.Visible = true;
                string scipt1 = "";
                scipt1 = "<script>";
                scipt1 = scipt1 + "new Chart(document.getElementById('CanvasEmpDept'), {type: '" + chart_type + "', data:{labels: [";
                string vallist1;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    scipt1 = scipt1 + "'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["NAME"].ToString()) + "',";

                }
                scipt1 = scipt1 + "],datasets: [{ data: [";
                vallist1 = "";
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Position is written unquoted and must therefore be numeric for the data
                    // array to parse.
                    vallist1 = vallist1 + ds.Tables[0].Rows[i]["Position"].ToString() + ",";
                }

                scipt1 = scipt1 + vallist1;
                // The eight colors are applied by index, so departments past the eighth row get no
                // color from this list.
                scipt1 = scipt1 + "],label:'Gender Wise Head Count',backgroundColor:['rgba(87,199,212)','rgb(255,215,0)','rgb(48, 144, 199)','rgba(98, 168, 234)','rgba(255,206,86,0.6)','rgba(75,192,192,0.6)','rgba(255,159,64,0.6)','rgba(255,99,132,0.6)']}";
                scipt1 = scipt1 + "]},options: { title: { display: true,text:'Department Wise Head Count'}}";
                scipt1 = scipt1 + "});";
                scipt1 = scipt1 + "</script>";
                LtEmpDept.Text = scipt1;
                return;
            }
            else
            {
                div_emdDept.Visible = false;
            }
        }

        /// <summary>
        /// Location head-count chart. DESCRIPTION supplies the labels and Position the values,
        /// drawn on CanvasLoc; on first load it is a doughnut.
        /// </summary>
        private void get_chart_data_EmpLoctWise(string chart_type)
        {

            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            spParam[0] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_HEADCOUNT_SUMMARY_LOCATION_WISE", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Made visible only in this branch, so a redraw that returns rows brings back a
                // block an earlier empty result had hidden.
                div_loc.Visible = true;
                string scipt1 = "";
                scipt1 = "<script>";
                scipt1 = scipt1 + "new Chart(document.getElementById('CanvasLoc'), {type: '" + chart_type + "', data:{labels: [";
                string vallist1;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    scipt1 = scipt1 + "'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["DESCRIPTION"].ToString()) + "',";

                }
                scipt1 = scipt1 + "],datasets: [{ data: [";
                vallist1 = "";
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    vallist1 = vallist1 + ds.Tables[0].Rows[i]["Position"].ToString() + ",";
                }

                scipt1 = scipt1 + vallist1;
                scipt1 = scipt1 + "],label:'Gender Wise Head Count',backgroundColor:['rgba(87,199,212)','rgb(255,215,0)','rgb(48, 144, 199)','rgba(98, 168, 234)','rgba(255,206,86,0.6)','rgba(75,192,192,0.6)','rgba(255,159,64,0.6)','rgba(255,99,132,0.6)']}";
                scipt1 = scipt1 + "]},options: { title: { display: true,text:'Location Wise Head Count'}}";
                scipt1 = scipt1 + "});";
                scipt1 = scipt1 + "</script>";
                LtLoc.Text = scipt1;
                return;
            }
            else
            {
                div_loc.Visible = false;
            }
        }

        /// <summary>
        /// Payroll-wise summary chart. PAYROLL_NAME supplies the labels and VALUE the amounts,
        /// drawn on CanvasPayroll; on first load it is a bar chart.
        /// </summary>
        private void get_PayrollSummartPayrollWise(string chart_type)
        {

            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            // The date goes to the procedure as @DateFrom, the name
            // SP_PAYROLL_SUMMARY_PAYROLL_WISE expects.
            spParam[0] = obj_db.dbParameter("@DateFrom", Global.GetSysDate(), "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_PAYROLL_SUMMARY_PAYROLL_WISE", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                div_pay.Visible = true;
                string scipt1 = "";
                scipt1 = "<script>";
                scipt1 = scipt1 + "new Chart(document.getElementById('CanvasPayroll'), {type: '" + chart_type + "', data:{labels: [";
                string vallist1;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    scipt1 = scipt1 + "'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["PAYROLL_NAME"].ToString()) + "',";

                }
                scipt1 = scipt1 + "],datasets: [{ data: [";
                vallist1 = "";
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    vallist1 = vallist1 + ds.Tables[0].Rows[i]["VALUE"].ToString() + ",";
                }

                scipt1 = scipt1 + vallist1;
                // Seven colors are listed here, applied by index to the first seven payrolls.
                scipt1 = scipt1 + "],label:'Payroll Wise Summary',backgroundColor:['rgba(87,199,212)','rgb(255,215,0)','rgb(48, 144, 199)','rgba(255,206,86,0.6)','rgba(75,192,192,0.6)','rgba(255,159,64,0.6)','rgba(255,99,132,0.6)']}";
                scipt1 = scipt1 + "]},options: { title: { display: true,text:'Payroll Wise Summary'}}";
                scipt1 = scipt1 + "});";
                scipt1 = scipt1 + "</script>";
                LtPayroll.Text = scipt1;
                return;
            }
            else
            {
                div_pay.Visible = false;
            }
        }

        /// <summary>
        /// Organization-wise payroll chart. ORGANIZATION supplies the labels and VALUE the amounts,
        /// drawn on CanvasOrgPayroll; on first load it uses the horizontalBar type.
        /// </summary>
        private void get_PayrollSummartOrgWise(string chart_type)
        {

            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            spParam[0] = obj_db.dbParameter("@DateFrom", Global.GetSysDate(), "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_PAYROLL_SUMMARY_ORG_WISE", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                div_org_pay.Visible = true;
                string scipt1 = "";
                scipt1 = "<script>";
                scipt1 = scipt1 + "new Chart(document.getElementById('CanvasOrgPayroll'), {type: '" + chart_type + "', data:{labels: [";
                string vallist1;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    scipt1 = scipt1 + "'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["ORGANIZATION"].ToString()) + "',";

                }
                scipt1 = scipt1 + "],datasets: [{ data: [";
                vallist1 = "";
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Amounts are written unquoted and comma-terminated, as in the other builders,
                    // so VALUE must print as a plain number.
                    vallist1 = vallist1 + ds.Tables[0].Rows[i]["VALUE"].ToString() + ",";
                }

                scipt1 = scipt1 + vallist1;
                scipt1 = scipt1 + "],label:'Organization Wise Payroll Summary',backgroundColor:['rgba(87,199,212)','rgba(98, 168, 234)','rgb(255,215,0)','rgb(48, 144, 199)','rgba(255,206,86,0.6)','rgba(75,192,192,0.6)','rgba(255,159,64,0.6)','rgba(255,99,132,0.6)']}";
                scipt1 = scipt1 + "]},options: { title: { display: true,text:'Organization Wise Payroll Summary'}}";
                scipt1 = scipt1 + "});";
                scipt1 = scipt1 + "</script>";
                // Only this Literal changes, so redrawing this chart leaves the other charts'
                // script blocks alone.
                LtOrgPayroll.Text = scipt1;
                return;
            }
            else
            {
                div_org_pay.Visible = false;
            }
        }
        #endregion

    }
}
