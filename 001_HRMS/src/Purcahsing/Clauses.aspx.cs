/*
 * Edits one clause record. On first load it fills the type, section and operating-unit lists; if
 * the query string carries an id, it decrypts the id into the hidden field hid_Templete and loads
 * that record into the form. Saving sends every field to one stored procedure with DML type "I"
 * when hid_Templete is empty, or "U" otherwise. It writes the id the procedure returns back into
 * hid_Templete and reloads the form from the database. hid_Templete is the state that keeps insert
 * and update apart across postbacks. GenDmlScript builds parameter-assignment lines from a
 * procedure's catalog metadata.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using HRMS;
using System.Data.SqlClient;

namespace HRMS.Purcahsing
{
    public partial class Clauses : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by every helper below; each helper assigns new instances before using them, so no
        /// dataset or parameter array carries over from one helper to the next.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        System.Data.DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be present; if either is missing, the request is redirected
            // to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Lists are bound and the record is loaded only on the first request; on postbacks
            // view state keeps the controls, so the user's edits are not overwritten before the
            // save handler runs.
            if (!IsPostBack)
            {
                // The type and section lists are bound before GetAll so that its SelectedValue
                // assignments find matching items.
                BindType();
                BindSection();
                if (Request.QueryString["id"] != null)
                {
                    // The decrypted id stays in the hidden field across postbacks, and a non-empty
                    // value is what makes btn_save_Click choose update.
                    hid_Templete.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                   GetAll();
                }
                Bind_Bus_Group();
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Clauses_Index.aspx");
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hidden field means a new record. DML("I") overwrites hid_Templete with the
            // procedure's returned value, so GetAll reads back the row just inserted and a second
            // Save on the same page runs as an update.
            if (hid_Templete.Value == "")
            {
                DML("I");
                GetAll();
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_Templete.Value != "")
            {    
                // Updates the existing record, then reloads the form so it shows what was stored
                // rather than what was typed.
                DML("U");
                GetAll();
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
            
        }
        private void BindType()
        {
            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            // Asks SP_BIND_LOOKUP_DTL for lookup rows of type "CALUSE_TYPE"; the result must
            // expose columns named desc and id for the binding below.
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "CALUSE_TYPE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            // With no rows the list is left unbound and gets no placeholder item.
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.ddl_type.DataTextField = "desc";
                this.ddl_type.DataValueField = "id";
                this.ddl_type.DataSource = ds;
                this.ddl_type.DataBind();
                // The placeholder has an empty value, so an unchosen type reaches DML as "".
                ListItem lst = new ListItem("--- Select ---", "");
                this.ddl_type.Items.Insert(0, lst);
            }
        }
        private void BindSection()
        {
            obj_db = new Database();
            ds = new DataSet();
            // Section ids and names are aliased to id and desc so the binding matches the one used
            // for the type list.
            ds = obj_db.Local_GetDataSet("select po_section_id as id,po_section_name as [desc] from SLC_PO_SECTIONS");
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.ddl_sec.DataTextField = "desc";
                this.ddl_sec.DataValueField = "id";
                this.ddl_sec.DataSource = ds;
                this.ddl_sec.DataBind();
                ListItem lst = new ListItem("--- Select ---", "");
                this.ddl_sec.Items.Insert(0, lst);
            }
        }
        protected void btn_lov_Type_Click(object sender, EventArgs e)
        {

        }
        private void DML(string dml_type)
        {
            obj_db = new Database();
            // Builds 63 positional parameters for SP_DML_SLC_OKC_ARTICLE_VERSIONS. dml_type is "I"
            // for insert or "U" for update. The array size and the output index 61 passed at the
            // end must change together if parameters are added or reordered.
            spParam = new SqlParameter[63];
            // The same hidden field supplies the record key for an update; on insert it is still
            // empty when this runs.
            spParam[0] = obj_db.dbParameter("@article_version_id", hid_Templete.Value, "Int32", "In");
            // Columns the form does not edit are passed Convert.DBNull.ToString() for numeric and
            // date types, or "" for strings, and their conversion is left to dbParameter.
            spParam[1] = obj_db.dbParameter("@object_version_number", Convert.DBNull.ToString(), "Int32", "In");
            spParam[2] = obj_db.dbParameter("@article_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[3] = obj_db.dbParameter("@article_version_number", txt_ver.Text, "Int32", "In");
            spParam[4] = obj_db.dbParameter("@article_text", txt_text.Text, "String", "In");
            // Checkboxes map to "Y"/"N", the same flags GetAll compares against "Y" when reading
            // the record back.
            spParam[5] = obj_db.dbParameter("@provision_yn", chk_Provision.Checked == true ? "Y" : "N", "String", "In");
            spParam[6] = obj_db.dbParameter("@insert_by_reference", chk_Allowinclude.Checked == true ? "Y" : "N", "String", "In");
            spParam[7] = obj_db.dbParameter("@lock_text", chk_Protecttext.Checked == true ? "Y" : "N", "String", "In");
            spParam[8] = obj_db.dbParameter("@global_yn", "", "String", "In");
            spParam[9] = obj_db.dbParameter("@article_language", "", "String", "In");
            spParam[10] = obj_db.dbParameter("@article_status", txt_Status.Text, "String", "In");
            spParam[11] = obj_db.dbParameter("@sav_release", "", "String", "In");
            // Dates are sent as raw text typed with "DateTime"; the text is whatever GetAll
            // displayed or the user entered.
            spParam[12] = obj_db.dbParameter("@start_date", txt_StartDate.Text, "DateTime", "In");
            spParam[13] = obj_db.dbParameter("@end_date", txt_EndDate.Text, "DateTime", "In");
            spParam[14] = obj_db.dbParameter("@adoption_type", txt_AdoptionType.Text, "String", "In");
            spParam[15] = obj_db.dbParameter("@std_article_version_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[16] = obj_db.dbParameter("@display_name", txt_DisplayName.Text, "String", "In");
            spParam[17] = obj_db.dbParameter("@translated_yn", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@article_description",txt_desct.Text, "String", "In");
            spParam[19] = obj_db.dbParameter("@date_approved", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[20] = obj_db.dbParameter("@default_section", ddl_sec.SelectedValue, "String", "In");
            spParam[21] = obj_db.dbParameter("@reference_source", txt_Refsource.Text, "String", "In");
            spParam[22] = obj_db.dbParameter("@reference_text", txt_Referencetext.Text, "String", "In");
            spParam[23] = obj_db.dbParameter("@orig_system_reference_code", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@orig_system_reference_id1", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@orig_system_reference_id2", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@additional_instructions", txt_instruction.Text, "String", "In");
            spParam[27] = obj_db.dbParameter("@variation_description", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@created_by", Convert.DBNull.ToString(), "Int32", "In");
            spParam[29] = obj_db.dbParameter("@creation_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[30] = obj_db.dbParameter("@last_update_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[31] = obj_db.dbParameter("@last_updated_by", Convert.DBNull.ToString(), "Int32", "In");
            spParam[32] = obj_db.dbParameter("@last_update_login", Convert.DBNull.ToString(), "Int32", "In");
            spParam[33] = obj_db.dbParameter("@program_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[34] = obj_db.dbParameter("@program_application_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[35] = obj_db.dbParameter("@program_login_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[36] = obj_db.dbParameter("@request_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[37] = obj_db.dbParameter("@attribute_category", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@attribute1", "", "String", "In");
            spParam[39] = obj_db.dbParameter("@attribute2", "", "String", "In");
            spParam[40] = obj_db.dbParameter("@attribute3", "", "String", "In");
            spParam[41] = obj_db.dbParameter("@attribute4", "", "String", "In");
            spParam[42] = obj_db.dbParameter("@attribute5", "", "String", "In");
            spParam[43] = obj_db.dbParameter("@attribute6", "", "String", "In");
            spParam[44] = obj_db.dbParameter("@attribute7", "", "String", "In");
            spParam[45] = obj_db.dbParameter("@attribute8", "", "String", "In");
            spParam[46] = obj_db.dbParameter("@attribute9", "", "String", "In");
            spParam[47] = obj_db.dbParameter("@attribute10", "", "String", "In");
            spParam[48] = obj_db.dbParameter("@attribute11", "", "String", "In");
            spParam[49] = obj_db.dbParameter("@attribute12", "", "String", "In");
            spParam[50] = obj_db.dbParameter("@attribute13", "", "String", "In");
            spParam[51] = obj_db.dbParameter("@attribute14", "", "String", "In");
            spParam[52] = obj_db.dbParameter("@attribute15", "", "String", "In");
            spParam[53] = obj_db.dbParameter("@date_published", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[54] = obj_db.dbParameter("@edited_in_word", "", "String", "In");
            spParam[55] = obj_db.dbParameter("@article_text_in_word", "", "String", "In");
            // Comes from the operating-unit list, whose placeholder value is "0".
            spParam[56] = obj_db.dbParameter("@org_id", ddl_OperatingUnit.SelectedValue, "Int32", "In");
            spParam[57] = obj_db.dbParameter("@article_title", txt_ClauseTitle.Text, "String", "In");
            spParam[58] = obj_db.dbParameter("@article_intent", ddl_Rlevel.SelectedValue, "String", "In");
            spParam[59] = obj_db.dbParameter("@article_type", ddl_type.SelectedValue, "String", "In");
            spParam[60] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            // Output parameter at index 61; its value is what ExecuteSP_GetReturnStringVal is told
            // to return.
            spParam[61] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParam[62] = obj_db.dbParameter("@ARTICLE_NUMBER", txt_num.Text, "String", "In");
            // The returned string replaces hid_Templete, which is how an insert hands its new key
            // to the GetAll call that follows.
            hid_Templete.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_OKC_ARTICLE_VERSIONS", spParam, 61);
        }
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            // The key is sent as a String; the index page passes "%" to the same procedure to get
            // every row.
            spParam[0] = obj_db.dbParameter("@article_version_id", hid_Templete.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_Getall_SLC_OKC_ARTICLE_VERSIONS", spParam);
            // Only the first row is copied into the controls; when no row comes back, the form
            // keeps its current values.
            if ((ds.Tables[0].Rows.Count > 0) && (ds.Tables[0].Rows.Count > 0))
            {
                ddl_OperatingUnit.SelectedValue = ds.Tables[0].Rows[0]["org_id"].ToString();
                // hid_Templete is refreshed from the row, keeping the key in step with what is
                // shown.
                hid_Templete.Value = ds.Tables[0].Rows[0]["article_version_id"].ToString();
                txt_DisplayName.Text = ds.Tables[0].Rows[0]["display_name"].ToString();
                txt_desct.Text = ds.Tables[0].Rows[0]["article_description"].ToString();
                txt_Status.Text = ds.Tables[0].Rows[0]["article_status"].ToString();
                txt_num.Text = ds.Tables[0].Rows[0]["article_number"].ToString();
                txt_StartDate.Text = ds.Tables[0].Rows[0]["start_date"].ToString();
                txt_EndDate.Text = ds.Tables[0].Rows[0]["end_date"].ToString();
                txt_ClauseTitle.Text = ds.Tables[0].Rows[0]["article_title"].ToString();
                ddl_type.SelectedValue= ds.Tables[0].Rows[0]["article_type"].ToString();
                ddl_sec.SelectedValue = ds.Tables[0].Rows[0]["default_section"].ToString();
                txt_ver.Text = ds.Tables[0].Rows[0]["article_version_number"].ToString();
                txt_AdoptionType.Text = ds.Tables[0].Rows[0]["adoption_type"].ToString();
                txt_text.Text = ds.Tables[0].Rows[0]["article_text"].ToString();
                txt_instruction.Text = ds.Tables[0].Rows[0]["additional_instructions"].ToString();
                txt_Refsource.Text = ds.Tables[0].Rows[0]["REFERENCE_SOURCE"].ToString();
                txt_Referencetext.Text = ds.Tables[0].Rows[0]["reference_text"].ToString();
                // Only the exact text "Y" checks a box; any other value, including an empty or
                // null column, leaves it unchecked.
                chk_Allowinclude.Checked= (ds.Tables[0].Rows[0]["insert_by_reference"].ToString()== "Y") ? true : false;
                
                if (ds.Tables[0].Rows[0]["provision_yn"].ToString() == "Y")
                {
                    chk_Provision.Checked = true;
                }
                else
                {
                    chk_Provision.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["lock_text"].ToString() == "Y")
                {
                    chk_Protecttext.Checked = true;
                }
                else
                {
                    chk_Protecttext.Checked = false;
                }
                // The intent column feeds ddl_Rlevel, which DML sends back as @article_intent.
                ddl_Rlevel.SelectedValue = ds.Tables[0].Rows[0]["intent"].ToString();

            }
        }
        /// <summary>
        /// Fills the operating-unit list from HR_BUSINESS_GROUP. The "--- Select ---" item with
        /// value "0" is inserted in both branches, so the list always has a default entry even when
        /// the table is empty.
        /// </summary>
        protected void Bind_Bus_Group()
        {
            obj_db = new Database();
            string sqlStmt;
            sqlStmt = "Select B.BUSINESS_GROUP_ID,B.BUSINESS_GROUP_NAME From HR_BUSINESS_GROUP B";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(sqlStmt);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_OperatingUnit.DataTextField = "BUSINESS_GROUP_NAME";
                ddl_OperatingUnit.DataValueField = "BUSINESS_GROUP_ID";
                ddl_OperatingUnit.DataSource = ds;
                ddl_OperatingUnit.DataBind();
                ddl_OperatingUnit.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--- Select ---", "0"));
            }
            else
            {
                ddl_OperatingUnit.DataSource = null;
                ddl_OperatingUnit.DataBind();
                ddl_OperatingUnit.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--- Select ---", "0"));
            }

            // The shared fields are cleared after the list is bound.
            obj_db = null;
            ds = null;
        }

        /// <summary>
        /// Reads each parameter name and SQL type of SP_DML_SLC_OKC_BUS_VARIABLES_B by joining
        /// sys.parameters, sys.procedures and sys.types. It turns each row into a C# assignment
        /// line in the same shape as those in DML and collects the lines into a one-column table.
        /// </summary>
        public void GenDmlScript()
        {
            List<string> list = new List<string>();
            DataTable listTable = new DataTable();
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select sys.parameters.name as param,sys.types.name as type from sys.parameters  inner join sys.procedures on parameters.object_id = procedures.object_id inner join sys.types on parameters.system_type_id = types.system_type_id AND parameters.user_type_id = types.user_type_id where procedures.name = 'SP_DML_SLC_OKC_BUS_VARIABLES_B'");
            if(ds.Tables[0].Rows.Count>0)
            {
                // The loop index becomes the array position in each generated line, so positions
                // follow the row order of the query result.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string colName = ds.Tables[0].Rows[i]["param"].ToString();
                    string dataType = ds.Tables[0].Rows[i]["type"].ToString();

                    // Maps SQL type names to the dbParameter type strings: varchar to String,
                    // numeric to Int32 and datetime to DateTime. Any other name, such as int or
                    // nvarchar, is written into the line unchanged.
                    if (dataType == "varchar")
                    {
                        dataType = "String";
                    }
                    else if (dataType == "numeric")
                    {
                        dataType = "Int32";
                    }
                    else if (dataType == "datetime")
                    {
                        dataType = "DateTime";
                    }

                    // Int32 and DateTime parameters get Convert.DBNull.ToString() as the value,
                    // and all others get "". Example: row 0 with param "@x" and type numeric
                    // yields spParam[0] =
                    // obj_db.dbParameter("@x",Convert.DBNull.ToString(),"Int32","In");
                    if(dataType == "Int32" || dataType == "DateTime")
                    {
                        list.Add("spParam[" + i + "] = obj_db.dbParameter(\"" + colName + "\",Convert.DBNull.ToString(),\"" + dataType + "\",\"In\");");
                    }
                    else
                    {
                        list.Add("spParam[" + i + "] = obj_db.dbParameter(\"" + colName + "\",\"\",\"" + dataType + "\",\"In\");");
                    }                    
                }

                // Each generated line becomes one row in column1 of listTable.
                listTable = new DataTable();
                listTable.Columns.Add("column1", typeof(string));

                foreach (string contentMember in list)
                {
                    DataRow dr = listTable.NewRow();
                    dr["column1"] = contentMember;
                    listTable.Rows.Add(dr);
                }
            }
        }
       
    }
}
