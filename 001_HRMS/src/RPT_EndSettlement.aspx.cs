/*
 * Runs the end-of-service settlement report for one assignment. The person is picked through a
 * popup. btn_lov_person_ServerClick queries people with their current assignments, keeps the
 * result and two column maps in session, and opens /Lov/lov.aspx. That page fills the name box and
 * the hidden date and assignment fields. btn_run_Click then settles the date format of those
 * hidden fields through view state, calls generate_report, which sends them to
 * SP_GET_END_SETTLEMENT and binds RPT_EndSettlement.rdlc, and finally converts them for display.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.IO;

namespace HRMS
{
    public partial class RPT_EndSettlement : System.Web.UI.Page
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
        }
        private void generate_report()
        {
            try
            {
                ds = new DataSet();
                obj_db = new Database();
                spParams = new SqlParameter[3];
                // The start date, end date and assignment come from the hidden fields that the
                // popup fills, in the format btn_run_Click has settled.
                spParams[0] = obj_db.dbParameter("@START_DATE", hid_effe_startdate.Value, "DateTime", "In");
                spParams[1] = obj_db.dbParameter("@END_DATE", hid_effe_end_date.Value, "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@AssignmentID", hid_assignment.Value, "Int32", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_END_SETTLEMENT", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_end_settlement.ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local;
                    string Path = Server.MapPath("~/Report/End Settlement/RPT_EndSettlement.rdlc");
                    rpt_end_settlement.LocalReport.ReportPath = Path;
                    // "DataSet1" must match the dataset name defined in the rdlc file.
                    Microsoft.Reporting.WebForms.ReportDataSource RDS = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", ds.Tables[0]);                    
                    rpt_end_settlement.LocalReport.DataSources.Clear();
                    rpt_end_settlement.LocalReport.DataSources.Add(RDS);
                    divMessage.Visible = false;
                }
                else
                {
                    divMessage.Visible = true;
                    lblMessage.Text = "No Data Found..";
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
            // After a run, the hidden fields hold display dates, and the same strings are saved as
            // dmy_start and dmy_end. If they still match, no new person was picked, so the stored
            // originals are restored. A fresh pick fails this test and is used as it is. On the
            // first run view state is empty, and the test fails unless a field is null.
            if (hid_effe_startdate.Value == (string)ViewState["dmy_start"] && hid_effe_end_date.Value == (string)ViewState["dmy_end"])
            {
                hid_effe_startdate.Value = (string)ViewState["ymd_start"];
                hid_effe_end_date.Value = (string)ViewState["ymd_end"];
            }
            // Records the values sent to the procedure so the next unchanged run can restore them.
            ViewState["ymd_start"] = hid_effe_startdate.Value;
            ViewState["ymd_end"] = hid_effe_end_date.Value;
            generate_report();
            // Converts the fields for display only after the report has run, and saves the
            // converted copies for the comparison on the next click.
            hid_effe_startdate.Value = Global.YMDtoDMY(hid_effe_startdate.Value);
            hid_effe_end_date.Value = Global.YMDtoDMY(hid_effe_end_date.Value);
            ViewState["dmy_start"] = hid_effe_startdate.Value;
            ViewState["dmy_end"] = hid_effe_end_date.Value;
        }

        protected void btn_lov_person_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();
            // Takes only people and assignments in effect on Global.sysdate whose person record
            // has a non-null effective end date; a null assignment end counts as open until today.
            string sql = "select p.EMPLOYEE_NUMBER,FIRST_NAME+' '+LAST_NAME as name,p.EFFECTIVE_START_DATE,p.EFFECTIVE_END_DATE,a.ASSIGNMENT_ID from PER_ALL_PEOPLE as p inner join PER_ALL_ASSIGNMENTS as a on a.PERSON_ID = p.PERSON_ID and '" + Global.sysdate + "' between a.EFFECTIVE_START_DATE and ISNULL(a.EFFECTIVE_END_DATE, GETDATE()) and '" + Global.sysdate + "' between p.EFFECTIVE_START_DATE and ISNULL(p.EFFECTIVE_END_DATE, convert(date,GETDATE(),105)) and p.EFFECTIVE_END_DATE is not null";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            // With no rows, the session entries keep what they held before, and the popup still
            // opens.
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> t_infp = new Dictionary<string, int>();
                Dictionary<string, int> t_infp1 = new Dictionary<string, int>();
                // Keys are client ids so the popup's script can find the elements; each is paired
                // with the number that lov.aspx reads for it.
                t_infp.Add(txt_emp_name.ClientID, 2);
                t_infp.Add(hid_effe_startdate.ClientID, 3);
                t_infp.Add(hid_effe_end_date.ClientID, 4);
                t_infp.Add(hid_assignment.ClientID, 5);
                // A second map pairs column names with the same numbers for the three values that
                // go into hidden fields.
                t_infp1.Add("EFFECTIVE_START_DATE", 3);
                t_infp1.Add("EFFECTIVE_END_DATE", 4);
                t_infp1.Add("ASSIGNMENT_ID", 5);                
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = t_infp;
                Session["lov_rtn_hinfo"] = t_infp1;                
            }
            String url = "/Lov/lov.aspx";
            // Only the session key names travel in the query string; lov.aspx reads the dataset
            // and maps from session.
            String sScript = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Registering through ScriptManager makes the window.open script run on both full and
            // partial postbacks.
            ScriptManager.RegisterStartupScript(btn_lov_person, this.GetType(), "Print", sScript, true);
        }
    }
}
