/*
 * Lists loan records in a grid and lets a signed-in user open one for editing or delete it.
 * Page_Load sends users without both session ids to the login page and fills the grid only on the
 * first request. Each row command reads the loan id from the row's first cell. Edit redirects with
 * that id passed through Global.Encrypt. Delete runs a stored procedure with a "D" operation flag
 * and then calls GetAll again to refresh the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Sql;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class LoanIndex : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            //On session end
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // This overload of Response.Redirect ends the response, so the grid-loading code
                // below does not run for a user without a session.
                Response.Redirect("/Login1.aspx");
            }

            // On postbacks the grid keeps its view state, so the row-command handler rebinds it
            // itself after a change.
            if (!IsPostBack)
            {
                GetAll();
            }
        }

        void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParam = new SqlParameter[2];

            spParam[0] = obj_db.dbParameter("@LOAN_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@Date", Global.sysdate, "DateTime", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_LOAN_INFO_MASTER", spParam);
            // Both branches bind the grid. When there are no rows, the whole DataSet is bound, and
            // the grid then uses its first table.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            // The command source must be a LinkButton inside a grid row, or these casts throw.
            string str = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).Cells[0].Text;
            if (e.CommandName == "gedit")
            {

                Response.Redirect("Loan_payment_installment.aspx?id=" + Global.Encrypt(str));
            }

            else if (e.CommandName == "gdlt")
            {
                obj_db = new Database();


                // All sixteen slots, indices 0 to 15, are filled, though not in index order. Only
                // the loan id, the user and session ids and the "D" flag carry real values; the
                // other slots get "0" or empty strings.
                spParam = new SqlParameter[16];
                spParam[0] = obj_db.dbParameter("@LOAN_ID", str, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@PERSON_ID", "0", "Int32", "In");
                spParam[2] = obj_db.dbParameter("@ADJUST_FROM", "0", "Double", "In");
                spParam[3] = obj_db.dbParameter("@INS_MONTHS", "0", "Int32", "In");
                spParam[4] = obj_db.dbParameter("@START_DATE", "", "DateTime", "In");
                spParam[5] = obj_db.dbParameter("@END_DATE", "", "DateTime", "In");
                spParam[6] = obj_db.dbParameter("@LOAN_AMOUNT", "", "Double", "In");
                spParam[7] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
                spParam[13] = obj_db.dbParameter("@NO_OF_INSTALLMENT", "", "String", "In");
                spParam[14] = obj_db.dbParameter("@PAYMENT_FIRST_DATE", "", "Datetime", "In");
                spParam[15] = obj_db.dbParameter("@INSTALLMENT_AMOUNT", "", "Double", "In");
                spParam[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[10] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[11] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[12] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                obj_db.ExecuteSP_GetReturnStringVal("SP_DML_LOAN_INFO_MASTER", spParam, 0);



                // The grid must be rebound here because Page_Load skips GetAll on postbacks.
                GetAll();
                divmessage.Visible = true;
                lbl_msg.Text = Global.delete_msg;

            }

        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("Loan_payment_installment.aspx");
        }
    }
}
