/*
 * Edits one address of a person: on first load it fills the country list, defaults the start date
 * to the system date and, when an encrypted a_id arrives in the query string, loads that address
 * into the form. Save sends every field to SP_DML_PER_ADDRESS, inserting when hid_add is empty and
 * updating otherwise, and keeps the ID the call returns in hid_add. Choosing a country reloads the
 * city list. The date boxes hold year-month-day only while the save runs and are switched back to
 * day-month-year afterwards, and p_id and bg_id stay encrypted until the save decrypts them.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using AjaxControlToolkit;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace HRMS.HR.People.address
{
    public partial class address : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds;
        /// <summary>
        /// Today's date from Global.GetSysDate, parsed again on every request including postbacks;
        /// it only seeds the start date on first load.
        /// </summary>
        DateTime dt;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both session keys are needed, because u_id and s_id are later written as the
                // updating user and login in DML.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                // ParseExact with the invariant culture needs GetSysDate to return exactly
                // year-month-day; any other shape throws and the catch below shows the message.
                dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                if (!IsPostBack)
                {
                    // The country list is bound before getall runs, so the stored country can be
                    // selected in it.
                    get_all_country();

                    string url = "PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"];
                    // p_id is passed on in its encrypted form; JavaScriptStringEncode escapes the
                    // URL so it fits inside the single-quoted script string.
                    ppl.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "'");
                    ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");
                    // A new address starts from today in day-month-year form, the form DML
                    // converts from; getall overwrites it for an existing address.
                    txt_datefrom.Text = dt.ToString("dd-MM-yyyy");
                    if (Request.QueryString["a_id"] != null)
                    {
                        // hid_add carries the address ID across postbacks and decides between
                        // insert and update in btn_save_Click.
                        hid_add.Value = Global.Decrypt(Request.QueryString["a_id"]);
                        getall();
                    }
                }
            }
            catch (Exception eObj)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = eObj.Message;
            }
        }

        private void get_all_country()
        {
            db_obj = new Database();
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet("select COUNTRY_ID AS id, COUNTRY_NAME as [desc] from SLC_COUNTRY");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_cntry.DataTextField = "desc";
                ddl_cntry.DataValueField = "id";
                ddl_cntry.DataSource = ds.Tables[0];
                ddl_cntry.DataBind();
                // The blank-valued placeholder goes in after binding so it sits first and is
                // selected by default, and an unchosen list posts an empty string; when the query
                // returns no rows, neither the countries nor the placeholder are added.
                ListItem lst_item = new ListItem("--- Select ---", "");
                ddl_cntry.Items.Insert(0, lst_item);
            }
        }

        private void get_all_city()
        {
            db_obj = new Database();
            ds = new DataSet();
            // Cities are filtered by the selected country, with each single quote doubled so the
            // value stays inside the string literal.
            ds = db_obj.Local_GetDataSet("select CITY_ID AS id, CITY_NAME as [desc] from SLC_CITY where country_id='" + ddl_cntry.SelectedValue.Replace("'", "''") + "'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_city.DataTextField = "desc";
                ddl_city.DataValueField = "id";
                ddl_city.DataSource = ds.Tables[0];
                ddl_city.DataBind();
                ListItem lst_item = new ListItem("--- Select ---", "");
                ddl_city.Items.Insert(0, lst_item);
            }
        }

        private void DML(string dml)
        {
            try
            {
                // The text boxes themselves are rewritten to year-month-day before being sent as
                // DateTime values, so every caller must convert them back; btn_save_Click does so
                // on both success and failure.
                txt_datefrom.Text = Global.DMYtoYMD(txt_datefrom.Text);
                txt_dateto.Text = Global.DMYtoYMD(txt_dateto.Text);

                db_obj = new Database();
                // 34 slots in the procedure's parameter order; address_Index sends the same list
                // for deletes, so a parameter added here has to be added there too.
                spParam = new SqlParameter[34];                
                // Empty on an insert, the loaded or previously returned ID on an update.
                spParam[0] = db_obj.dbParameter("@ADDRESS_ID", hid_add.Value, "Int32", "In");

                //fields
                spParam[1] = db_obj.dbParameter("@BUSINESS_GROUP_ID", Global.Decrypt(Request.QueryString["bg_id"].ToString()), "Int32", "In");
                // p_id arrives encrypted and is decrypted here, like bg_id just above.
                spParam[2] = db_obj.dbParameter("@PERSON_ID", Global.Decrypt(Request.QueryString["p_id"]), "Int32", "In");
                spParam[3] = db_obj.dbParameter("@DATE_FROM", txt_datefrom.Text, "DateTime", "In");
                spParam[4] = db_obj.dbParameter("@DATE_TO", txt_dateto.Text, "DateTime", "In");
                // The check box is stored as Y or N, the same letters getall reads back.
                spParam[5] = db_obj.dbParameter("@PRIMARY_FLAG", (chk_primary_flag.Checked == true ? "Y" : "N"), "String", "In");
                spParam[6] = db_obj.dbParameter("@STYLE", "", "String", "In");
                spParam[7] = db_obj.dbParameter("@D_STYLE", "", "String", "In");
                spParam[8] = db_obj.dbParameter("@ADDRESS_LINE1", txt_add_line1.Text, "String", "In");
                spParam[9] = db_obj.dbParameter("@ADDRESS_LINE2", txt_add_line2.Text, "String", "In");
                spParam[10] = db_obj.dbParameter("@ADDRESS_LINE3", txt_add_line3.Text, "String", "In");
                spParam[11] = db_obj.dbParameter("@ADDRESS_TYPE", "", "String", "In");
                spParam[12] = db_obj.dbParameter("@D_ADDRESS_TYPE", txt_d_address_type.Text, "String", "In");
                spParam[13] = db_obj.dbParameter("@COMMENTS", "", "String", "In");
                spParam[14] = db_obj.dbParameter("@COUNTRY", ddl_cntry.SelectedValue, "String", "In");
                spParam[15] = db_obj.dbParameter("@D_COUNTRY", "", "String", "In");
                spParam[16] = db_obj.dbParameter("@POSTAL_CODE", txt_postal_code.Text, "String", "In");
                spParam[17] = db_obj.dbParameter("@REGION_1", "", "String", "In");
                spParam[18] = db_obj.dbParameter("@REGION_2", "", "String", "In");
                spParam[19] = db_obj.dbParameter("@REGION_3", "", "String", "In");
                spParam[20] = db_obj.dbParameter("@TELEPHONE_NUMBER_1", txt_tel1.Text, "String", "In");
                spParam[21] = db_obj.dbParameter("@TELEPHONE_NUMBER_2", txt_tel2.Text, "String", "In");
                spParam[22] = db_obj.dbParameter("@TELEPHONE_NUMBER_3", "", "String", "In");
                spParam[23] = db_obj.dbParameter("@TOWN_OR_CITY", ddl_city.SelectedValue, "String", "In");

                //common
                spParam[24] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[25] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[26] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");

                spParam[27] = db_obj.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[28] = db_obj.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[29] = db_obj.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[30] = db_obj.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[31] = db_obj.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[32] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");
                spParam[33] = db_obj.dbParameter("@DML", dml, "String", "In");
                // Index 32 points at the @POUT slot; the string that comes back replaces hid_add,
                // so after a first insert a second Save on the same page goes down the update
                // path.
                hid_add.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PER_ADDRESS", spParam, 32); 
            }
            catch (Exception eObj)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = eObj.Message;
                // Rethrowing makes btn_save_Click skip its success message while its own catch
                // still restores the date boxes.
                throw;
            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty hid_add means no a_id arrived and nothing has been saved from this page
                // yet.
                if (hid_add.Value == "")
                {
                    DML("I");                    
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_add.Value != "")
                {
                    DML("U");
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                // Reverses the conversion DML made to the boxes so the user sees day-month-year
                // again.
                txt_datefrom.Text = Global.YMDtoDMY(txt_datefrom.Text);
                txt_dateto.Text = Global.YMDtoDMY(txt_dateto.Text);                
            }
            catch (Exception eObj)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = eObj.Message;
                txt_datefrom.Text = Global.YMDtoDMY(txt_datefrom.Text);
                txt_dateto.Text = Global.YMDtoDMY(txt_dateto.Text);
            }
        }

        private void getall()
        {
            try
            {
                db_obj = new Database();
                DataSet ds_add = new DataSet();
                spParam = new SqlParameter[1];
                // The ID is sent as a string; address_Index sends '%' to this same procedure to
                // list every row.
                spParam[0] = db_obj.dbParameter("@address_id", hid_add.Value, "String", "In");
                ds_add = db_obj.Local_GetDataSetSP("SP_GET_PER_ADDRESS", spParam);
                // With no row returned, the form keeps its first-load defaults.
                if (ds_add.Tables[0].Rows.Count > 0)
                {
                    txt_add_line1.Text = ds_add.Tables[0].Rows[0]["ADDRESS_LINE1"].ToString();
                    txt_add_line2.Text = ds_add.Tables[0].Rows[0]["ADDRESS_LINE2"].ToString();
                    txt_add_line3.Text = ds_add.Tables[0].Rows[0]["ADDRESS_LINE3"].ToString();
                    txt_datefrom.Text = ds_add.Tables[0].Rows[0]["DATE_FROM"].ToString();
                    txt_dateto.Text = ds_add.Tables[0].Rows[0]["DATE_TO"].ToString();
                    txt_d_address_type.Text = ds_add.Tables[0].Rows[0]["D_ADDRESS_TYPE"].ToString();
                    ddl_cntry.SelectedValue = ds_add.Tables[0].Rows[0]["COUNTRY"].ToString();
                    txt_postal_code.Text = ds_add.Tables[0].Rows[0]["POSTAL_CODE"].ToString();
                    // ddl_city has no items yet on first load, so the value is held and applied
                    // when get_all_city binds the cities of the country selected two lines above.
                    ddl_city.SelectedValue = ds_add.Tables[0].Rows[0]["TOWN_OR_CITY"].ToString();
                    txt_tel1.Text = ds_add.Tables[0].Rows[0]["TELEPHONE_NUMBER_1"].ToString();
                    txt_tel2.Text = ds_add.Tables[0].Rows[0]["TELEPHONE_NUMBER_2"].ToString();
                    // Only an exact Y checks the box.
                    chk_primary_flag.Checked = (ds_add.Tables[0].Rows[0]["PRIMARY_FLAG"].ToString() == "Y" ? true : false); 
                    get_all_city();
                }
            }
            catch (Exception eObj)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = eObj.Message;
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Returns to the list with p_id and bg_id still encrypted as received.
            Response.Redirect("address_Index.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"]);
        }

        /// <summary>
        /// Rebuilds the city list for the newly chosen country.
        /// </summary>
        protected void ddl_cntry_SelectedIndexChanged(object sender, EventArgs e)
        {
            get_all_city();
        }
    }
}
