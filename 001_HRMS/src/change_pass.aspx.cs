/*
 * Lets a signed-in user change their password: the save button calls check, which confirms the
 * current password for the session's user, stores the new one and sends the user to the login
 * page. Both passwords pass through Global.encrypt_password, so the table is compared against and
 * updated with that form rather than the typed text.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.Configuration;
using System.Security.Cryptography;

namespace HRMS
{
    public partial class change_pass : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            { }
        }

        private void check()
        {
            obj_db = new Database();
            ds = new DataSet();
           
            string strcurrpass = Global.encrypt_password(txt_current_pass.Text);
            // Without u_id in session the id becomes DBNull, and UserId=NULL matches no row, so
            // the page reports an invalid current password and nothing is updated.
            object userId = Session["u_id"] ?? (object)DBNull.Value;
            SqlCommand objCmd = new SqlCommand("select UserPassword from SMIM_UserProfile_ST where UserId=@UserId and UserPassword=@UserPassword", obj_db.GetConnection());
            objCmd.Parameters.AddWithValue("@UserId", userId);
            objCmd.Parameters.AddWithValue("@UserPassword", (object)strcurrpass ?? DBNull.Value);
            SqlDataAdapter dbAdapter = new SqlDataAdapter(objCmd);
            // The adapter opens and closes the lookup connection itself; the update below opens
            // and closes its own separate connection.
            dbAdapter.Fill(ds);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The update runs only when the new password is non-empty and equals the
                // confirmation; otherwise nothing is written and this method sets no message.
                if (txt_newpass.Text != "" && txt_newpass.Text == txt_cnfrm_pass.Text)
                {
                    string strnewpass = Global.encrypt_password(txt_newpass.Text);
                    using (SqlCommand updCmd = new SqlCommand("update SMIM_UserProfile_ST set UserPassword=@UserPassword where UserId=@UserId", obj_db.GetConnection()))
                    {
                        updCmd.Parameters.AddWithValue("@UserPassword", (object)strnewpass ?? DBNull.Value);
                        updCmd.Parameters.AddWithValue("@UserId", userId);
                        updCmd.Connection.Open();
                        updCmd.ExecuteNonQuery();
                        updCmd.Connection.Close();
                    }
                    // Response.Redirect ends the current response, so the success path never shows
                    // a message on this page.
                    Response.Redirect("~/Login1.aspx");
                }
            }
            else
            {
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Current Password is Invalid...";
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            check();
        }
    }
}
