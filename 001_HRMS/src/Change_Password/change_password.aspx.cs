/*
 * Changes the signed-in user's password. check encrypts the typed current password and looks for a
 * profile row with the session's user id and that stored value. Only when such a row exists does
 * it write the encrypted new password back. btn_save_Click turns check's true or false result into
 * either the success panel or the error panel.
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


namespace HRMS.Change_Password
{
    public partial class change_password : System.Web.UI.Page
    {
        Database obj_db;
        System.Data.SqlClient.SqlParameter[] spParam;
        System.Data.DataSet ds;


        protected void Page_Load(object sender, EventArgs e)
        {
         

        }

        /// <summary>
        /// Returns true only when the current password matches and the new and confirm boxes hold
        /// the same non-empty text. Any other case, including an empty new password, leaves the row
        /// untouched and returns false.
        /// </summary>
        private bool check()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();
            // Single quotes in the encrypted text are doubled so the value stays inside the quoted
            // SQL literal.
            string PWD = Global.encrypt_password(txt_current_pass.Text).Replace("'", "''");
            ds = obj_db.Local_GetDataSet("select UserPassword from SMIM_UserProfile_ST where UserId=" + Session["u_id"] + "and UserPassword='" + PWD + "'");

            if (ds.Tables[0].Rows.Count > 0)
            {
                if (txt_new_pass.Text != "" && txt_new_pass.Text == txt_confirm_pass.Text)
                {
                    string PWD2 = Global.encrypt_password(txt_new_pass.Text).Replace("'", "''");
                    obj_db.ExecuteNonQuery("update SMIM_UserProfile_ST set UserPassword='" + PWD2 + "' where UserId=" + Session["u_id"]);
                    return true;
                }

            }
            return false;

        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (check())
            {
                divmessage.Visible = true;
                lbl_msg.Text = "Your Password has been changed ...";
            }
            else
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "Your Password has not been changed ...";
            }
        }
    }
}
