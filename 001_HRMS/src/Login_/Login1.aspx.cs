/*
 * Handles the login page: it checks the entered username and password and routes the user
 * according to the status code the database returns. The submit handler sends the typed name and
 * the output of Global.encrypt_password to sp_CheckLogin. It then either fills the session and
 * redirects, or shows a message and counts failed attempts in ViewState against a limit read per
 * user. gen_session loads the user's profile into Session and inserts a session record, storing
 * the id it returns. The Database helper, parameter array and DataSet fields are shared, and each
 * method replaces them with fresh instances before use.
 */
#region references
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.Sql;
using Microsoft.Reporting.WebForms;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
#endregion
namespace HRMS.Login_
{
    public partial class Login1 : System.Web.UI.Page
    {
        /// <summary>
        /// Each method assigns a new Database instance here before running its queries, so nothing
        /// built by one call is reused by the next.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Each method reallocates this array to the exact number of parameters its stored
        /// procedure takes: 3, 7 or 8.
        /// </summary>
        System.Data.SqlClient.SqlParameter[] spParams;
        DataSet ds;
        QueryStringModule qrystr = new QueryStringModule();
        /// <summary>
        /// DML_Resp passes this value as the user, the creator and the last updater on every
        /// responsibility row it writes.
        /// </summary>
        string userid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void btnLogin_ServerClick(object sender, EventArgs e)
        {

            // If either box is empty, the generic error shows and the database is never queried.
            if (tbx_User.Text != "" && tbx_password.Text != "")
            {
                // The procedure receives only the transformed password, never the raw text from
                // the box.
                String pass = Global.encrypt_password(tbx_password.Text);
                obj_db = new Database();
                spParams = new System.Data.SqlClient.SqlParameter[3];
                spParams[0] = obj_db.dbParameter("@User", tbx_User.Text, "String", "In");
                spParams[1] = obj_db.dbParameter("@Password", pass, "String", "In");
                spParams[2] = obj_db.dbParameter("@Status", "", "String", "Out");
                // The last argument is the index of the @Status output parameter, whose value is
                // returned: "F" means first login, "-1" a wrong password, "B" a blocked account,
                // and anything else a successful login.
                String res = obj_db.ExecuteSP_GetReturnStringVal("sp_CheckLogin", spParams, 2);
                if (res == "F")
                {
                    // Session values are filled in before the redirect, and Response.Redirect ends
                    // the current response at that point.
                    gen_session();
                    Response.Redirect("~/First_login.aspx");
                }
                else if (res == "-1")
                {
                    // The counter lives in ViewState, so it covers only the postbacks of this page
                    // instance: the first failure stores 1, and each later failure adds 1.
                    this.ViewState["wrongAttemp"] = this.ViewState["wrongAttemp"] == null ? 1 : int.Parse(this.ViewState["wrongAttemp"].ToString()) + 1;
                    // Each comparison calls get_wrongPasswordLimit, which queries the database
                    // again. Example: with a limit of 3, the warning appears on the second
                    // consecutive failure, because 2 == 3 - 1.
                    if (int.Parse(this.ViewState["wrongAttemp"].ToString()) == (get_wrongPasswordLimit()) - 1)
                    {
                        divMessage.Visible = true;
                        lblMessage.Text = "User or Password is incorrect.\n one more wrong password and your account will be block..";
                    }
                    else if (int.Parse(this.ViewState["wrongAttemp"].ToString()) >= get_wrongPasswordLimit() && get_wrongPasswordLimit() < 0)
                    {
                        divMessage.Visible = true;

                        lblMessage.Text = "Account has been blocked..";

                    }
                    else
                    {
                        divMessage.Visible = true;
                        lblMessage.Text = "User or Password is incorrect.";
                    }
                }
                else if (res == "B")
                {
                    divMessage.Visible = true;
                    lblMessage.Text = "Account has been blocked..";

                }
                else
                {
                    // The system date is set in day-month-year form before the session is
                    // generated.
                    Global.SetSysDate(System.DateTime.Now.ToString("dd-MM-yyyy"));
                    gen_session();
                    // UA_Policy comes from gen_session: "1" goes to the admin dashboard and "2" to
                    // the employee dashboard. Any other value causes no redirect, and the login
                    // page renders again.
                    if (Session["UA_Policy"].ToString() == "1")
                    {
                        Response.Redirect("~/HR/Dashboard/AdminDashboard.aspx");
                    }
                    else if (Session["UA_Policy"].ToString() == "2")
                    {
                        Global.SetSysDate(System.DateTime.Now.ToString("dd-MM-yyyy"));
                        Response.Redirect("~/HR/Dashboard/EmployeeDashboard.aspx");
                    }
                }
            }
            else
            {
                divMessage.Visible = true;
                lblMessage.Text = "Incorrect User or Password";
            }
        }

