/*
 * Edits the distribution rows of one requisition line, shown as two grids bound from the same
 * stored-procedure result. On a first load the encrypted req_line_id from the query string is
 * decrypted into a hidden field, and every later load and save reads the line from there. A "gadd"
 * row command in either grid reads row j from both grids, because the same index refers to the
 * same distribution in each, and sends the values to one insert-or-update procedure call. Two
 * account buttons put GL code combinations into session and open a lookup popup that fills the
 * row's hidden id and text box. The back button returns to the requisitions page.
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
using System.Data.OleDb;
using System.Collections.Generic;
using System.Web.Services;

namespace HRMS.Purcahsing
{
    public partial class Req_Distribution : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by all handlers. Each method creates a new Database and reassigns ds and
        /// spParams, so no value carries over from one call to the next.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        /// <summary>
        /// Binds only on a first request that carries req_line_id. On postbacks the grid rows come
        /// from view state. Without the parameter, hid_req_line stays empty and neither grid is
        /// bound.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack && Request.QueryString["req_line_id"] != null)
            {
                // hid_req_line must be set before GetAll runs, because GetAll filters by this
                // value. DML reads it again as the requisition line id on every save.
                hid_req_line.Value = Global.Decrypt(Request.QueryString["req_line_id"] ?? "");
                GetAll(Grd_Dist);
                GetAll(Grd_Project);
            }

        }

        /// <summary>
        /// Fills a dropdown with organization units, using the id as value and the name as text,
        /// and inserts a "--- Select ---" entry with an empty value at index 0. If the query
        /// returns no rows, the list is left unbound and gets no placeholder entry.
        /// </summary>
        private void BindOrg(DropDownList ddl)
        {
            //for hr_op_unit
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select ORGANIZATION_ID as id,NAME as [desc] from HR_ORGANIZATION_UNITS");

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl.DataTextField = "desc";
                ddl.DataValueField = "id";

                ddl.DataSource = ds;
                ddl.DataBind();

                ListItem li = new ListItem("--- Select ---", "");
                ddl.Items.Insert(0, li);

            }
        }

        /// <summary>
        /// Loads all distributions of the current requisition line, passing "%" for the
        /// distribution id, and binds them to the given grid. Both grids call this with the same
        /// query, which is what keeps their row indexes aligned.
        /// </summary>
        private void GetAll(GridView grd)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[2];

            spParams[0] = obj_db.dbParameter("@DISTRIBUTION_ID", "%", "String", "In");
            spParams[1] = obj_db.dbParameter("@REQUISITION_LINE_ID", hid_req_line.Value, "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_PO_REQ_DISTRIBUTIONS_ALL", spParams);

            //adding blank row
            for (int i = 0; i < 1; i++)
            {
                // The loop runs once and appends a single empty row as the entry line for a new
                // distribution. For example, two stored distributions give three grid rows, and
                // row index 2 has an empty hid_dist, which Grd_Dist_RowCommand treats as an
                // insert.
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            //for view
            grd.DataSource = ds.Tables[0];
            // Binding Grd_Project raises Grd_Project_RowDataBound for each row, and that handler
            // queries the organization list again per row.
            grd.DataBind();
        }


        /// <summary>
        /// Builds the full parameter set of the distribution procedure and runs it. Callers pass
        /// "I" when the row has no distribution id and "U" otherwise. Columns this page does not
        /// edit receive Convert.DBNull.ToString(), and the session u_id and s_id values become ""
        /// when they are absent.
        /// </summary>
        private void DML(string dml_type, string id, string qty, string charge_acc, string recovery_rate, string gl_date, string accrual_acc, string variance_acc, string task_id, string project_id, string type, string org_id, string date)
        {

            obj_db = new Database();
            // Slot 66 is filled out of order, right after slot 11, so every index from 0 to 66 is
            // set. Adding a parameter needs a larger array and an index that no other parameter
            // uses.
            spParams = new SqlParameter[67];

            spParams[0] = obj_db.dbParameter("@DISTRIBUTION_ID", id, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"]?.ToString() ?? "", "Int32", "In");
            spParams[2] = obj_db.dbParameter("@REQUISITION_LINE_ID", hid_req_line.Value, "Int32", "In");
            spParams[3] = obj_db.dbParameter("@SET_OF_BOOKS_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[4] = obj_db.dbParameter("@CODE_COMBINATION_ID", charge_acc, "Int32", "In");
            spParams[5] = obj_db.dbParameter("@REQ_LINE_QUANTITY", qty, "Int32", "In");
            spParams[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"]?.ToString() ?? "", "Int32", "In");
            spParams[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"]?.ToString() ?? "", "Int32", "In");
            spParams[8] = obj_db.dbParameter("@ENCUMBERED_FLAG", Convert.DBNull.ToString(), "String", "In");
            spParams[9] = obj_db.dbParameter("@GL_ENCUMBERED_DATE", gl_date, "DateTime", "In");
            spParams[10] = obj_db.dbParameter("@GL_ENCUMBERED_PERIOD_NAME", Convert.DBNull.ToString(), "String", "In");
            spParams[11] = obj_db.dbParameter("@GL_CANCELLED_DATE", Convert.DBNull.ToString(), "DateTime", "In");

            spParams[66] = obj_db.dbParameter("@FAILED_FUNDS_LOOKUP_CODE", Convert.DBNull.ToString(), "String", "In");


            spParams[12] = obj_db.dbParameter("@ENCUMBERED_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[13] = obj_db.dbParameter("@BUDGET_ACCOUNT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[14] = obj_db.dbParameter("@ACCRUAL_ACCOUNT_ID", accrual_acc, "Int32", "In");
            spParams[15] = obj_db.dbParameter("@VARIANCE_ACCOUNT_ID", variance_acc, "Int32", "In");
            spParams[16] = obj_db.dbParameter("@PREVENT_ENCUMBRANCE_FLAG", Convert.DBNull.ToString(), "String", "In");
            spParams[17] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", Convert.DBNull.ToString(), "String", "In");
            spParams[18] = obj_db.dbParameter("@ATTRIBUTE1", Convert.DBNull.ToString(), "String", "In");
            spParams[19] = obj_db.dbParameter("@ATTRIBUTE2", Convert.DBNull.ToString(), "String", "In");
            spParams[20] = obj_db.dbParameter("@ATTRIBUTE3", Convert.DBNull.ToString(), "String", "In");
            spParams[21] = obj_db.dbParameter("@ATTRIBUTE4", Convert.DBNull.ToString(), "String", "In");
            spParams[22] = obj_db.dbParameter("@ATTRIBUTE5", Convert.DBNull.ToString(), "String", "In");
            spParams[23] = obj_db.dbParameter("@ATTRIBUTE6", Convert.DBNull.ToString(), "String", "In");
            spParams[24] = obj_db.dbParameter("@ATTRIBUTE7", Convert.DBNull.ToString(), "String", "In");
            spParams[25] = obj_db.dbParameter("@ATTRIBUTE8", Convert.DBNull.ToString(), "String", "In");
            spParams[26] = obj_db.dbParameter("@ATTRIBUTE9", Convert.DBNull.ToString(), "String", "In");
            spParams[27] = obj_db.dbParameter("@ATTRIBUTE10", Convert.DBNull.ToString(), "String", "In");
            spParams[28] = obj_db.dbParameter("@ATTRIBUTE11", Convert.DBNull.ToString(), "String", "In");
            spParams[29] = obj_db.dbParameter("@ATTRIBUTE12", Convert.DBNull.ToString(), "String", "In");
            spParams[30] = obj_db.dbParameter("@ATTRIBUTE13", Convert.DBNull.ToString(), "String", "In");
            spParams[31] = obj_db.dbParameter("@ATTRIBUTE14", Convert.DBNull.ToString(), "String", "In");
            spParams[32] = obj_db.dbParameter("@ATTRIBUTE15", Convert.DBNull.ToString(), "String", "In");
            spParams[33] = obj_db.dbParameter("@USSGL_TRANSACTION_CODE", Convert.DBNull.ToString(), "String", "In");
            spParams[34] = obj_db.dbParameter("@GOVERNMENT_CONTEXT", Convert.DBNull.ToString(), "String", "In");
            spParams[35] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[36] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[37] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[38] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[39] = obj_db.dbParameter("@PROJECT_ID", project_id, "Int32", "In");
            spParams[40] = obj_db.dbParameter("@TASK_ID", task_id, "Int32", "In");
            spParams[41] = obj_db.dbParameter("@EXPENDITURE_TYPE", type, "String", "In");
            spParams[42] = obj_db.dbParameter("@PROJECT_ACCOUNTING_CONTEXT", Convert.DBNull.ToString(), "String", "In");
            spParams[43] = obj_db.dbParameter("@EXPENDITURE_ORGANIZATION_ID", org_id, "Int32", "In");
            spParams[44] = obj_db.dbParameter("@GL_CLOSED_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[45] = obj_db.dbParameter("@SOURCE_REQ_DISTRIBUTION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[46] = obj_db.dbParameter("@DISTRIBUTION_NUM", Convert.DBNull.ToString(), "Int32", "In");
            spParams[47] = obj_db.dbParameter("@PROJECT_RELATED_FLAG", Convert.DBNull.ToString(), "String", "In");
            spParams[48] = obj_db.dbParameter("@EXPENDITURE_ITEM_DATE", date, "DateTime", "In");
            spParams[49] = obj_db.dbParameter("@ORG_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[50] = obj_db.dbParameter("@ALLOCATION_TYPE", Convert.DBNull.ToString(), "String", "In");
            spParams[51] = obj_db.dbParameter("@ALLOCATION_VALUE", Convert.DBNull.ToString(), "Int32", "In");
            spParams[52] = obj_db.dbParameter("@AWARD_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[53] = obj_db.dbParameter("@END_ITEM_UNIT_NUMBER", Convert.DBNull.ToString(), "String", "In");
            spParams[54] = obj_db.dbParameter("@RECOVERABLE_TAX", Convert.DBNull.ToString(), "Int32", "In");
            spParams[55] = obj_db.dbParameter("@NONRECOVERABLE_TAX", Convert.DBNull.ToString(), "Int32", "In");
            spParams[56] = obj_db.dbParameter("@RECOVERY_RATE", recovery_rate, "Int32", "In");
            spParams[57] = obj_db.dbParameter("@TAX_RECOVERY_OVERRIDE_FLAG", Convert.DBNull.ToString(), "String", "In");
            spParams[58] = obj_db.dbParameter("@OKE_CONTRACT_LINE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[59] = obj_db.dbParameter("@OKE_CONTRACT_DELIVERABLE_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[60] = obj_db.dbParameter("@REQ_LINE_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[61] = obj_db.dbParameter("@REQ_LINE_CURRENCY_AMOUNT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[62] = obj_db.dbParameter("@REQ_AWARD_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[63] = obj_db.dbParameter("@EVENT_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[64] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[65] = obj_db.dbParameter("@POUT", Convert.DBNull.ToString(), "Int32", "Out");

            // The 65 passed here names the @POUT output slot set just above. Moving that parameter
            // means changing both places.
            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_PO_REQ_DISTRIBUTIONS_ALL", spParams, 65);
        }

        /// <summary>
        /// Reads one row's distribution, project and charge fields from both grids and saves them
        /// on "gadd". Grd_Dist is rebound for any command name, which adds a fresh blank row and
        /// replaces unsaved edits in Grd_Dist. Grd_Project is not rebound here.
        /// </summary>
        protected void Grd_Dist_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Assumes the command came from a LinkButton. Any other source control makes this cast
            // throw InvalidCastException.
            GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;

            int j = gvr.RowIndex;

            //distribution
            string dist_id = (Grd_Dist.Rows[j].FindControl("hid_dist") as HiddenField).Value;
            string quant = (Grd_Dist.Rows[j].FindControl("txt_qty") as TextBox).Text;

            //project
            string project_id = (Grd_Project.Rows[j].FindControl("hid_projct") as HiddenField).Value;
            string project_name = (Grd_Project.Rows[j].FindControl("txt_proj") as TextBox).Text;
            string task = (Grd_Project.Rows[j].FindControl("txt_tsk") as TextBox).Text;
            string type = (Grd_Project.Rows[j].FindControl("txt_type") as TextBox).Text;
            string ORG_id = (Grd_Project.Rows[j].FindControl("ddl_org") as DropDownList).SelectedValue;
            string date = (Grd_Project.Rows[j].FindControl("txt_date") as TextBox).Text;




            //Relation to charge
            string charge_acc = (Grd_Dist.Rows[j].FindControl("hid_chrg_acc") as HiddenField).Value;
            string recovery_rate = (Grd_Dist.Rows[j].FindControl("txt_rcvry_rt") as TextBox).Text;
            string gl_date = (Grd_Dist.Rows[j].FindControl("txt_gl_dt") as TextBox).Text;
            string accrual = (Grd_Dist.Rows[j].FindControl("hid_accrual") as HiddenField).Value;
            string variance = (Grd_Dist.Rows[j].FindControl("hid_variance") as HiddenField).Value;
            bool reservd = (Grd_Dist.Rows[j].FindControl("chk_rsvrd") as CheckBox).Checked;

            if (e.CommandName == "gadd")
            {
                // An empty hid_dist marks the blank row added by GetAll, so saving it inserts a
                // new distribution. Any other value updates that distribution and shows the update
                // message instead.
                if (dist_id == "")
                {
                    DML("I", dist_id, quant, charge_acc, recovery_rate, gl_date, accrual, variance, task, project_name, type, ORG_id, date);

                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (dist_id != "")
                {
                    DML("U", dist_id, quant, charge_acc, recovery_rate, gl_date, accrual, variance, task, project_name, type, ORG_id, date);

                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }

            }

            GetAll(Grd_Dist);
        }

        /// <summary>
        /// Lists every GL code combination for the lookup popup and records which controls of the
        /// clicked row should receive the chosen account.
        /// </summary>
        protected void btn_lov_accrual_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();
            string query = "select CODE_COMBINATION_ID,DESCRIPTION from GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(query);

            // The button's parent is the grid cell and the cell's parent is the row. Moving the
            // button into another container inside the cell breaks this cast.
            int rowIndex = ((GridViewRow)(sender as Control).Parent.Parent).RowIndex;

            HiddenField key = (HiddenField)Grd_Dist.Rows[rowIndex].Cells[0].FindControl("hid_accrual");
            TextBox val = (TextBox)Grd_Dist.Rows[rowIndex].Cells[0].FindControl("txt_accrual");

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> d = new Dictionary<string, int>();
                // Client IDs are stored because the popup fills the controls in the browser. The
                // query selects the id first and the description second, and this map pairs the
                // hidden field with 1 and the text box with 2.
                d.Add(key.ClientID, 1);
                d.Add(val.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = d;
            }
            else
            {
                // When no rows come back, only lov_ds is replaced. lov_rtn_info keeps whatever an
                // earlier lookup stored in the session.
                Session["lov_ds"] = ds;
            }

            String winVar = "/Lov/lov.aspx";
            // The popup receives only the session key names, not the data, so these strings must
            // match the keys set above.
            String strScript = "window.open('" + winVar + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            string sctipt1 = "<script language=javascript>" + strScript + "</script>";
            // Response.Write emits the script ahead of the page markup, so the popup opens while
            // the response loads. The startup script then shows the tab linked to the
            // project_click element after the postback.
            Response.Write(sctipt1);
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#project_click').tab('show');", true);
            ds = null;
            obj_db = null;


        }

        /// <summary>
        /// Works the same way as the accrual lookup but targets hid_variance and txt_variance. Both
        /// lookups share the same session keys, so opening one after the other replaces the earlier
        /// entries.
        /// </summary>
        protected void btn_lov_variance_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();
            string query = "select CODE_COMBINATION_ID,DESCRIPTION from GL_CODE_COMBINATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(query);

            int rowIndex = ((GridViewRow)(sender as Control).Parent.Parent).RowIndex;

            HiddenField key = (HiddenField)Grd_Dist.Rows[rowIndex].Cells[0].FindControl("hid_variance");
            TextBox val = (TextBox)Grd_Dist.Rows[rowIndex].Cells[0].FindControl("txt_variance");

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> d = new Dictionary<string, int>();
                d.Add(key.ClientID, 1);
                d.Add(val.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = d;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            String winVar = "/Lov/lov.aspx";
            String strScript = "window.open('" + winVar + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            string sctipt1 = "<script language=javascript>" + strScript + "</script>";
            Response.Write(sctipt1);
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Tab_Show", "$('#project_click').tab('show');", true);
            ds = null;
            obj_db = null;

        }

        protected void btn_bck_Click(object sender, EventArgs e)
        {
            // Passes this page's own id query value back unchanged. If the value is absent, the
            // redirect carries an empty id.
            Response.Redirect("~/Purcahsing/Requisitions.aspx?id=" + Request.QueryString["id"]);
        }

        /// <summary>
        /// Reads the same fields as Grd_Dist_RowCommand but only updates. A row without a
        /// distribution id, such as the blank row, is not saved and no message is shown. Only
        /// Grd_Project is rebound, and only for "gadd".
        /// </summary>
        protected void Grd_Project_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;

            int j = gvr.RowIndex;

            //distribution
            string dist_id = (Grd_Dist.Rows[j].FindControl("hid_dist") as HiddenField).Value;
            string quant = (Grd_Dist.Rows[j].FindControl("txt_qty") as TextBox).Text;

            //project
            string project_id = (Grd_Project.Rows[j].FindControl("hid_projct") as HiddenField).Value;
            string project_name = (Grd_Project.Rows[j].FindControl("txt_proj") as TextBox).Text;
            string task = (Grd_Project.Rows[j].FindControl("txt_tsk") as TextBox).Text;
            string type = (Grd_Project.Rows[j].FindControl("txt_type") as TextBox).Text;
            string ORG_id = (Grd_Project.Rows[j].FindControl("ddl_org") as DropDownList).SelectedValue;
            string date = (Grd_Project.Rows[j].FindControl("txt_date") as TextBox).Text;

            //Relation to charge
            string charge_acc = (Grd_Dist.Rows[j].FindControl("hid_chrg_acc") as HiddenField).Value;
            string recovery_rate = (Grd_Dist.Rows[j].FindControl("txt_rcvry_rt") as TextBox).Text;
            string gl_date = (Grd_Dist.Rows[j].FindControl("txt_gl_dt") as TextBox).Text;
            string accrual = (Grd_Dist.Rows[j].FindControl("hid_accrual") as HiddenField).Value;
            string variance = (Grd_Dist.Rows[j].FindControl("hid_variance") as HiddenField).Value;
            bool reservd = (Grd_Dist.Rows[j].FindControl("chk_rsvrd") as CheckBox).Checked;



            if (e.CommandName == "gadd")
            {
                if (dist_id != "")
                {
                    DML("U", dist_id, quant, charge_acc, recovery_rate, gl_date, accrual, variance, task, project_name, type, ORG_id, date);
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }

                GetAll(Grd_Project);
            }
        }

        protected void Grd_Project_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Runs for every data row, including the blank one added by GetAll. Header and
                // footer rows are skipped.
                HiddenField hid_org = (e.Row.FindControl("hid_org") as HiddenField);
                DropDownList ddl_org = (e.Row.FindControl("ddl_org") as DropDownList);

                BindOrg(ddl_org);
                // On the blank row hid_org is empty, so the "--- Select ---" entry stays selected.
                // A stored id that is missing from the list makes the SelectedValue assignment
                // throw ArgumentOutOfRangeException.
                if (hid_org.Value != "")
                {
                    ddl_org.SelectedValue = hid_org.Value;
                }
            }
        }
    }
}
