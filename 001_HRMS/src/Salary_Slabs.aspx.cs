/*
 * Edit form for a salary slab tied to a business group and a grade. Every request parses the
 * system date into dt. On the first request it fills both dropdowns, hides the popup anchor, and,
 * when an encrypted id is present, loads the slab through GetAll, which swaps btn_save for the
 * popup anchor. Save inserts or updates through DML; btn_update sets the end date to today and
 * calls DML with "H". DML rewrites the date boxes into year-month-day, and each handler converts
 * them back for display.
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
    public partial class Salary_Slabs : System.Web.UI.Page
    {
        Database obj_db = null;
        SqlParameter[] spParams = null;
        DataSet ds = null;
        /// <summary>
        /// Today's system date, set in every Page_Load and used by btn_update_Click as the new end
        /// date.
        /// </summary>
        DateTime dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            if ((Session["s_id"]) == null || (Session["u_id"]) == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // ParseExact accepts only the yyyy-MM-dd shape, so any other text from
            // Global.GetSysDate throws; this runs before the postback check, so every request
            // depends on it.
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            if (Page.IsPostBack == false)
            {
                // A new slab starts with btn_save visible and the popup anchor hidden; GetAll
                // swaps them once a stored slab is found.
                show_hide_modal_btn(false);
                // Both lists are bound before GetAll so the stored group and grade ids can be
                // selected among existing items.
                BindBusinessGroup();
                BindGrade();
                if (Request.QueryString["id"] != null)
                {
                    hid_slab.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }
           }
        }

        private void BindGrade()
        {
            obj_db = new Database();
            ds = new DataSet();
            // The columns are renamed to id and desc to match the value and text fields; desc is
            // bracketed because DESC is a SQL keyword.
            ds = obj_db.Local_GetDataSet("select GRADE_ID as id , NAME as [desc] from HR_GRADES");
            if (ds.Tables[0].Rows.Count > 0 )
            {
                ddl_grd.DataTextField = "desc";
                ddl_grd.DataValueField = "id";
                // The whole DataSet is given as the source; binding uses its first table.
                ddl_grd.DataSource = ds;
                ddl_grd.DataBind();
                ListItem ls = new ListItem("---- Select ----", "");
                ddl_grd.Items.Insert(0, ls);
            }
        }

        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@SALARY_SLAB_ID",hid_slab.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_SALARY_SLABS", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A stored slab is shown with the popup anchor instead of the plain save button.
                show_hide_modal_btn(true);
                ddl_bg.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                ddl_grd.SelectedValue = ds.Tables[0].Rows[0]["GRADE_ID"].ToString();               
                txt_rng_frm.Text = ds.Tables[0].Rows[0]["SALARY_RANGE_START"].ToString();
                txt_rng_to.Text = ds.Tables[0].Rows[0]["SALARY_RANGE_END"].ToString();
                txt_inc.Text = ds.Tables[0].Rows[0]["INCREMENT"].ToString();
                txt_date_frm.Text = ds.Tables[0].Rows[0]["DATE_FROM"].ToString();
                txt_date_to.Text = ds.Tables[0].Rows[0]["DATE_TO"].ToString();   
            }
        }
        
        private void BindBusinessGroup()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select BUSINESS_GROUP_ID as id, BUSINESS_GROUP_NAME as [desc] from HR_BUSINESS_GROUP");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_bg.DataTextField = "desc";
                ddl_bg.DataValueField = "id";
                ddl_bg.DataSource = ds;
                ddl_bg.DataBind();
                ListItem ls = new ListItem("---- Select ----", "");
                ddl_bg.Items.Insert(0, ls);
            }
        }

        /// <summary>
        /// Makes btn_modal_popup and btn_save mutually exclusive: true shows the anchor, false
        /// shows the save button.
        /// </summary>
        private void show_hide_modal_btn(bool show_hide)
        {
            btn_modal_popup.Visible = show_hide;           
            btn_save.Visible = !show_hide;
        }

        private void DML(string dml_type)
        {
            // The boxes are overwritten in place; the calling handler converts them back
            // afterwards.
            txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);

            obj_db = new Database();
            spParams = new SqlParameter[14];

            spParams[0] = obj_db.dbParameter("@SALARY_SLAB_ID", hid_slab.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@GRADE_ID", ddl_grd.SelectedValue, "Int32", "In");
            // Thousands separators are stripped, so "1,500" is sent as "1500" for the Double
            // parameter.
            spParams[2] = obj_db.dbParameter("@SALARY_RANGE_START", txt_rng_frm.Text.Replace(",", ""), "Double", "In");
            spParams[3] = obj_db.dbParameter("@SALARY_RANGE_END", txt_rng_to.Text.Replace(",", ""), "Double", "In");
            spParams[4] = obj_db.dbParameter("@INCREMENT", txt_inc.Text.Replace(",", ""), "Double", "In");
            spParams[5] = obj_db.dbParameter("@DATE_FROM", txt_date_frm.Text, "DateTime", "In");
            spParams[6] = obj_db.dbParameter("@DATE_TO", txt_date_to.Text, "DateTime", "In");
            // Slot 12 is filled out of sequence; all 14 slots, 0 to 13, end up assigned.
            spParams[12] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_bg.SelectedValue, "Int32", "In");
            spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[10] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[11] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // @DATE sends the raw system-date text as well as the user's dates.
            spParams[13] = obj_db.dbParameter("@DATE", Global.GetSysDate(), "DateTime", "In");

            // The output is slot 11; a non-empty return makes the next save an update.
            hid_slab.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_HR_SALARY_SLABS", spParams, 11);

        }

       protected void btn_save_Click(object sender, EventArgs e)
        {

            // An empty hid_slab means insert; otherwise the slab is updated.
            if (this.hid_slab.Value == "")
            {
                 DML("I");
                 divMessage.Visible = true;
                 lblMessage.Text = Global.save_msg;
            }
            else if (this.hid_slab.Value != "")
            {
                DML("U");
                divMessage.Visible = true;
                lblMessage.Text = Global.update_msg;
            }
            // Restores the day-month-year display after DML rewrote the boxes.
            txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);
            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
        }

       protected void btn_bck_Click(object sender, EventArgs e)
       {
            Response.Redirect("~/HR/Salary Slabs/SlabIndex.aspx");
       }

       protected void btn_update_Click(object sender, EventArgs e)
       {
           // dt is written as dd-MM-yyyy, the same form a user types, so DML's DMYtoYMD converts
           // it like any other entry.
           txt_date_to.Text = dt.ToString("dd-MM-yyyy");
           // "H" is a third DML type, sent with today as the end date and the rest of the form
           // unchanged.
           DML("H");
           divMessage.Visible = true;
           lblMessage.Text = Global.update_msg;
           txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);
           txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
       }




    }
}
