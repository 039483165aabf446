/*
 * Builds a leave-status report for the signed-in person from two filter lists. On first load it
 * fills a status list with that person's distinct statuses and a leave-type list with all absence
 * types. The button then calls a stored procedure with the person id and the two filters, and
 * binds the first result table to a local RDLC report in the ReportViewer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Hosting;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Microsoft.Reporting;
using Microsoft.Reporting.WebForms;

namespace HRMS.ESS
{
    public partial class RPT_leave_status : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        /// <summary>
        /// Shared by the binding methods and generate_report, and each call replaces it.
        /// </summary>
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // to check session is valid or invalid

            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                // Ends the request for callers without a session, so the binding below never runs
                // for them.
                Response.Redirect("/Login1.aspx");
            }
               
            // Binding only on the first load keeps the user's filter choices across the report
            // postback.
            if (!(IsPostBack))
            {
                this.bind_leave_type();
                this.bind_status();
            }
        }
        /// <summary>
        /// 
        /// @Method             generate_report()  
        /// @Created            25-03-2015
        /// @Returns            NIL
        /// @Param1             NIL
        /// @Description        to generate local_report
        /// </summary>
        private void generate_report()
        {
            try
            {
                ds = new DataSet();
                obj_db = new Database();
                spParams = new SqlParameter[3];
                // The person id is read from the session, not from a control, so the report covers
                // only the signed-in person.
                spParams[0] = obj_db.Parameter("@user_id", Session["person_id"].ToString(), "String", "In");
                // The placeholder item has value "", which is replaced by "%" here. The same
                // happens when the list is empty, because SelectedValue is then "".
                spParams[1] = obj_db.dbParameter("@status", ddl_status.SelectedValue == "" ? "%" : ddl_status.SelectedValue, "String", "In");
                spParams[2] = obj_db.dbParameter("@leave_type", ddl_leave_type.SelectedValue == "" ? "%" : ddl_leave_type.SelectedValue, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_RPT_LEAVE_STATUS", spParams);
                // When no rows come back, the viewer is left as it was and no message is shown.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ReportViewer1.ProcessingMode = ProcessingMode.Local;
                    string rpath = HostingEnvironment.MapPath("~/Report/Leave/RPT_leave_status.rdlc");
                    ReportViewer1.LocalReport.ReportPath = rpath;
                    // The name "DataSet1" must match the dataset name defined inside the RDLC
                    // file, or the report cannot find its data.
                    ReportDataSource datasource = new ReportDataSource("DataSet1", ds.Tables[0]);
                    // Clearing first keeps a repeated click from stacking a second data source
                    // onto the report.
                    ReportViewer1.LocalReport.DataSources.Clear();
                    ReportViewer1.LocalReport.DataSources.Add(datasource);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// 
        /// @Method               bind_status()  
        /// @Created            10-03-2015
        /// @Returns            NIL
        /// @Param1             NIL
        /// @Description        To Bind status from PER_ABSENCE_ATTENDANCES
        /// </summary>
        private void bind_status()
        {
            obj_db = new Database();
            // The person id from the session is joined straight into the SQL text, so it must be
            // numeric for the query to parse.
            ds = obj_db.Local_GetDataSet("select distinct status from PER_ABSENCE_ATTENDANCES where PERSON_ID="+Session["person_id"].ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the text field is set, so each item's value equals its status text. That
                // text is what generate_report sends as @status.
                ddl_status.DataTextField = "status";
                ddl_status.DataSource = ds.Tables[0];
                ddl_status.DataBind();
                ListItem ls2 = new ListItem("---- Select ----", "");
                ddl_status.Items.Insert(0, ls2);
            }
        }
        /// <summary>
        /// 
        /// @Method               bind_leave_type()  
        /// @Created            10-03-2015
        /// @Returns            NIL
        /// @Param1             NIL
        /// @Description        To Bind leave type from PER_ABS_ATTENDANCE_TYPES
        /// </summary>
        private void bind_leave_type()
        {
            obj_db = new Database();
            // Item values are type ids and texts are type names. The placeholder added below, with
            // value "", stands for all types.
            ds = obj_db.Local_GetDataSet("select ABSENCE_ATTENDANCE_TYPE_ID as id ,NAME as [desc] from PER_ABS_ATTENDANCE_TYPES");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_leave_type.DataValueField = "id";
                ddl_leave_type.DataTextField = "desc";
                ddl_leave_type.DataSource = ds.Tables[0];
                ddl_leave_type.DataBind();
                ListItem ls3 = new ListItem("---- Select ----", "");
                ddl_leave_type.Items.Insert(0, ls3);
            }
        }
        protected void btn_Click(object sender, EventArgs e)
        {
            // Every click rebuilds the report from the current filter selections.
            this.generate_report();
        }

    }
}
