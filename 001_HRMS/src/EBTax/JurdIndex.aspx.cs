/*
 * Lists tax jurisdictions in GridView1 and handles the add, edit and delete actions for them.
 * Page_Load loads the grid only on the first request, and after a delete the grid is loaded again
 * by calling GetAll a second time. Edit and add send the user to Jurisdiction.aspx, with an
 * encrypted ID in the query string for edit. Delete calls one DML stored procedure with the full
 * parameter list, where only the ID, the DML type and the audit user fields carry real values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
namespace HRMS.EBTax
{
    public partial class JurdIndex : System.Web.UI.Page
    {
        /// <summary>
        /// Database helper, parameter array and result set are fields, but each method creates new
        /// instances before use, so nothing carries over between calls.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be present; Response.Redirect ends the response, so the grid
            // load below does not run for a user who is not logged in.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Binding only on the first request keeps the grid's view state on postbacks, so row
            // commands still find their rows.
            if (!IsPostBack)
            {
                GetAll();
            }
        }
        protected void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            // "%" is passed as the jurisdiction ID to request every row rather than a single one.
            spParam[0] = obj_db.dbParameter("@TAX_JURISDICTION_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_ZX_JURISDICTIONS_B", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                // A GridView bound to a DataSet shows its first table, so this branch binds the
                // same empty table and the grid renders no data rows.
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string strred = "Jurisdiction.aspx";

            // The command source must be a LinkButton inside a grid row; the row's hid_jurd_Id
            // hidden field holds the jurisdiction ID.
            HiddenField hid_ID = ((HiddenField)((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).FindControl("hid_jurd_Id"));

            // Strips the "&nbsp;" entity, so an ID rendered as "&nbsp;" becomes an empty string
            // instead of entity text.
            string Jurd_ID = hid_ID.Value.Replace("&nbsp;", "");

            if (e.CommandName == "gedit")
            {
                // The path has no folder, so Jurisdiction.aspx resolves next to this page.
                Response.Redirect(strred + "?id=" + Global.Encrypt(Jurd_ID));
            }
            else if (e.CommandName == "gdlt")
            {
                // The row is deleted first and the grid reloaded after, so the removed row is gone
                // when the success message appears.
                Jurd_Delete(Jurd_ID, "D");
                GetAll();
                divmessage.Visible = true;
                lbl_msg.Text = Global.delete_msg;
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("Jurisdiction.aspx");
        }

        private void Jurd_Delete(string Jurd_ID, string dml_type)
        {

            obj_db = new Database();

            // The array size must equal the number of parameters filled below (47, indexes 0 to
            // 46), or an entry is left null or an index is out of range.
            spParam = new SqlParameter[47];
            spParam[0] = obj_db.dbParameter("@TAX_JURISDICTION_CODE", "", "String", "In");
            spParam[1] = obj_db.dbParameter("@TAX_JURISDICTION_NAME", "", "String", "In");
            spParam[2] = obj_db.dbParameter("@EFFECTIVE_FROM", "", "DateTime", "In");
            spParam[3] = obj_db.dbParameter("@EFFECTIVE_TO", "", "DateTime", "In");
            spParam[4] = obj_db.dbParameter("@TAX_REGIME_CODE", "", "String", "In");
            spParam[5] = obj_db.dbParameter("@TAX", "", "String", "In");
            spParam[6] = obj_db.dbParameter("@DEFAULT_JURISDICTION_FLAG", "", "String", "In");
            // Convert.DBNull.ToString() is still a string, so how it reaches the procedure depends
            // on dbParameter's conversion to the declared DateTime type.
            spParam[7] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_FROM", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[8] = obj_db.dbParameter("@DEFAULT_FLG_EFFECTIVE_TO", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[9] = obj_db.dbParameter("@RECORD_TYPE_CODE", "", "String", "In");
            // Session["u_id"] is converted for CREATED_BY, LAST_UPDATED_BY and LAST_UPDATE_LOGIN;
            // Page_Load has already redirected if it was missing.
            spParam[10] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@CREATION_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[12] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[13] = obj_db.dbParameter("@LAST_UPDATE_DATE", DateTime.Now.ToString(), "DateTime", "In");
            spParam[14] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
            spParam[15] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[16] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[17] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
            spParam[27] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@ATTRIBUTE11", "", "String", "In");
            spParam[29] = obj_db.dbParameter("@ATTRIBUTE12", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@ATTRIBUTE13", "", "String", "In");
            spParam[31] = obj_db.dbParameter("@ATTRIBUTE14", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@ATTRIBUTE15", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", "String", "In");
            spParam[34] = obj_db.dbParameter("@PROGRAM_LOGIN_ID", Convert.DBNull.ToString(), "Int32", "In");
            // The ID from the hidden field is sent as Int32, so it must be numeric text.
            spParam[35] = obj_db.dbParameter("@TAX_JURISDICTION_ID", Jurd_ID, "Int32", "In");
            spParam[36] = obj_db.dbParameter("@REP_TAX_AUTHORITY_ID", "", "Int32", "In");
            spParam[37] = obj_db.dbParameter("@COLL_TAX_AUTHORITY_ID", "", "Int32", "In");
            spParam[38] = obj_db.dbParameter("@ZONE_GEOGRAPHY_ID", "", "Int32", "In");
            spParam[39] = obj_db.dbParameter("@INNER_CITY_JURISDICTION_FLAG", "", "String", "In");
            spParam[40] = obj_db.dbParameter("@PRECEDENCE_LEVEL", "", "Int32", "In");
            spParam[41] = obj_db.dbParameter("@ALLOW_TAX_REGISTRATIONS_FLAG", "", "String", "In");
            spParam[42] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParam[43] = obj_db.dbParameter("@TAX_ACCT_SRC_JURISDICT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParam[44] = obj_db.dbParameter("@TAX_EXMPT_SRC_JURISDICT_ID", Convert.DBNull.ToString(), "Int32", "In");
            // dml_type is "D" from the only caller, choosing the delete branch of the procedure.
            spParam[45] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParam[46] = obj_db.dbParameter("@Pout", "", "Int32", "In");
            // No exception handling here: a failed call propagates out of GridView1_RowCommand
            // before the grid reload and message.
            obj_db.ExecuteSP_NoReturnVal("SP_DML_SLC_ZX_JURISDICTIONS_B", spParam);
        }
    }
}
