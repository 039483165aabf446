/*
 * Maintains daily currency conversion rates on one ASP.NET page. It fills the currency and type
 * lists, shows every stored rate in GridView1, and inserts, updates or deletes rates through the
 * SP_DML_GL_DAILY_CONVERSION_RATE procedure. The hidden field hid_rate holds the id of the row the
 * form shows: an empty value makes the save button insert, and any other value makes it update
 * that row. New rates are saved as a pair, one row per direction with the two rates swapped, and a
 * second date-wise form inserts such a pair for each day of a range. Most steps catch their own
 * errors and show the message in diverrmessage.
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

namespace HRMS.GL.Conversion_Rate
{
    public class Conversion_rate : System.Web.UI.Page
    {
        /// <summary>
        /// Scratch state shared by all the data methods; each one assigns these fields afresh
        /// before reading them, so nothing carries over from one call to the next.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        protected ScriptManager scriptManager;
        protected UpdatePanel upMain;
        protected Button btn_save;
        protected Button btn_cancel;
        protected HtmlGenericControl divmessage;
        protected Label lbl_msg;
        protected HtmlGenericControl diverrmessage;
        protected Label lbl_err_msg;
        /// <summary>
        /// Id of the rate row the form is showing, or empty for a new one. Save overwrites it with
        /// the string its procedure call returns, and the grid's edit command sets it from the
        /// row's first cell.
        /// </summary>
        protected HiddenField hid_rate;
        protected DropDownList ddl_from;
        protected HtmlGenericControl Label1;
        protected DropDownList ddl_to;
        protected HtmlGenericControl Label3;
        protected DropDownList ddl_type;
        protected HtmlGenericControl lbl_frm;
        protected TextBox txt_show_convo_rate;
        protected RequiredFieldValidator req_show_convo_rate;
        protected HtmlGenericControl lbl_to;
        protected TextBox txt_show_inv_convo_rate;
        protected RequiredFieldValidator req_show_inv_convo_rate;
        protected HtmlGenericControl Label2;
        protected TextBox txt_from_date;
        protected HtmlGenericControl Label4;
        protected TextBox txt_to_date;
        protected HtmlButton btn_popup;
        protected GridView GridView1;
        protected HtmlGenericControl Label6;
        protected DropDownList ddl_d_frm;
        protected HtmlGenericControl Label7;
        protected DropDownList ddl_d_to;
        protected HtmlGenericControl lbl_d_frm;
        protected TextBox txt_d_frm;
        protected HtmlGenericControl lbl_d_to;
        protected TextBox txt_d_to;
        protected HtmlGenericControl Label8;
        protected TextBox txt_d_frmdate;
        protected HtmlGenericControl Label9;
        protected TextBox txt_d_todate;
        protected HtmlGenericControl Label10;
        protected DropDownList ddl_d_type;
        protected Button btn_save_datewise;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are needed later, because Save reads them as the creating user and
            // login; Response.Redirect ends the request here, so the rest of the page does not
            // run.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // The lists are filled only on the first request; on postbacks view state keeps their
            // items and selections.
            if (!IsPostBack)
            {
                Get_Currency(ddl_from);
                Get_Currency(ddl_to);

                Get_Currency(ddl_d_frm);
                Get_Currency(ddl_d_to);

                bind_type();
                bind_d_type();
                GetAllGrid();
                // The list's edit link passes the row's id: the form shows that row, and a save updates it.
                if (Request.QueryString["id"] != null)
                {
                    // GetAll runs only after the lists are bound because it selects values in
                    // them; a stored code that is not in a list makes the SelectedValue setter
                    // throw, and GetAll's catch reports it.
                    hid_rate.Value = Global.Decrypt(Request.QueryString["id"]);
                    GetAll();
                }
            }
        }

        private void Save(string dml_type, string from_cur, string to_cur, string from_date, string to_date, string type, string show_rate, string conv_rate)
        {
            try
            {
                // The date strings are reordered by Global.DMYtoYMD before they become DateTime
                // parameters.
                from_date = Global.DMYtoYMD(from_date);
                to_date = Global.DMYtoYMD(to_date);
                obj_db = new Database();
                // The 22 slots are filled out of index order: index 21 holds the to-date, and
                // index 20 (@POUT) is the position passed to the call at the end.
                spParam = new SqlParameter[22];
                spParam[0] = obj_db.dbParameter("@Conversion_rate_id", hid_rate.Value, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@FROM_CURRENCY", from_cur, "String", "In");
                spParam[2] = obj_db.dbParameter("@TO_CURRENCY", to_cur, "String", "In");
                spParam[3] = obj_db.dbParameter("@CONVERSION_DATE", from_date, "DateTime", "In");
                spParam[21] = obj_db.dbParameter("@CONVERSION_TO_DATE", to_date, "DateTime", "In");
                spParam[4] = obj_db.dbParameter("@CONVERSION_TYPE", type, "String", "In");
                spParam[5] = obj_db.dbParameter("@CONVERSION_RATE", "", "Int32", "In");
                spParam[6] = obj_db.dbParameter("@STATUS_CODE", "", "String", "In");
                // Both the creator and the last updater are set to the current user on every call,
                // insert or update alike.
                spParam[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[10] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
                spParam[11] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[12] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[13] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[14] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[15] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[16] = obj_db.dbParameter("@RATE_SOURCE_CODE", "", "String", "In");
                spParam[17] = obj_db.dbParameter("@show_inverse_conversion_rate", show_rate, "Double", "In");
                spParam[18] = obj_db.dbParameter("@show_conversion_rate", conv_rate, "Double", "In");
                spParam[19] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
                spParam[20] = obj_db.dbParameter("@POUT", "0", "Int32", "In");
                // The returned string replaces hid_rate, so a following Save in the same request
                // sends that value as its id.
                hid_rate.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_DAILY_CONVERSION_RATE", spParam, 20);
            }
            catch (Exception exp)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = exp.Message;
            }
        }
        /// <summary>
        /// Loads the row whose id is in hid_rate into the single-period form, using only the first
        /// returned row; an empty result leaves the form as it was.
        /// </summary>
        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@Conversion_rate_id", hid_rate.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_GL_DAILY_CONVERSION_RATE", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_from.SelectedValue = ds.Tables[0].Rows[0]["FROM_CURRENCY"].ToString();
                    ddl_to.SelectedValue = ds.Tables[0].Rows[0]["TO_CURRENCY"].ToString();
                    txt_from_date.Text = ds.Tables[0].Rows[0]["CONVERSION_DATE"].ToString();
                    txt_to_date.Text = ds.Tables[0].Rows[0]["CONVERSION_TO_DATE"].ToString();
                    ddl_type.SelectedValue = ds.Tables[0].Rows[0]["CONVERSION_TYPE"].ToString();
                    // The columns cross over here the same way Save's parameters do:
                    // show_conversion_rate fills the inverse box and show_inverse_conversion_rate
                    // fills the rate box, so loading and then saving writes each value back to its
                    // own column.
                    txt_show_inv_convo_rate.Text = ds.Tables[0].Rows[0]["show_conversion_rate"].ToString();
                    txt_show_convo_rate.Text = ds.Tables[0].Rows[0]["show_inverse_conversion_rate"].ToString();
                    // The labels name each box's direction; with A selected as the source and B as
                    // the target they read "A To B" and "B To A".
                    lbl_frm.InnerText = ddl_from.SelectedValue + " To " + ddl_to.SelectedValue;
                    lbl_to.InnerText = ddl_to.SelectedValue + " To " + ddl_from.SelectedValue;
                }
            }
            catch (Exception exp)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = exp.Message;
            }
        }
        /// <summary>
        /// Refills GridView1 with every rate row, calling the same procedure as GetAll but with "%"
        /// in place of one id.
        /// </summary>
        private void GetAllGrid()
        {
            try
            {
                obj_db = new Database();
                spParam = new SqlParameter[1];
                ds = new DataSet();
                spParam[0] = obj_db.dbParameter("@Conversion_rate_id", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_GL_DAILY_CONVERSION_RATE", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds;
                    GridView1.DataBind();

                }
                else
                {
                    // Binding null on an empty result clears rows left from an earlier bind.
                    GridView1.DataSource = null;
                    GridView1.DataBind();
                }
            }
            catch (Exception exp)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = exp.Message;
            }
        }

        /// <summary>
        /// Fills one currency list with codes from FND_CURRENCIES, each code serving as both value
        /// and text; Page_Load calls it once per list, so four queries run.
        /// </summary>
        private void Get_Currency(DropDownList ddl)
        {
            try
            {
                obj_db = new Database();
                ds = obj_db.Local_GetDataSet("select CURRENCY_CODE as id from FND_CURRENCIES");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl.DataValueField = "id";
                    ddl.DataTextField = "id";
                    ddl.DataSource = ds.Tables[0];
                    ddl.DataBind();
                    // The placeholder is inserted after DataBind because binding replaces the
                    // list's items; its empty value is what ddl_d_frm_SelectedIndexChanged tests
                    // for.
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, item);
                }
                else
                {
                    // With no currencies the list holds only this item, whose value is also empty.
                    ListItem item = new ListItem("No Data Found.", "");
                    ddl.Items.Insert(0, item);
                }
            }
            catch (Exception exp)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = exp.Message;
            }
        }
        /// <summary>
        /// Fills the single-period type list; desc is bracketed because DESC is a reserved word in
        /// SQL.
        /// </summary>
        private void bind_type()
        {
            try
            {
                obj_db = new Database();
                ds = obj_db.Local_GetDataSet("select conversion_type as id,user_conversion_type as [desc] from GL_DAILY_CONVERSION_TYPES");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_type.DataValueField = "id";
                    ddl_type.DataTextField = "desc";
                    ddl_type.DataSource = ds.Tables[0];
                    ddl_type.DataBind();
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_type.Items.Insert(0, item);
                }
                else
                {
                    ListItem item = new ListItem("No Data Found.", "");
                    ddl_type.Items.Insert(0, item);
                }
            }
            catch (Exception exp)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = exp.Message;
            }
        }
        /// <summary>
        /// Fills the date-wise type list from the lookup procedure for the type "CNVRSN_RT_TYP";
        /// the result must carry id and desc columns for the binding below.
        /// </summary>
        private void bind_d_type()
        {
            try
            {
                obj_db = new Database();
                 spParam = new SqlParameter[1];
                 spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "CNVRSN_RT_TYP", "String", "In");
                 ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_d_type.DataValueField = "id";
                    ddl_d_type.DataTextField = "desc";
                    ddl_d_type.DataSource = ds.Tables[0];
                    ddl_d_type.DataBind();
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_d_type.Items.Insert(0, item);
                }
                else
                {
                    ListItem item = new ListItem("No Data Found.", "");
                    ddl_d_type.Items.Insert(0, item);
                }
            }
            catch (Exception exp)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = exp.Message;
            }
        }
        #region Events

        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // With rates A to B of 0.9 and B to A of 1.1111, the insert path saves A→B sending
                // 0.9 and 1.1111, then B→A sending 1.1111 and 0.9; the update path changes only
                // the row shown.
                if (hid_rate.Value == "")
                {
                    Save("I", ddl_from.SelectedValue, ddl_to.SelectedValue, txt_from_date.Text, txt_to_date.Text, ddl_type.SelectedValue, txt_show_convo_rate.Text, txt_show_inv_convo_rate.Text);
                    // By the time this second call runs, hid_rate holds the value returned by the
                    // first Save.
                    Save("I", ddl_to.SelectedValue, ddl_from.SelectedValue, txt_from_date.Text, txt_to_date.Text, ddl_type.SelectedValue, txt_show_inv_convo_rate.Text, txt_show_convo_rate.Text);
                  
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_rate.Value != "")
                {
                    Save("U", ddl_from.SelectedValue, ddl_to.SelectedValue, txt_from_date.Text, txt_to_date.Text, ddl_type.SelectedValue, txt_show_convo_rate.Text, txt_show_inv_convo_rate.Text);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }

                // The grid is re-queried so the rows just written appear.
                GetAllGrid();
                txt_from_date.Text = Global.YMDtoDMY(txt_from_date.Text);
                txt_to_date.Text = Global.YMDtoDMY(txt_to_date.Text);
            }
            catch (Exception exp)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = exp.Message;
            }
        }
        /// <summary>
        /// Inserts one pair of rows, one per direction, for every day from the date-wise from-date
        /// to its to-date.
        /// </summary>
        protected void btn_save_datewise_Click(object sender, EventArgs e)
        {
            // The date-wise rows are always new; the single-period form keeps the row it shows.
            string single_rate = hid_rate.Value;
            try
            {
            // Clearing the id makes the first Save send an empty id; each later Save sends
            // whatever the call before it returned.
            hid_rate.Value = "";
            if (hid_rate.Value == "")
            {
                // Convert.ToDateTime parses with the server's current culture; text it cannot read
                // throws here, and the catch below reports it before anything is saved.
                DateTime frm = Convert.ToDateTime(txt_d_frmdate.Text);
                DateTime to = Convert.ToDateTime(txt_d_todate.Text);
                // The range includes both ends: the 1st to the 3rd gives three days and six rows.
                // A from-date after the to-date runs no iteration and shows no message.
                for (DateTime dt = frm; dt <= to; dt = dt.AddDays(+1))
                {
                    // Save takes the dates day-first (dd-MM-yyyy), as the date boxes hold them.
                    Save("I", ddl_d_frm.SelectedValue, ddl_d_to.SelectedValue, dt.ToString("dd-MM-yyyy"), dt.ToString("dd-MM-yyyy"), ddl_d_type.SelectedValue, txt_d_frm.Text, txt_d_to.Text);
                    // The reverse direction swaps both the currencies and the two rate boxes.
                    Save("I", ddl_d_to.SelectedValue, ddl_d_frm.SelectedValue, dt.ToString("dd-MM-yyyy"), dt.ToString("dd-MM-yyyy"), ddl_d_type.SelectedValue, txt_d_to.Text, txt_d_frm.Text);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                    // The grid is re-queried on every day of the range, so a 30-day range reloads
                    // it 30 times.
                    GetAllGrid();
                }
            }
            }
            catch (Exception exp)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = exp.Message;
            }
            // Sits after the catch, so the single-period form gets its row id back whether the
            // loop finished or failed.
            hid_rate.Value = single_rate;
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Leaves for the index page without saving anything in the form.
            Response.Redirect("Conversion_Rate_Index.aspx");
        }

        protected void ddl_d_frm_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The placeholder's empty value is skipped; the label shows the source code alone
            // until a target currency is picked.
            if (ddl_d_frm.SelectedValue != "")
            {
                lbl_d_frm.InnerText = ddl_d_frm.SelectedValue;
            }
        }
        protected void ddl_d_to_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbl_d_frm.InnerText = "";
            // With A as source and B as target the labels read "A To B" and "B To A"; an empty
            // source gives " To B".
            lbl_d_frm.InnerText = ddl_d_frm.SelectedValue+" To "+ddl_d_to.SelectedValue;
            lbl_d_to.InnerText = ddl_d_to.SelectedValue+" To "+ddl_d_frm.SelectedValue;
        }
        /// <summary>
        /// Fills the inverse box from the rate just typed: 4 gives 0.25, and 3 gives 1/3 rounded to
        /// four places, 0.3333.
        /// </summary>
        protected void txt_d_frm_TextChanged(object sender, EventArgs e)
        {
            if (txt_d_frm.Text != "")
            {
                double value = 1 / Convert.ToDouble(txt_d_frm.Text);
                txt_d_to.Text = Convert.ToDouble(Math.Round(value, 4)).ToString();
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command must come from a LinkButton inside a grid row; any other source
                // fails the cast, and the catch below reports it.
                GridViewRow selectedRow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                String Id = selectedRow.Cells[0].Text.ToString();

                if (e.CommandName == "gEdit")
                {
                    // Setting hid_rate here puts the form into update mode, so the next save
                    // updates this row; the values come from the grid's cells, not from a fresh
                    // read.
                    hid_rate.Value = selectedRow.Cells[0].Text.ToString();
                    // Cell texts must match list values exactly; a mismatch makes the setter
                    // throw, and the fields set before it keep their new values.
                    ddl_from.SelectedValue = selectedRow.Cells[1].Text.ToString();
                    ddl_to.SelectedValue = selectedRow.Cells[2].Text.ToString();
                    txt_from_date.Text = selectedRow.Cells[3].Text.ToString();
                    // An empty grid cell renders as "&nbsp;", which is stripped so the to-date box
                    // comes out empty.
                    txt_to_date.Text = selectedRow.Cells[8].Text.Replace("&nbsp;", "");
                    ddl_type.SelectedValue = selectedRow.Cells[4].Text.ToString();
                    // Cell 7 (Rate) fills the rate box and cell 6 (Inverse Rate) the inverse one, as they were saved; cell 8 (To Date) the to-date box above. Cell 5 is not read.
                    txt_show_convo_rate.Text = selectedRow.Cells[7].Text.ToString();
                    txt_show_inv_convo_rate.Text = selectedRow.Cells[6].Text.ToString();
                    
                    lbl_frm.InnerText = ddl_from.SelectedValue + " To " + ddl_to.SelectedValue;
                    lbl_to.InnerText = ddl_to.SelectedValue + " To " + ddl_from.SelectedValue;
                }
                else if (e.CommandName == "gDelete")
                {
                    // Only the id from cell 0 and the "D" type carry meaning here; every other
                    // parameter is sent empty, and just the row shown in this grid row is
                    // targeted.
                    Id = selectedRow.Cells[0].Text.ToString();
                    obj_db = new Database();
                    spParam = new SqlParameter[22];
                    ds = new DataSet();
                    spParam[0] = obj_db.dbParameter("@Conversion_rate_id", Id, "Int32", "In");
                    spParam[1] = obj_db.dbParameter("@FROM_CURRENCY", "", "String", "In");
                    spParam[2] = obj_db.dbParameter("@TO_CURRENCY", "", "String", "In");
                    spParam[3] = obj_db.dbParameter("@CONVERSION_DATE", "", "DateTime", "In");
                    spParam[4] = obj_db.dbParameter("@CONVERSION_TYPE", "", "String", "In");
                    spParam[5] = obj_db.dbParameter("@CONVERSION_RATE", "", "Int32", "In");
                    spParam[6] = obj_db.dbParameter("@STATUS_CODE", "", "String", "In");
                    spParam[7] = obj_db.dbParameter("@CREATED_BY", "", "Int32", "In");
                    spParam[8] = obj_db.dbParameter("@LAST_UPDATED_BY", "", "Int32", "In");
                    spParam[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "", "Int32", "In");
                    spParam[10] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
                    spParam[11] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParam[12] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                    spParam[13] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                    spParam[14] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                    spParam[15] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                    spParam[16] = obj_db.dbParameter("@RATE_SOURCE_CODE", "", "String", "In");
                    spParam[17] = obj_db.dbParameter("@show_inverse_conversion_rate", "", "Int32", "In");
                    spParam[18] = obj_db.dbParameter("@show_conversion_rate", "", "Int32", "In");
                    spParam[21] = obj_db.dbParameter("@CONVERSION_TO_DATE", "", "Int32", "In");
                    spParam[19] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
                    // Unlike Save, @POUT is marked as output here and nothing is read back, so
                    // hid_rate keeps its value.
                    spParam[20] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    obj_db.ExecuteSP_NoReturnVal("SP_DML_GL_DAILY_CONVERSION_RATE", spParam);
                    // The grid is re-queried so the deleted row disappears.
                    GetAllGrid();
                   
                }
            }
            catch (Exception exp)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = exp.Message;
            }
        }
        #endregion
    }
}
