/*
 * Shows open job positions in a grid and, for a chosen one, fills a modal with its details and
 * links to the application page. Both the grid and the detail come from `SP_GETALL_VIEW_JOB`,
 * called with the current time and either "%" or a position id. `lbDetail_Click` keeps the
 * position id, request id and job title in hidden fields that survive the postback, so
 * `btn_app_Click` can encrypt them into the apply page's query string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.Hosting;


namespace HRMS.Portal
{
    public partial class ViewJob : System.Web.UI.Page
    {
        private Database obj_db;
        private SqlParameter[] spParam;
        private DataSet ds;
        string pos="";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetAll();
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            LinkButton lnkbtn = (LinkButton)e.CommandSource;
            GridViewRow gvrow = (GridViewRow)lnkbtn.NamingContainer;
            // The row index is used to find the `hid_pos_id` hidden field inside the same grid
            // row.
            int rowid = gvrow.RowIndex;

            if (e.CommandName == "gPopup")
            {
                string position = (GridView1.Rows[rowid].FindControl("hid_pos_id") as HiddenField).Value;
                
                GetAllDetail(position);
                // The detail labels are filled on the server first, then this script runs
                // `openModalpopup` in the browser after the postback renders.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Pop", "openModalpopup();", true);
            }
        }
        private void GetAll()
        {
            obj_db = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();
            
            spParam[0] = obj_db.dbParameter("@PositionID", "%", "String", "In");
            // The current time is sent as culture-formatted text; the grid and the detail both
            // pass it.
            spParam[1] = obj_db.dbParameter("@Date", DateTime.Now.ToString(), "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VIEW_JOB", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();

            }
        }

        private void GetAllDetail(string position)
        {
            obj_db = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();

            // An empty position turns into "%"; only the first row returned fills the labels, so
            // whichever row the procedure returns first is the one shown.
            spParam[0] = obj_db.dbParameter("@PositionID",position=="" ? "%" : position, "String", "In");
            spParam[1] = obj_db.dbParameter("@Date", DateTime.Now.ToString(), "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VIEW_JOB", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                lbl_CarrerLvl.InnerText = ds.Tables[0].Rows[0]["CareerLvlName"].ToString();
                lbl_MinAge.InnerText = ds.Tables[0].Rows[0]["MIN_AGE"].ToString();
                lbl_JobCategory.InnerText = ds.Tables[0].Rows[0]["Job_Title"].ToString();
                
                lbl_WorkHours.InnerText = ds.Tables[0].Rows[0]["WORK_HOURS"].ToString();
                lbl_NoOfVacancies.InnerText = ds.Tables[0].Rows[0]["NO_OF_VACANCIES"].ToString();

                lbl_Gender.InnerText = ds.Tables[0].Rows[0]["Gender"].ToString();

                lbl_MinAge.InnerText = ds.Tables[0].Rows[0]["MIN_AGE"].ToString();
                lbl_MaxAge.InnerText = ds.Tables[0].Rows[0]["MAX_AGE"].ToString();
                lbl_MaxEducation.InnerText = ds.Tables[0].Rows[0]["MIN_EDUCATION"].ToString();
                lbl_JobShift.InnerText = ds.Tables[0].Rows[0]["JOB_SHIFT"].ToString();


                lbl_LastDateApply.InnerText = ds.Tables[0].Rows[0]["POSITION_DUE_DATE"].ToString();
            }
        }

        protected void lbDetail_Click(object sender, EventArgs e)
        {
            LinkButton lnkbtn = sender as LinkButton;
            // The job title comes from a hidden field in the same container as the clicked link.
            HiddenField hid_job_title = (HiddenField)(lnkbtn.NamingContainer.FindControl("hid_job_tit"));

            string requestHeaderID = lnkbtn.Attributes["data-myData"];
            string position = lnkbtn.Attributes["data-ID"];
            // The link's CommandName carries the request id, and its `data-ID` attribute carries
            // the position id.
            hid_req.Value = lnkbtn.CommandName;
            hid_position.Value = position;
            hid_pos_text.Value = hid_job_title.Value;
            GetAllDetail(hid_position.Value);
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Pop", "openModalpopup();", true); 
        }

        protected void btn_app_Click(object sender, EventArgs e)
        {
            // Each value is encrypted separately before it goes into the apply page's query
            // string.
            Response.Redirect("~/Recruitment/Recruitment Factors/ApplyForJob.aspx?pos_id=" + Global.Encrypt(hid_position.Value) + "&req_id=" + Global.Encrypt(hid_req.Value)+ "&pos=" + Global.Encrypt(hid_pos_text.Value));
        }
    }
}
