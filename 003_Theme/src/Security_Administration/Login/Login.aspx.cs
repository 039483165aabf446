/*
 * Signs a user in and records a session row for the visit. btnLogin_Click checks the credentials
 * through sp_CheckLogin. On success, gen_session fills the Session keys and inserts a session
 * record whose output code becomes Session["s_id"], and the browser is then redirected with the
 * user name and lowest group id encrypted into the URL. A first-time GET carrying t=O instead
 * calls close_session, which uses that stored s_id to update the same record. The database helper,
 * parameter array and data set are page fields that every method overwrites, so each method builds
 * its own before use.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Data;
using System.Net;


namespace Theme.Security_Administration.Login
{
    public partial class Login : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by all methods; each call replaces it with a new Database before using it.
        /// </summary>
        private Database obj_db;
        SqlParameter[] spParams;
        /// <summary>
        /// Turns "user=...&amp;group=..." strings into the encrypted suffix appended to redirect
        /// targets.
        /// </summary>
        QueryStringModule qrystr = new QueryStringModule();
        DataSet ds;


        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on the first GET, so posting the login form from a t=O URL does not run
            // close_session.
            if (!IsPostBack)
            {
              
                if (Request.QueryString["t"] != null)
                {
                    if (Request.QueryString["t"].ToString() == "O")
                    {
                        close_session();
                    }
                }
            }
        }
        protected void btnLogin_Click(object sender, EventArgs e)
        {
            // Both boxes must be non-empty; otherwise no database call is made and the generic
            // message is shown.
            if (tbx_User.Text != "" && tbx_password.Text != "")
            {
                obj_db = new Database();
                spParams = new SqlParameter[3];
                spParams[0] = obj_db.dbParameter("@User", tbx_User.Text, "String", "In");
                spParams[1] = obj_db.dbParameter("@Password", HRMS.Global.encrypt_password(tbx_password.Text), "String", "In"); // stored encrypted, as Login1 checks it
                spParams[2] = obj_db.dbParameter("@Status", "", "String", "Out");
                // The output parameter at index 2 (@Status) decides the branch: "F" goes to
                // First_login.aspx, "-1" shows an error, and any other value counts as a normal
                // sign-in.
                string result = obj_db.ExecuteSP_GetReturnStringVal("sp_CheckLogin", spParams, 2);
                if (result == "F")
                {
                    obj_db = new Database();
                    ds = new DataSet();
                    // Top 1 with ORDER BY UGrpId picks the user's smallest group id; doubling
                    // quotes keeps the name inside the SQL literal, so O'Brien is sent as
                    // O''Brien.
                    ds = obj_db.Local_GetDataSet("Select Top 1 UGrpId From SMIM_UGroupDtl_ST Where UserId = (Select UserId From SMIM_UserProfile_ST Where UserName = '" + tbx_User.Text.Replace("'", "''")
                        + "') ORder by UGrpId");
                    // A user with no group row gets an empty group, giving "user=name&group="
                    // before encryption.
                    string UGrpId = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][0].ToString() : "";
                    string url = qrystr.Encrypt("user=" + tbx_User.Text + "&group=" + UGrpId);
                    // Here it runs after the group lookup, and in the success branch before it;
                    // either way the Session keys are set before Response.Redirect ends the
                    // request.
                    gen_session();
                    Response.Redirect("~/First_login.aspx" + url);
                }
                else if (result == "-1")
                {
                    divMessage.Visible = true;
                    lblMessage.Text = "User or Password is incorrect.";
                }
                else
                {
                    gen_session();
                    obj_db = new Database();
                    ds = new DataSet();
                    ds = obj_db.Local_GetDataSet("Select Top 1 UGrpId From SMIM_UGroupDtl_ST Where UserId = (Select UserId From SMIM_UserProfile_ST Where UserName = '" + tbx_User.Text.Replace("'", "''")
                        + "') ORder by UGrpId");
                    string UGrpId = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][0].ToString() : "";
                    string url = qrystr.Encrypt("user=" + tbx_User.Text + "&group=" + UGrpId);
                    Response.Redirect("~/SMAM/Objects/Index.aspx" + url);
                }
               
            }
            else
            {
                divMessage.Visible = true;
                lblMessage.Text = "Incorrect User or Password";
            }
            
        }

        protected void btnClose_Click(object sender, EventArgs e)
        {
            divMessage.Visible = false;            
        }

        private string get_ip()
        {
            try
            {
                string strHostName = "";
                string strIPAddress = "";
                strHostName = System.Net.Dns.GetHostName();
                IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(strHostName);
                IPAddress[] addr = ipEntry.AddressList;
                strIPAddress = addr[2].ToString();
                return strIPAddress;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        private void gen_session()
        {
            try
            {
                obj_db = new Database();
                // The session values that Login1 sets and the pages this one leads to read (u_id, UA_Policy, ...)
                SqlDataAdapter ada = new SqlDataAdapter("select UserId,person_id,UAccPolicyId, (select FIRST_NAME +' '+p.LAST_NAME from PER_ALL_PEOPLE as p where p.PERSON_ID=u.PERSON_ID and GETDATE() between EFFECTIVE_START_DATE and ISNULL(EFFECTIVE_END_DATE,GETDATE())) as Name from SMIM_UserProfile_ST as u where Username = @User", obj_db.GetConnection());
                ada.SelectCommand.Parameters.AddWithValue("@User", tbx_User.Text);
                ds = new DataSet();
                ada.Fill(ds);
                // Without a matching profile row the four keys keep whatever values they had, yet
                // the session insert below still runs.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Session["u_id"] = ds.Tables[0].Rows[0]["UserId"].ToString();
                    Session["person_id"] = ds.Tables[0].Rows[0]["person_id"].ToString();
                    Session["UA_Policy"] = ds.Tables[0].Rows[0]["UAccPolicyId"].ToString();
                    Session["PersonName"] = ds.Tables[0].Rows[0]["Name"].ToString();
                }
                spParams = new SqlParameter[7];
                spParams[0] = obj_db.dbParameter("@Session_Code", "0", "Int", "In");
                spParams[1] = obj_db.dbParameter("@Session_Type", "W", "String", "In");
                spParams[2] = obj_db.dbParameter("@UserId", tbx_User.Text, "String", "In");
                spParams[3] = obj_db.dbParameter("@session_ip", get_ip(), "String", "In");
                spParams[4] = obj_db.dbParameter("@OutType", "", "String", "In");
                spParams[5] = obj_db.dbParameter("@DMLTYPE", "I", "String", "In");
                spParams[6] = obj_db.dbParameter("@pOutput", "0", "Int", "Out");
                Session["s_id"] = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SMIM_UserSession_HI", spParams, 6);
                
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Does nothing when no s_id is stored, so a t=O visit without a prior sign-in makes no
        /// database call; otherwise it sends the stored code with DMLTYPE "U" and OutType "N", and
        /// overwrites s_id with the procedure's output.
        /// </summary>
        private void close_session()
        {
            try
            {
                if (Session["s_id"] == null)
                {
                    return;
                }
                obj_db = new Database();
                spParams = new SqlParameter[7];
                spParams[0] = obj_db.dbParameter("@Session_Code", Session["s_id"].ToString(), "Int", "In");
                spParams[1] = obj_db.dbParameter("@Session_Type", "W", "String", "In");
                spParams[2] = obj_db.dbParameter("@UserId", tbx_User.Text, "String", "In");
                spParams[3] = obj_db.dbParameter("@session_ip", "", "String", "In");
                spParams[4] = obj_db.dbParameter("@OutType", "N", "String", "In");
                spParams[5] = obj_db.dbParameter("@DMLTYPE", "U", "String", "In");
                spParams[6] = obj_db.dbParameter("@pOutput", "0", "Int", "Out");
                Session["s_id"] = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SMIM_UserSession_HI", spParams, 6);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
