/*
 * Add and edit form for one HR_LOCATIONS record. First load binds the scope, country and city
 * lists. If the query string carries an encrypted id from the location list, it decrypts it into
 * hid_LOCATION_ID and loads the record with get_all. Finally it builds the extra attribute fields
 * with get_add_fields. hid_LOCATION_ID decides what Save does: empty inserts and stores the new id
 * returned by Sp_DML_HR_LOCATIONS, non-empty updates. The inactive date text is converted by
 * Global.DMYtoYMD before it is sent and by Global.YMDtoDMY after the save.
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
    public partial class hr_location : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                // The lists are bound before get_all so its SelectedValue assignments have items
                // to select.
                BindScope();
                get_all_country();
                // At this point the country list's selection is the "--- Select ---" entry with
                // value "", so cities are requested for an empty country id.
                get_all_city();
                string open_str;
                open_str = "Index.aspx";
                aCancel.Attributes.Add("onclick", "return document.location.href='" + open_str + "'");

                if (Request.QueryString["id"] != null)
                {
                    // Reverses the Global.Encrypt applied by the location list's Edit command.
                    hid_LOCATION_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    get_all();
                }

                // Called after the id is known so attribute values come from this record; without
                // an id they come from LOCATION_ID '0'.
                get_add_fields();

            }


        }

        protected void btnSave_Click(object sender, EventArgs e)
        {



            // An empty hidden field means the record was neither opened with an id nor saved yet
            // from this page.
            if (string.IsNullOrEmpty(hid_LOCATION_ID.Value))
            {
                DML("I");
                divMessage.Visible = true;
                lblMessage.Text = Global.save_msg;
            }
            else if(!string.IsNullOrEmpty(hid_LOCATION_ID.Value))
            {
                DML("U");
                divMessage.Visible = true;
                lblMessage.Text = Global.update_msg;
            }
            
            // Runs after both branches. DML rewrote the text box with Global.DMYtoYMD before
            // sending, and this converts it back, so the box shows the format it had before Save.
            txt_INACTIVE_DATE.Text = Global.YMDtoDMY(txt_INACTIVE_DATE.Text);
             
        }

        private void DML(string DML_Type)
        {
            
             // Converts the text box itself, not a copy, which is why btnSave_Click converts it
             // back after DML returns.
             txt_INACTIVE_DATE.Text = Global.DMYtoYMD(txt_INACTIVE_DATE.Text);

            obj_db = new Database();
            spParams = new SqlParameter[31];
            ds = new DataSet();

            // The parameter list matches the one sent by the location list's delete. Here the
            // fields come from the form, the region fields are always blank, and the audit fields
            // use the session's u_id and s_id.
            spParams[0]  = obj_db.dbParameter("@LOCATION_ID", hid_LOCATION_ID.Value.ToString(), "Int32", "In");
			spParams[1]  = obj_db.dbParameter("@LOCATION_CODE", txt_LOCATION_CODE.Text, "String", "In");
			spParams[2]  = obj_db.dbParameter("@LOCATION_USE", ddl_scope.SelectedValue, "char", "In");
			spParams[3]  = obj_db.dbParameter("@DESCRIPTION", txt_DESCRIPTION.Text, "String", "In");
			spParams[4]  = obj_db.dbParameter("@INACTIVE_DATE", txt_INACTIVE_DATE.Text, "DateTime", "In");
			spParams[5]  = obj_db.dbParameter("@LEGAL_ADDRESS_FLAG",chk_legalAddr.Checked ? "Y" : "N", "String", "In");
			spParams[6]  = obj_db.dbParameter("@ADDRESS_LINE_1", txt_ADDRESS_LINE_1.Text, "String", "In");
			spParams[7]  = obj_db.dbParameter("@ADDRESS_LINE_2", txt_ADDRESS_LINE_2.Text, "String", "In");
			spParams[8]  = obj_db.dbParameter("@ADDRESS_LINE_3", txt_ADDRESS_LINE_3.Text, "String", "In");
			spParams[9]  = obj_db.dbParameter("@TOWN_OR_CITY",  ddl_city.SelectedValue, "String", "In");
			spParams[10] = obj_db.dbParameter("@COUNTRY", ddl_country.SelectedValue, "String", "In");
			spParams[11] = obj_db.dbParameter("@POSTAL_CODE", txt_POSTAL_CODE.Text, "String", "In");
			spParams[12] = obj_db.dbParameter("@REGION_1", "", "String", "In");
			spParams[13] = obj_db.dbParameter("@REGION_2", "", "String", "In");
			spParams[14] = obj_db.dbParameter("@REGION_3", "", "String", "In");
			spParams[15] = obj_db.dbParameter("@TELEPHONE_NUMBER_1", txt_TELEPHONE_NUMBER_1.Text, "String", "In");
			spParams[16] = obj_db.dbParameter("@TELEPHONE_NUMBER_2", txt_TELEPHONE_NUMBER_2.Text, "String", "In");
			spParams[17] = obj_db.dbParameter("@TELEPHONE_NUMBER_3", txt_TELEPHONE_NUMBER_3.Text, "String", "In");
			// Attribute values come from the repeater items that get_add_fields bound on first
			// load.
			spParams[18] = obj_db.dbParameter("@ATTRIBUTE1", get_rptr_field_value("ATTRIBUTE1"), "String", "In");
			spParams[19] = obj_db.dbParameter("@ATTRIBUTE2", get_rptr_field_value("ATTRIBUTE2"), "String", "In");
			spParams[20] = obj_db.dbParameter("@ATTRIBUTE3", get_rptr_field_value("ATTRIBUTE3"), "String", "In");
			spParams[21] = obj_db.dbParameter("@ATTRIBUTE4", get_rptr_field_value("ATTRIBUTE4"), "String", "In");
			spParams[22] = obj_db.dbParameter("@ATTRIBUTE5", get_rptr_field_value("ATTRIBUTE5"), "String", "In");
			spParams[23] = obj_db.dbParameter("@LAST_UPDATE_DATE", "", "DateTime", "In");
			spParams[24] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
			spParams[25] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
			spParams[26] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
			spParams[27] = obj_db.dbParameter("@CREATION_DATE", "", "DateTime", "In");
			spParams[28] = obj_db.dbParameter("@ENTERED_BY", Session["u_id"].ToString(), "Int32", "In");
			spParams[29] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
			spParams[30] = obj_db.dbParameter("@POUT", "0", "int", "Out");

            // For an insert, the value returned for index 30 (@POUT) goes into hid_LOCATION_ID, so
            // the next Save updates the new record. An update reads nothing back.
            if (DML_Type == "I")
            {
                hid_LOCATION_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_HR_LOCATIONS", spParams, 30);
                return;
            }
            else
            {
                obj_db.ExecuteSP_NoReturnVal("Sp_DML_HR_LOCATIONS", spParams);
            }
           
            
        }

        
       private void get_add_fields()
        {
            try
            {
                string attr = "";
                string table = "HR_LOCATIONS";
                // With no id, the condition points at LOCATION_ID '0'.
                string condition = " WHERE LOCATION_ID = '0'";

                if (!String.IsNullOrEmpty(hid_LOCATION_ID.Value))
                {
                    // Single quotes are doubled so the id stays inside the quoted literal.
                    condition = " WHERE LOCATION_ID = '" + hid_LOCATION_ID.Value.Replace("'", "''") + "'";
                }

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@TABLE", table, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_ADD_FIELD", spParams);

                // Each row from SP_BIND_ADD_FIELD names a column in COL_NAME, and its current
                // value is written into the row's value column. For COL_NAME ATTRIBUTE2 and id 7
                // the query is: SELECT ATTRIBUTE2 as col_value FROM HR_LOCATIONS WHERE LOCATION_ID
                // = '7'.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    attr = "SELECT " + dr["COL_NAME"].ToString() + " as col_value FROM " + table + condition;
                    dr["value"] = obj_db.ExecuteScalar(attr);
                }

                if (ds.Tables[0].Rows.Count > 0)
                {
                    add_info.DataSource = ds.Tables[0];
                    add_info.DataBind();
                }

                obj_db = null;
                ds = null;
            }
            catch (Exception ex)
            {

                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

       /// <summary>
       /// Returns the txt_r_value text of the repeater item whose hid_field_name equals field
       /// exactly. Returns an empty string when none matches, and null with the message in
       /// lblerrorMessage if the controls cannot be read.
       /// </summary>
       private string get_rptr_field_value(string field)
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


               lblerrorMessage.Text = ex.Message;
               return null;
           }
       }

        void get_all()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();

                // Passes the single id to the procedure that the location list calls with "%".
                spParams[0] = obj_db.dbParameter("@LOCATION_ID", hid_LOCATION_ID.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_HR_LOCATIONS", spParams);

                // Only the first returned row is used.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_LOCATION_CODE.Text = ds.Tables[0].Rows[0]["LOCATION_CODE"].ToString();
                    ddl_scope.SelectedValue = ds.Tables[0].Rows[0]["LOCATION_USE"].ToString();
                    txt_DESCRIPTION.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    // The stored value's ToString text is shown as is; Save later sends it through
                    // Global.DMYtoYMD.
                    txt_INACTIVE_DATE.Text = ds.Tables[0].Rows[0]["INACTIVE_DATE"].ToString();
                    chk_legalAddr.Checked = (ds.Tables[0].Rows[0]["LEGAL_ADDRESS_FLAG"].ToString() == "Y") ? true : false;
                    txt_ADDRESS_LINE_1.Text = ds.Tables[0].Rows[0]["ADDRESS_LINE_1"].ToString();
                    txt_ADDRESS_LINE_2.Text = ds.Tables[0].Rows[0]["ADDRESS_LINE_2"].ToString();
                    txt_ADDRESS_LINE_3.Text = ds.Tables[0].Rows[0]["ADDRESS_LINE_3"].ToString();
                    ddl_country.SelectedValue = ds.Tables[0].Rows[0]["COUNTRY"].ToString();
                    ddl_city.SelectedValue  = ds.Tables[0].Rows[0]["TOWN_OR_CITY"].ToString();
                    txt_POSTAL_CODE.Text = ds.Tables[0].Rows[0]["POSTAL_CODE"].ToString();
                    txt_TELEPHONE_NUMBER_1.Text = ds.Tables[0].Rows[0]["TELEPHONE_NUMBER_1"].ToString();
                    txt_TELEPHONE_NUMBER_2.Text = ds.Tables[0].Rows[0]["TELEPHONE_NUMBER_2"].ToString();
                    txt_TELEPHONE_NUMBER_3.Text = ds.Tables[0].Rows[0]["TELEPHONE_NUMBER_3"].ToString();
                    // Rebinds the city list for the loaded country.
                    get_all_city();
                }
                else
                {
                    // When no row matches the id, main_pnl is handed to Global.Reset_controls.
                    Global.Reset_controls(main_pnl);
                }

                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void get_all_country()
        {
            obj_db = new Database();
            ds = new DataSet();

            // The id and desc aliases match the DataValueField and DataTextField set below;
            // BindScope and get_all_city rely on the same two names.
            ds = obj_db.Local_GetDataSet("select COUNTRY_ID AS id, COUNTRY_NAME as [desc] from SLC_COUNTRY");

            if(ds.Tables[0].Rows.Count> 0)
            {
                ddl_country.DataTextField = "desc";
                ddl_country.DataValueField = "id";
                ddl_country.DataSource = ds.Tables[0];
                ddl_country.DataBind();

                // The placeholder with value "" is inserted at index 0 after binding, only when
                // rows came back. Because nothing else is selected, it is the default selection.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_country.Items.Insert(0, li);
            }

        }


        private void BindScope()
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            ds = new DataSet();

            // Loads lookup rows of type SCOPE; the procedure's columns must be named id and desc
            // for the binding below.
            spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", "SCOPE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_scope.DataTextField = "desc";
                ddl_scope.DataValueField = "id";
                ddl_scope.DataSource = ds.Tables[0];
                ddl_scope.DataBind();

                ListItem li = new ListItem("--- Select ---", "");
                ddl_scope.Items.Insert(0, li);
            }
        }

        private void get_all_city()
        {
            obj_db = new Database();
            ds = new DataSet();

            // Filters cities by the selected country's id, with single quotes doubled. When no
            // city matches, the list is not rebound and keeps its previous items.
            ds = obj_db.Local_GetDataSet("select CITY_ID AS id, CITY_NAME as [desc] from SLC_CITY where country_id='" + ddl_country.SelectedValue.Replace("'", "''") + "'");

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_city.DataTextField = "desc";
                ddl_city.DataValueField = "id";
                ddl_city.DataSource = ds.Tables[0];
                ddl_city.DataBind();

                ListItem li = new ListItem("--- Select ---", "");
                ddl_city.Items.Insert(0, li);
            }

        }

        protected void ddl_country_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refreshes the city list so it offers the cities of the newly selected country.
            get_all_city();
        }
    }
}
