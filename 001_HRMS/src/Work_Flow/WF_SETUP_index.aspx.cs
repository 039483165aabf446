/*
 * Lists workflow setup headers in a grid with actions to edit, delete or add one. Page_Load checks
 * the session, wires the row-command and add handlers, and reloads the grid on every request,
 * postbacks included. Edit and add redirect to Work_flow_setup.aspx, and edits pass the row's
 * encrypted id. Delete calls the header DML procedure with type D.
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
public class WF_SETUP_index: System.Web.UI.Page
{
    string id;
    Database db_obj;
    SqlParameter[] spParam;
    DataSet ds = new DataSet();
    protected Button btn_addnew;
    protected HtmlGenericControl divmessage;
    protected Label lbl_msg;
    protected HtmlGenericControl diverrmessage;
    protected Label lbl_err_msg;
    protected GridView GridView1;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["s_id"] == null || Session["u_id"] == null)
        {
            Response.Redirect("/Login1.aspx");
        }
        // The handlers are attached on each request because event wiring done in code is not kept
        // between requests, and they must exist before postback events run.
        GridView1.RowCommand+=new GridViewCommandEventHandler(GridView1_RowCommand);
        btn_addnew.Click += new EventHandler(btn_addnew_Click);
        get_all();
    }

    private void GridView1_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
    {
        GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
        // Command names are compared with case: edit opens the header page and idelete removes the
        // header.
        if (e.CommandName == "edit")
        {
            string id = row.Cells[0].Text;
            Response.Redirect("Work_flow_setup.aspx?id=" + Global.Encrypt(id));
        }
        if (e.CommandName == "idelete")
        {
            try
            {
                db_obj = new Database();
                string id = row.Cells[0].Text;
                // Only the header id and the D type carry values, and the rest are sent empty.
                spParam = new SqlParameter[11];
                spParam[0] = db_obj.dbParameter("@header_id", id, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@form_function_name", "", "String", "In");
                spParam[2] = db_obj.dbParameter("@table_or_hierarchy", "", "String", "In");
                spParam[3] = db_obj.dbParameter("@hierarchy_code", "", "Int32", "In");
                spParam[4] = db_obj.dbParameter("@hierarchy_level", "", "Int32", "In");
                spParam[5] = db_obj.dbParameter("@active", "", "String", "In");
                spParam[6] = db_obj.dbParameter("@last_updated_by", "", "Int32", "In");
                spParam[7] = db_obj.dbParameter("@last_update_login", "", "Int32", "In");
                spParam[8] = db_obj.dbParameter("@created_by", "", "Int32", "In");
                spParam[9] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                spParam[10] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");
                // The returned value is discarded, and the grid is reloaded afterwards so the
                // deleted row disappears.
                db_obj.ExecuteSP_GetReturnStringVal("SP_DML_WF_SETUP_HEADER", spParam, 0);
                get_all();
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
    }
    private void btn_addnew_Click(object sender, EventArgs e)
    {
        // New headers start on the setup page with no id in the query string, which puts that page
        // in insert mode.
        Response.Redirect("Work_flow_setup.aspx");
    }

    void get_all()
    {
        try
        {
            db_obj = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();

            // % is passed as the id filter to get the full list.
            spParam[0] = db_obj.dbParameter("id", "%", "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GETDATA_WF_SETUP_MASTER", spParam);
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;
        }
    }
}
}
