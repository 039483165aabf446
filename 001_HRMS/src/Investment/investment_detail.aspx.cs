/*
 * Edits a single member share of an investment, identified by the encrypted master id under query
 * key id and the member id under d_id. On first load Page_Load decrypts d_id into hid_inv_dtl_id,
 * loads that row with GetAll and then binds the employee list. Choosing an employee fills its
 * balance figures. Saving inserts when hid_inv_dtl_id is empty and updates otherwise, and cancel
 * returns to the master page with the same id.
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
    public partial class investment_detail : System.Web.UI.Page
    {
        #region Define
        private Database db_obj;
        private SqlParameter[] spParam;
        private DataSet ds = new DataSet();
        private DateTime dt;
        #endregion
        #region Page Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            { Response.Redirect("/Login1.aspx"); }

            // Runs on every request; the text must be yyyy-MM-dd or ParseExact throws.
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            if (!IsPostBack)
            {
                txt_date_from.Text = dt.ToString("dd-MM-yyyy");
                if (Request.QueryString["d_id"] != null)
                {
                    hid_inv_dtl_id.Value = Global.Decrypt(Request.QueryString["d_id"]);
                    // GetAll runs before the list is bound; the list control keeps the selected
                    // ACCOUNT_ID and applies it when Get_Employee binds the items.
                    GetAll();
                }
                Get_Employee();
            }
        }
        #endregion
        #region Bind employees
        private void Get_Employee()
        {
            db_obj = new Database();
            ds = new DataSet();
            // Each option's value is the account id and its text is the name from the person
            // record effective today, with an open end date counting as today.
            ds = db_obj.Local_GetDataSet("select account_id as id,(select FIRST_NAME+' '+LAST_NAME as name from PER_ALL_PEOPLE as p where p.PERSON_ID=o.employee_id and GETDATE() between p.EFFECTIVE_START_DATE and ISNULL(p.EFFECTIVE_END_DATE,getdate())) as Name from pf_account_opening as o");


            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_emp.DataSource = ds.Tables[0];
                ddl_emp.DataValueField = "id";
                ddl_emp.DataTextField = "name";
                ddl_emp.DataBind();
                // The placeholder has an empty value, which ddl_emp_SelectedIndexChanged ignores.
                ListItem li = new ListItem("---- Select ----", "");
                ddl_emp.Items.Insert(0, li);
            }
            else 
            {
                // With no accounts the list holds only this empty-valued item.
                ListItem li = new ListItem("No Data Found.", "");
                ddl_emp.Items.Insert(0, li);
            }
        }
        #endregion

        #region GetAll
        private void GetAll()
        {
            db_obj = new Database();
            spParam = new SqlParameter[3]; 
            ds = new DataSet();

            // The master id is decrypted again from the query string on each call rather than kept
            // in a field.
            spParam[0] = db_obj.dbParameter("@id", Global.Decrypt(Request.QueryString["id"]), "String", "In");
            spParam[1] = db_obj.dbParameter("@dtl_id", hid_inv_dtl_id.Value, "String", "In");
            spParam[2] = db_obj.dbParameter("@Date", Global.sysdate, "DateTime", "In");

            ds = db_obj.Local_GetDataSetSP("sp_getall_PF_INVESTMENT_MEMBER", spParam);
            // Only the first row is used, and its dates are shown as returned.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_emp.SelectedValue = ds.Tables[0].Rows[0]["ACCOUNT_ID"].ToString();
                txt_amount.Text = ds.Tables[0].Rows[0]["amount"].ToString();
                txt_per.Text = ds.Tables[0].Rows[0]["amt_per"].ToString();
                txt_date_from.Text = ds.Tables[0].Rows[0]["date_from"].ToString();
                txt_date_to.Text = ds.Tables[0].Rows[0]["date_to"].ToString();
            }

        }

        #endregion

        #region DML

        private void DML(string dml_type)
        {
            try
            {
                // Dates go to year-month-day before the call; btn_save_Click converts them back
                // afterwards.
                txt_date_from.Text = Global.DMYtoYMD(txt_date_from.Text);
                txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
                db_obj = new Database();
                spParam = new SqlParameter[12];
                // hid_inv_dtl_id is empty on insert. The output value at index 10 (@POUT) is
                // stored back into it, so a second save of the same form is an update.
                spParam[0] = db_obj.dbParameter("@INV_MEM_ID", hid_inv_dtl_id.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@INV_ID",Global.Decrypt(Request.QueryString["id"]), "Int32", "In");
                spParam[2] = db_obj.dbParameter("@EMPLOYEE_ID", ddl_emp.SelectedValue, "Int32", "In");
                spParam[3] = db_obj.dbParameter("@Amount", txt_amount.Text, "Double", "In");
                spParam[4] = db_obj.dbParameter("@Amt_per", txt_per.Text, "Double", "In");
                spParam[5] = db_obj.dbParameter("@Date_from", txt_date_from.Text, "DateTime", "In");
                spParam[6] = db_obj.dbParameter("@date_to", txt_date_to.Text, "DateTime", "In");
                spParam[7] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[8] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[9] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[10] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[11] = db_obj.dbParameter("@DML_TYPE", dml_type, "Striing", "In");
                hid_inv_dtl_id.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PF_INVESTMENT_MEMBER", spParam, 10);

            }
            catch (Exception ex)
            {
                // A failure only makes diverrmessage visible; btn_save_Click checks that flag
                // before showing success.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        #region Save
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_inv_dtl_id.Value == "")
            {
                // The error block is hidden before DML so its visibility afterwards reflects this
                // save only.
                diverrmessage.Visible = false;
                DML("I");
                if (!diverrmessage.Visible)
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
            }

            else if (hid_inv_dtl_id.Value != "")
            {
                diverrmessage.Visible = false;
                DML("U");
                if (!diverrmessage.Visible)
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
            }

            // Always restores the day-month-year display, whether DML succeeded or not.
            txt_date_from.Text = Global.YMDtoDMY(txt_date_from.Text);
            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
        }
        #endregion
        #region back to index
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // The master id is forwarded still encrypted, as it arrived.
            Response.Redirect("investment.aspx?id="+Request.QueryString["id"]);
        }
        #endregion




        protected void ddl_emp_SelectedIndexChanged(object sender, EventArgs e)
        {
            int accountId;
            // Placeholder items have empty values, so TryParse fails and nothing is loaded.
            if (!int.TryParse(ddl_emp.SelectedValue, out accountId))
            {
                return;
            }
            db_obj = new Database();
            ds = new DataSet();

            // Reads the employee opening balance and a FN_GET_SUM_RUN_RESULT_VALUES total for the
            // chosen account; only the parsed integer is placed into the query text.
            string str = "select EMPLOYEE_OPENING_BALANCE,(select distinct ASSIGNMENT_ID from PER_ALL_ASSIGNMENTS where  PERSON_ID = O.employee_id ),dbo.FN_GET_SUM_RUN_RESULT_VALUES((select MEANING from FND_LOOKUP_VALUES where LOOKUP_CODE='EMP_CONTR_VL_ID'),(select distinct ASSIGNMENT_ID from PER_ALL_ASSIGNMENTS where  PERSON_ID = O.employee_id )) tot_pf from PF_ACCOUNT_OPENING O where ACCOUNT_ID = " + accountId.ToString() + " ";
            ds = db_obj.Local_GetDataSet(str);
            // Only the first returned row is read into the two text boxes.
            txt_opn.Text = ds.Tables[0].Rows[0]["EMPLOYEE_OPENING_BALANCE"].ToString();
            txt_pf.Text= ds.Tables[0].Rows[0]["tot_pf"].ToString();
        }
    }
}
