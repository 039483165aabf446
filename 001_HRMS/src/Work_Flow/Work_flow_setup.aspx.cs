/*
 * Creates or edits a workflow setup header and lists its lines in a grid. On first load the
 * form-function drop-down is filled from lookup data. When an encrypted id is in the query string,
 * it is decrypted into a hidden field, the header fields are loaded and the header's lines are
 * bound. Save inserts or updates the header through SP_DML_WF_SETUP_HEADER and stores the returned
 * id in the hidden field. The detail button and the grid's edit command open WF_.aspx with the
 * header id, plus a line id for edits.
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
public class Work_flow_setup : System.Web.UI.Page
{
    Database db_obj;
    SqlParameter[] spParam;
    DataSet ds = new DataSet();
    protected Button Btnsave;
    protected Button btn_cancel;
    protected HtmlGenericControl divmessage;
    protected Label lbl_msg;
    protected HtmlGenericControl diverrmessage;
    protected Label lbl_err_msg;
    protected HiddenField hid_header_id;
    protected DropDownList ddlformfuncname;
    protected RequiredFieldValidator Req_ddlformfuncname;
    protected DropDownList ddlactive;
    protected Button btndetail;
    protected GridView GridView1;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["s_id"] == null || Session["u_id"] == null)
        {
            Response.Redirect("/Login1.aspx");
        }
        // Handlers are attached on every request so that postback events reach them.
        GridView1.RowCommand += new GridViewCommandEventHandler(GridView1_RowCommand);
        btndetail.Click += new EventHandler(btndetail_Click);
        Btnsave.Click += new EventHandler(Btnsave_Click);

        if (!IsPostBack)
        {
            // The lookup list is bound before get_all_master sets its SelectedValue, so the stored
            // value can be selected.
            bind_formfuction();

            if (Request.QueryString["id"] != null)
            {
                hid_header_id.Value = Global.Decrypt(Request.QueryString["id"]);
                // get_all_master and get_all both read the hidden header id, so the decrypt must
                // happen first.
                get_all_master();
                get_all();
              
            }
            
           
           
        }
    }
    void get_all()
    {
        try
        {
            db_obj = new Database();
            spParam = new SqlParameter[2];
            ds = new DataSet();

            spParam[0] = db_obj.dbParameter("@id", "%", "String", "In");
            // Calls the same procedure that WF_ uses for a single line, here with % as @id to
            // fetch this header's lines.
            spParam[1] = db_obj.dbParameter("@header_id", hid_header_id.Value, "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GETDATA_WF_SETUP_LINES", spParam);
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;
        }
    }
    private void GridView1_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
    {
        GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
        if (e.CommandName == "edit")
        {
            string id = row.Cells[0].Text;
            // Both ids are encrypted. WF_ decrypts d_id into its line field and reads id as the
            // header for saving.
            Response.Redirect("WF_.aspx?d_id=" + Global.Encrypt(id) + "&id=" + Global.Encrypt(hid_header_id.Value));
        }
        if (e.CommandName == "idelete")
        {
            try
            {
                db_obj = new Database();
                string id = row.Cells[0].Text;
                // Delete identifies the line only by @line_id. Every other input is empty, and the
                // header id is not sent.
                spParam = new SqlParameter[16];
                spParam[0] = db_obj.dbParameter("@header_id", "", "Int32", "In");
                spParam[1] = db_obj.dbParameter("@line_id", id, "Int32", "In");
                spParam[2] = db_obj.dbParameter("@sequence_id", "", "Int32", "In");
                spParam[3] = db_obj.dbParameter("@activity_type", "", "String", "In");
                spParam[4] = db_obj.dbParameter("@user_name", "", "String", "In");
                spParam[5] = db_obj.dbParameter("@procedure_name", "", "String", "In");
                spParam[6] =  db_obj.dbParameter("@URL","" , "String", "In");
                spParam[7] = db_obj.dbParameter("@attachment", "", "String", "In");
                spParam[8] = db_obj.dbParameter("@active", "", "String", "In");
                spParam[9] = db_obj.dbParameter("@last_updated_by", "", "Int32", "In");
                spParam[10] = db_obj.dbParameter("@last_update_login", "", "Int32", "In");
                spParam[11] = db_obj.dbParameter("@created_by", "", "Int32", "In");
                spParam[12] = db_obj.dbParameter("@process_type", "", "String", "In");
                spParam[13] = db_obj.dbParameter("@hod_dept", "", "String", "In");
                spParam[14] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");

                spParam[15] = db_obj.dbParameter("@p_out", "0", "Int32", "Out");
                // The returned value is not used, and reloading the grid removes the deleted line
                // from view.
                db_obj.ExecuteSP_GetReturnStringVal("SP_DML_WF_SETUP_LINES", spParam, 0);
                get_all();

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;

            }
        }
    }
    private void btndetail_Click(object sender, EventArgs e)
    {
        
      
        // The detail page is opened with only the header id, so WF_ starts with an empty line id
        // and its save inserts a new line.
        string header = hid_header_id.Value;
        Response.Redirect("WF_.aspx?id=" + Global.Encrypt(header));

    }
    private void Btnsave_Click(object sender, EventArgs e)
    {
        try
        {
            diverrmessage.Visible = false;
            // An empty hidden id means the header is new. dml writes the returned id back, so the
            // next save on this page updates that header.
            if (hid_header_id.Value == "")
            {
                dml("I");
                // dml catches its own errors and makes the error panel visible, so the success
                // panel appears only when that did not happen after the reset above.
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.save_msg;

            }
            else if (hid_header_id.Value != "")
            {
                dml("U");

            }
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;
        }
    }
    void dml(string dml_type)
    {
        try
        {
            db_obj = new Database();
            spParam = new SqlParameter[11];
            spParam[0] = db_obj.dbParameter("@header_id", hid_header_id.Value, "Int32", "In");
            spParam[1] = db_obj.dbParameter("@form_function_name", ddlformfuncname.SelectedValue, "String", "In");
            spParam[2] = db_obj.dbParameter("@table_or_hierarchy", "", "String", "In");
            spParam[3] = db_obj.dbParameter("@hierarchy_code", "", "Int32", "In");
            // Table-or-hierarchy and hierarchy code are sent empty and the hierarchy level is
            // fixed at 0. Only the form function and the active flag come from the form.
            spParam[4] = db_obj.dbParameter("@hierarchy_level", "0", "Int32", "In");
            spParam[5] = db_obj.dbParameter("@active", ddlactive.SelectedValue, "String", "In");
            spParam[6] = db_obj.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[7] = db_obj.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParam[8] = db_obj.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[9] = db_obj.dbParameter("@pout", "0", "Int32", "Out");
            spParam[10] = db_obj.dbParameter("@dml_type", dml_type, "String", "In");
            // Index 9 is the @pout output parameter, and its value becomes the header id kept in
            // the hidden field.
            hid_header_id.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_WF_SETUP_HEADER", spParam, 9);
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;
        }
    }
    void bind_formfuction()
    {
        // Any failure here is ignored, which leaves the list unbound and shows no error.
        try
        {
            db_obj = new Database();
            spParam = new SqlParameter[1];
            // Options come from lookup details of type WF_PROCESS, with id as the value and desc
            // as the text.
            spParam[0] = db_obj.dbParameter("@Lookup_type", "WF_PROCESS", "String", "In");
             ds = db_obj.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlformfuncname.DataValueField = "id";
                ddlformfuncname.DataTextField = "desc";
                ddlformfuncname.DataSource = ds.Tables[0];
                ddlformfuncname.DataBind();
                ListItem li = new ListItem("---- Select ----", "");
                ddlformfuncname.Items.Insert(0, li);
            }
            else
            {
                ListItem li = new ListItem("No Data Found.", "");
                ddlformfuncname.Items.Insert(0, li);
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Fills the active list with a blank placeholder, then Y and N, and uses each letter as both
    /// text and value.
    /// </summary>
    void bindactive()
    {
        ListItem li = new ListItem("---- Select ----", "");
        ddlactive.Items.Insert(0, li);
        ddlactive.Items.Add("Y");
        ddlactive.Items.Add("N");
    }
    private void get_all_master()
    {
        db_obj = new Database();
        spParam = new SqlParameter[1];
        ds = new DataSet();

        spParam[0] = db_obj.dbParameter("@id", hid_header_id.Value, "String", "In");
        ds = db_obj.Local_GetDataSetSP("SP_GETDATA_WF_SETUP_MASTER_load", spParam);
        if (ds.Tables[0].Rows.Count > 0)
        {
            // These selections match the stored values against the items already in each
            // drop-down.
            ddlformfuncname.SelectedValue = ds.Tables[0].Rows[0]["Form_function_name"].ToString();
            ddlactive.SelectedValue = ds.Tables[0].Rows[0]["Active"].ToString();
            
        }
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        
       
            Response.Redirect("WF_SETUP_index.aspx");
        

    }
}
}
