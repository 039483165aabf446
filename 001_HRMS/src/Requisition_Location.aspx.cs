/*
 * Edits the location lines of one requisition line in GridView3. The first load copies decrypted
 * requisition, line, business group and position ids from the query string into hidden fields,
 * which every later query and write reads, then loads the stored lines plus one blank row.
 * RowDataBound fills each row's location, city, state and country lists in cascade and reselects
 * saved values. Changing a row's city or state rebinds the lists after it in that row. The gadd
 * command inserts or updates that row through a stored procedure and then reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


namespace HRMS
{
    public partial class Requisition_Location : System.Web.UI.Page
    {
        #region Class Objects
        /// <summary>
        /// Reassigned by each helper; the dropdown helpers set obj_db and ds back to null when they
        /// finish.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            
            if (!IsPostBack)
            {
                // The hidden fields keep these ids across postbacks, where this block does not run
                // again.
                if (Request.QueryString["req_id"] != null)
                {
                    hid_requisition.Value = Global.Decrypt(Request.QueryString["req_id"].ToString());
                    hid_req_line_id.Value = Global.Decrypt(Request.QueryString["req_line_id"].ToString());                   
                    hid_bg_grp.Value = Global.Decrypt(Request.QueryString["bg_id"].ToString());
                    hid_position.Value = Global.Decrypt(Request.QueryString["pos_id"].ToString());
                    GetAllDetailLocation();
                }                                
            }
        }

        #region SP Operations

        #region DropDown
        //get location type
        protected void LocationType(DropDownList ddl_type)
        {
            // Both branches end with the placeholder at index 0. The else branch binds null first,
            // so the list then holds only that placeholder.
            obj_db = new Database();
            string loctype_query = "Select L.LOCATION_ID,L.DESCRIPTION From HR_LOCATIONS L";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(loctype_query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "DESCRIPTION";
                ddl_type.DataValueField = "LOCATION_ID";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
            }
            else
            {
                ddl_type.DataSource = null;
                ddl_type.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
            }
            obj_db = null;
            ds = null;
        }
        //Get City Name List
        protected void Bind_City_Name(DropDownList ddl_type)
        {
            // Same shape as LocationType, with CITY_ID as the value and CITY_NAME as the text.
            obj_db = new Database();
            string locat_query = "Select C.CITY_ID,C.CITY_NAME From SLC_CITY C";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(locat_query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "CITY_NAME";
                ddl_type.DataValueField = "CITY_ID";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
            }
            else
            {
                ddl_type.DataSource = null;
                ddl_type.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
            }
            obj_db = null;
            ds = null;
        }
        #endregion

        #region Grid 3

        protected void GetAllDetailLocation()
        {
            // Loads the stored location lines for the header and line ids held in the hidden
            // fields, passing '%' as the detail id.
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[3];
            spParam[0] = obj_db.dbParameter("@LOCATION_DTL_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@REQUEST_HEADER_ID", hid_requisition.Value, "String", "In");
            spParam[2] = obj_db.dbParameter("@REQUEST_LINE_ID", hid_req_line_id.Value, "String", "In");            
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_LOCATION_DTL", spParam);
            // The loop runs once and appends one blank row after the stored ones, so the grid has
            // an entry row even when the procedure returns none. RowDataBound fills that row's
            // lists like any other row.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView3.DataSource = ds.Tables[0];
            GridView3.DataBind();
        }
        #endregion

        #region DML        
        //DML

        protected void Requisition_Location_DML(string dmltype, string hid_location_dtl, string ddl_location, string ddl_city, string ddl_state, string ddl_country, string no_of_vaccancies)
        {
            // Writes one location line: dmltype 'I' inserts, and 'U' updates the row named by
            // hid_location_dtl. Hidden-field ids and the session user fill the header, position,
            // business group and audit columns, and both dates are the server's current time.
            obj_db = new Database();
            spParam = new SqlParameter[17];
            spParam[0] = obj_db.dbParameter("@LOCATION_DTL_ID", hid_location_dtl, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@LOCATION_ID", ddl_location, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@REQUEST_HEADER_ID", hid_requisition.Value, "Int32", "In");
            spParam[3] = obj_db.dbParameter("@POSITION_ID", hid_position.Value, "Int32", "In");            
            spParam[4] = obj_db.dbParameter("@CITY_ID", ddl_city, "Int32", "In");
            spParam[5] = obj_db.dbParameter("@BUSINESS_GROUP_ID", hid_bg_grp.Value, "Int32", "In");
            spParam[6] = obj_db.dbParameter("@STATE_ID", ddl_state, "Int32", "In");
            spParam[7] = obj_db.dbParameter("@COUNTRY_ID", ddl_country, "Int32", "In");
            spParam[8] = obj_db.dbParameter("@NO_OF_VACANCIES", no_of_vaccancies, "Int32", "In");
            spParam[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@CREATION_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
            spParam[11] = obj_db.dbParameter("@LAST_UPDATE_DATE", System.DateTime.Now.ToString(), "DateTime", "In");
            spParam[12] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
            spParam[13] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[14] = obj_db.dbParameter("@DML_TYPE", dmltype, "char", "In");
            // @POUT sits at index 15, before @REQUEST_LINE_ID at 16, so the index passed to
            // ExecuteSP_GetReturnStringVal below must stay 15.
            spParam[15] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParam[16] = obj_db.dbParameter("@REQUEST_LINE_ID", hid_req_line_id.Value, "Int32", "In");                                    
            hid_location_dtl = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_HR_LOCATION_DTL", spParam, 15);
        }
        #endregion

        #region city_state_country
        protected void Bind_State_Name(DropDownList ddl_type, string cityid)
        {
            // Returns the state of the given city, with its name found by a subquery. Quotes in
            // cityid are doubled so the value stays one SQL literal, and null becomes ''. No
            // placeholder is added, so after binding the first state is selected, and that is the
            // value the callers pass to Bind_Country_Name.
            obj_db = new Database();
            string locat_query = "Select c.STATE_ID,( Select S.STATE_NAME From SLC_STATE S Where S.STATE_ID = C.STATE_ID) AS STATE_NAME From SLC_CITY C Where C.CITY_ID = '" + (cityid ?? "").Replace("'", "''") + "'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(locat_query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "STATE_NAME";
                ddl_type.DataValueField = "STATE_ID";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
            }
            else
            {
                ddl_type.DataSource = null;
                ddl_type.DataBind();
            }
            obj_db = null;
            ds = null;
        }
        protected void Bind_Country_Name(DropDownList ddl_type, string stateid)
        {
            // Same pattern one level up: the country of the given state, with the same quote
            // doubling and no placeholder.
            obj_db = new Database();
            string coun_query = "Select S.COUNTRY_ID,(Select C.COUNTRY_NAME From SLC_COUNTRY C Where C.COUNTRY_ID = S.COUNTRY_ID) As COUNTRY_NAME From SLC_STATE S Where S.STATE_ID =  '" + (stateid ?? "").Replace("'", "''") + "'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(coun_query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "COUNTRY_NAME";
                ddl_type.DataValueField = "COUNTRY_ID";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
            }
            else
            {
                ddl_type.DataSource = null;
                ddl_type.DataBind();
            }
            obj_db = null;
            ds = null;
        }

        #endregion

        #endregion

        /// <summary>
        /// Rebinds state and country from the changed city, only in the grid row that raised the
        /// event.
        /// </summary>
        protected void ddl_city_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender is the city list of one row, and its NamingContainer is that GridViewRow.
            DropDownList ddl_city = (DropDownList)sender;

            for (int i = 0; i < GridView3.Rows.Count; i++)
            {
                // The rows are compared by reference with the sender's container, so every other
                // row is skipped.
                if (GridView3.Rows[i] != ddl_city.NamingContainer) continue;
                DropDownList ddl_state = (DropDownList)GridView3.Rows[i].Cells[4].FindControl("ddl_state");
                // State is bound first because ddl_state.SelectedValue, read on the next lines, is
                // then the first state returned for the city; with no state rows, an empty value
                // is passed on.
                Bind_State_Name(ddl_state, ddl_city.SelectedValue);
                DropDownList ddl_country = (DropDownList)GridView3.Rows[i].Cells[5].FindControl("ddl_country");
                Bind_Country_Name(ddl_country, ddl_state.SelectedValue);
            }
        }

        /// <summary>
        /// Like the city handler, this applies the changed state to the country list of its own row.
        /// </summary>
        protected void ddl_state_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownList ddl_state = (DropDownList)sender;

            for (int i = 0; i < GridView3.Rows.Count; i++)
            {
                if (GridView3.Rows[i] != ddl_state.NamingContainer) continue;
                DropDownList ddl_country = (DropDownList)GridView3.Rows[i].Cells[5].FindControl("ddl_country");
                // Here the country follows the state the user picked, rather than the first state
                // as in the city handler.
                Bind_Country_Name(ddl_country, ddl_state.SelectedValue);
            }
        }

        protected void GridView3_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command source is cast to LinkButton, and its row gives the index used to read
            // that row's controls.
            int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            if (e.CommandName == "gadd")
            {
                // An empty hid_requisition means the page opened without a req_id, so no line is
                // written.
                if (hid_requisition.Value != "")
                {
                    String hid_location_dtl = (GridView3.Rows[index].FindControl("hid_location_dtl") as HiddenField).Value;
                    String ddl_location = (GridView3.Rows[index].FindControl("ddl_location") as DropDownList).SelectedValue;
                    String ddl_city = (GridView3.Rows[index].FindControl("ddl_city") as DropDownList).SelectedValue;
                    String ddl_state = (GridView3.Rows[index].FindControl("ddl_state") as DropDownList).SelectedValue;
                    String ddl_country = (GridView3.Rows[index].FindControl("ddl_country") as DropDownList).SelectedValue;
                    String no_of_vaccancies = (GridView3.Rows[index].FindControl("txt_vaccancies") as TextBox).Text;

                    // An empty detail id with a vacancy count inserts, a set id with a count
                    // updates, and a missing count only shows the message. For example, a new row
                    // with 3 vacancies goes as 'I', and a stored row with id 12 goes as 'U'.
                    if (hid_location_dtl == "" && no_of_vaccancies != "")
                    {
                        Requisition_Location_DML("I", hid_location_dtl, ddl_location, ddl_city, ddl_state, ddl_country, no_of_vaccancies);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (hid_location_dtl != "" && no_of_vaccancies != "")
                    {
                        Requisition_Location_DML("U", hid_location_dtl, ddl_location, ddl_city, ddl_state, ddl_country, no_of_vaccancies);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }
                    // Reloading after every branch shows the stored lines with their current ids
                    // and a fresh blank row.
                    GetAllDetailLocation();
                    diverrmessage.Visible = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
        }

        protected void GridView3_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Only data rows are handled; the row type check skips header and footer rows.
                DropDownList ddl_location = (DropDownList)e.Row.FindControl("ddl_location");
                HiddenField hid_location = (HiddenField)e.Row.FindControl("hid_location");
                DropDownList ddl_city = (DropDownList)e.Row.FindControl("ddl_city");
                HiddenField hid_city = (HiddenField)e.Row.FindControl("hid_city");
                TextBox ddl_pos_name = (TextBox)e.Row.FindControl("txt_pos_name");
                                
                DropDownList ddl_state = (DropDownList)e.Row.FindControl("ddl_state");
                HiddenField hid_state = (HiddenField)e.Row.FindControl("hid_state");
                DropDownList ddl_country = (DropDownList)e.Row.FindControl("ddl_country");
                HiddenField hid_country = (HiddenField)e.Row.FindControl("hid_country");
                
                if (ddl_location != null)
                {
                    LocationType(ddl_location);
                }
                // Each list is bound before the saved value from its hidden field is selected.
                // City and state are selected before the next list is bound, because
                // Bind_State_Name reads ddl_city.SelectedValue and Bind_Country_Name reads
                // ddl_state.SelectedValue.
                ddl_location.SelectedValue = System.Convert.ToString(hid_location.Value);
                if (ddl_city != null)
                {
                    Bind_City_Name(ddl_city);
                }
                ddl_city.SelectedValue = System.Convert.ToString(hid_city.Value);
                if (ddl_state != null)
                {
                    Bind_State_Name(ddl_state,ddl_city.SelectedValue);
                }
                ddl_state.SelectedValue = System.Convert.ToString(hid_state.Value);
                if (ddl_country != null)
                {
                    Bind_Country_Name(ddl_country,ddl_state.SelectedValue);
                }
                ddl_country.SelectedValue = System.Convert.ToString(hid_country.Value);
                // The position name comes from the decrypted pos_name query value on every bind,
                // so every row shows the same name.
                ddl_pos_name.Text= Global.Decrypt(Request.QueryString["pos_name"].ToString());
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Returns to the requisition page, passing the req_id query value exactly as received,
            // not decrypted.
            Response.Redirect("~/Recruitment/Recruitment Requisition/Recruitment_requisition.aspx?id=" + Request.QueryString["req_id"].ToString());
        }
    }
}
