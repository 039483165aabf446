/*
 * Edits one payment processing profile record. Page_Load fills the type and status lists and, when
 * an id is passed, loads the record into the form through GetAll. btn_save_Click inserts when
 * hid_pay_process is empty and updates otherwise. DML writes the id returned by the stored
 * procedure back into that field, so later saves on the same page become updates. The payment
 * format is picked in a popup list, and the data set and return targets for that list are handed
 * over through Session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.Odbc;
using System.Web.UI.HtmlControls;

namespace HRMS
{
    public partial class PayProcessProfile : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!Page.IsPostBack)
            {
                // Both lists are bound before GetAll so that its SelectedValue assignments find
                // their items.
                BindProcessingType();
                BindStatus();
                if (Request.QueryString["id"] != null)
                {
                    // hid_pay_process holds the decrypted id across postbacks and decides between
                    // insert and update in btn_save_Click.
                    hid_pay_process.Value = Global.Decrypt(Request.QueryString["id"]);
                    GetAll();
                }
            }

        }


        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@SYSTEM_PROFILE_ID", hid_pay_process.Value.ToString(), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_PMT_PROFILES_TL", spParam);
            // With no matching row the form keeps its empty defaults. hid_pay_process still holds
            // the id, so saving sends an update.
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_code.Text = ds.Tables[0].Rows[0]["SYSTEM_PROFILE_CODE"].ToString();
                txt_name.Text = ds.Tables[0].Rows[0]["SYSTEM_PROFILE_NAME"].ToString();
                ddl_type.SelectedValue = ds.Tables[0].Rows[0]["PROCESSING_TYPE"].ToString();
                // SEND_TO "F" checks the file option and "P" checks the printer option; any other
                // value leaves both unchecked.
                rd_snd_to_file.Checked = ds.Tables[0].Rows[0]["SEND_TO"].ToString() == "F" ? true : false;
                rd_snd_to_prt.Checked = ds.Tables[0].Rows[0]["SEND_TO"].ToString() == "P" ? true : false;
                // The format is kept as an id in hid_pay_fmt for saving and shown by name in
                // txt_pay_fmt. These are the same two controls the popup list targets.
                hid_pay_fmt.Value = ds.Tables[0].Rows[0]["PAYMENT_FORMAT"].ToString();
                txt_pay_fmt.Text = ds.Tables[0].Rows[0]["PAYMENT_FORMAT_NAME"].ToString();
                ddl_status.SelectedValue = ds.Tables[0].Rows[0]["status_id"].ToString();
            }
        }


      


        /// <summary>
        /// Fills ddl_type from the PROCESS_TYPE lookup. If the lookup returns no rows, the list
        /// stays empty with no placeholder.
        /// </summary>
        private void BindProcessingType()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PROCESS_TYPE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataValueField = "id";
                ddl_type.DataTextField = "desc";
                ddl_type.DataSource = ds.Tables[0];
                ddl_type.DataBind();
                ListItem lst = new ListItem("---- Select ----", "");
                ddl_type.Items.Insert(0, lst);

            }
        }

        /// <summary>
        /// Same pattern for the STATUS_LIST lookup, whose ids GetAll selects from the record's
        /// status_id.
        /// </summary>
        private void BindStatus()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "STATUS_LIST", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_status.DataValueField = "id";
                ddl_status.DataTextField = "desc";
                ddl_status.DataSource = ds.Tables[0];
                ddl_status.DataBind();
                ListItem lst = new ListItem("---- Select ----", "");
                ddl_status.Items.Insert(0, lst);

            }
        }

        /// <summary>
        /// Writes the form through SP_DML_SYS_PMT_PROFILES_TL with dml_type "I" or "U". On an
        /// insert the profile id is sent as the still-empty hidden value.
        /// </summary>
        private void DML(string dml_type)
        {
            obj_db = new Database();
            spParam = new SqlParameter[21];
            spParam[0] = obj_db.dbParameter("@SYSTEM_PROFILE_ID", hid_pay_process.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@SYSTEM_PROFILE_CODE", txt_code.Text, "String", "In");
            spParam[2] = obj_db.dbParameter("@SYSTEM_PROFILE_NAME", txt_name.Text, "String", "In");
            spParam[3] = obj_db.dbParameter("@PROCESSING_TYPE", ddl_type.SelectedValue, "String", "In");
            spParam[4] = obj_db.dbParameter("@STATUS", ddl_status.SelectedValue, "char", "In");
            spParam[5] = obj_db.dbParameter("@DEFAULT_PAYMENT_DOC", Convert.DBNull.ToString(), "Int32", "In");
            // The printer option wins if both are checked; with neither checked, an empty string
            // is sent.
            spParam[6] = obj_db.dbParameter("@SEND_TO", rd_snd_to_prt.Checked ? "P" : rd_snd_to_file.Checked ? "F" : "", "String", "In");
            spParam[7] = obj_db.dbParameter("@DEFAULT_PRINTER", "", "String", "In");
            spParam[8] = obj_db.dbParameter("@AUTO_PRINT_FLAG", "", "String", "In");
            spParam[9] = obj_db.dbParameter("@PAYMENT_FORMAT", hid_pay_fmt.Value, "Int32", "In");
            spParam[10] = obj_db.dbParameter("@PAYMENT_LETTER_FORMAT", Convert.DBNull.ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@END_DATE", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[12] = obj_db.dbParameter("@LANGUAGE", "", "String", "In");
            spParam[13] = obj_db.dbParameter("@SOURCE_LANG", "", "String", "In");
            spParam[14] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[15] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[16] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[17] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            spParam[18] = obj_db.dbParameter("@SYSTEM_PROFILE_DESCRIPTION", "", "String", "In");
            spParam[19] = obj_db.dbParameter("@P_OUT", Convert.DBNull.ToString(), "Int32", "Out");
            spParam[20] = obj_db.dbParameter("@DML", dml_type, "String", "In");            
            // Index 19 is the @P_OUT slot. Its returned value replaces the hidden id, so after an
            // insert the page holds the new record's id.
            hid_pay_process.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_PMT_PROFILES_TL", spParam, 19);
           
           
           


        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_pay_process.Value == "")
            {
                DML("I");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_pay_process.Value != "")
            {
                DML("U");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }

        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Payment Process Profile/Index.aspx");

        }
        /// <summary>
        /// Opens the format picker. The query renames its two columns to id and desc, and the
        /// dictionary pairs hid_pay_fmt's client id with 1 and txt_pay_fmt's client id with 2. Both
        /// objects go into Session, and the popup URL names those two session keys. When the query
        /// returns no rows only the data set is stored, so lov_rtn_info keeps whatever an earlier
        /// call left in Session.
        /// </summary>
        protected void btn_lov_lgl_add_ServerClick(object sender, EventArgs e)
        {

            obj_db = new Database();
            string q = "select FORMAT_ID as id,FORMAT_TYPE_CODE as [desc] from SYS_IBY_FORMATS_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(q);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();
                dic.Add(hid_pay_fmt.ClientID, 1);
                dic.Add(txt_pay_fmt.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            // ScriptManager registers the window.open call to run when this postback's response
            // loads; "Print" is only the key the script is registered under.
            string fullURL = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            ScriptManager.RegisterStartupScript(btn_lov_lgl_add, this.GetType(), "Print", fullURL, true);
        }
    }
}
