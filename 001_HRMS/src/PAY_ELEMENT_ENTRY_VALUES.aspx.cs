/*
 * Shows the inputs of one element type as repeater rows for a single element entry and saves what
 * the user types into them. The encrypted el_id and ee_id query values are decrypted once, on the
 * first load, into ViewState and a hidden field. get_add_fields uses them to list the inputs and
 * look up each one's saved value. btnSave_Click passes every row to DML, which calls a stored
 * procedure to insert or update it. A cancel link returns to Index.aspx.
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
    public partial class PAY_ELEMENT_ENTRY_VALUES : System.Web.UI.Page
    {
        /// <summary>
        /// get_add_fields and DML each assign a new Database before their calls, so this initial
        /// instance is used only until then.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        string PageName = "PAY_ELEMENT_ENTRY_VALUES.aspx";
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing s_id or u_id sends the request to the login page instead of building
                // the form.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                if (!IsPostBack)
                {
                    string page_url = "Index.aspx";
                    // The click handler sets the browser location to Index.aspx on the client, so
                    // cancelling never posts back or saves.
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + page_url + "'");

                    // Without both values, element_type_id is never set, so get_add_fields throws
                    // on its ToString and reports this through its catch.
                    if (Request.QueryString["el_id"] != null && Request.QueryString["ee_id"] != null)
                    {
                        ViewState["element_type_id"] = Global.Decrypt(Request.QueryString["el_id"]);
                        hid_ELEMENT_ENTRY_ID.Value = Global.Decrypt(Request.QueryString["ee_id"]);
                    }
                    // Loaded only once; postbacks restore the repeater rows from view state for
                    // the save handler to read.
                    get_add_fields();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Reset so that the visibility after the loop reflects only errors raised by DML
                // in this save.
                diverrorMessage.Visible = false;
                for (int i = 0; i < rpt_inputEntries.Items.Count; i++)
                {
                    string ELEMENT_ENTRY_VALUE_ID = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_ELEMENT_ENTRY_VALUE_ID")).Value.ToString();
                    string INPUT_VALUE_ID = ((HiddenField)rpt_inputEntries.Items[i].FindControl("hid_INPUT_VALUE_ID")).Value.ToString();
                    string SCREEN_ENTRY_VALUE = ((TextBox)rpt_inputEntries.Items[i].FindControl("txt_SCREEN_ENTRY_VALUE")).Text.ToString();

                    // An empty hidden id marks an input with no stored row yet, which is inserted
                    // as "I"; a filled id like "7" updates that row as "U".
                    if (ELEMENT_ENTRY_VALUE_ID == "")
                    {
                        DML("I", ELEMENT_ENTRY_VALUE_ID, INPUT_VALUE_ID, SCREEN_ENTRY_VALUE);
                    }
                    else if (ELEMENT_ENTRY_VALUE_ID != "")
                    {
                        DML("U", ELEMENT_ENTRY_VALUE_ID, INPUT_VALUE_ID, SCREEN_ENTRY_VALUE);
                    }
                }
                // Because DML swallows its exceptions into diverrorMessage, every row is still
                // tried, and the success block is shown only when none failed.
                divMessage.Visible = !diverrorMessage.Visible;
                lblMessage.Text = Global.save_msg;
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        void DML(string DML_Type, string ELEMENT_ENTRY_VALUE_ID, string INPUT_VALUE_ID, string SCREEN_ENTRY_VALUE)
        {
            try
            {
                obj_db = new Database();
                // The array order is fixed; the 7 handed to ExecuteSP_GetReturnStringVal matches
                // the position of the @POUT output parameter. Both effective dates always go in as
                // empty strings.
                spParams = new SqlParameter[8];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ELEMENT_ENTRY_VALUE_ID", ELEMENT_ENTRY_VALUE_ID, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", "", "DateTime", "In");
                spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", "", "DateTime", "In");
                spParams[3] = obj_db.dbParameter("@INPUT_VALUE_ID", INPUT_VALUE_ID, "Int32", "In");
                // Every row is saved against the element entry held in the hidden field.
                spParams[4] = obj_db.dbParameter("@ELEMENT_ENTRY_ID", hid_ELEMENT_ENTRY_ID.Value, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@SCREEN_ENTRY_VALUE", SCREEN_ENTRY_VALUE, "String", "In");
                spParams[6] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[7] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ELEMENT_ENTRY_VALUES", spParams, 7);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void get_add_fields()
        {
            try
            {
                string ls_QueryString = "";
                string ls_table = "PAY_ELEMENT_ENTRY_VALUES";
                // Single quotes are doubled so the id stays inside its quoted literal; for
                // example, a'b becomes a''b.
                string ls_WhereClause = "  WHERE ELEMENT_ENTRY_ID = '" + hid_ELEMENT_ENTRY_ID.Value.Replace("'", "''") + "'";
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", ViewState["element_type_id"].ToString(), "String", "In");
                // The procedure returns one row per input value of the element type; the rows must
                // carry INPUT_VALUE_ID and a writable value column.
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_INPUT_VALUES", spParams);
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    ls_QueryString = "SELECT SCREEN_ENTRY_VALUE as col_value FROM " + ls_table + ls_WhereClause + " AND INPUT_VALUE_ID = '" + r["INPUT_VALUE_ID"].ToString().Replace("'", "''") + "'";
                    // Each input needs its own query for the SCREEN_ENTRY_VALUE stored under this
                    // element entry, and the result is written into the row's value column before
                    // binding.
                    r["value"] = obj_db.ExecuteScalar(ls_QueryString);
                }
                // When the element type has no inputs the repeater is not bound, so saving has
                // nothing to loop over.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    rpt_inputEntries.DataSource = ds.Tables[0];
                    rpt_inputEntries.DataBind();
                }
                obj_db = null;
                ds = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
    }
}
