/*
 * Lists every table registered for flex fields and lets the user open or delete one. Page_Load
 * checks the session, points aNew at FlexFieldSetup for a new entry, and fills grd_tables through
 * get_all. The grid's edit button passes the row's id, encrypted, to FlexFieldSetup. Its delete
 * button removes the entry through SP_DML_SYS_ATR_TABLES and then refreshes the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class SYS_FLEX_FILED_INDEX : System.Web.UI.Page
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
                string newStr = "FlexFieldSetup.aspx";
                aNew.Attributes.Add("onclick", "return document.location.href='" + @newStr + "'");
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
                // '%' asks the procedure for all entries instead of a single id.
                spParams[0] = obj_db.dbParameter("@sat_id", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_ATR_TABLES", spParams);

                // The grid is bound even when nothing is returned, so it never keeps rows its
                // view state held.
                if (ds.Tables.Count > 0)
                {
                    grd_tables.DataSource = ds.Tables[0];
                    grd_tables.DataBind();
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
        /// <summary>
        /// The row's first cell holds the entry id; edit sends it encrypted, in the form
        /// FlexFieldSetup decrypts from its id parameter.
        /// </summary>
        protected void grd_tables_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                LinkButton lnkbuttonPCSContent = (LinkButton)e.CommandSource;
                int RowIndex;
                RowIndex = ((GridViewRow)lnkbuttonPCSContent.NamingContainer).RowIndex;
                
                string id = grd_tables.Rows[RowIndex].Cells[0].Text;


                if (e.CommandName == "gEdit")
                {
                    id =Global.Encrypt(id);
                    Response.Redirect("~/SYS/Flex Field Setup/FlexFieldSetup.aspx?id=" + id);
                }
                else if (e.CommandName == "gDelete")
                {
                    // Only @SAT_ID and the D flag carry meaning for the delete. The rest are
                    // filled with empty strings to match the procedure's parameter list, and the
                    // output is not read.
                    obj_db = new Database();
                    spParams = new SqlParameter[7];
                    spParams[0] = obj_db.dbParameter("@SAT_ID", id, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@TABLE_NAME", "", "String", "In");
                    spParams[2] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
                    spParams[3] = obj_db.dbParameter("@DATE_FROM", "", "DateTime", "In");
                    spParams[4] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                    spParams[5] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                    spParams[6] = obj_db.dbParameter("@POUT", "0", "", "Out");
                    obj_db.ExecuteSP_NoReturnVal("SP_DML_SYS_ATR_TABLES", spParams);
                    divMessage.Visible = true;
                    
                    lblMessage.Text = "The record has been successfully deleted...";
                    get_all();
                    obj_db = null;
                    spParams = null;
                }
            }
            catch (Exception ex)
            {
                // Any failure hides the success message before showing the error, so this handler
                // never leaves both messages visible.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    }
}
