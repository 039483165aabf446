/*
 * Lists tax setup records in a grid and lets the user open one for editing or delete it. Page_Load
 * sends users without both session keys to the login page. It loads the grid only on the first
 * request, so later postbacks rely on view state. Row commands read the record id from the row's
 * first cell. Edit passes that id encrypted in the query string to the master page. Delete calls
 * the shared DML procedure with type D and then reloads the grid.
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

namespace HRMS.Tax_Setup
{
public class TAX_index : System.Web.UI.Page
{
    Database db_obj;
    SqlParameter[] spParam;
    DataSet ds;
    protected Button btn_addnew;
    protected HtmlGenericControl divmessage;
    protected Label lbl_msg;
    protected HtmlGenericControl diverrmessage;
    protected Label lbl_err_msg;
    protected GridView GridView1;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both session keys are required because the delete path reads them as the audit user id
        // and login id.
        if (Session["s_id"] == null || Session["u_id"] == null)
        {
            Response.Redirect("/Login1.aspx");
        }

        if (!IsPostBack)
        {
            GetAll();
        }
    }

    void GetAll()
    {
        try
        {
            db_obj = new Database();
            ds = new DataSet();

            spParam = new SqlParameter[1];
            // The one filter parameter is sent as % for the full list view.
            spParam[0] = db_obj.Parameter("@TAX_ID", "%", "String", "In");

            ds = db_obj.Local_GetDataSetSP("SP_GETALL_TAX_SETUP_MASTER", spParam);
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;
        }
    }

    protected void GridView1_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
    {
        try
        {
            // The command source is cast to LinkButton, so if any other control raises a row
            // command it throws here and the catch shows the message.
            GridViewRow gr2 = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            String id = gr2.Cells[0].Text;
            if (e.CommandName == "gEdit")
            {
                Response.Redirect("TAX_MASTER.aspx?id=" + Global.Encrypt(id));
            }
            if (e.CommandName == "gDelete")
            {

                db_obj = new Database();
                // Delete sends all eleven parameters, with empty values for the fields it does not
                // need. Slots 9 and 10 are filled out of order, but every index from 0 to 10 is
                // set before the call.
                spParam = new SqlParameter[11];
                spParam[0] = db_obj.dbParameter("@TAX_ID", id, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@FROM_DATE", "", "DateTime", "In");
                spParam[2] = db_obj.dbParameter("@TO_DATE", "", "DateTime", "In");
                spParam[3] = db_obj.dbParameter("@CITY", "", "Int32", "In");
                spParam[9] = db_obj.dbParameter("@Name", "", "String", "In");
                spParam[10] = db_obj.dbParameter("@Description", "", "String", "In");
                spParam[4] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[5] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[6] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[7] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[8] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");

                db_obj.ExecuteSP_NoReturnVal("SP_DML_TAX_SETUP_MASTER", spParam);
                // Reloading after the delete refreshes the grid before the confirmation message
                // appears.
                GetAll();
                divmessage.Visible = true;
                lbl_msg.Text = Global.delete_msg;

            }
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;
        }
    }
    protected void btn_addnew_Click(object sender, EventArgs e)
    {
        try
        {
            Response.Redirect("TAX_MASTER.aspx");
        }
        catch (Exception ex)
        {
            diverrmessage.Visible = true;
            lbl_err_msg.Text = ex.Message;
        }
    }
}
}
