/*
 * Lists payroll element links in the grd grid for the logged-in user and handles edit and delete
 * actions on its rows. Page_Load points the aNew link at the entry page and loads the grid on the
 * first request only. Edit redirects to the entry page with the encrypted row ID; delete calls the
 * DML stored procedure with type "D" and a full parameter list, then shows a message and reloads
 * the grid through get_all. Failures in loading or row commands are shown in the error label
 * instead of being thrown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
namespace HRMS.Element_Link
{
    public partial class Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                Global.Decrypt("");
                String url = "PAY_ELEMENT_LINKS.aspx";
                // The onclick script assigns the page URL to document.location.href; the path is
                // relative, so it resolves against this page's folder.
                aNew.Attributes.Add("onclick", "return document.location.href='" + url + "'");
                get_all();
            }
        }

        /// <summary>
        /// Requests all links ("%") for the current user's ID and binds the first result table;
        /// both branches bind the same table, so an empty result gives a grid with no data rows.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@ELEMENT_LINK_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PAY_ELEMENT_LINKS", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                else
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                // The fields are cleared after each load; grd_RowCommand creates new instances
                // before it uses them.
                obj_db = null;
                ds = null;
                spParams = null;
            }

            catch (Exception ex)
            {
                // Only the label text is set here; diverrorMessage visibility is not changed in
                // this method.
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source must be a LinkButton; its naming container is the grid row,
                // whose index selects the row to read.
                int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;

                // The ID is the rendered text of the first cell, so the first grid column must be
                // a bound field holding ELEMENT_LINK_ID.
                string id = grd.Rows[index].Cells[0].Text;
                if (e.CommandName == "gEdit")
                {
                    // The application-rooted path is resolved by Response.Redirect, and the ID is
                    // encrypted before it goes into the query string.
                    Response.Redirect("~/PAYROLL/Element Link/PAY_ELEMENT_LINKS.aspx?id=" + Global.Encrypt(id));
                }

                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // 52 entries fill indexes 0 to 51; index 51 is the output parameter read after
                    // execution, so the size and that index must change together.
                    spParams = new SqlParameter[52];
                    ds = new DataSet();

                    spParams[0] = obj_db.dbParameter("@ELEMENT_LINK_ID", id, "Int32", "In");
                    // DBNull.Value.ToString() gives a string, so these placeholders and the ""
                    // ones further down are both passed through dbParameter as text.
                    spParams[1] = obj_db.dbParameter("@PAYROLL_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[2] = obj_db.dbParameter("@JOB_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[3] = obj_db.dbParameter("@POSITION_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[4] = obj_db.dbParameter("@PEOPLE_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[5] = obj_db.dbParameter("@COST_ALLOCATION_KEYFLEX_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@ORGANIZATION_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[7] = obj_db.dbParameter("@LOCATION_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[8] = obj_db.dbParameter("@GRADE_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[9] = obj_db.dbParameter("@EMPLOYMENT_CATEGORY", DBNull.Value.ToString(), "String", "In");
                    spParams[10] = obj_db.dbParameter("@QUALIFYING_AGE", DBNull.Value.ToString(), "Int32", "In");
                    spParams[11] = obj_db.dbParameter("@QUALIFYING_LENGTH_OF_SERVICE", DBNull.Value.ToString(), "Int32", "In");
                    spParams[12] = obj_db.dbParameter("@QUALIFYING_UNITS", DBNull.Value.ToString(), "String", "In");
                    spParams[13] = obj_db.dbParameter("@ELEMENT_TYPE_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[14] = obj_db.dbParameter("@INPUT_CURRENCY_CODE", DBNull.Value.ToString(), "String", "In");
                    spParams[15] = obj_db.dbParameter("@PROCESSING_TYPE", DBNull.Value.ToString(), "String", "In");
                    spParams[16] = obj_db.dbParameter("@DESCRIPTION", DBNull.Value.ToString(), "String", "In");
                    spParams[17] = obj_db.dbParameter("@COSTING_DEBIT_OR_CREDIT", DBNull.Value.ToString(), "String", "In");
                    spParams[18] = obj_db.dbParameter("@CLASSIFICATION_COSTABLE_FLAG", DBNull.Value.ToString(), "String", "In");
                    spParams[19] = obj_db.dbParameter("@BALANCING_KEYFLEX_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[20] = obj_db.dbParameter("@BUSINESS_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[21] = obj_db.dbParameter("@PAY_BASIS_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[22] = obj_db.dbParameter("@COSTABLE_TYPE", DBNull.Value.ToString(), "String", "In");
                    spParams[23] = obj_db.dbParameter("@LINK_TO_ALL_PAYROLLS_FLAG", DBNull.Value.ToString(), "String", "In");
                    spParams[24] = obj_db.dbParameter("@STANDARD_LINK_FLAG", DBNull.Value.ToString(), "String", "In");
                    spParams[25] = obj_db.dbParameter("@TRANSFER_TO_GL_FLAG", "", "String", "In");
                    spParams[26] = obj_db.dbParameter("@COMMENT_ID", "", "Int32", "In");
                    spParams[27] = obj_db.dbParameter("@CONTRIBUTIONS_USED", "", "String", "In");
                    spParams[28] = obj_db.dbParameter("@BATCH_ELEMENT_LINK_ID", "", "Int32", "In");
                    spParams[29] = obj_db.dbParameter("@LINK_STATUS", "", "String", "In");
                    spParams[30] = obj_db.dbParameter("@LINK_STATUS_MEANING", "", "String", "In");
                    spParams[31] = obj_db.dbParameter("@ATTRIBUTE1", DBNull.Value.ToString(), "String", "In");
                    spParams[32] = obj_db.dbParameter("@ATTRIBUTE2", DBNull.Value.ToString(), "String", "In");
                    spParams[33] = obj_db.dbParameter("@ATTRIBUTE3", DBNull.Value.ToString(), "String", "In");
                    spParams[34] = obj_db.dbParameter("@ATTRIBUTE4", DBNull.Value.ToString(), "String", "In");
                    spParams[35] = obj_db.dbParameter("@ATTRIBUTE5", DBNull.Value.ToString(), "String", "In");
                    spParams[36] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
                    spParams[37] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
                    spParams[38] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
                    spParams[39] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
                    spParams[40] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
                    spParams[41] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
                    spParams[42] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
                    spParams[43] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
                    spParams[44] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
                    spParams[45] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");

                    spParams[46] = obj_db.dbParameter("@balance_account", "", "String", "In");
                    spParams[47] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    // LAST_UPDATE_LOGIN takes the session ID (s_id), while the two user fields
                    // take the user ID (u_id).
                    spParams[48] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[49] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[50] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    // @POUT is declared with direction "Out" and an initial "0", so the procedure
                    // can return a value through it.
                    spParams[51] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    // The value read from parameter index 51 replaces id; nothing after this line
                    // reads it.
                    id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_LINKS", spParams, 51);

                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // get_all has its own try block, so a failed reload shows its error without
                    // reaching this method's catch.
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // Hides the success panel and shows the error panel, so only the failure message
                // is visible.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    }
}
