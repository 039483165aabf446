/*
 * Maintains HR factor records: lists them in a paged grid, loads a clicked row into the edit form,
 * and saves the form through one stored procedure that inserts or updates. The hidden field
 * hid_factorid carries the form's state between postbacks: empty means a new record, a value means
 * the record being edited. DML writes the procedure's output back into that field, so after an
 * insert, later saves take the update path until Reset clears it. Requests without both session
 * ids are redirected to the login page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Web.UI.WebControls.WebParts;
namespace HRMS.Recruitment
{
    public partial class Factors : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by the helpers. Each helper creates a new Database before use, and Bind_Bus_Group
        /// sets these back to null when done.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both ids are required because DML reads u_id and s_id when it builds the audit
            // parameters.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                // The business group list is bound only on the first request, so a postback keeps
                // the user's current selection instead of rebinding and losing it.
                Bind_Bus_Group();
                GetAll();
            }

            // Runs on every request before the control event handlers fire. Handlers that change
            // data call GetAll again so the grid shows their result.
            GetAll();
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Reset();
            GetAll();
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {

            // An insert needs an empty id plus both title and description. For example, an empty
            // id with title "A" and an empty description falls through to the error branch.
            if (hid_factorid.Value == "" && txt_title.Text != "" && txt_desc.Text != "")
            {
                DML("I");
                GetAll();
                diverrmessage.Visible = false;

                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_factorid.Value != "")
            {
                // Any non-empty id takes the update path, whatever the text fields hold.
                DML("U");
                GetAll();
                diverrmessage.Visible = false;

                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
            else
            {
                diverrmessage.Visible = true;
                lbl_msg.Text = "Indicate required information...!";
            }

        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "gedit")
                {
                    // A LinkButton's naming container is its grid row, which gives access to that
                    // row's hidden fields and cells.
                    GridViewRow gvRow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;

                    // Grid cells and hidden fields render an empty value as "&nbsp;", so it is
                    // stripped before loading the edit form; otherwise blank fields would be saved
                    // back as that literal text.
                    hid_factorid.Value = ((HiddenField)gvRow.FindControl("hid_factorid")).Value.Replace("&nbsp;", "");
                    ddl_busgroup.SelectedValue = ((HiddenField)gvRow.FindControl("hid_busgroupid")).Value.Replace("&nbsp;", "");
                    // Cells 2 to 4 are read by position, so they must match the column order in
                    // the grid markup.
                    txt_title.Text = gvRow.Cells[2].Text.Replace("&nbsp;", "");
                    txt_desc.Text = gvRow.Cells[3].Text.Replace("&nbsp;", "");
                    txt_infodtl.Text = gvRow.Cells[4].Text.Replace("&nbsp;", "");
                    divmessage.Visible = false;
                    lbl_msg.Text = "";
                }
            }

            catch (Exception ex)
            {
                throw new Exception("Application Error :" + ex.Message);
            }
        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid does not keep its data source, so it must be rebound after the page index
            // changes.
            GridView1.PageIndex = e.NewPageIndex;
            GetAll();
        }

        #region Helper

        private void Reset()
        {
            hid_factorid.Value = "";
            ddl_busgroup.SelectedIndex = 0;
            txt_title.Text = "";
            txt_desc.Text = "";
            txt_infodtl.Text = "";
            divmessage.Visible = false;
            lbl_msg.Text = "";
        }

        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            // Passes "%" as the factor id instead of a specific id.
            spParam[0] = obj_db.dbParameter("@FACTOR_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_FACTORS", spParam);
            // When the first table has no rows, the whole DataSet is bound instead.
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

        private void DML(string dml_type)
        {
            obj_db = new Database();
            // There are ten parameters, and @POUT at index 9 is the only output one. The 9 passed
            // to ExecuteSP_GetReturnStringVal below matches that position.
            spParam = new SqlParameter[10];
            spParam[0] = obj_db.dbParameter("@FACTOR_ID", hid_factorid.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_busgroup.SelectedValue.ToString(), "Int32", "In");
            spParam[2] = obj_db.dbParameter("@TITLE", txt_title.Text, "String", "In");
            spParam[3] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
            spParam[4] = obj_db.dbParameter("@INFO_DETAIL", txt_infodtl.Text, "String", "In");
            spParam[5] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[8] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParam[9] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // Storing the returned value makes the next save an update of this record, not a
            // second insert.
            hid_factorid.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_HR_FACTORS", spParam, 9);
        }

        protected void Bind_Bus_Group()
        {
            obj_db = new Database();                     
            string qry = @"Select B.BUSINESS_GROUP_ID,B.BUSINESS_GROUP_NAME From HR_BUSINESS_GROUP B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_busgroup.DataTextField = "BUSINESS_GROUP_NAME";
                ddl_busgroup.DataValueField = "BUSINESS_GROUP_ID";
                ddl_busgroup.DataSource = ds;
                ddl_busgroup.DataBind();

                // The placeholder has an empty value at index 0, and Reset relies on it by setting
                // SelectedIndex to 0.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_busgroup.Items.Insert(0, li);
            }
            else
            {
                ddl_busgroup.DataSource = null;
                ddl_busgroup.DataBind();

                ListItem li = new ListItem("--- Select ---", "");
                ddl_busgroup.Items.Insert(0, li);
            }
            // Releases the shared fields after the one-time bind.
            obj_db = null;
            ds = null;
        }

        #endregion

    }
}
