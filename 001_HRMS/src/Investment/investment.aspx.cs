/*
 * Creates or edits a provident-fund investment record for a company and then spreads its amount
 * across employee accounts. On first load the page checks the session, fills the company list and
 * computes the available balance. When an encrypted id arrives in the query string, it decrypts
 * the id into hid_inv and reloads the stored master and member rows. Changing the amount works out
 * the invested percentage into hid_per and the remaining balance, and grid row binding uses that
 * percentage to fill each employee's share. hid_inv carries the master id across postbacks, and
 * every method re-creates the shared db_obj, ds and spParam fields before use.
 */
#region Namespaces
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
#endregion
namespace HRMS.Investment
{
    public partial class investment : System.Web.UI.Page
    {
        #region Define
        /// <summary>
        /// Shared by every data method; each one assigns a new Database before calling it, so no
        /// state carries over between calls.
        /// </summary>
        private Database db_obj;
        private SqlParameter[] spParam;
        private DataSet ds = new DataSet();
        /// <summary>
        /// Set on every request, postbacks included, from the server date returned by
        /// Global.GetSysDate.
        /// </summary>
        private DateTime dt;
        #endregion
        #region Page Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are needed later as the audit user and login ids, so a missing one
            // sends the user back to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            { Response.Redirect("/Login1.aspx"); }

