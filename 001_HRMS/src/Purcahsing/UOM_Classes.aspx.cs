/*
 * Edits one unit-of-measure class and the units that belong to it. Page_Load sends users without
 * both session ids to the login page. On first load it decrypts an id from the query string into
 * hid_uom_class, fills the class fields through GetAll and binds the unit grid through BindGrid.
 * hid_uom_class is the shared state: empty means the class is new, so Save inserts, and after any
 * save it holds the id returned by the stored procedure, so later saves update it and grid rows
 * can be added under it. Grid commands save single units through DML_UOM and can copy a unit's
 * name into the class's attribute_category as its base unit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;

namespace HRMS.Purcahsing
{
    public partial class UOM_Classes : System.Web.UI.Page
    {
        /// <summary>
        /// Fields shared by the helpers; each helper reassigns all of them before use, so their
        /// values do not link one call to the next.
        /// </summary>
        Database obj_db; SqlParameter[] spParams; DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect(string) ends the response, so the code below does not run for a user
            // missing either session value; DML and DML_UOM call ToString on both values and rely
            // on this check.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");

            }

            if (!IsPostBack)
            {

                // With no id in the query string, hid_uom_class stays empty, so the form starts as
                // a new class and BindGrid runs with an empty class value.
                if (Request.QueryString["id"] != null)
                {
                    hid_uom_class.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }

                BindGrid();
            }

        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("UOM_Classes_Index.aspx");
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hidden id means the class has not been stored yet, so an insert is sent;
            // DML then replaces the hidden id with the procedure's output, which turns the next
            // click into an update.
            if (hid_uom_class.Value == "")
            {

                DML("I");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_uom_class.Value != "")
            {

                DML("U");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;


            }
            // DML converted txt_Active.Text in place with Global.DMYtoYMD; this undoes that
            // conversion so the box shows the same form it had before the save. If DML throws,
            // this line is not reached.
            txt_Active.Text = Global.YMDtoDMY(txt_Active.Text);
        }


        void DML(string dml_type)
        {
            // The date is converted inside the text box itself rather than in a copy, which is why
            // btn_save_Click converts it back afterwards.
            txt_Active.Text = Global.DMYtoYMD(txt_Active.Text);
            obj_db = new Database();
            // 32 slots: the class id is written first but stored in the last slot, 31, and @POUT
            // stays at 30, the index handed to the execute call.
            spParams = new SqlParameter[32];

            spParams[31] = obj_db.dbParameter("@uom_class_ID", hid_uom_class.Value, "Int32", "In");
            spParams[0] = obj_db.dbParameter("@uom_class", txt_UOM.Text, "String", "In");
            spParams[1] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[2] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[3] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParams[4] = obj_db.dbParameter("@disable_date", txt_Active.Text, "DateTime", "In");
            spParams[5] = obj_db.dbParameter("@description", txt_desc.Text, "String", "In");
            // attribute_category carries the base unit name; GridView1_RowCommand overwrites the
            // same column directly when a unit is marked as base.
            spParams[6] = obj_db.dbParameter("@attribute_category", txt_BaseUnit.Text, "String", "In");
            spParams[7] = obj_db.dbParameter("@attribute1", "", "String", "In");
            spParams[8] = obj_db.dbParameter("@attribute2", "", "String", "In");
            spParams[9] = obj_db.dbParameter("@attribute3", "", "String", "In");
            spParams[10] = obj_db.dbParameter("@attribute4", "", "String", "In");
            spParams[11] = obj_db.dbParameter("@attribute5", "", "String", "In");
            spParams[12] = obj_db.dbParameter("@attribute6", "", "String", "In");
            spParams[13] = obj_db.dbParameter("@attribute7", "", "String", "In");
            spParams[14] = obj_db.dbParameter("@attribute8", "", "String", "In");
            spParams[15] = obj_db.dbParameter("@attribute9", "", "String", "In");
            spParams[16] = obj_db.dbParameter("@attribute10", "", "String", "In");
            spParams[17] = obj_db.dbParameter("@attribute11", "", "String", "In");
            spParams[18] = obj_db.dbParameter("@attribute12", "", "String", "In");
            spParams[19] = obj_db.dbParameter("@attribute13", "", "String", "In");
            spParams[20] = obj_db.dbParameter("@attribute14", "", "String", "In");
            spParams[21] = obj_db.dbParameter("@attribute15", "", "String", "In");
            spParams[22] = obj_db.dbParameter("@request_id", "", "Int32", "In");
            // The s_id session value is sent both as @last_update_login and as
            // @program_application_id.
            spParams[23] = obj_db.dbParameter("@program_application_id", Session["s_id"].ToString(), "Int32", "In");
            spParams[24] = obj_db.dbParameter("@program_id", "", "Int32", "In");
            spParams[25] = obj_db.dbParameter("@program_update_date", DateTime.Now.ToString(), "DateTime", "In");
            spParams[26] = obj_db.dbParameter("@uom_class_tl", txt_ClassName.Text, "String", "In");
            spParams[27] = obj_db.dbParameter("@language", "", "String", "In");
            spParams[28] = obj_db.dbParameter("@source_lang", "", "String", "In");
            spParams[29] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[30] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // Index 30 points the call at @POUT. The string it returns becomes the class id kept
            // in hid_uom_class, which is how a fresh insert gets the id that later updates and
            // unit rows use.
            hid_uom_class.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_MTL_UOM_CLASSES_TL", spParams, 30);
        }

        /// <summary>
        /// Loads the class named by hid_uom_class and copies the first returned row into the form;
        /// when no row comes back, the fields keep their current text.
        /// </summary>
        void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@uom_class_ID", hid_uom_class.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_MTL_UOM_CLASSES_TL", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_UOM.Text = ds.Tables[0].Rows[0]["uom_class"].ToString();
                txt_ClassName.Text = ds.Tables[0].Rows[0]["uom_class_tl"].ToString();
                txt_desc.Text = ds.Tables[0].Rows[0]["Description"].ToString();
                // The date is shown in day-month-year form, matching the conversion used on save.
                object dis_date = ds.Tables[0].Rows[0]["disable_date"];
                // A DBNull or any other non-DateTime value is shown through ToString; DBNull gives
                // an empty string, so a missing date leaves the box blank.
                txt_Active.Text = dis_date is DateTime ? ((DateTime)dis_date).ToString("dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture) : dis_date.ToString();
                txt_BaseUnit.Text = ds.Tables[0].Rows[0]["attribute_category"].ToString();
            }
        }
        /// <summary>
        /// Binds the units of the current class into GridView1, keyed by hid_uom_class.Value.
        /// </summary>
        void BindGrid()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@uom_class", hid_uom_class.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_VALVIVEL_MTL_UNITS_OF_MEASURE_TL", spParams);
            // The loop runs exactly once and appends one new, empty row after the stored units.
            // That row carries no unit id, so a gadd command on it takes the insert branch in
            // GridView1_RowCommand. With an empty result, the grid still shows this single row.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }

        void DML_UOM(string dml_type, string uom_id, string name, string uom_code, string chk, string disable_date, string desc)
        {
            obj_db = new Database();
            spParams = new SqlParameter[35];
            // Only this local copy of the row's date text is converted; the grid's text box keeps
            // what the user typed.
            disable_date = Global.DMYtoYMD(disable_date);
            spParams[0] = obj_db.dbParameter("@unit_of_measure", "", "String", "In");
            spParams[1] = obj_db.dbParameter("@uom_code", uom_code, "String", "In");
            spParams[2] = obj_db.dbParameter("@uom_class", hid_uom_class.Value, "String", "In");
            spParams[3] = obj_db.dbParameter("@base_uom_flag", chk, "String", "In");
            spParams[4] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[5] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParams[7] = obj_db.dbParameter("@disable_date", disable_date, "DateTime", "In");
            spParams[8] = obj_db.dbParameter("@description", desc, "String", "In");
            spParams[9] = obj_db.dbParameter("@attribute_category", "", "String", "In");
            spParams[10] = obj_db.dbParameter("@attribute1", "", "String", "In");
            spParams[11] = obj_db.dbParameter("@attribute2", "", "String", "In");
            spParams[12] = obj_db.dbParameter("@attribute3", "", "String", "In");
            spParams[13] = obj_db.dbParameter("@attribute4", "", "String", "In");
            spParams[14] = obj_db.dbParameter("@attribute5", "", "String", "In");
            spParams[15] = obj_db.dbParameter("@attribute6", "", "String", "In");
            spParams[16] = obj_db.dbParameter("@attribute7", "", "String", "In");
            spParams[17] = obj_db.dbParameter("@attribute8", "", "String", "In");
            spParams[18] = obj_db.dbParameter("@attribute9", "", "String", "In");
            spParams[19] = obj_db.dbParameter("@attribute10", "", "String", "In");
            spParams[20] = obj_db.dbParameter("@attribute11", "", "String", "In");
            spParams[21] = obj_db.dbParameter("@attribute12", "", "String", "In");
            spParams[22] = obj_db.dbParameter("@attribute13", "", "String", "In");
            spParams[23] = obj_db.dbParameter("@attribute14", "", "String", "In");
            spParams[24] = obj_db.dbParameter("@attribute15", "", "String", "In");
            spParams[25] = obj_db.dbParameter("@request_id", "", "Int32", "In");
            spParams[26] = obj_db.dbParameter("@program_application_id", "", "Int32", "In");
            spParams[27] = obj_db.dbParameter("@program_id", "", "Int32", "In");
            spParams[28] = obj_db.dbParameter("@program_update_date", DateTime.Now.ToString(), "DateTime", "In");
            // The row's name goes to @unit_of_measure_tl, while @unit_of_measure is always sent as
            // an empty string.
            spParams[29] = obj_db.dbParameter("@unit_of_measure_tl", name, "String", "In");
            spParams[30] = obj_db.dbParameter("@language", "", "String", "In");
            spParams[31] = obj_db.dbParameter("@source_lang", "", "String", "In");
            spParams[32] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[33] = obj_db.dbParameter("@Pout", "", "Int32", "Out");
            spParams[34] = obj_db.dbParameter("@uom_ID", uom_id, "Int32", "In");
            // Index 33 points the call at the @Pout output parameter.
            uom_id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_MTL_UNITS_OF_MEASURE_TL", spParams, 33);
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Every command source is cast to LinkButton and its row is found through the naming
            // container; rowindex is then used to read that row's controls back from
            // GridView1.Rows.
            GridViewRow clickedRow = ((LinkButton)e.CommandSource).NamingContainer as GridViewRow;
            int rowindex = clickedRow.RowIndex;
            // Commands do nothing until the class has been saved, because each unit is stored
            // under the class id.
            if (e.CommandName == "gadd" && hid_uom_class.Value != "")
            {
                string uom_id = (GridView1.Rows[rowindex].FindControl("hid_uom") as HiddenField).Value;
                string name = (GridView1.Rows[rowindex].FindControl("txt_uom_name") as TextBox).Text;
                string uom_code = (GridView1.Rows[rowindex].FindControl("txt_uom") as TextBox).Text;
                string desc = (GridView1.Rows[rowindex].FindControl("txt_desc") as TextBox).Text;
                CheckBox chk = (CheckBox)GridView1.Rows[rowindex].FindControl("chk_bu");
                string disable_date = (GridView1.Rows[rowindex].FindControl("txt_inactive_dt") as TextBox).Text;
                // An empty hidden unit id, as on the blank row BindGrid appends, means insert; any
                // other value updates that unit.
                if (uom_id == "")
                {
                    // The base-unit check box is sent as "Y" when checked and "N" otherwise.
                    DML_UOM("I", uom_id, name, uom_code, chk.Checked == true ? "Y" : "N", disable_date, desc);
                    this.divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (uom_id != "")
                {
                    DML_UOM("U", uom_id, name, uom_code, chk.Checked == true ? "Y" : "N", disable_date, desc);
                    this.divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                // Marking a unit as base also writes its name into the class's attribute_category
                // with a direct SQL update. Single quotes in the name are doubled so the text
                // stays inside the string literal, e.g. kg's becomes kg''s. Convert.ToInt32 throws
                // if the class id is not numeric. GetAll then refreshes txt_BaseUnit from that
                // column.
                if (chk.Checked == true)
                {
                    obj_db = new Database();
                    obj_db.ExecuteNonQuery("update VALVIVEL_MTL_UOM_CLASSES_TL set attribute_category='" + name.Replace("'", "''") + "' where uom_class_ID=" + Convert.ToInt32(hid_uom_class.Value));
                    GetAll();
                }
                // The grid is rebound after every save so the saved row appears along with a fresh
                // blank row.
                BindGrid();
            }
        }

        protected void btn_con_Click(object sender, EventArgs e)
        {
            // The class id is encrypted with Global.Encrypt and passed as cls_id to the conversion
            // page.
            Response.Redirect("~/Purcahsing/UOM_Conversion.aspx?cls_id=" + Global.Encrypt(hid_uom_class.Value));
        }

    }
}
