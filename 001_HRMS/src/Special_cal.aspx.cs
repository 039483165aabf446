/*
 * Edits one special period type, made up of header fields and a module choice, together with its
 * periods in a grid. On a first request with an encrypted id query string, the page decrypts the
 * id into hid_period_type, fills the header through GetAll and shows the grid. Every first request
 * then binds the period rows with GetAllDtl. Save inserts or updates the header through DML,
 * depending on whether hid_period_type is empty, and stores the returned id back there. A gAdd in
 * the grid saves that row through DML_DETAIL under the same hid_period_type and rebinds, so
 * hid_period_type is the key every method shares.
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
    public partial class Special_cal : System.Web.UI.Page
    {

        /// <summary>
        /// Each method assigns fresh instances before use, so nothing carries over between methods
        /// except hid_period_type and the page controls.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so later handlers can read
            // Session["u_id"] and Session["s_id"] without a null check.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // Without an id the page starts a new period type. hid_period_type stays empty, so
                // GetAllDtl below is called with an empty id, and the first Save inserts.
                if (Request.QueryString["id"]!= null)
                {
                    hid_period_type.Value = Global.Decrypt(Request.QueryString["id"]);
                    GetAll();
                    GridView1.Visible = true;
                }
                GetAllDtl();
            }
        }

        /// <summary>
        /// Copies the first returned row into the header controls; with no rows the controls keep
        /// their current values.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@PERIOD_TYPE_ID", hid_period_type.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_AP_OTHER_PERIOD_TYPES", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_name.Text = ds.Tables[0].Rows[0]["PERIOD_TYPE"].ToString();
                txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                txt_period_year.Text = ds.Tables[0].Rows[0]["PERIODS_PER_YEAR"].ToString();
                // Each of the letters "R", "T", "P" and "K" ticks exactly one box. Any other
                // value, including empty, leaves all four unticked.
                chk_r_inv.Checked = ds.Tables[0].Rows[0]["MODULE"].ToString() == "R" ? true : false;
                chk_with_h_tax.Checked = ds.Tables[0].Rows[0]["MODULE"].ToString() == "T" ? true : false;
                chk_pay_term.Checked = ds.Tables[0].Rows[0]["MODULE"].ToString() == "P" ? true : false;
                chk_key.Checked = ds.Tables[0].Rows[0]["MODULE"].ToString() == "K" ? true : false;
            }
        }

        /// <summary>
        /// Loads the periods that belong to hid_period_type, passing "%" for the period id. It then
        /// appends exactly one empty row, so the grid always shows a blank row that
        /// GridView1_RowCommand can insert.
        /// </summary>
        private void GetAllDtl()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@PERIOD_TYPE_ID", hid_period_type.Value, "String", "In");
            spParam[1] = obj_db.dbParameter("@PERIOD_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_AP_OTHER_PERIODS", spParam);
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }

        /// <summary>
        /// Writes the header through SP_DML_SYS_AP_OTHER_PERIOD_TYPES with dml_type "I" or "U" from
        /// btn_save_Click. On insert the empty hid_period_type is sent as the id.
        /// </summary>
        private void DML(string dml_type)
        {

            obj_db = new Database();
            spParam = new SqlParameter[27];
            spParam[0] = obj_db.dbParameter("@PERIOD_TYPE_ID", hid_period_type.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@PERIOD_TYPE", txt_name.Text, "String", "In");
            // The module letter follows the first ticked box in the order R, T, P, K. For example,
            // with both chk_with_h_tax and chk_key ticked it sends "T", and with none ticked it
            // sends an empty string. DML_DETAIL uses the same rule.
            spParam[2] = obj_db.dbParameter("@MODULE", chk_r_inv.Checked ? "R" : chk_with_h_tax.Checked ? "T" : chk_pay_term.Checked ? "P" : chk_key.Checked ? "K" : "", "String", "In");
            spParam[3] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[4] = obj_db.dbParameter("@PERIODS_PER_YEAR", txt_period_year.Text, "Int32", "In");
            spParam[5] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
            spParam[6] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[7] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[8] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[9] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[10] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[11] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[12] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[24] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[25] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParam[26] = obj_db.dbParameter("@P_OUT", Convert.DBNull.ToString(), "Int32", "Out");
            // The value the helper returns for @P_OUT (index 26) replaces hid_period_type. After
            // an insert, later saves and grid rows therefore use the new id, as long as the
            // procedure returns a non-empty one.
            hid_period_type.Value= obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_AP_OTHER_PERIOD_TYPES", spParam, 26);

        }

        /// <summary>
        /// Writes one period row through SP_DML_SYS_AP_OTHER_PERIODS and ties it to the header
        /// through hid_period_type. It repeats the header's name and module; txt_name here is the
        /// page field, not the grid row's box. Date and number arguments are typed text that the
        /// Database helper converts.
        /// </summary>
        private void DML_DETAIL(string dml_type, string period_id, string period_name, string year, string seq, string from_date, string to_date,string due_date)
        {

            obj_db = new Database();
            // The array has 36 slots, and every index from 0 to 35 is filled. Index 35 is set out
            // of order right after index 0, so a new parameter needs a larger size and an unused
            // index.
            spParam = new SqlParameter[36];
            spParam[0] = obj_db.dbParameter("@APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[35] = obj_db.dbParameter("@PERIOD_ID", period_id, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@PERIOD_TYPE_ID", hid_period_type.Value, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@PERIOD_NAME", period_name, "String", "In");
            spParam[3] = obj_db.dbParameter("@MODULE", chk_r_inv.Checked ? "R" : chk_with_h_tax.Checked ? "T" : chk_pay_term.Checked ? "P" : chk_key.Checked ? "K" : "", "String", "In");
            spParam[4] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@STATUS", "", "String", "In");
            spParam[6] = obj_db.dbParameter("@START_DATE", from_date, "DateTime", "In");
            spParam[7] = obj_db.dbParameter("@END_DATE", to_date, "DateTime", "In");
            spParam[8] = obj_db.dbParameter("@PERIOD_TYPE", txt_name.Text, "String", "In");
            spParam[9] = obj_db.dbParameter("@PERIOD_YEAR", year, "Int32", "In");
            spParam[10] = obj_db.dbParameter("@PERIOD_NUM", seq, "Int32", "In");
            spParam[11] = obj_db.dbParameter("@ENTERED_PERIOD_NAME", "", "String", "In");
            spParam[12] = obj_db.dbParameter("@DESCRIPTION","", "String", "In");
            spParam[13] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[17] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[31] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[32] = obj_db.dbParameter("@DUE_DATE", due_date, "DateTime", "In");
            spParam[33] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParam[34] = obj_db.dbParameter("@P_OUT", Convert.DBNull.ToString(), "Int32", "In");
            // The helper's return value is discarded; the caller reloads the grid instead.
            obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_AP_OTHER_PERIODS", spParam,34);

        }
        /// <summary>
        /// An empty hid_period_type means the header has never been saved, so it is inserted and
        /// the period grid is revealed. Otherwise the existing header is updated. The grid is not
        /// rebound here.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_period_type.Value == "")
            {
                DML("I");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
                GridView1.Visible = true;
            }
            else if (hid_period_type.Value != "")
            {
                DML("U");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Leaves without saving and returns to the period type list.
            Response.Redirect("~/Payables/Special Calender/Cal_Index.aspx");
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "gAdd")
            {
                HiddenField hid_pr = (HiddenField)row.FindControl("hid_pr");
                TextBox txt_name = (TextBox)row.FindControl("txt_name");
                TextBox txt_year = (TextBox)row.FindControl("txt_year");
                TextBox txt_pr_no = (TextBox)row.FindControl("txt_pr_no");
                TextBox txt_strt_date = (TextBox)row.FindControl("txt_strt_date");
                TextBox txt_end_date = (TextBox)row.FindControl("txt_end_date");
                TextBox txt_due_date = (TextBox)row.FindControl("txt_due_date");

                // An empty hid_pr marks an unsaved row, such as the blank row GetAllDtl appends,
                // and that row is inserted; any other value updates that period. txt_pr_no goes to
                // DML_DETAIL's seq argument and from there to @PERIOD_NUM. GetAllDtl then rebinds,
                // adding a fresh blank row.
                if (hid_pr.Value == "")
                {
                    DML_DETAIL("I", hid_pr.Value, txt_name.Text, txt_year.Text, txt_pr_no.Text, txt_strt_date.Text, txt_end_date.Text, txt_due_date.Text);
                    GetAllDtl();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_pr.Value != "")
                {
                    DML_DETAIL("U", hid_pr.Value, txt_name.Text, txt_year.Text, txt_pr_no.Text, txt_strt_date.Text, txt_end_date.Text, txt_due_date.Text);
                    GetAllDtl();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
            }
        }
    }
}
