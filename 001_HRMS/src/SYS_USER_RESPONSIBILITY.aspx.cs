/*
 * Assigns a responsibility to one user, or edits that assignment, with a from date and a to date.
 * The user id, the user name and an optional responsibility id arrive encrypted in the query
 * string. When rid is present, the existing assignment is loaded and the responsibility list is
 * locked. The Enabled state of ddl_resp is the only marker of insert versus update: an enabled
 * list means a new assignment, and a successful insert disables it so the next save updates the
 * same row. As in DataGroupDtl, dates pass through Global.DMYtoYMD before the call and through
 * Global.YMDtoDMY afterwards.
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

namespace HRMS
{
    public partial class SYS_USER_RESPONSIBILITY : System.Web.UI.Page
    {
        Database obj_db = new Database();
        private string PageName = "SYS_USER_RESPONSIBILITY.aspx";
        SqlParameter[] spParams;
        DataSet ds;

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
                    // The list must be filled before the rid value is assigned to SelectedValue
                    // below.
                    bind_resp();

                    // the user's page is the security console's user profile page (Theme.WebForm1), which takes the user's id as uid
                    string id_cancel = "/SMIM/User Profile/UserProfile.aspx?uid=" + Global.Decrypt(Request.QueryString["id"]);
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(id_cancel) + "'");

                    // Only when id is present are the user id, the optional responsibility and
                    // uname read and decrypted.
                    if (Request.QueryString["id"] != null)
                    {
                        hid_userid.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        if (Request.QueryString["rid"] != null)
                        {
                            // This must come before get_all, which reads ddl_resp.SelectedValue as
                            // @RESP_ID.
                            ddl_resp.SelectedValue = Global.Decrypt(Request.QueryString["rid"].ToString());
                            get_all();
                            // Disabling the list puts the page in update mode for btnSave_Click,
                            // and it fixes which responsibility the row belongs to.
                            ddl_resp.Enabled = false;
                        }
                        txt_Username.Text = Global.Decrypt(Request.QueryString["uname"].ToString());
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
                // The assignment is keyed by the user and the responsibility, with no returned
                // code, so the list's Enabled state decides insert or update.
                if (ddl_resp.Enabled)
                {
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                    // The user and responsibility pair now exists, so the list is locked and the
                    // next save updates it.
                    ddl_resp.Enabled = false;
                }
                else if (!ddl_resp.Enabled)
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }
                // DML converted both boxes in place with Global.DMYtoYMD; these calls convert them
                // back for display.
                txt_DATE_FROM.Text = Global.YMDtoDMY(txt_DATE_FROM.Text);
                txt_DATE_TO.Text = Global.YMDtoDMY(txt_DATE_TO.Text);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Repeated here because DML rethrows after the boxes are already converted.
                // ddl_resp stays enabled, so the next attempt is again an insert.
                txt_DATE_FROM.Text = Global.YMDtoDMY(txt_DATE_FROM.Text);
                txt_DATE_TO.Text = Global.YMDtoDMY(txt_DATE_TO.Text);
            }
        }

        private void DML(string DML_Type)
        {
            try
            {
                txt_DATE_FROM.Text = Global.DMYtoYMD(txt_DATE_FROM.Text);
                txt_DATE_TO.Text = Global.DMYtoYMD(txt_DATE_TO.Text);

                obj_db = new Database();

                // Eight input parameters and no output. ExecuteSP_NoReturnVal is used because the
                // key is the user id plus the responsibility id, not a generated code.
                spParams = new SqlParameter[8];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@RESP_ID", ddl_resp.SelectedValue.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@UserId", hid_userid.Value, "int", "In");
                spParams[2] = obj_db.dbParameter("@DATE_FROM", txt_DATE_FROM.Text, "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@DATE_TO", txt_DATE_TO.Text, "DateTime", "In");
                spParams[4] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[7] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                
                obj_db.ExecuteSP_NoReturnVal("Sp_DML_SYS_USER_RESPONSIBILITY", spParams);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Rethrows so btnSave_Click skips the success message and the locking of ddl_resp.
                throw;
            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();

                spParams = new SqlParameter[2];
                ds = new DataSet();
                
                // Both keys are sent with the "String" type here, while DML sends them as
                // integers.
                spParams[0] = obj_db.dbParameter("@UserId", hid_userid.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@RESP_ID", ddl_resp.SelectedValue.ToString(), "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_USER_RESPONSIBILITY", spParams);

                // Only the first row is read. If no row matches, the date boxes keep whatever they
                // already held.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_DATE_FROM.Text = ds.Tables[0].Rows[0]["DATE_FROM"].ToString();
                    txt_DATE_TO.Text = ds.Tables[0].Rows[0]["DATE_TO"].ToString();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void bind_resp()
        {
            try
            {
                obj_db = new Database();

                // The id and desc aliases match the DataValueField and DataTextField set below.
                string sql = "select resp_id [id] , resp_name [desc] from SYS_RESPONSIBILITY";
                
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_resp.DataValueField = "id";
                    ddl_resp.DataTextField = "desc";
                    ddl_resp.DataSource = ds.Tables[0];
                    ddl_resp.DataBind();

                    // Added after DataBind so binding does not clear it. Its empty value is what
                    // an unchosen list submits.
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_resp.Items.Insert(0, item);
                }
                else
                {
                    ListItem item = new ListItem("No Date Found.", "");
                    ddl_resp.Items.Insert(0, item);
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
