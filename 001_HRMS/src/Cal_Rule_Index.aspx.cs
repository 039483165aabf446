/*
 * Lists the net calculation rules of one accrual plan and handles edit and delete on the grid. The
 * plan is identified by the encrypted ap_id in the query string. Page_Load decrypts ap_id into
 * view state, which get_all reads on every rebind, and builds New and Back links that pass ap_id
 * and bg_id on still encrypted. grd_RowCommand takes the rule id from the clicked row's first
 * cell. Edit redirects with that id encrypted, and delete calls the DML procedure and then rebinds
 * the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;

namespace HRMS
{
    public partial class Cal_Rule_Index : System.Web.UI.Page
    {
        private Database obj_db = null;
        private SqlParameter[] spParams = ((SqlParameter[])(null));
        private DataSet ds = null;

#region "LOAD"
protected void Page_Load(object sender, System.EventArgs e)
        {
            // Both session ids are needed later as the audit user and login of a delete.
            if (Session["s_id"]==null || Session["u_id"]==null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                string url = "NET_CALCULATION_RULE.aspx";
                // ap_id and bg_id are passed on exactly as received, still encrypted. They are
                // JavaScript string-encoded so that a quote in them cannot end the onclick string
                // literal.
                aNew.Attributes.Add("onclick", "return document.location.href='" + url + "?ap_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ap_id"].ToString()) + "&bg_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["bg_id"].ToString()) + "'");
                aback_ap.Attributes.Add("onclick", "return document.location.href='PAY_ACCRUAL_PLANS.aspx?id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ap_id"].ToString()) + "'");
                // View state keeps the decrypted plan id, so get_all filters by the same plan on
                // the first load and on the rebind after a delete postback.
                if (Request.QueryString["ap_id"] != null)
                    ViewState["ap_id"] = Global.Decrypt(Request.QueryString["ap_id"].ToString());
                get_all();
            }
        }
#endregion

#region "STORE PROCEDURE"
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // The filter is the plan id from view state, with "%" standing in for the rule id
                // rather than one specific rule.
                spParams[0] = obj_db.dbParameter("@ACCRUAL_PLAN_ID", ViewState["ap_id"].ToString(), "String", "In");
                spParams[1] = obj_db.dbParameter("@NET_CALCULATION_RULE_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_NET_CALCULATION_RULE", spParams);
                if (ds.Tables.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                LinkButton lnkbtn = (LinkButton)e.CommandSource;
                GridViewRow gvrow = (GridViewRow)lnkbtn.NamingContainer;
                int RowIndex = gvrow.RowIndex;
                // Column 0 must hold the rule id as plain text; the cast chain above requires the
                // command to come from a LinkButton in a grid row.
                string ID = grd.Rows[RowIndex].Cells[0].Text;
                if (e.CommandName == "gEdit")
                {
                    // Only the rule id is encrypted here. ap_id and bg_id already arrived
                    // encrypted and are forwarded unchanged, and the edit page decrypts all three
                    // on load.
                    Response.Redirect("~/Leave/Accrual Plan/NET_CALCULATION_RULE.aspx?id=" + Global.Encrypt(ID) + "&ap_id=" + Request.QueryString["ap_id"].ToString() + "&bg_id=" + Request.QueryString["bg_id"].ToString() + "");
                }

                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // This sends the same 14 parameters as the editor's DML. Only the rule id, the
                    // audit ids and DML_TYPE "D" carry meaning for the delete; the rest are "0" or
                    // "" fillers.
                    spParams = new SqlParameter[14];
                    ds = new DataSet();
                    spParams[0] = obj_db.dbParameter("@NET_CALCULATION_RULE_ID", ID, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@ACCRUAL_PLAN_ID", "0", "Int32", "In");
                    spParams[2] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                    spParams[3] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", "", "Int32", "In");
                    spParams[4] = obj_db.dbParameter("@INPUT_VALUE_ID", "0", "Int32", "In");
                    spParams[5] = obj_db.dbParameter("@DATE_INPUT_VALUE_ID", "0", "Int32", "In");
                    spParams[6] = obj_db.dbParameter("@ADD_OR_SUBTRACT", "0", "String", "In");
                    spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                    spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                    spParams[10] = obj_db.dbParameter("@ABSENCE_ATTENDANCE_TYPE_ID", "0", "Int32", "In");
                    spParams[11] = obj_db.dbParameter("@USE_ELEMENT_LINK", "", "String", "In");
                    spParams[12] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                    spParams[13] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                    // Index 13 is the @POUT output slot, whose value becomes the string result.
                    ID = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_NET_CALCULATION_RULE", spParams, 13);
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // The rebind uses the plan id kept in view state, so the grid shows that
                    // plan's remaining rules.
                    get_all();
                }
            }
            catch (Exception ex)
            {
                // The success panel is hidden so that an earlier message does not sit beside the
                // error.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
        #endregion

    }
}
