/*
 * Lists the input values of one pay element type and handles edit and delete commands on that
 * list. Page_Load checks the session and builds the New and Back links from the el_id and bg_id
 * query values. It then decrypts el_id into view state and loads the grid. get_all reads that view
 * state entry on every call, so it must be set before the first load. Delete runs the input-value
 * DML procedure and reloads the list through get_all.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
namespace HRMS
{
    public class Index_InputValues : System.Web.UI.Page
    {
        private Database obj_db;
        private SqlParameter[] spParams;
        private DataSet ds;
        protected System.Web.UI.HtmlControls.HtmlAnchor aNew;
        protected System.Web.UI.HtmlControls.HtmlAnchor aback_el;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected GridView grd;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A request missing either session id goes to the login page, because both ids are
            // read as audit values in the delete call.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                string url_str = "PAY_INPUT_VALUES.aspx";
                // Both query values go into the client script through JavaScriptStringEncode, so
                // quotes in them cannot end the script's string literal. They are passed on in the
                // form received, not decrypted.
                aNew.Attributes.Add("onclick", "return document.location.href='" + url_str + "?el_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["el_id"].ToString()) + "&bg_id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["bg_id"].ToString()) + "'");
                // The Back link returns to the element type editor with the same el_id value this
                // page received.
                aback_el.Attributes.Add("onclick", "return document.location.href='PAY_ELEMENT_TYPES.aspx?id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["el_id"].ToString()) + "'");
                if (Request.QueryString["el_id"] != null)
                {
                    // The decrypted id is kept in view state so get_all can read it on postbacks
                    // as well as on the first load.
                    ViewState["el_id"] = Global.Decrypt((Request.QueryString["el_id"]).ToString());                            
                }
                get_all();
            }

        }
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];
                // The element type id limits the list to one element. '%' fills the input value id
                // slot instead of a single id.
                spParams[0] = obj_db.dbParameter("@ELEMENT_TYPE_ID", ViewState["el_id"].ToString(), "String", DBParam.In);
                spParams[1] = obj_db.dbParameter("@INPUT_VALUE_ID", "%", "String", DBParam.In);
                ds = obj_db.Local_GetDataSetSP("SP_GETALL_PAY_INPUT_VALUES", spParams);
                // Both branches bind the same table, so an empty result clears the grid just as a
                // non-empty one fills it.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd.DataSource = ds.Tables[0];
                    grd.DataBind();
                }
                else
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
                int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                // The first grid column must hold the input value id, because its rendered text is
                // used as the id of the clicked row.
                string id = grd.Rows[index].Cells[0].Text;
                if (e.CommandName == "gEdit")
                {
                    // Only the row id is encrypted here. el_id and bg_id are passed on exactly as
                    // they arrived, so the editor stays on the same element and group.
                    Response.Redirect("~/PAYROLL/Element Type/PAY_INPUT_VALUES.aspx?id=" + Global.Encrypt(id) + "&el_id=" + Request.QueryString["el_id"].ToString() + "&bg_id=" + Request.QueryString["bg_id"].ToString());

                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // The array has 24 slots. The input value id, the session audit ids, DML type
                    // 'D' and the @POUT output slot carry values. The others are sent as
                    // DBNull.Value.ToString(), an empty string, or as a literal empty string.
                    spParams = new SqlParameter[24];
                    ds = new DataSet();
                    spParams[0] = obj_db.dbParameter("@INPUT_VALUE_ID", id, "Int32", DBParam.In);
                    spParams[1] = obj_db.dbParameter("@EFFECTIVE_START_DATE", DBNull.Value.ToString(), "DateTime", DBParam.In);
                    spParams[2] = obj_db.dbParameter("@EFFECTIVE_END_DATE", DBNull.Value.ToString(), "DateTime", DBParam.In);
                    spParams[3] = obj_db.dbParameter("@ELEMENT_TYPE_ID", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[4] = obj_db.dbParameter("@LOOKUP_TYPE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[5] = obj_db.dbParameter("@VALUE_SET_ID", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[6] = obj_db.dbParameter("@VALUE_SET_NAME", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[7] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "", "Int32", DBParam.In);
                    spParams[8] = obj_db.dbParameter("@LEGISLATION_CODE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[9] = obj_db.dbParameter("@FORMULA_ID", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[10] = obj_db.dbParameter("@DISPLAY_SEQUENCE", DBNull.Value.ToString(), "Int32", DBParam.In);
                    spParams[11] = obj_db.dbParameter("@NAME", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[12] = obj_db.dbParameter("@BASE_NAME", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[13] = obj_db.dbParameter("@DEFAULT_VALUE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[14] = obj_db.dbParameter("@MAX_VALUE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[15] = obj_db.dbParameter("@MIN_VALUE", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[16] = obj_db.dbParameter("@UOM", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[17] = obj_db.dbParameter("@MANDATORY_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[18] = obj_db.dbParameter("@USER_ENTERABLE_FLAG", DBNull.Value.ToString(), "String", DBParam.In);
                    spParams[19] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", DBParam.In);
                    spParams[20] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", DBParam.In);
                    spParams[21] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", DBParam.In);
                    spParams[22] = obj_db.dbParameter("@DML_TYPE", "D", "char", DBParam.In);
                    spParams[23] = obj_db.dbParameter("@POUT", "0", "Int32", DBParam.Out);
                    // 23 is the index of the @POUT slot and must follow the array if parameters
                    // change.
                    id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_INPUT_VALUES", spParams, 23);
                    divMessage.Visible = true;
                    lblMessage.Text = Global.delete_msg;
                    // Reloading after the delete rebinds the grid without the removed row, using
                    // the element id kept in view state.
                    get_all();

                }
            }
            catch (Exception ex)
            {
                // On failure the success block is hidden and the error block shown, so an earlier
                // delete message does not remain visible.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    }
}
