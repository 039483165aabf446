/*
 * Maintains PO sections with one form and a grid. The grid lists every section from
 * SP_GETALL_VALVIVEL_PO_SECTIONS, an edit link copies a row's cells into the form, and save sends
 * the form to SP_DML_VALVIVEL_PO_SECTIONS. hid_sec decides the mode: empty means insert, filled
 * means update of that section.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace HRMS.Purcahsing
{
    public partial class Sections : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetAll();
            }
        }

        /// <summary>
        /// All values come straight from the form controls; dml_type is "I" or "U" as
        /// btn_save_Click decides.
        /// </summary>
        private void DML(string dml_type)
        {
            obj_db = new Database();
            spParam = new SqlParameter[11];
            spParam[0] = obj_db.dbParameter("@PO_SECTION_ID", hid_sec.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@PO_SECTION_CODE", txt_code.Text, "String", "In");
            spParam[2] = obj_db.dbParameter("@PO_SECTION_NAME", txt_name.Text, "String", "In");
            spParam[3] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
            spParam[4] = obj_db.dbParameter("@START_DATE", txt_dt_frm.Text, "DateTime", "In");
            // A blank end date is sent as Convert.DBNull.ToString(); the start date is sent as
            // typed, and req_dt_frm is what requires it.
            spParam[5] = obj_db.dbParameter("@END_DATE", txt_dt_to.Text == "" ? Convert.DBNull.ToString() : txt_dt_to.Text, "DateTime", "In");
            // A missing u_id or s_id in Session becomes "" rather than throwing.
            spParam[6] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"]?.ToString() ?? "", "Int32", "In");
            spParam[7] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"]?.ToString() ?? "", "Int32", "In");
            spParam[8] = obj_db.dbParameter("@CREATED_BY", Session["u_id"]?.ToString() ?? "", "Int32", "In");
            spParam[9] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[10] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

            // The value read back from @POUT at index 10 goes into hid_sec. Example: hid_sec is
            // "", save calls DML("I"), hid_sec then holds the returned value, and the next save
            // calls DML("U").
            hid_sec.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_PO_SECTIONS", spParam, 10);
        }

        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@PO_SECTION_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_PO_SECTIONS", spParam);

            // An empty result leaves the grid unbound.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_sec.Value == "")
            {
                DML("I");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_sec.Value != "")
            {
                DML("U");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
            // The grid is reloaded after every save so it shows the saved values.
            GetAll();
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "gedit")
            {
                // Cells are read by position 0 to 5, so the grid's column order must match.
                // GridView shows an empty cell as "&nbsp;", which is removed, and in name and
                // description dropping "amp;" turns "&amp;" into "&", so "R&amp;D" becomes "R&D".
                hid_sec.Value = gvr.Cells[0].Text.Replace("&nbsp;", "");
                txt_code.Text = gvr.Cells[1].Text.Replace("&nbsp;", "");
                txt_name.Text = gvr.Cells[2].Text.Replace("&nbsp;", "").Replace("amp;", "");
                txt_desc.Text = gvr.Cells[3].Text.Replace("&nbsp;", "").Replace("amp;", "");
                txt_dt_frm.Text = gvr.Cells[4].Text.Replace("&nbsp;", "");
                txt_dt_to.Text = gvr.Cells[5].Text.Replace("&nbsp;", "");

            }
        }
    }
}
