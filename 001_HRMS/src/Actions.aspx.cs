/*
 * Keeps recruitment action records (business group, title and description) on one page, with an
 * entry form above a grid of every action. Page_Load turns away requests that lack either session
 * key, and on the first request it fills the grid and the business-group list. A grid command
 * either copies a row into the form for editing or deletes that row through the same DML method
 * that saves use. hid_Actionid carries the state between postbacks: an empty value makes the next
 * save an insert, a filled value makes it an update.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class Actions : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] SpParams;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session values are sent later as audit parameters in DML. Response.Redirect
            // with one argument ends the request, so no code below it runs.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                show();
                Bind_Bus_Group();
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "gedit")
                {
                    GridViewRow gvr = e.CommandSource as LinkButton != null ? (GridViewRow)((LinkButton)e.CommandSource).NamingContainer : null;
                    // GridView renders an empty cell as "&nbsp;", so that text is removed first.
                    // Setting SelectedValue needs the group id to be one of the items that
                    // Bind_Bus_Group added.
                    ddl_Busunit.SelectedValue = ((HiddenField)gvr.FindControl("hid_busgroupid")).Value.Replace("&nbsp;", "");
                    // The cell positions follow the grid's column layout: 0 is the action id, 2
                    // the title and 3 the description.
                    hid_Actionid.Value = gvr.Cells[0].Text.Replace("&nbsp;", "");
                    txt_title.Text = gvr.Cells[2].Text.Replace("&nbsp;", "");
                    txt_desc.Text = gvr.Cells[3].Text.Replace("&nbsp;", "");
                }
                else if (e.CommandName == "gdlt")
                {
                    GridViewRow gvr1 = e.CommandSource as LinkButton != null ? (GridViewRow)((LinkButton)e.CommandSource).NamingContainer : null;
                    // A delete needs only the id, but DML still sends every form field as it
                    // stands, along with the "D" flag.
                    hid_Actionid.Value = gvr1.Cells[0].Text.Replace("&nbsp;", "");
                    DML("D");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    show();
                }
            }
            catch (Exception Err)
            {
                throw new Exception("Application Error :" + Err.Message);
            }
        }
        protected void Bind_Bus_Group()
        {
            obj_db = new Database();
            string query = "Select B.BUSINESS_GROUP_ID as id ,B.BUSINESS_GROUP_NAME as [desc] From HR_BUSINESS_GROUP B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(query);
            // Both branches put a "--- Select ---" item with an empty value at index 0, so the
            // list starts with a prompt even when no groups exist.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Busunit.DataTextField = "desc";
                ddl_Busunit.DataValueField = "id";
                ddl_Busunit.DataSource = ds;
                ddl_Busunit.DataBind();
                ListItem li_st = new ListItem("--- Select ---", "");
                ddl_Busunit.Items.Insert(0, li_st);
            }
            else
            {
                ddl_Busunit.DataSource = null;
                ddl_Busunit.DataBind();
                ListItem li_st = new ListItem("--- Select ---", "");
                ddl_Busunit.Items.Insert(0, li_st);
            }
            obj_db = null;
            ds = null;
        }
        private void DML(string Dml_Type)
        {
            try
            {
                obj_db = new Database();
                // The output parameter is at index 8, and that same index is passed to
                // ExecuteSP_GetReturnStringVal so it reads the result back from there.
                SpParams = new SqlParameter[9];
                SpParams[0] = obj_db.dbParameter("@ACTION_ID", hid_Actionid.Value, "Int32", "In");
                SpParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_Busunit.SelectedValue, "Int32", "In");
                SpParams[2] = obj_db.dbParameter("@Title", txt_title.Text, "String", "In");
                SpParams[3] = obj_db.dbParameter("@Description", txt_desc.Text, "String", "In");
                SpParams[4] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                SpParams[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                SpParams[6] = obj_db.dbParameter("@LAST_UPDATED_BY",Session["u_id"].ToString(), "Int32", "In");
                SpParams[7] = obj_db.dbParameter("@DML_type",Dml_Type , "String", "In");
                SpParams[8] = obj_db.dbParameter("@pout", "0", "Int32", "Out");
                // The returned string overwrites hid_Actionid. After an insert the field is no
                // longer empty, so the next save on the page takes the update branch of
                // btn_save_Click.
                hid_Actionid.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_RECRUITMENT_ACTIONS", SpParams, 8);
            }
            catch (Exception Err)
            {
                throw new Exception("Data Base Error:" + Err.Message);
            }
        }
        private void show()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                SpParams = new SqlParameter[1];
                SpParams[0] = obj_db.dbParameter("@ACTION_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_Getall_VALVIVEL_HR_RECRUITMENT_ACTIONS", SpParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds;
                    GridView1.DataBind();
                }
                else
                {
                    GridView1.DataSource = ds;
                    GridView1.DataBind();
                }
                obj_db = null;
                ds = null;
                SpParams = null;
            }

            catch (Exception Err)
            {
                throw new Exception("Application Error:" + Err.Message);
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Actions.aspx");
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An insert needs an empty id plus a non-empty title and description. If the id is
            // empty and either text is blank, neither branch runs and no message is shown.
            if (hid_Actionid.Value == "" && txt_title.Text != "" && txt_desc.Text != "")
            {
                DML("I");
                show();
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_Actionid.Value != "")
            {
                DML("U");
                show();
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }       
        }
        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page index only takes effect on a fresh bind, so show is called again.
            GridView1.PageIndex = e.NewPageIndex;
            show();
        }
    }
}
