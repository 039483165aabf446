/*
 * Edits one unit of measure. On first load it decrypts the record ID from the query string into
 * hid_uom and fills the form through GetAll. The class lookup button loads class code/name pairs
 * into session and opens the shared popup, which writes the choice into hid_Classes and txt_Class.
 * Saving sends the form through DML to one stored procedure, as an insert when hid_uom is empty
 * and as an update otherwise. DML converts the inactive date to year-month-day before sending, and
 * btn_save_Click converts it back afterwards, so the two steps must stay paired.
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
using System.Collections.Generic;

namespace HRMS.Purcahsing
{
    public partial class UOM : System.Web.UI.Page
    {
        /// <summary>
        /// Per-request scratch space; each method assigns new instances before using them.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // DML reads both session values; a one-argument Redirect ends the request, so the code
            // below never runs without them.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    // A non-empty hid_uom puts the save handler on the update path.
                    hid_uom.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }

            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("UOM_Index.aspx");
        }

        #region LOV

        /// <summary>
        /// Uses the same lov_ session keys as the buyer page's agent and ship lookups, so the popup
        /// shows whichever lookup ran last in the session.
        /// </summary>
        protected void btn_lov_Classes_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string sub_sql = "Select uom_class,uom_class_tl From SLC_MTL_UOM_CLASSES_TL";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sub_sql);

            if (ds.Tables[0].Rows.Count > 0)
            {

                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                {
                    // 1 and 2 follow the selected columns: uom_class goes into hid_Classes and
                    // uom_class_tl goes into txt_Class.
                    rtn_info.Add(hid_Classes.ClientID, 1);
                    rtn_info.Add(txt_Class.ClientID, 2);
                }

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;


            }
            else
            {
                // With no rows the return-info key keeps whatever an earlier lookup left in
                // session.
                Session["lov_ds"] = ds;
            }

            String reqstr = "/Lov/lov.aspx";
            String fet;
            fet = "window.open('" + reqstr + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fet + "</script>");

        }

        #endregion

        /// <summary>
        /// Unlike the buyer page, this handler does not reload the form after saving, so the text
        /// boxes keep what the user typed.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_uom.Value == "")
            {
                DML("I");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_uom.Value != "")
            {
                DML("U");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
            // Runs after either branch to undo DML's conversion, so the box shows day-month-year
            // again instead of keeping the year-month-day text for the next save.
            txt_InactiveOn.Text = Global.YMDtoDMY(txt_InactiveOn.Text);
        }

        private void DML(string dml_type)
        {
            obj_db = new Database();
            spParams = new SqlParameter[35];
            // Changes the text box itself because the @disable_date parameter below reads
            // txt_InactiveOn.Text; btn_save_Click reverses the change.
            txt_InactiveOn.Text = Global.DMYtoYMD(txt_InactiveOn.Text);
            // @unit_of_measure is sent empty; the name the user types goes as @unit_of_measure_tl.
            spParams[0] = obj_db.dbParameter("@unit_of_measure", "", "String", "In");
            spParams[1] = obj_db.dbParameter("@uom_code", txt_UOMCode.Text, "String", "In");
            spParams[2] = obj_db.dbParameter("@uom_class", hid_Classes.Value, "String", "In");
            // Stored as "Y" or "N", which GetAll checks for "Y" when it sets the checkbox again.
            spParams[3] = obj_db.dbParameter("@base_uom_flag", chkbox_Base_Unit.Checked ? "Y" : "N", "String", "In");
            spParams[4] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[5] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParams[7] = obj_db.dbParameter("@disable_date", txt_InactiveOn.Text, "DateTime", "In");
            spParams[8] = obj_db.dbParameter("@description", txt_description.Text, "String", "In");
            spParams[9] = obj_db.dbParameter("@attribute_category", "", "String", "In");
            spParams[10] = obj_db.dbParameter("@attribute1", System.Convert.DBNull.ToString(), "String", "In");
            spParams[11] = obj_db.dbParameter("@attribute2", System.Convert.DBNull.ToString(), "String", "In");
            spParams[12] = obj_db.dbParameter("@attribute3", System.Convert.DBNull.ToString(), "String", "In");
            spParams[13] = obj_db.dbParameter("@attribute4", System.Convert.DBNull.ToString(), "String", "In");
            spParams[14] = obj_db.dbParameter("@attribute5", System.Convert.DBNull.ToString(), "String", "In");
            spParams[15] = obj_db.dbParameter("@attribute6", System.Convert.DBNull.ToString(), "String", "In");
            spParams[16] = obj_db.dbParameter("@attribute7", System.Convert.DBNull.ToString(), "String", "In");
            spParams[17] = obj_db.dbParameter("@attribute8", System.Convert.DBNull.ToString(), "String", "In");
            spParams[18] = obj_db.dbParameter("@attribute9", System.Convert.DBNull.ToString(), "String", "In");
            spParams[19] = obj_db.dbParameter("@attribute10", System.Convert.DBNull.ToString(), "String", "In");
            spParams[20] = obj_db.dbParameter("@attribute11", System.Convert.DBNull.ToString(), "String", "In");
            spParams[21] = obj_db.dbParameter("@attribute12", System.Convert.DBNull.ToString(), "String", "In");
            spParams[22] = obj_db.dbParameter("@attribute13", System.Convert.DBNull.ToString(), "String", "In");
            spParams[23] = obj_db.dbParameter("@attribute14", System.Convert.DBNull.ToString(), "String", "In");
            spParams[24] = obj_db.dbParameter("@attribute15", System.Convert.DBNull.ToString(), "String", "In");
            spParams[25] = obj_db.dbParameter("@request_id", System.Convert.DBNull.ToString(), "Int32", "In");
            spParams[26] = obj_db.dbParameter("@program_application_id", System.Convert.DBNull.ToString(), "Int32", "In");
            spParams[27] = obj_db.dbParameter("@program_id", System.Convert.DBNull.ToString(), "Int32", "In");
            spParams[28] = obj_db.dbParameter("@program_update_date", System.DateTime.Now.ToString(), "DateTime", "In");
            spParams[29] = obj_db.dbParameter("@unit_of_measure_tl", txt_name.Text, "String", "In");
            spParams[30] = obj_db.dbParameter("@language", System.Convert.DBNull.ToString(), "String", "In");
            spParams[31] = obj_db.dbParameter("@source_lang", System.Convert.DBNull.ToString(), "String", "In");
            spParams[32] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            // Index 33 is the position passed to the call below, so the two must change together.
            spParams[33] = obj_db.dbParameter("@Pout", System.Convert.DBNull.ToString(), "Int32", "Out");
            spParams[34] = obj_db.dbParameter("@uom_ID", hid_uom.Value, "Int32", "In");
            // The returned string becomes hid_uom, so after an insert that returns a non-empty
            // value, later saves update that record.
            hid_uom.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_MTL_UNITS_OF_MEASURE_TL", spParams, 33);
        }

        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];

            // The unit being edited (hid_uom) is passed as @uom_code; the form is filled from its row.
            spParams[0] = obj_db.dbParameter("@uom_code", hid_uom.Value, "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_MTL_UNITS_OF_MEASURE_TL", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_name.Text = ds.Tables[0].Rows[0]["unit_of_measure_tl"].ToString();
                    txt_description.Text = ds.Tables[0].Rows[0]["Description"].ToString();
                    txt_UOMCode.Text = ds.Tables[0].Rows[0]["uom_code"].ToString();
                    // Shown as the column's ToString gives it, without the YMDtoDMY conversion
                    // that the save handler applies.
                    txt_InactiveOn.Text = ds.Tables[0].Rows[0]["disable_date"].ToString();
                    hid_Classes.Value = ds.Tables[0].Rows[0]["uom_class"].ToString();
                    txt_Class.Text = ds.Tables[0].Rows[0]["Class"].ToString();

                    // Any other value, including an empty string from a null column, leaves the
                    // box unchecked.
                    if (ds.Tables[0].Rows[0]["base_uom_flag"].ToString() == "Y")
                    {
                        chkbox_Base_Unit.Checked = true;
                    }
                    else
                    {
                        chkbox_Base_Unit.Checked = false;
                    }
                }
            }

        }

    }
}
