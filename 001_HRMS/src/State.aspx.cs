/*
 * Maintains states on one page that holds both an entry form and a grid. The first request binds
 * the country list and the grid. A row's edit link copies that row's cells into the form and into
 * hid_state. Save inserts or updates through DML and then rebinds the grid. DML rewrites the date
 * boxes into year-month-day, and btnSave_Click converts them back after the grid refresh.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS
{
    public partial class State : System.Web.UI.Page
    {
        Database obj_db = null;
        SqlParameter[] spParams = null;
        DataSet ds = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response, so DML always has both session values.
            if ((Session["s_id"]) == null || (Session["u_id"]) == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (Page.IsPostBack == false)
            {
                BindCountry();
                GetAllGrid();
            }
        }

        private void BindCountry()
        {
            obj_db = new Database();
            ds = new DataSet();
            // The columns are renamed to id and desc to match the value and text fields set below.
            ds = obj_db.Local_GetDataSet("select COUNTRY_ID AS id,COUNTRY_NAME AS [desc] from SLC_COUNTRY");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_country.DataValueField = "id";
                ddl_country.DataTextField = "desc";
                ddl_country.DataSource = ds;
                ddl_country.DataBind();
                ListItem ls = new ListItem("--- Select ---", "");
                ddl_country.Items.Insert(0, ls);
            }
        }

        private void GetAllGrid()
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            ds = new DataSet();
            // Sends '%' rather than one state id to SP_GET_SLC_STATE.
            spParams[0] = obj_db.dbParameter("@STATE_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SLC_STATE", spParams);
            // Zero rows leaves the grid unbound and showing its previous content.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }

        private void DML(string dml_type)
        {
            // Converts in place; btnSave_Click turns the text back into day-month-year after the
            // call.
            txt_frm_date.Text = Global.DMYtoYMD(txt_frm_date.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
            obj_db = new Database();
            spParams = new SqlParameter[11];
            spParams[0] = obj_db.dbParameter("@STATE_ID", hid_state.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@STATE_NAME", txt_name.Text, "String", "In");
            spParams[2] = obj_db.dbParameter("@DATE_FROM", txt_frm_date.Text, "DateTime", "In");
            spParams[3] = obj_db.dbParameter("@DATE_TO", txt_date_to.Text, "DateTime", "In");
            spParams[4] = obj_db.dbParameter("@TITLE", txt_title.Text, "String", "In");
            // Slot 10 is filled out of sequence; all 11 slots, 0 to 10, are assigned.
            spParams[10] = obj_db.dbParameter("@COUNTRY_ID", ddl_country.SelectedValue, "Int32", "In");
            spParams[5] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[8] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[9] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // The output is slot 9; its value replaces hid_state, so after an insert, further
            // saves update that same state until another row is picked.
            hid_state.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_STATE", spParams, 9);
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // An empty hid_state means insert; a value set by a row edit or an earlier save means
            // update.
            if (this.hid_state.Value == "")
            {
                DML("I");
                GetAllGrid();
                txt_frm_date.Text = Global.YMDtoDMY(txt_frm_date.Text);
                txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else
            {
                if (this.hid_state.Value != "")
                {
                    DML("U");
                    GetAllGrid();
                    txt_frm_date.Text = Global.YMDtoDMY(txt_frm_date.Text);
                    txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
            }
        }

        /// <summary>
        /// Cell positions are fixed: 0 id, 1 name, 2 country id, 4 date from, 5 date to, 6 title;
        /// cell 3 is not read. Empty bound cells render as "&amp;nbsp;", which is stripped so blank
        /// fields stay blank.
        /// </summary>
        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
           LinkButton lnkbtn = (LinkButton)e.CommandSource;
           GridViewRow gvr = (GridViewRow)lnkbtn.NamingContainer;

            if (e.CommandName == "gEdit")
            {
                hid_state.Value = gvr.Cells[0].Text.Replace("&nbsp;", "");
                txt_name.Text = gvr.Cells[1].Text.Replace("&nbsp;", "");
                // The country id must already be in ddl_country; setting SelectedValue to a value
                // that is not in the list throws ArgumentOutOfRangeException.
                this.ddl_country.SelectedValue = gvr.Cells[2].Text.Replace("&nbsp;", "");
                // Dates are copied as the grid shows them, and a later save runs them through
                // DMYtoYMD, so the grid must display them in day-month-year order.
                txt_frm_date.Text = gvr.Cells[4].Text.Replace("&nbsp;", "");
                txt_date_to.Text = gvr.Cells[5].Text.Replace("&nbsp;", "");
                txt_title.Text = gvr.Cells[6].Text.Replace("&nbsp;", "");
            }
        }
    }
}
