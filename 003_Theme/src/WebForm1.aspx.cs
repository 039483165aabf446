/*
 * Create-or-edit form for a user profile. Every request decrypts the current URL's query into
 * decryptMenuUrl. On the first request, the page binds the policy list, loads the user named by
 * the third query pair, and points Cancel back at Index.aspx with that last pair removed. btnSave
 * picks insert or update by whether hdnUserId holds a value, and insupdelUser sends all form
 * fields to one DML procedure with that type. The procedure's return value is kept in hdnUserId.
 * FAQ questions and status travel as display text in both directions, which is how GetUser
 * restores those selections.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Theme
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        private Database obj_db;
        private SqlParameter[] spParams;
        private DataSet ds;
        QueryStringModule qrystr = new QueryStringModule();
        string decryptMenuUrl = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks too, although only the first-request block below reads the
            // value.
            decryptMenuUrl = qrystr.getDecryptParams(System.Web.HttpContext.Current.Request.Url.ToString());
            if (!IsPostBack)
            {
                // Bound before GetUser so the policy id it selects can match an item; setting
                // DropDownList.SelectedValue to a value not in the list throws.
                bindUserPolicy();
                string user = decryptMenuUrl;
                // Takes the value of the third &-separated pair, so "user=5&group=2&uid=17" gives
                // "17". "uid=0" gives "0", which is not empty, so GetUser still runs. Fewer than
                // three pairs throws, and Page_Load has no catch.
                string menuCode = user.Split('&')[2].Split('=')[1];
                if (menuCode != "")
                {
                    GetUser(menuCode);

                }
                // Cuts the text from the last '&' on, so "user=5&group=2&uid=17" becomes
                // "user=5&group=2" before it is encrypted again.
                string cancelurl = "Index.aspx" + qrystr.Encrypt(decryptMenuUrl.Substring(0, decryptMenuUrl.LastIndexOf('&')));

                aCancel.Attributes.Add("onclick", "return document.location.href='" + cancelurl + "'");
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // An insert needs name, password and both answers. An update, with hdnUserId set,
                // needs the same minus the password, since GetUser disables the password box for a
                // loaded user.
                if (hdnUserId.Value == "" && txtUserName.Text != "" && txtPassword.Text != "" && txtFAQ1.Text != "" && txtFAQ2.Text != "")
                {
                    // Whatever the procedure returns becomes hdnUserId, so a non-empty value sends
                    // a later Save on this page to the update branch.
                    hdnUserId.Value = insupdelUser("I");
                    // Success text also goes to the error banner, the only message area on this
                    // form.
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "User successfully saved.";
                }
                else if (hdnUserId.Value != "" && txtUserName.Text != "" && txtFAQ1.Text != "" && txtFAQ2.Text != "")
                {
                    hdnUserId.Value = insupdelUser("U");
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "User successfully updated.";
                }
                else {
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "Please fill required fields.";
                }
            }
            catch (Exception ex)
            {
                // Catches failures rethrown by insupdelUser, such as database errors or an empty
                // dropdown's missing SelectedItem, and shows their message.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

        private string insupdelUser(string dmlType)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[13];

                // On insert hdnUserId is still empty, so @UserId is sent with an empty value.
                spParams[0] = obj_db.dbParameter("@UserId", hdnUserId.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@UserName", txtUserName.Text, "String", "In");
                // kept as the portal's login (Login1) checks it; none given on an update keeps the password
                spParams[2] = obj_db.dbParameter("@UserPassword", txtPassword.Text == "" ? "" : HRMS.Global.encrypt_password(txtPassword.Text), "String", "In");
                // Questions and status are sent as display text rather than item values, matching
                // GetUser's FindByText lookups; only the policy is sent by its value.
                spParams[3] = obj_db.dbParameter("@UserFaq1", ddlFAQ1.SelectedItem.Text, "String", "In");
                spParams[4] = obj_db.dbParameter("@UserAns1", txtFAQ1.Text, "String", "In");
                spParams[5] = obj_db.dbParameter("@UserFaq2", ddlFAQ2.SelectedItem.Text, "String", "In");
                spParams[6] = obj_db.dbParameter("@UserAns2", txtFAQ2.Text, "String", "In");
                spParams[7] = obj_db.dbParameter("@UAccPolicyId", ddlPolicy.SelectedValue.ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@UserStatus", ddlStatus.SelectedItem.Text, "String", "In");
                spParams[9] = obj_db.dbParameter("@CreatedBy", "0", "Int32", "In");
                spParams[10] = obj_db.dbParameter("@CreatedOn", DateTime.Now.ToString("yyyy-MM-dd"), "DateTime", "In");
                spParams[11] = obj_db.dbParameter("@DMLTYPE", dmlType, "String", "In");
                // 12, the index passed to the call below, is the position of @pOutput.
                spParams[12] = obj_db.dbParameter("@pOutput", "0", "Int32", "Out");

                return obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SMIM_UserProfile_ST", spParams, 12);
            }
            catch (Exception)
            {
                // Rethrows unchanged, so the error reaches btnSave's catch.
                throw;
            }
        }

        private void GetUser(string UserId)
        {
            try
            {
                #region "User Details"
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();

                // The id read from the URL is sent as the string @UserCode; only the first
                // returned row fills the form.
                spParams[0] = obj_db.dbParameter("@UserCode", UserId, "String", "In");
                ds = obj_db.Local_GetDataSetSP("Sp_GetAll_SMIM_UserProfile_ST", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    hdnUserId.Value = ds.Tables[0].Rows[0]["UserId"].ToString();
                    txtUserName.Text = ds.Tables[0].Rows[0]["UserName"].ToString();
                    // FindByText returns null for an unknown text and IndexOf(null) gives -1,
                    // which clears the selection instead of throwing.
                    ddlFAQ1.SelectedIndex = ddlFAQ1.Items.IndexOf(ddlFAQ1.Items.FindByText(ds.Tables[0].Rows[0]["UserFaq1"].ToString()));
                    ddlFAQ2.SelectedIndex = ddlFAQ2.Items.IndexOf(ddlFAQ2.Items.FindByText(ds.Tables[0].Rows[0]["UserFaq2"].ToString()));
                    txtFAQ1.Text = ds.Tables[0].Rows[0]["UserAns1"].ToString();
                    txtFAQ2.Text = ds.Tables[0].Rows[0]["UserAns2"].ToString();
                    ddlStatus.SelectedIndex = ddlStatus.Items.IndexOf(ddlStatus.Items.FindByText(ds.Tables[0].Rows[0]["UserStatus"].ToString()));
                    ddlPolicy.SelectedValue = ds.Tables[0].Rows[0]["UAccPolicyId"].ToString();
                    // Disabling the box for an existing user is why btnSave's update branch
                    // accepts an empty password.
                    txtPassword.Enabled = false;
                    obj_db = null;
                    spParams = null;
                    ds = null;
                }

                // Also reached when no row matched; the form then stays empty with hdnUserId
                // blank, so Save takes the insert branch.
                obj_db = null;
                ds = null;
                spParams = null;
                #endregion
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void bindUserPolicy() {
            obj_db = new Database();
            ds = new DataSet();

            // Fixed query with no user input; the list follows ascending policy id.
            string strQry = "Select UAccPolicyId, Description From SMIM_UAccess_Policy_ST Order by UAccPolicyId";
            ds = obj_db.Local_GetDataSet(strQry);

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlPolicy.DataSource = ds;
                ddlPolicy.DataValueField = "UAccPolicyId";
                ddlPolicy.DataTextField = "Description";
                ddlPolicy.DataBind();

                // Inserted after DataBind so the placeholder with value 0 stays first; with no
                // policy rows, neither the binding nor the placeholder is added.
                ListItem item = new ListItem("---- Select ----", "0");
                ddlPolicy.Items.Insert(0, item); 

                obj_db = null;
                ds = null;

            }
        }
    }
}
