/*
 * Edits the action lines of one recruitment plan line in a grid. IDs arrive encrypted in the query
 * string and are decrypted once, on first load, into hidden fields that every later postback reads
 * back. GetAllDetailAction fills GridView2 from a stored procedure and adds one blank row for new
 * input, and GridView2_RowDataBound fills each row's dropdown and display boxes. Saving a row goes
 * through GridView2_RowCommand, which inserts or updates the action line and, on insert, adds one
 * factor row per evaluation factor. The new action line ID passes from DML_DETAILAction to
 * DML_DETAILFactor through Session["RPA_ID"], so the action must be saved before its factors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.Recruitment
{
    public partial class ActionDetail : System.Web.UI.Page
    {
        /// <summary>
        /// These fields are shared by all methods, and each method assigns a fresh Database,
        /// parameter array or DataSet before use, so nothing is meant to carry over between calls.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be present. Response.Redirect with a single argument ends the
            // response, so the rest of the page never runs without them.
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                Response.Redirect("/Login1.aspx");
            }

            // Hidden fields keep their values across postbacks, so decryption and the first grid
            // bind happen only on the initial request.
            if (!IsPostBack)
            {
                // Only Plan_Header is checked. Request_ID, bg_id, pos_id, City_id and rec_lineID
                // must come with it, because calling ToString on a missing key throws
                // NullReferenceException.
                if (Request.QueryString["Plan_Header"] != null)
                {
                    hid_Reqplan.Value = Global.Decrypt(Request.QueryString["Plan_Header"].ToString());
                    hid_requisition.Value = Global.Decrypt(Request.QueryString["Request_ID"].ToString());
                    hid_bg_grp.Value = Global.Decrypt(Request.QueryString["bg_id"].ToString());
                    hid_position.Value = Global.Decrypt(Request.QueryString["pos_id"].ToString());
                    hid_City.Value = Global.Decrypt(Request.QueryString["City_id"].ToString());
                    GetAllDetailAction();
                }
            }
        }

        /// <summary>
        /// Inserts ("I") or updates ("U") one action line through a stored procedure and stores the
        /// returned value in Session["RPA_ID"] for the factor inserts that follow. Both dates are
        /// passed through Global.DMYtoYMD before being bound as DateTime. Plan header, requisition
        /// and business group come from the hidden fields, while the plan line ID is decrypted
        /// again from the query string on every call.
        /// </summary>
        private void DML_DETAILAction(string id, string DML_Type, string reqid, string postionID, string CityID, string ActionID, string Totalmarks, string passingmarks, string EvlNo, string Datefrom, string Dateto, string Remarks, string NextAction)
        {
            Datefrom = Global.DMYtoYMD(Datefrom);
            Dateto = Global.DMYtoYMD(Dateto);
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[20];
            try
            {
                // Slots are filled out of order, with the plan line ID in the last slot, 19, and
                // all 20 slots are set before the call.
                spParams[0] = obj_db.dbParameter("@RECRUITMENT_PLAN_HEADER_ID", hid_Reqplan.Value, "Int32", "In");
                spParams[19] = obj_db.dbParameter("@RECRUITMENT_PLAN_LINE_ID", Global.Decrypt(Request.QueryString["rec_lineID"].ToString()), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@REQUEST_HEADER_ID", hid_requisition.Value, "Int32", "In");
              
                spParams[2] = obj_db.dbParameter("@POSITION_ID", postionID, "Int32", "In");
                spParams[3] = obj_db.dbParameter("@CITY_ID", CityID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ACTION_ID", ActionID, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@TOTAL_MARKS", Totalmarks, "Int32", "In");
                spParams[6] = obj_db.dbParameter("@EVAL_HEADER_ID", EvlNo, "Int32", "In");
                spParams[7] = obj_db.dbParameter("@PASSING_MARKS", passingmarks, "Int32", "In");

                spParams[8] = obj_db.dbParameter("@BUSINESS_GROUP_ID", hid_bg_grp.Value, "Int32", "In");
                spParams[9] = obj_db.dbParameter("@DATE_FROM", Datefrom, "DateTime", "In");
                spParams[10] = obj_db.dbParameter("@DATE_TO", Dateto, "DateTime", "In");
                spParams[11] = obj_db.dbParameter("@REMARKS", Remarks, "String", "In");
                spParams[12] = obj_db.dbParameter("@NEXT_ACTION_ID", NextAction, "Int32", "In");

                spParams[13] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[16] = obj_db.dbParameter("@DML_Type", DML_Type, "String", "In");
                // @Pout is the output slot, and its index, 17, is what the execute call below
                // receives.
                spParams[17] = obj_db.dbParameter("@Pout", "0", "Int32", "Out");
                spParams[18] = obj_db.dbParameter("@RECRUITMENT_PLAN_ACTION_ID", id, "Int32", "In");

                // Whatever string the call returns replaces id and goes into Session["RPA_ID"].
                // DML_DETAILFactor then sends that value as @ACTION_DTL_ID to tie factor rows to
                // this action line.
                id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_RECRUITMENT_PLAN_ACTION_LINES", spParams, 17);
                Session["RPA_ID"] = id;
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception)
            {
                obj_db = null;
                ds = null;
                spParams = null;
                throw;
            }
        }

        private void DML_DETAILFactor(string id, string DML_Type, string reqid, string postionID, string CityID, string ActionID, string Totalmarks, string passingmarks, string EvlNo, string Factor)
        {
            obj_db = new Database();
            spParams = new SqlParameter[17];
            try
            {
                spParams[0] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_Reqplan.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@REQUESITION_HEADER_ID", reqid, "Int32", "In");

                spParams[2] = obj_db.dbParameter("@POSITION_ID", postionID, "Int32", "In");
                spParams[3] = obj_db.dbParameter("@CITY_ID", CityID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@ACTION_ID", ActionID, "Int32", "In");
                spParams[5] = obj_db.dbParameter("@TOTAL_MARKS", Totalmarks, "Int32", "In");
                spParams[6] = obj_db.dbParameter("@EVAL_HEADER_ID", EvlNo, "Int32", "In");
                spParams[7] = obj_db.dbParameter("@PASSING_MARKS", passingmarks, "Int32", "In");

                spParams[8] = obj_db.dbParameter("@BUSINESS_GROUP_ID", hid_bg_grp.Value, "Int32", "In");
                spParams[9] = obj_db.dbParameter("@FACTOR_ID", Factor, "Int32", "In");

                spParams[10] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
                spParams[12] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[13] = obj_db.dbParameter("@DML_Type", DML_Type, "String", "In");
                spParams[14] = obj_db.dbParameter("@Pout", "0", "Int32", "Out");
                spParams[15] = obj_db.dbParameter("@REQUISITION_FACTOR_ID", id, "Int32", "In");
                spParams[16] = obj_db.dbParameter("@ACTION_DTL_ID", Session["RPA_ID"] == null ? "" : Session["RPA_ID"].ToString(), "Int32", "In");

                // Index 14 is the @Pout slot of this 17-item array.
                id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_REQUISITION_FACTORS", spParams, 14);
            }
            catch (Exception)
            {
                obj_db = null;
                ds = null;
                spParams = null;
                throw;
            }
        }

        protected void btn_lov_ReqAction_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the shared lookup popup listing evaluation headers of the current business group.
        /// The query's four columns are numbered 1 to 4 in SELECT order and mapped to the clicked
        /// row's controls: evaluation ID hidden field, evaluation name box, action ID hidden field
        /// and action name box. The DataSet and that map go into Session under the keys named in
        /// the popup URL.
        /// </summary>
        protected void btn_lov_Eval_Click(object sender, EventArgs e)
        {
                obj_db = new Database();
                int bg_grp_id;
                // A blank or non-numeric hidden value leaves bg_grp_id at 0.
                int.TryParse(hid_bg_grp.Value, out bg_grp_id);
                string SQLStatement = "SELECT H.EVAL_HEADER_ID,H.DESCRIPTION,H.ACTION_ID,A.DESCRIPTION From VALVIVEL_HR_EVAL_HEADER H inner join VALVIVEL_HR_RECRUITMENT_ACTIONS A on A.ACTION_ID = H.ACTION_ID where h.BUSINESS_GROUP_ID =  '" + bg_grp_id + "'";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(SQLStatement);
                // The button sits inside a cell inside the grid row, so two Parent steps reach the
                // GridViewRow, whose index picks the controls to fill.
                int rowID = ((GridViewRow)((Control)sender).Parent.Parent).RowIndex;
                HiddenField id = (HiddenField)GridView2.Rows[rowID].Cells[1].FindControl("hid_evelID_Action");
                HiddenField Acionid = (HiddenField)GridView2.Rows[rowID].Cells[1].FindControl("hid_Acion_ID");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    TextBox txt_eval = (TextBox)GridView2.Rows[rowID].Cells[1].FindControl("txt_evalName");
                    TextBox txt_Action = (TextBox)GridView2.Rows[rowID].Cells[1].FindControl("txt_Action");

                    Dictionary<string, int> rtrn_values = new Dictionary<string, int>();
                    rtrn_values.Add(id.ClientID, 1);
                    rtrn_values.Add(txt_eval.ClientID, 2);
                    rtrn_values.Add(Acionid.ClientID, 3);
                    rtrn_values.Add(txt_Action.ClientID, 4);

                    Session["lov_ds"] = ds;
                    Session["lov_rtn_info"] = rtrn_values;
                }
                else
                {
                    // With no rows only the DataSet is replaced, and lov_rtn_info keeps whatever
                    // an earlier lookup stored.
                    Session["lov_ds"] = ds;
                }
                string ajax_data, url;
                ajax_data = "/Lov/lov.aspx";
                url = "window.open('" + ajax_data + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
                // Response.Write in an event handler puts the script ahead of the page's own
                // rendered markup.
                Response.Write("<script language=javascript>" + url + "</script>");
        }

        /// <summary>
        /// Fills a next-action dropdown with every recruitment action and puts a blank-valued
        /// "-----Select-----" item first, so a row with no next action still has a matching item.
        /// GridView2_RowDataBound calls it once per data row, so the query runs once per row.
        /// </summary>
        private void Bind_ddl_NextAction(DropDownList ddl_Action)
        {
            obj_db = new Database();
            ds = new DataSet();
            try
            {
                string SQLStatement = "select ACTION_ID , DESCRIPTION  from VALVIVEL_HR_RECRUITMENT_ACTIONS ";
                ds = obj_db.Local_GetDataSet(SQLStatement);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Field names bind without regard to case, so "Description" picks up the
                    // DESCRIPTION column.
                    ddl_Action.DataTextField = "Description";
                    ddl_Action.DataValueField = "ACTION_ID";
                    ddl_Action.DataSource = ds.Tables[0];
                    ddl_Action.DataBind();
                    ListItem items = new ListItem("-----Select-----", "");
                    ddl_Action.Items.Insert(0, items);
                    obj_db = null;
                    ds = null;
                    items = null;
                }
                else
                {
                    ddl_Action.DataSource = null;
                    ddl_Action.DataBind();
                    ListItem items2 = new ListItem("-----Select-----", "");
                    // Clear removes anything left from the null bind, so the prompt is the only
                    // item.
                    ddl_Action.Items.Clear();
                    ddl_Action.Items.Insert(0, items2);
                    obj_db = null;
                    ds = null;
                    items2 = null;
                }
  
            }
            catch (Exception)
            {
                obj_db = null;
                ds = null;
            }
        }

        /// <summary>
        /// Loads every action line of the plan line by passing "%" as the action ID, then appends
        /// one empty row so the grid always ends with a blank line for a new entry. That row
        /// carries no action line ID, so saving it takes the insert path in GridView2_RowCommand.
        /// </summary>
        protected void GetAllDetailAction()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[3];
            spParams[0] = obj_db.dbParameter("@RECRUITMENT_PLAN_HEADER_ID", hid_Reqplan.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@RECRUITMENT_PLAN_ACTION_ID", "%", "String", "In");
            spParams[2] = obj_db.dbParameter("@RECRUITMENT_PLAN_LINE_ID", Global.Decrypt(Request.QueryString["rec_lineID"].ToString()), "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_RECRUITMENT_PLAN_ACTION_LINES", spParams);
            // The loop runs once (a < 1) and adds exactly one blank row; raising the bound would
            // add more.
            for (int a = 0; a < 1; a++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView2.DataSource = ds;
            GridView2.DataBind();
        }

        /// <summary>
        /// Runs for every data row, including the blank row appended by GetAllDetailAction.
        /// </summary>
        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                
                TextBox txt_Req = (TextBox)e.Row.FindControl("txt_ReqId");
                TextBox txt_Pos = (TextBox)e.Row.FindControl("txt_Pos");
                TextBox txt_City = (TextBox)e.Row.FindControl("txt_City");
                DropDownList ddlnxt = (DropDownList)e.Row.FindControl("ddl_NextAction");
                HiddenField hid_action = (HiddenField)e.Row.FindControl("hid_NextAction");
                if (ddlnxt != null)
                {
                    Bind_ddl_NextAction(ddlnxt);
                }

                // The dropdown is bound first and then set from the row's hidden next-action ID.
                // On the blank row the hidden value is "", which matches the prompt item.
                ddlnxt.SelectedValue = Convert.ToString(hid_action.Value);

                // Requisition, position and city names are the same on every row and come
                // decrypted from the query string, not from the bound data.
                txt_Req.Text = Global.Decrypt(Request.QueryString["Req_Name"].ToString());
                txt_Pos.Text = Global.Decrypt(Request.QueryString["pos_name"].ToString());
                txt_City.Text = Global.Decrypt(Request.QueryString["City_name"].ToString());
            
                
            
            }
        }
        /// <summary>
        /// Reads every input of the clicked row before checking the command, so the command source
        /// must be a LinkButton inside GridView2. For "gadd", an empty action line ID means insert
        /// and a filled one means update. Both need the plan and requisition hidden fields set, and
        /// both rebind the grid afterwards.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            LinkButton linkbutton = (LinkButton)e.CommandSource;
            // The LinkButton's NamingContainer is its GridViewRow, and that row's index then
            // locates the same row in GridView2.Rows.
            GridViewRow gridviewrow = (GridViewRow)linkbutton.NamingContainer;
            

            int row_index = gridviewrow.RowIndex;
            string rpa_id = (this.GridView2.Rows[row_index].FindControl("hid_Actionline_id") as HiddenField).Value;
            string actionid = (this.GridView2.Rows[row_index].FindControl("hid_Acion_ID") as HiddenField).Value;
            string next_actionid = (this.GridView2.Rows[row_index].FindControl("hid_NextAction") as HiddenField).Value;
            string evalut_id = (this.GridView2.Rows[row_index].FindControl("hid_evelID_Action") as HiddenField).Value;
            string remarks = (this.GridView2.Rows[row_index].FindControl("txt_Remarks") as TextBox).Text;
            string total_mark = (this.GridView2.Rows[row_index].FindControl("txt_Totalmarks") as TextBox).Text;
            string pass_mark = (this.GridView2.Rows[row_index].FindControl("txt_PassingMarks") as TextBox).Text;
            string datefrom = (this.GridView2.Rows[row_index].FindControl("txt_DATE_FROM") as TextBox).Text;
            string dateto = (this.GridView2.Rows[row_index].FindControl("txt_DATE_TO") as TextBox).Text;
            // The next action is taken from the dropdown as the user left it; hid_NextAction only
            // set the dropdown's starting value.
            string next_action = (this.GridView2.Rows[row_index].FindControl("ddl_NextAction") as DropDownList).SelectedValue;

            try
            {
                if (e.CommandName == "gadd")
                {
                    if (hid_Reqplan.Value != "")
                    {
                        if ((rpa_id == "") && (hid_requisition.Value != ""))
                        {
                        
                            // Must run before the factor loop, because it leaves the new action
                            // line ID in Session["RPA_ID"], which each DML_DETAILFactor call uses
                            // to link its row.
                            DML_DETAILAction(rpa_id, "I", hid_requisition.Value, hid_position.Value, hid_City.Value, actionid, total_mark, pass_mark, evalut_id, datefrom, dateto, remarks, next_action);

                             //////factor/////

                            obj_db = new Database();
                            ds = new DataSet();
                            int eval_header_id;
                            // A blank evaluation ID parses to 0, and the factor query then uses
                            // header 0.
                            int.TryParse(evalut_id, out eval_header_id);
                            string SqlStatement = "select FACTOR_ID from VALVIVEL_HR_EVAL_LINES as l where EVAL_HEADER_ID=" + eval_header_id;
                            ds = obj_db.Local_GetDataSet(SqlStatement);
                            // Inserts one factor row per FACTOR_ID of the chosen evaluation
                            // header, with zero total and passing marks and "0" as its ID. For an
                            // evaluation with three factors this makes three inserts. Factors are
                            // added only on this insert path, never on update.
                            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                            {
                                string _factID = ds.Tables[0].Rows[k]["FACTOR_ID"].ToString();
                                DML_DETAILFactor("0", "I", hid_requisition.Value,hid_position.Value, hid_City.Value, actionid, "0", "0", evalut_id,_factID);
                            }

                            divmessage.Visible = true;
                            lbl_msg.Text = Global.save_msg;
                            GetAllDetailAction();
                        }
                        else if ((rpa_id != "") && (hid_requisition.Value != ""))
                        {
                            // An update passes the existing ID and leaves factor rows as they are.
                            // Session["RPA_ID"] is still overwritten with the returned value.
                            DML_DETAILAction(rpa_id, "U", hid_requisition.Value, hid_position.Value, hid_City.Value, actionid, total_mark, pass_mark, evalut_id, datefrom, dateto, remarks, next_action);
                       
                            divmessage.Visible = true;
                            lbl_msg.Text = Global.update_msg;
                            GetAllDetailAction();
                        }
                        else
                        {
                            // Reached when the requisition hidden field is empty. The text is
                            // shown in the normal message area, not the error one.
                            divmessage.Visible = true;
                            lbl_msg.Text = "Fields are Required...!";
                        }
                        diverrmessage.Visible = false;
                    }
                    else
                    {
                        // An empty plan header means no plan was decrypted on first load, so
                        // nothing is saved.
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = "Please Insert Master Record First...!";
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from either DML method or the factor query land here. Nothing in this
                // handler undoes an action line or any factors saved before the failure.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Passes the still-encrypted Plan_Header value back as id, so RecruitmentPlan.aspx
            // receives it in the same form this page did.
            Response.Redirect("~/Recruitment/RecruitmentPlan.aspx?id=" + Request.QueryString["Plan_Header"].ToString());
        }
    }
}
