/*
 * Maintains career levels, each a name tied to a business group, through one form and a grid. Show
 * lists every level, GridView1_RowCommand either copies a row into the form or deletes it, and
 * btn_save_Click inserts or updates depending on whether hid_CareerLvl holds an ID. DML sends the
 * form to one stored procedure with an I, U or D type and writes the procedure's output back into
 * hid_CareerLvl, so after an insert the next save of the same form becomes an update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.Recruitment
{
    public partial class Career_Level : System.Web.UI.Page
    {
        Database Obj_db;
        SqlParameter[] SpParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so requests without both
            // session keys stop here.
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                Show();
                Bind_Bus_Group();
            }

        }

        /// <summary>
        /// Handles the grid's "gedit" and "gdlt" commands. Both find the clicked row through the
        /// LinkButton's NamingContainer.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "gedit")
                {
                    LinkButton lb = (LinkButton)e.CommandSource;
                    GridViewRow gr = (GridViewRow)lb.NamingContainer;
                    // Setting a business group ID that is not in ddl_Busunit throws, and the catch
                    // below reports it.
                    ddl_Busunit.SelectedValue = ((HiddenField)gr.FindControl("hid_busgroupid")).Value.Replace("&nbsp;", "");
                    // Cells are read by position, with cell 0 holding the level ID and cell 2 the
                    // name. "&nbsp;" is stripped because GridView renders an empty cell that way.
                    hid_CareerLvl.Value = gr.Cells[0].Text.Replace("&nbsp;", "");
                    txt_desc.Text = gr.Cells[2].Text.Replace("&nbsp;", "");

                }
                else if (e.CommandName == "gdlt")
                {
                    LinkButton lb = (LinkButton)e.CommandSource;
                    GridViewRow gr = (GridViewRow)lb.NamingContainer;
                    hid_CareerLvl.Value = gr.Cells[0].Text.Replace("&nbsp;", "");

                    // Delete uses only the ID just copied into hid_CareerLvl, and the list is then
                    // reloaded so the row disappears.
                    DML("D");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    Show();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Fills ddl_Busunit with every business group and puts a blank-valued "--- Select ---"
        /// item first, in both the filled and empty cases.
        /// </summary>
        protected void Bind_Bus_Group()
        {
            Obj_db = new Database();
            string SqlStatement = "Select B.BUSINESS_GROUP_ID,B.BUSINESS_GROUP_NAME From HR_BUSINESS_GROUP B";
            ds = new DataSet();
            ds = Obj_db.Local_GetDataSet(SqlStatement);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Busunit.DataTextField = "BUSINESS_GROUP_NAME";
                ddl_Busunit.DataValueField = "BUSINESS_GROUP_ID";
                ddl_Busunit.DataSource = ds;
                ddl_Busunit.DataBind();
                ListItem items = new ListItem("--- Select ---", "");
                ddl_Busunit.Items.Insert(0, items);

              
            }
            else
            {
                ddl_Busunit.DataSource = null;
                ddl_Busunit.DataBind();
                ListItem items = new ListItem("--- Select ---", "");
                ddl_Busunit.Items.Insert(0, items);

                
            }
            Obj_db = null;
            ds = null;
        }


        private void DML(string DML_Type)
        {
            try
            {
                Obj_db = new Database();
                ds = new DataSet();
                SpParams = new SqlParameter[8];
                SpParams[0] = Obj_db.dbParameter("@CAREER_LEVEL_ID", hid_CareerLvl.Value, "Int32", "In");
                SpParams[1] = Obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_Busunit.SelectedValue, "Int32", "In");  
                SpParams[2] = Obj_db.dbParameter("@Name", txt_desc.Text, "String", "In");
                SpParams[3] = Obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                SpParams[4] = Obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                SpParams[5] = Obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                SpParams[6] = Obj_db.dbParameter("@DML_type", DML_Type, "String", "In");
                SpParams[7] = Obj_db.dbParameter("@pout", "0", "Int32", "Out");

                hid_CareerLvl.Value = Obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_CAREER_LEVEL", SpParams, 7);
            }
            catch (Exception)
            {
                Obj_db = null;
                ds = null;
                SpParams = null;
                throw;
            }
        }

        private void Show()
        {
            try
            {
                Obj_db = new Database();
                ds = new DataSet();
                SpParams = new SqlParameter[1];
                // "%" is passed as the ID to list every level. An empty result binds null, so the
                // grid shows its empty state.
                SpParams[0] = Obj_db.dbParameter("@CAREER_LEVEL_ID", "%", "String", "In");
                ds = Obj_db.Local_GetDataSetSP("SP_Getall_VALVIVEL_HR_CAREER_LEVEL", SpParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds;
                    GridView1.DataBind();
                }
                else
                {
                    GridView1.DataSource = null;
                    GridView1.DataBind();
                }
            }
            catch (Exception)
            {

            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Reloading by URL starts a fresh request, which clears the form and hid_CareerLvl.
            Response.Redirect("Career_Level.aspx");
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // An insert needs no ID and a non-empty name, and any ID in hid_CareerLvl means
                // update. With both empty, nothing happens and no message is shown.
                if ((hid_CareerLvl.Value == "") && (txt_desc.Text != ""))
                {
                    DML("I");
                    Show();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_CareerLvl.Value != "")
                {
                    DML("U");
                    Show();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        /// <summary>
        /// The grid keeps no data between requests, so a page change sets the new index and then
        /// rebinds through Show.
        /// </summary>
        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridView1.PageIndex = e.NewPageIndex;
            Show();
        }

    }
}
