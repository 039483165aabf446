/*
 * Lists pay basis records in a grid and lets the user open one for editing or delete it. Page_Load
 * sends users who lack either session id to the login page. On the first request it wires the New
 * link and fills the grid through get_all. Row commands read the record id from the clicked row's
 * first cell. Edit passes that id, encrypted, to the pay basis form; delete calls the form's own
 * DML procedure with type "D" and then rebinds the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data.SqlClient;
using System.Data;

namespace HRMS
{
    public partial class HR_Pay_basis_Index : System.Web.UI.Page
    {
        /// <summary>
        /// These fields hold values only between the methods of one request, and each method
        /// creates them again before use.
        /// </summary>
        private Database obj_db;
       
        private SqlParameter[] spParams;
        private DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Both session keys are needed because the delete sends u_id as the updating and
            // creating user and s_id as the login. Response.Redirect with one argument ends the
            // response, so the code below does not run for a user without a session.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // Setup runs only on the first request; after a delete, grd_RowCommand calls get_all
            // itself to refresh the grid.
            if (!IsPostBack)
            {

                string NewPageUrl = "PER_PAY_BASIS.aspx";

                aNew.Attributes.Add("onclick", "return document.location.href='" + NewPageUrl + "'");

                get_all();

            }

        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                // -------------------- Bind Grid View ---------------------

                spParams = new SqlParameter[2];
                // "%" is sent here in place of one record's id. PER_PAY_BASIS calls the same
                // procedure with a single id to fill its form.
                spParams[0] = obj_db.dbParameter("@PAY_BASIS_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_PAY_BASIS", spParams);

                // The grid is bound even when no rows come back; with an empty result the grid is
                // cleared.
                if (ds.Tables.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                obj_db = null;
                ds = null;
                spParams = null;

            }
            catch (Exception Ex)
            {
                lblerrorMessage.Text = "Application Error :" + Ex.Message;
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {

                // The command source is the LinkButton in the row, and its NamingContainer is the
                // GridViewRow that holds the index. If the command comes from another control
                // type, `as` yields null, the member access throws, and the catch below reports
                // the error.
                int rowIndex = ((e.CommandSource as LinkButton).NamingContainer as GridViewRow).RowIndex;

                // The id is read from the first cell's text, so the grid's first column must show
                // the pay basis id as plain text.
                string PAY_BASIS_ID = grd.Rows[rowIndex].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    // PER_PAY_BASIS.Page_Load decrypts this value into its hidden id field. That
                    // makes the form load the record and send its next save as an update.
                    Response.Redirect("~/PAYROLL/Pay Basis/PER_PAY_BASIS.aspx?id=" + Global.Encrypt(PAY_BASIS_ID));
                }
                else if (e.CommandName == "gDelete")
                {

                    obj_db = new Database();

                    // The delete uses the same 21-parameter layout as PER_PAY_BASIS.DML. Only the
                    // id, the user and login ids and DML_TYPE "D" carry real values; the rest are
                    // zero or empty placeholders.
                    spParams = new SqlParameter[21];
                    ds = new DataSet();

                    spParams[0] = obj_db.dbParameter("@PAY_BASIS_ID", PAY_BASIS_ID, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@INPUT_VALUE_ID", "0", "Int32", "In");
                    spParams[2] = obj_db.dbParameter("@RATE_ID", "0", "Int32", "In");
                    spParams[3] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                    spParams[4] = obj_db.dbParameter("@NAME", "", "String", "In");
                    spParams[5] = obj_db.dbParameter("@PAY_BASIS", "", "String", "In");
                    spParams[6] = obj_db.dbParameter("@RATE_BASIS", "", "String", "In");
                    spParams[7] = obj_db.dbParameter("@ANNUALIZED_HOURS", "0", "Int32", "In");
                    spParams[8] = obj_db.dbParameter("@PAY_ANNUALIZATION_FACTOR", "0", "Int32", "In");
                    spParams[9] = obj_db.dbParameter("@GRADE_ANNUALIZATION_FACTOR", "0", "Int32", "In");
                    spParams[10] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParams[11] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                    spParams[12] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                    spParams[13] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                    spParams[14] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                    spParams[15] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[16] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[17] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[18] = obj_db.dbParameter("@COMMENTS", "", "String", "In");
                    spParams[19] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");

                    spParams[20] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                    // Index 20 is @POUT, the output parameter. Its returned string overwrites the
                    // local id, which is not read again.
                    PAY_BASIS_ID = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_PAY_BASIS", spParams, 20);

                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;

                    // The grid is rebound so the deleted row drops out of it.
                    get_all();

                }

            }
            catch (Exception Ex)
            {
                // The success message is hidden so a failed delete never shows both messages.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + Ex.Message.ToString();
            }
        }

    }
}
