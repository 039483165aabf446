/*
 * Lists the user profiles returned by Sp_GetAll_SMIM_UserProfile_ST and handles the grid's edit
 * and delete commands. On first load it binds the grid, shows a success note for message=1 or
 * message=2 from the plain query string, and points the New link at UserProfile.aspx with uid=0.
 * Edit redirects to the profile page with user and group re-encrypted and the row's id appended as
 * uid. Delete runs the profile procedure with "D" and rebinds the list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace Theme
{
    public partial class User_Profile_Index : System.Web.UI.Page
    {
        QueryStringModule qrystr = new QueryStringModule();
        private Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        string decryptMenuUrl = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            
            if (!IsPostBack)
            {
                // Assigned only on first load; each postback gets a new page instance with an
                // empty field, so the row command decrypts the URL again.
                decryptMenuUrl = qrystr.getDecryptParams(HttpContext.Current.Request.Url.ToString());
                GetAll();
                if (Request.QueryString["message"] != null)
                {
                    diverrorMessage.Visible = false;
                    divMessage.Visible = true;
                    // Any other message value leaves the label text as it was.
                    if (Request.QueryString["message"].ToString() == "1")
                        lblMessage.Text = "User successfully saved.";
                    if (Request.QueryString["message"].ToString() == "2")
                        lblMessage.Text = "User successfully updated.";
                }
                else
                {
                    divMessage.Visible = false;
                    lblMessage.Text = "";
                }
                // uid=0 is appended after the encrypted part, outside the encryption.
                string Url = "UserProfile.aspx" + qrystr.Encrypt(decryptMenuUrl) + "&uid=0";
                aNew.Attributes.Add("onclick", "return document.location.href='" + Url + "'");
            }
        }

        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                // The user code is fixed to "%" on every bind.
                spParams[0] = obj_db.dbParameter("@UserCOde", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("Sp_GetAll_SMIM_UserProfile_ST", spParams);
                grdUSer.DataSource = ds.Tables[0];
                grdUSer.DataBind();
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected void grdUser_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                int RowIndex = row.RowIndex;
                // The id is read from the first cell's text, so the grid's first column must
                // render the id as plain text.
                string UserId = grdUSer.Rows[RowIndex].Cells[0].Text;
                if (e.CommandName == "gEdit")
                {
                    decryptMenuUrl = qrystr.getDecryptParams(HttpContext.Current.Request.Url.ToString());
                    // Takes the values of the first two pairs, e.g. "a" and "3" from
                    // "user=a&group=3", and rebuilds the string with the keys user and group.
                    string url = qrystr.Encrypt("user=" + decryptMenuUrl.Split('&')[0].Split('=')[1].ToString()
                        + "&group=" + decryptMenuUrl.Split('&')[1].Split('=')[1].ToString())
                        + "&uid=" + UserId;
                    Response.Redirect("~/SMIM/User Profile/UserProfile.aspx" + url);                 
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // Only @UserId comes from the row; the other parameters get fixed values and
                    // the current date as yyyy-MM-dd.
                    spParams = new SqlParameter[13];
                    spParams[0] = obj_db.dbParameter("@UserId", UserId, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@UserName", "", "String", "In");
                    spParams[2] = obj_db.dbParameter("@UserPassword", "0", "String", "In");
                    spParams[3] = obj_db.dbParameter("@UserFaq1", "0", "String", "In");
                    spParams[4] = obj_db.dbParameter("@UserAns1", "0", "String", "In");
                    spParams[5] = obj_db.dbParameter("@UserFaq2", "0", "String", "In");
                    spParams[6] = obj_db.dbParameter("@UserAns2", "", "String", "In");
                    spParams[7] = obj_db.dbParameter("@UAccPolicyId", "0", "Int32", "In");
                    spParams[8] = obj_db.dbParameter("@UserStatus", "0", "String", "In");
                    spParams[9] = obj_db.dbParameter("@CreatedBy", "0", "Int32", "In");
                    spParams[10] = obj_db.dbParameter("@CreatedOn", DateTime.Now.ToString("yyyy-MM-dd"), "Datetime", "In");
                    spParams[11] = obj_db.dbParameter("@DMLTYPE", "D", "String", "In");
                    spParams[12] = obj_db.dbParameter("@pOutput", "0", "Int32", "Out");
                    obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SMIM_UserProfile_ST", spParams, 12);
                    divMessage.Visible = true;
                    lblMessage.Text = "User successfully deleted.";
                    // Rebinding drops the deleted user from the grid; the success note is set
                    // before it.
                    GetAll();
                    obj_db = null;
                    spParams = null;
                }
            }
            catch (Exception ex)
            {
                // Hides any success note so only the error is visible.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    }
}
