/*
 * Edits one position hierarchy master record and lists its detail rows. On first load it fills the
 * position drop-down. When an encrypted id is in the query string, it decrypts the id into
 * hid_position_hierarchy and loads the master and its details. That hidden field is the mode flag:
 * empty means save inserts, otherwise save updates, and an insert writes the new id back so later
 * saves update. Detail rows are added or edited on HR_Position_Hierarchy_dtl.aspx, which receives
 * the master id encrypted, and are deleted here.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace HRMS.HR.Position_Hierarchy
{
    public partial class HR_Position_Hierarchy : System.Web.UI.Page
    {
        /// <summary>
        /// Every method builds new instances of these three fields before using them, so no call
        /// depends on what an earlier one left behind.
        /// </summary>
        Database db_obj;
        System.Data.SqlClient.SqlParameter[] spParam;
        DataSet ds = new DataSet();
        /// <summary>
        /// DML sets this when the procedure call throws, and btn_save_Click reads it so no success
        /// message follows an error. A new page instance is built for each request, so it starts
        /// false on every postback.
        /// </summary>
        private bool dml_failed;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                bind_position();
                if (Request.QueryString["id"] != null)
                {
                    // The id must be decrypted into the hidden field first, because GetAll reads
                    // it from there.
                    hid_position_hierarchy.Value = Global.Decrypt(Request.QueryString["id"]);
                    GetAll();
                }
           }
        }

        private void bind_position()
        {
            db_obj = new Database();
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet("select POSITION_ID as id , NAME as [desc] from PER_POSITIONS");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_position.DataTextField = "desc";
                ddl_position.DataValueField = "id";
                ddl_position.DataSource = ds.Tables[0];
                ddl_position.DataBind();
                // A placeholder with a blank value is put at the top so no real position is picked
                // by default. It is only added when positions exist.
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem("---- Select ----", "");
                ddl_position.Items.Insert(0, li);
            }
        }
        private void GetAll()
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", hid_position_hierarchy.Value, "Int32", "In");
            ds = db_obj.Local_GetDataSetSP("sp_getall_HR_POSITION_HIERARCHY_MASTER", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The master's REFERENCE_TYPE_ID is the same value DML saves from ddl_position, so
                // it matches one of the drop-down values. Detail rows are only loaded when the
                // master row is found.
                ddl_position.SelectedValue = ds.Tables[0].Rows[0]["REFERENCE_TYPE_ID"].ToString();
                GetAll_Detail();
            }
        }
        private void GetAll_Detail()
        {
            db_obj = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[2];
            ds = new DataSet();
            // The master id is taken from the query string, and the '%' detail id requests every
            // detail row of that master.
            spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", Global.Decrypt(Request.QueryString["id"]), "String", "In");
            spParam[1] = db_obj.dbParameter("@HIERARCHY_DETAIL_ID", "%", "String", "In");
            ds = db_obj.Local_GetDataSetSP("sp_getall_HR_POSITION_HIERARCHY_DETAIL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
        }
        private void DML(string dml_type)
        {
            try
            {
                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[8];
                spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", hid_position_hierarchy.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@REFERENCE_TYPE_ID", ddl_position.SelectedValue, "Int32", "In");
                spParam[2] = db_obj.dbParameter("@TYPE", "P", "String", "In");
                spParam[3] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[4] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[5] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // P_OUT at index 6 is the output parameter read back by
                // ExecuteSP_GetReturnStringVal, and its value becomes the hidden id. For example,
                // after an insert that returns 15, the next save takes the update path with 15.
                spParam[6] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[7] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");

                hid_position_hierarchy.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_HR_HIERARCHY_MASTER", spParam, 6);
            }
            catch (Exception ex)
            {
                // On failure the hidden id keeps its earlier value, and the error panel is shown
                // instead of the success message.
                dml_failed = true;
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // The return is needed because the insert has just filled the hidden id; without it
            // the update branch below would run straight after.
            if (hid_position_hierarchy.Value == "")
            {
                DML("I");
                if (dml_failed) return;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
                return;
            }
            if (hid_position_hierarchy.Value != "")
            {
                DML("U");
                if (dml_failed) return;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
        }
        protected void btn_add_detail_Click(object sender, EventArgs e)
        {
            // The master id goes to the detail page encrypted, and the detail page stores new rows
            // under it.
            Response.Redirect("HR_Position_Hierarchy_dtl.aspx?id=" + Global.Encrypt(hid_position_hierarchy.Value));
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("HR_Position_Hierarchy_Index.aspx");
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The clicked link's naming container is its grid row, and the first cell of that
                // row holds the detail id.
                GridViewRow rowSelected = (GridViewRow)(((LinkButton)e.CommandSource).NamingContainer);
                string Id = rowSelected.Cells[0].Text.ToString();

                if (e.CommandName == "gedit")
                {
                    Response.Redirect("HR_Position_Hierarchy_dtl.aspx?id=" + Global.Encrypt(hid_position_hierarchy.Value) + "&d_id=" + Global.Encrypt(Id));
                }
                else if (e.CommandName == "gdelete")
                {
                    Id = rowSelected.Cells[0].Text.ToString();
                    db_obj = new Database();
                    // A delete only needs the detail id and DML_TYPE 'D'; every other parameter is
                    // a fixed zero or empty string.
                    spParam = new System.Data.SqlClient.SqlParameter[10];
                    spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", "0", "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@HIERARCHY_DETAIL_ID", Id, "Int32", "In");
                    spParam[2] = db_obj.dbParameter("@EFFECTIVE_START_DATE", "", "DateTime", "In");
                    spParam[3] = db_obj.dbParameter("@EFFECTIVE_END_DATE", "", "DateTime", "In");
                    spParam[4] = db_obj.dbParameter("@REFERENCE_TYPE_DTL_ID", "0", "Int32", "In");
                    spParam[5] = db_obj.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                    spParam[6] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    spParam[7] = db_obj.dbParameter("@CREATED_BY", "0", "Int32", "In");
                    spParam[8] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                    spParam[9] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                    db_obj.Local_GetDataSetSP("SP_DML_HR_HIERARCHY_DETAIL", spParam);
                    // Calling GetAll again refreshes the position selection and the detail grid
                    // after the delete.
                    GetAll();
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                }
            }
            catch (Exception ex)
            {
                // The message is shown and the exception is then rethrown, so it still reaches
                // ASP.NET error handling.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                throw;
            }
           
        }
    }
}
