using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace HRMS.Purcahsing
{
    public partial class ContractTemplates : System.Web.UI.Page
    {
        #region All Variable Declaration
        /// <summary>
        /// Every method that touches these fields reassigns them before use, so no value carries
        /// from one call to the next; they are fields only so the methods can share the names.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        #endregion

        #region All Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the response, so the rest of the page does
            // not run without both session keys. This matters because DML and DML_DTL later call
            // ToString on Session["s_id"] and Session["u_id"].
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    // The index page builds this value with Global.Encrypt, so Decrypt turns it
                    // back into the plain template id before anything reads hid_Templete.
                    hid_Templete.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    // The form is filled only when an id was supplied; a new template starts with
                    // empty fields and an empty hid_Templete.
                    GetAll();
                }
                Bind_Bus_Group();
                // This runs for new templates too, with an empty template id, so the grid still
                // shows the blank entry row that GetAllLine appends.
                GetAllLine();
            }
        }
        /// <summary>
        /// Fills a document-type dropdown from the DOCUMENT_TYPE lookup. The rows supply the desc
        /// and id columns for text and value. GridView1_RowDataBound calls it once for each data
        /// row.
        /// </summary>
        private void BindDocType(DropDownList ddl)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "DOCUMENT_TYPE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);
            // When the lookup returns no rows, the list is left unbound and gets no placeholder
            // entry.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl.DataTextField = "desc";
                ddl.DataValueField = "id";
                ddl.DataSource = ds.Tables[0];
                ddl.DataBind();
                // The placeholder's empty value lets a row show nothing selected until the user
                // picks a type.
                ListItem li = new ListItem("---- Select ----", "");
                ddl.Items.Insert(0, li);
            }
        }
        protected void btn_lov_lang_Click(object sender, EventArgs e)
        {

        }
        protected void btn_lov_transfromtemp_Click(object sender, EventArgs e)
        {

        }
        protected void btn_lov_Layout_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region All buttons
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("ContractTemplates_Index.aspx");
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hid_Templete means no template has been stored yet, so the save inserts.
            // After the first save DML writes the procedure's output into the field, and the next
            // click takes the update branch as long as that value is not empty.
            if (hid_Templete.Value == "")
            {
                if (txt_Name.Text != "")
                {
                    // DML runs first so that hid_Templete holds the value returned by the
                    // procedure, and GetAll then reloads the form from that value.
                    DML("I");
                    GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Contract Templetes is required...!";
                }
            }
            else if (hid_Templete.Value != "")
            {
                if (txt_Name.Text != "")
                {
                    DML("U");
                    GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_msg.Text = "Contract Templetes is required...!";
                }
            }
        }
        #endregion

        private void DML(string dml_type)
        {
            obj_db = new Database();
            // The array has slots 0 to 50. The output parameter sits in slot 50, and that same
            // index is passed to ExecuteSP_GetReturnStringVal, so adding a parameter means growing
            // the array and moving both together.
            spParams = new SqlParameter[51];

            // On insert this is still the empty string from the hidden field; on update it is the
            // id loaded by GetAll.
            spParams[0] = obj_db.dbParameter("@template_id", hid_Templete.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@template_name", txt_Name.Text, "String", "In");
            spParams[2] = obj_db.dbParameter("@intent", ddl_Rlevel.SelectedValue, "String", "In");
            spParams[3] = obj_db.dbParameter("@status_code", txt_Status.Text, "String", "In");
            // The dates go in as the text typed into the boxes, marked as DateTime; how that text
            // is converted is left to dbParameter.
            spParams[4] = obj_db.dbParameter("@start_date", txt_StartDate.Text, "DateTime", "In");
            spParams[5] = obj_db.dbParameter("@end_date", txt_EndDate.Text, "DateTime", "In");
            // The columns with no control on the form all receive Convert.DBNull.ToString(), which
            // is an empty string.
            spParams[6] = obj_db.dbParameter("@global_flag", Convert.DBNull.ToString(), "String", "In");
            spParams[7] = obj_db.dbParameter("@instruction_text", txt_defaultssefto.Text, "String", "In");
            spParams[8] = obj_db.dbParameter("@description", txt_Desc.Text, "String", "In");
            spParams[9] = obj_db.dbParameter("@working_copy_flag", Convert.DBNull.ToString(), "String", "In");
            spParams[10] = obj_db.dbParameter("@parent_template_id", Convert.DBNull.ToString(), "Int32", "In");
            // The checkbox maps to Y or N, and GetAll reads the same two letters back to set it.
            spParams[11] = obj_db.dbParameter("@contract_expert_enabled", chk_Enabled.Checked == true ? "Y" : "N", "String", "In");
            spParams[12] = obj_db.dbParameter("@template_model_id", Convert.DBNull.ToString(), "Int32", "In");
            // An empty layout selection is sent as 0 so that the Int32 parameter always receives
            // digits.
            spParams[13] = obj_db.dbParameter("@tmpl_numbering_scheme", hid_layouttemp.Value == "" ? "0" : hid_layouttemp.Value, "Int32", "In");
            spParams[14] = obj_db.dbParameter("@approval_wf_key", Convert.DBNull.ToString(), "String", "In");
            spParams[15] = obj_db.dbParameter("@print_template_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[16] = obj_db.dbParameter("@cz_export_wf_key", Convert.DBNull.ToString(), "String", "In");
            // The session id goes to last_update_login, while the user id fills both created_by
            // and last_updated_by.
            spParams[17] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            // Both creation_date and last_update_date are set to the current server time on insert
            // and update alike, written in the server culture's default format.
            spParams[18] = obj_db.dbParameter("@creation_date", DateTime.Now.ToString(), "DateTime", "In");
            spParams[19] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[20] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[21] = obj_db.dbParameter("@last_update_date", DateTime.Now.ToString(), "DateTime", "In");
            spParams[22] = obj_db.dbParameter("@org_id", ddl_OperatingUnit.SelectedValue, "Int32", "In");
            spParams[23] = obj_db.dbParameter("@orig_system_reference_code", Convert.DBNull.ToString(), "String", "In");
            spParams[24] = obj_db.dbParameter("@orig_system_reference_id1", Convert.DBNull.ToString(), "Int32", "In");
            spParams[25] = obj_db.dbParameter("@orig_system_reference_id2", Convert.DBNull.ToString(), "Int32", "In");
            spParams[26] = obj_db.dbParameter("@object_version_number", Convert.DBNull.ToString(), "Int32", "In");
            spParams[27] = obj_db.dbParameter("@hide_yn", Convert.DBNull.ToString(), "String", "In");
            spParams[28] = obj_db.dbParameter("@attribute_category", Convert.DBNull.ToString(), "String", "In");
            spParams[29] = obj_db.dbParameter("@attribute1", Convert.DBNull.ToString(), "String", "In");
            spParams[30] = obj_db.dbParameter("@attribute2", Convert.DBNull.ToString(), "String", "In");
            spParams[31] = obj_db.dbParameter("@attribute3", Convert.DBNull.ToString(), "String", "In");
            spParams[32] = obj_db.dbParameter("@attribute4", Convert.DBNull.ToString(), "String", "In");
            spParams[33] = obj_db.dbParameter("@attribute5", Convert.DBNull.ToString(), "String", "In");
            spParams[34] = obj_db.dbParameter("@attribute6", Convert.DBNull.ToString(), "String", "In");
            spParams[35] = obj_db.dbParameter("@attribute7", Convert.DBNull.ToString(), "String", "In");
            spParams[36] = obj_db.dbParameter("@attribute8", Convert.DBNull.ToString(), "String", "In");
            spParams[37] = obj_db.dbParameter("@attribute9", Convert.DBNull.ToString(), "String", "In");
            spParams[38] = obj_db.dbParameter("@attribute10", Convert.DBNull.ToString(), "String", "In");
            spParams[39] = obj_db.dbParameter("@attribute11", Convert.DBNull.ToString(), "String", "In");
            spParams[40] = obj_db.dbParameter("@attribute12", Convert.DBNull.ToString(), "String", "In");
            spParams[41] = obj_db.dbParameter("@attribute13", Convert.DBNull.ToString(), "String", "In");
            spParams[42] = obj_db.dbParameter("@attribute14", Convert.DBNull.ToString(), "String", "In");
            spParams[43] = obj_db.dbParameter("@attribute15", Convert.DBNull.ToString(), "String", "In");
            spParams[44] = obj_db.dbParameter("@xprt_request_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[45] = obj_db.dbParameter("@xprt_clause_mandatory_flag", chk_ClausesMand.Checked == true ? "Y" : "N", "String", "In");
            spParams[46] = obj_db.dbParameter("@xprt_scn_code", Convert.DBNull.ToString(), "String", "In");
            spParams[47] = obj_db.dbParameter("@language", hid_language.Value, "String", "In");
            // Same fallback as the layout field: an empty hidden value becomes 0.
            spParams[48] = obj_db.dbParameter("@translated_from_tmpl_id", hid_content_owner_id.Value == "" ? "0" : hid_content_owner_id.Value, "Int32", "In");
            spParams[49] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            // The output parameter is seeded with 0 and is filled by the procedure.
            spParams[50] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // Whatever the procedure returns through @POUT replaces hid_Templete. For example,
            // after an insert that returns 12, the field holds "12", and GetAll and the next save
            // both work with that id.
            hid_Templete.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_OKC_TERMS_TEMPLATES_ALL", spParams, 50);
        }
        /// <summary>
        /// Inserts or updates one template line. line_id is empty for a new line, doc_type is the
        /// selected dropdown value and def_temp is Y or N.
        /// </summary>
        private void DML_DTL(string dml_type, string line_id, string doc_type, string def_temp)
        {
            obj_db = new Database();
            spParams = new SqlParameter[9];
            // The parent key is taken from hid_Templete, so the line belongs to whichever template
            // the page currently holds.
            spParams[0] = obj_db.dbParameter("@TEMPLATE_ID", hid_Templete.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@TEMPLATE_LINE_ID", line_id, "Int32", "In");
            spParams[2] = obj_db.dbParameter("@DOCUMENT_TYPE", doc_type, "String", "In");
            spParams[3] = obj_db.dbParameter("@DEFAULT_TEMPLATE", def_temp, "String", "In");
            spParams[4] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParams[5] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[7] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[8] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // The output from slot 8 is written into hid_Templete, the same field DML uses for its
            // own output.
            hid_Templete.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_OKC_TERMS_TEMPLATES_LINES", spParams, 8);
        }

        /// <summary>
        /// Reloads the header fields from the first row the procedure returns for the current
        /// hid_Templete value.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            // The template being edited (hid_Templete) is passed; the form is filled from its row.
            spParams[0] = obj_db.dbParameter("@template_id", hid_Templete.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_OKC_TERMS_TEMPLATES_ALL", spParams);
            if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows.Count>0)
            {
                ddl_OperatingUnit.SelectedValue = ds.Tables[0].Rows[0]["org_id"].ToString();
                // hid_Templete is set again from the stored row, so later saves use the id as the
                // database holds it.
                hid_Templete.Value = ds.Tables[0].Rows[0]["template_id"].ToString();
                txt_Name.Text = ds.Tables[0].Rows[0]["template_name"].ToString();
                txt_Desc.Text = ds.Tables[0].Rows[0]["Description"].ToString();
                txt_Status.Text = ds.Tables[0].Rows[0]["status_code"].ToString();
                txt_StartDate.Text = ds.Tables[0].Rows[0]["start_date"].ToString();
                txt_EndDate.Text = ds.Tables[0].Rows[0]["end_date"].ToString();
                txt_defaultssefto.Text = ds.Tables[0].Rows[0]["instruction_text"].ToString();
                // Only an exact Y ticks the box. N, any other text or a database null (which
                // ToString turns into an empty string) leaves it unticked.
                if(ds.Tables[0].Rows[0]["contract_expert_enabled"].ToString()=="Y")
                {
                    chk_Enabled.Checked = true;
                }
                else
                {
                    chk_Enabled.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["xprt_clause_mandatory_flag"].ToString() == "Y")
                {
                    chk_ClausesMand.Checked = true;
                }
                else
                {
                    chk_ClausesMand.Checked = false;
                }

                // This restores the intent choice that DML sends as @intent.
                ddl_Rlevel.SelectedValue = ds.Tables[0].Rows[0]["intent"].ToString();
            }
        }
        /// <summary>
        /// Binds GridView1 to the lines of the current template and adds one blank row for entering
        /// a new line.
        /// </summary>
        private void GetAllLine()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[2];
            // A % is passed for the line id together with the template id, so that the procedure
            // returns the lines of that template rather than one line.
            spParams[0] = obj_db.dbParameter("@TEMPLATE_LINE_ID", "%", "String", "In");
            spParams[1] = obj_db.dbParameter("@TEMPLATE_ID", hid_Templete.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_OKC_TERMS_TEMPLATES_LINES", spParams);
            // The loop body runs exactly once, adding one empty row. Its hidden line id is blank,
            // so the gadd command on that row inserts. For example, a template with two stored
            // lines shows three rows.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView1.DataSource = ds.Tables[0];
            GridView1.DataBind();
        }
        protected void Bind_Bus_Group()
        {
            obj_db = new Database();
            string query = "Select B.BUSINESS_GROUP_ID,B.BUSINESS_GROUP_NAME From HR_BUSINESS_GROUP B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_OperatingUnit.DataSource = ds;
                ddl_OperatingUnit.DataTextField = "BUSINESS_GROUP_NAME";
                ddl_OperatingUnit.DataValueField = "BUSINESS_GROUP_ID";
                ddl_OperatingUnit.DataBind();
                // In both branches a --- Select --- entry with value 0 goes on top, so the list
                // always has at least that entry.
                ddl_OperatingUnit.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            else
            {
                ddl_OperatingUnit.DataSource = null;
                ddl_OperatingUnit.DataBind();
                ddl_OperatingUnit.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            // The fields are cleared here, and every other method assigns them again before use.
            obj_db = null;
            ds = null;

        }

        /// <summary>
        /// Saves the line in the clicked row and then rebuilds the grid.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The row is found through the clicked LinkButton's naming container, so the command
            // has to come from a LinkButton inside a grid row.
            int index = (((e.CommandSource as LinkButton).NamingContainer) as GridViewRow).RowIndex;
            HiddenField hid_tempid = (HiddenField)GridView1.Rows[index].FindControl("hid_templine");
            HiddenField hid_doc_type = (HiddenField)GridView1.Rows[index].FindControl("hid_doc_type");
            DropDownList ddl_doc_type = (DropDownList)GridView1.Rows[index].FindControl("ddl_doc_type");
            CheckBox chk_def = (CheckBox)GridView1.Rows[index].FindControl("chk_def");
            string p_id = hid_tempid.Value;
            string doctype =  ddl_doc_type.SelectedValue;
            // The default-template checkbox is stored as Y or N.
            string deftem = chk_def.Checked == true ? "Y" : "N";
            if (e.CommandName == "gadd")
            {
                // A blank hidden line id marks the appended entry row, so the line is inserted; a
                // filled id updates that stored line.
                if (p_id == "")
                {
                    DML_DTL("I", p_id, doctype, deftem);
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (p_id != "")
                {
                    DML_DTL("U", p_id, doctype, deftem);
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                // Rebinding fetches the saved line with its id and appends a fresh blank row.
                GetAllLine();
            }
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList DDList = (e.Row.FindControl("ddl_doc_type") as DropDownList);
                HiddenField hid_doc_type = (e.Row.FindControl("hid_doc_type") as HiddenField);
                // The RowType check skips header and footer rows. Each data row runs its own
                // lookup call to fill its dropdown.
                BindDocType(DDList);
                // A blank stored type, as on the appended entry row, leaves the placeholder
                // selected.
                if (hid_doc_type.Value!="")
                {
                    DDList.SelectedValue = hid_doc_type.Value;
                }
            }
        }
    }
}
