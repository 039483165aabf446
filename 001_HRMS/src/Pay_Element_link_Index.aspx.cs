/*
 * Lists the payroll element links for the session user in a grid and handles the edit and delete
 * commands on each row. Page_Load checks the session, wires the New button to the edit page and
 * binds the grid once. get_all fills the grid from SP_GETALL_PAY_ELEMENT_LINKS. grd_RowCommand
 * either redirects to the edit page with the row's id encrypted, or deletes the row through
 * Sp_DML_PAY_ELEMENT_LINKS and then rebinds. The delete fills all 62 parameter slots of that
 * procedure. Only the id, the audit fields and the "D" type carry real values; the rest are empty
 * text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace HRMS
{
    public partial class Pay_Element_link_Index : System.Web.UI.Page
    {
        /// <summary>
        /// These are scratch objects that each method recreates. get_all sets them back to null
        /// once the grid is bound.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect ends the request, so get_all and the row commands, which read
            // Session["u_id"], never run without both session keys.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // The button navigates in the browser to the blank edit page, with no id in the
                // query string.
                string abc = "PAY_ELEMENT_LINKS.aspx";
                aNew.Attributes.Add("onclick", "return document.location.href='" + abc + "'");
                get_all();
            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                spParams = new SqlParameter[2];
                // "%" is sent in place of a single id, together with the session user id.
                spParams[0] = obj_db.dbParameter("@ELEMENT_LINK_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In"); ;

                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PAY_ELEMENT_LINKS", spParams);

                // Only the first result table is bound to the grid.
                if (ds.Tables.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }

                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception exe)
            {
                lblerrorMessage.Text = "Application Error :" + exe.Message;
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The LinkButton's NamingContainer is the GridViewRow that holds it, and its
                // RowIndex points back into grd.Rows.
                GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                int index = row.RowIndex;
                // The text of the first cell is taken as the element link id, so the id column
                // must stay first in the grid.
                string s_id = grd.Rows[index].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    // The id is carried in the id query value, encrypted by Global.Encrypt.
                    Response.Redirect("~/PAYROLL/Element Link/PAY_ELEMENT_LINKS.aspx?id=" + Global.Encrypt(s_id));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // The 62 slots run from 0 to 61. Every slot gets a parameter below, but not in
                    // the order of their names.
                    spParams = new SqlParameter[62];
                    ds = new DataSet();
                    // Only this id comes from the clicked row, and it is sent as Int32.
                    spParams[0] = obj_db.dbParameter("@ELEMENT_LINK_ID", s_id, "Int32", "In");

                    // DBNull.Value.ToString() returns an empty string, so these slots receive the
                    // same text as the slots written with "" further down.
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

                    // SEGMENT1 to SEGMENT10 take slots 36 to 45.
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

                    // SEGMENT11 to SEGMENT20 sit in slots 52 to 61. They come after the balance
                    // account, audit, DML type and output parameters, not straight after
                    // SEGMENT10.
                    spParams[52] = obj_db.dbParameter("@SEGMENT11", "", "String", "In");
                    spParams[53] = obj_db.dbParameter("@SEGMENT12", "", "String", "In");
                    spParams[54] = obj_db.dbParameter("@SEGMENT13", "", "String", "In");
                    spParams[55] = obj_db.dbParameter("@SEGMENT14", "", "String", "In");
                    spParams[56] = obj_db.dbParameter("@SEGMENT15", "", "String", "In");
                    spParams[57] = obj_db.dbParameter("@SEGMENT16", "", "String", "In");
                    spParams[58] = obj_db.dbParameter("@SEGMENT17", "", "String", "In");
                    spParams[59] = obj_db.dbParameter("@SEGMENT18", "", "String", "In");
                    spParams[60] = obj_db.dbParameter("@SEGMENT19", "", "String", "In");
                    spParams[61] = obj_db.dbParameter("@SEGMENT20", "", "String", "In");

                    // Slot 46 is filled here, out of line order, to close the gap between
                    // SEGMENT10 and the audit fields.
                    spParams[46] = obj_db.dbParameter("@balance_account", "", "String", "In");

                    // Unlike the empty fields, the audit fields carry the session user id as
                    // updater and creator and the session id as the login.
                    spParams[47] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[48] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[49] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");

                    spParams[50] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    // @POUT sits in slot 51, not the last slot, so 51 is the index passed to
                    // ExecuteSP_GetReturnStringVal below. Moving any parameter means changing that
                    // number as well.
                    spParams[51] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                    s_id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_LINKS", spParams, 51);

                    // The delete message is set before get_all rebinds, so it shows above the
                    // refreshed grid.
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // Rebinding after the delete refreshes the grid, also when no rows remain.
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // A failure in the cast, the row lookup or either procedure call hides the success
                // panel and shows its message in the error panel.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }


    }
}
