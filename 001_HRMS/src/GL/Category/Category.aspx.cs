/*
 * Keeps GL journal categories in an editable grid whose last row is always blank for adding.
 * GetAll loads the categories, appends an empty row and binds the grid. The "gadd" row command
 * reads that row's template controls and calls DML. It inserts when the row's hidden id is empty
 * and updates otherwise, then rebinds. DML passes the session user id as creator and updater, and
 * the session id as update login.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.GL.Category
{
    public partial class Category : System.Web.UI.Page
    {
        Database obj_db;
        System.Data.DataSet ds;
        System.Data.SqlClient.SqlParameter[] spParam;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
                // The return keeps the rest of Page_Load from being reached after the redirect.
                return;
            }
            if(!IsPostBack)
            {
                GetAll();
            }
        }

        void GetAll()
        {
            obj_db = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            ds  = new System.Data.DataSet();
            spParam[0] =obj_db.dbParameter("@JE_CATEGORY_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_GL_JE_CATEGORIES", spParam);
            // NewRow gives a row whose fields are all null. It is added after the fetched rows, so
            // the grid renders at least one row even when the procedure returns none.
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
           
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }

        /// <summary>
        /// Every call builds all 20 parameters; only the id, names, key, description, audit ids and
        /// mode vary between insert and update.
        /// </summary>
        void DML(string dml_type,string id,string category,string cat_key,string desc)
        {

            obj_db = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[20];

            // The same id field serves both modes: empty for an insert, the existing category id
            // for an update.
            spParam[0] = obj_db.dbParameter("@JE_CATEGORY_ID", id,        "Int32",  "In");
            spParam[1] = obj_db.dbParameter("@JE_CATEGORY_NAME", category, "String", "In");
            // The single category text fills both @JE_CATEGORY_NAME and @USER_JE_CATEGORY_NAME.
            spParam[2] = obj_db.dbParameter("@USER_JE_CATEGORY_NAME", category, "String", "In");
            // Page_Load redirects any request that lacks either session value, so by the time a
            // row command runs these values are present. The fallback to an empty string only
            // guards the conversion.
            spParam[3] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"]?.ToString() ?? "", "Int32", "In");
            spParam[4] = obj_db.dbParameter("@CREATED_BY", Session["u_id"]?.ToString() ?? "", "Int32", "In");
            spParam[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"]?.ToString() ?? "", "Int32", "In");
            spParam[6] = obj_db.dbParameter("@DESCRIPTION", desc, "String", "In");
            spParam[7] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParam[8] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParam[9] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParam[10] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParam[11] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParam[12] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@REVERSAL_OPTION_CODE", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@LANGUAGE", "", "String", "In");
            spParam[15] = obj_db.dbParameter("@SOURCE_LANG", "", "String", "In");
            spParam[16] = obj_db.dbParameter("@CONSOLIDATION_FLAG", "", "Int32", "In");
            spParam[17] = obj_db.dbParameter("@JE_CATEGORY_KEY", cat_key, "String", "In");
            spParam[18] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[19] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

            // Index 19 is the @POUT output. Its value is assigned only to the local parameter, so
            // nothing reaches the caller.
            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_JE_CATEGORIES", spParam, 19);

        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "gadd")
            {
                // FindControl needs the template controls to carry exactly these IDs. A missing
                // one yields null, and the property access below throws.
                GridViewRow gvRow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                HiddenField hid_cat = (HiddenField)gvRow.FindControl("hid_cat");
                TextBox txt_cat     = (TextBox)gvRow.FindControl("txt_cat");        
                TextBox txt_cat_key = (TextBox)gvRow.FindControl("txt_cat_key");    
                TextBox txt_desc    = (TextBox)gvRow.FindControl("txt_desc");       

                // An empty hidden id marks the blank row, so saving that row inserts, while any
                // filled id updates that category. The two conditions are complements, so exactly
                // one branch runs.
                if (hid_cat.Value == "")
                {
                    DML("I",hid_cat.Value,txt_cat.Text, txt_cat_key.Text,txt_desc.Text);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_cat.Value != "")
                {
                    DML("U", hid_cat.Value, txt_cat.Text, txt_cat_key.Text, txt_desc.Text);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                // Rebinding after either branch refreshes the list and restores a blank row for
                // the next entry.
                GetAll();
            }
        }
    }
}
