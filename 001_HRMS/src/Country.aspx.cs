/*
 * Maintains country records from a web form. The first load fills the grid from one stored
 * procedure, and Save inserts or updates through another. The hidden country field keeps the state
 * between postbacks: empty means the next save inserts, and a value means it updates. The edit
 * command copies a grid row back into the form, and the dates are converted to year-month-day only
 * around the database call.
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
    public class Country : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams; DataSet ds;

        protected Button btnSave;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        protected TextBox txt_ctr_code;
        protected HiddenField hid_country;
        protected TextBox txt_title;
        protected TextBox txt_name;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox txt_frm_date;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txt_date_to;
        protected GridView grd;

        protected void Page_Load(object sender, EventArgs e)
        {
            // DML reads both session values into its audit parameters, so a request without either
            // one is sent to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Only the first request loads the grid here; a postback keeps the bound grid, and
            // Save reloads it after writing.
            if (!IsPostBack)
            {
                GetAllGrid();
            }
        }

        //function for the grid details
        private void GetAllGrid()
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            ds = new DataSet();
            spParams[0] = obj_db.dbParameter("@COUNTRY_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SLC_COUNTRY", spParams);
            // The grid is bound only when rows come back, so an empty result leaves any earlier
            // binding on screen.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                    grd.DataBind();
            }
        }

        //dml
        private void DML(string dml_type)
        {
            // The text boxes are overwritten in place in year-month-day form, and btnSave_Click
            // turns them back afterwards, so any other caller must do the same.
            txt_frm_date.Text = Global.DMYtoYMD(txt_frm_date.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
            obj_db = new Database();
            spParams = new SqlParameter[11];
            spParams[0] = obj_db.dbParameter("@COUNTRY_ID", hid_country.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@COUNTRY_NAME", txt_name.Text, "String", "In");
            spParams[2] = obj_db.dbParameter("@DATE_FROM", txt_frm_date.Text, "DateTime", "In");
            spParams[3] = obj_db.dbParameter("@DATE_TO", txt_date_to.Text, "DateTime", "In");
            spParams[4] = obj_db.dbParameter("@TITLE", txt_title.Text, "String", "In");
            spParams[5] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[8] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[9] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParams[10] = obj_db.dbParameter("@COUNTRY_CODE", txt_ctr_code.Text, "String", "In");
            // Index 9 is the @POUT output parameter. Its value goes into the hidden id, so once a
            // record has been inserted, the next save of that form is an update.
            hid_country.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_COUNTRY", spParams, 9);
        }

        //save,update
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The else branch covers every non-empty value, so each click runs exactly one of
            // insert or update.
            if (hid_country.Value == "")
            {
                DML("I");
                GetAllGrid();
                divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;

            }
            else if (hid_country.Value != "")
            {
                DML("U");
                GetAllGrid();
                divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;

            }
            // This step undoes the conversion made at the start of DML, so the user sees the dates
            // in the format they typed.
            txt_frm_date.Text = Global.YMDtoDMY(txt_frm_date.Text);
            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text); 
        }

        //grid edit button
        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The cast runs before the command name is checked, so every command raised by this
            // grid must come from a LinkButton.
            GridViewRow grv = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "gEdit")
            {
                // The grid renders an empty cell as "&nbsp;", so it is stripped; an empty hidden
                // id makes the next save an insert rather than an update.
                hid_country.Value = HttpUtility.HtmlDecode(grv.Cells[0].Text.Replace("&nbsp;", ""));
                txt_title.Text = HttpUtility.HtmlDecode(grv.Cells[1].Text.Replace("&nbsp;", ""));
                txt_name.Text = HttpUtility.HtmlDecode(grv.Cells[2].Text.Replace("&nbsp;", ""));
                // The cell indexes must follow the grid's column order: id, title, name, from
                // date, to date, code.
                txt_frm_date.Text = HttpUtility.HtmlDecode(grv.Cells[3].Text.Replace("&nbsp;", ""));
                txt_date_to.Text = HttpUtility.HtmlDecode(grv.Cells[4].Text.Replace("&nbsp;", ""));
                txt_ctr_code.Text = HttpUtility.HtmlDecode(grv.Cells[5].Text.Replace("&nbsp;", ""));                
            }
        }
    }
}
