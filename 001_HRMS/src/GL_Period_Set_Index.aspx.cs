/*
 * Lists GL period sets in GridView1 and sends the user to the GL_Periods_Set editing page. Only
 * the first request loads the sets through SP_GET_GL_PERIOD_SETS; postbacks skip the load and keep
 * the grid's existing state. Each row command takes the set id from the row's first cell. It
 * either passes that id, encrypted in the query string, to the editor, or sends it to
 * SP_DML_GL_PERIOD_SETS with DML type "D". Failures in loading and in row commands are shown in
 * diverrmessage rather than rethrown.
 */
namespace HRMS
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    public class GL_Period_Set_Index : System.Web.UI.Page
    {
        Database obj_db;
        DataSet ds;
        SqlParameter[] spParam;
        protected ScriptManager scriptManager;
        protected UpdatePanel upMain;
        protected Button btn_addnew;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        protected GridView GridView1;
        protected void Page_Load(object sender, EventArgs e)
        {
          
            // The delete call reads both session keys as user and login ids, so a request missing
            // either one is sent to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
                if (!IsPostBack)
                {
                    getdata();

                }
            
        }
        private void getdata()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                spParam = new SqlParameter[1];
                // The list page passes "%" to the same procedure to which the editing page passes
                // a single decrypted id.
                spParam[0] = obj_db.dbParameter("@period_set_id", "%", "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_GL_PERIOD_SETS", spParam);
                // With zero rows the grid gets no data source and is left unbound.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds.Tables[0];
                    GridView1.DataBind();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message.ToString();
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command's LinkButton sits inside a GridViewRow, so its NamingContainer is
                // the clicked row. A command raised by any other control type makes this cast
                // throw and ends in the catch below.
                GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                if (e.CommandName == "gEdit")
                {
                    
                    // The first cell's text is taken as the period set id. GL_Periods_Set decrypts
                    // it from the id query value and loads that set.
                    string strID = gvr.Cells[0].Text.ToString();
                    Response.Redirect("GL_Periods_Set.aspx?id=" + Global.Encrypt(strID));
                }
                else if (e.CommandName == "gDelete")
                {
                    string strID = gvr.Cells[0].Text.ToString();
                    obj_db = new Database();
                    spParam = new SqlParameter[15];
                    spParam[0] = obj_db.dbParameter("@PERIOD_SET_NAME", GridView1.Rows[0].Cells[0].Text.ToString() , "String", "In");
                    spParam[1] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParam[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParam[3] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParam[4] = obj_db.dbParameter("@DESCRIPTION", GridView1.Rows[0].Cells[0].Text.ToString(), "String", "In");
                    spParam[5] = obj_db.dbParameter("@ATTRIBUTE1", "0", "String", "In");
                    spParam[6] = obj_db.dbParameter("@ATTRIBUTE2", "0", "String", "In");
                    spParam[7] = obj_db.dbParameter("@ATTRIBUTE3", "0", "String", "In");
                    spParam[8] = obj_db.dbParameter("@ATTRIBUTE4", "0", "String", "In");
                    spParam[9] = obj_db.dbParameter("@ATTRIBUTE5", "0", "String", "In");
                    spParam[10] = obj_db.dbParameter("@CONTEXT", "0", "String", "In");
                    // The target set is chosen by @PERIOD_SET_ID and the action by @DML_TYPE "D".
                    // The editing page calls the same procedure with "I" or "U".
                    spParam[11] = obj_db.dbParameter("@PERIOD_SET_ID", strID, "Int32", "In");
                    spParam[12] = obj_db.dbParameter("@SECURITY_FLAG", GridView1.Rows[0].Cells[0].Text.ToString(), "String", "In");
                    spParam[13] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                    spParam[14] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    strID = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_PERIOD_SETS", spParam, 11);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    // Redirecting back to this page reloads the list without the deleted set.
                    Response.Redirect("GL_Period_Set_Index.aspx");
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message.ToString();
            }
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            // With no id in the query string, the editing page leaves its hidden id empty, so its
            // first save inserts a new set.
            Response.Redirect("GL_Periods_Set.aspx");
        }
    }
}
