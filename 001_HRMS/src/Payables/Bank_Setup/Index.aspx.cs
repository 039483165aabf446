/*
 * Lists bank records in a grid and handles edit and delete actions on its rows. On the first
 * authenticated load, it wires the New anchor to BankSetup.aspx and calls get_all. get_all fetches
 * banks through SP_GET_PER_BANKS and binds the first table to grd. Row commands read the bank id
 * from the row's first cell. Edit redirects to the setup page with the id passed through
 * Global.Encrypt, and delete calls Sp_DML_PER_BANKS with DML type D and then rebinds the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace HRMS.Payables.Bank_Setup
{
    public partial class Index : System.Web.UI.Page
    {
        Database obj_db; System.Data.SqlClient.SqlParameter[] spParams; DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");

            }
            if (!IsPostBack)
            {
                String link_to_update = "BankSetup.aspx";
                // The onclick handler assigns location.href. The relative link resolves against
                // this page's folder.
                aNew.Attributes.Add("onclick", "return document.location.href='" + link_to_update + "'");
                get_all();

            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new System.Data.SqlClient.SqlParameter[3];
                // Passes "%" for BANK_ID and "GL" for TYPE, along with the user id from the
                // session.
                spParams[0] = obj_db.dbParameter("@BANK_ID", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");
                spParams[2] = obj_db.dbParameter("@TYPE", "GL", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_BANKS", spParams);
                // Only the presence of a table is checked, so an empty result still binds and
                // leaves the grid with no data rows.
                if (ds.Tables.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                // Fields are cleared after binding; every method creates its own instances before
                // using them.
                obj_db = null; ds = null; spParams = null; 
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The casts assume the command came from a LinkButton inside a grid row, whose
                // NamingContainer is its GridViewRow. Any other source throws, and the catch below
                // shows the error.
                LinkButton btn = (LinkButton)e.CommandSource;
                GridViewRow gvRow = (GridViewRow)btn.NamingContainer;
                int rowIndex = gvRow.RowIndex;
                // Both commands use the text of the first cell as the bank id, so the grid must
                // keep the id in column 0.
                String id = grd.Rows[rowIndex].Cells[0].Text;
                if (e.CommandName == "gEdit")
                {
                    // The id is passed through Global.Encrypt before it goes into the query string
                    // of the setup page.
                    Response.Redirect("~/Payables/Bank Setup/BankSetup.aspx?id=" + Global.Encrypt(id));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    spParams = new System.Data.SqlClient.SqlParameter[17];
                    ds = new DataSet();
                    spParams[0] = obj_db.dbParameter("@BANK_ID", id, "Int32", "In");
                    // For a delete, only BANK_ID, the audit ids from the session, the DML type and
                    // the output are set from real values. The other fields are all sent as
                    // DBNull.Value.ToString().
                    spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", DBNull.Value.ToString(), "Int32", "In");
                    spParams[2] = obj_db.dbParameter("@BANK_NAME", DBNull.Value.ToString(), "String", "In");
                    spParams[3] = obj_db.dbParameter("@DATE_START", DBNull.Value.ToString(), "DateTime", "In");
                    spParams[4] = obj_db.dbParameter("@DATE_END", DBNull.Value.ToString(), "DateTime", "In");
                    spParams[5] = obj_db.dbParameter("@COUNTRY", DBNull.Value.ToString(), "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@ENABLED",DBNull.Value.ToString(), "String", "In");
                    spParams[7] = obj_db.dbParameter("@ATTRIBUTE1", DBNull.Value.ToString(), "String", "In");
                    spParams[8] = obj_db.dbParameter("@ATTRIBUTE2", DBNull.Value.ToString(), "String", "In");
                    spParams[9] = obj_db.dbParameter("@ATTRIBUTE3", DBNull.Value.ToString(), "String", "In");
                    spParams[10] = obj_db.dbParameter("@ATTRIBUTE4", DBNull.Value.ToString(), "String", "In");
                    spParams[11] = obj_db.dbParameter("@ATTRIBUTE5", DBNull.Value.ToString(), "String", "In");
                    spParams[12] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[13] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[14] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");

                    spParams[15] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    // Index 16 selects @POUT as the returned value. It is stored back into id,
                    // which is not read again.
                    spParams[16] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_BANKS", spParams, 16);
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // Rebinding after the delete refreshes the grid from the database.
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // A failure hides any success message and shows the error panel instead.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

    }
}
