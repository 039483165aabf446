/*
 * Edit form for a user access policy: description, minimum and maximum password length, expiry
 * days and wrong-attempt limit. On first load, a uid query value makes GetPolicy fill the fields
 * and hidPolicyId. btnSave_Click requires all five text boxes and then inserts or updates through
 * insUpdelPolicy. An empty hidPolicyId means insert, and the returned key is stored so that later
 * saves update the same policy.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace HRMS
{
    public class UserAccessPolicy : System.Web.UI.Page
    {
        private Database obj_db;
        private System.Data.SqlClient.SqlParameter[] spParams;
        private DataSet ds;
        private QueryStringModule qrystr = new QueryStringModule();
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected HiddenField hidPolicyId;
        protected TextBox txtDesc;
        protected RequiredFieldValidator Req_txtDesc;
        protected TextBox txtMinPass;
        protected TextBox txtMaxPass;
        protected TextBox txtExpire;
        protected TextBox txtWrong;
        protected Button btnSave;
        protected HtmlAnchor aCancel;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // the index (Theme.SMIM_Index) sends the policy's id in clear as uid (0: a new policy)
                if (Request.QueryString["uid"] != null)
                {
                    string Id = Request.QueryString["uid"];
                    GetPolicy(Id);
                }

                // Cancel goes to Index.aspx relative to this page's folder.
                string url = "Index.aspx";
                aCancel.Attributes.Add("onclick", "return document.location.href='" + url + "'");
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Each field is only checked for being non-empty; the numeric fields are not
                // parsed, and minimum and maximum are not compared here.
                if (hidPolicyId.Value == "" && txtDesc.Text != "" && txtExpire.Text != "" && txtMaxPass.Text != "" && txtMinPass.Text != "" && txtWrong.Text != "")
                {
                    // Keeping the returned key turns the next save into an update.
                    hidPolicyId.Value = insUpdelPolicy("I");
                    diverrorMessage.Visible = true;
                    // Success text is shown through the error panel and label.
                    lblerrorMessage.Text = "Access Policy successfully saved.";
                }
                else if (hidPolicyId.Value != "" && txtDesc.Text != "" && txtExpire.Text != "" && txtMaxPass.Text != "" && txtMinPass.Text != "" && txtWrong.Text != "")
                {
                    // On update the hidden field is replaced with whatever @pOutput returns.
                    hidPolicyId.Value = insUpdelPolicy("U");
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "Access Policy successfully updated.";
                }
                else
                {
                    // Any empty field, in either mode, lands here and nothing is written.
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "Please fill all fields ";
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

        private string insUpdelPolicy(string DMLType)
        {
            obj_db = new Database();
            spParams = new System.Data.SqlClient.SqlParameter[8];
            spParams[0] = obj_db.dbParameter("@UAccPolicyId", hidPolicyId.Value.ToString(), "Int32", "In");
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
                spParams = new System.Data.SqlClient.SqlParameter[2];
                ds = new DataSet();
                // Uses the same listing procedure as the index page, narrowed by id, with "%" for
                // the description.
                spParams[0] = obj_db.dbParameter("@UAccPolicy", PolicyId, "String", "In");
                spParams[1] = obj_db.dbParameter("@Description", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GetAll_SMIM_UAccess_Policy_ST", spParams);
                // Only the first row is used; with no rows hidPolicyId stays empty and the next
                // save inserts.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The column names map to the boxes as PswdExpiryDays to txtExpire,
                    // Max_PswdLen to txtMaxPass, Min_PswdLen to txtMinPass and PswrdWrongLimit to
                    // txtWrong.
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
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                // Rethrows to Page_Load, which has no catch, so a failed load becomes an unhandled
                // page error.
                throw;
            }
        }
    }
}
