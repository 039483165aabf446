/*
 * Builds an employee report page that people can only use after logging in, with cascading
 * drop-down filters feeding a local ReportViewer. On first load, business groups and jobs are
 * bound. Changing the business group rebinds departments, and changing the job rebinds positions.
 * The position list reads the current group, job and department selections. Clicking run passes
 * all four selections to a stored procedure and shows the result through an RDLC report, or shows
 * a message if there are no rows or an error.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Reporting.WebForms;
using System.Web.UI.DataVisualization.Charting;
using System.Web;
using System.Data.OleDb;

namespace HRMS
{
    public partial class Employee_report : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by every bind and report method, and replaced with a new instance at the start of
        /// each one, so no state carries between calls.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Both session keys must be present. Response.Redirect with only a URL ends the
            // response, so the binding below does not run for a visitor who is not logged in.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // Binds only on the first request, so selections made before a postback are not reset
            // by rebinding.
            if (!IsPostBack)
            {
                bind_business_group();
                bind_job();
            }
        }

        private void bind_business_group()
        {
            obj_db = new Database();
            ds = new DataSet();

            // The initial empty DataSet is discarded and replaced by the one returned here.
            ds = obj_db.Local_GetDataSet("select BUSINESS_GROUP_ID as id,BUSINESS_GROUP_NAME as [desc] from HR_BUSINESS_GROUP");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_busines_g.DataValueField = "id";
                ddl_busines_g.DataTextField = "desc";
                ddl_busines_g.DataSource = ds.Tables[0];
                ddl_busines_g.DataBind();

                // The placeholder has the value "", which the later filters and the report
                // parameters treat as "no filter".
                ListItem r = new ListItem("---- Select ----", "");
                ddl_busines_g.Items.Insert(0, r);
            }
            else
            {
                ListItem r = new ListItem("No Data Found.", "");
                ddl_busines_g.Items.Insert(0, r);
            }

        }

        private void bind_department()
        {
            obj_db = new Database();
            ds = new DataSet();

            // Single quotes are doubled so the selected value stays inside its SQL literal. If the
            // group value is "", the test '' = '' is true and every unit is listed. For a value
            // such as 5, the clause becomes '5' = '' or BUSINESS_GROUP_ID like '5', which has no
            // wildcards, so it acts as an equality test.
            ds = obj_db.Local_GetDataSet("select ORGANIZATION_ID as id, NAME as [desc] from HR_ORGANIZATION_UNITS where ('" + ddl_busines_g.SelectedValue.Replace("'", "''") + "' = '' or BUSINESS_GROUP_ID like '" + ddl_busines_g.SelectedValue.Replace("'", "''") + "')"); 
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_dept.DataValueField = "id";
                ddl_dept.DataTextField = "desc";
                ddl_dept.DataSource = ds.Tables[0];
                ddl_dept.DataBind();

                ListItem r = new ListItem("---- Select ----", "");
                ddl_dept.Items.Insert(0, r);
            }
            else
            {
                // When no rows come back, the list is not rebound here; only the placeholder is
                // inserted at the top.
                ListItem r = new ListItem("No Data Found.", "");
                ddl_dept.Items.Insert(0, r);
            }

        }

        private void bind_position()
        {
            obj_db = new Database();
            ds = new DataSet();

            // Applies the same pattern as the department query to three filters at once. Each of
            // group, job and department is skipped when its selection is "".
            ds = obj_db.Local_GetDataSet("select POSITION_ID as id, NAME as [desc] from PER_POSITIONS where ('" + ddl_busines_g.SelectedValue.Replace("'", "''") + "' = '' or BUSINESS_GROUP_ID like '" + ddl_busines_g.SelectedValue.Replace("'", "''") + "') and ('" + ddl_job.SelectedValue.Replace("'", "''") + "' = '' or JOB_ID like '" + ddl_job.SelectedValue.Replace("'", "''") + "') and ('" + ddl_dept.SelectedValue.Replace("'", "''") + "' = '' or ORGANIZATION_ID like '" + ddl_dept.SelectedValue.Replace("'", "''") + "')");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_position.DataValueField = "id";
                ddl_position.DataTextField = "desc";
                ddl_position.DataSource = ds.Tables[0];
                ddl_position.DataBind();

                ListItem r = new ListItem("---- Select ----", "");
                ddl_position.Items.Insert(0, r);
            }
            else
            {
                ListItem r = new ListItem("No Data Found.", "");
                ddl_position.Items.Insert(0, r);
            }

        }

        private void bind_job()
        {
            obj_db = new Database();
            ds = new DataSet();

            // Unlike the other lists, this one wraps the value in % wildcards. On first load the
            // group selection is "", so the pattern is '%%' and every job with a non-null
            // BUSINESS_GROUP_ID is listed.
            ds = obj_db.Local_GetDataSet("select JOB_ID as id , NAME as [desc] from PER_JOBS where BUSINESS_GROUP_ID like '%" + ddl_busines_g.SelectedValue.Replace("'", "''") + "%'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_job.DataValueField = "id";
                ddl_job.DataTextField = "desc";
                ddl_job.DataSource = ds.Tables[0];
                ddl_job.DataBind();

                ListItem r = new ListItem("---- Select ----", "");
                ddl_job.Items.Insert(0, r);
            }
            else
            {
                ListItem r = new ListItem("No Data Found.", "");
                ddl_job.Items.Insert(0, r);
            }

        }

        private void generate_report()
        {
            try
            {
                ds = new DataSet();
                obj_db = new Database();
                spParams = new SqlParameter[4];
                // An empty selection is sent to SP_GET_EMPLOYEE_RPT as "%" rather than "".
                spParams[0] = obj_db.dbParameter("@business_group", ddl_busines_g.SelectedValue == "" ? "%" : ddl_busines_g.SelectedValue, "String", "In");
                spParams[1] = obj_db.dbParameter("@position", ddl_position.SelectedValue == "" ? "%" : ddl_position.SelectedValue, "String", "In");
                spParams[2] = obj_db.dbParameter("@job", ddl_job.SelectedValue == "" ? "%" : ddl_job.SelectedValue, "String", "In");
                spParams[3] = obj_db.dbParameter("@organization", ddl_dept.SelectedValue == "" ? "%" : ddl_dept.SelectedValue, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_EMPLOYEE_RPT", spParams);

                if ((ds.Tables[0].Rows.Count > 0))
                {
                    diverrorMessage.Visible = false;
                    this.ReportViewer1.Visible = true;
                    this.ReportViewer1.ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local;
                    string FilePath = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/HR/Employee_list.rdlc");
                    this.ReportViewer1.LocalReport.ReportPath = FilePath;
                    // The name "DataSet1" must match the dataset name declared inside
                    // Employee_list.rdlc, or the report cannot find its data.
                    Microsoft.Reporting.WebForms.ReportDataSource rds = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", ds.Tables[0]);
                    // Clearing first keeps data sources from earlier runs on previous postbacks
                    // from building up.
                    this.ReportViewer1.LocalReport.DataSources.Clear();
                    this.ReportViewer1.LocalReport.DataSources.Add(rds);
                }
                else
                {
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "No Data Found..";
                    this.ReportViewer1.Visible = false;
                }

            }
            catch (Exception ee)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ee.Message;
            }
        }

        protected void btn_run_Click(object sender, EventArgs e)
        {
            generate_report();
        }

        protected void ddl_busines_g_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only departments are refreshed here. The job and position lists keep their current
            // items.
            bind_department();
        }

        protected void ddl_job_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The position filter also reads the current department selection, so the department
            // should be chosen before the job.
            bind_position();
        }
    }
}
