/*
 * Edits one purchase location and saves it through a stored procedure, with hid_location as the
 * state every step shares. Page_Load decrypts an id from the query string into hid_location and
 * loads that record with GetAll, and with no id the form starts empty. Each lookup button queries
 * a table and puts the rows, plus a map from control ids to column positions, into Session, then
 * writes script that opens a shared popup. Saving calls PurchaseLocationDML with "I" when
 * hid_location is empty and "U" otherwise, stores the returned id in hid_location, then reloads
 * the form through GetAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.Purchase
{
    public class PurchaseLocation : System.Web.UI.Page
    {
        /// <summary>
        /// obj_db, spParam and ds are shared by all methods, and each method assigns fresh
        /// instances before using them.
        /// </summary>
        Database obj_db = null;
        System.Data.SqlClient.SqlParameter[] spParam = null;
        System.Data.DataSet ds = null;
        System.Data.DataTable dt = null;
        protected System.Web.UI.WebControls.Button btn_save;
        protected System.Web.UI.WebControls.Button btn_cancel;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected System.Web.UI.WebControls.Label lbl_msg;
        protected System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected System.Web.UI.WebControls.Label lbl_err_msg;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton flexRadioDefault1;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton flexRadioDefault2;
        /// <summary>
        /// Holds the decrypted location id. An empty value means the form describes a record not
        /// yet saved.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hid_location;
        protected System.Web.UI.WebControls.TextBox txt_name;
        protected System.Web.UI.WebControls.RequiredFieldValidator rname;
        protected System.Web.UI.WebControls.TextBox txt_active;
        protected System.Web.UI.WebControls.RequiredFieldValidator rdate;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkbox_legal;
        protected System.Web.UI.WebControls.TextBox txt_description;
        protected System.Web.UI.WebControls.RequiredFieldValidator rdescription;
        protected System.Web.UI.WebControls.HiddenField hidTAB;
        protected System.Web.UI.WebControls.HiddenField hid_country;
        protected System.Web.UI.WebControls.TextBox txt_country;
        protected System.Web.UI.WebControls.RequiredFieldValidator rcountry;
        protected System.Web.UI.HtmlControls.HtmlButton btn_lov_country;
        /// <summary>
        /// These hidden fields are filled by the address lookup and sent separately to the save.
        /// txt_address only displays the picked row's LOCATION_CODE.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hid_address;
        protected System.Web.UI.WebControls.HiddenField hid_address1;
        protected System.Web.UI.WebControls.HiddenField hid_address2;
        protected System.Web.UI.WebControls.HiddenField hid_address3;
        protected System.Web.UI.WebControls.HiddenField hid_town;
        protected System.Web.UI.WebControls.HiddenField hid_country1;
        protected System.Web.UI.WebControls.HiddenField hid_postcode;
        protected System.Web.UI.WebControls.HiddenField hid_telephone1;
        protected System.Web.UI.WebControls.HiddenField hid_telephone2;
        protected System.Web.UI.WebControls.HiddenField hid_country2;
        protected System.Web.UI.WebControls.HiddenField hid_fax;
        protected System.Web.UI.WebControls.HiddenField hid_region;
        protected System.Web.UI.WebControls.HiddenField hid_enterby;
        protected System.Web.UI.WebControls.TextBox txt_address;
        protected System.Web.UI.WebControls.RequiredFieldValidator raddress;
        protected System.Web.UI.HtmlControls.HtmlButton btn_lov_address;
        protected System.Web.UI.WebControls.HiddenField hid_timezone;
        protected System.Web.UI.WebControls.TextBox txt_timezone;
        protected System.Web.UI.WebControls.RequiredFieldValidator rtimezone;
        protected System.Web.UI.HtmlControls.HtmlButton btn_lov_timezone;
        protected System.Web.UI.WebControls.HiddenField hid_contact;
        protected System.Web.UI.WebControls.TextBox txt_contact;
        protected System.Web.UI.WebControls.RequiredFieldValidator rtxtcontact;
        protected System.Web.UI.HtmlControls.HtmlButton btn_lov_contact;
        protected System.Web.UI.WebControls.HiddenField hid_shiptoloc;
        protected System.Web.UI.WebControls.TextBox txt_shiptoloc;
        protected System.Web.UI.WebControls.RequiredFieldValidator rtxtshiptoloc;
        protected System.Web.UI.HtmlControls.HtmlButton btn_lov_shiptoloc;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chk_shiptosite;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chk_billtosite;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chk_rectosite;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chk_internalsite;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chk_officesite;
        protected System.Web.UI.WebControls.HiddenField hid_invertoryorg;
        protected System.Web.UI.WebControls.TextBox txt_invertoryorg;
        protected System.Web.UI.WebControls.RequiredFieldValidator rtxtinvertoryorg;
        protected System.Web.UI.HtmlControls.HtmlButton btn_lov_invertoryorg;
        protected System.Web.UI.WebControls.TextBox txt_ediloc;
        protected System.Web.UI.WebControls.RequiredFieldValidator rtxtediloc;
        protected System.Web.UI.WebControls.Label lbl_due;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the response, so later code can read both
            // session values without a null check.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                // A record is loaded only on the first request that carries an id.
                // PurchaseLocationIndex sends that id encrypted, and Global.Decrypt restores it
                // before GetAll uses it.
                if (Request.QueryString["id"] != null)
                {
                    hid_location.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                   
                    GetAll();
                }
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Leaves without saving, so any edits on the form are dropped.
            Response.Redirect("PurchaseLocationIndex.aspx");
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {

            // Both branches require a name and an address chosen through the lookup, since
            // hid_address is set only by that popup, and both show the same text when either is
            // missing.
            if (hid_location.Value == "")
            {
                if (txt_name.Text != "" && hid_address.Value != "")
                {

                    // The DML call must come before GetAll, because it writes the procedure's
                    // returned id into hid_location and GetAll reads the record back by that id.
                    // For example, if a new row returns "25", location 25 is reloaded and the next
                    // save takes the "U" branch.
                    PurchaseLocationDML("I");
                    GetAll();
                   
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Employee is required...!";
                }
            }
            else if (hid_location.Value != "")
            {
                if (txt_name.Text != "" && hid_address.Value != "")
                {
                    // This reuses the id already in hid_location. The GetAll that follows refills
                    // the form from what the procedure returns rather than from what was typed.
                    PurchaseLocationDML("U");
                    GetAll();
                   
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                   
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_msg.Text = "Employee is required...!";
                }
             
            }
        }

      
        protected void btn_lov_country_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string qur = "Select COUNTRY_ID,COUNTRY_NAME From VALVIVEL_COUNTRY";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(qur);

            // When rows come back, both the rows and the target map are stored. When none do, only
            // lov_ds is replaced, so lov_rtn_info keeps whatever an earlier lookup in the same
            // session stored.
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                rtn_info.Add(hid_country.ClientID, 1);
                rtn_info.Add(txt_country.ClientID, 2);
                // Every lookup on this page writes to the same two session keys, so each click
                // overwrites the previous lookup's data.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String url = "/Lov/lov.aspx";
            // The query string carries only the session key names, so the popup must find the rows
            // and the map in Session under exactly those keys.
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script goes into this postback's response, so the popup opens when that response
            // loads in the browser.
            Response.Write(@"<script language=javascript>" + s + "</script>");
            // The shared fields are cleared here, and the rows stay reachable through
            // Session["lov_ds"].
            ds = null;
            obj_db = null;
        }
         protected void btn_lov_address_Click(object sender, EventArgs e)
        {
                obj_db = new Database();
                // The thirteen columns are matched by position in the map below, from LOCATION_ID
                // at 1 to ENTERED_BY at 13. COUNTRY is selected twice, the second time as
                // COUNTRY1, so it can fill two controls.
                string qur = "SELECT LOCATION_ID,ADDRESS_LINE_1,ADDRESS_LINE_2,ADDRESS_LINE_3,TOWN_OR_CITY,COUNTRY,POSTAL_CODE,TELEPHONE_NUMBER_1,COUNTRY as COUNTRY1,LOCATION_CODE,REGION_1,TELEPHONE_NUMBER_2,ENTERED_BY FROM HR_LOCATIONS";
                ds = new System.Data.DataSet();
                ds = obj_db.Local_GetDataSet(qur);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The numbers follow the select list, so reordering those columns means
                    // renumbering here. For example, LOCATION_ID at 1 lands in hid_address, the
                    // value the save requires, and LOCATION_CODE at 10 lands in txt_address.
                    Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                    rtn_info.Add(hid_address.ClientID, 1);
                    rtn_info.Add(hid_address1.ClientID, 2);
                    rtn_info.Add(hid_address2.ClientID, 3);
                    rtn_info.Add(hid_address3.ClientID, 4);
                    rtn_info.Add(hid_town.ClientID, 5);
                    rtn_info.Add(hid_country1.ClientID, 6);
                    rtn_info.Add(hid_postcode.ClientID, 7);
                    rtn_info.Add(hid_telephone1.ClientID, 8);
                    rtn_info.Add(hid_country2.ClientID, 9);
                    rtn_info.Add(txt_address.ClientID, 10);
                    rtn_info.Add(hid_region.ClientID, 11);
                    rtn_info.Add(hid_telephone2.ClientID, 12);
                    rtn_info.Add(hid_enterby.ClientID, 13);
                      Session["lov_ds"] = ds;
                    Session["lov_rtn_info"] = rtn_info;
                }
                else
                {
                    Session["lov_ds"] = ds;
                }
                String url = "/Lov/lov.aspx";
                string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
                Response.Write(@"<script language=javascript>" + s + "</script>");
                ds = null;
                obj_db = null;
            }

         protected void btn_lov_timezone_Click(object sender, EventArgs e)
         {
             obj_db = new Database();
             string qur = "select tz.TimeZoneID,tz.Name from ACTimeZones tz";
             ds = new System.Data.DataSet();
             ds = obj_db.Local_GetDataSet(qur);

             if (ds.Tables[0].Rows.Count > 0)
             {
                 Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                 rtn_info.Add(hid_timezone.ClientID, 1);
                 rtn_info.Add(txt_timezone.ClientID, 2);
                 Session["lov_ds"] = ds;
                 Session["lov_rtn_info"] = rtn_info;
             }
             else
             {
                 Session["lov_ds"] = ds;
             }
             String url = "/Lov/lov.aspx";
             string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
             Response.Write(@"<script language=javascript>" + s + "</script>");
             ds = null;
             obj_db = null;
         }

      
         protected void btn_lov_contact_Click(object sender, EventArgs e)
         {
             obj_db = new Database();
             string qur = "select pop.PERSON_ID,pop.FULL_NAME From PER_ALL_PEOPLE as pop";
             ds = new System.Data.DataSet();
             ds = obj_db.Local_GetDataSet(qur);

             if (ds.Tables[0].Rows.Count > 0)
             {
                 Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                 rtn_info.Add(hid_contact.ClientID, 1);
                 rtn_info.Add(txt_contact.ClientID, 2);
                 Session["lov_ds"] = ds;
                 Session["lov_rtn_info"] = rtn_info;
             }
             else
             {
                 Session["lov_ds"] = ds;
             }
             String url = "/Lov/lov.aspx";
             string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
             Response.Write(@"<script language=javascript>" + s + "</script>");
             ds = null;
             obj_db = null;
         }

         protected void btn_lov_shiptoloc_Click(object sender, EventArgs e)
         {
             obj_db = new Database();
             string qur = "SELECT loc.LOCATION_ID,loc.DESCRIPTION FROM HR_LOCATIONS loc";
             ds = new System.Data.DataSet();
             ds = obj_db.Local_GetDataSet(qur);

             if (ds.Tables[0].Rows.Count > 0)
             {
                 Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                 rtn_info.Add(hid_shiptoloc.ClientID, 1);
                 rtn_info.Add(txt_shiptoloc.ClientID, 2);
                 Session["lov_ds"] = ds;
                 Session["lov_rtn_info"] = rtn_info;
             }
             else
             {
                 Session["lov_ds"] = ds;
             }
             String url = "/Lov/lov.aspx";
             string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
             Response.Write(@"<script language=javascript>" + s + "</script>");
             ds = null;
             obj_db = null;
         }

         protected void btn_lov_invertoryorg_Click(object sender, EventArgs e)
         {
             obj_db = new Database();
             string qur = "SELECT bus.BUSINESS_GROUP_ID,bus.BUSINESS_GROUP_NAME FROM HR_BUSINESS_GROUP bus";
             ds = new System.Data.DataSet();
             ds = obj_db.Local_GetDataSet(qur);

             if (ds.Tables[0].Rows.Count > 0)
             {
                 Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                 rtn_info.Add(hid_invertoryorg.ClientID, 1);
                 rtn_info.Add(txt_invertoryorg.ClientID, 2);
                 Session["lov_ds"] = ds;
                 Session["lov_rtn_info"] = rtn_info;
             }
             else
             {
                 Session["lov_ds"] = ds;
             }
             String url = "/Lov/lov.aspx";
             string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
             Response.Write(@"<script language=javascript>" + s + "</script>");
             ds = null;
             obj_db = null;
         }



         protected void PurchaseLocationDML(String dml_type)
         {
             try
             {
                 obj_db = new Database();
                 // The array size of 89, the @POUT slot and the 88 passed to
                 // ExecuteSP_GetReturnStringVal must agree. Adding a parameter means raising the
                 // size and moving @POUT and that index together.
                 spParam = new System.Data.SqlClient.SqlParameter[89];
                 spParam[0] = obj_db.dbParameter("@Location_ID", hid_location.Value, "Int32", "In");
                 spParam[1] = obj_db.dbParameter("@Entered_By", hid_enterby.Value, "Int32", "In");
                 spParam[2] = obj_db.dbParameter("@Location_Code", txt_name.Text, "String", "In");
                 spParam[3] = obj_db.dbParameter("@Address_Line_1", hid_address1.Value, "String", "In");
                 spParam[4] = obj_db.dbParameter("@Address_Line_2", hid_address2.Value, "String", "In");
                 spParam[5] = obj_db.dbParameter("@Address_Line_3", hid_address3.Value, "String", "In");
                 // The checkbox flags go as "Y" or "N". @In_Organization_Flag is the exception and
                 // goes as "1" or "0".
                 spParam[6] = obj_db.dbParameter("@Bill_To_Site_Flag", chk_billtosite.Checked ? "Y" : "N", "String", "In");
                 spParam[7] = obj_db.dbParameter("@Country", hid_country.Value, "String", "In");
                 spParam[8] = obj_db.dbParameter("@Description", txt_description.Text, "String", "In");
                 spParam[9] = obj_db.dbParameter("@Designated_Receiver_ID", hid_contact.Value, "Int32", "In");
                 // The ternary yields "1" or "0", Convert.ToInt32 makes it 1 or 0, and ToString
                 // turns it back, so the string sent is "1" or "0".
                 spParam[10] = obj_db.dbParameter("@In_Organization_Flag", Convert.ToInt32(chk_internalsite.Checked ? "1" : "0").ToString(), "Int32", "In");
                 spParam[11] = obj_db.dbParameter("@Inactive_Date", txt_active.Text, "DateTime", "In");
                 spParam[12] = obj_db.dbParameter("@Inventory_Organization_ID", hid_invertoryorg.Value, "Int32", "In");
                 spParam[13] = obj_db.dbParameter("@Office_Site_Flag", chk_officesite.Checked ? "Y" : "N", "String", "In");
                 spParam[14] = obj_db.dbParameter("@Postal_Code", hid_postcode.Value, "String", "In");
                 // The first radio sends "G", and any other state, including neither radio
                 // checked, sends "L".
                 spParam[15] = obj_db.dbParameter("@Receiving_Site_Flag", flexRadioDefault1.Checked ? "G" : "L", "String", "In");
                 spParam[16] = obj_db.dbParameter("@Region_1", "", "String", "In");
                 // @Region_2 gets hid_region, which the address lookup fills from REGION_1.
                 // @Region_1 and @Region_3 stay empty.
                 spParam[17] = obj_db.dbParameter("@Region_2", hid_region.Value, "String", "In");
                 spParam[18] = obj_db.dbParameter("@Region_3", "", "String", "In");
                 spParam[19] = obj_db.dbParameter("@Ship_To_Location_ID", hid_shiptoloc.Value, "Int32", "In");
                 spParam[20] = obj_db.dbParameter("@Ship_To_Site_Flag", chk_shiptosite.Checked ? "Y" : "N", "String", "In");
                 spParam[21] = obj_db.dbParameter("@Style", "", "String", "In");
                 spParam[22] = obj_db.dbParameter("@Tax_Name", "", "String", "In");
                 spParam[23] = obj_db.dbParameter("@Telephone_Number_1", hid_telephone1.Value, "String", "In");
                 spParam[24] = obj_db.dbParameter("@Telephone_Number_2", hid_telephone2.Value, "String", "In");
                 spParam[25] = obj_db.dbParameter("@Telephone_Number_3", "", "String", "In");
                 spParam[26] = obj_db.dbParameter("@Town_Or_City", hid_town.Value, "String", "In");
                 spParam[27] = obj_db.dbParameter("@Attribute_Category", "", "String", "In");
                 spParam[28] = obj_db.dbParameter("@Attribute1", "", "String", "In");
                 spParam[29] = obj_db.dbParameter("@Attribute2", "", "String", "In");
                 spParam[30] = obj_db.dbParameter("@Attribute3", "", "String", "In");
                 spParam[31] = obj_db.dbParameter("@Attribute4", "", "String", "In");
                 spParam[32] = obj_db.dbParameter("@Attribute5", "", "String", "In");
                 spParam[33] = obj_db.dbParameter("@Attribute6", "", "String", "In");
                 spParam[34] = obj_db.dbParameter("@Attribute7", "", "String", "In");
                 spParam[35] = obj_db.dbParameter("@Attribute8", "", "String", "In");
                 spParam[36] = obj_db.dbParameter("@Attribute9", "", "String", "In");
                 spParam[37] = obj_db.dbParameter("@Attribute10", "", "String", "In");
                 spParam[38] = obj_db.dbParameter("@Attribute11", "", "String", "In");
                 spParam[39] = obj_db.dbParameter("@Attribute12", "", "String", "In");
                 spParam[40] = obj_db.dbParameter("@Attribute13", "", "String", "In");
                 spParam[41] = obj_db.dbParameter("@Attribute14", "", "String", "In");
                 spParam[42] = obj_db.dbParameter("@Attribute15", "", "String", "In");
                 spParam[43] = obj_db.dbParameter("@Attribute16", "", "String", "In");
                 spParam[44] = obj_db.dbParameter("@Attribute17", "", "String", "In");
                 spParam[45] = obj_db.dbParameter("@Attribute18", "", "String", "In");
                 spParam[46] = obj_db.dbParameter("@Attribute19", "", "String", "In");
                 spParam[47] = obj_db.dbParameter("@Attribute20", "", "String", "In");
                 // Convert.DBNull.ToString() is the empty string, so these two Int32 inputs get
                 // "", like the blank text fields.
                 spParam[48] = obj_db.dbParameter("@Object_Version_Number", Convert.DBNull.ToString(), "Int32", "In");
                 spParam[49] = obj_db.dbParameter("@Tp_Header_ID", Convert.DBNull.ToString(), "Int32", "In");
                 spParam[50] = obj_db.dbParameter("@Ece_Tp_Location_Code", txt_ediloc.Text, "String", "In");
                 spParam[51] = obj_db.dbParameter("@Global_Attribute_Category", "", "String", "In");
                 spParam[52] = obj_db.dbParameter("@Global_Attribute1", "", "String", "In");
                 spParam[53] = obj_db.dbParameter("@Global_Attribute2", "", "String", "In");
                 spParam[54] = obj_db.dbParameter("@Global_Attribute3", "", "String", "In");
                 spParam[55] = obj_db.dbParameter("@Global_Attribute4", "", "String", "In");
                 spParam[56] = obj_db.dbParameter("@Global_Attribute5", "", "String", "In");
                 spParam[57] = obj_db.dbParameter("@Global_Attribute6", "", "String", "In");
                 spParam[58] = obj_db.dbParameter("@Global_Attribute7", "", "String", "In");
                 spParam[59] = obj_db.dbParameter("@Global_Attribute8", "", "String", "In");
                 spParam[60] = obj_db.dbParameter("@Global_Attribute9", "", "String", "In");
                 spParam[61] = obj_db.dbParameter("@Global_Attribute10", "", "String", "In");
                 spParam[62] = obj_db.dbParameter("@Global_Attribute11", "", "String", "In");
                 spParam[63] = obj_db.dbParameter("@Global_Attribute12", "", "String", "In");
                 spParam[64] = obj_db.dbParameter("@Global_Attribute13", "", "String", "In");
                 spParam[65] = obj_db.dbParameter("@Global_Attribute14", "", "String", "In");
                 spParam[66] = obj_db.dbParameter("@Global_Attribute15", "", "String", "In");
                 spParam[67] = obj_db.dbParameter("@Global_Attribute16", "", "String", "In");
                 spParam[68] = obj_db.dbParameter("@Global_Attribute17", "", "String", "In");
                 spParam[69] = obj_db.dbParameter("@Global_Attribute18", "", "String", "In");
                 spParam[70] = obj_db.dbParameter("@Global_Attribute19", "", "String", "In");
                 spParam[71] = obj_db.dbParameter("@Global_Attribute20", "", "String", "In");
                 spParam[72] = obj_db.dbParameter("@Business_Group_ID", hid_invertoryorg.Value, "Int32", "In");
                 // Carries hid_address, the HR_LOCATIONS id chosen in the address lookup, which
                 // GetAll later reads back as LocAddressID.
                 spParam[73] = obj_db.dbParameter("@Loc_Information13", hid_address.Value, "String", "In");
                 spParam[74] = obj_db.dbParameter("@Loc_Information14", "", "String", "In");
                 spParam[75] = obj_db.dbParameter("@Loc_Information15", "", "String", "In");
                 spParam[76] = obj_db.dbParameter("@Loc_Information16", "", "String", "In");
                 spParam[77] = obj_db.dbParameter("@Loc_Information17", "", "String", "In");
                 spParam[78] = obj_db.dbParameter("@Loc_Information18", "", "String", "In");
                 spParam[79] = obj_db.dbParameter("@Loc_Information19", "", "String", "In");
                 spParam[80] = obj_db.dbParameter("@Loc_Information20", "", "String", "In");
                 spParam[81] = obj_db.dbParameter("@Derived_Locale", "", "String", "In");
                 spParam[82] = obj_db.dbParameter("@Legal_Address_Flag", chkbox_legal.Checked ? "Y" : "N", "String", "In");
                 spParam[83] = obj_db.dbParameter("@Timezone_Code", hid_timezone.Value, "String", "In");
                 // u_id fills both the updater and the creator, and s_id fills the login field.
                 spParam[84] = obj_db.dbParameter("@Last_Updated_By", Session["u_id"].ToString(), "Int32", "In");
                 spParam[85] = obj_db.dbParameter("@Last_Update_Login", Session["s_id"].ToString(), "Int32", "In");
                 spParam[86] = obj_db.dbParameter("@Created_By", Session["u_id"].ToString(), "Int32", "In");
                 spParam[87] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
                 spParam[88] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                 // The returned string becomes hid_location, which btn_save_Click relies on when
                 // it calls GetAll next.
                 hid_location.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_PO_LOCATIONS_ALL", spParam, 88);

             }
             catch (Exception ex)
             {
                 
                 throw ex;
             }

         }
        
         /// <summary>
         /// Refills the form from the first row the procedure returns for hid_location, and if
         /// there is none, every control keeps its value. Names such as CountryID, LocAddressID and
         /// InvertoryOrg come from that result set, not from the save parameters.
         /// </summary>
         protected void GetAll()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();
          
            spParam = new System.Data.SqlClient.SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@Location_ID", hid_location.Value, "String", "In");
          
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_PO_LOCATIONS_ALL", spParam);
          
            if (ds.Tables[0].Rows.Count > 0)
            {
                // hid_location is rewritten from the row, so after a save it holds the id as the
                // procedure returned it.
                hid_location.Value = ds.Tables[0].Rows[0]["Location_ID"].ToString();
                txt_name.Text = ds.Tables[0].Rows[0]["Location_Code"].ToString();
                txt_description.Text = ds.Tables[0].Rows[0]["Description"].ToString();
                txt_active.Text = ds.Tables[0].Rows[0]["Inactive_Date"].ToString();
                hid_address1.Value = ds.Tables[0].Rows[0]["Address_Line_1"].ToString();
                hid_address2.Value = ds.Tables[0].Rows[0]["Address_Line_2"].ToString();
                hid_address3.Value = ds.Tables[0].Rows[0]["Address_Line_3"].ToString();
                hid_town.Value = ds.Tables[0].Rows[0]["Town_Or_City"].ToString();
                hid_region.Value = ds.Tables[0].Rows[0]["Region_2"].ToString();
                hid_postcode.Value = ds.Tables[0].Rows[0]["Postal_Code"].ToString();
                // The country id and its name come from two columns, matching the pair the country
                // lookup fills.
                hid_country.Value = ds.Tables[0].Rows[0]["CountryID"].ToString();
                txt_country.Text = ds.Tables[0].Rows[0]["Country"].ToString();
                hid_telephone1.Value = ds.Tables[0].Rows[0]["Telephone_Number_1"].ToString();
                hid_telephone2.Value = ds.Tables[0].Rows[0]["Telephone_Number_2"].ToString();
                hid_address.Value = ds.Tables[0].Rows[0]["LocAddressID"].ToString();
                hid_enterby.Value = ds.Tables[0].Rows[0]["Entered_By"].ToString();
                // This shows the LocAddress column in txt_address, while hid_address above keeps
                // the id that the save checks for.
                txt_address.Text = ds.Tables[0].Rows[0]["LocAddress"].ToString();
                hid_contact.Value = ds.Tables[0].Rows[0]["ContactID"].ToString();
                txt_contact.Text = ds.Tables[0].Rows[0]["Contact"].ToString();
                hid_shiptoloc.Value = ds.Tables[0].Rows[0]["ShiptoLocID"].ToString();
                txt_shiptoloc.Text = ds.Tables[0].Rows[0]["ShiptoLoc"].ToString();
                hid_invertoryorg.Value = ds.Tables[0].Rows[0]["Inventory_Organization_ID"].ToString();
                txt_invertoryorg.Text = ds.Tables[0].Rows[0]["InvertoryOrg"].ToString();
                txt_ediloc.Text = ds.Tables[0].Rows[0]["Ece_Tp_Location_Code"].ToString();
                hid_timezone.Value = ds.Tables[0].Rows[0]["Timezone_Code"].ToString();
                txt_timezone.Text = ds.Tables[0].Rows[0]["TimeZone"].ToString();
                // In_Organization_Flag is compared to "1", matching what the save writes, and the
                // other flags are compared to "Y". Any other value, including DBNull whose
                // ToString is "", unchecks the box.
                if (ds.Tables[0].Rows[0]["In_Organization_Flag"].ToString() == "1")
                { chk_internalsite.Checked = true; } else { chk_internalsite.Checked = false; }
                if (ds.Tables[0].Rows[0]["Bill_To_Site_Flag"].ToString() == "Y")
                { chk_billtosite.Checked = true; } else { chk_billtosite.Checked = false; }
                if (ds.Tables[0].Rows[0]["Office_Site_Flag"].ToString() == "Y")
                { chk_officesite.Checked = true; } else { chk_officesite.Checked = false; }
                if (ds.Tables[0].Rows[0]["Ship_To_Site_Flag"].ToString() == "Y")
                { chk_shiptosite.Checked = true; } else { chk_shiptosite.Checked = false; }
          
                // Only the exact text "Global" selects the first radio. Every other value, empty
                // included, selects the second, so exactly one is checked after a load.
                if (ds.Tables[0].Rows[0]["Receiving_Site_Flag"].ToString() == "Global")
                {
                    flexRadioDefault1.Checked = true; flexRadioDefault2.Checked = false;
                }
                else
                {
                    flexRadioDefault1.Checked = false; flexRadioDefault2.Checked = true;
                }
                if (ds.Tables[0].Rows[0]["Legal_Address_Flag"].ToString() == "Y")
                { chkbox_legal.Checked = true; } else { chkbox_legal.Checked = false; }
            }
        }
    }
}
