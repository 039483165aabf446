/*
 * Add and edit form for one investment company. On the first request an encrypted id in the query
 * string is decrypted into hid_company and GetAll fills the form from SP_GETALL_PF_COMPANIES;
 * bind_status always fills the status list. Save calls DML with "I" while hid_company is empty and
 * with "U" otherwise. DML rewrites both date boxes from day-month-year into year-month-day before
 * sending them, and btn_save_Click converts them back afterwards on both success and failure.
 * hid_company carries the record id across postbacks and is replaced by the procedure's output
 * after every save.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace HRMS
{
    public partial class InvestmentCompany : System.Web.UI.Page
    {
        Database db_obj = null;
        SqlParameter[] spParam = null;
        DataSet ds = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response here, so the session values read in DML
            // are present on every later path.
            if ((Session["s_id"]) == null || (Session["u_id"]) == null)
            {
                Response.Redirect("/Login1.aspx");

            }
            if (Page.IsPostBack == false)
            {
                // Without an id, hid_company stays empty and the first save inserts a new company.
                if (Request.QueryString["id"] != null)
                {
                    // The decrypted id lives in a hidden field, so it survives postbacks and
                    // decides insert or update in btn_save_Click.
                    hid_company.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }
                bind_status();
            }
        }


        private void GetAll()
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                spParam[0] = db_obj.dbParameter("@COMPANY_ID", hid_company.Value, "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_GETALL_PF_COMPANIES", spParam);
                // Only the first row is used; with no row the form stays blank, and with no table
                // at all Tables[0] throws into the catch.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_company_name.Text = ds.Tables[0].Rows[0]["COMPANY_NAME"].ToString();
                    txt_strt_date.Text = (ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString());
                    txt_end_date.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                    ddl_status.SelectedValue = ds.Tables[0].Rows[0]["STATUS"].ToString();
                    txt_adress.Text = ds.Tables[0].Rows[0]["ADDRESS"].ToString();
                    txt_email.Text = ds.Tables[0].Rows[0]["EMAIL"].ToString();
                    txt_phone.Text = ds.Tables[0].Rows[0]["PHONE_NO"].ToString();
                }
            }
            catch (Exception ex)
            {

                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }


        private void bind_status()
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[1];
                // Asks SP_BIND_LOOKUP_DTL for lookup type STATUS_LIST; the returned columns must
                // be named "id" and "desc" to match the fields set below.
                spParam[0] = db_obj.dbParameter("@LOOKUP_TYPE", "STATUS_LIST", "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.ddl_status.DataValueField = "id";
                    this.ddl_status.DataTextField = "desc";
                    this.ddl_status.DataSource = ds.Tables[0];
                    this.ddl_status.DataBind();
                    // The placeholder has an empty value and sits at index 0, so saving without a
                    // choice sends "" as @STATUS.
                    ListItem ls = new ListItem("-- Select --", "");
                    this.ddl_status.Items.Insert(0, ls);
                }
                else
                {
                    // With no lookup rows the list holds only this one item, again with an empty
                    // value.
                    ListItem ls = new ListItem("No Data Found.", "");
                    this.ddl_status.Items.Insert(0, ls);
                }
            }
            catch (Exception ex)
            {

                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }



        /// <summary>
        /// Runs SP_DML_PF_COMPANIES with the given DML type. The date boxes are overwritten in
        /// place, so the converted text is what gets sent, and the caller must convert it back for
        /// display.
        /// </summary>
        private void DML(string dml_type)
        {
            try
            {
                txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);
                txt_end_date.Text = Global.DMYtoYMD(txt_end_date.Text);
                db_obj = new Database();
                spParam = new SqlParameter[15];
                // On insert hid_company is still empty; on update it holds the id decrypted in
                // Page_Load or returned by an earlier save.
                spParam[0] = db_obj.dbParameter("@COMPANY_ID", hid_company.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@COMPANY_NAME", txt_company_name.Text, "String", "In");
                spParam[2] = db_obj.dbParameter("@DESCRIPTION", "", "String", "In");
                spParam[3] = db_obj.dbParameter("@INVESTMENT_TYPE", "", "String", "In");
                spParam[4] = db_obj.dbParameter("@EFFECTIVE_START_DATE", txt_strt_date.Text, "DateTime", "In");
                spParam[5] = db_obj.dbParameter("@EFFECTIVE_END_DATE", txt_end_date.Text, "DateTime", "In");
                spParam[6] = db_obj.dbParameter("@STATUS", ddl_status.SelectedValue, "String", "In");
                spParam[7] = db_obj.dbParameter("@ADDRESS", txt_adress.Text, "String", "In");
                spParam[8] = db_obj.dbParameter("@EMAIL", txt_email.Text, "String", "In");
                spParam[9] = db_obj.dbParameter("@PHONE_NO", txt_phone.Text, "String", "In");
                spParam[10] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[11] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[12] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                // The output parameter is slot 13, the same index passed to
                // ExecuteSP_GetReturnStringVal below.
                spParam[13] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[14] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // If the procedure returns a non-empty value, a second save on the same page goes
                // down the update branch.
                hid_company.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PF_COMPANIES", spParam, 13);

            }
            catch (Exception ex)
            {

                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                // Rethrowing skips the success message in btn_save_Click and lets its catch
                // restore the date boxes.
                throw;
            }
        }


        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty hid_company means a new record; any other value means an update.
                if (this.hid_company.Value == "")
                {
                    DML("I");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    if (this.hid_company.Value != "")
                    {
                        DML("U");
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                }
                // Turns the year-month-day text written by DML back into the day-month-year form
                // the user typed.
                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
                txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
            }
            catch (Exception ex)
            {

                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                // Also runs on failure, so the boxes are converted back even when the save threw
                // after DML rewrote them.
                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
                txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
            }
        }
        protected void btn_cncl_Click(object sender, EventArgs e)
        {
            // Leaves without saving and returns to the company list.
            Response.Redirect("InvCompanyIndex.aspx");
        }


    }
}
