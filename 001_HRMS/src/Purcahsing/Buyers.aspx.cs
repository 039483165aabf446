/*
 * Lets a user create or edit one buyer record: its person, ship-to location, category and active
 * dates. Page_Load checks the session and, when an encrypted id arrives in the query string,
 * decrypts it into hid_Po_Agent and loads that record through GetAll. Each picker button puts a
 * DataSet and a map from control client IDs to column positions into session, then opens
 * /Lov/lov.aspx with the session key names in its query string. Saving inserts when hid_Po_Agent
 * is empty and updates otherwise. DML writes the stored procedure's output key back into
 * hid_Po_Agent, and GetAll then reloads the form from it. Hidden fields carry every id across
 * postbacks.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;

namespace HRMS.Purcahsing
{
  public partial class Buyers : System.Web.UI.Page
    {

        #region Global Declaration
        /// <summary>
        /// Each handler replaces these three fields with new instances, and ASP.NET creates a new
        /// page object for each request, so they hold nothing between postbacks.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        #endregion

        #region Page Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // DML later reads both session values as the user id and the login id.
            // Response.Redirect(string) ends the response, so nothing below runs for a user
            // without a session.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // The record is loaded only on the first request. On postbacks the controls keep their
            // values through view state, and reloading would overwrite the user's edits.
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    // hid_Po_Agent holds the buyer's key for later postbacks. An empty value means
                    // a new record, and btn_save_Click uses that to choose between insert and
                    // update.
                    hid_Po_Agent.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }
            }
        }
        #endregion

        #region User defined function
        protected void btn_lov_Agent_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sqlstring;
            // Row columns come in the order Person_ID, Full_Name. In r_info, position 1 sends the
            // id to the hidden field and position 2 sends the name to the text box.
            sqlstring = "Select Person_ID , Full_Name From PER_ALL_PEOPLE";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sqlstring);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> r_info = new Dictionary<string, int>();
                r_info.Add(hid_AgentID.ClientID, 1);
                r_info.Add(txt_AgentName.ClientID, 2);
                // The popup finds the data and the return map under the session key names given in
                // its URL. When no rows come back, only the DataSet is replaced, so any earlier
                // map under that key stays in session.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = r_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            // Response.Write puts this script at the start of the response, so the popup opens
            // when the page reloads after the postback.
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }

        protected void btn_lov_Cat_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sqlstring;
            sqlstring = "Select category_id,description From SLC_MTL_CATEGORIES_B";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sqlstring);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> r_info = new Dictionary<string, int>();
                r_info.Add(hid_CatID.ClientID, 1);
                r_info.Add(txt_CategoryName.ClientID, 2);
                // These entries use the lovs_ keys, and the URL below names the same keys, so a
                // category pick does not share session entries with the agent and location
                // pickers.
                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = r_info;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }

        protected void btn_lov_Ship_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sqlstring;
            sqlstring = "Select LOCATION_ID,DESCRIPTION  From HR_LOCATIONS";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sqlstring);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> r_info = new Dictionary<string, int>();
                // The chosen location id goes into hidSuppID, and DML sends that field as
                // @location_id.
                r_info.Add(hidSuppID.ClientID, 1);
                r_info.Add(txt_ShipName.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = r_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        #endregion

        #region Front End Operation

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Buyers_Index.aspx");
        }

        /// <summary>
        /// An empty hid_Po_Agent means insert and a filled one means update. After either call,
        /// hid_Po_Agent holds the record's key, so GetAll shows the saved row and a second save
        /// updates instead of inserting again.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_Po_Agent.Value == "")
            {
                if (hid_AgentID.Value != "")
                {
                    DML("I");
                    GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Buyer is required...!";
                }
            }
            else
            {
                if (hid_AgentID.Value != "")
                {
                    if (hid_AgentID.Value != "")
                    {
                        // The update passes hid_Po_Agent as @PO_Agent_ID, which tells the
                        // procedure which row to change.
                        DML("U");                        
                        GetAll();

                        diverrmessage.Visible = false;
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        diverrmessage.Visible = true;
                        lbl_msg.Text = "Buyer is required...!";
                    }
                }
            }
        }

        #endregion

        #region Data Base Operation
        private void DML(string dml_type)
        {
            obj_db = new Database();
            // The array has 34 entries, and index 32 is the @POUT output parameter. That index is
            // the 32 passed to ExecuteSP_GetReturnStringVal below.
            spParams = new SqlParameter[34];
            spParams[0] = obj_db.dbParameter("@agent_id", hid_AgentID.Value, "Int32", "In");
            // Timestamps are sent as DateTime.Now.ToString(), a string in the server's current
            // culture, which the helper is asked to treat as DateTime.
            spParams[1] = obj_db.dbParameter("@last_update_date", DateTime.Now.ToString(), "DateTime", "In");
            spParams[2] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[3] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParams[4] = obj_db.dbParameter("@creation_date", DateTime.Now.ToString(), "DateTime", "In");
            spParams[5] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@location_id", hidSuppID.Value, "Int32", "In");
            spParams[7] = obj_db.dbParameter("@category_id", hid_CatID.Value, "Int32", "In");
            // Convert.DBNull.ToString() returns an empty string, so this parameter and the other
            // unused columns are sent the same value as an empty text box.
            spParams[8] = obj_db.dbParameter("@authorization_limit", Convert.DBNull.ToString(), "Int32", "In");
            spParams[9] = obj_db.dbParameter("@start_date_active", txt_BeginDate.Text, "DateTime", "In");
            spParams[10] = obj_db.dbParameter("@end_date_active", txt_EndDate.Text, "DateTime", "In");
            spParams[11] = obj_db.dbParameter("@attribute_category", "", "String", "In");
            spParams[12] = obj_db.dbParameter("@attribute1", Convert.DBNull.ToString(), "String", "In");
            spParams[13] = obj_db.dbParameter("@attribute2", Convert.DBNull.ToString(), "String", "In");
            spParams[14] = obj_db.dbParameter("@attribute3", Convert.DBNull.ToString(), "String", "In");
            spParams[15] = obj_db.dbParameter("@attribute4", Convert.DBNull.ToString(), "String", "In");
            spParams[16] = obj_db.dbParameter("@attribute5", Convert.DBNull.ToString(), "String", "In");
            spParams[17] = obj_db.dbParameter("@attribute6", Convert.DBNull.ToString(), "String", "In");
            spParams[18] = obj_db.dbParameter("@attribute7", Convert.DBNull.ToString(), "String", "In");
            spParams[19] = obj_db.dbParameter("@attribute8", Convert.DBNull.ToString(), "String", "In");
            spParams[20] = obj_db.dbParameter("@attribute9", Convert.DBNull.ToString(), "String", "In");
            spParams[21] = obj_db.dbParameter("@attribute10", Convert.DBNull.ToString(), "String", "In");
            spParams[22] = obj_db.dbParameter("@attribute11", Convert.DBNull.ToString(), "String", "In");
            spParams[23] = obj_db.dbParameter("@attribute12", Convert.DBNull.ToString(), "String", "In");
            spParams[24] = obj_db.dbParameter("@attribute13", Convert.DBNull.ToString(), "String", "In");
            spParams[25] = obj_db.dbParameter("@attribute14", Convert.DBNull.ToString(), "String", "In");
            spParams[26] = obj_db.dbParameter("@attribute15", Convert.DBNull.ToString(), "String", "In");
            spParams[27] = obj_db.dbParameter("@request_id", Convert.DBNull.ToString(), "Int32", "In");
            // The session's s_id fills both @last_update_login and @program_application_id.
            spParams[28] = obj_db.dbParameter("@program_application_id", Session["s_id"].ToString(), "Int32", "In");
            spParams[29] = obj_db.dbParameter("@program_id", Convert.DBNull.ToString(), "Int32", "In");
            spParams[30] = obj_db.dbParameter("@program_update_date", DateTime.Now.ToString(), "DateTime", "In");
            spParams[31] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[32] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // On insert this is empty; on update it is the key decrypted in Page_Load or returned
            // by an earlier save.
            spParams[33] = obj_db.dbParameter("@PO_Agent_ID", hid_Po_Agent.Value, "Int32", "In");
            // The returned string replaces hid_Po_Agent. After a first insert the page therefore
            // switches to edit mode for the new record.
            hid_Po_Agent.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_PO_AGENTS", spParams, 32);
        }

        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[1];
            // The buyer being edited (hid_Po_Agent) is passed as @agent_id; the form is filled from its row.
            spParams[0] = obj_db.dbParameter("@agent_id", hid_Po_Agent.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("Sp_GETALL_SLC_PO_AGENTS", spParams);
            // Only the first row is read. When no row matches, the controls keep their current
            // values.
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_AgentName.Text = ds.Tables[0].Rows[0]["AgentName"].ToString();
                    txt_ShipName.Text = ds.Tables[0].Rows[0]["LocationName"].ToString();
                    txt_BeginDate.Text = ds.Tables[0].Rows[0]["Start_date_active"].ToString();
                    txt_EndDate.Text = ds.Tables[0].Rows[0]["end_date_active"].ToString();
                    txt_CategoryName.Text = ds.Tables[0].Rows[0]["Category"].ToString();
                    // The hidden id fields are refilled alongside the visible names, so the next
                    // save sends the same ids without reopening the pickers.
                    hid_AgentID.Value = ds.Tables[0].Rows[0]["agent_id"].ToString();
                    hidSuppID.Value = ds.Tables[0].Rows[0]["location_id"].ToString();
                    hid_CatID.Value = ds.Tables[0].Rows[0]["category_id"].ToString();
                }
            }
        }
        #endregion
    }
}
