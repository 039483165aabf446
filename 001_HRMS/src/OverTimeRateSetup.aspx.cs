/*
 * Maintains overtime rates per business group and people group, each with a rate, a description
 * and a date range. The form's hidden id tells insert from update. Save calls DML with "I" when
 * the id is empty and "U" otherwise. A grid edit fills the form from the row's cells and swaps the
 * save button for the popup anchor. The update button sets the end date to today and calls DML
 * with "H". DML rewrites the date boxes from day-month-year to year-month-day, and each caller
 * converts them back afterwards. The dml_failed flag set inside DML decides whether the success
 * banner shows.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Globalization;

namespace HRMS
{
    public partial class OverTimeRateSetup : System.Web.UI.Page
    {
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        /// <summary>
        /// Holds the system date for this request. It is parsed on every request, postbacks
        /// included, because btn_update_Click reads it.
        /// </summary>
        DateTime dt;
        /// <summary>
        /// Starts false on each request and is set true only in DML's catch block. Callers read it
        /// right after DML returns.
        /// </summary>
        bool dml_failed;
       
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // ParseExact throws unless GetSysDate returns exactly yyyy-MM-dd. Because this runs
            // before the postback check, every request depends on it.
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (!IsPostBack)
            {
                show_hide_modal_btn(false);
                // The from-date defaults to today in the dd-MM-yyyy display format that DML later
                // converts.
                txt_datefrm.Text = dt.ToString("dd-MM-yyyy");
                bind_people_group();
                bind_businessGroup();
                GetAll();
            }

        }
        private void bind_people_group()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                // Loads the PER_GROUP lookup. The result must have "id" and "desc" columns to
                // bind.
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PER_GROUP", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_grp.DataValueField = "id";
                    ddl_grp.DataTextField = "desc";
                    ddl_grp.DataSource = ds.Tables[0];
                    ddl_grp.DataBind();
                    // The empty-valued first item is what Reset's SelectedIndex = 0 returns to.
                    // When nothing is chosen, "" is sent as GROUP_ID.
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_grp.Items.Insert(0, item);
                }
                else
                {
                    ListItem item = new ListItem("No Data Found.", "");
                    ddl_grp.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        private void bind_businessGroup()
        {
            try
            {

                obj_db = new Database();
                // Reads the business groups this user may use from a table-valued function, with
                // single quotes doubled in both arguments.
                string sql = "select * from dbo.FN_GET_BG_USERS('"+ Session["u_id"].ToString().Replace("'", "''") +"','" + Convert.ToString(Global.sysdate).Replace("'", "''") + "')";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_bg.DataValueField = "id";
                    ddl_bg.DataTextField = "desc";
                    ddl_bg.DataSource = ds.Tables[0];
                    ddl_bg.DataBind();
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_bg.Items.Insert(0, item);
                }
                else
                {
                    ListItem item = new ListItem("No Data Found.", "");
                    ddl_bg.Items.Insert(0, item);
                }



            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Converts both date boxes in place to year-month-day before building the 13 parameters.
        /// The caller must convert them back with YMDtoDMY. Index 11 is the output parameter, and
        /// the string returned for it replaces hid_ovt. After a successful insert the hidden field
        /// is therefore no longer empty, and the next save takes the update branch.
        /// </summary>
        private void DML(string DML_Type)
        {
            try
            {
                txt_datefrm.Text = Global.DMYtoYMD(txt_datefrm.Text);
                txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
                obj_db = new Database();
                spParams = new SqlParameter[13];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@OVT_RATE_ST_ID", hid_ovt.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@GROUP_ID", ddl_grp.SelectedValue, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@RATE", txt_rate.Text, "Double", "In");
                spParams[3] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
                spParams[4] = obj_db.dbParameter("@DATE_FROM", txt_datefrm.Text, "DateTime", "In");
                spParams[5] = obj_db.dbParameter("@DATE_TO", txt_date_to.Text, "DateTime", "In");
                spParams[6] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_bg.SelectedValue, "Int32", "In");
                spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[11] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[12] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");
                hid_ovt.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_HR_OVERTIME_RATE_ST", spParams, 11);
            }
            catch (Exception ex)
            {
                // This records the failure so the callers hide the success banner while the error
                // panel shows the message.
                dml_failed = true;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void GetAll()
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            ds = new DataSet();
            spParams[0] = obj_db.dbParameter("@OVT_RATE_ST_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_OVERTIME_RATE_ST", spParams);
            // With zero rows the grid is not rebound, so it keeps whatever it showed before.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds.Tables[0];
                grd.DataBind();
            }
        }
        /// <summary>
        /// Clears the form, including the hidden id, so the next save inserts. Button visibility is
        /// left as it is.
        /// </summary>
        private void Reset()
        {
            hid_ovt.Value = "";
            ddl_bg.SelectedIndex = 0;
            ddl_grp.SelectedIndex = 0;
            txt_rate.Text = "";
            txt_desc.Text = "";
            txt_datefrm.Text = "";
            txt_date_to.Text = "";
            divMessage.Visible = false;
            lblMessage.Text = "";
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_ovt.Value == "")
            {
                DML("I");
                // The message text is set whether or not DML failed, but the banner is visible
                // only on success.
                divMessage.Visible = !dml_failed;
                lblMessage.Text = Global.save_msg;
            }
            else if ((hid_ovt.Value != ""))
            {
                DML("U");
                divMessage.Visible = !dml_failed;
                lblMessage.Text = Global.update_msg;
            }
            // Restores the display format that DML replaced. It runs even when DML failed.
            txt_datefrm.Text = Global.YMDtoDMY(txt_datefrm.Text);
            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
            GetAll();
        }
        /// <summary>
        /// True means edit mode: the popup anchor shows and the save button hides.
        /// </summary>
        private void show_hide_modal_btn(bool show_hide)
        {
            btn_modal_popup.Visible = show_hide;
            btn_save.Visible = !show_hide;
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Cells are read by position: 0 id, 1 business group, 3 people group, 5 rate, 6
            // description, 7 and 8 dates. "&nbsp;" is what an empty cell renders, so it is
            // stripped. Setting SelectedValue to a value missing from a list throws
            // ArgumentOutOfRangeException.
            GridViewRow gr = (e.CommandSource as LinkButton).NamingContainer as GridViewRow;
            if (e.CommandName == "gEdit")
            {
                show_hide_modal_btn(true);
                hid_ovt.Value = gr.Cells[0].Text.Replace("&nbsp;", "");
                ddl_bg.SelectedValue = gr.Cells[1].Text.Replace("&nbsp;", "");
                ddl_grp.SelectedValue = gr.Cells[3].Text.Replace("&nbsp;", "");
                txt_rate.Text = gr.Cells[5].Text.Replace("&nbsp;", "");
                txt_desc.Text = gr.Cells[6].Text.Replace("&nbsp;", "");
                // Dates are copied as the grid renders them. DML later treats them as
                // day-month-year through Global.DMYtoYMD.
                txt_datefrm.Text = gr.Cells[7].Text.Replace("&nbsp;", "");
                txt_date_to.Text = gr.Cells[8].Text.Replace("&nbsp;", "");
            }

        }
        protected void btn_clear_Click(object sender, EventArgs e)
        {
            Reset();
        }
        protected void btn_update_Click(object sender, EventArgs e)
        {
            // The end date becomes today's system date before DML runs with "H". Unlike save, this
            // handler does not rebind the grid.
            txt_date_to.Text = dt.ToString("dd-MM-yyyy");
            DML("H");
            divMessage.Visible = !dml_failed;
            lblMessage.Text = Global.update_msg;
            txt_datefrm.Text = Global.YMDtoDMY(txt_datefrm.Text);
            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
        }
    }
}
