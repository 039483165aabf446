/*
 * Adds or edits one detail row of a position hierarchy: a position with effective start and end
 * dates under the master whose encrypted id arrives as id. An optional encrypted d_id selects an
 * existing detail row. It is decrypted into hid_position_dtl_id and used to fill the form; the
 * position list is bound first so the stored name can be matched. Save inserts when the hidden id
 * is empty and updates otherwise. Cancel returns to the master page with the same encrypted id.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace HRMS.HR.Position_Hierarchy
{
    public partial class HR_Position_Hierarchy_dtl : System.Web.UI.Page
    {
        Database db_obj;
        System.Data.SqlClient.SqlParameter[] spParam;
        DataSet ds = new DataSet();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                bind_position();
                if (Request.QueryString["d_id"] != null)
                {
                    hid_position_dtl_id.Value = Global.Decrypt(Request.QueryString["d_id"]);
                    GetAll();
                }
            }
        }
        private void GetAll()
        {
            db_obj = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[2];
            spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", Global.Decrypt(Request.QueryString["id"]), "String", "In");
            spParam[1] = db_obj.dbParameter("@HIERARCHY_DETAIL_ID", hid_position_dtl_id.Value, "String", "In");
            ds = db_obj.Local_GetDataSetSP("sp_getall_HR_POSITION_HIERARCHY_DETAIL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The procedure returns the position name rather than its id, so the item is found
                // by text. If no item matches, IndexOf gives -1 and the selection is cleared.
                ddl_position.SelectedIndex = ddl_position.Items.IndexOf(ddl_position.Items.FindByText(ds.Tables[0].Rows[0]["Position"].ToString()));
                // The dates are shown as the procedure returns them and sent back as text on save,
                // typed as DateTime.
                txt_start_date.Text = ds.Tables[0].Rows[0]["start_date"].ToString();
                txt_end_date.Text = ds.Tables[0].Rows[0]["end_date"].ToString();
            }
        }
        private void DML(string dml_type)
        {
            try
            {
                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[10];
                // The master id is decrypted from the query string on every save, so the id
                // parameter must stay in the page URL across postbacks.
                spParam[0] = db_obj.dbParameter("@HIERARCHY_MASTER_ID", Global.Decrypt(Request.QueryString["id"]), "Int32", "In");
                spParam[1] = db_obj.dbParameter("@HIERARCHY_DETAIL_ID", hid_position_dtl_id.Value, "Int32", "In");
                spParam[2] = db_obj.dbParameter("@REFERENCE_TYPE_DTL_ID", ddl_position.SelectedValue, "Int32", "In");
                spParam[3] = db_obj.dbParameter("@EFFECTIVE_START_DATE", txt_start_date.Text, "DateTime", "In");
                spParam[4] = db_obj.dbParameter("@EFFECTIVE_END_DATE", txt_end_date.Text, "DateTime", "In");
                spParam[5] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[6] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[7] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                // P_OUT at index 8 is the output read back as the detail id. After an insert the
                // hidden field holds the new id, so a second save updates.
                spParam[8] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[9] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                hid_position_dtl_id.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_HR_HIERARCHY_DETAIL", spParam, 8);

            }
            catch (Exception ex)
            {
                // Failures only fill the error panel; this page sets no success message in either
                // case.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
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
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem("---- Select ----", "");
                ddl_position.Items.Insert(0, li);
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // The id is passed back still encrypted, and the master page decrypts it as it does on
            // its own first load.
            Response.Redirect("HR_Position_Hierarchy.aspx?id=" + Request.QueryString["id"]);
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_position_dtl_id.Value == "")
            {
                DML("I");
                // The return is needed because the insert has just filled the hidden id; without
                // it the update branch below would run straight after.
                return;
            }
            if (hid_position_dtl_id.Value != "")
            {
                DML("U");
            }
        }
           
    }
}
