/*
 * Renders the signed-in employee's dashboard: a month-wise attendance chart, a provident-fund
 * chart, an attendance grid and a list of colleagues in the same organization. Page_Load rejects
 * requests without the s_id and u_id session keys. On first load it calls get_Attendance_ID before
 * anything else, because the attendance chart and grid read the Session["attendance_id"] value it
 * stores. Person lookups use Session["person_id"]. The chart builders write Chart.js script into
 * Literals the same way as the admin dashboard, and two LinkButton handlers redraw one chart with
 * the type named in the button's CommandName.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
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
    public partial class EmployeeDashboard : System.Web.UI.Page
    {
 
        /// <summary>
        /// Shared scratch objects; each method creates fresh instances before use.
        /// </summary>
        Database obj_db;
        DataSet ds;
        SqlParameter[] spParam;
        string attendance_id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // Must run first, since it stores the session value read by get_Att_EmpWise and
                // GetAttendance.
                get_Attendance_ID();
                get_Att_EmpWise("bar");
                get_EMP_PF("doughnut");
                GetAttendance();
                GetDeptMembers();
            }
        }
         
        /// <summary>
        /// Reads ATTRIBUTE1 from the person's assignment in effect today, treating a null end date
        /// as open-ended, and keeps it in session as the attendance id. If several assignments
        /// match, only the first row is used. If none match, the session key keeps whatever value
        /// it already had.
        /// </summary>
        private void get_Attendance_ID()
        {
            obj_db = new Database();          
            ds = new DataSet();           
            long person_id;
            // A missing or non-numeric person_id parses to 0, so the query then filters on
            // PERSON_ID=0.
            long.TryParse(Convert.ToString(Session["person_id"]), out person_id);
            ds = obj_db.Local_GetDataSet("select ATTRIBUTE1 from PER_ALL_ASSIGNMENTS as a where PERSON_ID="+person_id.ToString()+" and getdate() between a.effective_start_date and isnull(a.effective_end_Date,getdate())");
            if (ds.Tables[0].Rows.Count > 0)
            {
                Session["attendance_id"] = ds.Tables[0].Rows[0]["ATTRIBUTE1"].ToString();
            }
        }
        private void GetAttendance()
        {
            obj_db = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();
            // Uses the attendance id saved by get_Attendance_ID, falling back to an empty string
            // when the session has none, with Global.sysdate as the end of the range.
            spParam[0] = obj_db.dbParameter("@RESOURCE_ID", Session["attendance_id"]?.ToString() ?? "", "Int32", "In");
            spParam[1] = obj_db.dbParameter("@TO_DATE", Global.sysdate, "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_PRV_ATTENDANCE", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }

        /// <summary>
        /// Lists the other people whose current assignment is in the same organization as the
        /// viewer's current assignment. For each it returns the organization NAME and the full name
        /// and email from their person record effective today. The scalar subquery needs exactly
        /// one current assignment for the viewer: several make SQL Server raise an error, and none
        /// matches no organization.
        /// </summary>
        private void GetDeptMembers()
        {
            obj_db = new Database();
            ds = new DataSet();
            long person_id;
            long.TryParse(Convert.ToString(Session["person_id"]), out person_id);
            // The final a.person_id != condition leaves the viewer out of their own colleague
            // list.
            ds = obj_db.Local_GetDataSet("select (select FIRST_NAME+' '+LAST_NAME from PER_ALL_PEOPLE as p where p.PERSON_ID=a.PERSON_ID and GETDATE() between p.EFFECTIVE_START_DATE and ISNULL(p.EFFECTIVE_END_DATE,GETDATE())) as Employee,NAME, (select EMAIL_ADDRESS from PER_ALL_PEOPLE as p where p.PERSON_ID=a.PERSON_ID and GETDATE() between p.EFFECTIVE_START_DATE and ISNULL(p.EFFECTIVE_END_DATE,GETDATE())) as Email from HR_ORGANIZATION_UNITS as o inner join PER_ALL_ASSIGNMENTS as a on a.ORGANIZATION_ID = o.ORGANIZATION_ID where o.ORGANIZATION_ID = (select ORGANIZATION_ID from PER_ALL_ASSIGNMENTS as s where PERSON_ID = " + person_id.ToString() + " and GETDATE() between s.EFFECTIVE_START_DATE and ISNULL(s.EFFECTIVE_END_DATE, GETDATE())) and GETDATE() between a.EFFECTIVE_START_DATE and ISNULL(a.EFFECTIVE_END_DATE, GETDATE()) and a.person_id !="+person_id.ToString()+"");
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        /// <summary>
        /// Month-wise attendance chart: Month labels and Present counts for the year of
        /// Global.GetSysDate(), drawn on CanvasEmpatt. There is no else branch, so with no rows
        /// div_empatt keeps the visibility it already had.
        /// </summary>
        private void get_Att_EmpWise(string chart_type)
        {
            obj_db = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();
            spParam[0] = obj_db.dbParameter("@YEAR", Global.GetSysDate(), "DateTime", "In");
            // A null or empty attendance id becomes "0", so the procedure always receives a value;
            // a stored "57" is passed as "57".
            spParam[1] = obj_db.dbParameter("@RESOURCE_ID", (((Session["attendance_id"]?.ToString() ?? "")=="")? "0" : Session["attendance_id"]?.ToString() ?? ""), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_EMPLOYEE_ATT_COUNT_MW", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                div_empatt.Visible = true;
                string scipt1 = "";
                scipt1 = "<script>";
                scipt1 = scipt1 + "new Chart(document.getElementById('CanvasEmpatt'), {type: '" + chart_type + "', data:{labels: [";
                string vallist1;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    scipt1 = scipt1 + "'" + ds.Tables[0].Rows[i]["Month"].ToString() + "',";
                    
                }
                scipt1 = scipt1 + "],datasets: [{ data: [";
                vallist1 = "";
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    vallist1 = vallist1 + ds.Tables[0].Rows[i]["Present"].ToString() + ",";
                }

                scipt1 = scipt1 + vallist1;
                // pointBackgroundColor only matters for chart types that draw points, such as
                // line.
                scipt1 = scipt1 + "],label:'Present Days',backgroundColor:['rgba(87,199,212)','rgb(255,215,0)','rgb(48, 144, 199)','rgba(98, 168, 234)','rgba(255,206,86,0.6)','rgba(75,192,192,0.6)','rgba(255,159,64,0.6)','rgba(255,99,132,0.6)'],pointBackgroundColor: 'rgb(54, 162, 235)'}";
                scipt1 = scipt1 + "]},options: {responsive: true, title: { display: true,text:'Month Wise Attendance'}}";
                scipt1 = scipt1 + "});";
                scipt1 = scipt1 + "</script>";
                LtEmpAtt.Text = scipt1;
                
            }
            
        }


        /// <summary>
        /// Provident-fund chart: MONTH labels and EMPLOYEE_VALUE amounts for the current person,
        /// drawn on CanvasEmpPF with up to eleven colors applied by index.
        /// </summary>
        private void get_EMP_PF(string chart_type)
        {
            obj_db = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();
            spParam[0] = obj_db.dbParameter("@YEAR", Global.GetSysDate(), "DateTime", "In");
            // person_id is passed as a string, empty when the session has none.
            spParam[1] = obj_db.dbParameter("@PERSON_ID", Session["person_id"]?.ToString() ?? "", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_CHART_EMPLOYEE_PF", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                div_empatt.Visible = true;
                string scipt1 = "";
                scipt1 = "<script>";
                scipt1 = scipt1 + "new Chart(document.getElementById('CanvasEmpPF'), {type: '" + chart_type + "', data:{labels: [";
                string vallist1;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    scipt1 = scipt1 + "'" + ds.Tables[0].Rows[i]["MONTH"].ToString() + "',";

                }
                scipt1 = scipt1 + "],datasets: [{ data: [";
                vallist1 = "";
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    vallist1 = vallist1 + ds.Tables[0].Rows[i]["EMPLOYEE_VALUE"].ToString() + ",";
                }

                scipt1 = scipt1 + vallist1;
                scipt1 = scipt1 + "],label:'Values',backgroundColor:['rgba(87,199,212)','rgb(255,215,0)','rgb(48, 144, 199)','rgba(98, 168, 234)','rgba(255,206,86,0.6)','rgba(75,192,192,0.6)','rgba(255,159,64,0.6)','rgba(255,99,132,0.6)','rgb(188,143,143)','rgb(222,184,135)','rgb(240,128,128)']}";
                scipt1 = scipt1 + "]},options: { title: { display: true,text:'Provident Fund'}}";
                scipt1 = scipt1 + "});";
                scipt1 = scipt1 + "</script>";
                LitPF.Text = scipt1;

            }
        }

        /// <summary>
        /// Redraws the attendance chart using the clicked button's CommandName as the type. The PF
        /// handler below does the same for get_EMP_PF.
        /// </summary>
        protected void lnk_chart_Click(object sender, EventArgs e)
        {

            var lnk = (LinkButton)sender;
            get_Att_EmpWise(lnk.CommandName);

        }
               
        protected void lnk_chart_pf_Click(object sender, EventArgs e)
        {

            var lnk = (LinkButton)sender;
            get_EMP_PF(lnk.CommandName);

        }
    }
}
