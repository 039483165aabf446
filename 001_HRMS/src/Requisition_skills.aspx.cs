/*
 * Manages the skill lines of one requisition line in an editable grid. Page_Load copies four
 * encrypted query values into hidden fields, which post back with the form and supply the header,
 * line, business group and position ids to every later call. GetAllDetailSkill loads the lines and
 * adds one blank row. As each row binds, its request-type dropdown is filled and set from the
 * row's hidden value. The row's add command then inserts or updates that line through one stored
 * procedure and reloads the grid.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class Requisition_skills : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;


        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session id or user id ends the request with a redirect to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                if (Request.QueryString["req_id"] != null)
                {
                    // req_id gates the block; req_line_id, bg_id and pos_id are read alongside it
                    // and passed through Global.Decrypt the same way.
                    hid_requisition.Value = Global.Decrypt(Request.QueryString["req_id"].ToString());
                    hid_req_line_id.Value = Global.Decrypt(Request.QueryString["req_line_id"].ToString());
                    hid_bg_grp.Value = Global.Decrypt(Request.QueryString["bg_id"].ToString());
                    hid_position.Value = Global.Decrypt(Request.QueryString["pos_id"].ToString());
                    GetAllDetailSkill();
                }
            }
        }

        protected void GetAllDetailSkill()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[3];
            // The skill line id is sent as '%', while the header and line ids come from the hidden
            // fields filled in Page_Load.
            spParam[0] = obj_db.dbParameter("@REQUEST_SKILL_LINE_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@REQUEST_HEADER_ID", hid_requisition.Value, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@REQUEST_LINE_ID", hid_req_line_id.Value, "Int32", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_REQUEST_SKILL_LINES", spParam);
            // The loop runs once, appending a single empty row so the grid always offers a row for
            // entering a new skill line.
            for (int i=0; i <1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView2.DataSource = ds;
            GridView2.DataBind();
        }

        #region Binding Request Type
        protected void Bind_Request_Type(DropDownList ddl_type)
        {
            obj_db = new Database();
            // Reads every lookup value whose LOOKUP_TYPE contains REQUEST_TYPE, with LOOKUP_CODE
            // as the item value and MEANING as its text.
            string str = "Select V.LOOKUP_CODE,V.MEANING From FND_LOOKUP_VALUES V Where LOOKUP_TYPE Like '%REQUEST_TYPE%'";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(str);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "MEANING";
                ddl_type.DataValueField = "LOOKUP_CODE";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
                // With rows present the placeholder's value is an empty string, which matches the
                // empty hid_request of the blank row so SelectedValue can select it.
                ListItem items = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, items);
            }
            else
            {
                ddl_type.DataSource = null;
                ddl_type.DataBind();
                // With no rows the placeholder value is '0' instead of an empty string.
                ddl_type.Items.Insert(0, new ListItem("--- Select ---", "0"));
            }
            obj_db = null;
            ds = null;
        }
        #endregion

        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TextBox txt_pos_name = e.Row.FindControl("txt_pos_name") as TextBox;
                DropDownList ddl_request = e.Row.FindControl("ddl_request") as DropDownList;
                HiddenField hid_request = e.Row.FindControl("hid_request") as HiddenField;

                // Bind_Request_Type runs once per data row, so the lookup query is issued for
                // every row bound.
                if (ddl_request != null)
                {
                    this.Bind_Request_Type(ddl_request);
                }

                // hid_request carries the row's stored request type; it is applied after the list
                // is bound because SelectedValue needs the item to exist.
                ddl_request.SelectedValue = Convert.ToString(hid_request.Value);
                // Every row shows the same position name, decrypted from the pos_name query value
                // on each row bind.
                txt_pos_name.Text = Global.Decrypt(Request.QueryString["pos_name"].ToString());
            }
        }

        #region Requisition Details DML Processes
        protected void Requisition_Skill_DML(string dmltype,string hid_skill,string ddl_position,string ddl_request,string txt_totalscore,string txt_minscore,bool chk_publish,string txt_sequence,string desc)
        {
            obj_db = new Database();
            spParam = new SqlParameter[16];
            // The same sixteen parameters serve both insert and update, which are told apart only
            // by @DML_TYPE.
            spParam[0] = obj_db.dbParameter("@REQUEST_HEADER_ID",hid_requisition.Value,"Int32","In");
            spParam[1] = obj_db.dbParameter("@POSITION_ID", ddl_position, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@REQUEST_SKILL_LINE_ID", hid_skill, "Int32", "In");
            spParam[3] = obj_db.dbParameter("@BUSINESS_GROUP_ID", hid_bg_grp.Value, "Int32", "In");
            spParam[4] = obj_db.dbParameter("@DESCRIPTION",desc,"String","In");
            spParam[5] = obj_db.dbParameter("@REQUEST_TYPE", ddl_request, "String", "In");
            spParam[6] = obj_db.dbParameter("@TOTAL_SCORE", txt_totalscore, "Int32", "In");
            spParam[7] = obj_db.dbParameter("@MIN_SCORE", txt_minscore, "Int32", "In");
            // bool.ToString gives 'True' or 'False', so the publish flag is sent as that text.
            spParam[8] = obj_db.dbParameter("@PUBLISH", chk_publish.ToString(), "String", "In");
            // Creator and last updater both come from the session user id, and the session id is
            // sent as the last update login.
            spParam[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[10] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[11] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[12] = obj_db.dbParameter("@Sequence", txt_sequence, "Int32", "In");
            spParam[13] = obj_db.dbParameter("@DML_TYPE", dmltype, "char", "In");
            spParam[14] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParam[15] = obj_db.dbParameter("@REQUEST_LINE_ID", hid_req_line_id.Value, "Int32", "In");
            // 14 is the slot of @POUT, the only output parameter in the list.
            hid_skill = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_REQUEST_SKILL_LINES", spParam,14);
        }
        #endregion

        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The clicked LinkButton's naming container is its grid row, whose index locates that
            // row's controls.
            int RowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            if (e.CommandName == "gadd")
            {
                if (hid_requisition.Value != "")
                {
                    // hid_skill holds the line's id and is empty on the blank row, which is how
                    // insert and update are told apart below.
                    string hid_skill = (GridView2.Rows[RowIndex].FindControl("hid_skill") as System.Web.UI.WebControls.HiddenField).Value;
                    string hid_request = (GridView2.Rows[RowIndex].FindControl("hid_request") as System.Web.UI.WebControls.HiddenField).Value;
                    string ddl_request = (GridView2.Rows[RowIndex].FindControl("ddl_request") as DropDownList).SelectedValue;
                    string txt_totalscore = (GridView2.Rows[RowIndex].FindControl("txt_totalscore") as System.Web.UI.WebControls.TextBox).Text;
                    string txt_minscore = (GridView2.Rows[RowIndex].FindControl("txt_minscore") as System.Web.UI.WebControls.TextBox).Text;
                    bool chk_publish = (GridView2.Rows[RowIndex].FindControl("chk_publish") as CheckBox).Checked;
                    string txt_sequence = (GridView2.Rows[RowIndex].FindControl("txt_sequence") as System.Web.UI.WebControls.TextBox).Text;
                    string txt_desc = (GridView2.Rows[RowIndex].FindControl("txt_desc") as System.Web.UI.WebControls.TextBox).Text;
                    // Example: hid_skill '' with total score '50' inserts; hid_skill '7' with '50'
                    // updates; any row with an empty total score only shows 'Fields are
                    // Required...!'.
                    if (hid_skill == "" && txt_totalscore!="")
                    {
                        // The position comes from the hidden field set in Page_Load, not from the
                        // row.
                        Requisition_Skill_DML("I", hid_skill, hid_position.Value, ddl_request, txt_totalscore, txt_minscore, chk_publish, txt_sequence,txt_desc);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (hid_skill != "" && txt_totalscore != "")
                    {
                        Requisition_Skill_DML("U", hid_skill, hid_position.Value, ddl_request, txt_totalscore, txt_minscore, chk_publish, txt_sequence, txt_desc);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!"; 
                    }
                    // The grid is reloaded in all three cases, which also restores the blank row.
                    GetAllDetailSkill();
                    diverrmessage.Visible = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // The req_id query value is passed back exactly as received, still encrypted.
            Response.Redirect("~/Recruitment/Recruitment Requisition/Recruitment_requisition.aspx?id="+Request.QueryString["req_id"].ToString());
        }
    }
}
