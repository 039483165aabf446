/*
 * Edits one tax setup: a master record (name, description, city and date range) and a grid of
 * slabs. Each slab has from and to amounts, a percentage, a fixed amount and its own dates. The
 * master id lives in the hidden field hid_tax. It is decrypted from the "id" query string on first
 * load and replaced by the procedure's output after a save, and every detail read and write sends
 * it as @TAX_ID. Page_Load fills the master fields, then the slab grid, then the city list. The
 * save, detail save and row command handlers write through stored procedures and rebind the grid
 * with GetDetail.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace HRMS.Tax_Setup
{
    public partial class TAX_MASTER : System.Web.UI.Page
    {
        #region OBJECT DECLARATION

        /// <summary>
        /// Scratch objects shared by all methods; each method creates new ones before calling the
        /// database.
        /// </summary>
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds;
        #endregion
        #region LOAD

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // Without an id, hid_tax stays empty, and btn_save_Click takes an empty hid_tax to
                // mean insert.
                if (Request.QueryString["id"] != null)
                {
                    hid_tax.Value = Global.Decrypt(Request.QueryString["id"]);
                    GetAll();
                }
                // Runs even for a new record, in which case @TAX_ID is sent as an empty string.
                GetDetail();
                // City items are bound after GetAll has set ddl_city.SelectedValue. A DropDownList
                // holds a value set before its items exist and applies it at DataBind, so the
                // stored city is still selected.
                GetCity();
            }
        }
        #endregion
        #region METHOD

        private void GetAll()
        {
            try
            {
                db_obj = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[1];
                spParam[0] = db_obj.dbParameter("@TAX_ID", hid_tax.Value, "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_GETALL_TAX_SETUP_MASTER", spParam);
                // Reading Tables[0] assumes the procedure returned a table; if none comes back,
                // the exception is shown in the error label.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // DML later runs DMYtoYMD on these boxes, so they are expected to hold
                    // day-month-year text.
                    txt_strt_date.Text = ds.Tables[0].Rows[0]["FROM_DATE"].ToString();
                    txt_to_date.Text = ds.Tables[0].Rows[0]["TO_DATE"].ToString();
                    ddl_city.SelectedValue = ds.Tables[0].Rows[0]["CITY"].ToString();
                    txt_name.Text = ds.Tables[0].Rows[0]["Name"].ToString();
                    txt_desc.Text = ds.Tables[0].Rows[0]["Description"].ToString();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        private void GetDetail()
        {
            try
            {
                db_obj = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[2];
                spParam[0] = db_obj.Parameter("@TAX_ID", hid_tax.Value, "String", "In");
                spParam[1] = db_obj.Parameter("@TAX_DETAIL_ID", "%", "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_GETALL_TAX_SETUP_DETAIL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Appends nine blank rows after the stored slabs as entry lines for new slabs;
                    // for example, 3 stored slabs give a 12-row grid.
                    for (int i = 0; i < 9; i++)
                    {
                        DataRow dr_single = ds.Tables[0].NewRow();
                        ds.Tables[0].Rows.Add(dr_single);
                    }
                    // Binding a DataSet binds its first table, which now includes the blank rows.
                    GridView1.DataSource = ds;
                    GridView1.DataBind();

                    foreach (GridViewRow g in GridView1.Rows)
                    {
                        TextBox txt_frm_amt = g.FindControl("txt_frm_amt") as TextBox;
                        TextBox txt_to_amt = g.FindControl("txt_to_amt") as TextBox;
                        TextBox txt_per = g.FindControl("txt_per") as TextBox;
                        TextBox txt_fix_amt = g.FindControl("txt_fix_amt") as TextBox;
                        // Rows with both amounts filled are stored slabs and are locked, while
                        // blank rows stay editable. The date boxes are not locked, and the g_add
                        // command re-enables a locked row.
                        if (txt_frm_amt.Text != "" && txt_to_amt.Text != "")
                        {
                            txt_frm_amt.Enabled = false;
                            txt_to_amt.Enabled = false;
                            txt_per.Enabled = false;
                            txt_fix_amt.Enabled = false;
                        }
                           
                    }
                }
                else
                {
                    
                    // With no stored slabs, the grid shows nine blank rows.
                    for (int j = 0; j < 9; j++)
                    {
                        DataRow dr_single = ds.Tables[0].NewRow();
                        ds.Tables[0].Rows.Add(dr_single);
                    }
                    GridView1.DataSource = ds;
                    GridView1.DataBind();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        private void GetCity()
        {
            try
            {
                db_obj = new Database();
                ds = new DataSet();
                spParam = new SqlParameter[1];
                spParam[0] = db_obj.dbParameter("@LOOKUP_TYPE", "CITY_LIST", "String", "In");
                ds = db_obj.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The lookup rows supply "id" as the item value and "desc" as the shown text.
                    ddl_city.DataValueField = "id";
                    ddl_city.DataTextField = "desc";
                    ddl_city.DataSource = ds.Tables[0];
                    ddl_city.DataBind();
                    // The placeholder is inserted after binding so it is first, and its value is
                    // empty.
                    ListItem l = new ListItem("---- Select ----", "");
                    ddl_city.Items.Insert(0, l);
                }
                else
                {
                    // With no cities, the list holds only this item, whose value is empty.
                    ListItem l = new ListItem("No Data Found.", "");
                    ddl_city.Items.Insert(0, l);
                }

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        private void DML(string dml_type)
        {
            try
            {
                // The date boxes are rewritten in place as year-month-day for the parameters.
                // btn_save_Click converts them back after this returns, even when this method
                // fails.
                txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);
                txt_to_date.Text = Global.DMYtoYMD(txt_to_date.Text);
                db_obj = new Database();
                // Eleven slots are filled out of order; name and description sit at 9 and 10.
                spParam = new SqlParameter[11];
                spParam[0] = db_obj.dbParameter("@TAX_ID", hid_tax.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@FROM_DATE", txt_strt_date.Text, "DateTime", "In");
                spParam[2] = db_obj.dbParameter("@TO_DATE", txt_to_date.Text, "DateTime", "In");
                spParam[3] = db_obj.dbParameter("@CITY", ddl_city.SelectedValue, "Int32", "In");
                spParam[9] = db_obj.dbParameter("@NAME", txt_name.Text, "String", "In");
                spParam[10] = db_obj.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
                spParam[4] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[5] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[6] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[7] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[8] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // Index 7 is @P_OUT. Its value replaces hid_tax, so after an insert the page holds
                // the new id, the next save updates, and new slabs attach to it.
                hid_tax.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_TAX_SETUP_MASTER", spParam, 7);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Writes one slab; the caller has already stripped commas from the amounts, and the dates
        /// are converted here from day-month-year.
        /// </summary>
        private void DML_DETAIL(string dml_type, string id, string frm_amt, string to_amt, string per, string fix_amt, string date_frm, string date_to)
        {
            try
            {
                date_frm = Global.DMYtoYMD(date_frm);
                date_to = Global.DMYtoYMD(date_to);
                db_obj = new Database();
                spParam = new SqlParameter[13];
                spParam[0] = db_obj.dbParameter("@TAX_ID", hid_tax.Value, "Int32", "In");
                spParam[1] = db_obj.dbParameter("@TAX_DETAIL_ID", id, "Int32", "In");
                spParam[2] = db_obj.dbParameter("@FROM_AMOUNT", frm_amt, "Double", "In");
                spParam[3] = db_obj.dbParameter("@TO_AMOUNT", to_amt, "Double", "In");
                spParam[4] = db_obj.dbParameter("@PERSENTAGE", per, "Double", "In");
                spParam[5] = db_obj.dbParameter("@FIX_AMOUNT", fix_amt, "Double", "In");
                spParam[11] = db_obj.dbParameter("@FROM_DATE", date_frm, "DateTime", "In");
                spParam[12] = db_obj.dbParameter("@TO_DATE", date_to, "DateTime", "In");
                spParam[6] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[7] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[8] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[9] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[10] = db_obj.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // The output at index 9 is read, but only into the local id.
                id = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_TAX_SETUP_DETAIL", spParam, 9);
            }
            catch (Exception ex)
            {
                // Turning the error panel on is how callers detect failure, since they show the
                // success panel only when this stays hidden.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        #endregion
        #region BUTTON

        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // The error panel is reset first, so that after DML returns,
                // !diverrmessage.Visible reflects only this save's outcome.
                diverrmessage.Visible = false;
                // An empty hid_tax means insert ("I"); otherwise the record is updated ("U").
                if (hid_tax.Value == "")
                {
                    DML("I");
                    divmessage.Visible = !diverrmessage.Visible;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_tax.Value != "")
                {
                    DML("U");
                    divmessage.Visible = !diverrmessage.Visible;
                    lbl_msg.Text = Global.update_msg;
                }
                // Undoes DML's in-place conversion so the boxes show day-month-year again.
                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
                txt_to_date.Text = Global.YMDtoDMY(txt_to_date.Text);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("TAX_index.aspx");
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        protected void btn_save_dtl_Click(object sender, EventArgs e)
        {
            try
            {
                diverrmessage.Visible = false;
                // Each row is saved only when both amount boxes are filled, so untouched blank
                // rows are skipped. An empty hid_tax_dtl means insert; otherwise the row is
                // updated.
                foreach (GridViewRow g in GridView1.Rows)
                {
                    string id = (g.FindControl("hid_tax_dtl") as HiddenField).Value;
                    // Commas are removed so text such as "1,000" becomes "1000" before it is sent
                    // as a Double; the percentage is sent as typed.
                    string frm_amt = (g.FindControl("txt_frm_amt") as TextBox).Text.Replace(",","");
                    string to_amt = (g.FindControl("txt_to_amt") as TextBox).Text.Replace(",", "");
                    string per = (g.FindControl("txt_per") as TextBox).Text;
                    string fix_amt = (g.FindControl("txt_fix_amt") as TextBox).Text.Replace(",", "");

                    string frm_date = (g.FindControl("txt_frm_date") as TextBox).Text;
                    string to_date = (g.FindControl("txt_to_date") as TextBox).Text;

                    if (id == "" && frm_amt != "" && to_amt != "")
                    {
                        DML_DETAIL("I", id, frm_amt, to_amt, per, fix_amt, frm_date, to_date);
                        // diverrmessage is reset only once before the loop, so after one failed
                        // row the success panel stays hidden for every later row.
                        divmessage.Visible = !diverrmessage.Visible;
                        lbl_msg.Text = Global.save_msg;
                        // Rebinding reloads the stored slabs, locks the saved ones and adds nine
                        // fresh blank rows.
                        GetDetail();
                    }
                    else if (id != "" && frm_amt != "" && to_amt != "")
                    {
                        DML_DETAIL("U", id, frm_amt, to_amt, per, fix_amt, frm_date, to_date);
                        divmessage.Visible = !diverrmessage.Visible;
                        lbl_msg.Text = Global.update_msg;
                        GetDetail();
                    }
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The LinkButton's naming container is its GridViewRow, whose index selects the
                // controls of that row.
                int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                HiddenField tax_id = (HiddenField)GridView1.Rows[index].FindControl("hid_tax_dtl");
                TextBox frm_amt = (TextBox)GridView1.Rows[index].FindControl("txt_frm_amt");
                TextBox to_amt=(TextBox)GridView1.Rows[index].FindControl("txt_to_amt");
                TextBox per = (TextBox)GridView1.Rows[index].FindControl("txt_per");
                TextBox fix_amt = (TextBox)GridView1.Rows[index].FindControl("txt_fix_amt");
                TextBox frm_date=(TextBox)GridView1.Rows[index].FindControl("txt_frm_date");
                TextBox to_date=(TextBox)GridView1.Rows[index].FindControl("txt_to_date");
                // Unlocks a stored slab row so it can be edited; it is then written as an update
                // by btn_save_dtl because its hidden id is set.
                if (e.CommandName == "g_add")
                {
                    frm_amt.Enabled = true;
                    to_amt.Enabled = true;
                    per.Enabled = true;
                    fix_amt.Enabled = true;
                    frm_date.Enabled = true;
                    to_date.Enabled = true;
                }
                else if (e.CommandName == "g_dlt")
                {
                    // The delete sends the row's current values with type "D" and empty dates.
                    db_obj = new Database();
                    spParam = new SqlParameter[13];
                    spParam[0] = db_obj.dbParameter("@TAX_ID", hid_tax.Value, "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@TAX_DETAIL_ID", tax_id.Value, "Int32", "In");
                    spParam[2] = db_obj.dbParameter("@FROM_AMOUNT", frm_amt.Text, "Double", "In");
                    spParam[3] = db_obj.dbParameter("@TO_AMOUNT", to_amt.Text, "Double", "In");
                    spParam[4] = db_obj.dbParameter("@PERSENTAGE", per.Text, "Double", "In");
                    spParam[11] = db_obj.dbParameter("@FROM_DATE", "", "DateTime", "In");
                    spParam[12] = db_obj.dbParameter("@TO_DATE", "", "DateTime", "In");
                    spParam[5] = db_obj.dbParameter("@FIX_AMOUNT", fix_amt.Text, "Double", "In");
                    spParam[6] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParam[7] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParam[8] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParam[9] = db_obj.dbParameter("@P_OUT", "0", "Int32", "Out");
                    spParam[10] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                    // Writes back the value of the parameter at index 1 (@TAX_DETAIL_ID).
                    // GetDetail then rebinds the grid anyway.
                    tax_id.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_TAX_SETUP_DETAIL", spParam, 1);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    GetDetail();
                }
            }
            catch (Exception)
            {

                // Unlike the other handlers, errors here are rethrown instead of shown in the
                // error label.
                throw;
            }
        }

        #endregion
    }
}
