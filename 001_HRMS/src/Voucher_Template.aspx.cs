/*
 * Runs a page that edits a voucher template: a header with title, description and voucher type,
 * plus a grid of account lines with debit, credit and description. Every database call goes
 * through stored procedures or one SQL query via the Database helper, and the hidden field
 * hid_v_template carries the header id across postbacks. The header must exist before lines can be
 * added, because DML writes the new header id back into that field and the line procedures take it
 * as their parent key. After each line change the grid is rebound with a blank entry row and the
 * debit and credit totals are recomputed by Sum.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace HRMS
{
    public partial class Voucher_Template : System.Web.UI.Page
    {
        #region Class level data member

        /// <summary>
        /// Parameter array rebuilt at the right size by each data-access method before its stored
        /// procedure call, so its contents only matter during that call.
        /// </summary>
        private System.Data.SqlClient.SqlParameter[] spParam;
        private Database db_obj = new Database();
        /// <summary>
        /// Shared result set, overwritten by each query method; GetAllDetail leaves the line table
        /// here and also in ViewState.
        /// </summary>
        DataSet ds;

        #endregion

        #region Public event handler

        protected void Page_Load(object sender, EventArgs e)
        {
            // Either missing session key sends the user to the login page; Response.Redirect with
            // one argument ends the response, so nothing below runs.
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                Get_Voucher_Type();

                // An encrypted header id in the query string opens an existing template; without
                // it the hidden field stays empty and the page starts a new one.
                if (Request.QueryString["id"] != null)
                {
                    hid_v_template.Value = Global.Decrypt(Request.QueryString["id"]).ToString();
                    GetAll();
                }

                // Sum runs before GetAllDetail binds the grid, so it totals whatever rows the grid
                // holds at that moment.
                Sum();
                // Binds the lines for the current header id, or for an empty id when no template
                // was opened, and always appends the blank entry row.
                GetAllDetail();
            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hidden field means the header was never saved, so it is inserted; otherwise
            // the stored id is updated.
            if (hid_v_template.Value == "")
            {
                DML("I");
                // GetAll reloads the header with the id that DML just wrote into the hidden field,
                // which also rebinds the lines.
                GetAll();
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
                diverrmessage.Visible = false;
            }
            else if (hid_v_template.Value != "")
            {
                DML("U");
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
                GetAll();
            }

        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("V_Template_Index.aspx");
        }
        #endregion

        #region Private & Public Data Access Methods

        /// <summary>
        /// Fills the voucher type list from the lookup procedure, using the "id" column as value
        /// and "desc" as text.
        /// </summary>
        private void Get_Voucher_Type()
        {
            db_obj = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            ds = new DataSet();
            spParam[0] = db_obj.dbParameter("@LOOKUP_TYPE", "VOUCHER_TYPE", "String", Global.param_IN);

            ds = db_obj.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataValueField = "id";
                ddl_type.DataTextField = "desc";
                ddl_type.DataSource = ds.Tables[0];
                ddl_type.DataBind();

                // The placeholder carries an empty value and is inserted after DataBind so the
                // binding does not replace it.
                ListItem lst = new ListItem("---- Select ----", "");
                ddl_type.Items.Insert(0, lst);
            }
            else
            {
                ListItem lst = new ListItem("No Data Found.", "");
                ddl_type.Items.Insert(0, lst);
            }
        }

        /// <summary>
        /// Loads one header by the id in hid_v_template into the form; when no row comes back the
        /// fields keep their current values.
        /// </summary>
        private void GetAll()
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            spParam[0] = db_obj.dbParameter("VOUCHER_TEMP_ID", hid_v_template.Value, "String", Global.param_IN);

            ds = db_obj.Local_GetDataSetSP("SP_GET_VOUCHER_TEMPLATE_HEADERS", spParam);

            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_title.Text = ds.Tables[0].Rows[0]["VOUCHER_TEMP_TITLE"].ToString();
                txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                // Setting SelectedValue requires that the stored type already exists in ddl_type,
                // so Get_Voucher_Type must have run first.
                ddl_type.SelectedValue = ds.Tables[0].Rows[0]["VOUCHER_TYPE"].ToString();

                GetAllDetail();
            }
        }

        /// <summary>
        /// Reads all lines of the current header, passing "%" as the detail id to the line
        /// procedure, and binds them to the grid.
        /// </summary>
        private void GetAllDetail()
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[2];
            spParam[0] = db_obj.dbParameter("@VOUCHER_TEMP_DETAIL_ID", "%", "String", Global.param_IN);
            spParam[1] = db_obj.dbParameter("@VOUCHER_TEMP_ID", hid_v_template.Value, "String", Global.param_IN);

            ds = db_obj.Local_GetDataSetSP("SP_GET_VOUCHER_TEMPLATE_LINES", spParam);
            // An empty row is appended so the grid always ends with one blank line where a new
            // account can be entered and added.
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            GridView1.DataSource = ds;
            GridView1.DataBind();

            // The bound table, blank row included, is kept in ViewState under "dt_gl".
            this.ViewState["dt_gl"] = ds.Tables[0];
        }

        /// <summary>
        /// Inserts or updates the header depending on dml_type ("I" or "U") and stores the
        /// procedure's output value in hid_v_template.
        /// </summary>
        private void DML(string dml_type)
        {
            db_obj = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[9];
            spParam[0] = db_obj.dbParameter("@VOUCHER_TEMP_ID", hid_v_template.Value, "Int32", Global.param_IN);
            spParam[1] = db_obj.dbParameter("@VOUCHER_TYPE", ddl_type.SelectedValue, "String", Global.param_IN);
            spParam[2] = db_obj.dbParameter("@VOUCHER_TEMP_TITLE", txt_title.Text, "String", Global.param_IN);
            spParam[3] = db_obj.dbParameter("@DESCRIPTION", txt_desc.Text, "String", Global.param_IN);
            spParam[4] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", Global.param_IN);
            spParam[5] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", Global.param_IN);
            spParam[6] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", Global.param_IN);
            // Output parameter at index 7; ExecuteSP_GetReturnStringVal is given that index and
            // returns its value, the header id used by later saves and line calls.
            spParam[7] = db_obj.dbParameter("@POUT", "0", "Int32", Global.param_OUT);
            spParam[8] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", Global.param_IN);

            hid_v_template.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_VOUCHER_TEMPLATE_HEADERS", spParam, 7);
        }

        /// <summary>
        /// Writes one line for the current header with dml_type "I" or "U"; debit and credit are
        /// passed as Double parameters, so callers strip formatting first.
        /// </summary>
        private void DML_Detail(string dml_type, string id, string comb_id, string accounted_dr, string accounted_cr, string desc)
        {
            db_obj = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[11];
            spParam[0] = db_obj.dbParameter("@VOUCHER_TEMP_ID", hid_v_template.Value, "Int32", Global.param_IN);
            spParam[1] = db_obj.dbParameter("@VOUCHER_TEMP_DETAIL_ID", id, "Int32", Global.param_IN);
            spParam[2] = db_obj.dbParameter("@CODE_COMBINATION_ID", comb_id, "Int32", Global.param_IN);
            spParam[3] = db_obj.dbParameter("@DESCRIPTION", desc, "String", Global.param_IN);
            spParam[4] = db_obj.dbParameter("@ACCOUNTED_DR", accounted_dr, "Double", Global.param_IN);
            spParam[5] = db_obj.dbParameter("@ACCOUNTED_CR", accounted_cr, "Double", Global.param_IN);
            spParam[6] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", Global.param_IN);
            spParam[7] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", Global.param_IN);
            spParam[8] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", Global.param_IN);
            spParam[9] = db_obj.dbParameter("@POUT", "0", "Int32", Global.param_OUT);
            spParam[10] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", Global.param_IN);

            // The returned value is assigned to the local parameter only, so nothing outside this
            // method sees it.
            id = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_VOUCHER_TEMPLATE_LINES", spParam, 9);
        }

        /// <summary>
        /// Adds up every non-empty debit and credit box in the grid, blank row included, and shows
        /// both totals.
        /// </summary>
        private void Sum()
        {
            double dr_total = 0, cr_total = 0;
            foreach (GridViewRow g_row in GridView1.Rows)
            {
                TextBox txt_debit = (TextBox)g_row.FindControl("txt_debit");
                TextBox txt_credit = (TextBox)g_row.FindControl("txt_credit");
                if (txt_debit.Text != "")
                {
                    double d1 = Convert.ToDouble(txt_debit.Text);
                    dr_total = dr_total + d1;
                }
                if (txt_credit.Text != "")
                {
                    double d1 = Convert.ToDouble(txt_credit.Text);
                    cr_total = cr_total + d1;
                }
            }
            // The format adds thousands separators and two decimals, for example 1234.5 becomes
            // "1,234.50".
            txt_dr.Text = Convert.ToDecimal(dr_total).ToString("#,##0.00");
            txt_cr.Text = Convert.ToDecimal(cr_total).ToString("#,##0.00");
        }

        /// <summary>
        /// Rebinds the lines, which restores the trailing blank row, then recomputes the totals.
        /// </summary>
        private void AddNewRowToGrid()
        {
            GetAllDetail();
            Sum();
        }
        #endregion

        #region Grid & button event handler

        protected void GridView1_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            // The command source is a LinkButton inside a grid row; its naming container gives the
            // row whose controls are read below.
            GridViewRow gvrow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;

            int rowindex = gvrow.RowIndex;

            if (e.CommandName == "g_add")
            {
                string id = ((Label)gvrow.FindControl("lbl_id") as Label).Text;
                string comb_id = ((HiddenField)gvrow.FindControl("hid_acc") as HiddenField).Value;

                string dr = ((TextBox)gvrow.FindControl("txt_debit") as TextBox).Text;
                string cr = ((TextBox)gvrow.FindControl("txt_credit") as TextBox).Text;
                string desc = ((TextBox)gvrow.FindControl("txt_a_desc") as TextBox).Text;
                double amount;
                // Empty debit or credit is allowed; any other text must parse as a double,
                // otherwise nothing is written and the error message is shown.
                if ((dr != "" && !double.TryParse(dr, out amount)) || (cr != "" && !double.TryParse(cr, out amount)))
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Debit and credit must be numbers...!";
                }
                else if (hid_v_template.Value != "")
                {
                    // A row without a detail id but with a chosen account is new and is inserted;
                    // a row with an id and a description is updated; any other row causes no
                    // database write.
                    if ((id == "") && comb_id != "")
                    {
                        // Formatting is removed before the amounts become Double parameters, for
                        // example "1,200.00" becomes "1200".
                        DML_Detail("I", id, comb_id, dr.Replace(",", "").Replace(".00", ""), cr.Replace(",", "").Replace(".00", ""), desc);
                        GetAll();
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                        diverrmessage.Visible = false;
                        lbl_err_msg.Text = "";
                    }
                    else if (id != "" && desc != "")
                    {
                        DML_Detail("U", id, comb_id, dr.Replace(",", "").Replace(".00", ""), cr.Replace(",", "").Replace(".00", ""), desc);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                        GetAll();
                    }

                    // Runs after either branch, and also when no write happened, so the grid and
                    // totals always reflect the database.
                    AddNewRowToGrid();
                }
                else if (hid_v_template.Value == "")
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Save Header Recorf First...!";
                }
            }
            else if (e.CommandName == "g_dlt")
            {
                // Deletes the clicked line with DML type "D"; only the header and detail ids carry
                // data, the other parameters hold zero or empty placeholders.
                string id = ((Label)gvrow.FindControl("lbl_id") as Label).Text;

                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[11];
                spParam[0] = db_obj.dbParameter("@VOUCHER_TEMP_ID", hid_v_template.Value, "Int32", Global.param_IN);
                spParam[1] = db_obj.dbParameter("@VOUCHER_TEMP_DETAIL_ID", id, "Int32", Global.param_IN);
                spParam[2] = db_obj.dbParameter("@CODE_COMBINATION_ID", "0", "Int32", Global.param_IN);
                spParam[3] = db_obj.dbParameter("@DESCRIPTION", "", "String", Global.param_IN);
                spParam[4] = db_obj.dbParameter("@ACCOUNTED_DR", "0", "Double", Global.param_IN);
                spParam[5] = db_obj.dbParameter("@ACCOUNTED_CR", "0", "Double", Global.param_IN);
                spParam[6] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", Global.param_IN);
                spParam[7] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", Global.param_IN);
                spParam[8] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", Global.param_IN);
                spParam[9] = db_obj.dbParameter("@POUT", "0", "Int32", Global.param_OUT);
                spParam[10] = db_obj.dbParameter("@DML_TYPE", "D", "String", Global.param_IN);

                db_obj.ExecuteSP_GetReturnStringVal("SP_DML_VOUCHER_TEMPLATE_LINES", spParam, 9);

                GetAllDetail();
                Sum();
            }
        }

        /// <summary>
        /// For each data row, a non-empty hid_comb value is copied into hid_acc, so a bound line's
        /// account id is what the add command reads as comb_id.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                HiddenField gv_fn = e.Row.FindControl("hid_acc") as HiddenField;
                HiddenField gv_dpt = e.Row.FindControl("hid_comb") as HiddenField;

                if (gv_dpt.Value != "")
                {
                    gv_fn.Value = gv_dpt.Value;
                }
            }
        }

        /// <summary>
        /// Loads active account combinations, meaning those whose start date has passed and whose
        /// end date is empty or not yet reached, and opens a popup list of them for the clicked
        /// row.
        /// </summary>
        protected void btn_lov_Click(object sender, EventArgs e)
        {
            db_obj = new Database();

            string sql = "select CODE_COMBINATION_ID, account_id,DESCRIPTION " +
                         " from GL_CODE_COMBINATIONS where getdate() between START_DATE_ACTIVE and isnull(END_DATE_ACTIVE,getdate())";

            ds = new DataSet();
            ds = db_obj.Local_GetDataSet(sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                //get row index no. 
                GridViewRow gvr = (GridViewRow)((Control)sender).Parent.Parent;
                int row_no = gvr.RowIndex;

                // Find Hidden Field
                HiddenField hid_account = (HiddenField)GridView1.Rows[row_no].Cells[0].FindControl("hid_acc");
                TextBox txt_dr = (TextBox)GridView1.Rows[row_no].Cells[0].FindControl("txt_debit");
                TextBox txt_account = (TextBox)GridView1.Rows[row_no].Cells[0].FindControl("txt_acc");

                // Maps the client ids of the row's account hidden field and account text box to
                // the numbers 1 and 2; the popup receives this map through the session key named
                // in its query string.
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_account.ClientID, 1);
                rtn_info.Add(txt_account.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;

                // Focus moves to the row's debit box so entry can continue after the account is
                // chosen.
                this.Page.SetFocus(txt_dr.ClientID);
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            string u = "/Lov/lov.aspx";
            // The script opens the list page with the session key names as query values and is
            // written straight into the response.
            string s = "window.open('" + u + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        #endregion

        /// <summary>
        /// Recomputes totals and reformats the changed debit box to "#,##0.00"; a non-numeric entry
        /// in any row's debit or credit makes Sum throw, which is caught here.
        /// </summary>
        protected void txt_debit_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Sum();
                System.Web.UI.WebControls.TextBox txt_debit;
                GridViewRow gvr = (GridViewRow)((Control)sender).Parent.Parent;
                txt_debit = (System.Web.UI.WebControls.TextBox)gvr.FindControl("txt_debit");
                if (txt_debit.Text != "")
                {
                    txt_debit.Text = Convert.ToDecimal(txt_debit.Text).ToString("#,##0.00");
                }
                diverrmessage.Visible = false;
            }
            catch (FormatException)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "Debit and credit must be numbers...!";
            }
        }

        /// <summary>
        /// Same as the debit handler, for the credit box of the changed row.
        /// </summary>
        protected void txt_credit_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Sum();
                System.Web.UI.WebControls.TextBox txt_credit;
                GridViewRow gvr = (GridViewRow)((Control)sender).Parent.Parent;
                txt_credit = (System.Web.UI.WebControls.TextBox)gvr.FindControl("txt_credit");
                if (txt_credit.Text != "")
                {
                    txt_credit.Text = Convert.ToDecimal(txt_credit.Text).ToString("#,##0.00");
                }
                diverrmessage.Visible = false;
            }
            catch (FormatException)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "Debit and credit must be numbers...!";
            }
        }


        /// <summary>
        /// Redirecting to the page without a query string starts an empty template with no header
        /// id.
        /// </summary>
        protected void btn_clear_Click(object sender, EventArgs e)
        {
            Response.Redirect("Voucher_Template.aspx");
        }
    }
}
