/*
 * Manages the projects assigned to one employee, whose encrypted person id arrives in the p_id
 * query string. GetAll loads the assignments into GridView1, appends one blank row for new
 * entries, and keeps the table in ViewState "dt_proj". AddNewRowToGrid copies what the user typed
 * back into that table before adding another blank row. btnSave_Click sends each filled grid row
 * to DML as an insert or an update, then reloads the grid. btn_lov_Click stores a lookup dataset
 * in Session and opens a popup that writes the chosen values back into the clicked row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class Emp_Project_Info : System.Web.UI.Page
    {
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;

        /// <summary>
        /// These six fields are not read or written by any method of this class.
        /// </summary>
        String frm_dt_frm_1;
        String to_dt_1;
        String frm_dt_frm_2;
        String to_dt_2;
        String frm_dt_frm_3;
        String to_dt_3;

        /// <summary>
        /// Any request without both session ids is sent to the login page. On first load the grid
        /// and the header label are filled, and the two navigation buttons get client-side click
        /// handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                GetAll();
                GetEmployeeName();
                // p_id is passed through still encrypted. It is URL-encoded for the query string
                // and then JavaScript-string-encoded, because it is embedded inside a quoted
                // script literal.
                String url = "PER_ALL_PEOPLE.aspx?id=" + HttpUtility.UrlEncode(Request.QueryString["p_id"]);
                ppl.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "'");
                ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");
            }

        }

        /// <summary>
        /// Fetches every assignment for the person: "%" is passed as the assignment id. Both ids
        /// are sent as strings.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@EMP_PROJECT_ASSIGN_ID", "%", "String", "In");
            spParams[1] = obj_db.dbParameter("@PERSON_ID", Global.Decrypt(Request.QueryString["p_id"]).ToString(), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_EMP_PROJECT_ASSIGN_INFORMATION", spParams);

            // The loop body runs exactly once. It appends one empty row so the grid always ends
            // with a blank editable line for a new assignment.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());

                GridView1.DataSource = ds;
                GridView1.DataBind();

                // The table is kept in ViewState so AddNewRowToGrid can rebuild the grid on a
                // later postback without querying again.
                this.ViewState["dt_proj"] = ds.Tables[0];


            }

        }

        #region Get Employee Name

        /// <summary>
        /// Sets the heading to the person's name as of today. A null EFFECTIVE_END_DATE counts as
        /// still effective.
        /// </summary>
        private void GetEmployeeName()
        {
            obj_db = new Database();
            ds = new DataSet();
            long person_id;
            // If the decrypted value is not numeric, TryParse leaves person_id at 0. The query
            // then finds no row and the label keeps its markup text.
            long.TryParse(Global.Decrypt(Request.QueryString["p_id"].ToString()), out person_id);
            ds = obj_db.Local_GetDataSet("select FULL_NAME from PER_ALL_PEOPLE where PERSON_ID="+person_id+" and GETDATE() between EFFECTIVE_START_DATE and ISNULL(EFFECTIVE_END_DATE,GETDATE())");
            if (ds.Tables[0].Rows.Count > 0)
            {
                lbl_emp.Text = "Project Assign to " + ds.Tables[0].Rows[0]["FULL_NAME"].ToString();
            }
        }

        #endregion

        #region Insert,Update,Delete

        /// <summary>
        /// Inserts or updates one assignment through a stored procedure. dml_type is "I" or "U", as
        /// passed by btnSave_Click.
        /// </summary>
        private void DML(String dml_type, String id, String project_id, String person_id, String date_from, String date_to, String persentage)
        {

            obj_db = new Database();
            spParams = new SqlParameter[11];
            spParams[0] = obj_db.dbParameter("@EMP_PROJECT_ASSIGN_ID", id, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@PROJECT_ID", project_id, "String", "In");
            spParams[2] = obj_db.dbParameter("@PERSON_ID", person_id, "Int32", "In");
            spParams[3] = obj_db.dbParameter("@DATE_FROM", date_from, "DateTime", "In");
            spParams[4] = obj_db.dbParameter("@DATE_TO", date_to, "DateTime", "In");
            // Both audit columns and CREATED_BY are taken from the session, so Page_Load's session
            // check must have passed first.
            spParams[5] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");

            spParams[8] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // Slot 10 is filled before slot 9. Every index from 0 to 10 is still assigned before
            // the call.
            spParams[10] = obj_db.dbParameter("@PERSENTAGE", persentage, "Double", "In");
            
            
            spParams[9] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            

            // The 8 passed here is the index of the @POUT output parameter in spParams.
            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_EMP_PROJECT_ASSIGN_INFORMATION", spParams, 8);

        }

        #endregion

        #region LOV

        /// <summary>
        /// Offers a lookup of GL code combinations for the grid row whose button was clicked. The
        /// popup reads the dataset and the target map from the Session keys named in its query
        /// string.
        /// </summary>
        protected void btn_lov_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qry = "select CODE_COMBINATION_ID, account_id," +
                "DESCRIPTION  from GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);

            if (ds.Tables[0].Rows.Count > 0)
            {

                // The button's parent is the table cell, and the cell's parent is the GridViewRow.
                // This gives the index of the row to fill.
                int rowindex = ((((sender as Control).Parent).Parent) as GridViewRow).RowIndex;
                HiddenField hid_pro_id = (HiddenField)GridView1.Rows[rowindex].Cells[0].FindControl("hid_projct_id");
                TextBox txt_pro = (TextBox)GridView1.Rows[rowindex].Cells[0].FindControl("txt_pro");

                // Maps each target control's client id to a result column position. The hidden
                // field receives position 1 and the project text box receives position 2.
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_pro_id.ClientID, 1);
                rtn_info.Add(txt_pro.ClientID, 2);
                
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window'," +
                           "'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");

        }
        
        #endregion

        #region Add Grid

        /// <summary>
        /// Saves the values typed into every grid row into the ViewState table, then appends one
        /// blank row and rebinds. Without the copy-back, rebinding would discard unsaved input. For
        /// example, with one saved row and one blank row, both are copied and a third blank row is
        /// added. The grid must have at least as many rows as the table. If the table is empty,
        /// nothing happens.
        /// </summary>
        private void AddNewRowToGrid()
        {
            int rowIndex = 0;

            DataTable tab_proj = (DataTable)ViewState["dt_proj"];
            DataRow drCurrentRow = null;

            if (tab_proj.Rows.Count > 0)
            {
                for (int i = 1; i <= tab_proj.Rows.Count; i++)
                {
                    // The cell indices differ, but FindControl on a cell searches the row's naming
                    // container. So each control is found wherever it sits in the row.
                    HiddenField hid_emp_as = (HiddenField)GridView1.Rows[rowIndex].Cells[0].FindControl("hid_emp_assign");
                    TextBox txt_pro = (TextBox)GridView1.Rows[rowIndex].Cells[0].FindControl("txt_pro");

                    TextBox txt_date_frm = (TextBox)GridView1.Rows[rowIndex].Cells[3].FindControl("txt_date_frm");
                    TextBox txt_date_to = (TextBox)GridView1.Rows[rowIndex].Cells[1].FindControl("txt_date_to");

                    TextBox txt_per = (TextBox)GridView1.Rows[rowIndex].Cells[2].FindControl("txt_per");

                    String emp_assign_id = (hid_emp_as.Value == "" ? "" : hid_emp_as.Value);
                    String project = (txt_pro.Text == "" ? "" : txt_pro.Text);
                    String date_frm = (txt_date_frm.Text == "" ? "" : txt_date_frm.Text);
                    String date_to = (txt_date_to.Text == "" ? "" : txt_date_to.Text);
                    String persentage = (txt_per.Text == "" ? "" : txt_per.Text);

                    // rowIndex and i - 1 advance together, so grid row n is written into table row
                    // n.
                    tab_proj.Rows[i - 1]["EMP_PROJECT_ASSIGN_ID"] = emp_assign_id;
                    tab_proj.Rows[i - 1]["PROJECT_ID"] = project;
                    tab_proj.Rows[i - 1]["DATE_FROM"] = date_frm;
                    tab_proj.Rows[i - 1]["DATE_TO"] = date_to;
                    tab_proj.Rows[i - 1]["PERSENTAGE"] = persentage;

                    drCurrentRow = tab_proj.NewRow();
                    rowIndex++;
                }

                // Only one new row is appended, whatever the number of existing rows.
                tab_proj.Rows.Add(drCurrentRow);
                ViewState["dt_proj"] = tab_proj;
                GridView1.DataSource = tab_proj;
                GridView1.DataBind();

            }

        }

        #endregion

        /// <summary>
        /// Every command is assumed to come from a LinkButton inside a grid row. "g_add" appends a
        /// blank row.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            int rowIndex = row.RowIndex;

            if (e.CommandName == "g_add")
            {
                AddNewRowToGrid();
            }

            if (e.CommandName == "g_cal")
            {                
                TextBox txt_date_frm = (TextBox)row.FindControl("txt_date_frm");                
                TextBox txt_date_to = (TextBox)row.FindControl("txt_date_to");
                TextBox txt_per = (TextBox)row.FindControl("txt_per");

                foreach (GridViewRow old_row in GridView1.Rows)
                {
                    GridViewRow pre_row = (GridViewRow)old_row;

                    DateTime c_m_s_1 = DateTime.Parse(txt_date_frm.Text);

                    DateTime end_m_s_1;
                    string end_s_1;
                    
                    end_s_1 = txt_date_to.Text;
                    end_m_s_1 = DateTime.Parse(end_s_1);

                    TimeSpan totalSpan;
                    totalSpan = end_m_s_1.AddDays(1) - c_m_s_1;
                }

                obj_db = new Database();
            }            
        }

        /// <summary>
        /// Each grid row with a blank assignment id and a project becomes an insert. A row with an
        /// id becomes an update. The trailing blank row, which has neither, is skipped.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The rows are copied into a list first. GetAll rebinds GridView1 after every
                // save, so the loop must not enumerate the grid's live row collection.
                foreach (GridViewRow gv_row in GridView1.Rows.Cast<GridViewRow>().ToList())
                {
                    string emp_assign_id = ((HiddenField)gv_row.FindControl("hid_emp_assign") as HiddenField).Value;
                    string project = ((TextBox)gv_row.FindControl("txt_pro") as TextBox).Text;
                    string date_from = ((TextBox)gv_row.FindControl("txt_date_frm") as TextBox).Text;
                    string date_to = ((TextBox)gv_row.FindControl("txt_date_to") as TextBox).Text;
                    string persentage = ((TextBox)gv_row.FindControl("txt_per") as TextBox).Text;
                    
                    if (emp_assign_id == "" && project != "")
                    {
                        DML("I", emp_assign_id, project, Global.Decrypt(Request.QueryString["p_id"].ToString()), date_from, date_to,persentage);
                        GetAll();

                        divMessage.Visible = true;
                        // When several rows are saved, the message shown is the one set for the
                        // last row processed.
                        lblMessage.Text = Global.save_msg;
                    }
                    else if(emp_assign_id != "")
                    {
                        DML("U", emp_assign_id, project, Global.Decrypt(Request.QueryString["p_id"].ToString()), date_from, date_to, persentage);
                        GetAll();

                        divMessage.Visible = true;
                        lblMessage.Text = Global.update_msg;
                    }
                }               
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
    }
}
