/*
 * Lists a person's payment methods and routes to the edit page. On first load it asks
 * SP_GET_Personal_Payment_Method for every method of the decrypted person, using id '%', and binds
 * them to the grid. The grid's edit command encrypts the row id and redirects to
 * personal_payment_method.aspx, while delete calls the same DML procedure with type 'D' and
 * rebinds. The p_id, bg_id and a_id query values are forwarded unchanged on every link so the edit
 * page can decrypt them.
 */
namespace HRMS.HR.People
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class personal_payment_method_Index : System.Web.UI.Page
    {
        /// <summary>
        /// Every data method reassigns these three, so they hold only the last call's database
        /// wrapper, parameters and result.
        /// </summary>
        Database db_obj;
        System.Data.SqlClient.SqlParameter[] spParam;
        System.Data.DataSet ds;

        protected HtmlAnchor home;
        protected HtmlAnchor ppl;
        protected HtmlAnchor ppl_index;
        protected Button btn_addnew;
        protected HtmlAnchor aback;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        protected GridView GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Without both session ids the user is sent to the login page before any data is
                // read.
                if ((Session["s_id"] == null) || (Session["u_id"] == null))
                {
                    Response.Redirect("/Login1.aspx");
                }

                // The grid and links are set up only on first load. The grid keeps its rows in
                // view state across postbacks, and the delete handler rebinds it itself.
                if (!IsPostBack)
                {
                    GetAll();

                    // The p_id value is forwarded still encrypted, as the edit page expects.
                    string str_script1 = "PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"];
                    ppl.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(str_script1) + "'");

                    ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");

                    // The back link leads to the assignment page, with the three values encoded so
                    // they stay inside the script string.
                    aback.Attributes.Add("onclick", "return document.location.href='PER_ALL_ASSIGNMENTS.aspx?p_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["p_id"]) + "&bg_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["bg_id"]) + "&a_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["a_id"]) + "'");
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Fetches all methods of the person by passing '%' in place of a single id; the edit page
        /// passes one id to the same procedure.
        /// </summary>
        private void GetAll()
        {
            try
            {
                db_obj = new Database();
                ds = new System.Data.DataSet();
                spParam = new System.Data.SqlClient.SqlParameter[2];
                spParam[0] = db_obj.dbParameter("@personal_payment_method_id", "%", "String", "In");
                spParam[1] = db_obj.dbParameter("@person_id", Global.Decrypt(Request.QueryString["p_id"]), "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_GET_Personal_Payment_Method", spParam);

                // Both branches bind the same table, so an empty result still binds and clears any
                // earlier rows.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.GridView1.DataSource = ds.Tables[0];
                    this.GridView1.DataBind();
                }
                else
                {
                    this.GridView1.DataSource = ds.Tables[0];
                    this.GridView1.DataBind();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }

        protected void GridView1_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The row is found through the LinkButton's naming container. A command from
                // another control type fails the cast and lands in the catch.
                System.Web.UI.WebControls.GridViewRow row = (System.Web.UI.WebControls.GridViewRow)((System.Web.UI.WebControls.LinkButton)e.CommandSource).NamingContainer;

                if (e.CommandName == "gedit")
                {
                    // Cell 0 holds the record id. It is encrypted because the edit page decrypts
                    // its id parameter.
                    string p_id = row.Cells[0].Text.ToString();
                    Response.Redirect("personal_payment_method.aspx?id=" + Global.Encrypt(p_id) + "&p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"] + "&a_id=" + Request.QueryString["a_id"]);
                }
                else if (e.CommandName == "gdelete")
                {
                    // Delete needs only the id and the DML type. The other slots are fixed zeros
                    // and empty strings filling the procedure's parameter list.
                    string p_id = row.Cells[0].Text.ToString();
                    db_obj = new Database();
                    spParam = new System.Data.SqlClient.SqlParameter[43];
                    spParam[0] = db_obj.dbParameter("@personal_payment_method_id", p_id, "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@effective_start_date", "", "DateTime", "In");
                    spParam[2] = db_obj.dbParameter("@effective_end_date", "", "DateTime", "In");
                    spParam[3] = db_obj.dbParameter("@business_group_id", "0", "Int32", "In");
                    spParam[4] = db_obj.dbParameter("@external_account_id", "0", "Int32", "In");
                    spParam[5] = db_obj.dbParameter("@assignment_id", "0", "Int32", "In");
                    spParam[6] = db_obj.dbParameter("@org_payment_method_id", "0", "Int32", "In");
                    spParam[7] = db_obj.dbParameter("@amount", "0", "Int32", "In");
                    spParam[8] = db_obj.dbParameter("@comment_id", "0", "Int32", "In");
                    spParam[9] = db_obj.dbParameter("@percentage", "0", "Int32", "In");
                    spParam[10] = db_obj.dbParameter("@priority", "0", "Int32", "In");
                    spParam[11] = db_obj.dbParameter("@payee_type", "", "String", "In");
                    spParam[12] = db_obj.dbParameter("@payee_id", "0", "Int32", "In");
                    spParam[13] = db_obj.dbParameter("@payee_name", "", "String", "In");
                    spParam[14] = db_obj.dbParameter("@attribute_category", "", "String", "In");
                    spParam[15] = db_obj.dbParameter("@attribute1", "", "String", "In");
                    spParam[16] = db_obj.dbParameter("@attribute2", "", "String", "In");
                    spParam[17] = db_obj.dbParameter("@attribute3", "", "String", "In");
                    spParam[18] = db_obj.dbParameter("@attribute4", "", "String", "In");
                    spParam[19] = db_obj.dbParameter("@attribute5", "", "String", "In");
                    spParam[20] = db_obj.dbParameter("@last_updated_by", "0", "Int32", "In");
                    spParam[21] = db_obj.dbParameter("@last_update_login", "0", "Int32", "In");
                    spParam[22] = db_obj.dbParameter("@created_by", "0", "Int32", "In");
                    spParam[23] = db_obj.dbParameter("@org_payment_method_name", "", "String", "In");
                    spParam[24] = db_obj.dbParameter("@payment_type_id", "0", "Int32", "In");
                    spParam[25] = db_obj.dbParameter("@currency_code", "", "String", "In");
                    spParam[26] = db_obj.dbParameter("@defined_balance_id", "0", "Int32", "In");
                    spParam[27] = db_obj.dbParameter("@payment_type_name", "", "String", "In");
                    spParam[28] = db_obj.dbParameter("@territory_code", "", "String", "In");
                    spParam[29] = db_obj.dbParameter("@category", "", "String", "In");
                    spParam[30] = db_obj.dbParameter("@pre_validation_required", "", "String", "In");
                    spParam[31] = db_obj.dbParameter("@comment_text", "", "String", "In");
                    spParam[32] = db_obj.dbParameter("@prenote_date", "", "DateTime", "In");
                    spParam[33] = db_obj.dbParameter("@id_flex_num", "0", "Int32", "In");
                    spParam[34] = db_obj.dbParameter("@balance_type_id", "0", "Int32", "In");
                    spParam[35] = db_obj.dbParameter("@person_id", "0", "Int32", "In");
                    spParam[36] = db_obj.dbParameter("@run_type_id", "0", "Int32", "In");
                    spParam[37] = db_obj.dbParameter("@c_bank_structure", "", "String", "In");
                    spParam[38] = db_obj.dbParameter("@payroll_id", "0", "Int32", "In");
                    spParam[39] = db_obj.dbParameter("@effective_date", "", "DateTime", "In");
                    spParam[40] = db_obj.dbParameter("@object_version_number", "0", "Int32", "In");

                    // Slots 41 and 42 carry the output and the 'D' type, matching the positions
                    // used by the edit page's DML.
                    spParam[41] = db_obj.dbParameter("@p_out", "0", "Int32", "Out");
                    spParam[42] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                    db_obj.ExecuteSP_GetReturnStringVal("SP_DML_pay_paersonal_payment_method", spParam, 0);

                    // Rebinding after the delete drops the row from the grid before the message
                    // shows.
                    GetAll();
                    this.divmessage.Visible = true;
                    this.lbl_msg.Text = Global.delete_msg;
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the edit page without an id, so its hidden field stays empty and its save
                // inserts.
                Response.Redirect("personal_payment_method.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"] + "&a_id=" + Request.QueryString["a_id"]);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                this.lbl_err_msg.Text = ex.Message;
            }
        }
    }
}
