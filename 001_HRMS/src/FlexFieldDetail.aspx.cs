/*
 * Edits one flex-field column entry of a registered table. Page_Load decrypts the table entry id,
 * the column entry id and the table name from the query string into hidden fields, which keep them
 * across postbacks. bind_columns then lists that table's ATTRIBUTE columns, and get_all_dtl loads
 * the column entry into the form. Saving calls dml, which sends the form to
 * SP_DML_SYS_ATR_TABLES_COL and stores the returned value back in hidSatCId, the field
 * btnSave_Click uses to choose insert or update.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class FlexFieldDetail : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        /// <summary>
        /// Starts false on every request because the page object is created anew for each one; only
        /// dml's catch sets it.
        /// </summary>
        bool dml_failed;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Response.Redirect with one argument ends the response, so nothing below runs for
                // a missing session.
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // The id is still the encrypted query value here; it is URL-encoded for the link,
                // and the whole link is JavaScript-encoded so it fits inside the quoted onclick
                // string.
                string newStr = "FlexFieldSetup.aspx?id=" + HttpUtility.UrlEncode(Request.QueryString["id"]);
                aCancel.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(newStr) + "'");
                if (Request.QueryString["id"] != null)
                {
                    hidSatId.Value = Global.Decrypt(Request.QueryString["id"]);
                    hidSatCId.Value = Global.Decrypt(Request.QueryString["cid"]);
                    hid_tname.Value = Global.Decrypt(Request.QueryString["tid"]);
                    // Columns are bound first because get_all_dtl selects one of them by name.
                    bind_columns();
                    get_all_dtl();
                }

            }
        }
        
        private void bind_columns()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                // Lists the columns of the table named in hid_tname whose names contain ATTRIBUTE;
                // single quotes in the name are doubled so it stays one T-SQL string literal. For
                // a table with ATTRIBUTE1, ATTRIBUTE2 and NAME, the list holds the placeholder,
                // ATTRIBUTE1 and ATTRIBUTE2.
                string sql = "SELECT Name FROM SYS.columns WHERE object_id = OBJECT_ID('" + hid_tname.Value.ToString().Replace("'", "''") + "') and Name like '%ATTRIBUTE%'";
                ds = obj_db.Local_GetDataSet(sql);
                // With no matching columns the list stays empty, without even the placeholder.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_cname.DataValueField = "name";
                    ddl_cname.DataTextField = "name";
                    ddl_cname.DataSource = ds.Tables[0];
                    ddl_cname.DataBind();
                    ListItem x = new ListItem("---- Select ----", "");
                    ddl_cname.Items.Insert(0, x);
                }

            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Reads the column entry named by hidSatId and hidSatCId and copies its first row into the
        /// form; with no row it passes main_pnl to Global.Reset_controls.
        /// </summary>
        private void get_all_dtl()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[2];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@sat_id", hidSatId.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@satc_id", hidSatCId.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_ATR_TABLES_COL", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_cname.SelectedValue = ds.Tables[0].Rows[0]["col_name"].ToString();
                    txtPrompt.Text = ds.Tables[0].Rows[0]["prompt"].ToString();
                    txtLength.Text = ds.Tables[0].Rows[0]["length"].ToString();
                    txtdesc.Text = ds.Tables[0].Rows[0]["description"].ToString();
                    txtSequence.Text = ds.Tables[0].Rows[0]["seq_no"].ToString();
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
        private void dml(string type)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[11];
                spParams[0] = obj_db.dbParameter("@SAT_ID", hidSatId.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@SATC_ID", hidSatCId.Value, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@COL_NAME", ddl_cname.SelectedValue.ToString(), "String", "In");
                spParams[3] = obj_db.dbParameter("@PROMPT", txtPrompt.Text, "String", "In");
                spParams[4] = obj_db.dbParameter("@LENGTH", txtLength.Text, "String", "In");
                spParams[5] = obj_db.dbParameter("@SEQ_NO", txtSequence.Text, "String", "In");
                spParams[6] = obj_db.dbParameter("@DESCRIPTION", txtdesc.Text, "String", "In");
                spParams[7] = obj_db.dbParameter("@DATE_FROM", Txtfdate.Text, "DateTime", "In");
                spParams[8] = obj_db.dbParameter("@DML_TYPE", type, "String", "In");
                spParams[9] = obj_db.dbParameter("@DATE_TO", Txttdate.Text, "DateTime", "In");
                spParams[10] = obj_db.dbParameter("@POUT", "0", "", "Out");
                this.hidSatCId.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_ATR_TABLES_COL", spParams, 10);
            }
            catch (Exception ex)
            {
                dml_failed = true;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// An empty hidSatCId means a new column and a non-empty one means an existing one. The
        /// success message is hidden when dml caught an error and wrote it to lblerrorMessage.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.hidSatCId.Value))
            {
                dml("I");
                this.divMessage.Visible = !dml_failed;
                this.lblMessage.Text = "The record has been successfully saved...";
            }
            else if (this.hidSatCId.Value != null)
            {
                dml("U");
                this.divMessage.Visible = !dml_failed;
                this.lblMessage.Text = "The record has been successfully updated...";
            }
        }
    }
}
