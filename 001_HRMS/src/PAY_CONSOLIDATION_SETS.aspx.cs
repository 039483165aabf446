/*
 * Creates or updates a payroll consolidation set. The business group list is filled from the
 * groups the session user may use. When an encrypted id is in the query string, the existing set
 * is loaded. Saving sends the form to a single stored procedure with an "I" or "U" DML type. The
 * hidden set id decides the mode: empty means insert, filled means update. DML writes the
 * procedure's returned value back into that hidden field.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class PAY_CONSOLIDATION_SETS : System.Web.UI.Page
    {

        Database obj_db = new Database();

        SqlParameter[] spParams;
        DataSet ds;
        string PageName = "PAY_CONSOLIDATION_SETS.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                if (!IsPostBack)
                {
                    // The list must be filled before get_all runs, because get_all sets its
                    // SelectedValue, and a ListControl throws when that value is not among its
                    // items.
                    bind_businessGroup();
                    string abc = "Index.aspx";
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + abc + "'");

                    if (Request.QueryString["id"] != null)
                    {
                        // Consolidation_Set_Index encrypts the grid row's id with Global.Encrypt
                        // before redirecting here.
                        hid_CONSOLIDATION_SET_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The else-if repeats this check negated, so exactly one branch runs.
                if (string.IsNullOrEmpty(hid_CONSOLIDATION_SET_ID.Value))
                {
                    // DML rethrows after showing its error. On failure the success message below
                    // is skipped and this method's catch runs instead.
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_CONSOLIDATION_SET_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void DML(string DML_Type)
        {
            try
            {
                obj_db = new Database();
                // There are nine slots: eight inputs and the @POUT output at index 8, the index
                // handed to ExecuteSP_GetReturnStringVal.
                spParams = new SqlParameter[9];
                ds = new DataSet();

                // On insert the hidden field is empty, so an empty string is sent as the id.
                spParams[0] = obj_db.dbParameter("@CONSOLIDATION_SET_ID", hid_CONSOLIDATION_SET_ID.Value.ToString(), "Int32", "In");

                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@CONSOLIDATION_SET_NAME", txt_CONSOLIDATION_SET_NAME.Text, "String", "In");
                spParams[3] = obj_db.dbParameter("@COMMENTS", txt_COMMENTS.Text, "String", "In");

                // The session user fills both the updater and creator fields, and the session id
                // fills the login field.
                spParams[4] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");

                spParams[7] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[8] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // The string this call returns replaces the hidden id. Since btnSave_Click tests
                // that field, a non-empty result makes the next save on this page an update.
                hid_CONSOLIDATION_SET_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_CONSOLIDATION_SETS", spParams, 8);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Rethrowing lets btnSave_Click skip its success message. get_all and
                // bind_businessGroup do not rethrow.
                throw;
            }

        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                spParams = new SqlParameter[2];
                // The index grid calls this same procedure with "%". Here it is asked for this one
                // id, together with the user id.
                spParams[0] = obj_db.dbParameter("@CONSOLIDATION_SET_ID", hid_CONSOLIDATION_SET_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_PAY_CONSOLIDATION_SETS", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // If the stored group is not among the items bound by bind_businessGroup, this
                    // setter throws and the catch below reports the error.
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();

                    txt_CONSOLIDATION_SET_NAME.Text = ds.Tables[0].Rows[0]["CONSOLIDATION_SET_NAME"].ToString();
                    txt_COMMENTS.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString();

                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }

        }

        private void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();
                // The query is built as text, so single quotes in the user id and in the date text
                // are doubled to keep each value inside its SQL string literal.
                string userId = Session["u_id"].ToString().Replace("'", "''");
                string sysDate = Convert.ToString(Global.sysdate).Replace("'", "''");
                string sql = "select * from dbo.FN_GET_BG_USERS('" + userId + "','" + sysDate + "')";
                ds = new System.Data.DataSet();
                ds = obj_db.Local_GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The function's "id" and "desc" columns become each item's value and text.
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();
                    // The placeholder is inserted after DataBind, which replaces the list's items.
                    // Its empty value means an empty SelectedValue when no group is chosen.
                    System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, li);
                }
                else
                {
                    // With no groups, the list holds only this item with an empty value, so a save
                    // sends an empty business group id.
                    System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }

        }
    }
}
