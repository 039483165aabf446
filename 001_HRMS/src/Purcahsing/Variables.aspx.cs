/*
 * Maintains one contract business variable. On first load, Page_Load fills the value-set list and,
 * if the query string carries an encrypted id, decrypts it into hid_VeriableID and loads the
 * record through GetAll. Saving requires a name. It sends an insert or update through DML, stores
 * the id the procedure returns in hid_VeriableID, and reloads the form from the database with
 * GetAll, so later saves update the same record. GenDmlScript separately reads a stored
 * procedure's parameter list from the SQL Server catalog views and turns each parameter into a C#
 * line in the same style DML uses.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;

using System.Collections.Generic;

namespace HRMS.Purcahsing
{
    public partial class Variables : System.Web.UI.Page
    {
        /// <summary>
        /// Fields shared by the helpers; each helper reassigns them before use.
        /// </summary>
        Database obj_db; SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");

            }

            if (!IsPostBack)
            {
                // The value-set list is bound before GetAll, so ddl_value_set already holds its
                // items when GetAll sets SelectedValue; assigning a value that is not among the
                // items makes the list throw.
                BindValueSet();

                if (Request.QueryString["id"] != null)
                {
                    hid_VeriableID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }

            }

        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Variable_Index.aspx");
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hidden id selects insert and any other value selects update; both paths
            // require txt_Name to be filled.
            if (hid_VeriableID.Value == "")
            {
                if (txt_Name.Text != "")
                {
                    DML("I");
                    // GetAll runs with the id DML just returned, so the form shows what was
                    // stored.
                    GetAll();
                    diverrmessage.Visible = false; divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Contract Templetes is required...!";
                }
            }
            else if (hid_VeriableID.Value != "")
            {

                if (txt_Name.Text != "")
                {
                    DML("U");
                    GetAll();
                    diverrmessage.Visible = false; divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;

                }
                else
                {
                    // Here the error panel diverrmessage is shown, while the insert branch above
                    // shows divmessage for the same kind of check.
                    diverrmessage.Visible = true;
                    lbl_msg.Text = "Contract Clauses is required...!";
                }

            }
        }
        void DML(string dml_type)
        {
            obj_db = new Database();
            // 45 slots, with @POUT last at index 44, the index handed to the execute call.
            spParam = new SqlParameter[45];

            spParam[0] = obj_db.dbParameter("@variable_code", txt_VariableCode.Text, "String", "In");
            spParam[1] = obj_db.dbParameter("@object_version_number", "", "Int32", "In");
            spParam[2] = obj_db.dbParameter("@variable_type", "", "String", "In");
            // The external-party check box is sent as "Y" or "N"; GetAll maps it back by testing
            // for "Y".
            spParam[3] = obj_db.dbParameter("@external_yn", chk_Externalparty.Checked == true ? "Y" : "N", "String", "In");
            spParam[4] = obj_db.dbParameter("@variable_intent", ddl_Rlevel.SelectedValue, "String", "In");
            spParam[5] = obj_db.dbParameter("@contract_expert_yn", "", "String", "In");
            spParam[6] = obj_db.dbParameter("@disabled_yn","", "String", "In");
            spParam[7] = obj_db.dbParameter("@variable_datatype","","String","In");
            spParam[8] = obj_db.dbParameter("@application_id", "", "Int32","In");
            // The selected value-set id is sent as Int32; the placeholder item added in
            // BindValueSet has an empty value.
            spParam[9] = obj_db.dbParameter("@value_set_id", ddl_value_set.SelectedValue, "Int32", "In");
            spParam[10] = obj_db.dbParameter("@variable_default_value","", "String", "In");
            spParam[11] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(),  "Int32", "In");
            // Both creation and update dates are stamped with the web server's current time as
            // text, on updates as well as inserts.
            spParam[12] = obj_db.dbParameter("@creation_date", DateTime.Now.ToString(), "DateTime", "In");
            spParam[13] = obj_db.dbParameter("@last_update_date", DateTime.Now.ToString(), "DateTime", "In");
            spParam[14] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[15] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParam[16] = obj_db.dbParameter("@attribute_category","", "String", "In");
            spParam[17] = obj_db.dbParameter("@attribute1", "", "String", "In");
            spParam[18] = obj_db.dbParameter("@attribute2","", "String", "In");
            spParam[19] = obj_db.dbParameter("@attribute3", "", "String", "In");
            spParam[20] = obj_db.dbParameter("@attribute4", "", "String", "In");
            spParam[21] = obj_db.dbParameter("@attribute5", "", "String", "In");
            spParam[22] = obj_db.dbParameter("@attribute6", "", "String", "In");
            spParam[23] = obj_db.dbParameter("@attribute7", "", "String", "In");
            spParam[24] = obj_db.dbParameter("@attribute8", "", "String", "In");
            spParam[25] = obj_db.dbParameter("@attribute9", "", "String", "In");
            spParam[26] = obj_db.dbParameter("@attribute10","", "String", "In");
            spParam[27] = obj_db.dbParameter("@attribute11", "", "String", "In");
            spParam[28] = obj_db.dbParameter("@attribute12","", "String", "In");
            spParam[29] = obj_db.dbParameter("@attribute13", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@attribute14","", "String", "In");
            spParam[31] = obj_db.dbParameter("@attribute15", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@xprt_value_set_name", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@date_published", "", "DateTime", "In");
            spParam[34] = obj_db.dbParameter("@orig_system_reference_code", "", "String", "In");
            spParam[35] = obj_db.dbParameter("@orig_system_reference_id1", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@orig_system_reference_id2", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@line_level_flag", "", "String", "In");
            spParam[38] = obj_db.dbParameter("@procedure_name", txt_ProceduresName.Text, "String", "In");
            spParam[39] = obj_db.dbParameter("@variable_source", ddl_Source.SelectedValue, "String", "In");
            // On an insert the hidden id is still empty here; the procedure's output replaces it
            // below.
            spParam[40] = obj_db.dbParameter("@Variable_id", hid_VeriableID.Value, "Int32", "In");
            spParam[41] = obj_db.dbParameter("@variable_name", txt_Name.Text, "String", "In");
            spParam[42] = obj_db.dbParameter("@description", txt_desc.Text, "String", "In");
            spParam[43] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[44] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

            // The string returned for @POUT at index 44 becomes hid_VeriableID.
            hid_VeriableID.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_OKC_BUS_VARIABLES_B", spParam, 44);
        }
        /// <summary>
        /// Loads the variable whose id is in hid_VeriableID and copies the first row into the
        /// controls; when no row comes back, nothing changes.
        /// </summary>
        void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@Variable_id", hid_VeriableID.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("sp_Getall_VALVIVEL_OKC_BUS_VARIABLES_B", spParam);
            
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The id is rewritten from the returned row itself.
                    hid_VeriableID.Value = ds.Tables[0].Rows[0]["Variable_id"].ToString();
                    txt_Name.Text = ds.Tables[0].Rows[0]["variable_name"].ToString();
                    txt_desc.Text = ds.Tables[0].Rows[0]["Description"].ToString();
                    // Assigning SelectedValue needs a matching list item. ddl_value_set gets its
                    // items from BindValueSet, and ddl_Source and ddl_Rlevel must already contain
                    // the stored values too.
                    ddl_value_set.SelectedValue = ds.Tables[0].Rows[0]["value_set_id"].ToString();
                    txt_ProceduresName.Text = ds.Tables[0].Rows[0]["procedure_name"].ToString();

                    txt_VariableCode.Text = ds.Tables[0].Rows[0]["variable_code"].ToString();
                    ddl_Source.SelectedValue = ds.Tables[0].Rows[0]["variable_source"].ToString();
                    // Only the exact text "Y" checks the box; anything else, including an empty or
                    // null column, clears it.
                    if (ds.Tables[0].Rows[0]["external_yn"].ToString() == "Y")
                    {
                        chk_Externalparty.Checked = true;
                    }
                    else
                    {
                        chk_Externalparty.Checked = false;
                    }
                    ddl_Rlevel.SelectedValue = ds.Tables[0].Rows[0]["variable_intent"].ToString();
                    
                }


            }
        }

        /// <summary>
        /// Fills ddl_value_set from FND_FLEX_VALUE_SETS, showing each set's name and using its id
        /// as the item value.
        /// </summary>
        void BindValueSet()
        {
            obj_db = new Database();
            ds = new DataSet();

            ds = obj_db.Local_GetDataSet("select FLEX_VALUE_SET_ID as id, FLEX_VALUE_SET_NAME as [desc] from FND_FLEX_VALUE_SETS");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_value_set.DataTextField = "desc";
                ddl_value_set.DataValueField = "id";
                ddl_value_set.DataSource = ds;
                ddl_value_set.DataBind();
                // The placeholder is inserted at index 0 after binding, so DataBind does not
                // remove it; when the query returns no rows, the list is not bound and gets no
                // placeholder.
                System.Web.UI.WebControls.ListItem lstitem = new System.Web.UI.WebControls.ListItem("--- Select ---", "");
                ddl_value_set.Items.Insert(0, lstitem);
            }
        }

        /// <summary>
        /// Builds C# parameter lines for SP_DML_VALVIVEL_OKC_ARTICLE_VERSIONS from the catalog
        /// views. Each result row gives one parameter's name and its SQL type name, with the type
        /// matched on both its system and user type id.
        /// </summary>
        public void GenDmlScript()
        {
            List<string> script = new List<string>();
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select sys.parameters.name as param,sys.types.name as type from sys.parameters  inner join sys.procedures on parameters.object_id = procedures.object_id inner join sys.types on parameters.system_type_id = types.system_type_id AND parameters.user_type_id = types.user_type_id where procedures.name = 'SP_DML_VALVIVEL_OKC_ARTICLE_VERSIONS'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string param = ds.Tables[0].Rows[i]["param"].ToString(); string type=ds.Tables[0].Rows[i]["type"].ToString();
                    // Only varchar, numeric and datetime are mapped; any other type name, such as
                    // nvarchar or int, is kept as written in the generated line.
                    if(type=="varchar"){
                        type = "String";
                    }else if(type=="numeric"){
                        type = "Int32";
                    }else if(type=="datetime"){
                        type = "DateTime";
                    }
                    // Int32 and DateTime lines use Convert.DBNull.ToString(), which yields an
                    // empty string, while the others use a literal empty string. For example, a
                    // numeric parameter @x in result row 2 becomes spParam[2] =
                    // obj_db.dbParameter("@x",Convert.DBNull.ToString(),"Int32","In"); and every
                    // line is written as an "In" parameter.
                    if (type == "Int32" || type == "DateTime")
                    {
                        // The slot number in each generated line is the parameter's position in
                        // the query result.
                        script.Add("spParam[" + i.ToString() + "] = obj_db.dbParameter(\"" + param + "\",Convert.DBNull.ToString(),\"" + type + "\",\"In\");");
                    }
                    else
                    {
                        script.Add("spParam[" + i.ToString() + "] = obj_db.dbParameter(\"" + param + "\",\"\",\"" + type + "\",\"In\");");
                    }
                    
                }
                    // The generated lines are copied, one per row, into the single string column
                    // of dx.
                    DataTable dx = new DataTable();
                    dx.Columns.Add("column1", typeof(string));
                    foreach (string str in script)
                    {
                        DataRow row = dx.NewRow();
                        row["column1"] = str;

                        dx.Rows.Add(row);

                    }

                 
            }


        }
    }
}
