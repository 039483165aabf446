/*
 * Edits one record, keyed by hidSatId, that links a database table name to a description and a
 * date range. On first load it fills the table drop-down from sys.tables. When an id query value
 * is present, it decrypts it into hidSatId and loads that record into the controls. Saving sends
 * every field to SP_DML_SYS_ATR_TABLES as an insert when hidSatId is empty and an update
 * otherwise, then stores the procedure's output back in hidSatId. Errors are caught and written to
 * lblerrorMessage, and btnSave_Click checks that label to decide whether to report success.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;

namespace Theme
{
    public class FlexFieldSetup : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        protected Panel main_pnl;
        protected HtmlForm Form1;
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        /// <summary>
        /// Holds the decrypted record id across postbacks; an empty value means the form is
        /// creating a new record.
        /// </summary>
        protected HiddenField hidSatId;
        protected DropDownList ddl_tname;
        protected TextBox txtdesc;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox Txtfdate;
        protected TextBox Txttdate;
        protected Button btnSave;
        protected HtmlAnchor aCancel;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Binding runs before get_all so that the loaded table_name can be selected from
                // items already in the list.
                bind_tables();
                string CBACK = "Index.aspx";
                // The Cancel link navigates to Index.aspx on the client without posting back.
                aCancel.Attributes.Add("onclick", "return document.location.href='" + CBACK + "'");
                if (Request.QueryString["id"] != null)
                {
                    hidSatId.Value = Global.Decrypt(Request.QueryString["id"]);
                    get_all();
                }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            lblerrorMessage.Text = "";
            if (string.IsNullOrEmpty(hidSatId.Value))
            {
                dml("I");
                // dml reports failures only through lblerrorMessage, so the success message is
                // shown only when it stays empty.
                if (string.IsNullOrEmpty(lblerrorMessage.Text))
                {
                    divMessage.Visible = true;
                    lblMessage.Text = "The record has been successfully saved...";
                }
            }
            else if (hidSatId.Value != null)
            {
                dml("U");
                if (string.IsNullOrEmpty(lblerrorMessage.Text))
                {
                    divMessage.Visible = true;
                    lblMessage.Text = "The record has been successfully updated...";
                }
            }

        }
        private void bind_tables()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                string qry = "select name from sys.tables order by name";
                ds = obj_db.Local_GetDataSet(qry);
                // With no tables returned the list stays empty and the "---- Select ----" entry
                // with value "0" is not added.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_tname.DataValueField = "name";
                    ddl_tname.DataTextField = "name";
                    ddl_tname.DataSource = ds.Tables[0];
                    ddl_tname.DataBind();
                    ListItem li = new ListItem("---- Select ----", "0");
                    ddl_tname.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
            }
        }
        private void dml(string type)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[8];
                // On insert hidSatId is empty, which dbParameter turns into SQL NULL for this
                // Int32 parameter; empty date boxes likewise go as NULL.
                spParams[0] = obj_db.dbParameter("@SAT_ID", hidSatId.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@TABLE_NAME", ddl_tname.SelectedValue.ToString(), "String", "In");
                spParams[2] = obj_db.dbParameter("@DESCRIPTION", txtdesc.Text, "String", "In");
                spParams[3] = obj_db.dbParameter("@DATE_FROM", Txtfdate.Text, "DateTime", "In");
                spParams[4] = obj_db.dbParameter("@DML_TYPE", type, "String", "In");
                spParams[5] = obj_db.dbParameter("@DATE_TO", Txttdate.Text, "DateTime", "In");
                spParams[6] = obj_db.dbParameter("@ACTIVE", "", "String", "In");
                // Output parameter at index 7, matching the index read back on the next line; its
                // type "" maps to VarChar in GetDBType.
                spParams[7] = obj_db.dbParameter("@P_OUT", "0", "", "Out");
                // Keeping the returned value in hidSatId means a second click of Save on the same
                // page sends "U" instead of inserting again.
                hidSatId.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_ATR_TABLES", spParams, 7);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@sat_id", hidSatId.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_ATR_TABLES", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Assigning a value that is not in the drop-down throws, and the catch below
                    // then shows the message.
                    ddl_tname.SelectedValue = ds.Tables[0].Rows[0]["table_name"].ToString();
                    txtdesc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    Txtfdate.Text = ds.Tables[0].Rows[0]["date_from"].ToString();
                    Txttdate.Text = ds.Tables[0].Rows[0]["date_to"].ToString();
                }
                else
                {
                    Global.Reset_controls(main_pnl);
                }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
    }
}
