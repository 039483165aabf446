/*
 * Edits one workflow setup line that belongs to a header whose encrypted id arrives in the id
 * query string. On first load the user and department drop-downs are filled from their tables.
 * When an encrypted d_id is present, the line id is decrypted into a hidden field and the line's
 * values are loaded into the form. Saving inserts when the hidden field is empty and updates
 * otherwise, and the procedure's output value is written back into the hidden field so later saves
 * update the same line. Each method catches its own errors and shows them in the error panel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS.Work_Flow
{
public class WF_ : System.Web.UI.Page
{
    Database obj_db = new Database();
    SqlParameter[] spParams;
    DataSet ds;
    protected Button Btnsave;
    protected Button btn_cancel;
    protected HtmlGenericControl divmessage;
    protected Label lbl_msg;
    protected HtmlGenericControl diverrmessage;
    protected Label lbl_err_msg;
    protected HiddenField hid_line_id;
    protected TextBox txtsequence;
    protected RequiredFieldValidator req_txtsequence;
    protected DropDownList ddluser;
    protected DropDownList ddlactivity_type;
    protected TextBox txtprocedure_name;
    protected TextBox txturl;
    protected RequiredFieldValidator Req_txturl;
    protected TextBox txtattachements;
    protected DropDownList ddlactive;
    protected DropDownList ddlprocess_type;
    protected DropDownList ddldepartment;
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // The save handler is attached on every request, postbacks included, because event
            // wiring done in code is not kept between requests.
            Btnsave.Click += new EventHandler(Btnsave_Click);
            if (!IsPostBack)
            {

                // The drop-downs are bound before get_all_detail sets their SelectedValue, so the
                // stored values can be found and selected.
                bind_user();
                bind_Dept();
              string  index = "Index.aspx";
              // Cancel is handled in the browser, where the onclick script navigates to
              // Index.aspx.
              btn_cancel.Attributes.Add("onclick", "return document.location.href='" + index + "'");
                 
                    if (Request.QueryString["d_id"] != null)
                    {
                        // The hidden field keeps the decrypted line id across postbacks and later
                        // decides between insert and update.
                        hid_line_id.Value = Global.Decrypt(Request.QueryString["d_id"].ToString());
                        get_all_detail();
                    }
                
            }
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = "Application Error :" + ex.Message;
        }
    }
    /// <summary>
    /// Reads all WF_SETUP_LINES rows with an inline query and copies the first row into the form
    /// controls. Unlike get_all_detail, it applies no header or line filter.
    /// </summary>
    void get_all()
    {
        try
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            ds = new DataSet();
            string query = "Select header_id As [header_id],line_id As [line_id]," +
        "sequence_id As [sequence_id],activity_type As [activity_type]," +
        "user_name As [user_name],procedure_name As [procedure_name]," +
        "URL As [URL],attachment As [attachment],active As [active],process_type As [process_type],hod_dept As [hod_dept] From WF_SETUP_LINES ";
                
            ds = obj_db.Local_GetDataSet(query);
            if (ds.Tables[0].Rows.Count > 0)
            {
               
                 txtsequence.Text=ds.Tables[0].Rows[0]["sequence_id"].ToString();
                ddlactivity_type.SelectedValue   = ds.Tables[0].Rows[0]["activity_type"].ToString();

                ddluser.SelectedValue = ds.Tables[0].Rows[0]["user_name"].ToString();
                txtprocedure_name.Text = ds.Tables[0].Rows[0]["procedure_name"].ToString();
                 txturl.Text = ds.Tables[0].Rows[0]["URL"].ToString();
                txtattachements.Text = ds.Tables[0].Rows[0]["attachment"].ToString();
                ddlactive.SelectedValue = ds.Tables[0].Rows[0]["active"].ToString();
                ddlprocess_type.SelectedValue = ds.Tables[0].Rows[0]["process_type"].ToString();
                ddldepartment.SelectedValue = ds.Tables[0].Rows[0]["hod_dept"].ToString();
            }
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = "Application Error :" + ex.Message;

        }
    }
    private void Btnsave_Click(object sender, EventArgs e)
    {
        try
        {
            diverrmessage.Visible = false;
            // An empty hidden field means no line has been saved yet, so the row is inserted.
            // Otherwise it is updated.
            if (hid_line_id.Value == "")
            {
                DML("I");
                // DML catches its own errors and makes diverrmessage visible. The success panel
                // therefore appears only when that flag was not set during the call, and the reset
                // above makes the check apply to this save alone.
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_line_id.Value != "")
            {
                DML("U");
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.update_msg;
            }

            
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = "Application Error :" + ex.Message;

        }
    }
     /// <summary>
     /// Builds the sixteen parameters for Sp_DML_WF_SETUP_LINES from the form, the session and the
     /// header id in the query string. DML_Type chooses the operation.
     /// </summary>
     void DML(string DML_Type)
    {
        try
        {
            obj_db = new Database();
            spParams = new SqlParameter[16];
            ds = new DataSet();

            // The header id comes from the URL rather than from a form field, so the page must be
            // opened with id in the query string.
            spParams[0] = obj_db.dbParameter("@header_id", Global.Decrypt(Request.QueryString["id"]), "Int32", "In");
            spParams[1] = obj_db.dbParameter("@line_id", hid_line_id.Value.ToString(), "Int32", "In");
            spParams[2] = obj_db.dbParameter("@sequence_id", txtsequence.Text, "Int32", "In");
            spParams[3] = obj_db.dbParameter("@activity_type",  ddlactivity_type.SelectedValue.ToString(), "String", "In");
            spParams[4] = obj_db.dbParameter("@user_name", ddluser.SelectedValue.ToString(), "String", "In");
            spParams[5] = obj_db.dbParameter("@procedure_name", txtprocedure_name.Text, "String", "In");
            spParams[6] = obj_db.dbParameter("@URL",    txturl.Text, "String", "In");
            spParams[7] = obj_db.dbParameter("@attachment", txtattachements.Text, "char", "In");
            spParams[8] = obj_db.dbParameter("@active", ddlactive.SelectedValue.ToString(), "char", "In");
            // The same session user id is sent as both last-updated-by and created-by, and the
            // session id is sent as the login.
            spParams[9] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[10] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParams[11] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[12] = obj_db.dbParameter("@process_type", ddlprocess_type.SelectedValue.ToString(), "char", "In");
            spParams[13] = obj_db.dbParameter("@hod_dept", ddldepartment.SelectedValue.ToString(), "String", "In");

            spParams[14] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
            spParams[15] = obj_db.dbParameter("@p_out", "0", "Int32", "Out");

             // Index 15 is the @p_out output parameter. Its returned value replaces the hidden
             // line id, so after an insert, later saves take the update path.
             hid_line_id.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_WF_SETUP_LINES", spParams, 15);

        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = "Application Error :" + ex.Message;

        }
    }
    void bind_user()
    {
        try
        {
            obj_db = new Database();
            ds = new DataSet();

            // Values are user ids and texts are user names, and a placeholder with an empty value
            // is put first.
            ds = obj_db.Local_GetDataSet(@"Select userid as[id] ,UserName as[desc] from SMIM_UserProfile_ST");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddluser.DataValueField = "id";
                ddluser.DataTextField = "desc";
                ddluser.DataSource = ds.Tables[0];
                ddluser.DataBind();
                ListItem li = new ListItem("---- Select ----", "");
                ddluser.Items.Insert(0, li);
            }
            else
            {
                // With no rows, the list holds only a No Data Found item with an empty value.
                ListItem li = new ListItem("No Data Found.", "");
                ddluser.Items.Insert(0, li);
            }
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;
        }
    }
    void bind_Dept()
    {
        try
        {
            obj_db = new Database();
            ds = new DataSet();

            ds = obj_db.Local_GetDataSet(@"select ORGANIZATION_ID as id,name as [desc] from HR_ORGANIZATION_UNITS");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddldepartment.DataValueField = "id";
                ddldepartment.DataTextField = "desc";
                ddldepartment.DataSource = ds.Tables[0];
                ddldepartment.DataBind();
                ListItem li = new ListItem("---- Select ----", "");
                ddldepartment.Items.Insert(0, li);
            }
            else
            {
                ListItem li = new ListItem("No Data Found.", "");
                ddldepartment.Items.Insert(0, li);
            }
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fetches one line by the hidden line id and the decrypted header id. It has no try block, so
    /// an error here goes up to the catch in Page_Load.
    /// </summary>
    private void get_all_detail()
    {
        obj_db = new Database();
        spParams = new SqlParameter[2];
        ds = new DataSet();

        spParams[0] = obj_db.dbParameter("@id", hid_line_id.Value, "String", "In");
        spParams[1] = obj_db.dbParameter("@header_id", Global.Decrypt(Request.QueryString["id"].ToString()), "String", "In");
        ds = obj_db.Local_GetDataSetSP("SP_GETDATA_WF_SETUP_LINES", spParams);
        if (ds.Tables[0].Rows.Count > 0)
        {
            txtsequence.Text = ds.Tables[0].Rows[0]["sequence_id"].ToString();
            ddluser.SelectedValue = ds.Tables[0].Rows[0]["user_name"].ToString();
            txturl.Text = ds.Tables[0].Rows[0]["url"].ToString();
            // The procedure returns the active flag and the process type under the column names a
            // and p.
            ddlactive.SelectedValue = ds.Tables[0].Rows[0]["a"].ToString();
            txtprocedure_name.Text = ds.Tables[0].Rows[0]["procedure_name"].ToString();
            ddlprocess_type.SelectedValue = ds.Tables[0].Rows[0]["p"].ToString();
            txtattachements.Text = ds.Tables[0].Rows[0]["attachment"].ToString();
            ddldepartment.SelectedValue = ds.Tables[0].Rows[0]["hod_dept"].ToString();
        }
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {

        // Returns to the header page and passes the id query value through unchanged, since it is
        // already encrypted.
        Response.Redirect("Work_flow_setup.aspx?id=" + Request.QueryString["id"]);
       
    }
}
}
