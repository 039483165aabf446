/*
 * Lists recruitment plan headers in a grid for a logged-in user. From there the user goes to the
 * plan editor, either with an encrypted header id to edit an existing row or with no id to add a
 * new one. The grid is filled only on the first request, and postbacks keep it from view state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace HRMS.Recruitment
{
  public class RecruitmentPlan_Index : Page
  {
    private Database obj_db;
    private SqlParameter[] spParam;
    private DataSet ds;
    protected Button btn_addnew;
    protected HtmlGenericControl divmessage;
    protected Label lbl_msg;
    protected HtmlGenericControl diverrmessage;
    protected Label lbl_err_msg;
    protected GridView GridView1;

    protected void Page_Load(object sender, EventArgs e)
    {
      // Both session keys must be present. Response.Redirect with one argument ends the response,
      // so nothing below runs for a user without them.
      if (this.Session["s_id"] == null || this.Session["u_id"] == null)
        this.Response.Redirect("/Login1.aspx");
      if (this.IsPostBack)
        return;
      this.GetAll();
    }

    private void GetAll()
    {
      this.obj_db = new Database();
      this.ds = new DataSet();
      this.spParam = new SqlParameter[1];
      this.spParam[0] = this.obj_db.dbParameter("@REC_PLAN_HEADER_ID", "%", "String", "In");
      this.ds = this.obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_RECRUITMENT_PLAN_HEADER", this.spParam);
      if (this.ds.Tables[0].Rows.Count > 0)
      {
        this.GridView1.DataSource = this.ds.Tables[0];
        this.GridView1.DataBind();
      }
      else
      {
        this.GridView1.DataSource = this.ds;
        this.GridView1.DataBind();
      }
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
      // The id comes from the hidden field in the row that raised the command. Any "&nbsp;" text
      // is removed before the id is encrypted into the query string.
      string str = ((HiddenField) ((GridViewRow) ((LinkButton) e.CommandSource).NamingContainer).FindControl("Hid_REC_PLAN_HEADER_ID")).Value.Replace("&nbsp;", "");
      if (e.CommandName == "gedit")
        this.Response.Redirect("RecruitmentPlan.aspx?id=" + Global.Encrypt(str));
    }

    protected void btn_addnew_Click(object sender, EventArgs e)
    {
      this.Response.Redirect("RecruitmentPlan.aspx");
    }
  }
}
