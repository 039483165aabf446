/*
 * Edits one provident fund opening-balance header and its employee detail lines. The index page
 * opens it with an encrypted header id. Page_Load decrypts that id into hid_opn_bal_mst_id, and
 * GetAll loads the header and then, through GetAllDtl, the detail grid with one blank row for new
 * entries. Save inserts or updates the header depending on whether that hidden id is empty. Each
 * grid row command inserts, updates or deletes one detail line under the same header id, and every
 * write sends the session user and login ids.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.Provident_Fund
{
    public partial class provident_fund : System.Web.UI.Page
    {
        #region All Variables

        private Database db_obj;

        private SqlParameter[] spParam;

        private DataSet ds = new DataSet();

        #endregion

        #region All Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are used later as the user and login ids of every write.
            // Response.Redirect with one argument ends the response, so the rest of Page_Load does
            // not run.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // Without an id in the query string the page opens empty, hid_opn_bal_mst_id stays "",
            // and the first save inserts.
            if (!IsPostBack && Request.QueryString["id"] != null)
            {
                hid_opn_bal_mst_id.Value = Global.Decrypt(Request.QueryString["id"]);

                GetAll();
            }
        }

        private void DML(string dml_type)
        {
            try
            {
                db_obj = new Database();

                spParam = new SqlParameter[7];

                spParam[0] = db_obj.dbParameter("@FND_OPN_BAL_ID", hid_opn_bal_mst_id.Value, "Int32", "In");

                spParam[1] = db_obj.dbParameter("@OPEN_TYPE", txt_open_type.Text, "String", "In");

                spParam[2] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");

                spParam[3] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");

                spParam[4] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");

                spParam[5] = db_obj.dbParameter("@OUT", "0", "Int32", "Out");

                spParam[6] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");

                // Index 5 selects @OUT. The returned id replaces the hidden value, so the next
                // save on this page updates the same header.
                hid_opn_bal_mst_id.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_FND_OPN_BAL_MST", spParam, 5);
            }
            catch (Exception ex)
            {
                // Errors are shown here rather than thrown; btn_save_Click checks this panel's
                // visibility to decide whether to show its success message.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        private void GetAll()
        {
            db_obj = new Database();

            ds = new DataSet();

            spParam = new SqlParameter[1];

            // Passes the single decrypted id; the index page calls the same procedure with "%" to
            // list every header.
            spParam[0] = db_obj.dbParameter("@id", hid_opn_bal_mst_id.Value, "String", "In");

            ds = db_obj.Local_GetDataSetSP("SP_GETALL_FND_OPN_BAL_MST", spParam);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Takes the id back from the loaded row, and the detail lines are loaded only when
                // a row exists.
                hid_opn_bal_mst_id.Value = ds.Tables[0].Rows[0]["FND_OPN_BAL_ID"].ToString();

                txt_open_type.Text = ds.Tables[0].Rows[0]["OPEN_TYPE"].ToString();

                GetAllDtl();
            }
        }

        #endregion

        #region AllEvents

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // Hides the error panel first, so divmessage stays hidden after DML only when this
            // click raised an error.
            diverrmessage.Visible = false;
            if (hid_opn_bal_mst_id.Value == "")
            {
                DML("I");

                divmessage.Visible = !diverrmessage.Visible;

                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_opn_bal_mst_id.Value != "")
            {
                DML("U");

                divmessage.Visible = !diverrmessage.Visible;

                lbl_msg.Text = Global.update_msg;
            }
        }

        private void GetAllDtl()
        {
            db_obj = new Database();

            ds = new DataSet();

            spParam = new SqlParameter[2];

            spParam[0] = db_obj.dbParameter("@ID", hid_opn_bal_mst_id.Value, "String", "In");

            spParam[1] = db_obj.dbParameter("@DTL_ID", "%", "String", "In");

            ds = db_obj.Local_GetDataSetSP("SP_GETALL_FND_OPN_BAL_DTL", spParam);

            // Appends one empty row so the grid always ends with a blank line for a new entry; its
            // empty lbl_id is what GridView1_RowCommand reads as an insert.
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());

            GridView1.DataSource = ds;

            GridView1.DataBind();
        }

        private void DML_DETAIL(string dml_type, string hid, string empid, string date_from, string date_to, string value)
        {
            db_obj = new Database();

            spParam = new SqlParameter[11];

            spParam[0] = db_obj.dbParameter("@FND_OPN_BAL_DTL_ID", hid, "Int32", "In");

            spParam[1] = db_obj.dbParameter("@EMPLOYEE_ID", empid, "Int", "In");

            spParam[2] = db_obj.dbParameter("@DATE_FROM", date_from, "DateTime", "In");

            spParam[3] = db_obj.dbParameter("@DATE_TO", date_to, "DateTime", "In");

            spParam[4] = db_obj.dbParameter("@VALUE", value, "Double", "In");

            spParam[5] = db_obj.dbParameter("@OUT", "0", "Int32", "Out");

            spParam[6] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");

            spParam[7] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");

            spParam[8] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");

            spParam[9] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");

            spParam[10] = db_obj.dbParameter("@FND_OPN_BAL_ID", hid_opn_bal_mst_id.Value, "Int32", "In");

            // Index 5 selects @OUT. The returned id lands only in the local hid, so callers rebind
            // the grid to show it.
            hid = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_FND_OPN_BAL_DTL", spParam, 5);
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Runs once for each data row, so the employee query repeats for every row.
                // Assigning a new DataSet to ds leaves the grid's already-set data source
                // untouched.
                DropDownList ddl_emp = e.Row.FindControl("dropdown") as DropDownList;

                db_obj = new Database();

                ds = new DataSet();

                ds = db_obj.Local_GetDataSet("select person_id, FIRST_NAME from PER_ALL_PEOPLE");

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_emp.DataSource = ds.Tables[0];

                    ddl_emp.DataTextField = "FIRST_NAME";

                    ddl_emp.DataValueField = "person_id";

                    ddl_emp.DataBind();

                    // The "0" placeholder is what a row sends as @EMPLOYEE_ID when no employee is
                    // picked.
                    ddl_emp.Items.Insert(0, new ListItem("---- Select ----", "0"));
                }

                HiddenField hidemp = e.Row.FindControl("hid_emp") as HiddenField;

                // hid_emp carries the row's stored employee id; the blank row leaves it empty, so
                // its dropdown stays on the placeholder.
                if (hidemp.Value != "")
                {
                    ddl_emp.SelectedValue = hidemp.Value;
                }
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // All five values are read before the command is checked because every branch passes
            // them to DML_DETAIL.
            int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;

            string hid = ((Label)GridView1.Rows[index].FindControl("lbl_id")).Text;

            string empid = ((DropDownList)GridView1.Rows[index].FindControl("dropdown")).SelectedValue.ToString();

            string date_from = ((TextBox)GridView1.Rows[index].FindControl("txt_datefrm")).Text;

            string date_to = ((TextBox)GridView1.Rows[index].FindControl("txt_dateto")).Text;

            string value = ((TextBox)GridView1.Rows[index].FindControl("txt_value")).Text;

            if (e.CommandName == "g_add")
            {
                // An empty lbl_id marks the blank row: it is inserted and the grid is rebound to
                // show the new id and a new blank row. A filled lbl_id is updated without a
                // rebind.
                if (hid == "")
                {
                    DML_DETAIL("I", hid, empid, date_from, date_to, value);

                    GetAllDtl();
                }
                else if (hid != "")
                {
                    DML_DETAIL("U", hid, empid, date_from, date_to, value);
                }
            }
            else if (e.CommandName == "g_dlt")
            {
                // After the delete, GetAll reloads the header and, through GetAllDtl, the
                // remaining lines.
                DML_DETAIL("D", hid, empid, date_from, date_to, value);

                GetAll();
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("provident_fund_index.aspx");
        }
        #endregion
    }
}
