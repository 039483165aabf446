/*
 * Creates or edits a user access policy holding a description, minimum and maximum password
 * length, expiry days and a wrong-entry limit. A non-empty third query value loads that policy
 * into the form and its id into hidPolicyId. btnSave_Click then picks "I" or "U" by whether that
 * hidden id is empty, and stores the procedure's output back into it. The Cancel link returns to
 * Index.aspx with the last query pair removed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Theme_Config.Classes;
using System.Data;
using System.Data.SqlClient;


namespace Theme.Security_Administration.UserAccessPolicys
{
    public partial class UserAccessPolicy : System.Web.UI.Page
    {
        QueryStringModule qrystr = new QueryStringModule();
        private Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        string decryptMenuUrl = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Decrypted on every request, though only the first-load branch reads it.
            decryptMenuUrl = qrystr.getDecryptParams(HttpContext.Current.Request.Url.ToString());
            if (!IsPostBack)
            {
                // Third pair's value, e.g. "7" for "user=a&group=3&c=7"; an empty value leaves the
                // form blank.
                string temp = decryptMenuUrl.Split('&')[2].Split('=')[1];
                if (temp != "")
                {
                    GetPolicy(temp);
                }
                string Url = "Index.aspx" + qrystr.Encrypt(decryptMenuUrl.Substring(0, decryptMenuUrl.LastIndexOf('&')));
                aCancel.Attributes.Add("onclick", "return document.location.href='" + Url + "'");
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Insert requires an empty hidPolicyId and all five boxes filled; any empty box
                // falls through to the fill-all-fields message without a database call.
                if (hidPolicyId.Value == "" && txtDesc.Text != "" && txtExpire.Text != "" && txtMaxPass.Text != "" && txtMinPass.Text != "" && txtWrong.Text != "")
                {
                    // Storing the returned output makes the next Save on this page take the "U"
                    // branch.
                    hidPolicyId.Value = insUpdelPolicy("I");
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "Access Policy successfully saved.";
                }
                else if (hidPolicyId.Value != "" && txtDesc.Text != "" && txtExpire.Text != "" && txtMaxPass.Text != "" && txtMinPass.Text != "" && txtWrong.Text != "")
                {
                    hidPolicyId.Value = insUpdelPolicy("U");
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "Access Policy successfully updated.";
                }
                else
                {
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "Please fill all fields ";                    
                }

            }
            catch (Exception ex)
            {
                // Errors from the save are shown in the same label instead of propagating.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }    
        }

        private string insUpdelPolicy(string DMLType)
        {
            obj_db = new Database();
            spParams = new SqlParameter[8];
            // Empty on insert; the procedure's @pOutput (index 7) supplies the value
            // insUpdelPolicy returns.
            spParams[0]=obj_db.dbParameter("@UAccPolicyId", hidPolicyId.Value.ToString(), "Int32", "In");
            spParams[1] = obj_db.dbParameter("@Description", txtDesc.Text, "String", "In");
            spParams[2] = obj_db.dbParameter("@MinPass", txtMinPass.Text, "Int32", "In");
            spParams[3] = obj_db.dbParameter("@MaxPass", txtMaxPass.Text, "Int32", "In");
            spParams[4] = obj_db.dbParameter("@ExpireOn", txtExpire.Text, "Int32", "In");
            spParams[5] = obj_db.dbParameter("@WrongLimit", txtWrong.Text, "Int32", "In");
            spParams[6] = obj_db.dbParameter("@DMLType", DMLType, "String", "In");
            spParams[7] = obj_db.dbParameter("@pOutput", "0", "", "Out");
            return obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SMIM_UAccess_Policy_ST", spParams, 7);
        }

        private void GetPolicy(string PolicyId)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[2];
                ds = new DataSet();
                // The policy id goes in as a string, with "%" for the description.
                spParams[0] = obj_db.dbParameter("@UAccPolicy", PolicyId, "String", "In");
                spParams[1] = obj_db.dbParameter("@Description", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GetAll_SMIM_UAccess_Policy_ST", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Setting the hidden id here is what routes a later Save to the "U" branch.
                    hidPolicyId.Value = ds.Tables[0].Rows[0]["PolicyId"].ToString();
                    txtDesc.Text = ds.Tables[0].Rows[0]["Description"].ToString();
                    txtExpire.Text = ds.Tables[0].Rows[0]["PswdExpiryDays"].ToString();
                    txtMaxPass.Text = ds.Tables[0].Rows[0]["Max_PswdLen"].ToString();
                    txtMinPass.Text = ds.Tables[0].Rows[0]["Min_PswdLen"].ToString();
                    txtWrong.Text = ds.Tables[0].Rows[0]["PswrdWrongLimit"].ToString();
                    obj_db = null;
                    spParams = null;
                    ds = null;
                }
                else
                { }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
