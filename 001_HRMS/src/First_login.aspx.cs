/*
 * Runs a first-login screen where a signed-in user replaces the current password and picks two
 * security questions with answers. On the first request the page loads the user's password policy
 * into labels and into the length rule of the new-password validator, then fills both question
 * lists from one lookup. On save, the page validators and three non-empty password boxes gate a
 * call to change_password. change_password either explains why it cannot save or sends everything
 * to one stored procedure and routes by its status. Every data method reuses the shared obj_db, ds
 * and spParams fields and turns exceptions into the error banner.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public class First_login : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by all data methods below; each method creates its own Database and overwrites
        /// these, so nothing carries over from one call to the next.
        /// </summary>
        Database obj_db; DataSet ds; SqlParameter[] spParams;
        String UAccessPolicy;

        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected Button btnSave;
        protected HtmlAnchor aCancel;
        protected TextBox txt_CurrentPass;
        protected RequiredFieldValidator RequiredFieldValidator_txt_CurrentPass;
        protected TextBox txt_new_pass;
        protected RequiredFieldValidator RequiredFieldValidator_txt_new_pass;
        protected RegularExpressionValidator RegularExpressionValidator_txt_new_pass;
        protected TextBox txt_confirm_pass;
        protected RequiredFieldValidator RequiredFieldValidator_txt_confirm_pass;
        protected CompareValidator CompareValidator_txt_confirm_pass;
        protected Label lbl_pwsExpireDays;
        protected Label lbl_pname;
        protected Label lbl_plmn;
        protected Label lbl_plmx;
        protected Label lbl_wpl;
        protected DropDownList ddl_f_question;
        protected TextBox txt_f_answer;
        protected RequiredFieldValidator RequiredFieldValidator_txt_f_answer;
        protected DropDownList ddl_s_question;
        protected TextBox txt_s_answer;
        protected RequiredFieldValidator RequiredFieldValidator_txt_s_answer;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a signed-in user id there is no account to change, so the request goes back
            // to the login page, and return stops the rest of the load.
            if (Session["u_id"] == null)
            {
                Response.Redirect("/login.aspx");
                return;
            }
            // Policy, question lists and the cancel handler are set up only on the first request,
            // not again on each postback.
            if (!IsPostBack)
            {
                diverrorMessage.Visible = false;
                get_user_policy();
                bind_Questions1();
                bind_Questions2();
                // Cancel works in the browser only: the click sends the page to the login page
                // with t=O, with no postback.
                aCancel.Attributes.Add("onclick", "return document.location.href='/login.aspx?t=O'");
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The save runs only when all three password boxes are filled and the page is valid.
                if (Page.IsValid && txt_CurrentPass.Text != "" && txt_confirm_pass.Text != "" && txt_new_pass.Text != "")
                {
                    // Records the current date as day-month-year with two-digit day and month
                    // before the change is attempted.
                    Global.SetSysDate(DateTime.Now.ToString("dd-MM-yyyy"));
                    change_password();
                }
            }
            catch (Exception ex)
            {
                // Any exception on the save path shows its message in the error banner instead of
                // an error page.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Reads the first row of the user's policy and shows its name, minimum and maximum length,
        /// wrong-try limit and expiry note; an empty result throws at Rows[0] and ends up in the
        /// error banner.
        /// </summary>
        private void get_user_policy()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@userid", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_USER_POLICYINFO", spParams);
                lbl_pname.Text = ds.Tables[0].Rows[0]["Description"].ToString();
                lbl_plmn.Text = ds.Tables[0].Rows[0]["Min_PswdLen"].ToString();
                lbl_plmx.Text = ds.Tables[0].Rows[0]["Max_PswdLen"].ToString();
                lbl_wpl.Text = ds.Tables[0].Rows[0]["PswrdWrongLimit"].ToString();
                lbl_pwsExpireDays.Text = "Note: your password will expire after " + ds.Tables[0].Rows[0]["PswdExpiryDays"].ToString() + " days  on " + ds.Tables[0].Rows[0]["date_on"].ToString();
                // Builds a length-only rule from the two policy labels: [\s\S] matches any
                // character, so with a minimum of 8 and a maximum of 15 the pattern is
                // ^[\s\S]{8,15}$, where 7 or 16 characters fail and any 8 to 15 pass.
                var value = @"^[\s\S]{" + lbl_plmn.Text + "," + lbl_plmx.Text.ToString() + "}$";
                RegularExpressionValidator_txt_new_pass.ValidationExpression = value;
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Fills the first question list from the SEC_QUESTION lookup, using id as the value and
        /// desc as the text, then puts an entry at the top.
        /// </summary>
        private void bind_Questions1()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "SEC_QUESTION", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_f_question.DataValueField = "id";
                    ddl_f_question.DataTextField = "desc";
                    ddl_f_question.DataSource = ds.Tables[0];
                    ddl_f_question.DataBind();
                    // The placeholder has an empty value, which change_password treats as no
                    // question chosen.
                    ListItem lst = new ListItem("---- Select ----", "");
                    ddl_f_question.Items.Insert(0, lst);
                }
                else
                {
                    // With no lookup rows the only item is this notice, also with an empty value,
                    // so the save cannot go through.
                    ListItem lst = new ListItem("No Data Found.", "");
                    ddl_f_question.Items.Insert(0, lst);

                }

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Same lookup and binding as bind_Questions1, for the second list; both lists offer the
        /// same questions, and nothing here stops the same one from being picked twice.
        /// </summary>
        private void bind_Questions2()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "SEC_QUESTION", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_s_question.DataValueField = "id";
                    ddl_s_question.DataTextField = "desc";
                    ddl_s_question.DataSource = ds.Tables[0];
                    ddl_s_question.DataBind();
                    ListItem lst = new ListItem("---- Select ----", "");
                    ddl_s_question.Items.Insert(0, lst);
                }
                else
                {
                    ListItem lst = new ListItem("No Data Found.", "");
                    ddl_s_question.Items.Insert(0, lst);

                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void change_password()
        {
            try
            {
                if (ddl_f_question.SelectedValue == "" || ddl_s_question.SelectedValue == "")
                {
                    // A wrong current password is still reported as such, as the save would.
                    obj_db = new Database();
                    ds = new DataSet();
                    // The typed current password is encrypted with the same
                    // Global.encrypt_password used for the save and matched, together with the
                    // user id, against the stored value; zero rows means no match.
                    SqlCommand objCmd = new SqlCommand("select UserPassword from SMIM_UserProfile_ST where UserId=@UserId and UserPassword=@UserPassword", obj_db.GetConnection());
                    objCmd.Parameters.AddWithValue("@UserId", Session["u_id"]);
                    objCmd.Parameters.AddWithValue("@UserPassword", Global.encrypt_password(txt_CurrentPass.Text));
                    new SqlDataAdapter(objCmd).Fill(ds);
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = ds.Tables[0].Rows.Count == 0 ? "Current password is worng!." : "Please select both security questions.";
                    return;
                }
                obj_db = new Database();
                spParams = new SqlParameter[8];
                spParams[0] = obj_db.dbParameter("@userid", Session["u_id"].ToString(), "String", "In");
                // The new password is taken from the confirm box and encrypted before it is sent.
                spParams[1] = obj_db.dbParameter("@PASSWORD", Global.encrypt_password(txt_confirm_pass.Text), "String", "In");
                spParams[2] = obj_db.dbParameter("@USERFAQ1", ddl_f_question.SelectedValue, "String", "In");
                spParams[3] = obj_db.dbParameter("@USERFAQ2", ddl_s_question.SelectedValue, "String", "In");
                spParams[4] = obj_db.dbParameter("@USERANS1", txt_f_answer.Text, "String", "In");
                spParams[5] = obj_db.dbParameter("@USERANS2", txt_s_answer.Text, "String", "In");
                spParams[6] = obj_db.dbParameter("@CURRENT_PASSWORD", Global.encrypt_password(txt_CurrentPass.Text), "String", "In");
                spParams[7] = obj_db.dbParameter("@STATUS", "", "String", "Out");
                // Index 7 tells the call which parameter holds the returned status string.
                var result = obj_db.ExecuteSP_GetReturnStringVal("SP_CHANGE_PASS_FLOGIN", spParams, 7);
                // Y means the change was made: users whose UA_Policy session value is 1 go to the
                // HR dashboard, all others to the ESS leave page; W means the current password did
                // not match; any other status leaves the page with no message.
                if (result == "Y")
                {
                    if (Session["UA_Policy"].ToString() == "1")   // 1 For HR And 0 For ESS Portal User
                    {
                        Response.Redirect("~/HR/Dashboard/Hr_Dashboard.aspx");
                    }
                    else
                    {
                        Response.Redirect("~/ESS/Leave.aspx");
                    }
                }
                else if (result == "W")
                {
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "Current password is worng!.";
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
    }
}
