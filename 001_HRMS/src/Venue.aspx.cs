/*
 * Maintains venues through a form for name, address, city and date range, alongside a grid of
 * saved venues. The hidden field hid_venue decides the mode: when it is empty the next save
 * inserts, and when it holds a value the save updates. Both the grid's edit command and a
 * successful insert fill it. Dates are typed day-month-year, rewritten to year-month-day only for
 * the stored procedure call and converted back afterwards.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace HRMS
{
    public partial class Venue : System.Web.UI.Page
    {
        Database Obj_db;
        SqlParameter[] SpParams;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                BindCity();
                GetVenue();
            }
        }

        private void BindCity()
        {
            Obj_db = new Database();
            ds = new DataSet();
            // City ids and names are aliased to id and desc, the fields the dropdown binds to; the
            // placeholder added below has an empty value.
            ds = Obj_db.Local_GetDataSet("select CITY_ID as id,CITY_NAME as [desc] from VALVIVEL_CITY");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_city.DataTextField = "desc";
                ddl_city.DataValueField = "id";
                ddl_city.DataSource = ds;
                ddl_city.DataBind();
                ListItem Item = new ListItem("--- Select ---", "");
                ddl_city.Items.Insert(0, Item);
            }
        }

        private void DML(string dmltype)
        {
            // The text boxes themselves are rewritten through Global.DMYtoYMD, and btn_save_Click
            // converts them back after the call returns.
            txt_dt_frm.Text = Global.DMYtoYMD(txt_dt_frm.Text);
            txt_dt_to.Text = Global.DMYtoYMD(txt_dt_to.Text);
            Obj_db = new Database();
            SpParams = new SqlParameter[11];
            SpParams[0] = Obj_db.dbParameter("@VENUE_ID", hid_venue.Value, "Int32", "In");
            SpParams[1] = Obj_db.dbParameter("@VENUE_NAME", txt_name.Text, "String", "In");
            SpParams[2] = Obj_db.dbParameter("@COMPLETE_ADDRESS", txt_address.Text, "String", "In");
            SpParams[3] = Obj_db.dbParameter("@CITY_ID",ddl_city.SelectedValue, "Int32", "In");
            SpParams[4] = Obj_db.dbParameter("@DATE_FROM", txt_dt_frm.Text, "DateTime", "In");
            SpParams[5] = Obj_db.dbParameter("@DATE_TO",txt_dt_to.Text, "DateTime", "In");
            SpParams[6] = Obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[7] = Obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            SpParams[8] = Obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[9] = Obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
            SpParams[10] = Obj_db.dbParameter("@DML", dmltype, "String", "In");
            // 9 is the slot of @P_OUT; its returned value is stored in hid_venue, so after an
            // insert, later saves on the same page send U.
            hid_venue.Value = Obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_VENUE", SpParams, 9);
        }

        private void GetVenue()
        {
            Obj_db = new Database();
            SpParams = new SqlParameter[1];
            ds = new DataSet();
            SpParams[0] = Obj_db.dbParameter("@VENUE_ID", "%", "String", "In");
            ds = Obj_db.Local_GetDataSetSP("SP_GET_VALVIVEL_HR_VENUE", SpParams);
            // The grid is bound only when venues exist.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // Example: a fresh form has hid_venue empty and sends I; after that insert, or after
            // picking a row with gedit, hid_venue holds the id and the next save sends U.
            if (hid_venue.Value == "")
            {
                DML("I");
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if(hid_venue.Value!="")
            {
                DML("U");
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
            // Converted back through Global.YMDtoDMY so the form shows the dates in the format
            // they were typed.
            txt_dt_frm.Text = Global.YMDtoDMY(txt_dt_frm.Text);
            txt_dt_to.Text = Global.YMDtoDMY(txt_dt_to.Text);
            GetVenue();
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The clicked LinkButton's naming container is the grid row whose cells are copied
            // into the form.
            GridViewRow row = (GridViewRow)(((System.Web.UI.WebControls.LinkButton)e.CommandSource).NamingContainer);
            if (e.CommandName == "gedit")
            {
               hid_venue.Value = row.Cells[0].Text;
               // GridView renders empty cells as &nbsp; and HTML-encodes text, so each cell is
               // stripped of &nbsp; and decoded before it goes back into the form.
               txt_name.Text = HttpUtility.HtmlDecode(row.Cells[1].Text.Replace("&nbsp;", ""));
               txt_address.Text = HttpUtility.HtmlDecode(row.Cells[2].Text.Replace("&nbsp;", ""));
               // The city id is read from cell 4; cell 3 is skipped.
               ddl_city.SelectedValue = row.Cells[4].Text.Replace("&nbsp;", "");
               txt_dt_frm.Text = row.Cells[5].Text.Replace("&nbsp;", "");
               txt_dt_to.Text = row.Cells[6].Text.Replace("&nbsp;", "");
            }
        }
    }
}
