/*
 * Add and edit form for one pay basis record. On the first request it fills the business group
 * list. It then decrypts an id from the query string into a hidden field, loads that record into
 * the text boxes, and builds a repeater of additional attribute fields whose values are read
 * column by column from PER_PAY_BASIS. Save sends every field and the repeater values to
 * Sp_DML_PER_PAY_BASIS: as an insert when the hidden id is empty, and as an update otherwise. The
 * hidden id is the state that all methods share across postbacks, and each save overwrites it with
 * the procedure's output.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data.SqlClient;
using System.Data;

namespace HRMS
{
    public partial class PER_PAY_BASIS : System.Web.UI.Page
    {
        /// <summary>
        /// Each data method creates its own Database before use, so no method depends on this
        /// instance.
        /// </summary>
        private Database obj_db = new Database();
        private SqlParameter[] spParams;
        private DataSet ds;
        string PageName = "PER_PAY_BASIS.aspx";


        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // DML sends u_id and s_id as audit values, so both must be present. A
                // single-argument Response.Redirect ends the response here.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }

                if (!IsPostBack)
                {

                    // The list is filled before get_all because get_all sets its SelectedValue. If
                    // the stored group id is not among the items, the setter throws and get_all's
                    // catch shows the error.
                    bind_businessGroup();

                    string CancelPageUrl = "Index.aspx";

                    aCancel.Attributes.Add("onclick", "return document.location.href='" + CancelPageUrl + "'");

                    // Without an id the form opens blank and the hidden id stays empty, which
                    // btnSave treats as an insert.
                    if (Request.QueryString["id"] != null)
                    {
                        // This reverses the Global.Encrypt applied by the list page's edit
                        // command.
                        hid_PAY_BASIS_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());

                        get_all();

                    }

                    // This runs after the hidden id is set, so the additional fields show that
                    // record's stored values. For a new record they are read with PAY_BASIS_ID
                    // '0'.
                    get_add_fields();
                }



            }
            catch (Exception Ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + Ex.Message;
            }

        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {

                // An empty hidden id means insert ("I"); any other value means update ("U"). DML
                // writes the procedure's output back into this field, so after a successful insert
                // the next Save goes out as an update.
                if (string.IsNullOrEmpty(hid_PAY_BASIS_ID.Value))
                {
                    DML("I");

                    // This is reached only when DML returns normally; on failure DML rethrows and
                    // the catch below runs instead.
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_PAY_BASIS_ID.Value))
                {
                    DML("U");

                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;

                }

            }

            catch (Exception Ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + Ex.Message;
            }
        }

        private void DML(string DML_Type)
        {
            try
            {
                obj_db = new Database();

                // @POUT must stay at index 20, the index passed to ExecuteSP_GetReturnStringVal
                // below. Text box values go in as typed, so an empty or non-numeric entry for an
                // Int32 parameter is left to dbParameter and the procedure.
                spParams = new SqlParameter[21];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@PAY_BASIS_ID", hid_PAY_BASIS_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@INPUT_VALUE_ID", txt_INPUT_VALUE_ID.Text, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@RATE_ID", txt_RATE_ID.Text, "Int32", "In");
                spParams[3] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@NAME", txt_NAME.Text, "String", "In");
                spParams[5] = obj_db.dbParameter("@PAY_BASIS", txt_PAY_BASIS.Text, "String", "In");
                spParams[6] = obj_db.dbParameter("@RATE_BASIS", txt_RATE_BASIS.Text, "String", "In");
                spParams[7] = obj_db.dbParameter("@ANNUALIZED_HOURS", txt_ANNUALIZED_HOURS.Text, "Int32", "In");
                spParams[8] = obj_db.dbParameter("@PAY_ANNUALIZATION_FACTOR", txt_PAY_ANNUALIZATION_FACTOR.Text, "Int32", "In");
                spParams[9] = obj_db.dbParameter("@GRADE_ANNUALIZATION_FACTOR", txt_GRADE_ANNUALIZATION_FACTOR.Text, "Int32", "In");
                // ATTRIBUTE1 to ATTRIBUTE5 come from the repeater, not from fixed text boxes. A
                // name with no matching repeater item gives "".
                spParams[10] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
                spParams[11] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
                spParams[12] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
                spParams[13] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
                spParams[14] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
                spParams[15] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[16] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[17] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[18] = obj_db.dbParameter("@COMMENTS", txt_COMMENTS.Text, "String", "In");
                spParams[19] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");

                spParams[20] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");


                // The output string replaces the hidden id. The form stays on the saved record,
                // and the next Save is chosen by this value.
                hid_PAY_BASIS_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PER_PAY_BASIS", spParams, 20);

            }
            catch (Exception Ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + Ex.Message;
                // The rethrow keeps btnSave from showing its success message; btnSave's catch then
                // writes the error label again.
                throw;
            }
        }

        /// <summary>
        /// Returns the txt_r_value text of the first repeater item whose hid_field_name equals
        /// field; for example, "ATTRIBUTE2" gives that item's text box value. It returns "" when no
        /// item matches, including when the repeater was never bound. It returns null when an item
        /// lacks either control, because the cast yields null and the property access throws.
        /// </summary>
        private string get_rptr_field_value(string field)
        {
            try
            {
                string value = "";

                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    string field_name = ((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value;

                    if (field_name == field)
                    {
                        value = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;

                        return value;
                    }

                }
                return value;
            }
            catch (Exception Ex)
            {
                lblerrorMessage.Text = Ex.Message;
                return null;
            }

        }

        /// <summary>
        /// SP_BIND_ADD_FIELD returns one row per additional field of PER_PAY_BASIS, with COL_NAME
        /// and value columns. For each row a scalar query reads that column from the current record
        /// and stores the result in value before the repeater is bound.
        /// </summary>
        private void get_add_fields()
        {
            try
            {
                string query = "";
                string TABLE = "PER_PAY_BASIS";
                // This default clause is used for a new record and whenever the hidden id does not
                // parse as an integer.
                string WHERE_CLAUSE = " WHERE PAY_BASIS_ID = '0'";

                if (!string.IsNullOrEmpty(hid_PAY_BASIS_ID.Value))
                {
                    int payBasisId;
                    // Only a parsed integer enters the clause. For example, hidden id "15" gives "
                    // WHERE PAY_BASIS_ID = '15'", while "abc" keeps the '0' clause.
                    if (int.TryParse(hid_PAY_BASIS_ID.Value, out payBasisId))
                    {
                        WHERE_CLAUSE = " WHERE PAY_BASIS_ID = '" + payBasisId + "'";
                    }
                }

                obj_db = new Database();

                spParams = new SqlParameter[1];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@TABLE", TABLE, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // With COL_NAME ATTRIBUTE1 and id 15, this builds "SELECT ATTRIBUTE1 as
                    // col_value FROM PER_PAY_BASIS WHERE PAY_BASIS_ID = '15'". The column name is
                    // used exactly as the procedure returns it.
                    query = "SELECT " + dr["COL_NAME"].ToString() + " as col_value FROM " + TABLE + WHERE_CLAUSE;

                    dr["value"] = obj_db.ExecuteScalar(query);
                }

                // With no configured fields the repeater is not bound, so get_rptr_field_value
                // returns "" for every attribute.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }

                obj_db = null;
                ds = null;

            }
            catch (Exception Ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = Ex.Message;
            }
        }

        /// <summary>
        /// Loads the record named by the hidden id, using the procedure the list page calls with
        /// "%", and copies the first row into the form controls. Attribute columns are not set
        /// here; get_add_fields shows them through the repeater. When no row comes back, the
        /// controls keep their current contents.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                spParams = new SqlParameter[2];
                spParams[0] = obj_db.dbParameter("@PAY_BASIS_ID", hid_PAY_BASIS_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@USERID", Session["u_id"].ToString(), "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_PER_PAY_BASIS", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    
                    txt_INPUT_VALUE_ID.Text = ds.Tables[0].Rows[0]["INPUT_VALUE_ID"].ToString();
                    txt_RATE_ID.Text = ds.Tables[0].Rows[0]["RATE_ID"].ToString();
                    ddl_BUSINESS_GROUP_ID.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    txt_NAME.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                    txt_PAY_BASIS.Text = ds.Tables[0].Rows[0]["PAY_BASIS"].ToString();
                    txt_RATE_BASIS.Text = ds.Tables[0].Rows[0]["RATE_BASIS"].ToString();
                    txt_ANNUALIZED_HOURS.Text = ds.Tables[0].Rows[0]["ANNUALIZED_HOURS"].ToString();
                    txt_PAY_ANNUALIZATION_FACTOR.Text = ds.Tables[0].Rows[0]["PAY_ANNUALIZATION_FACTOR"].ToString();
                    txt_GRADE_ANNUALIZATION_FACTOR.Text = ds.Tables[0].Rows[0]["GRADE_ANNUALIZATION_FACTOR"].ToString();
                    txt_COMMENTS.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString();
                }

            }
            catch (Exception Ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + Ex.Message;
            }
        }

        /// <summary>
        /// Fills the business group list from FN_GET_BG_USERS for the current user and
        /// Global.sysdate, with the id and desc columns as value and text.
        /// </summary>
        private void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();

                // Single quotes in the user id are doubled so the value stays inside its SQL
                // string literal.
                string query = "select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString().Replace("'", "''") + "','" + Global.sysdate + "')";

                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(query);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();

                    // The placeholder goes in at index 0 after binding so it heads the list. Its
                    // empty value means no group is chosen yet.
                    ListItem lst = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, lst);
                }
                else
                {
                    // With no groups returned, the list holds only this empty-valued item.
                    ListItem lst = new ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, lst);
                }

            }
            catch (Exception Ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = Ex.Message;
            }
        }

    }
}
