/*
 * Edits one bank record and lists its branches. On first load the country list is bound; if the
 * query string carries an encrypted id, it is decrypted into hid_BANK_ID, the record is loaded
 * into the form and its branches are shown. hid_BANK_ID is the state every later step shares:
 * empty means Save inserts, non-empty means Save updates, and an insert writes the new id back so
 * the next Save updates. Each method replaces the shared obj_db, spParams and ds fields, so a
 * method must finish reading ds before it calls another.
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
using System.Net.Mail;
namespace HRMS
{
    public partial class BankSetup : System.Web.UI.Page
    {
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {

            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                Response.Redirect("/Login1.aspx");
            }
            // bind_Country must run before get_all, because get_all sets
            // ddl_COUNTRY.SelectedValue, which throws when the list has items and none matches.
            if (!IsPostBack)
            {
                bind_Country();
                if (Request.QueryString["id"] != null)
                {
                    // The id travels encrypted in the URL, and the decrypted value stays in the
                    // hidden field across postbacks.
                    hid_BANK_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    get_all();

                  
                }
            }

        }
        private void bind_Country()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "COUNTRY_LIST" , "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_COUNTRY.DataValueField = "id";
                    ddl_COUNTRY.DataTextField = "desc";
                    ddl_COUNTRY.DataSource = ds.Tables[0];
                    ddl_COUNTRY.DataBind();
                    // The placeholder has an empty value, so the required validator on the country
                    // list rejects it.
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_COUNTRY.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_COUNTRY.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message.ToString();
            }
        }
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
              
                spParams = new SqlParameter[3];
                spParams[0] = obj_db.dbParameter("@BANK_ID", hid_BANK_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                // @TYPE 'GL' is the same value DML writes with.
                spParams[2] = obj_db.dbParameter("@TYPE", "GL", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_BANKS", spParams);
              
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is used, and every field is read from ds here before
                    // get_all_dtl replaces and then nulls the shared ds.
                    txt_BANK_NAME.Text =ds.Tables[0].Rows[0]["BANK_NAME"].ToString();
                    txt_taxpay_id.Text =ds.Tables[0].Rows[0]["TAXPAYER_ID"].ToString();
                    txt_tax_reg_no.Text =ds.Tables[0].Rows[0]["TAX_REG_NO"].ToString();
                    txt_bnk_no.Text =ds.Tables[0].Rows[0]["BANK_NO"].ToString();
                    txt_DATE_START.Text =ds.Tables[0].Rows[0]["DATE_START"].ToString();
                    txt_DATE_END.Text =ds.Tables[0].Rows[0]["DATE_END"].ToString();
                    ddl_COUNTRY .SelectedValue=ds.Tables[0].Rows[0]["COUNTRY"].ToString();
                    // Any value other than 'Y', including an empty one, leaves the box unchecked.
                    chk_ENABLED.Checked =  (ds.Tables[0].Rows[0]["ENABLED"].ToString() == "Y" ? true : false);
                    get_all_dtl();
                    // The add-branch link reuses this request's still-encrypted id as bk_id and
                    // adds the encrypted country as co_id, which Branch.aspx decrypts to load its
                    // city list. The URL is JavaScript-string encoded because it sits inside a
                    // quoted script literal.
                    aNewDtl.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode("Branch.aspx?bk_id=" + HttpUtility.UrlEncode(Request.QueryString["id"].ToString()) + "&co_id=" + Global.Encrypt(ddl_COUNTRY.SelectedValue.ToString()) + " ") + "'");                   
                }
               
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }
        private void get_all_dtl()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[3];
                // '%' goes in for the branch id while @BANK_ID names this bank; Branch.aspx calls
                // the same procedure with a real branch id to load one row.
                spParams[0] = obj_db.dbParameter("@BRANCH_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@BANK_ID", hid_BANK_ID.Value, "String", "In");
                spParams[2] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_BANKS_BRANCH", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    
                    grd_dtl.DataSource = ds.Tables[0];
                    grd_dtl.DataBind();
                    dtl_div.Visible = true;
                }
                else
                {
                    // The branch section is shown only when at least one row came back.
                    dtl_div.Visible = false;
                }

                // The shared fields are cleared here, so callers must not read ds after this
                // method returns.
                obj_db = null;
                ds = null;
                spParams = null;

            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }
        private void DML(string DML_Type)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[21];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@BANK_ID", hid_BANK_ID.Value.ToString(), "Int32", "In");
                // Business group is always sent as 1, and the five ATTRIBUTE fields always as
                // empty text.
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "1", "Int32", "In");
                spParams[2] = obj_db.dbParameter("@BANK_NAME", txt_BANK_NAME.Text, "String", "In");
                spParams[3] = obj_db.dbParameter("@DATE_START", txt_DATE_START.Text, "DateTime", "In");
                spParams[4] = obj_db.dbParameter("@DATE_END", txt_DATE_END.Text, "DateTime", "In");
                spParams[5] = obj_db.dbParameter("@COUNTRY", ddl_COUNTRY.SelectedValue.ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@ENABLED", (chk_ENABLED.Checked == true ? "Y" : "N"), "String", "In");
                spParams[7] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParams[8] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParams[9] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParams[10] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParams[11] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParams[12] = obj_db.dbParameter("@BANK_NO",txt_bnk_no.Text, "String", "In");
                spParams[13] = obj_db.dbParameter("@TAX_REG_NO", txt_tax_reg_no.Text, "String", "In");
                spParams[14] = obj_db.dbParameter("@TAXPAYER_ID", txt_taxpay_id.Text, "Int32", "In");
                spParams[15] = obj_db.dbParameter("@TYPE", "GL", "String", "In");
                spParams[16] = obj_db.dbParameter("@LAST_UPDATED_BY",Session["u_id"].ToString(), "Int32", "In");
                spParams[17] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[18] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[19] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                // @POUT sits at index 20, the index passed to ExecuteSP_GetReturnStringVal below.
                // Its returned string becomes hid_BANK_ID, so after a first Save the field is
                // filled.
                spParams[20] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                hid_BANK_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_BANKS", spParams, 20);
              
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
                // Rethrowing lets btnSave_Click skip its success message when the write fails.
                throw;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
               
                // Example: a new page has an empty hid_BANK_ID, so the first click sends 'I'. DML
                // then stores the returned id, and a second click sends 'U' for the same record.
                if (string.IsNullOrEmpty(hid_BANK_ID.Value))
                {
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_BANK_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }

             
               
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }

        protected void grd_dtl_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
            LinkButton link_sender = (LinkButton)e.CommandSource;
            GridViewRow SelectRow = (GridViewRow)link_sender.NamingContainer;
            int selectedIndex = SelectRow.RowIndex;
            // The row is found through the LinkButton's naming container, and its first cell must
            // hold the branch id.
            string add_id = grd_dtl.Rows[selectedIndex].Cells[0].Text;
            if (e.CommandName == "gEdit")
            {
                // Unlike the add-branch link, bk_id is re-encrypted from the hidden field, and
                // co_id comes from the country currently selected on the form.
                Response.Redirect("~/Payables/Bank Setup/Branch.aspx?bk_id=" + Global.Encrypt(hid_BANK_ID.Value) + "&id=" + Global.Encrypt(add_id) + "&co_id=" + Global.Encrypt(ddl_COUNTRY.SelectedValue.ToString()));
            }

        }
        protected void btn_cncl_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Bank Setup/Index.aspx");
        }

      
    }
}
