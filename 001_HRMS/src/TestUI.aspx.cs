/*
 * Edits one GL_DAILY_CONVERSION_TYPES record, plus extra attribute fields shown in the add_info
 * repeater. On first load, an encrypted id in the query string is decrypted into hid_conv_type and
 * get_all fills the text boxes. GetAllFields then builds the repeater from SP_BIND_ADD_FIELD with
 * each column's current value. hid_conv_type is the page's key state: empty means Save inserts
 * after a duplicate check, non-empty means it updates. dml writes the procedure's returned value
 * back into it.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds = new DataSet();

        protected void Page_Load(object sender, EventArgs e)
        {
            
            // The Click handlers are attached on every request, postbacks included; Page_Load runs
            // before postback events are raised, so they are in place when the button event fires.
            btn_cancel.Click += new EventHandler(btn_cancel_Click);
            btn_save.Click += new EventHandler(btn_save_Click);

            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    // The hidden field keeps the decrypted key across postbacks, and
                    // btn_save_Click tests it to choose insert or update.
                    hid_conv_type.Value = Global.Decrypt(Request.QueryString["id"]);
                    get_all();
                }
                
                
                // Runs after the key is set so attribute values are read for this record. It is
                // not rerun on postback, so Save reads the repeater items and typed text already
                // on the page.
                GetAllFields();
            }
        }


        void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("GL_ConversionRateType_index.aspx");
        }

        void GetAllFields()
        {
            try
            {
            string attr = "";
            string table = "GL_DAILY_CONVERSION_TYPES";
            // With no key, the condition targets CONVERSION_TYPE '0'.
            string condition = " where CONVERSION_TYPE ='0'";

            if (!String.IsNullOrEmpty(hid_conv_type.Value))
            {
                // Single quotes are doubled so the key stays inside the quoted SQL literal.
                condition = " where CONVERSION_TYPE = '" + hid_conv_type.Value.Replace("'", "''") + "'";
            }

            db_obj = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            spParam[0] = db_obj.dbParameter("@TABLE", table, "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParam);

            // Each row names a column in col_name; its current value is fetched and written into
            // the row's value column before binding. For col_name ATTRIBUTE1 and key X the query
            // is: Select ATTRIBUTE1 as col_value from GL_DAILY_CONVERSION_TYPES where
            // CONVERSION_TYPE = 'X'.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                attr = "Select " + dr["col_name"].ToString() + " as col_value from " + table + condition;
                dr["value"] = db_obj.ExecuteScalar(attr);
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
                add_info.DataSource = ds.Tables[0];
                add_info.DataBind();
            }

            }
            catch (Exception)
            {

                // Rethrows unchanged, so a failure reaches Page_Load without a message on the
                // page.
                throw;
            }

        }

        /// <summary>
        /// Finds the repeater item whose hid_field_name value equals field exactly, case included,
        /// and returns the text of its txt_r_value box. Returns an empty string when no item
        /// matches. If reading the controls throws, it returns null and puts the message in
        /// lbl_err_msg.
        /// </summary>
        public string get_repeater_field_value(string field)
        {
            try
            {
                string val = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        val = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;

                        return val;
                    }
                }

                return val;
            }
            catch (Exception ex)
            {
               
                
                    lbl_err_msg.Text = ex.Message;
                return null;
            }
        }

        void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
            // Reset first so the visibility tests after dml reflect only this save.
            diverrmessage.Visible = false;
            if (hid_conv_type.Value == "")
            {
                

                string str = "select CONVERSION_TYPE from GL_DAILY_CONVERSION_TYPES where USER_CONVERSION_TYPE='" + txtuserconvType.Text.Replace("'", "''") + "'";

                db_obj = new Database();
                ds = new DataSet();
                ds = db_obj.Local_GetDataSet(str);

                // Any existing row with the same user conversion type blocks the insert; the
                // update branch makes no such check.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Duplicate not Allowed!";
                    return;
                }
                else
                {
                    dml("I");
                    // dml's catch makes diverrmessage visible, so the success box shows only when
                    // the write did not fail.
                    divmessage.Visible = !diverrmessage.Visible;
                    lbl_msg.Text = Global.save_msg;
                    return;
                }

               
            }
            else if (hid_conv_type.Value != "")
            {
                dml("U");
                divmessage.Visible = !diverrmessage.Visible;
                lbl_msg.Text = Global.update_msg; 
            }

            }
            catch (Exception ex)
            {

                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        void dml(string dml_type)
        {
            try
            {
            db_obj = new Database();
            // 29 parameters; index 27 is @p_out, the output that dml reads back.
            spParam = new SqlParameter[29];
            spParam[0] = db_obj.dbParameter("@CONVERSION_TYPE", hid_conv_type.Value, "String", "In");
            spParam[1] = db_obj.dbParameter("@USER_CONVERSION_TYPE", txtuserconvType.Text, "String", "In");

             
                // The signed-in user's u_id fills both last_updated_by and created_by, and s_id
                // fills last_update_login, all sent as Int32.
                spParam[2] = db_obj.dbParameter("@last_updated_by",Session["u_id"].ToString(), "Int32", "In");
                spParam[3] = db_obj.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
                spParam[4] = db_obj.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");

                spParam[5] = db_obj.dbParameter("@description", txtdesc.Text, "String", "In");
                

            spParam[6] = db_obj.dbParameter("@attribute1", get_repeater_field_value("ATTRIBUTE1"), "String", "In");
            spParam[7] = db_obj.dbParameter("@attribute2", get_repeater_field_value("ATTRIBUTE2"), "String", "In");
            spParam[8] = db_obj.dbParameter("@attribute3", get_repeater_field_value("ATTRIBUTE3"), "String", "In");
            spParam[9] = db_obj.dbParameter("@attribute4", get_repeater_field_value("ATTRIBUTE4"), "String", "In");
            spParam[10]= db_obj.dbParameter("@attribute5", get_repeater_field_value("ATTRIBUTE5"), "String", "In");
            spParam[11]= db_obj.dbParameter("@attribute6", get_repeater_field_value("ATTRIBUTE6"), "String", "In");
            spParam[12]= db_obj.dbParameter("@attribute7", get_repeater_field_value("ATTRIBUTE7"), "String", "In");
            spParam[13]= db_obj.dbParameter("@attribute8", get_repeater_field_value("ATTRIBUTE8"), "String", "In");
            spParam[14]= db_obj.dbParameter("@attribute9", get_repeater_field_value("ATTRIBUTE9"), "String", "In");
            spParam[15]= db_obj.dbParameter("@attribute10", get_repeater_field_value("ATTRIBUTE10"), "String", "In");
            spParam[16]= db_obj.dbParameter("@attribute11", get_repeater_field_value("ATTRIBUTE11"), "String", "In");
            spParam[17]= db_obj.dbParameter("@attribute12", get_repeater_field_value("ATTRIBUTE12"), "String", "In");
            spParam[18]= db_obj.dbParameter("@attribute13", get_repeater_field_value("ATTRIBUTE13"), "String", "In");
            spParam[19]= db_obj.dbParameter("@attribute14", get_repeater_field_value("ATTRIBUTE14"), "String", "In");
            spParam[20]= db_obj.dbParameter("@attribute15", get_repeater_field_value("ATTRIBUTE15"), "String", "In");
            // Stored as "Y" or "N"; get_all checks the box only for "Y".
            spParam[21]= db_obj.dbParameter("@security_flag", chk_enablesecurity.Checked ? "Y" : "N", "String", "In");
            
            // The fem fields and context are always sent blank, with "0" for the timeframe.
            spParam[22]= db_obj.dbParameter("@fem_enabled_flag","", "String", "In");
            spParam[23]= db_obj.dbParameter("@fem_scenerio", "", "String", "In");
            spParam[24]= db_obj.dbParameter("@fem_rate_type", "", "String", "In");
            spParam[25]= db_obj.dbParameter("@fem_timeframe", "0", "Int32", "In");
            spParam[26]= db_obj.dbParameter("@context", "", "String", "In");
            spParam[27]= db_obj.dbParameter("@p_out", "0", "String", "Out");
            spParam[28]= db_obj.dbParameter("@dml_type", dml_type, "String", "In");
            // The string returned for parameter 27 replaces hid_conv_type. A non-empty result
            // sends the next Save on this page down the update branch.
            hid_conv_type.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_GL_DAILY_CONVERSION_TYPES", spParam, 27);

            }
            catch (Exception ex)
            {

                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message; 
            }

            

        }

        /// <summary>
        /// Has no catch, so an error loading the record surfaces from Page_Load. Only the first
        /// returned row is used.
        /// </summary>
        void get_all()
        {
            db_obj = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            spParam[0] = db_obj.dbParameter("@CONVERSION_TYPE", hid_conv_type.Value, "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GETDATA_GL_DAILY_CONVERSION_TYPES", spParam);

            if (ds.Tables[0].Rows.Count > 0)
            {
                txtuserconvType.Text = ds.Tables[0].Rows[0]["USER_CONVERSION_TYPE"].ToString();
                txtdesc.Text = ds.Tables[0].Rows[0]["description"].ToString();
                // Any value other than "Y", including empty, leaves the box unchecked.
                chk_enablesecurity.Checked = (ds.Tables[0].Rows[0]["security_flag"].ToString() == "Y") ? true : false;
            }
        }

        
    }



}
