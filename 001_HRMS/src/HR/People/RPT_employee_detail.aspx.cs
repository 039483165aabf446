/*
 * Lets the user filter employees by business group, position, job and department, and renders the
 * matching rows from SP_GET_EMPLOYEE into ReportViewer1. On the first request Page_Load fills the
 * four drop-downs. The business group list is bound first because the other three queries read its
 * SelectedValue, which is then the empty placeholder, so those lists show every row. Each list
 * gets a leading item whose value is "", and generate_report turns that empty value into "%" for
 * the stored procedure.
 */
using Microsoft.Reporting.WebForms;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.HR.People
{
    public partial class RPT_employee_detail : System.Web.UI.Page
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
            // Binding only on the first request keeps postbacks from rebinding the lists and
            // resetting the selections that view state restores.
            if (!IsPostBack)
            {
                bind_business_group();
                bind_position();
                bind_job();
                bind_department();
            }
        }

        private void bind_business_group()
        {
            
            obj_db = new Database();
            ds = new System.Data.DataSet();

            ds = obj_db.Local_GetDataSet("select BUSINESS_GROUP_ID as id,BUSINESS_GROUP_NAME as [desc] from HR_BUSINESS_GROUP");

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_busines_g.DataValueField = "id";
                ddl_busines_g.DataTextField = "desc";
                ddl_busines_g.DataSource = ds.Tables[0];
                ddl_busines_g.DataBind();
                // Inserted at index 0 after binding, so the placeholder is the default selection
                // and its "" value means no filter.
                ListItem li = new ListItem("---- Select ----", "");
                ddl_busines_g.Items.Insert(0, li);
            }
            else
            {
                // When nothing comes back, the list holds only this item, also valued "", so
                // generate_report still sends "%" for it.
                ListItem li = new ListItem("No Data Found.", "");
                ddl_busines_g.Items.Insert(0, li);
            }
        }

        private void bind_department()
        {
            
            obj_db = new Database();
            ds = new System.Data.DataSet();

            // Single quotes are doubled to keep the value inside the SQL literal. The filter is a
            // substring LIKE: with the placeholder selected, the pattern is '%%', which matches
            // every organization unit.
            ds = obj_db.Local_GetDataSet("select ORGANIZATION_ID as id, NAME as [desc] from HR_ORGANIZATION_UNITS where BUSINESS_GROUP_ID like '%" + ddl_busines_g.SelectedValue.Replace("'", "''") + "%'");

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_dept.DataValueField = "id";
                ddl_dept.DataTextField = "desc";
                ddl_dept.DataSource = ds.Tables[0];
                ddl_dept.DataBind();
                ListItem li = new ListItem("---- Select ----", "");
                ddl_dept.Items.Insert(0, li);
            }
            else
            {
                ListItem li = new ListItem("No Data Found.", "");
                ddl_dept.Items.Insert(0, li);
            }
        }

        private void bind_position()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();

            ds = obj_db.Local_GetDataSet("select POSITION_ID as id, NAME as [desc] from PER_POSITIONS where BUSINESS_GROUP_ID like '%" + ddl_busines_g.SelectedValue.Replace("'", "''") + "%'");

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_position.DataValueField = "id";
                ddl_position.DataTextField = "desc";
                ddl_position.DataSource = ds.Tables[0];
                ddl_position.DataBind();
                ListItem li = new ListItem("---- Select ----", "");
                ddl_position.Items.Insert(0, li);
            }
            else
            {
                ListItem li = new ListItem("No Data Found.", "");
                ddl_position.Items.Insert(0, li);
            }
        }
        private void bind_job()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();

            ds = obj_db.Local_GetDataSet("select JOB_ID as id , NAME as [desc] from PER_JOBS where BUSINESS_GROUP_ID like '%" + ddl_busines_g.SelectedValue.Replace("'", "''") + "%'");

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_job.DataValueField = "id";
                ddl_job.DataTextField = "desc";
                ddl_job.DataSource = ds.Tables[0];
                ddl_job.DataBind();
                ListItem li = new ListItem("---- Select ----", "");
                ddl_job.Items.Insert(0, li);
            }
            else
            {
                ListItem li = new ListItem("No Data Found.", "");
                ddl_job.Items.Insert(0, li);
            }
        }

        private void generate_report()
        {
            try
            {

                ds = new System.Data.DataSet();
                obj_db = new Database();

                spParams = new System.Data.SqlClient.SqlParameter[4];

                // Each empty selection becomes "%". For example, choosing only a job sends "%" for
                // business group, position and organization, along with that job's id.
                spParams[0] = obj_db.dbParameter("@business_group", ddl_busines_g.SelectedValue == "" ? "%" : ddl_busines_g.SelectedValue, "String", "In");
                spParams[1] = obj_db.dbParameter("@position", ddl_position.SelectedValue == "" ? "%" : ddl_position.SelectedValue, "String", "In");
                spParams[2] = obj_db.dbParameter("@job", ddl_job.SelectedValue == "" ? "%" : ddl_job.SelectedValue, "String", "In");
                spParams[3] = obj_db.dbParameter("@organization", ddl_dept.SelectedValue == "" ? "%" : ddl_dept.SelectedValue, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_EMPLOYEE", spParams);

                // The viewer and the error message are toggled in opposite directions, so only one
                // of them is visible after a run.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    diverrorMessage.Visible = false;
                    
                    ReportViewer1.Visible = true;
                    ReportViewer1.ProcessingMode = ProcessingMode.Local;
                    string reportPath = System.Web.Hosting.HostingEnvironment.MapPath("~/Report/HR/RPT_Employee_detail.rdlc");
                    ReportViewer1.LocalReport.ReportPath = reportPath;

                    ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                    ReportViewer1.LocalReport.DataSources.Clear();
                    ReportViewer1.LocalReport.DataSources.Add(rds);
                }
                else
                {
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "No Data Found..";
                    ReportViewer1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the query or the report setup is shown as an application
                // error, and the page still renders.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        protected void btn_run_Click(object sender, EventArgs e)
        {
            generate_report();
        }
    }
}
