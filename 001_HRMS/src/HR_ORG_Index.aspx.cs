/*
 * Shows all organization units in a grid, with a link to the creation page. Page_Load binds the
 * grid once, on the first request. Row commands read the unit id from the first cell. "gEdit"
 * redirects to the edit page with that id passed through Global.Encrypt. "gDelete" calls the
 * organization DML procedure with type "D", shows the delete message and rebinds the grid so the
 * removed row disappears.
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
    public partial class HR_ORG_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session values checked here are later sent as the audit user and login ids when
            // a delete runs.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // The link and the grid are set up only on the first request. On later postbacks the
            // grid is rebound only after a delete.
            if (!IsPostBack)
            {
                string newURL = "HR_ORGANIZATION_UNITS.aspx";
                // The browser moves to the creation page on click; the URL is relative to the
                // current folder.
                aNew.Attributes.Add("onclick", "return document.location.href='" + newURL + "'");
                get_all();
            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[1];
                // The id parameter is sent as the string "%" rather than a number. What rows that
                // selects is decided inside the procedure.
                spParams[0] = obj_db.dbParameter("@ORGANIZATION_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_HR_ORGANIZATION_UNITS", spParams);
                // Only the table count is checked. An empty table still binds and leaves the grid
                // with no rows, and when no table comes back the grid is not rebound.
                if (ds.Tables.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                // Any failure while loading ends up here as text prefixed to the exception
                // message.
                lblerrorMessage.Text = "Application Error :" + ex.Message;

            }

        }
        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source must be a LinkButton inside a grid row. The first cell's text
                // is taken as the organization id, so the first column must render the plain id.
                int index = ((e.CommandSource as LinkButton).NamingContainer as GridViewRow).RowIndex;
                string id = grd.Rows[index].Cells[0].Text;
                if (e.CommandName == "gEdit")
                {
                    Response.Redirect("~/HR/Organization/HR_ORGANIZATION_UNITS.aspx?id=" + Global.Encrypt(id));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // The array holds one entry for each procedure parameter, 32 in all (indexes 0
                    // to 31). Adding or removing a parameter means resizing the array and shifting
                    // the indexes. Apart from the id, audit ids and DML type, each entry receives
                    // "" or "0".
                    spParams = new SqlParameter[32];
                    ds = new DataSet();
                    spParams[0] = obj_db.dbParameter("@ORGANIZATION_ID", id, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@NAME", "", "String", "In");
                    spParams[2] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                    spParams[3] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", "0", "Int32", "In");
                    spParams[4] = obj_db.dbParameter("@LOCATION_ID", "0", "Int32", "In");
                    spParams[5] = obj_db.dbParameter("@DATE_FROM", "", "DateTime", "In");
                    spParams[6] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                    spParams[7] = obj_db.dbParameter("@COMMENTS", "", "String", "In");
                    spParams[8] = obj_db.dbParameter("@INTERNAL_EXTERNAL_FLAG", "", "String", "In");
                    spParams[9] = obj_db.dbParameter("@INTERNAL_ADDRESS_LINE", "", "String", "In");
                    spParams[10] = obj_db.dbParameter("@TYPE", "", "String", "In");
                    spParams[11] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParams[12] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                    spParams[13] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                    spParams[14] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                    spParams[15] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                    spParams[16] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
                    spParams[17] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
                    spParams[18] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
                    spParams[19] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
                    spParams[20] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
                    spParams[21] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
                    spParams[22] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
                    spParams[23] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
                    spParams[24] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
                    spParams[25] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
                    spParams[26] = obj_db.dbParameter("@balance_account", "", "String", "In");
                    // The user and login ids come from the session, which Page_Load has already
                    // required. They are sent as Int32.
                    spParams[27] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[28] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[29] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    // "D" is the only value that picks the operation in this call. The same
                    // procedure receives every other field in full.
                    spParams[30] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    // The output parameter starts at 0, and its value is not read back here.
                    spParams[31] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    obj_db.ExecuteSP_NoReturnVal("Sp_DML_HR_ORGANIZATION_UNITS", spParams);
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // A failed delete or redirect hides the success banner and shows the exception
                // text in the error panel.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }

        }

        
    }
}
