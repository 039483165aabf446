/*
 * Lists jobs in a grid and handles the edit and delete commands from its rows. Page_Load binds the
 * grid from SP_GET_PER_JOBS. Edit redirects to PER_JOBS.aspx with the encrypted id, and delete
 * sends a 20-parameter Sp_DML_PER_JOBS call with type "D" before reloading the grid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI.WebControls;

namespace HRMS
{
public partial class HR_Job_Index : System.Web.UI.Page
{

    Database obj_db; SqlParameter[] spParams; DataSet ds;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both session ids feed the list query and the delete's audit parameters, so a request
        // without them is sent to the login page.
        if (Session["s_id"] == null || Session["u_id"] == null)
        {
            Response.Redirect("/Login1.aspx");
        }
        if (!IsPostBack)
        {
            string pageURI = "PER_JOBS.aspx";
            // The new-job link opens PER_JOBS.aspx without an id.
            aNew.Attributes.Add("onclick", "return document.location.href='" + pageURI + "'");
            get_all();
        }
    }
    void get_all()
    {
        try
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[2];

            // Passes "%" in place of a single job id, together with the session user, and the grid
            // binds the first table returned.
            spParams[0] = obj_db.dbParameter("@JOB_ID", "%", "String", "In");
            spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
      
        
            ds = obj_db.Local_GetDataSetSP("SP_GET_PER_JOBS", spParams);
            if (ds.Tables.Count > 0)
            {
                grd.DataSource = ds.Tables[0];
                grd.DataBind();
            }
            obj_db = null;
            ds = null;
            spParams = null;
        }
        catch (Exception ex)
        {
            lblerrorMessage.Text = "Application Error :" + ex.Message;
        }
    }
    protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // The row comes from the clicked LinkButton's naming container, and groupid takes the
            // first cell's text, so that column must show the job id.
            int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            string groupid = grd.Rows[index].Cells[0].Text;
            if (e.CommandName == "gEdit")
            {
                // The id travels encrypted in the query string to the job form.
                Response.Redirect("~/HR/Job/PER_JOBS.aspx?id=" + Global.Encrypt(groupid));
            }
            else if (e.CommandName == "gDelete")
            {
                obj_db = new Database();
                spParams = new SqlParameter[20];
                ds = new DataSet();
                // groupid is passed as @JOB_ID. Apart from it, only the session audit values and
                // "D" carry data, with empty strings for text and date fields and "0" for id
                // fields such as BENCHMARK_JOB_ID and JOB_GROUP_ID.
                spParams[0] = obj_db.dbParameter("@JOB_ID", groupid, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                spParams[2] = obj_db.dbParameter("@DATE_FROM", "", "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                spParams[4] = obj_db.dbParameter("@NAME", "", "String", "In");
                spParams[5] = obj_db.dbParameter("@COMMENTS", "", "String", "In");
                spParams[6] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParams[7] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParams[8] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParams[9] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParams[10] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParams[11] = obj_db.dbParameter("@BENCHMARK_JOB_FLAG", "", "String", "In");
                spParams[12] = obj_db.dbParameter("@BENCHMARK_JOB_ID", "0", "Int32", "In");
                spParams[13] = obj_db.dbParameter("@EMP_RIGHTS_FLAG", "", "String", "In");
                spParams[14] = obj_db.dbParameter("@JOB_GROUP_ID", "0", "Int32", "In");
                spParams[15] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[16] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[17] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[18] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                spParams[19] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                // Index 19 is the @POUT output parameter, and its returned string overwrites
                // groupid.
                groupid = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_JOBS", spParams, 19);
                divMessage.Visible = true;
                lblMessage.Text = Global.delete_msg;
                get_all();
            }
        }
        catch (Exception ex)
        {
            // Hides the delete message so that only the error shows.
            divMessage.Visible = false;
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
        }
    }
}
}
