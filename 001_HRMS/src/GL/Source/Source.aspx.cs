/*
 * Maintains journal entry sources in an editable grid. GetAll loads every source, appends one
 * blank row, and binds the grid; it runs on the first request and again after each save. A "gadd"
 * command reads the row's hidden id, text boxes and three checkboxes. DML then sends them to
 * SP_DML_GL_JE_SOURCES as an insert when the hidden id is empty, or as an update otherwise, with
 * each checkbox sent as "Y" or "N".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


namespace HRMS.GL.Source
{
    public partial class Source : System.Web.UI.Page
    {
        Database obj_db;
        System.Data.DataSet ds;
        System.Data.SqlClient.SqlParameter[] spParam;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetAll();
            }
        }

        private void GetAll()
        {
            obj_db = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            ds = new System.Data.DataSet();
            spParam[0] = obj_db.dbParameter("@JE_SOURCE_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_GL_JE_SOURCES", spParam);
            // The appended empty row gives the grid an extra line. A row whose hidden id comes
            // back empty is saved as an insert.
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }

        /// <summary>
        /// Builds all 23 procedure parameters from the arguments and session values. dml_type
        /// selects the operation: RowCommand passes "I" or "U". Unused columns such as the
        /// attributes, context and language are sent as empty strings.
        /// </summary>
        private void DML(string dml_type, string id, string source, string src_key, string desc, string chk_imp_usng_key_flg, string jr_app_flg, string jr_ref_flg)
        {
            obj_db = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[23];
            // On insert, id is the empty string from the hidden field; on update, it is the
            // existing source id.
            spParam[0] = obj_db.dbParameter("@JE_SOURCE_ID", id, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@JE_SOURCE_NAME", source, "String", "In");
            // LAST_UPDATED_BY and LAST_UPDATE_LOGIN take s_id, while CREATED_BY takes u_id. Each
            // falls back to an empty string when its session key is missing.
            spParam[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["s_id"] != null ? Session["s_id"].ToString() : "", "Int32", "In");
            spParam[3] = obj_db.dbParameter("@OVERRIDE_EDITS_FLAG", "", "String", "In");
            // The same entered name fills both @JE_SOURCE_NAME and @USER_JE_SOURCE_NAME.
            spParam[4] = obj_db.dbParameter("@USER_JE_SOURCE_NAME", source, "String", "In");
            spParam[5] = obj_db.dbParameter("@JOURNAL_REFERENCE_FLAG", jr_ref_flg, "String", "In");
            spParam[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"] != null ? Session["u_id"].ToString() : "", "Int32", "In");
            spParam[7] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"] != null ? Session["s_id"].ToString() : "", "Int32", "In");
            spParam[8] = obj_db.dbParameter("@DESCRIPTION", desc, "String", "In");
            spParam[9] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[10] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[11] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[12] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@EFFECTIVE_DATE_RULE_CODE", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@JOURNAL_APPROVAL_FLAG", jr_app_flg, "String", "In");
            spParam[17] = obj_db.dbParameter("@LANGUAGE", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@SOURCE_LANG", "", "Int32", "In");
            spParam[19] = obj_db.dbParameter("@IMPORT_USING_KEY_FLAG", chk_imp_usng_key_flg, "String", "In");
            spParam[20] = obj_db.dbParameter("@JE_SOURCE_KEY", src_key, "String", "In");
            spParam[21] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            // @POUT is the output parameter at index 22, the index handed to
            // ExecuteSP_GetReturnStringVal below.
            spParam[22] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_SOURCES", spParam, 22);
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "gadd")
            {
                GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                HiddenField main_id = (HiddenField)row.FindControl("hid_source");
                TextBox source = (TextBox)row.FindControl("txt_source");
                TextBox src_key = (TextBox)row.FindControl("txt_src_key");
                TextBox desc = (TextBox)row.FindControl("txt_desc");
                CheckBox chk_jou_ref = (CheckBox)row.FindControl("chk_imp_journal_ref");
                CheckBox chk_jou_app = (CheckBox)row.FindControl("chk_req_journal_app");
                CheckBox chk_use_key = (CheckBox)row.FindControl("chk_imp_using_key");
                // The two branches differ only in DML type and message. DML takes the
                // import-using-key, approval and reference flags in that order, so the checkboxes
                // are passed in that order rather than the order they are found.
                if (main_id.Value == "")
                {
                    DML("I", main_id.Value, source.Text, src_key.Text, desc.Text, (chk_use_key.Checked == true ? "Y" : "N"), (chk_jou_app.Checked == true ? "Y" : "N"), (chk_jou_ref.Checked == true ? "Y" : "N"));
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;

                }
                else if (main_id.Value != "")
                {
                    DML("U", main_id.Value, source.Text, src_key.Text, desc.Text, (chk_use_key.Checked == true ? "Y" : "N"), (chk_jou_app.Checked == true ? "Y" : "N"), (chk_jou_ref.Checked == true ? "Y" : "N"));
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                // Reloading after either branch rebinds the grid with the saved data and a fresh
                // blank row.
                GetAll();
            }


        }
    }

}