        /// <summary>
        /// Picks one of the server host's own DNS addresses, not the client's: index 1 when there
        /// are two or fewer, otherwise index 2. Any exception, such as an out-of-range index when
        /// only one address exists, returns null.
        /// </summary>
        private String get_ip()
        {
            try
            {
                String IP;
                IPAddress[] ipa = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                if (ipa.Length <= 2)
                {
                    IP = ipa[1].ToString();
                }
                else
                {
                    IP = ipa[2].ToString();
                }
                return IP;
            }
            catch (Exception )
            {
                return null;
            }
         
        }

        private void gen_session()
        {
            
            try
            {
                string UserId = "";
                obj_db = new Database();
                spParams = new System.Data.SqlClient.SqlParameter[7];
                ds = new DataSet();
                // Single quotes in the username are doubled so it can sit inside the SQL literal.
                // The Name subquery takes the person record whose effective range covers today,
                // treating a null end date as open-ended.
                ds = obj_db.Local_GetDataSet("select UserId,person_id,UAccPolicyId, (select FIRST_NAME +' '+p.LAST_NAME from PER_ALL_PEOPLE as p where p.PERSON_ID=u.PERSON_ID and GETDATE() between EFFECTIVE_START_DATE and ISNULL(EFFECTIVE_END_DATE,GETDATE())) as Name from SMIM_UserProfile_ST as u where Username ='" + tbx_User.Text.Replace("'", "''") + "'");
                // When no profile matches, UserId stays empty and no Session keys are set, but the
                // session insert below still runs with the empty id.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    UserId = ds.Tables[0].Rows[0]["UserId"].ToString();
                    Session["u_id"] = UserId;
                    Session["person_id"] = ds.Tables[0].Rows[0]["person_id"].ToString();
                    Session["UA_Policy"] = ds.Tables[0].Rows[0]["UAccPolicyId"].ToString();
                    Session["PersonName"] = ds.Tables[0].Rows[0]["Name"].ToString();
                }

                spParams[0] = obj_db.dbParameter("@Session_Code", "0", "Int", "In");
                spParams[1] = obj_db.dbParameter("@Session_Type", "W", "String", "In");
                spParams[2] = obj_db.dbParameter("@UserId", UserId, "String", "In");
                // Request.UserHostAddress is the client's address as seen by the web server.
                spParams[3] = obj_db.dbParameter("@session_ip", Request.UserHostAddress, "String", "In");
                spParams[4] = obj_db.dbParameter("@OutType", "", "String", "In");
                spParams[5] = obj_db.dbParameter("@DMLTYPE", "I", "String", "In");
                spParams[6] = obj_db.dbParameter("@pOutput", "0", "Int", "Out");

                // Index 6 selects @pOutput, so the id of the inserted session row becomes
                // Session["s_id"].
                Session["s_id"] = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SMIM_UserSession_HI", spParams, 6);
            }
            catch (Exception ex)
            {
                // Rewrapping keeps only the message; the original exception type and stack trace
                // are not carried forward.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the wrong-password limit from the access policy linked to the typed username.
        /// When no profile matches, it returns 0 and shows the generic error. A non-numeric or null
        /// value makes int.Parse throw, and that exception is rethrown by message.
        /// </summary>
        public int get_wrongPasswordLimit()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                int wp = 0;
                String str = "SELECT UA.PswrdWrongLimit FROM       SMIM_UAccess_Policy_ST UA INNER JOIN SMIM_UserProfile_ST    U ON UA.UAccPolicyId = U.UAccPolicyId WHERE Username = '" + tbx_User.Text.Replace("'", "''") + "' ";
                ds = obj_db.Local_GetDataSet(str);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    wp = int.Parse(ds.Tables[0].Rows[0][0].ToString());
                }
                else
                {
                    divMessage.Visible = true;
                    lblMessage.Text = "Incorrect User or Password";
                }
                return wp;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        private void changeUserState(string status)
        {
            try
            {
                obj_db = new Database();
                string str = "update SMIM_UserProfile_ST set  EFFECTIVE_END_DATE = getdate() EFFECTIVE_END_DATE is null";
                obj_db.ExecuteNonQuery(str);
                // A null status is written as an empty string, and only the current record (the
                // one with no end date) for the matching UserId changes.
                str = "update SMIM_UserProfile_ST set UserStatus = '" + (status ?? "").Replace("'", "''") + "' where UserId = '" + tbx_User.Text.Replace("'", "''") + "' and EFFECTIVE_END_DATE is null";
                obj_db.ExecuteNonQuery(str);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs Sp_DML_SYS_USER_RESPONSIBILITY once per row of SYS_RESPONSIBILITY with the given
        /// DML type. Any exception ends the loop silently, so rows after the one that failed are
        /// not processed.
        /// </summary>
        private void DML_Resp(string DML_Type)
        {
            try
            {

                obj_db = new Database();
                spParams = new System.Data.SqlClient.SqlParameter[8];
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet("select RESP_ID from SYS_RESPONSIBILITY");

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    String resp_id = ds.Tables[0].Rows[i]["RESP_ID"].ToString();
                    spParams[0] = obj_db.dbParameter("@RESP_ID", resp_id, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@UserId", userid, "int", "In");
                    // The start date is sent as a yyyy-MM-dd string of the current server date.
                    spParams[2] = obj_db.dbParameter("@DATE_FROM", System.DateTime.Now.ToString("yyyy-MM-dd"), "DateTime", "In");
                    spParams[3] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                    spParams[4] = obj_db.dbParameter("@LAST_UPDATED_BY", userid, "Int32", "In");
                    spParams[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "", "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@CREATED_BY", userid, "Int32", "In");
                    spParams[7] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");

                    obj_db.ExecuteSP_NoReturnVal("Sp_DML_SYS_USER_RESPONSIBILITY", spParams);
                }
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// Builds an SMTP client and sends one message to a fixed recipient. Any failure is
        /// rethrown with only its message.
        /// </summary>
        protected void btn_reset_Click(object sender, EventArgs e)
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                SmtpClient smtpClient = new SmtpClient("mail.quaretec.example", 25);
                // With EnableSsl set, SmtpClient upgrades the port 25 connection using STARTTLS.
                smtpClient.EnableSsl = true;
                smtpClient.UseDefaultCredentials = false;
                // The timeout is in milliseconds: 2,000,000 ms is 2,000 seconds, about 33 minutes.
                smtpClient.Timeout = 2000000;
                smtpClient.Credentials = new NetworkCredential("sender@quaretec.example", "<SMTP_PASSWORD>");

                MailMessage mailMessage = new MailMessage();
                mailMessage.To.Add("recipient@mail.example");
                mailMessage.From = new MailAddress("sender@quaretec.example", "Quaretec");
                mailMessage.Body = "";
                smtpClient.Send(mailMessage);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
