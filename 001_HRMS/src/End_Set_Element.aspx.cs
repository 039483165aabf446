/*
 * Edits one end-settlement element: a header holding element type, name, min and max values and a
 * date range, plus its detail lines in GridView2. The header id lives in the hid_set_elemn hidden
 * field. It is decrypted from the id query string on first load and stays empty for a new record.
 * After a header save it is replaced by the value the DML call returns, and later line saves read
 * it to link each line to that header. Dates go through Global.DMYtoYMD before each DML call, and
 * a header save turns them back with Global.YMDtoDMY. Line rows get both element lists in
 * RowDataBound and are saved one at a time through the gadd row command.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class End_Set_Element : System.Web.UI.Page
    {
        Database obj_db;
        /// <summary>
        /// Every helper reuses these fields and allocates a fresh array sized for its own
        /// procedure, so nothing carries over between calls.
        /// </summary>
        private SqlParameter[] spParams;
        private DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with its default arguments ends the request, so nothing below runs
            // unless both session keys are present.
            if (Session["s_id"] == null || Session["u_id"] == null)
            { Response.Redirect("/Login1.aspx"); }
            if (!IsPostBack)
            {
                // The element list is bound before GetAll, so setting ddl_elem.SelectedValue from
                // the stored ELEMENT_TYPE_ID finds a matching item.
                BindElements();
                if (Request.QueryString["id"] != null)
                {
                    hid_set_elemn.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                    // GridView2 is shown here for an existing header; for a new one,
                    // btn_save_Click shows it after the first insert.
                    GridView2.Visible = true;
                }
                // Also runs for a new record while hid_set_elemn is still empty, so the grid
                // always gets at least the blank row that GetAllDtl appends.
                GetAllDtl();
            }
        }
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@END_SET_ELEMENT_HEADER_ID", hid_set_elemn.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SLC_END_SET_ELEMENT_HEADER", spParams);
            // If no header matches, the form fields keep what they were rendered with.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_elem.SelectedValue = ds.Tables[0].Rows[0]["ELEMENT_TYPE_ID"].ToString();
                txt_name.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                txt_full.Text= ds.Tables[0].Rows[0]["MAX_VAL"].ToString();
                txt_hlf.Text= ds.Tables[0].Rows[0]["MIN_VAL"].ToString();
                txt_date_frm.Text = ds.Tables[0].Rows[0]["DATE_FROM"].ToString();
                txt_date_to.Text = ds.Tables[0].Rows[0]["DATE_TO"].ToString();
            }
        }
        private void GetAllDtl()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@END_SET_ELEMENT_HEADER_ID", hid_set_elemn.Value, "String", "In");
            spParams[1] = obj_db.dbParameter("@END_SET_ELEMENT_LINE_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SLC_END_SET_ELEMENT_LINES", spParams);
            // A new empty row is appended before binding, so GridView2 always has one extra row
            // for entering a line, even when the header has no lines.
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            GridView2.DataSource = ds;
            GridView2.DataBind();
        }
        private void BindElements()
        {
            obj_db = new Database();
            ds = new DataSet();
            // The id and desc aliases match the DataValueField and DataTextField set below.
            ds = obj_db.Local_GetDataSet("select ELEMENT_TYPE_ID as id,ELEMENT_NAME as [desc] from PAY_ELEMENT_TYPES");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_elem.DataValueField = "id";
                ddl_elem.DataTextField = "desc";
                ddl_elem.DataSource = ds;
                ddl_elem.DataBind();
                // The placeholder has an empty value and is inserted after DataBind, which would
                // otherwise clear it; ddl_elem_SelectedIndexChanged skips it by testing
                // SelectedIndex > 0.
                ListItem item = new ListItem("--- Select ---", "");
                ddl_elem.Items.Insert(0, item);
            }
        }
        private void DML(string dml_type)
        {
            // The text boxes themselves are rewritten here, so the caller has to convert them back
            // afterwards, as btn_save_Click does.
            txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);

            obj_db = new Database();
            spParams = new SqlParameter[12];
            spParams[0] = obj_db.dbParameter("@END_SET_ELEMENT_HEADER_ID", hid_set_elemn.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@NAME", txt_name.Text, "String", "In");
            spParams[2] = obj_db.dbParameter("@ELEMENT_TYPE_ID", ddl_elem.SelectedValue, "Int32", "In");
            spParams[3] = obj_db.dbParameter("@MIN_VAL", txt_hlf.Text, "Int32", "In");
            spParams[4] = obj_db.dbParameter("@MAX_VAL", txt_full.Text, "Int32", "In");
            spParams[5] = obj_db.dbParameter("@DATE_FROM", txt_date_frm.Text, "DateTime", "In");
            spParams[6] = obj_db.dbParameter("@DATE_TO", txt_date_to.Text, "DateTime", "In");
            // Created-by and updated-by both come from u_id; the login parameter comes from s_id.
            spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[8] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            // btn_save_Click passes "I" or "U" depending on whether hid_set_elemn is empty.
            spParams[10] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParams[11] = obj_db.dbParameter("@POUT", Convert.DBNull.ToString(), "Int32", "Out");

            // Index 11 is the @POUT slot. The returned string becomes the header id, so after an
            // insert the next save takes the update branch and line saves carry this id.
            hid_set_elemn.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_END_SET_ELEMENT_HEADER", spParams, 11);
        }
        /// <summary>
        /// Saves one detail line from values read out of a GridView2 row. The header id comes from
        /// hid_set_elemn and the name from txt_name, so a header must have been saved first.
        /// </summary>
        private void DML_DTL(string dml_type,string dtl_id,string element_id ,string date_frm , string date_to , string cal_elem)
        {
            date_frm = Global.DMYtoYMD(date_frm);
            date_to = Global.DMYtoYMD(date_to);
            
            obj_db = new Database();
            spParams = new SqlParameter[12];
            // Slots are filled out of order (10 and 11 appear in the middle), but all twelve are
            // set, and slot 9 is the @POUT index passed below.
            spParams[0] = obj_db.dbParameter("@END_SET_ELEMENT_HEADER_ID", hid_set_elemn.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@END_SET_ELEMENT_LINE_ID", dtl_id, "Int32", "In");
            spParams[2] = obj_db.dbParameter("@ELEMENT_TYPE_ID",element_id, "Int32", "In");
            spParams[10] = obj_db.dbParameter("@NAME", txt_name.Text, "String", "In");
            spParams[3] = obj_db.dbParameter("@DATE_FROM", date_frm, "DateTime", "In");
            spParams[4] = obj_db.dbParameter("@DATE_TO", date_to, "DateTime", "In");
            spParams[5] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[11] = obj_db.dbParameter("@CALCULATE_ELEMENT", cal_elem, "Int32", "In");
            spParams[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[7] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[8] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParams[9] = obj_db.dbParameter("@POUT", Convert.DBNull.ToString(), "Int32", "Out");

            // The returned value is not kept; GridView2_RowCommand reloads the grid with GetAllDtl
            // to show the saved line.
            obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_END_SET_ELEMENT_LINES", spParams, 9);
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hidden id means no header has been saved yet, so the first click inserts
            // and every later click updates the same header.
            if (hid_set_elemn.Value=="")
            {
                DML("I");
                diverrorMessage.Visible = false;
                divMessage.Visible = true;
                lblMessage.Text = Global.save_msg;
                // Opens the line grid once a header id exists to attach lines to.
                GridView2.Visible = true;
            }
            else if(hid_set_elemn.Value!="")
            {
                DML("U");
                diverrorMessage.Visible = false;
                divMessage.Visible = true;
                lblMessage.Text = Global.update_msg;
            }
            // DML left the boxes in year-month-day form; these calls put them back for display.
            txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);

            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/PAYROLL/End Settlement Elements/EndSett_Index.aspx");
        }
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow selectedRow;
            // Same NamingContainer lookup as in the index page: the clicked LinkButton's container
            // is its row.
            selectedRow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if(e.CommandName=="gadd")
            {
                // Controls are found by ID inside the clicked row.
                HiddenField hid_elem_line = (HiddenField)selectedRow.FindControl("hid_elem_line");
                DropDownList ddl_ele = (DropDownList)selectedRow.FindControl("ddl_elem");
                TextBox txt_frm = (TextBox)selectedRow.FindControl("txt_date_frm");
                DropDownList ddl_cal_elem = (DropDownList)selectedRow.FindControl("ddl_cal_elem");
                // This local named txt_date_frm holds the row's txt_dateto box and hides the page
                // field of the same name inside this block.
                TextBox txt_date_frm = (TextBox)selectedRow.FindControl("txt_dateto");
                // An empty line id inserts a new line; any other value updates that line.
                if (hid_elem_line.Value=="")
                {
                    DML_DTL("I", hid_elem_line.Value, ddl_ele.SelectedValue, txt_frm.Text,txt_date_frm.Text ,ddl_cal_elem.SelectedValue);
                    // Reloading rebinds every line and appends a fresh blank entry row.
                    GetAllDtl();
                    diverrorMessage.Visible = false;
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if(hid_elem_line.Value!="")
                {
                    DML_DTL("U", hid_elem_line.Value, ddl_ele.SelectedValue, txt_frm.Text, txt_date_frm.Text, ddl_cal_elem.SelectedValue);
                    GetAllDtl();
                    diverrorMessage.Visible = false;
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }
            }
        }
        /// <summary>
        /// Same PAY_ELEMENT_TYPES query and placeholder as BindElements, applied to whichever
        /// drop-down is passed in.
        /// </summary>
        private void BindGridElement(DropDownList ddl)
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select ELEMENT_TYPE_ID as id,ELEMENT_NAME as [desc] from PAY_ELEMENT_TYPES");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl.DataValueField = "id";
                ddl.DataTextField = "desc";
                ddl.DataSource = ds;
                ddl.DataBind();
                ListItem item = new ListItem("--- Select ---", "");
                ddl.Items.Insert(0, item);
            }
        }
        /// <summary>
        /// For each data row, both drop-downs are rebuilt with one query each, so five rows cost
        /// ten queries. Each list is then set from a hidden field holding the row's stored id.
        /// </summary>
        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_ele = (DropDownList)e.Row.FindControl("ddl_elem");
                DropDownList ddl_cal_elem = (DropDownList)e.Row.FindControl("ddl_cal_elem");
                HiddenField hid_elem = (HiddenField)e.Row.FindControl("hid_elem");
                HiddenField hid_cal_elem = (HiddenField)e.Row.FindControl("hid_cal_elem");
                BindGridElement(ddl_ele);
                BindGridElement(ddl_cal_elem);
                // An empty hidden value, as in the blank entry row, leaves the placeholder
                // selected.
                if(hid_elem.Value!="")
                {
                    ddl_ele.SelectedValue = hid_elem.Value;
                }
                if (hid_cal_elem.Value != "")
                {
                    ddl_cal_elem.SelectedValue = hid_cal_elem.Value;
                }
            }
        }
        protected void ddl_elem_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder, so only a real element copies its display text into
            // txt_name.
            if(ddl_elem.SelectedIndex>0)
            {
                txt_name.Text = ddl_elem.SelectedItem.Text;
            }
        }
    }
}