            // The server date must come back exactly as yyyy-MM-dd, otherwise ParseExact throws a
            // FormatException and the page fails.
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd",System.Globalization.CultureInfo.InvariantCulture);
            if (!IsPostBack)
            {
                // Dates are shown as dd-MM-yyyy; DML converts them to yyyy-MM-dd before saving.
                txt_date_frm.Text = dt.ToString("dd-MM-yyyy");
                // Companies are bound before GetAll so that the stored COMPANY_ID can be selected
                // from the existing items.
                bindCompany();
                Get_Opening_Balance();
                if (Request.QueryString["id"] != null)
                {
                    hid_inv.Value = Global.Decrypt(Request.QueryString["id"]);
                    // Runs after Get_Opening_Balance, so in edit mode the computed balance is
                    // replaced by the AVAILABLE_BALANCE stored with the record.
                    GetAll();
                    div.Visible = true;
                    GetAll_Detail();
                     
                }
            }
        }
        #endregion
        #region Get Opening Balance
        private void Get_Opening_Balance()
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];

            // Each account-opening row adds employer and employee opening balances plus two
            // run-result sums for the person's assignment. bal holds the total of all investment
            // amounts, the same on every row, so MAX just picks it once. For example, 150000 of
            // balances less 50000 already invested gives "100,000.00".
            ds = db_obj.Local_GetDataSet("select FORMAT((select SUM(val) - max(isnull(bal,0)) from (select\tisnull(EMPLOYEER_OPENING_BALANCE,0) + isnull(EMPLOYEE_OPENING_BALANCE,0) + isnull(dbo.FN_GET_SUM_RUN_RESULT_VALUES(16,(select distinct ASSIGNMENT_ID from PER_ALL_ASSIGNMENTS where  PERSON_ID = O.employee_id )),0) + isnull(dbo.FN_GET_SUM_RUN_RESULT_VALUES(17,(select distinct ASSIGNMENT_ID from PER_ALL_ASSIGNMENTS where  PERSON_ID = O.employee_id )),0) as val, (select isnull(SUM(Amount),0) from PF_INVESTMENT_MASTER) as bal from PF_ACCOUNT_OPENING O) as a),'#,#.00')  as total_amount");
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The text keeps its thousands separators, and txt_amount_TextChanged later
                // converts it back to a number.
                txt_opn_bal.Text = ds.Tables[0].Rows[0]["total_amount"].ToString();
                
            }
        }
        #endregion
        #region GetAll
        private void GetAll()
        {
            db_obj = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
           
                // The master id is sent as a string even though DML sends it as Int32.
                spParam[0] = db_obj.dbParameter("@id", hid_inv.Value, "String", "In");

                ds = db_obj.Local_GetDataSetSP("sp_getall_PF_INVESTMENT_MASTER", spParam);
                // If no row comes back, the fields keep the values set during page load.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_comp.SelectedValue = ds.Tables[0].Rows[0]["COMPANY_ID"].ToString();
                    txt_amount.Text = ds.Tables[0].Rows[0]["amount"].ToString();
                    txt_date_frm.Text = ds.Tables[0].Rows[0]["date_from"].ToString();
                    txt_date_to.Text = ds.Tables[0].Rows[0]["date_to"].ToString();
                    txt_opn_bal.Text = ds.Tables[0].Rows[0]["AVAILABLE_BALANCE"].ToString();
                    txt_balance.Text = ds.Tables[0].Rows[0]["REMAINING_BALANCE"].ToString();
                }
            
        }

        #endregion
        #region Bind Company
        private void bindCompany()
        {
            db_obj = new Database();
            ds = new DataSet();
            // desc is bracketed because it is an SQL keyword.
            ds = db_obj.Local_GetDataSet("select COMPANY_ID as id,COMPANY_NAME as [desc] from PF_COMPANIES");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_comp.DataTextField = "desc";
                ddl_comp.DataValueField = "id";
                ddl_comp.DataSource = ds;
                ddl_comp.DataBind();
                // The placeholder item has an empty value and is inserted at the top after
                // binding.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_comp.Items.Insert(0, li);

            }
        }
        #endregion
        #region Bind employees
        private void Get_Employee()
        {
            db_obj = new Database();
            ds = new DataSet();

            // Returns one row per account-opening record. inv_mem_id is an empty string, so
            // btn_save_dtl_Click treats every row as an insert. Tot_OPN_PF uses the same balance
            // formula as the opening-balance query, but it looks up the run-result ids by lookup
            // code.
            ds = db_obj.Local_GetDataSet("select ''as inv_mem_id, O.EMPLOYEE_ID as ACCOUNT_ID, (select first_name + ' ' + last_name as name from per_all_people as p where p.person_id = o.employee_id and GETDATE() between p.EFFECTIVE_START_DATE and isnull(p.EFFECTIVE_END_DATE, getdate())) as name, FORMAT(EMPLOYEE_OPENING_BALANCE,'#,#.00') as EMPLOYEE_OPENING_BALANCE, (select distinct ASSIGNMENT_ID from PER_ALL_ASSIGNMENTS where PERSON_ID = O.employee_id ), FORMAT(ISNULL(EMPLOYEE_OPENING_BALANCE, 0) + ISNULL(EMPLOYEER_OPENING_BALANCE, 0) + ISNULL(dbo.FN_GET_SUM_RUN_RESULT_VALUES((select MEANING from FND_LOOKUP_VALUES where LOOKUP_CODE = 'EMP_CONTR_VL_ID'), (select distinct ASSIGNMENT_ID from PER_ALL_ASSIGNMENTS where PERSON_ID = O.employee_id )),0)   + ISNULL(dbo.FN_GET_SUM_RUN_RESULT_VALUES((select MEANING from FND_LOOKUP_VALUES where LOOKUP_CODE = 'EMPL_CONTR_VL_ID'), (select distinct ASSIGNMENT_ID from PER_ALL_ASSIGNMENTS where PERSON_ID = O.employee_id )),0),'#,#.00') Tot_OPN_PF from PF_ACCOUNT_OPENING O");


            // With no rows, the grid keeps whatever it showed before.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ds.Tables[0].Columns.Add(new DataColumn("", typeof(System.Double)));
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
        }
        #endregion
        #region GetAll Detail
        private void GetAll_Detail ()
        { 
            db_obj = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[3];

            spParam[0] = db_obj.dbParameter("@id", hid_inv.Value, "String", "In");
            spParam[1] = db_obj.dbParameter("@dtl_id", "%", "String", "In");
            // The member procedure is given the global system date, not the dates entered on the
            // page.
            spParam[2] = db_obj.dbParameter("@Date", Global.sysdate, "DateTime", "In");

            ds = db_obj.Local_GetDataSetSP("sp_getall_PF_INVESTMENT_MEMBER", spParam);
            // An investment with no saved members leaves the grid unchanged.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        
        }

        #endregion

        #region DML

        private void DML(string dml_type)
        {
            try
            {
                // The dates are converted in place. btn_save_Click converts them back to
                // dd-MM-yyyy after DML returns, whether or not the save failed.
                txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
                txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
                db_obj = new Database();
                // The slots are filled out of order; slot 8 is the output parameter, and its index
                // is passed to ExecuteSP_GetReturnStringVal.
                spParam = new SqlParameter[13];
                spParam[0] = db_obj.dbParameter("@INV_ID", hid_inv.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@Name", ddl_comp.SelectedItem.Text, "String", "In");
                spParam[10] = db_obj.dbParameter("@COMPANY_ID", ddl_comp.SelectedValue, "Int32", "In");
                spParam[2] = db_obj.dbParameter("@Amount", txt_amount.Text, "Double", "In");
                spParam[3] = db_obj.dbParameter("@Date_from", txt_date_frm.Text, "DateTime", "In");
                spParam[4] = db_obj.dbParameter("@date_to", txt_date_to.Text, "DateTime", "In");
                spParam[11] = db_obj.dbParameter("@AVAILABLE_BALANCE", txt_opn_bal.Text, "Double", "In");
                spParam[12] = db_obj.dbParameter("@REMAINING_BALANCE", txt_balance.Text, "Double", "In");
                spParam[5] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[6] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[7] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[8] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[9] = db_obj.dbParameter("@DML_TYPE", dml_type, "Striing", "In");
                // The returned id replaces hid_inv, so after an insert later saves become updates
                // and member rows attach to the new master id.
                hid_inv.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PF_INVESTMENT_MASTER", spParam, 8);

            }
            catch (Exception ex)
            {
                // Showing the error panel is the only failure signal; the click handlers read its
                // visibility to decide what message to show.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        /// <summary>
        /// Saves one member row for the current master and company. Unlike DML, the date text boxes
        /// are passed in whatever format they currently hold.
        /// </summary>
        private void DML_DTL(string dml_type,string id,string empID,string amount,string percentage)
        { 

            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[13];
                spParam[0] = db_obj.dbParameter("@INV_MEM_ID", id, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@INV_ID", hid_inv.Value, "Int32", "In");
                spParam[12] = db_obj.dbParameter("@COMPANY_ID", ddl_comp.SelectedValue, "Int32", "In");
                spParam[2] = db_obj.dbParameter("@EMPLOYEE_ID", empID, "Int32", "In");
                spParam[3] = db_obj.dbParameter("@Amount", amount, "Double", "In");
                spParam[4] = db_obj.dbParameter("@Amt_per", percentage, "Double", "In");
                spParam[5] = db_obj.dbParameter("@Date_from", txt_date_frm.Text, "DateTime", "In");
                spParam[6] = db_obj.dbParameter("@date_to", txt_date_to.Text, "DateTime", "In");
                spParam[7] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[8] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[9] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // Slot 10 is the output parameter whose value the call returns.
                spParam[10] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[11] = db_obj.dbParameter("@DML_TYPE", dml_type, "Striing", "In");
            id = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PF_INVESTMENT_MEMBER", spParam, 10);
        }
        catch (Exception ex)
            {
        diverrmessage.Visible = true;
        lbl_err_msg.Text = ex.Message;
            }
        }
        #region Save
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // Reset first so that the visibility checks below reflect only this save.
            diverrmessage.Visible = false;
            // An empty hidden id means the record has not been stored yet, so it is inserted.
            if (hid_inv.Value == "")
            {
                DML("I");
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.save_msg;
                // The member section appears only when the insert did not fail.
                div.Visible = !diverrmessage.Visible;
            }

            else if (hid_inv.Value != "")
            {
                DML("U");
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.update_msg;
                div.Visible = true;
            }

            // Restores the display format after DML switched the dates to yyyy-MM-dd.
            txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);
            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
        }
        #endregion

        #region GridView RowCommand
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Reads the member id from the first cell of the row that holds the clicked
            // LinkButton; any other command source would fail the cast.
            string id = (((e.CommandSource as LinkButton).NamingContainer) as GridViewRow).Cells[0].Text;
            if (e.CommandName == "g_edit")  
            {
                // Both the master and the member ids are encrypted before going to the detail
                // page.
                Response.Redirect("investment_detail.aspx?id=" + Global.Encrypt(hid_inv.Value)+"&d_id="+Global.Encrypt(id));
            }
        }
        #endregion



        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("investment_Index.aspx");
        }

        #region Amount Text Changed

        protected void txt_amount_TextChanged(object sender, EventArgs e)
         {

            double amt;
            // Cleared first, so an invalid or over-balance amount leaves no percentage, and
            // RowDataBound then skips its allocation.
            hid_per.Value = "";
            if (txt_amount.Text != "" && double.TryParse(txt_amount.Text, out amt))
            {
                double op = Convert.ToDouble(txt_opn_bal.Text);
                // An amount larger than the available balance shows the warning label and disables
                // saving until it is corrected.
                if (amt > op)
                {
                    lbl1.Visible = true;
                    btn_save.Enabled = false;
                    return;
                }
                else
                {
                    lbl1.Visible = false;
                    btn_save.Enabled = true;
                }
                // For example, 25000 out of 100000 gives hid_per = 25 and a remaining balance of
                // 75,000.00.
                hid_per.Value =Convert.ToString(Math.Round((amt / op) * 100,2));
                double bal = Convert.ToDouble(txt_opn_bal.Text)-Convert.ToDouble(txt_amount.Text);
                bal = Math.Round(bal, 2);
                txt_balance.Text =Convert.ToDecimal(bal).ToString("#,##0.00");
                }
            else
            {
                // An empty or non-numeric amount clears the remaining balance.
                txt_balance.Text = "";
            }
             
         }

        #endregion
        #region Btn Get Click
        protected void btn_get_Click(object sender, EventArgs e)
        {
            Get_Employee();
       }
        #endregion
         



        #region GridView row Databound
        protected void GridView1_RowDataBound(object sender,GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Recomputes the percentage for every data row; the handler does not use its
                // arguments, so nulls are accepted.
                txt_amount_TextChanged(null, null);
                if (!diverrmessage.Visible) lbl_err_msg.Text = hid_per.Value;
                if (hid_per.Value == "") return;
                // Each employee's share is their opening total in cell 3 times the percentage; for
                // example, 20000 at 25 gives 5,000.00 in cell 4.
                double op = Math.Round((double.Parse(e.Row.Cells[3].Text) * double.Parse(hid_per.Value)) / 100, 3);
                e.Row.Cells[4].Text = op.ToString("#,#.00");
                // This expresses the share as a percent of the whole investment: 5000 of 25000
                // gives 20.00 in cell 5.
                double per = Math.Round((double.Parse(e.Row.Cells[4].Text) / double.Parse(txt_amount.Text)) * 100, 3);
                e.Row.Cells[5].Text = per.ToString("#,#.00");

            }
        }
        #endregion
        #region Btn_Save_dtl_ Click
        protected void btn_save_dtl_Click(object sender,EventArgs e)
        {
            diverrmessage.Visible = false;
            // Each row is inserted or updated separately, and the message panel reflects the last
            // row processed.
            foreach (GridViewRow item in GridView1.Rows)
            {

                // GridView renders empty cells as &nbsp;, so it is stripped to detect rows that
                // have no member id yet.
                var id = item.Cells[0].Text.Replace("&nbsp;", "");
                var empID = item.Cells[1].Text.Replace("&nbsp;", "");
                var amt = item.Cells[4].Text.Replace("&nbsp;", "");    
                var per = item.Cells[5].Text.Replace("&nbsp;", "");

                if (id == "")
                { 
                DML_DTL("I", id,empID, amt,per);
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.save_msg;
                div.Visible = true;
                }
                else if (id != "")//if inv_mem_id is present
                {
                    DML_DTL("U", id,empID, amt,per);
                    divmessage.Visible = !diverrmessage.Visible;
                    lbl_msg.Text = Global.update_msg;
                    div.Visible = true;
                }
            }
            // After all rows are saved, the grid is reloaded from the stored member rows.
            GetAll_Detail();
        }
        #endregion


        
    }
}
