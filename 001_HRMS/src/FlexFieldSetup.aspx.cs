/*
 * Edits one registered table entry for flex fields and lists its column entries. Page_Load fills
 * ddl_tname with the database's tables and, when an encrypted id is given, loads the entry with
 * get_all and its columns with get_all_dtl. hidSatId holds the entry id across postbacks:
 * btnSave_Click inserts when it is empty and updates otherwise, and dml replaces it with the value
 * the procedure returns before reloading both parts. Grid buttons open FlexFieldDetail for one
 * column or delete it.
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
    public partial class FlexFieldSetup : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        /// <summary>
        /// False at the start of each request, since the page object is new each time; only dml's
        /// catch sets it, and btnSave_Click reads it to hold back the success text.
        /// </summary>
        bool dml_failed;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // Tables are bound before get_all so it can select the stored table_name among
                // them.
                bind_tables();
                string newStr = "Index.aspx";
                aCancel.Attributes.Add("onclick", "return document.location.href='" + @newStr + "'");
                if (Request.QueryString["id"] != null)
                {
                    hidSatId.Value = Global.Decrypt(Request.QueryString["id"]);
                    get_all();
                    get_all_dtl();
                }

            }
        }
        /// <summary>
        /// An empty hidSatId means insert and anything else means update. The success text is set
        /// only when dml caught no error.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.hidSatId.Value))
            {
                dml("I");
                if (!dml_failed)
                {
                    this.divMessage.Visible = true;
                    this.lblMessage.Text = "The record has been successfully saved...";
                }
            }
            else if (this.hidSatId.Value != null)
            {
                dml("U");
                if (!dml_failed)
                {
                    this.divMessage.Visible = true;
                    this.lblMessage.Text = "The record has been successfully updated...";
                }
            }
        }

        /// <summary>
        /// Lists every table from sys.tables, sorted by name, under a placeholder with an empty
        /// value; with no tables the list stays empty.
        /// </summary>
        private void bind_tables()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                string sql = "select name from sys.tables order by name";
                ds = obj_db.Local_GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_tname.DataValueField = "name";
                    ddl_tname.DataTextField = "name";
                    ddl_tname.DataSource = ds.Tables[0];
                    ddl_tname.DataBind();
                    ListItem x = new ListItem("---- Select ----", "");
                    ddl_tname.Items.Insert(0, x);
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
                spParams = new SqlParameter[7];
                spParams[0] = obj_db.dbParameter("@SAT_ID", hidSatId.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@TABLE_NAME", ddl_tname.SelectedValue.ToString(), "String", "In");
                spParams[2] = obj_db.dbParameter("@DESCRIPTION", txtdesc.Text, "String", "In");
                spParams[3] = obj_db.dbParameter("@DATE_FROM", Txtfdate.Text, "DateTime", "In");
                spParams[4] = obj_db.dbParameter("@DML_TYPE", type, "String", "In");
                spParams[5] = obj_db.dbParameter("@DATE_TO", Txttdate.Text, "DateTime", "In");
                spParams[6] = obj_db.dbParameter("@POUT", "0", "", "Out");
                this.hidSatId.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_ATR_TABLES", spParams, 6);

                // Reloading uses the id the procedure just returned, so a new entry's grid and
                // aNew link appear without leaving the page.
                get_all();
                get_all_dtl();
            }
            catch (Exception ex)
            {
                dml_failed = true;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Loads the entry for hidSatId and copies the first row into the form; with no row it
        /// hands main_pnl to Global.Reset_controls.
        /// </summary>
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
                    ddl_tname.SelectedValue = ds.Tables[0].Rows[0]["table_name"].ToString();
                    txtdesc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    Txtfdate.Text = ds.Tables[0].Rows[0]["date_from"].ToString();
                    Txttdate.Text = ds.Tables[0].Rows[0]["date_to"].ToString();
                    // The detail link carries the entry id and table name but no cid, the
                    // parameter FlexFieldDetail reads to pick an existing column.
                    string newStr = "FlexFieldDetail.aspx?id=" + Global.Encrypt(hidSatId.Value)+ "&tid=" + Global.Encrypt(ddl_tname.SelectedValue.ToString());
                    aNew.Attributes.Add("onclick", "return document.location.href='" + @newStr + "'");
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
        /// <summary>
        /// The '%' column id asks for every column entry of this table. When none return, dtl_div
        /// is hidden and the grid is not rebound.
        /// </summary>
        private void get_all_dtl()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[2];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@sat_id", hidSatId.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@satc_id", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_ATR_TABLES_COL", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd_ff_dtl.DataSource = ds.Tables[0];
                    grd_ff_dtl.DataBind();
                    this.dtl_div.Visible = true;
                }
                else
                {
                    this.dtl_div.Visible = false;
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
        /// <summary>
        /// The LinkButton's NamingContainer is its grid row, and the first cell of that row holds
        /// the column entry id.
        /// </summary>
        protected void grd_ff_dtl_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            LinkButton lnkbuttonPCSContent = (LinkButton)e.CommandSource;
            int RowIndex;
            RowIndex = ((GridViewRow)lnkbuttonPCSContent.NamingContainer).RowIndex;
            string id = grd_ff_dtl.Rows[RowIndex].Cells[0].Text;

            if (e.CommandName == "gEdit")
            {
                // The edit link repeats the table name from ddl_tname as tid, which
                // FlexFieldDetail needs to list the table's ATTRIBUTE columns.
                Response.Redirect("~/SYS/Flex Field Setup/FlexFieldDetail.aspx?id=" + Global.Encrypt(hidSatId.Value.ToString()) + "&cid=" + Global.Encrypt(id)+ "&tid=" + Global.Encrypt(ddl_tname.SelectedValue.ToString()));
            }
            else if (e.CommandName == "gDelete")
            {
                // Delete needs only the entry id, the column id and the D flag; the other
                // parameters get empty strings or 0 to match the list dml sends. The output
                // parameter is passed, but its value is not read.
                obj_db = new Database();
                spParams = new SqlParameter[11];
                spParams[0] = obj_db.dbParameter("@SAT_ID", hidSatId.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@SATC_ID", id, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@COL_NAME", "", "String", "In");
                spParams[3] = obj_db.dbParameter("@PROMPT", "", "String", "In");
                spParams[4] = obj_db.dbParameter("@LENGTH", "0", "String", "In");
                spParams[5] = obj_db.dbParameter("@SEQ_NO", "0", "String", "In");
                spParams[6] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
                spParams[7] = obj_db.dbParameter("@DATE_FROM", "", "DateTime", "In");
                spParams[8] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                spParams[9] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                spParams[10] = obj_db.dbParameter("@POUT", "0", "", "Out");
                obj_db.ExecuteSP_NoReturnVal("SP_DML_SYS_ATR_TABLES_COL", spParams);
                divMessage.Visible = true;

                lblMessage.Text = "The record has been successfully deleted...";
                // Only the column grid is reloaded after the delete; the header fields stay as
                // they were.
                get_all_dtl();
                obj_db = null;
                spParams = null;
            }
        }
    }
}
