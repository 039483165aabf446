/*
 * Lists accrual plans for the signed-in user in a grid and handles the grid's row commands.
 * Page_Load sends away requests that lack either session id, wires the New link and fills the grid
 * through get_all on the first request only. grd_RowCommand reads the plan id from the clicked
 * row's first cell. It then either redirects to the edit page with that id encrypted, or deletes
 * the plan through the DML procedure and rebinds the grid through get_all.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;

namespace HRMS
{
    public partial class AP_Index : System.Web.UI.Page
    {
        /// <summary>
        /// Scratch state shared by the database methods: each call creates its own Database,
        /// parameter array and DataSet in these fields, so no value carries from one call to the
        /// next.
        /// </summary>
        private Database obj_db = null;
        private SqlParameter[] spParams = ((SqlParameter[])(null));
        private DataSet ds = null;

#region "LOAD"
protected void Page_Load(object sender, System.EventArgs e)
        {
            // Both session keys must be present, because later code calls ToString on them without
            // a null check. Response.Redirect ends the request here, so the rest of Page_Load
            // never runs for a visitor without them.
            if (Session["s_id"]==null || Session["u_id"]==null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Binding only on the first request lets postbacks reuse the rows kept in view state,
            // which grd_RowCommand reads by row index.
            if (!IsPostBack)
            {
                string url = "PAY_ACCRUAL_PLANS.aspx";
                // The New link navigates on the client without a postback and opens the edit page
                // with no id in its query string.
                aNew.Attributes.Add("onclick", "return document.location.href='" + url + "'");
                get_all();
            }
        }
#endregion

#region "STORE PROCEDURE"
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // "%" is sent in place of a single plan id, so the procedure is not narrowed to
                // one plan; the current user id goes along with it.
                spParams[0] = obj_db.dbParameter("@ACCRUAL_PLAN_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PAY_ACCRUAL_PLANS", spParams);
                // A DataSet with no tables leaves the grid as it was last bound.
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
                // A failure only sets the label text; the grid keeps whatever rows it already had.
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The row is found through the LinkButton's naming container, so the command must
                // come from a LinkButton inside a grid row. Any other source fails the cast and
                // lands in the catch below.
                LinkButton lnkbtn = (LinkButton)e.CommandSource;
                GridViewRow gvrow = (GridViewRow)lnkbtn.NamingContainer;
                int RowIndex = gvrow.RowIndex;
                // Column 0 must hold the plan id as plain bound text; the id is read from the
                // rendered cell, not from a command argument.
                string ID = grd.Rows[RowIndex].Cells[0].Text;
                if (e.CommandName == "gEdit")
                {
                    // The id travels encrypted with Global.Encrypt, and Redirect ends the request
                    // here.
                    Response.Redirect("~/Leave/Accrual Plan/PAY_ACCRUAL_PLANS.aspx?id=" + Global.Encrypt(ID) + "");
                }

                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // Delete fills the full 24-parameter signature of Sp_DML_PAY_ACCRUAL_PLANS.
                    // Only the plan id, the audit user and login ids and DML_TYPE "D" carry
                    // values; every other slot is a "0" or "" filler.
                    spParams = new SqlParameter[24];
                    ds = new DataSet();
                    spParams[0] = obj_db.dbParameter("@ACCRUAL_PLAN_ID", ID, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                    spParams[2] = obj_db.dbParameter("@ACCRUAL_PLAN_ELEMENT_TYPE_ID", "0", "Int32", "In");
                    spParams[3] = obj_db.dbParameter("@PTO_INPUT_VALUE_ID", "0", "Int32", "In");
                    spParams[4] = obj_db.dbParameter("@RESIDUAL_INPUT_VALUE_ID", "", "Int32", "In");
                    spParams[5] = obj_db.dbParameter("@RESIDUAL_DATE_INPUT_VALUE_ID", "", "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@ACCRUAL_PLAN_NAME", "", "String", "In");
                    spParams[7] = obj_db.dbParameter("@ACCRUAL_CATEGORY", "", "String", "In");
                    spParams[8] = obj_db.dbParameter("@ACCRUAL_START", "", "String", "In");
                    spParams[9] = obj_db.dbParameter("@ACCRUAL_UNITS_OF_MEASURE", "", "String", "In");
                    spParams[10] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
                    spParams[11] = obj_db.dbParameter("@BALANCE_RESET_DATE", "", "DateTime", "In");
                    spParams[12] = obj_db.dbParameter("@TAGGING_ELEMENT_TYPE_ID", "", "Int32", "In");
                    spParams[13] = obj_db.dbParameter("@BALANCE_ELEMENT_TYPE_ID", "0", "Int32", "In");
                    spParams[14] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParams[15] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                    spParams[16] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                    spParams[17] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                    spParams[18] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                    spParams[19] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[20] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[21] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[22] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    spParams[23] = obj_db.dbParameter("@POUT", "", "Int32", "Out");
                    // The third argument names slot 23, the @POUT output parameter, whose value
                    // comes back as the string result.
                    ID = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ACCRUAL_PLANS", spParams, 23);
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // Rebinding after the delete reloads the grid from the procedure, so it shows
                    // the plans that remain.
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // The success panel is hidden on failure so that an earlier delete message is not
                // left showing beside the error.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

#endregion

    }
}
