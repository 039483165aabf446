/*
 * Lists employees flagged as late between two entered dates and lets the user confirm them with a
 * reason. The date button calls GetAll, which runs the late-employee procedure, binds the grid and
 * pre-ticks rows already marked with approval style 1. The update button then walks the grid and
 * writes one UPDATE per ticked row, keyed by the resource id in the first cell and the day in the
 * third.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class ATTENDANCE_LATE_EMPLOYEE : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must exist, because the update handler writes them into the audit
            // columns.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }

        private void GetAll()
        {
            db_obj = new Database();
            ds = new DataSet();
            
                spParam = new SqlParameter[2];
                spParam[0] = db_obj.dbParameter("@START_DATE", txt_strt_date.Text, "DateTime", "In");
                spParam[1] = db_obj.dbParameter("@END_DATE", txt_date_to.Text, "DateTime", "In");
                ds = db_obj.Local_GetDataSetSP("SP_GET_LATE_EMPLOYEE", spParam);



            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
                btn_updt.Visible = true;
            }
            else
            {
                GridView1.DataSource = null;
                GridView1.DataBind();
                btn_updt.Visible = false;
            }
            // Row i of the grid is paired with data row i, so this only holds while the grid shows
            // the rows in data order. Checking both counts stops the loop at the shorter list.
            for(int i=0; i < GridView1.Rows.Count && i < ds.Tables[0].Rows.Count; i++)
            {
                CheckBox chck = (CheckBox)GridView1.Rows[i].FindControl("chk");
                // The value is compared as text. A 1 of any numeric type ticks the box, while 0 or
                // DBNull (which gives "") leaves it as the template set it.
                if(ds.Tables[0].Rows[i]["APPROVAL_STYLE_ID"].ToString() == "1"){
                    chck.Checked = true;
                }
            }

        }

        /// <summary>
        /// Only ticked rows are written. If none are ticked, no query runs and no message appears.
        /// </summary>
        protected void btn_updt_Click(object sender, EventArgs e)
        {
            db_obj = new Database();
            foreach (GridViewRow row in GridView1.Rows)
            {
                CheckBox chk = (CheckBox)row.FindControl("chk");
                if (chk.Checked)
                {
                    // Cell text is parsed as Int64 and then reformatted, so only a plain integer
                    // reaches the SQL. For example " 0042 " becomes 42 and then "42". Non-numeric
                    // text throws FormatException, which stops the rows that remain.
                    long resourceId = Int64.Parse(row.Cells[0].Text.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
                    string displayValue = resourceId.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    TextBox reasonBox = row.FindControl("txt_reason") as TextBox;
                    string reasonBoxValue = reasonBox.Text;
                        string dt = row.Cells[2].Text;
                        // The match is on resource, the calendar day of START_TIME and TYPE 'I'.
                        // The timestamp uses the current culture's format.
                        db_obj.ExecuteNonQuery("update sys_time_building_blocks set APPROVAL_STYLE_ID =1,COMMENT_TEXT='" + reasonBoxValue.Replace("'", "''") + "', LAST_UPDATE_DATE='"+ DateTime.Now.ToString() + "', LAST_UPDATED_BY="+ Session["u_id"].ToString() + ", LAST_UPDATE_LOGIN="+ Session["s_id"].ToString() + " where RESOURCE_ID= " + displayValue + " and convert(date,START_TIME)='" + dt.Replace("'", "''") + "' and TYPE='I'");
                        divMessage.Visible = true;
                        lblMessage.Text = "Attendance Verified Successfully";
                }
            }
        }

        protected void btn_get_Click(object sender, EventArgs e)
        {
            GetAll();
        }
    }
}
