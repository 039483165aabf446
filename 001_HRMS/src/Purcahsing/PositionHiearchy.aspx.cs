/*
 * Edits a position hierarchy, made of a header record, one version of it, and the
 * parent-subordinate elements under that version. On the first request the business group list is
 * bound. Any encrypted id in the query string is decrypted into hid_pos_hr, and its header and
 * version are loaded. GetAll then lists the elements of the version held in hid_pos_vers. Saving
 * runs DML and then DMLVersion, and each stores the id returned by its procedure in a hidden
 * field, so later saves and element rows refer to the same records. The two lookup buttons put a
 * position list in session and open a popup page that reads it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace HRMS.Purcahsing
{
    public partial class PositionHiearchy : System.Web.UI.Page
    {
        /// <summary>
        /// Scratch fields: each data method creates its own Database and overwrites these, and
        /// reads only what it set itself.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;


        protected void Page_Load(object sender, EventArgs e)
        {
            // The save methods read both session ids with ToString. Redirect with one argument
            // ends the request here when either id is missing.
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // Bound first so that the business group value set by GetAllInTextbox has a
                // matching list item.
                BindBusinessGroup();
                if ((Request.QueryString["id"] ?? "") != "")
                {
                    // hid_pos_hr holds the structure id from here on. An empty value means a new
                    // hierarchy, which btn_save_Click turns into an insert.
                    hid_pos_hr.Value = Global.Decrypt(Request.QueryString["id"] ?? "");
                    GetAllInTextbox();
                }
                // Runs after GetAllInTextbox because it filters by hid_pos_vers, which that call
                // fills. For a new hierarchy the version is still empty.
                GetAll();
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Purcahsing/PositionHiearchy_Index.aspx");
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty structure id inserts both records, and any other value updates them. DML
            // must run first, because it writes the returned structure id into hid_pos_hr and
            // DMLVersion sends that as @position_structure_id. After an insert the hidden fields
            // hold the returned ids, so pressing Save again on the same page takes the update
            // branch.
            if (hid_pos_hr.Value == "")
            {
                DML("I");
                DMLVersion("I");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_pos_hr.Value != "")
            {
                DML("U");
                DMLVersion("U");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
            // DMLVersion rewrote both date boxes as year-month-day for the procedure, and these
            // calls turn them back to day-month-year for display.
            txt_dt_frm.Text = Global.YMDtoDMY(txt_dt_frm.Text);
            txt_dt_to.Text = Global.YMDtoDMY(txt_dt_to.Text);
        }
        protected void btn_lov_pos_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select POSITION_ID,NAME from PER_POSITIONS");
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> cntrl = new Dictionary<string, int>();
                Dictionary<string, int> hidden_cntrl = new Dictionary<string, int>();
                // The popup's data travels through session. lov_ds holds the positions, and
                // lov_rtn_info maps each target control's client id to a number: 1 for the hidden
                // position id and 2 for the name box, in the same order as POSITION_ID and NAME in
                // the select.
                cntrl.Add(hid_pos.ClientID, 1);
                cntrl.Add(txt_pos_name.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = cntrl;
                Session["lov_rtn_hinfo"] = hidden_cntrl;
            }
            else
            {
                // With no positions only lov_ds is replaced, and the two mapping keys keep
                // whatever an earlier lookup stored.
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            // The query string carries only the session key names, not the data. The script is
            // written straight into the response, so the browser runs window.open as it reads the
            // returned page.
            string features = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + features + "</script>");
        }
        private void BindBusinessGroup()
        {
            obj_db = new Database();
            ds = new DataSet();
            // desc is bracketed because it is a SQL keyword, and the aliases match the
            // DataTextField and DataValueField set below.
            ds = obj_db.Local_GetDataSet("select BUSINESS_GROUP_ID as id,BUSINESS_GROUP_NAME as [desc] from HR_BUSINESS_GROUP");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_bg.DataTextField = "desc";
                ddl_bg.DataValueField = "id";
                ddl_bg.DataSource = ds;
                ddl_bg.DataBind();
                // The "--- Select ---" entry with value "0" is added at the top only when business
                // groups exist.
                ListItem li = new ListItem("--- Select ---", "0");
                ddl_bg.Items.Insert(0, li);
            }
        }
        private void DMLVersion(string dml_type)
        {
            // The date boxes are converted in place, so their text stays in year-month-day form
            // until btn_save_Click converts it back.
            txt_dt_frm.Text = Global.DMYtoYMD(txt_dt_frm.Text);
            txt_dt_to.Text = Global.DMYtoYMD(txt_dt_to.Text);
            obj_db = new Database();
            spParams = new SqlParameter[17];
            // On insert hid_pos_vers is empty. On update it holds the version id loaded by
            // GetAllInTextbox or returned by an earlier save.
            spParams[0] = obj_db.dbParameter("@pos_structure_version_id", hid_pos_vers.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@business_group_id", ddl_bg.SelectedValue, "Int32", "In");
            spParams[2] = obj_db.dbParameter("@position_structure_id", hid_pos_hr.Value, "Int32", "In");
            spParams[3] = obj_db.dbParameter("@date_from", txt_dt_frm.Text, "DateTime", "In");
            spParams[4] = obj_db.dbParameter("@version_number", txt_num.Text, "Int32", "In");
            spParams[5] = obj_db.dbParameter("@copy_structure_version_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@date_to", txt_dt_to.Text, "DateTime", "In");
            spParams[7] = obj_db.dbParameter("@request_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[8] = obj_db.dbParameter("@program_application_id", Convert.DBNull.ToString(), "Int32", "In");
            // The session id fills both @program_id and @last_update_login, and the user id fills
            // both @created_by and @last_updated_by.
            spParams[9] = obj_db.dbParameter("@program_id", Session["s_id"].ToString(), "Int32", "In");
            // DateTime.Now.ToString() formats the date in the server's current culture.
            spParams[10] = obj_db.dbParameter("@program_update_date", DateTime.Now.ToString(), "DateTime", "In");
            spParams[11] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[12] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParams[13] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[14] = obj_db.dbParameter("@object_version_number", Convert.DBNull.ToString(), "Int32", "In");
            spParams[15] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[16] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // The third argument, 16, is the array slot of @POUT. The returned string becomes the
            // version id used by later saves, by GetAll and by element rows.
            hid_pos_vers.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_PER_POS_STRUCTURE_VERSIONS", spParams, 16);
        }
        private void DML(string dml_type)
        {
            obj_db = new Database();
            spParams = new SqlParameter[36];
            // Empty on insert; on update, the loaded or previously returned structure id.
            spParams[0] = obj_db.dbParameter("@position_structure_id", hid_pos_hr.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@business_group_id", ddl_bg.SelectedValue, "Int32", "In");
            spParams[2] = obj_db.dbParameter("@name", txt_hierarchy_name.Text, "String", "In");
            // The check box is stored as "Y" or "N", and GetAllInTextbox reads it back by
            // comparing with "Y".
            spParams[3] = obj_db.dbParameter("@primary_position_flag", ((chk_prim.Checked == true) ? "Y" : "N"), "String", "In");
            // Convert.DBNull.ToString() is sent for every column this page does not fill: the
            // request and program columns and all twenty attribute columns.
            spParams[4] = obj_db.dbParameter("@request_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[5] = obj_db.dbParameter("@program_application_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@program_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[7] = obj_db.dbParameter("@program_update_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[8] = obj_db.dbParameter("@attribute_category", Convert.DBNull.ToString(), "String", "In");
            spParams[9] = obj_db.dbParameter("@attribute1", Convert.DBNull.ToString(), "String", "In");
            spParams[10] = obj_db.dbParameter("@attribute2", Convert.DBNull.ToString(), "String", "In");
            spParams[11] = obj_db.dbParameter("@attribute3", Convert.DBNull.ToString(), "String", "In");
            spParams[12] = obj_db.dbParameter("@attribute4", Convert.DBNull.ToString(), "String", "In");
            spParams[13] = obj_db.dbParameter("@attribute5", Convert.DBNull.ToString(), "String", "In");
            spParams[14] = obj_db.dbParameter("@attribute6", Convert.DBNull.ToString(), "String", "In");
            spParams[15] = obj_db.dbParameter("@attribute7", Convert.DBNull.ToString(), "String", "In");
            spParams[16] = obj_db.dbParameter("@attribute8", Convert.DBNull.ToString(), "String", "In");
            spParams[17] = obj_db.dbParameter("@attribute9", Convert.DBNull.ToString(), "String", "In");
            spParams[18] = obj_db.dbParameter("@attribute10", Convert.DBNull.ToString(), "String", "In");
            spParams[19] = obj_db.dbParameter("@attribute11", Convert.DBNull.ToString(), "String", "In");
            spParams[20] = obj_db.dbParameter("@attribute12", Convert.DBNull.ToString(), "String", "In");
            spParams[21] = obj_db.dbParameter("@attribute13", Convert.DBNull.ToString(), "String", "In");
            spParams[22] = obj_db.dbParameter("@attribute14", Convert.DBNull.ToString(), "String", "In");
            spParams[23] = obj_db.dbParameter("@attribute15", Convert.DBNull.ToString(), "String", "In");
            spParams[24] = obj_db.dbParameter("@attribute16", Convert.DBNull.ToString(), "String", "In");
            spParams[25] = obj_db.dbParameter("@attribute17", Convert.DBNull.ToString(), "String", "In");
            spParams[26] = obj_db.dbParameter("@attribute18", Convert.DBNull.ToString(), "String", "In");
            spParams[27] = obj_db.dbParameter("@attribute19", Convert.DBNull.ToString(), "String", "In");
            spParams[28] = obj_db.dbParameter("@attribute20", Convert.DBNull.ToString(), "String", "In");
            spParams[29] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[30] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParams[31] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[32] = obj_db.dbParameter("@object_version_Number", Convert.DBNull.ToString(), "Int32", "In");
            spParams[33] = obj_db.dbParameter("@comments", Convert.DBNull.ToString(), "String", "In");
            spParams[34] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[35] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // 35 is the slot of @POUT. Its result replaces hid_pos_hr, which DMLVersion reads
            // next.
            hid_pos_hr.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_PER_POSITION_STRUCTURES", spParams, 35);
        }
        private void DML_Struc_Elements(string dml_type, string id, string sub_ord_id)
        {
            obj_db = new Database();
            spParams = new SqlParameter[15];
            // id is empty for the blank entry row and holds the element id for a stored row. The
            // caller picks "I" or "U" by the same test.
            spParams[0] = obj_db.dbParameter("@POS_STRUCTURE_ELEMENT_ID", id, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_bg.SelectedValue, "Int32", "In");
            spParams[2] = obj_db.dbParameter("@POS_STRUCTURE_VERSION_ID", hid_pos_vers.Value, "Int32", "In");
            // Each element belongs to the version in hid_pos_vers and takes its parent from the
            // header's hid_pos. The subordinate comes from the grid row.
            spParams[3] = obj_db.dbParameter("@SUBORDINATE_POSITION_ID", sub_ord_id, "Int32", "In");
            spParams[4] = obj_db.dbParameter("@PARENT_POSITION_ID", hid_pos.Value, "Int32", "In");
            spParams[5] = obj_db.dbParameter("@REQUEST_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[7] = obj_db.dbParameter("@PROGRAM_ID", Convert.DBNull.ToString(), "Int32", "In");
            spParams[8] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParams[9] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[10] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[11] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[12] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParams[13] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[14] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_PER_POS_STRUCTURE_ELEMENTS", spParams, 14);

        }

        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@POS_STRUCTURE_ELEMENT_ID", "%", "String", "In");
            // Filters elements by the version in hid_pos_vers, and "%" is sent in place of a
            // single element id.
            spParams[1] = obj_db.dbParameter("@POS_STRUCTURE_VERSION_ID", hid_pos_vers.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_PER_POS_STRUCTURE_ELEMENTS", spParams);
            // The loop runs once and appends one blank row, so the grid always ends with an empty
            // entry row for adding a subordinate. That row's empty element id makes
            // GridView2_RowCommand insert.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            // The header's parent position is taken from the first row. When the procedure returns
            // no rows, row 0 is the blank row, so hid_pos and txt_pos_name become empty.
            hid_pos.Value = ds.Tables[0].Rows[0]["PARENT_POSITION_ID"].ToString();
            txt_pos_name.Text = ds.Tables[0].Rows[0]["PARENT_POSITION_NAME"].ToString();
            GridView2.DataSource = ds;
            GridView2.DataBind();
        }
        private void GetAllInTextbox()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@POSITION_STRUCTURE_ID", hid_pos_hr.Value, "String", "In");
            // Only the first row is read. It supplies both the header fields and the version id,
            // so the page edits that one version.
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_PER_POSITION_STRUCTURES", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                hid_pos_vers.Value = ds.Tables[0].Rows[0]["pos_structure_version_id"].ToString();
                ddl_bg.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                txt_hierarchy_name.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                chk_prim.Checked = ((ds.Tables[0].Rows[0]["PRIMARY_POSITION_FLAG"].ToString() == "Y") ? true : false);
                txt_num.Text = ds.Tables[0].Rows[0]["version_number"].ToString();
                txt_dt_frm.Text = ds.Tables[0].Rows[0]["date_from"].ToString();
                txt_dt_to.Text = ds.Tables[0].Rows[0]["date_to"].ToString();
            }
        }
        protected void btn_lov_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select POSITION_ID,NAME from PER_POSITIONS");
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The button sits in a cell inside a grid row, so Parent.Parent is the
                // GridViewRow, and its index picks the row.
                int RowIndex = ((GridViewRow)((sender as Control).Parent.Parent)).RowIndex;
                // These locals hide the page's hid_pos and txt_pos_name fields, so this lookup
                // fills the clicked row's subordinate id and name instead of the header's parent
                // position.
                HiddenField hid_pos = (HiddenField)GridView2.Rows[RowIndex].Cells[0].FindControl("hid_sub_ord_pos_id");
                TextBox txt_pos_name = (TextBox)GridView2.Rows[RowIndex].Cells[0].FindControl("txt_name");
                Dictionary<string, int> cntrl = new Dictionary<string, int>();
                Dictionary<string, int> hidden_cntrl = new Dictionary<string, int>();
                cntrl.Add(hid_pos.ClientID, 1);
                cntrl.Add(txt_pos_name.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = cntrl;
                Session["lov_rtn_hinfo"] = hidden_cntrl;
            }
            else
            {
                // With no positions only lov_ds changes, as in btn_lov_pos_ServerClick.
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string features = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + features + "</script>");
        }
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            if (e.CommandName == "gadd")
            {
                string id = (GridView2.Rows[index].FindControl("hid_pos_strc_elem") as HiddenField).Value;
                string sub_ord_id = (GridView2.Rows[index].FindControl("hid_sub_ord_pos_id") as HiddenField).Value;
                // The row's hidden element id decides the action. It is empty for the appended
                // blank row, which is inserted, and set for a stored row, which is updated.
                if (id == "")
                {
                    DML_Struc_Elements("I", id, sub_ord_id);
                }
                else if (id != "")
                {
                    DML_Struc_Elements("U", id, sub_ord_id);
                }
                // Rebinding reloads the version's elements and appends a fresh blank row, so the
                // saved entry now shows as a stored row.
                GetAll();
            }
        }
    }
}
