/*
 * Creates or edits one branch of a bank. The page needs an encrypted bk_id (without it the user is
 * sent to the bank index) and an encrypted co_id for the city list; an encrypted id selects an
 * existing branch to load into the form. hid_BANK_ID and hid_BRANCH_ID carry these ids across
 * postbacks, and an empty hid_BRANCH_ID makes Save insert. After every save the form is reloaded
 * from the database using the id the write returned.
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
    public partial class Branch : System.Web.UI.Page
    {
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        String PageName = "Branch.aspx";
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if ((Session["s_id"] == null) || (Session["u_id"] == null))
                {
                    Response.Redirect("/Login1.aspx");
                }
                if (!IsPostBack)
                {
                    // Cities are bound before get_all so the stored city can be selected. A
                    // request without co_id throws inside bind_City, whose catch shows the error
                    // banner.
                    bind_City();
                    // The cancel link passes bk_id back still encrypted and URL-encoded as
                    // BankSetup.aspx's id, which that page decrypts.
                    string childPageUrl = "BankSetup.aspx?id=" + HttpUtility.UrlEncode(Request.QueryString["bk_id"]);
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(childPageUrl) + "'");                   
                    if (Request.QueryString["bk_id"] != null)
                    {
                        hid_BANK_ID.Value = Global.Decrypt(Request.QueryString["bk_id"].ToString());
                       
                    }

                    else
                    {
                        Response.Redirect("~/Payables/Bank Setup/Index.aspx");
                    }
                    if (Request.QueryString["id"] != null)
                    {
                        hid_BRANCH_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }
                }


            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }


        }
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                spParams = new SqlParameter[3];
                spParams[0] = obj_db.dbParameter("@BRANCH_ID", hid_BRANCH_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@BANK_ID", hid_BANK_ID.Value, "String", "In");
                spParams[2] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_BANKS_BRANCH", spParams);
               
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The bank id is replaced by the one stored on the branch row, so later writes
                    // use the stored value rather than the one from the URL.
                    hid_BANK_ID.Value = ds.Tables[0].Rows[0]["BANK_ID"].ToString();
                    hid_BUSINESS_GROUP_ID.Value=ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    txt_BRANCH_NAME.Text = ds.Tables[0].Rows[0]["BRANCH_NAME"].ToString();
                    txt_ADDRESS_LINE_1.Text = ds.Tables[0].Rows[0]["ADDRESS_LINE_1"].ToString();
                    txt_ADDRESS_LINE_2.Text =ds.Tables[0].Rows[0]["ADDRESS_LINE_2"].ToString();
                    // This works because bind_City has already filled the list; a value not in a
                    // filled list makes this setter throw, which lands in the catch below.
                    ddl_CITY.SelectedValue=ds.Tables[0].Rows[0]["CITY"].ToString();
                    txt_DATE_START.Text = ds.Tables[0].Rows[0]["DATE_START"].ToString();
                    txt_DATE_END.Text =ds.Tables[0].Rows[0]["DATE_END"].ToString();
                    chk_ENABLED.Checked =(ds.Tables[0].Rows[0]["ENABLED"].ToString() == "Y" ? true : false);                                       
                }

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }
        private void bind_City()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "CITY_LIST", "String", "In");
                // co_id, built by BankSetup from its selected country, is decrypted and sent as
                // @TAG alongside the CITY_LIST lookup type.
                spParams[1] = obj_db.dbParameter("@TAG", Global.Decrypt(Request.QueryString["co_id"].ToString()), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL_TAG", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_CITY.DataValueField = "id";
                    ddl_CITY.DataTextField = "desc";
                    ddl_CITY.DataSource = ds.Tables[0];
                    ddl_CITY.DataBind();
                    // RequiredFieldValidator_ddl_CITY rejects this empty-valued placeholder.
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_CITY.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_CITY.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message.ToString();
            }
        }
        private void DML(string DML_Type)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[21];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@BANK_ID", hid_BANK_ID.Value, "Int32", "In");
                // DBNull.Value.ToString() yields an empty string, so this sends the same empty
                // text as the ATTRIBUTE fields.
                spParams[1] = obj_db.dbParameter("@Account_No", System.DBNull.Value.ToString(), "String", "In");
                spParams[2] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "1", "Int32", "In");
                // Empty on insert; on update it holds the id loaded from the query string or
                // returned by an earlier save.
                spParams[3] = obj_db.dbParameter("@BRANCH_ID", hid_BRANCH_ID.Value.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@BRANCH_NAME", txt_BRANCH_NAME.Text, "String", "In");
                spParams[5] = obj_db.dbParameter("@ADDRESS_LINE_1", txt_ADDRESS_LINE_1.Text, "String", "In");
                spParams[6] = obj_db.dbParameter("@ADDRESS_LINE_2", txt_ADDRESS_LINE_2.Text, "String", "In");
                spParams[7] = obj_db.dbParameter("@CITY", ddl_CITY.SelectedValue.ToString(), "String", "In");
                spParams[8] = obj_db.dbParameter("@DATE_START", txt_DATE_START.Text, "DateTime", "In");
                spParams[9] = obj_db.dbParameter("@DATE_END", txt_DATE_END.Text, "DateTime", "In");
                spParams[10] = obj_db.dbParameter("@ENABLED", (chk_ENABLED.Checked == true ? "Y" : "N"), "String", "In");
                spParams[11] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParams[12] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParams[13] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParams[14] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParams[15] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");              
                spParams[16] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[17] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[18] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[19] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[20] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // Index 20 is where @POUT sits. The returned string becomes hid_BRANCH_ID, so a
                // branch inserted once is updated on the next save.
                hid_BRANCH_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_BANKS_BRANCH", spParams, 20);
               

            }
            catch (Exception ex)
            {
                // Unlike BankSetup, this catch does not rethrow, so the visible error banner is
                // the only signal btnSave_Click gets that the write failed.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                
                // The banner is reset first because DML reports failure only by showing it, and
                // the check below must reflect this save alone.
                diverrorMessage.Visible = false;
                if (string.IsNullOrEmpty(hid_BRANCH_ID.Value))
                {
                    
                    DML("I");
                    // Example: if DML throws, the banner is visible, so the success box stays
                    // hidden even though lblMessage is still set.
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.save_msg;
                    // Reloads the form from the database using the id DML just stored in
                    // hid_BRANCH_ID.
                    get_all();
                }
                else if (!string.IsNullOrEmpty(hid_BRANCH_ID.Value))
                {
                    
                    DML("U");
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.update_msg;
                    get_all();

                }

              
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }
    }
}
