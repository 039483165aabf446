/*
 * Lists HR location records in grd_location and handles row commands from it. Page_Load turns away
 * requests whose session lacks s_id or u_id. On first load it points the New link at
 * hr_location.aspx and fills the grid through get_all. Edit sends the row's id, encrypted, to
 * hr_location.aspx. Delete calls the same DML procedure that the edit page uses for insert and
 * update, then refills the grid. The Database, parameter and DataSet fields are scratch state that
 * each method rebuilds before use.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class HR_Location_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be present; otherwise the browser is redirected to the login
            // page before any grid work runs.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                string open_str;
                open_str = "hr_location.aspx";
                // The New link carries no id, so hr_location.aspx opens with an empty
                // hid_LOCATION_ID and saves through its insert branch.
                aNew.Attributes.Add("onclick", "return document.location.href='" + open_str + "'");
                // The grid is bound on first load and again after a delete; other postbacks do not
                // query the database.
                get_all();
            }
        }
        
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();

                // Sends "%" rather than one id; hr_location.get_all calls the same procedure with
                // a single id to load one record.
                spParams[0] = obj_db.dbParameter("@LOCATION_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_HR_LOCATIONS", spParams);

                // Binds only when the procedure returned a result set; with none, the grid is left
                // as it was.
                if (ds.Tables.Count > 0)
                {
                    grd_location.DataSource = ds.Tables[0];
                    grd_location.DataBind();
                }

                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void grd_location_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The clicked LinkButton's NamingContainer is its GridViewRow, which gives the
                // index used to read that row's cells.
                int rowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                // The id is read from the text of the first cell, so the grid's first column must
                // render LOCATION_ID.
                string hid_LOCATION_ID = grd_location.Rows[rowIndex].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    // hr_location.aspx passes this value through Global.Decrypt into
                    // hid_LOCATION_ID and loads that record.
                    Response.Redirect("hr_location.aspx?id=" + Global.Encrypt(hid_LOCATION_ID));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // Sp_DML_HR_LOCATIONS takes the same 31 parameters as hr_location.DML. For a
                    // delete, only @LOCATION_ID and @DML_TYPE 'D' carry data, the rest are blanks
                    // or "0", and @POUT is declared as output.
                    spParams = new SqlParameter[31];
                    ds = new DataSet();

                    spParams[0]  = obj_db.dbParameter("@LOCATION_ID", hid_LOCATION_ID, "Int32", "In");
			        spParams[1]  = obj_db.dbParameter("@LOCATION_CODE", "", "String", "In");
			        spParams[2]  = obj_db.dbParameter("@LOCATION_USE", "", "char", "In");
			        spParams[3]  = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
			        spParams[4]  = obj_db.dbParameter("@INACTIVE_DATE", "", "DateTime", "In");
			        spParams[5]  = obj_db.dbParameter("@LEGAL_ADDRESS_FLAG", "", "String", "In");
			        spParams[6]  = obj_db.dbParameter("@ADDRESS_LINE_1", "", "String", "In");
			        spParams[7]  = obj_db.dbParameter("@ADDRESS_LINE_2", "", "String", "In");
			        spParams[8]  = obj_db.dbParameter("@ADDRESS_LINE_3", "", "String", "In");
			        spParams[9]  = obj_db.dbParameter("@TOWN_OR_CITY", "", "String", "In");
			        spParams[10] = obj_db.dbParameter("@COUNTRY", "", "String", "In");
			        spParams[11] = obj_db.dbParameter("@POSTAL_CODE","", "String", "In");
			        spParams[12] = obj_db.dbParameter("@REGION_1", "", "String", "In");
			        spParams[13] = obj_db.dbParameter("@REGION_2", "", "String", "In");
			        spParams[14] = obj_db.dbParameter("@REGION_3", "", "String", "In");
			        spParams[15] = obj_db.dbParameter("@TELEPHONE_NUMBER_1", "", "String", "In");
			        spParams[16] = obj_db.dbParameter("@TELEPHONE_NUMBER_2", "", "String", "In");
			        spParams[17] = obj_db.dbParameter("@TELEPHONE_NUMBER_3", "", "String", "In");
			        spParams[18] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
			        spParams[19] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
			        spParams[20] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
			        spParams[21] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
			        spParams[22] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
			        spParams[23] = obj_db.dbParameter("@LAST_UPDATE_DATE", "", "DateTime", "In");
			        spParams[24] = obj_db.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
			        spParams[25] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
			        spParams[26] = obj_db.dbParameter("@CREATED_BY", "0", "Int32", "In");
			        spParams[27] = obj_db.dbParameter("@CREATION_DATE", "", "DateTime", "In");
			        spParams[28] = obj_db.dbParameter("@ENTERED_BY", "0", "Int32", "In");
			        spParams[29] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
			        spParams[30] = obj_db.dbParameter("@POUT", "0", "int", "Out");

                    obj_db.ExecuteSP_NoReturnVal("Sp_DML_HR_LOCATIONS", spParams);

                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // Refills the grid so the deleted row no longer shows.
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // Hides the success box so a failed delete shows only the error message.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

    }
}
