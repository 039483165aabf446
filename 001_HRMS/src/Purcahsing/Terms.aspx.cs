/*
 * Edits one buyer record for purchasing. On first load it decrypts the record ID from the query
 * string into hid_Po_Agent and fills the form through GetAll. The three lookup buttons each load
 * ID/name pairs into session and open a shared popup page, which is handed those session keys.
 * Saving sends the form through DML to one stored procedure, as an insert when hid_Po_Agent is
 * empty and as an update otherwise, then reloads the form. The hidden fields carry the chosen IDs
 * between postbacks, so the lookups or GetAll must fill them before a save can send them.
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
    public partial class Terms : System.Web.UI.Page
    {
        #region << PAGE THINGS >>

        /// <summary>
        /// Scratch space for one request: every method that uses these assigns new instances first,
        /// so no value passes from one handler to the next.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // DML later reads both session values; Redirect with one argument ends the request, so
            // a missing login never reaches the code below.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // The query string is read only on first load; on postbacks the hidden field comes
            // back with the posted form, so the record isn't reloaded over the user's edits.
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    // A non-empty hid_Po_Agent marks the page as editing an existing buyer, and
                    // btn_save_Click uses that to choose update over insert.
                    hid_Po_Agent.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }
            }
        }

        #region LOV

        /// <summary>
        /// Lists every person as ID/name pairs for picking the buyer; the chosen ID goes into
        /// hid_AgentID, the value the save handler checks for.
        /// </summary>
        protected void btn_lov_Agent_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string sub_sql = "Select Person_ID , Full_Name From PER_ALL_PEOPLE";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sub_sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Pairs each target control's client ID with 1 or 2, matching the first and second
                // selected columns (ID, then name), so the popup knows where to write each value.
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                {
                    rtn_info.Add(hid_AgentID.ClientID, 1);
                    rtn_info.Add(txt_AgentName.ClientID, 2);
                }

                // The popup URL below names these session keys, so the strings here and in the
                // query string must match.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                // With no rows only the data set is stored; the return-info key keeps whatever an
                // earlier lookup left in session.
                Session["lov_ds"] = ds;
            }

            String reqstr = "/Lov/lov.aspx";
            String fet;
            fet = "window.open('" + reqstr + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script is written into the response, so the popup opens when the browser renders
            // the result of this postback.
            Response.Write("<script language=javascript>" + fet + "</script>");
        }

        /// <summary>
        /// Same pattern for categories, but under the lovs_ keys, so it does not overwrite the lov_
        /// entries used by the agent and ship lookups.
        /// </summary>
        protected void btn_lov_Cat_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string sub_sql = "Select category_id,description From SLC_MTL_CATEGORIES_B";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sub_sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                {
                    rtn_info.Add(hid_CatID.ClientID, 1);
                    rtn_info.Add(txt_CategoryName.ClientID, 2);
                    
                }

                Session["lovs_ds"] = ds;
                Session["lovs_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lovs_ds"] = ds;
            }

            String reqstr = "/Lov/lov.aspx";
            String fet;
            fet = "window.open('" + reqstr + "?ds=lovs_ds&rinfo=lovs_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fet + "</script>");
        }
  
        protected void btn_lov_Ship_Click(object sender, EventArgs e)
        {
            obj_db = new Database();

            string sub_sql = "Select LOCATION_ID,DESCRIPTION  From HR_LOCATIONS";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(sub_sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rtn_info = new Dictionary<string, int>();
                {
                   rtn_info.Add(hidSuppID.ClientID, 1);
                   rtn_info.Add(txt_ShipName.ClientID, 2);
                }

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rtn_info;
            }
            else
            {
                Session["lov_ds"] = ds;
            }

            String reqstr = "/Lov/lov.aspx";
            String fet;
            fet = "window.open('" + reqstr + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + fet + "</script>");

        }

        #endregion

        #endregion

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Buyers_Index.aspx");
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hid_Po_Agent means no record exists yet: the handler inserts only once a
            // buyer has been picked, and otherwise only shows the message.
            if (hid_Po_Agent.Value == "")
            {
                if (hid_AgentID.Value != "")
                {
                    // GetAll runs after DML so the form shows the stored row, looked up by the ID
                    // that DML has just written into hid_Po_Agent.
                    DML("I"); GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                    return;

                }
                divmessage.Visible = true;
                lbl_msg.Text = "Buyer is required...!";


            }
            else if (hid_AgentID.Value != "")
            {
                if (hid_AgentID.Value != "")
                {
                    DML("U"); GetAll();
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                    return; 
                }
                diverrmessage.Visible = true;
                lbl_msg.Text = "Buyer is required...!";

            }
        }

        private void DML(string dml_type)
        {
            obj_db = new Database();
            // The array's size and order must match what the stored procedure call expects; index
            // 32 holds the output parameter that is read back at the end.
            spParams = new SqlParameter[34];
            spParams[0] = obj_db.dbParameter("@agent_id", hid_AgentID.Value, "Int32", "In");
            // DateTime.Now.ToString() uses the server's current culture format; the string is
            // passed with a DateTime type for dbParameter to convert.
            spParams[1] = obj_db.dbParameter("@last_update_date", System.DateTime.Now.ToString(), "DateTime", "In");
            spParams[2] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[3] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParams[4] = obj_db.dbParameter("@creation_date", System.DateTime.Now.ToString(), "DateTime", "In");
            spParams[5] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParams[6] = obj_db.dbParameter("@location_id", hidSuppID.Value, "Int32", "In");
            spParams[7] = obj_db.dbParameter("@category_id", hid_CatID.Value, "Int32", "In");
            // Convert.DBNull.ToString() is an empty string, so this column and the other unused
            // ones are sent as empty text for dbParameter to handle.
            spParams[8] = obj_db.dbParameter("@authorization_limit", System.Convert.DBNull.ToString(), "Int32", "In");
            // Both dates are sent exactly as typed in the text boxes; this page does no format
            // conversion.
            spParams[9] = obj_db.dbParameter("@start_date_active", txt_BeginDate.Text, "DateTime", "In");
            spParams[10] = obj_db.dbParameter("@end_date_active", txt_EndDate.Text, "DateTime", "In");
            spParams[11] = obj_db.dbParameter("@attribute_category", "", "String", "In");
            spParams[12] = obj_db.dbParameter("@attribute1", System.Convert.DBNull.ToString(), "String", "In");
            spParams[13] = obj_db.dbParameter("@attribute2", System.Convert.DBNull.ToString(), "String", "In");
            spParams[14] = obj_db.dbParameter("@attribute3", System.Convert.DBNull.ToString(), "String", "In");
            spParams[15] = obj_db.dbParameter("@attribute4", System.Convert.DBNull.ToString(), "String", "In");
            spParams[16] = obj_db.dbParameter("@attribute5", System.Convert.DBNull.ToString(), "String", "In");
            spParams[17] = obj_db.dbParameter("@attribute6", System.Convert.DBNull.ToString(), "String", "In");
            spParams[18] = obj_db.dbParameter("@attribute7", System.Convert.DBNull.ToString(), "String", "In");
            spParams[19] = obj_db.dbParameter("@attribute8", System.Convert.DBNull.ToString(), "String", "In");
            spParams[20] = obj_db.dbParameter("@attribute9", System.Convert.DBNull.ToString(), "String", "In");
            spParams[21] = obj_db.dbParameter("@attribute10", System.Convert.DBNull.ToString(), "String", "In");
            spParams[22] = obj_db.dbParameter("@attribute11", System.Convert.DBNull.ToString(), "String", "In");
            spParams[23] = obj_db.dbParameter("@attribute12", System.Convert.DBNull.ToString(), "String", "In");
            spParams[24] = obj_db.dbParameter("@attribute13", System.Convert.DBNull.ToString(), "String", "In");
            spParams[25] = obj_db.dbParameter("@attribute14", System.Convert.DBNull.ToString(), "String", "In");
            spParams[26] = obj_db.dbParameter("@attribute15", System.Convert.DBNull.ToString(), "String", "In");
            spParams[27] = obj_db.dbParameter("@request_id", System.Convert.DBNull.ToString(), "Int32", "In");
            // The session value s_id is also sent here as the program application ID.
            spParams[28] = obj_db.dbParameter("@program_application_id", Session["s_id"].ToString(), "Int32", "In");
            spParams[29] = obj_db.dbParameter("@program_id", System.Convert.DBNull.ToString(), "Int32", "In");
            spParams[30] = obj_db.dbParameter("@program_update_date", System.DateTime.Now.ToString(), "DateTime", "In");
            spParams[31] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParams[32] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // @PO_Agent_ID identifies the record being edited and is separate from @agent_id,
            // which is the chosen buyer.
            spParams[33] = obj_db.dbParameter("@PO_Agent_ID", hid_Po_Agent.Value, "Int32", "In");
            // 32 is the position of @POUT in spParams. The returned string replaces hid_Po_Agent,
            // so once it is non-empty after an insert, the next save takes the update path.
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
            // Only the first row is read, and with no rows the form keeps its current values;
            // dates appear in whatever format the column's ToString gives.
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_AgentName.Text = ds.Tables[0].Rows[0]["AgentName"].ToString();
                    txt_ShipName.Text = ds.Tables[0].Rows[0]["LocationName"].ToString();
                    txt_BeginDate.Text = ds.Tables[0].Rows[0]["Start_date_active"].ToString();
                    txt_EndDate.Text = ds.Tables[0].Rows[0]["end_date_active"].ToString();
                    txt_CategoryName.Text = ds.Tables[0].Rows[0]["Category"].ToString();

                    hid_AgentID.Value = ds.Tables[0].Rows[0]["agent_id"].ToString();
                    hidSuppID.Value = ds.Tables[0].Rows[0]["location_id"].ToString();
                    hid_CatID.Value = ds.Tables[0].Rows[0]["category_id"].ToString();
                }

            }

        }

    }
}
