/*
 * Builds a per-user report and serves two lookup popups. On the first, non-postback load, a stored
 * procedure is run for the session's "u_id" and its first table is bound to a local RDLC report in
 * ReportViewer1; any exception is shown in the error panel instead. Each lookup button runs a
 * query, puts the result and two position maps in Session under fixed keys, then writes a script
 * that opens /Lov/lov.aspx with those key names. The interviewer lookup filters on hid_req, so it
 * depends on the requisition lookup having filled that field first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;

namespace HRMS.Recruitment.Reports
{
  public class CandidateMrksUserWise : Page
  {
    private Database obj_db;
    private SqlParameter[] spParams;
    private DataSet ds;
    protected ScriptManager ScriptManager1;
    protected HtmlGenericControl divMessage;
    protected Label lblMessage;
    protected HtmlGenericControl diverrorMessage;
    protected Label lblerrorMessage;
    protected HiddenField hid_req;
    protected HiddenField hid_pos;
    protected TextBox txt_req;
    protected RequiredFieldValidator req_title;
    protected HtmlButton btn_lov_req;
    protected HiddenField hid_intv;
    protected TextBox txt_intv;
    protected RequiredFieldValidator req_intv;
    protected HtmlButton btn_intv;
    protected ReportViewer ReportViewer1;

    protected void Page_Load(object sender, EventArgs e)
    {
      // Postbacks from the lookup buttons skip the stored-procedure call and report setup.
      if (this.IsPostBack)
        return;
      this.generate_report();
    }

    private void generate_report()
    {
      try
      {
        this.ds = new DataSet();
        this.obj_db = new Database();
        this.spParams = new SqlParameter[1];
        // Convert.ToString turns a missing session value into an empty string rather than null.
        this.spParams[0] = this.obj_db.dbParameter("@USERID", Convert.ToString(this.Session["u_id"]), "String", "In");
        this.ds = this.obj_db.Local_GetDataSetSP("SP_GET_CANDIDATE_MARKS_USERW_WISE", this.spParams);
        // With no rows the viewer is left unconfigured and no message is shown.
        if (this.ds.Tables[0].Rows.Count <= 0)
          return;
        this.ReportViewer1.ProcessingMode = ProcessingMode.Local;
        string path = HostingEnvironment.MapPath("~/Report/Recruitment/RPT_CandidateMrksUserWise.rdlc");
        this.ReportViewer1.LocalReport.ReportPath = path;
        // "DataSet1" must match the dataset name declared inside the RDLC file, or the report
        // finds no data.
        ReportDataSource reportDataSource = new ReportDataSource("DataSet1", this.ds.Tables[0]);
        // Clearing first leaves exactly one data source bound.
        this.ReportViewer1.LocalReport.DataSources.Clear();
        this.ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
      }
      catch (Exception ex)
      {
        this.diverrorMessage.Visible = true;
        this.lblerrorMessage.Text = "Application Error :" + ex.Message;
      }
    }

    protected void btn_lov_req_ServerClick(object sender, EventArgs e)
    {
      this.obj_db = new Database();
      string cmdText = "SELECT L.REQUESITION_HEADER_ID,R.COMMENTS as Request, L.POSITION_ID,\r\n                           (Select Name From PER_POSITIONS Where POSITION_ID = L.POSITION_ID) as Position\r\n                           FROM VALVIVEL_HR_REQUESITION_LINES AS L\r\n                           INNER JOIN VALVIVEL_HR_REQUESITION_HEADER as R On L.REQUESITION_HEADER_ID = R.REQUESITION_HEADER_ID\r\n                           inner join VALVIVEL_HR_LOCATION_DTL LD on LD.POSITION_ID = l.POSITION_ID  ";
      this.ds = new DataSet();
      this.ds = this.obj_db.Local_GetDataSet(cmdText);
      if (this.ds.Tables[0].Rows.Count > 0)
      {
        // The numbers in both maps line up with the query's column order: 1 is
        // REQUESITION_HEADER_ID, 2 is Request and 3 is POSITION_ID.
        Dictionary<string, int> Dic_rtn_info = new Dictionary<string, int>();
        Dictionary<string, int> Dic_rtn_array_info = new Dictionary<string, int>();
        Dic_rtn_info.Add(this.hid_req.ClientID, 1);
        Dic_rtn_info.Add(this.txt_req.ClientID, 2);
        Dic_rtn_info.Add(this.hid_pos.ClientID, 3);
        Dic_rtn_array_info.Add("POSITION_ID", 3);
        Dic_rtn_array_info.Add("REQUESITION_HEADER_ID", 1);
        // These three keys are the ones named in the popup's query string below.
        this.Session["lov_ds"] = this.ds;
        this.Session["lov_rtn_info"] = Dic_rtn_info;
        this.Session["lov_rtn_hinfo"] = Dic_rtn_array_info;
      }
      // The popup opens even when the query returned no rows, and then reads whatever the session
      // keys last held.
      string str = "/Lov/lov.aspx";
      this.Response.Write("<script language=javascript>" + "window.open('" + str + "?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');" + "</script>");
    }

    protected void btn_intv_ServerClick(object sender, EventArgs e)
    {
      this.obj_db = new Database();
      // Apostrophes in hid_req are doubled and a null value becomes an empty string, so the value
      // stays inside the quoted literal.
      string cmdText = "select PERSON_ID,(select p.FIRST_NAME+' '+p.LAST_NAME from PER_ALL_PEOPLE as p where p.PERSON_ID=l.PERSON_ID) as name from VALVIVEL_HR_INTERVIEW_GRP_LINES as l where l.REC_PLAN_HEADER_ID='" + (this.hid_req.Value ?? "").Replace("'", "''") + "'";
      this.ds = new DataSet();
      this.ds = this.obj_db.Local_GetDataSet(cmdText);
      if (this.ds.Tables[0].Rows.Count > 0)
      {
        Dictionary<string, int> Dic_rtn_info = new Dictionary<string, int>();
        // The column-name map stays empty here, but it is still stored so the key the popup
        // expects exists.
        Dictionary<string, int> Dic_rtn_array_info = new Dictionary<string, int>();
        Dic_rtn_info.Add(this.hid_intv.ClientID, 1);
        Dic_rtn_info.Add(this.txt_intv.ClientID, 2);
        this.Session["lov_ds"] = this.ds;
        this.Session["lov_rtn_info"] = Dic_rtn_info;
        this.Session["lov_rtn_hinfo"] = Dic_rtn_array_info;
      }
      string str = "/Lov/lov.aspx";
      this.Response.Write("<script language=javascript>" + "window.open('" + str + "?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');" + "</script>");
    }
  }
}
