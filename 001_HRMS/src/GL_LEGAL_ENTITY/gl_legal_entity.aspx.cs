/*
 * Edit form for one legal entity, used both to create and to update a record. Page_Load sends
 * visitors without both session ids to the login page and reads the server date. On first load it
 * fills the business group and both territory lists, then GetAll loads the record named by the
 * encrypted id in the query string. Three LOV buttons put a location list and a control-to-column
 * map into session and open /Lov/lov.aspx in a popup. Saving calls DML with 'I' when
 * hid_lgl_entity is empty and 'U' otherwise, turning the date boxes year-first for the procedure
 * and back to day-first afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Data;
using System.Data.SqlClient;
namespace HRMS.GL_LEGAL_ENTITY
{
    public partial class gl_legal_entity : System.Web.UI.Page
    {
        /// <summary>
        /// These fields are shared by all methods, but each call builds a new Database and
        /// overwrites ds, so no value carries over from one method to the next.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        /// <summary>
        /// Set on every request by Page_Load, but read only to fill in the start date on first
        /// load.
        /// </summary>
        DateTime dt;
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on every request, before the session check. The three address boxes cannot
            // be typed into, so their text comes from GetAll or from the LOV popup's return
            // fields.
            txt_lgl_add.Attributes.Add("readonly", "readonly");
            txt_reg_add.Attributes.Add("readonly", "readonly");
            txt_est_add.Attributes.Add("readonly", "readonly");
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Global.GetSysDate must return yyyy-MM-dd text, or ParseExact throws a
            // FormatException on every request.
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

            if (!IsPostBack)
            {
                // The start date box shows day-first text, and an edit load below overwrites it
                // with the stored value.
                txt_strt_date.Text = dt.ToString("dd-MM-yyyy");
                // The three lists are filled before GetAll runs. GetAll sets their SelectedValue
                // to stored codes, and setting a value that a bound list does not contain throws.
                bind_business_group();
                bind_territory(ddl_reg_ter);
                bind_territory(ddl_lgl_teritory);
                if (Request.QueryString["id"] != null)
                {
                    // The decrypted id goes into the hidden field. It loads the record here, and
                    // because it is then non-empty, a later save becomes an update.
                    hid_lgl_entity.Value = Global.Decrypt(Request.QueryString["id"]);
                    GetAll();
                }
            }
        }

        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                spParam = new SqlParameter[1];
                spParam[0] = obj_db.dbParameter("@LEGAL_ENTITY_ID", hid_lgl_entity.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_GL_LEGAL_ENTITY", spParam);
                // Only the first row is read, and only when one exists. With no rows the form
                // keeps its defaults while the hidden id stays set.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_business_grp.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    // ACTIVE_FLAG 'Y' checks the box, and any other value, including empty, leaves
                    // it unchecked.
                    chk_flg.Checked = ds.Tables[0].Rows[0]["ACTIVE_FLAG"].ToString() == "Y" ? true : false;
                    txt_lgl_name.Text = ds.Tables[0].Rows[0]["LEGAL_ENTITY_NAME"].ToString();
                    ddl_lgl_teritory.SelectedValue = ds.Tables[0].Rows[0]["LEGAL_TERRITORY"].ToString();
                    txt_lgl_entity_identif.Text = ds.Tables[0].Rows[0]["LEGAL_ENTITY_IDENTIFIER"].ToString();
                    // Each address has an id kept in a hidden field for saving, plus display text
                    // from the lgl_add, reg_add or est_add column shown in the read-only box.
                    hid_lgl_add.Value = ds.Tables[0].Rows[0]["LEGAL_ENTITY_ADDRESS_ID"].ToString();
                    txt_lgl_add.Text = ds.Tables[0].Rows[0]["lgl_add"].ToString();
                    txt_reg_code.Text = ds.Tables[0].Rows[0]["REGISTRATION_CODE"].ToString();
                    txt_reg_no.Text = ds.Tables[0].Rows[0]["REGISTRATION_NUMBER"].ToString();
                    ddl_reg_ter.SelectedValue = ds.Tables[0].Rows[0]["REGISTRATION_TERRITORY"].ToString();
                    hid_reg_add.Value = ds.Tables[0].Rows[0]["REGISTRATION_ADDRESS_ID"].ToString();
                    txt_reg_add.Text = ds.Tables[0].Rows[0]["reg_add"].ToString();
                    txt_est_no.Text = ds.Tables[0].Rows[0]["ESTABILISHMENT_NUMBER"].ToString();
                    txt_est_name.Text = ds.Tables[0].Rows[0]["ESTABILISHMENT_NAME"].ToString();
                    hid_est_add.Value = ds.Tables[0].Rows[0]["ESTABILISHMENT_ADDRESS_ID"].ToString();
                    txt_est_add.Text = ds.Tables[0].Rows[0]["est_add"].ToString();
                    // Stored dates are shown through ToString with no format string, unlike the
                    // dd-MM-yyyy value filled in on first load.
                    txt_strt_date.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txt_end_date.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void bind_business_group()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                // The user id and Global.sysdate are put into the SQL text with single quotes
                // doubled, so each value stays inside its quoted literal. The function's id and
                // desc columns feed the list's value and text.
                ds = obj_db.Local_GetDataSet("select * from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString().Replace("'", "''") + "','" + Convert.ToString(Global.sysdate).Replace("'", "''") + "')");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_business_grp.DataValueField = "id";
                    ddl_business_grp.DataTextField = "desc";
                    ddl_business_grp.DataSource = ds;
                    ddl_business_grp.DataBind();
                    // A prompt item with a blank value goes in at index 0 after binding. With no
                    // rows the list holds only a blank-valued 'No Data Found.' item.
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_business_grp.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl_business_grp.Items.Insert(0, li);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// The target list is a parameter, so the same country lookup fills both the legal and the
        /// registration territory lists, with one query per call.
        /// </summary>
        private void bind_territory(DropDownList ddl)
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                // The alias desc is bracketed because DESC is a reserved word in SQL.
                ds = obj_db.Local_GetDataSet("select LOOKUP_CODE as id ,MEANING as [desc] from FND_LOOKUP_VALUES where LOOKUP_TYPE='COUNTRY_LIST'");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl.DataValueField = "id";
                    ddl.DataTextField = "desc";
                    ddl.DataSource = ds;
                    ddl.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl.Items.Insert(0, li);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// dml_type is 'I' or 'U' from btn_save_Click. The procedure gets every form field, and the
        /// value it returns replaces hid_lgl_entity.
        /// </summary>
        private void DML(string dml_type)
        {
            try
            {
                // The boxes are rewritten in place to year-first text before the parameters read
                // them, and btn_save_Click converts them back after the call.
                txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);
                txt_end_date.Text = Global.DMYtoYMD(txt_end_date.Text);
                obj_db = new Database();
                spParam = new SqlParameter[26];
                spParam[0] = obj_db.dbParameter("@LEGAL_ENTITY_ID", hid_lgl_entity.Value, "Int32", "In");
                spParam[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_business_grp.SelectedValue, "Int32", "In");
                spParam[2] = obj_db.dbParameter("@LEGAL_ENTITY_NAME", txt_lgl_name.Text, "String", "In");
                spParam[3] = obj_db.dbParameter("@LEGAL_TERRITORY", ddl_lgl_teritory.SelectedValue, "String", "In");
                spParam[4] = obj_db.dbParameter("@LEGAL_ENTITY_IDENTIFIER", txt_lgl_entity_identif.Text, "Int32", "In");
                spParam[5] = obj_db.dbParameter("@LEGAL_ENTITY_ADDRESS_ID", hid_lgl_add.Value, "Int32", "In");
                spParam[6] = obj_db.dbParameter("@ACTIVE_FLAG", chk_flg.Checked ? "Y" : "N", "String", "In");
                spParam[7] = obj_db.dbParameter("@REGISTRATION_CODE", txt_reg_code.Text, "String", "In");
                spParam[8] = obj_db.dbParameter("@REGISTRATION_NUMBER", txt_reg_no.Text, "Int32", "In");
                spParam[9] = obj_db.dbParameter("@REGISTRATION_TERRITORY", ddl_reg_ter.SelectedValue, "String", "In");
                spParam[10] = obj_db.dbParameter("@REGISTRATION_ADDRESS_ID", hid_reg_add.Value, "Int32", "In");
                spParam[11] = obj_db.dbParameter("@ESTABILISHMENT_NAME", txt_est_name.Text, "String", "In");
                spParam[12] = obj_db.dbParameter("@ESTABILISHMENT_NUMBER", txt_est_no.Text, "Int32", "In");
                spParam[13] = obj_db.dbParameter("@ESTABILISHMENT_ADDRESS_ID", hid_est_add.Value, "Int32", "In");
                spParam[14] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_strt_date.Text, "DateTime", "In");
                spParam[15] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_end_date.Text, "DateTime", "In");
                spParam[16] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[17] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[18] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[19] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[20] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                // Both the created-by and last-updated-by fields take the session user id, and the
                // login field takes the session id, on insert and update alike.
                spParam[21] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[22] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[23] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                // @P_OUT is the only output parameter, and 24, its position in this array, is the
                // index passed to ExecuteSP_GetReturnStringVal below.
                spParam[24] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
                spParam[25] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
                // After an insert the returned value lands in the hidden field. If it is
                // non-empty, pressing save again on the same page takes the 'U' branch.
                hid_lgl_entity.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_LEGAL_ENTITY", spParam, 24);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The LOV list is all of HR_LOCATIONS, with LOCATION_ID first and LOCATION_CODE second.
        /// The map pairs each target control's ClientID with a column position: 1 for the hidden id
        /// fields and 2 for the text boxes, in the same order as the query's two columns.
        /// </summary>
        protected void btn_lov_lgl_add_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string query = "";
            query = @"select LOCATION_ID,LOCATION_CODE from HR_LOCATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> lov_rtn_info = new Dictionary<string, int>();
                // This handler maps all three address pairs, so one pick fills the legal,
                // registration and establishment addresses together. The other two handlers map
                // only their own pair.
                lov_rtn_info.Add(hid_lgl_add.ClientID, 1);
                lov_rtn_info.Add(txt_lgl_add.ClientID, 2);
                lov_rtn_info.Add(hid_reg_add.ClientID, 1);
                lov_rtn_info.Add(txt_reg_add.ClientID, 2);
                lov_rtn_info.Add(hid_est_add.ClientID, 1);
                lov_rtn_info.Add(txt_est_add.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = lov_rtn_info;
            }
            else
            {
                // With no rows only the data set is stored, so any lov_rtn_info already in session
                // from an earlier button is left as it was.
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            // The query string names the two session keys rather than carrying the data. The popup
            // opens through startup script sent with this postback's response.
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            ScriptManager.RegisterStartupScript(btn_lov_lgl_add, this.GetType(), "Print", s, true);
        }

        /// <summary>
        /// Same flow as the legal address button, but the map holds only the registration id and
        /// text controls.
        /// </summary>
        protected void btn_lov_reg_add_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string query = "";
            query = @"select LOCATION_ID,LOCATION_CODE from HR_LOCATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> lov_rtn_info = new Dictionary<string, int>();
                lov_rtn_info.Add(hid_reg_add.ClientID, 1);
                lov_rtn_info.Add(txt_reg_add.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = lov_rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            ScriptManager.RegisterStartupScript(btn_lov_reg_add, this.GetType(), "Print", s, true);
        }

        /// <summary>
        /// Same flow again, mapping only the establishment id and text controls.
        /// </summary>
        protected void btn_lov_est_add_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string query = "";
            query = @"select LOCATION_ID,LOCATION_CODE from HR_LOCATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> lov_rtn_info = new Dictionary<string, int>();
                lov_rtn_info.Add(hid_est_add.ClientID, 1);
                lov_rtn_info.Add(txt_est_add.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = lov_rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            ScriptManager.RegisterStartupScript(btn_lov_est_add, this.GetType(), "Print", s, true);
        }


        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty hidden id means no record has been loaded or saved on this page yet, so
                // the row is inserted. Any other value is sent as an update of that id.
                if (hid_lgl_entity.Value == "")
                {
                    DML("I");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_lgl_entity.Value != "")
                {
                    DML("U");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                // This runs after either branch and turns the year-first text written by DML back
                // into dd-MM-yyyy for display.
                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
                txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
            }
            catch (Exception)
            {
                throw;
            }

        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Redirect ends the request with a ThreadAbortException, which the catch rethrows
                // unchanged.
                Response.Redirect("gl_legal_entity_index.aspx");
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected void btn_clear_Click(object sender, EventArgs e)
        {
            // Reloading without an id in the query string gives an empty form with a blank hidden
            // id, so the next save inserts.
            Response.Redirect("gl_legal_entity.aspx");
        }
    }
}
