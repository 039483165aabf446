/*
 * Lists investment profit records in a grid and handles the grid's row commands. Edit opens the
 * edit page with the record and investment ids encrypted in the query string. Delete calls the
 * same DML procedure as the edit page's save with type "D", shows the delete message and rebinds
 * the list. Visitors without both session ids are sent to the login page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace HRMS
{
public partial class PF_INV_PROF_INDX : System.Web.UI.Page
{
    #region Variable & Objects

    Database obj_db;
    SqlParameter[] spParams;
    DataSet ds;

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if(Session["s_id"] == null || Session["u_id"] == null)
        {
            Response.Redirect("/Login1.aspx");
        }

        if(!IsPostBack)
        {

            String link = "PF_INVESTMENT_PROFIT.aspx";
            // New opens the edit page without query values, so it starts an insert.
            aNew.Attributes.Add("onclick", "return document.location.href='" + link + "'");

            get_all();
        }
    }

    #region Procedures and functions

    /// <summary>
    /// Lists every profit record by passing "%" for both ids. If no rows come back, the grid is
    /// rebound to the empty table.
    /// </summary>
    private void get_all()
    {
        try
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[2];

            spParams[0] = obj_db.dbParameter("@INV_PROF_ID", "%", "String", "In");
            spParams[1] = obj_db.dbParameter("@INV_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_PF_INVESTMENT_PROFIT", spParams);


            // The grid is bound whenever a table comes back, so an empty table clears it.
            if (ds.Tables.Count > 0)
            {
                grd.DataSource = ds.Tables[0];
                grd.DataBind();
            }
            obj_db = null;
            ds = null;
            spParams = null;
        }
        catch (Exception ae)
        {
            lblerrorMessage.Text = "Application Error :" + ae.Message;
        }
    }

    #endregion

    #region GridEvents
    protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // The row is found through the clicked LinkButton's naming container. Any other
            // command source yields null here, and the catch reports the failure.
            int rowIndex = (((e.CommandSource as LinkButton).NamingContainer) as GridViewRow).RowIndex;
            // The record id is read from cell 1's text, and the investment id from a hidden field
            // in the row template.
            string inv_pro_ID = grd.Rows[rowIndex].Cells[1].Text;
            string inv_id = ((grd.Rows[rowIndex].FindControl("hid_inv_id")) as HiddenField).Value.ToString();

            if (e.CommandName == "gEdit")
            {
                // The query keys id and inv_id must match what PF_INVESTMENT_PROFIT's Page_Load
                // reads.
                Response.Redirect("~/PF/PF_INVESTMENT_PROFIT.aspx?id=" + Global.Encrypt(inv_pro_ID) + "&inv_id=" + Global.Encrypt(inv_id));
            }
            else if (e.CommandName == "gDelete")
            {
                obj_db = new Database();
                spParams = new SqlParameter[10];
                ds = new DataSet();

                // The same ten parameters as the edit page's save are sent, with fixed amount and
                // date values and @DML_TYPE "D". The output again sits in slot 9.
                spParams[0] = obj_db.dbParameter("@INV_PROF_ID", inv_pro_ID, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@INV_ID", inv_id, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@AMOUNT", "0", "Double", "In");
                spParams[3] = obj_db.dbParameter("@DATE_FROM", "", "date", "In");
                spParams[4] = obj_db.dbParameter("@DATE_TO", "", "date", "In");
                spParams[5] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                spParams[9] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                inv_pro_ID = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PF_INVESTMENT_PROFIT", spParams, 9);

                divMessage.Visible = true;
                lblMessage.Text = Global.delete_msg;
                // The list is reloaded so the deleted row disappears.
                get_all();

            }

        }
        catch (Exception ae)
        {
            
            divMessage.Visible = false;
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application error : " + ae.Message.ToString();
        }
    }
    #endregion
}
}
