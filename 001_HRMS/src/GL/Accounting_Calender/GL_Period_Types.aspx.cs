/*
 * Shows every GL period type in an editable grid and saves the grid's rows back one by one. On
 * first load GetAll reads all types through SP_GET_GL_PERIOD_TYPES and adds four blank rows, so
 * new types can be typed in place. As each row binds, its type dropdown is filled from the lookup
 * procedure and set from the row's hidden value. Saving walks every row and sends an insert or
 * update to SP_DML_GL_PERIOD_TYPES, then rebinds. Row commands delete a record or enable a row's
 * text boxes. Every method reassigns obj_db, spParam and ds, so these fields carry no state from
 * one call to the next.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace HRMS.GL.Accounting_Calender
{
    public partial class GL_Period_Types : System.Web.UI.Page
    {
        #region Global Declaration

        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        #endregion

        #region EVENTS
        protected void Page_Load(object sender, EventArgs e)
        {
            //If sessions are nulled then redirect to login page.
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                // Response.Redirect with one argument ends the response, so a request without both
                // session keys never reaches GetAll. Both keys are needed later, because u_id and
                // s_id go out as the audit user and login on every write.
                Response.Redirect("/Login1.aspx");
            }
            // Only the first request binds the grid. On postbacks the rows are rebuilt from view
            // state, so values typed into them are still there when btn_save_Click reads them.
            if (!IsPostBack)
            {

                GetAll();

            }
        }
        #endregion
        #region METHODS
        private void GetAll()
        {
            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            // The id filter is the string '%' sent as a String parameter, unlike the Int32 id sent
            // on writes. The index page uses the same call to fill its list.
            spParam[0] = obj_db.dbParameter("@PERIOD_TYPE_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_GL_PERIOD_TYPES", spParam);
            // Four empty DataRows are added after the query, so the grid always ends with four
            // blank lines. For example, three saved types bind as seven rows. btn_save_Click
            // treats a row whose hid_per_type is empty as new.
            for (int i = 0; i < 4; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView2.DataSource = ds;
            GridView2.DataBind();

        }

        private void Save(string dml_type)
        {
            {

                obj_db = new Database();
                spParam = new SqlParameter[17];
                spParam[0] = obj_db.dbParameter("@PERIOD_TYPE_ID", hid_period_type.Value, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[2] = obj_db.dbParameter("@NUMBER_PER_FISCAL_YEAR", txt_period_per_year.Text, "Int32", "In");
                spParam[3] = obj_db.dbParameter("@YEAR_TYPE_IN_NAME", drop_year_type.SelectedValue, "String", "In");
                // The user period type, attribute and context columns are always sent as empty
                // strings.
                spParam[4] = obj_db.dbParameter("@USER_PERIOD_TYPE", "", "String", "In");
                spParam[5] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[7] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
                spParam[8] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[9] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[10] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[11] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[12] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[13] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
                spParam[14] = obj_db.dbParameter("@PERIOD_TYPE", txt_period_type.Text, "String", "In");
                spParam[15] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[16] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // ExecuteSP_GetReturnStringVal is pointed at index 15, so @POUT has to stay in
                // that slot if parameters are added or reordered.
                hid_period_type.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_PERIOD_TYPES", spParam, 15);

            }

        }

        private void DML(string dml_type, string id, string per_name, string num_in_year, string type, string desc)
        {
            {

                obj_db = new Database();
                spParam = new SqlParameter[17];
                // For an insert, id is the empty string read from a blank row.
                spParam[0] = obj_db.dbParameter("@PERIOD_TYPE_ID", id, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[2] = obj_db.dbParameter("@NUMBER_PER_FISCAL_YEAR", num_in_year, "Int32", "In");
                spParam[3] = obj_db.dbParameter("@YEAR_TYPE_IN_NAME", type, "String", "In");
                spParam[4] = obj_db.dbParameter("@USER_PERIOD_TYPE", "", "String", "In");
                spParam[5] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[7] = obj_db.dbParameter("@DESCRIPTION", desc, "String", "In");
                spParam[8] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[9] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[10] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[11] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[12] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[13] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
                spParam[14] = obj_db.dbParameter("@PERIOD_TYPE", per_name, "String", "In");
                spParam[15] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[16] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
                id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_PERIOD_TYPES", spParam, 15);

            }

        }

        /// <summary>
        /// Fills the form-level drop_year_type from the lookup procedure, using id as the value and
        /// desc as the text. With no lookup rows the list holds only 'No Data Found.' with an empty
        /// value. Exceptions are shown in diverrmessage instead of being thrown on.
        /// </summary>
        private void bind_year_type()
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PERD_SET_TPE", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    drop_year_type.DataValueField = "id";
                    drop_year_type.DataTextField = "desc";
                    drop_year_type.DataSource = ds.Tables[0];
                    drop_year_type.DataBind();
                    // The select entry is inserted after DataBind, because binding replaces the
                    // whole item list and would drop an entry added earlier.
                    ListItem lsi = new ListItem("---- Select ----", "");
                    drop_year_type.Items.Insert(0, lsi);
                }
                else
                {
                    ListItem lsi = new ListItem("No Data Found.", "");
                    drop_year_type.Items.Insert(0, lsi);

                }
            }
            catch (Exception EX)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = EX.Message;
            }
        }
        #endregion
        #region CONTROLS EVENTS
        /// <summary>
        /// Every row is sent, including saved rows nobody touched, which go out again as updates. A
        /// blank row with an empty name or an empty count matches neither branch and is skipped.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            foreach (GridViewRow gdrDtl in GridView2.Rows)
            {
                string type_id = (gdrDtl.FindControl("hid_per_type") as HiddenField).Value;
                string prname = (gdrDtl.FindControl("txt_pr_type") as TextBox).Text;
                string type = (gdrDtl.FindControl("ddl_type") as DropDownList).SelectedValue;
                string num = (gdrDtl.FindControl("txt_pr_year") as TextBox).Text;
                string desc = (gdrDtl.FindControl("txt_desc") as TextBox).Text;


                // Inserts only new rows that have both a name and a number per year. The type and
                // description may be empty.
                if (type_id == "" && prname != "" && num != "")
                {
                    DML("I", type_id, prname, num, type, desc);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                    GetAll();

                }
                else if (type_id != "")
                {
                    // A row that has an id is always updated, even if its name or count was
                    // cleared.
                    DML("U", type_id, prname, num, type, desc);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                    GetAll();

                }
            }

        }


        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Leaves for the list page. Grid edits not yet saved are dropped.
            Response.Redirect("GL_Period_Types_Index.aspx");
        }

        /// <summary>
        /// The row index is found through the clicked LinkButton's naming container, so the cast
        /// fails for any other command source. 'gDelete' sends only the hidden id and DML type 'D'
        /// to the same DML procedure, with every other parameter empty. 'gEdit' only enables the
        /// row's text boxes; the changes are written later by btn_save_Click.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            if (e.CommandName == "gDelete")
            {
                HiddenField hid = (HiddenField)GridView2.Rows[index].FindControl("hid_per_type");
                obj_db = new Database();
                spParam = new SqlParameter[17];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@PERIOD_TYPE_ID", hid.Value, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@PERIOD_TYPE", "", "String", "In");
                spParam[2] = obj_db.dbParameter("@LAST_UPDATED_BY", "", "Int32", "In");
                spParam[3] = obj_db.dbParameter("@NUMBER_PER_FISCAL_YEAR", "", "Int32", "In");
                spParam[4] = obj_db.dbParameter("@YEAR_TYPE_IN_NAME", "", "String", "In");
                spParam[5] = obj_db.dbParameter("@USER_PERIOD_TYPE", "", "String", "In");
                spParam[6] = obj_db.dbParameter("@CREATED_BY", "", "Int32", "In");
                spParam[7] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "", "Int32", "In");
                spParam[8] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
                spParam[9] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[10] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[11] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[12] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[13] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[14] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
                // Here @POUT goes in as an empty input, because the delete call reads nothing
                // back.
                spParam[15] = obj_db.dbParameter("@POUT", "", "Int32", "In");
                spParam[16] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                obj_db.ExecuteSP_NoReturnVal("SP_DML_GL_PERIOD_TYPES", spParam);

                // Rebinding drops the deleted row and builds the four blank rows again before the
                // message is shown.
                GetAll();

                divmessage.Visible = true;
                lbl_msg.Text = Global.delete_msg;
            }
            else if(e.CommandName == "gEdit")
            {
                TextBox prnam = (TextBox)GridView2.Rows[index].FindControl("txt_pr_type");
                TextBox num = (TextBox)GridView2.Rows[index].FindControl("txt_pr_year");
                TextBox desc = (TextBox)GridView2.Rows[index].FindControl("txt_desc");
                prnam.Enabled = true;
                num.Enabled = true;
                desc.Enabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Runs for each data row during DataBind, blank rows included. Each run calls the lookup
        /// procedure, so a grid of n rows makes n lookup queries. A row whose hid_type is empty
        /// keeps the select entry chosen.
        /// </summary>
        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddltype = e.Row.FindControl("ddl_type") as DropDownList;
                HiddenField hidtype = e.Row.FindControl("hid_type") as HiddenField;

                obj_db = new Database();
                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PERD_SET_TPE", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddltype.DataValueField = "id";
                    ddltype.DataTextField = "desc";
                    ddltype.DataSource = ds.Tables[0];
                    ddltype.DataBind();
                    ListItem lsi = new ListItem("---- Select ----", "");
                    ddltype.Items.Insert(0, lsi);
                }
                else
                {
                    ListItem lsi = new ListItem("No Data Found.", "");
                    ddltype.Items.Insert(0, lsi);

                }

                if (hidtype.Value != "")
                {
                    // hid_type must hold an id that is in the lookup list. DropDownList rejects
                    // any other SelectedValue with an ArgumentOutOfRangeException.
                    ddltype.SelectedValue = hidtype.Value;
                }
            }
        }
    }
}
