/*
 * Lists organization payment methods in a grid and lets the user open one for editing or delete
 * it. Page_Load sends users who lack either session id to login, then on the first request wires
 * the New link and binds the grid through get_all. Row commands take the id from the clicked row's
 * first cell. Edit redirects to the payment method form with the id encrypted in the query string.
 * Delete calls Sp_DML_PAY_ORG_PAYMENT_METHODS with type "D" and then rebinds the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data.SqlClient;
using System.Data;

namespace HRMS
{
    public partial class Payment_Method_Index : System.Web.UI.Page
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

            // The delete sends u_id and s_id as audit values, so both are required. A
            // single-argument Response.Redirect ends the response here.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // Setup runs only on the first request; after a delete, grd_RowCommand refreshes the
            // grid itself.
            if (!IsPostBack)
            {

                string NewPageUrl = "PAY_ORG_PAYMENT_METHODS.aspx";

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
                // "%" is sent here in place of a single payment method id, and USERID passes the
                // logged-in user.
                spParams[0] = obj_db.dbParameter("@ORG_PAYMENT_METHOD_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_PAY_ORG_PAYMENT_METHODS", spParams);

                // An empty result is also bound, so the grid is cleared.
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

                // The LinkButton's NamingContainer is its GridViewRow, which supplies the index. A
                // command from another control type makes `as` yield null, and the catch reports
                // the error.
                int rowIndex = ((e.CommandSource as LinkButton).NamingContainer as GridViewRow).RowIndex;

                // The first grid column must show the payment method id as plain text, because the
                // id is read from there.
                string ORG_PAYMENT_METHOD_ID = grd.Rows[rowIndex].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    // The id is encrypted for the query string, so the form must decrypt it before
                    // use.
                    Response.Redirect("~/PAYROLL/Payment Method/PAY_ORG_PAYMENT_METHODS.aspx?id=" + Global.Encrypt(ORG_PAYMENT_METHOD_ID));
                }
                else if (e.CommandName == "gDelete")
                {

                    obj_db = new Database();

                    // The delete uses the full 22-parameter layout of the DML procedure. Only the
                    // id, the audit ids and DML_TYPE "D" carry real values.
                    spParams = new SqlParameter[22];
                    ds = new DataSet();

                    spParams[0] = obj_db.dbParameter("@ORG_PAYMENT_METHOD_ID", ORG_PAYMENT_METHOD_ID, "Int32", "In");
                    // DBNull.Value.ToString() returns an empty string, so these parameters carry
                    // "" rather than a database null; only EXTERNAL_ACCOUNT_ID is given "0".
                    spParams[1] = obj_db.dbParameter("@ORG_PAYMENT_METHOD_NAME", DBNull.Value.ToString(), "String", "In");
                    spParams[2] = obj_db.dbParameter("@PAYMENT_TYPE_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[3] = obj_db.dbParameter("@EFFECTIVE_START_DATE", DBNull.Value.ToString(), "DateTime", "In");
                    spParams[4] = obj_db.dbParameter("@EFFECTIVE_END_DATE", DBNull.Value.ToString(), "DateTime", "In");
                    spParams[5] = obj_db.dbParameter("@BUSINESS_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@EXTERNAL_ACCOUNT_ID", "0", "Int32", "In");
                    spParams[7] = obj_db.dbParameter("@CURRENCY_CODE", DBNull.Value.ToString(), "String", "In");
                    spParams[8] = obj_db.dbParameter("@BANK_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[9] = obj_db.dbParameter("@BRANCH_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[10] = obj_db.dbParameter("@ACCOUNT_NAME", DBNull.Value.ToString(), "String", "In");
                    spParams[11] = obj_db.dbParameter("@ACCOUNT_NUMBER", DBNull.Value.ToString(), "String", "In");
                    spParams[12] = obj_db.dbParameter("@ATTRIBUTE1", DBNull.Value.ToString(), "String", "In");
                    spParams[13] = obj_db.dbParameter("@ATTRIBUTE2", DBNull.Value.ToString(), "String", "In");
                    spParams[14] = obj_db.dbParameter("@ATTRIBUTE3", DBNull.Value.ToString(), "String", "In");
                    spParams[15] = obj_db.dbParameter("@ATTRIBUTE4", DBNull.Value.ToString(), "String", "In");
                    spParams[16] = obj_db.dbParameter("@ATTRIBUTE5", DBNull.Value.ToString(), "String", "In");
                    spParams[17] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[18] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[19] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[20] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");

                    spParams[21] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                    // Index 21 is @POUT, the output parameter. The returned string overwrites the
                    // local id, which is not read again.
                    ORG_PAYMENT_METHOD_ID = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ORG_PAYMENT_METHODS", spParams, 21);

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
