/*
 * Lets a signed-in user maintain the evaluation factors of a recruitment requisition. Each factor
 * row carries an action, an evaluation header, total and passing marks, and a factor picked from
 * the business group's list. Page_Load decrypts the query-string keys into hidden fields and fills
 * GridView1 through GetAllFactorDTL, while GridView3 is filled by GetAllDetailFactor with one
 * blank row for new entries. Row commands read a row's controls and hand them to DML_DETAILFactor,
 * which inserts when the row's factor id is blank and updates otherwise, after which the grid is
 * reloaded. The fields obj_db, spParams and ds are shared scratch state that every data method
 * reassigns before use.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.Sql;

namespace HRMS.Recruitment
{
    public partial class FactorDetail : System.Web.UI.Page
    {
        /// <summary>
        /// These three fields are shared by every data method of the page. Each method creates new
        /// instances before use, and several set them back to null afterwards, so no value carries
        /// over from one method to the next.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be present. Response.Redirect with one argument ends the
            // response, so a request without a session never reaches the query-string reads below.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Runs only on the first request that carries Plan_Header, and Request_ID, bg_id,
            // pos_id and City_id must come with it. On postbacks the hidden fields keep their
            // decrypted values, so later handlers read those fields instead of the query string.
            if (!IsPostBack && Request.QueryString["Plan_Header"] != null)
            {
                hid_Reqplan.Value = Global.Decrypt(Request.QueryString["Plan_Header"].ToString());
                hid_requisition.Value = Global.Decrypt(Request.QueryString["Request_ID"].ToString());
                hid_bg_grp.Value = Global.Decrypt(Request.QueryString["bg_id"].ToString());
                hid_position.Value = Global.Decrypt(Request.QueryString["pos_id"].ToString());
                hid_City.Value = Global.Decrypt(Request.QueryString["City_id"].ToString());

                // Fills GridView1 from the action-detail keys of the query string. GridView3 is
                // bound only after a save in its own row command.
                GetAllFactorDTL();
            }
        }

        /// <summary>
        /// Inserts or updates one factor row through SP_DML_VALVIVEL_HR_REQUISITION_FACTORS.
        /// DML_Type is "I" or "U", and id is the requisition factor id, which is blank for an
        /// insert. The plan header and business group come from the hidden fields, not from
        /// arguments. Exceptions are rethrown, so the calling row command shows the message.
        /// </summary>
        private void DML_DETAILFactor(string id, string DML_Type, string reqid, string postionID, string CityID, string ActionID, string Totalmarks, string passingmarks,string EvlNo,string Factor)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[17];
            try
            {
                // All seventeen slots are filled before the call. Slot 14 is the output parameter,
                // and its index is passed to the call below.
                spParams[0] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_Reqplan.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@REQUESITION_HEADER_ID", reqid, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@POSITION_ID", postionID, "Int32", "In");
                spParams[3] = obj_db.dbParameter("@CITY_ID", CityID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ACTION_ID", ActionID, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@TOTAL_MARKS", Totalmarks, "Int32", "In");
                spParams[6] = obj_db.dbParameter("@EVAL_HEADER_ID", EvlNo, "Int32", "In");
                spParams[7] = obj_db.dbParameter("@PASSING_MARKS", passingmarks, "Int32", "In");
                spParams[8] = obj_db.dbParameter("@BUSINESS_GROUP_ID", hid_bg_grp.Value, "Int32", "In");
                spParams[9] = obj_db.dbParameter("@FACTOR_ID",Factor, "Int32", "In");
                // The signed-in user's id from session is stored as creator and as last updater,
                // on both insert and update.
                spParams[10] = obj_db.dbParameter("@CREATED_BY",Session["u_id"].ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[13] = obj_db.dbParameter("@DML_Type", DML_Type, "String", "In");
                spParams[14] = obj_db.dbParameter("@Pout", "0", "Int32", "Out");


                spParams[15] = obj_db.dbParameter("@REQUISITION_FACTOR_ID", id, "Int32", "In");
                 // RPA_ID is optional here: when it is absent, an empty string is passed to
                 // Global.Decrypt instead of null.
                 spParams[16] = obj_db.dbParameter("@ACTION_DTL_ID", Global.Decrypt(Request.QueryString["RPA_ID"] ?? ""), "Int32", "In");
                // 14 is the index of @Pout in spParams. The value returned for it is stored back
                // into the local id.
                id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_REQUISITION_FACTORS", spParams, 14);
               
                // Clearing the shared fields after a successful call matches the catch block, so
                // both paths leave them null.
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                obj_db = null;
                ds = null;
                spParams = null;
                // A bare throw keeps the original stack trace, and the row command's catch turns
                // the exception into the error label.
                throw;
            }

        }

         /// <summary>
         /// Fills one row's factor dropdown with FACTOR_ID/DESCRIPTION pairs for the page's
         /// business group, always with an empty-valued "-----Select-----" item at index 0. If
         /// hid_bg_grp is not a number, TryParse leaves bgId at 0 and that value goes into the
         /// filter. Exceptions are caught and not rethrown, so row binding carries on with the list
         /// as it stood.
         /// </summary>
         private void Bind_ddl_Factor( DropDownList ddl_Factor)
        {
            obj_db = new Database();
            ds = new DataSet();
            try
            {
                int bgId;
                int.TryParse(hid_bg_grp.Value, out bgId);
                string query = "Select FACTOR_ID,DESCRIPTION From VALVIVEL_HR_FACTORS Where BUSINESS_GROUP_ID  = '" + bgId + "'";
                ds = obj_db.Local_GetDataSet(query);
                if (ds.Tables[0].Rows.Count > 0)
                {

                    ddl_Factor.DataTextField = "DESCRIPTION";
                    ddl_Factor.DataValueField = "FACTOR_ID";
                    ddl_Factor.DataSource = ds.Tables[0];
                    ddl_Factor.DataBind();
                    // Inserted after DataBind, because binding replaces the Items collection and
                    // would drop an item added earlier.
                    ListItem list = new ListItem("-----Select-----", "");
                    ddl_Factor.Items.Insert(0, list);
                    obj_db = null;
                    ds = null;
                    list = null;
                }
                else
                {
                    // With no factors, binding a null source and then clearing the list leaves
                    // only the select item, so the row still offers an empty choice.
                    ddl_Factor.DataSource = null;
                    ddl_Factor.DataBind();
                    ListItem list = new ListItem("-----Select-----", "");
                    ddl_Factor.Items.Clear();
                    ddl_Factor.Items.Insert(0, list);
                    obj_db = null;
                    ds = null;
                    list = null;
                }
            }
            catch (Exception ex)
            {
                obj_db = null;
                ds = null;
            }

        }

        /// <summary>
        /// Loads every factor row of the current plan header ("%" for the factor id) into GridView3
        /// and then appends one empty row. That blank row has an empty hid_REQUISITION_FACTOR_ID,
        /// which GridView3_RowCommand treats as an insert.
        /// </summary>
        protected void GetAllDetailFactor()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_Reqplan.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@REQUISITION_FACTOR_ID", "%", "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_REQUISITION_FACTORS", spParams);

            // The loop runs once, so exactly one blank row is added; for example, three saved
            // factors bind as four grid rows.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());

            }
            GridView3.DataSource = ds;
            GridView3.DataBind();
        }

        /// <summary>
        /// Loads GridView1 by action-detail keys rather than by plan header. RPA_ID (empty when
        /// absent), ActID and EvalHID are decrypted from the query string and all sent as strings.
        /// No blank row is appended here, unlike in GetAllDetailFactor.
        /// </summary>
        protected void GetAllFactorDTL()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[3];

            spParams[0] = obj_db.dbParameter("@ACTION_DTL_ID", Global.Decrypt(Request.QueryString["RPA_ID"] ?? ""), "String", "In");
            spParams[1] = obj_db.dbParameter("@ACTION", Global.Decrypt(Request.QueryString["ActID"].ToString()), "String", "In");
            spParams[2] = obj_db.dbParameter("@EVAL_HEADER_ID", Global.Decrypt(Request.QueryString["EvalHID"].ToString()), "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_REQUISITION_FACTORS", spParams);
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }


        protected void btn_lov_Req_Factor_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Prepares the evaluation-header lookup for the row whose button was clicked and opens it
        /// in a popup. This business group's evaluation headers, joined to their actions, go into
        /// session under lov_ds, and a map of the row's target controls goes under lov_rtn_info.
        /// The popup URL names both session keys.
        /// </summary>
        protected void btn_lov_Eval_Factor_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            int bgId;
            int.TryParse(hid_bg_grp.Value, out bgId);
            string queryString = "SELECT H.EVAL_HEADER_ID,H.DESCRIPTION,H.ACTION_ID,A.DESCRIPTION From VALVIVEL_HR_EVAL_HEADER H inner join VALVIVEL_HR_RECRUITMENT_ACTIONS A on A.ACTION_ID = H.ACTION_ID where h.BUSINESS_GROUP_ID =  '" + bgId + "'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(queryString);

            //Save Row Index.  
            int i = ((((sender as Control).Parent).Parent) as GridViewRow).RowIndex;

            // The row index comes from the button's grandparent, which must be the GridViewRow.
            // The four target controls are then looked up in GridView3's row at that index.
            HiddenField evelFactorID = GridView3.Rows[i].Cells[1].FindControl("hid_evelID_Factor") as HiddenField;
            HiddenField ActionId = GridView3.Rows[i].Cells[1].FindControl("hid_Acion_ID") as HiddenField;
            TextBox Evaltxtname = GridView3.Rows[i].Cells[1].FindControl("txt_evalName") as TextBox;
            TextBox Actiontxtname = GridView3.Rows[i].Cells[1].FindControl("txt_Action") as TextBox;
            

            if (ds.Tables[0].Rows.Count > 0)
            {

                // Keys are the controls' rendered client ids. The values 1 to 4 run in the same
                // order as the four selected columns: header id, header description, action id,
                // action description.
                Dictionary<string, int> dict_return = new Dictionary<string, int>();
                dict_return.Add(evelFactorID.ClientID, 1);
                dict_return.Add(Evaltxtname.ClientID, 2);
                dict_return.Add(ActionId.ClientID, 3);
                dict_return.Add(Actiontxtname.ClientID, 4);
              


                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict_return;
            }
            else
            {
                // With no rows, only lov_ds is replaced, and lov_rtn_info keeps whatever an
                // earlier click stored in this session.
                Session["lov_ds"] = ds;
                
            }


            string path = "/Lov/lov.aspx";
            // The script is written straight into the response ahead of the page markup, so the
            // popup opens as the reloaded page is parsed.
            string script = "window.open('" + path + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write(@"<script language=javascript>" + script + "</script>");
        
        
        
        }
        /// <summary>
        /// For each data row of GridView3, binds the factor list and selects the stored factor from
        /// hid_FactorID. That value is blank on the appended row, which matches the select item. It
        /// also shows the requisition, position and city names decrypted from the query string.
        /// </summary>
        protected void GridView3_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if(e.Row.RowType == DataControlRowType.DataRow)
            {
                TextBox txt_ReqId = (TextBox)e.Row.FindControl("txt_ReqId");
                TextBox txt_Pos = (TextBox)e.Row.FindControl("txt_Pos");
                TextBox txt_City = (TextBox)e.Row.FindControl("txt_City");
                DropDownList ddlres = (DropDownList)e.Row.FindControl("ddl_Factor");
                HiddenField hid_res = (HiddenField)e.Row.FindControl("hid_FactorID");
                if (ddlres != null)
                {
                    Bind_ddl_Factor(ddlres);
                }
                ddlres.SelectedValue = Convert.ToString(hid_res.Value);


                
                txt_ReqId.Text = Global.Decrypt(Request.QueryString["Req_Name"].ToString());
                txt_Pos.Text = Global.Decrypt(Request.QueryString["pos_name"].ToString());
                txt_City.Text = Global.Decrypt(Request.QueryString["City_name"].ToString());
            }

        }
        /// <summary>
        /// Saves one GridView3 row on the "gadd" command. The row's values are read before the
        /// command name is checked. The row is inserted when hid_REQUISITION_FACTOR_ID is blank and
        /// updated otherwise, and GridView3 is then reloaded with a fresh blank row. Any failure,
        /// including one rethrown by DML_DETAILFactor, is shown in lbl_err_msg.
        /// </summary>
        protected void GridView3_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command source must be a LinkButton, and its naming container is the row that
            // raised the command.
            GridViewRow gvrow = (GridViewRow)(((LinkButton)e.CommandSource).NamingContainer);
            int index = gvrow.RowIndex;
            string id = ((GridView3.Rows[index].FindControl("hid_REQUISITION_FACTOR_ID")) as HiddenField).Value.ToString();



            string ActionID = ((GridView3.Rows[index].FindControl("hid_Acion_ID")) as HiddenField).Value.ToString();
            string EvalID = ((GridView3.Rows[index].FindControl("hid_evelID_Factor")) as HiddenField).Value.ToString();
            string TotalMarks = ((GridView3.Rows[index].FindControl("txt_Totalmarks")) as TextBox).Text;
            string passingmarks = ((GridView3.Rows[index].FindControl("txt_PassingMarks")) as TextBox).Text;
            string Factor = ((GridView3.Rows[index].FindControl("ddl_Factor")) as DropDownList).SelectedValue;

            try
            {
                if (e.CommandName == "gadd")
                {
                    // A plan header must already exist. Without one, nothing is saved and the user
                    // is asked to save the master record first.
                    if (hid_Reqplan.Value != "")
                    {
                        if (id == "")
                        {
                            DML_DETAILFactor(id, "I", hid_requisition.Value, hid_position.Value, hid_City.Value, ActionID, TotalMarks, passingmarks, EvalID,Factor);

                            divmessage.Visible = true;
                            lbl_msg.Text = Global.save_msg;
                            GetAllDetailFactor();
                        }
                        else if (id != "")
                        {
                            DML_DETAILFactor(id, "U", hid_requisition.Value, hid_position.Value, hid_City.Value, ActionID, TotalMarks, passingmarks, EvalID,Factor);

                            divmessage.Visible = true;
                            lbl_msg.Text = Global.update_msg;
                            GetAllDetailFactor();
                        }
                        else
                        {
                            divmessage.Visible = true;
                            lbl_msg.Text = "Fields are Required...!";
                        }

                        // Hides any earlier error once the save path has run without throwing.
                        diverrmessage.Visible = false;
                    }
                    else
                    {
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = "Please Insert Master Record First...!";
                    }



                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Returns to ActionDetail, passing the still-encrypted query-string values through
            // unchanged. All nine keys must be present.
            Response.Redirect("~/Recruitment/ActionDetail.aspx?Plan_Header=" + Request.QueryString["Plan_Header"].ToString() + "&Request_ID=" + Request.QueryString["Request_ID"].ToString() + "&Req_Name=" + Request.QueryString["Req_Name"].ToString() + "&bg_id=" + Request.QueryString["bg_id"].ToString() + "&pos_id=" + Request.QueryString["pos_id"].ToString() + "&pos_name=" + Request.QueryString["pos_name"].ToString() + "&City_id=" + Request.QueryString["City_id"].ToString() + "&City_name=" + Request.QueryString["City_name"].ToString() + "&rec_lineID=" + Request.QueryString["rec_lineID"].ToString() + "");
        }
        /// <summary>
        /// Saves one GridView1 row on "gadd", but only if the total marks of all rows together stay
        /// within the action's total, which is decrypted from the Tmrks query key. The factor id
        /// comes from the row's hidden field, not from a dropdown. Insert or update follows the
        /// same blank-id rule as GridView3, and GridView1 is then reloaded. When no plan header is
        /// set, nothing happens and no message is shown.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow gvrow = (GridViewRow)(((LinkButton)e.CommandSource).NamingContainer);
            int index = gvrow.RowIndex;

            string id = ((GridView1.Rows[index].FindControl("hid_REQUISITION_FACTOR_ID")) as HiddenField).Value.ToString();
            string ActionID = ((GridView1.Rows[index].FindControl("hid_Acion_ID")) as HiddenField).Value.ToString();
            string EvalID = ((GridView1.Rows[index].FindControl("hid_evelID_Factor")) as HiddenField).Value.ToString();
            string TotalMarks = ((GridView1.Rows[index].FindControl("txt_Totalmarks")) as TextBox).Text;
            string passingmarks = ((GridView1.Rows[index].FindControl("txt_PassingMarks")) as TextBox).Text;
            string Factor = ((GridView1.Rows[index].FindControl("hid_FactorID")) as HiddenField).Value.ToString();

            // Collects the sum of txt_Totalmarks over every row, including the edited row's
            // current text, and blank boxes count as zero. For example, rows of 40, 35 and blank
            // give 75, which passes when Tmrks is 100 and fails when it is 70. Non-numeric text
            // throws FormatException, which is caught below and shown as the error.
            double colmTotal=0;

            try
            {
                if (e.CommandName == "gadd")
                {
                    if (hid_Reqplan.Value != "")
                    {

                        for (int i = 0; i < GridView1.Rows.Count; i++)
                        {
                            TextBox txt = (TextBox)GridView1.Rows[i].FindControl("txt_Totalmarks");
                            if (txt.Text != "")
                            {
                                colmTotal += Convert.ToDouble( txt.Text);
                            }
                        }

                        // A total equal to the action's total is allowed.
                        if (colmTotal <= Convert.ToDouble(Global.Decrypt(Request.QueryString["Tmrks"].ToString())))
                        {
                            if (id == "")
                            {
                                DML_DETAILFactor(id, "I", hid_requisition.Value, hid_position.Value, hid_City.Value, ActionID, TotalMarks, passingmarks, EvalID, Factor);

                                divmessage.Visible = true;
                                lbl_msg.Text = Global.save_msg;
                                GetAllFactorDTL();
                                diverrmessage.Visible = false;
                            }
                            else if (id != "")
                            {
                                DML_DETAILFactor(id, "U", hid_requisition.Value, hid_position.Value, hid_City.Value, ActionID, TotalMarks, passingmarks, EvalID, Factor);

                                divmessage.Visible = true;
                                lbl_msg.Text = Global.update_msg;
                                GetAllFactorDTL();
                                diverrmessage.Visible = false;
                            }
                        }
                        else 
                        {
                           // Nothing is saved and the grid is not reloaded, so the entered values
                           // stay on screen.
                           diverrmessage.Visible = true;
                           lbl_err_msg.Text = "Factors Total Marks should be less then OR equal to Action Total Marks";
                        }
                   
                    }
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        /// <summary>
        /// Fills the display text boxes of each GridView1 data row with the decrypted requisition,
        /// position and city names. The three name keys must be in the query string on every bind,
        /// including the reload after a save.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                 TextBox txt_ReqId = (TextBox)e.Row.FindControl("txt_ReqId");
                TextBox txt_Pos = (TextBox)e.Row.FindControl("txt_Pos");
                TextBox txt_City = (TextBox)e.Row.FindControl("txt_City");

                txt_ReqId.Text = Global.Decrypt(Request.QueryString["Req_Name"].ToString());
                txt_Pos.Text = Global.Decrypt(Request.QueryString["pos_name"].ToString());
                txt_City.Text = Global.Decrypt(Request.QueryString["City_name"].ToString());
            }
        }
    }
}
