/*
 * Lists the accrual bands of one accrual plan and handles the grid's edit and delete commands. The
 * plan id arrives encrypted as ap_id, along with bg_id. The decoded plan id is kept in view state
 * so get_all can reload the grid after a delete on postback. The encoded ap_id and bg_id are
 * passed on unchanged to the band entry page and back to the plan page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
namespace HRMS
{
    public class Accural_band_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected HtmlAnchor aNew;
        protected HtmlAnchor aback_ap;
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected GridView grd;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                string str = "PAY_ACCRUAL_BANDS.aspx";
                // ap_id and bg_id are read here before any null check, so the page needs both in
                // the query string. JavaScriptStringEncode keeps them intact inside the
                // single-quoted script string.
                aNew.Attributes.Add("onclick", "return document.location.href='" + str+"?ap_id="+HttpUtility.JavaScriptStringEncode(Request.QueryString["ap_id"].ToString())+"&bg_id="+HttpUtility.JavaScriptStringEncode(Request.QueryString["bg_id"].ToString())+"'");
                aback_ap.Attributes.Add("onclick", "return document.location.href='PAY_ACCRUAL_PLANS.aspx?id=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ap_id"].ToString()) +  "'");
                if (Request.QueryString["ap_id"] != null)
                {
                    // View state keeps the decoded plan id for postbacks, when get_all runs again
                    // after a delete.
                    ViewState["ap_id"] = Global.Decrypt(Request.QueryString["ap_id"].ToString());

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
                // Bands are fetched for this plan only, with '%' in place of a single band id.
                spParams[0] = obj_db.dbParameter("@ACCRUAL_PLAN_ID", ViewState["ap_id"].ToString(), "String", "In");
                spParams[1] = obj_db.dbParameter("@ACCRUAL_BAND_ID", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_PAY_ACCRUAL_BANDS", spParams);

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

        protected void grd_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
            try
            {
                LinkButton lnkbtn = (LinkButton)e.CommandSource;
                GridViewRow gvr = (GridViewRow)lnkbtn.NamingContainer;

                int index = gvr.RowIndex;

                // Cell 0 must hold the band id. The row comes from the LinkButton's
                // NamingContainer, so any other command source fails the cast and lands in the
                // catch.
                string id = grd.Rows[index].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    // Only the band id is encrypted here; ap_id and bg_id are passed on exactly as
                    // they arrived in this page's query string.
                    Response.Redirect("~/Leave/Accrual Plan/PAY_ACCRUAL_BANDS.aspx?id=" + Global.Encrypt(id) + "&ap_id=" + Request.QueryString["ap_id"].ToString() + "&bg_id=" + Request.QueryString["bg_id"].ToString());

                }
                else if (e.CommandName == "gDelete")
                {

            obj_db = new Database();
            // Delete sends the procedure's full parameter set: zero placeholders, the session ids
            // and @DML_TYPE 'D'. @GRADE_ID comes after @POUT in the array.
            spParams = new SqlParameter[14];
            ds = new DataSet();
                    spParams[0] = obj_db.dbParameter("@ACCRUAL_BAND_ID", id, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
            spParams[2] = obj_db.dbParameter("@ACCRUAL_PLAN_ID", "0", "Int32", "In");
            spParams[3] = obj_db.dbParameter("@ANNUAL_RATE", "0", "Int32", "In");
            spParams[4] = obj_db.dbParameter("@LOWER_LIMIT", "0", "Int32", "In");
            spParams[5] = obj_db.dbParameter("@UPPER_LIMIT", "0", "Int32", "In");
            spParams[6] = obj_db.dbParameter("@CEILING", "0", "Int32", "In");
            spParams[7] = obj_db.dbParameter("@MAX_CARRY_OVER","0", "Int32", "In");
            spParams[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParams[10] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParams[11] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
            spParams[12] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            spParams[13] = obj_db.dbParameter("@GRADE_ID", "0", "Int32", "In");

            // The 12 passed matches the position of @POUT in this array.
            id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_PAY_ACCRUAL_BANDS", spParams, 12);
            divMessage.Visible = true;
            lblMessage.Text = Global.delete_msg;
            // Reloads the grid from the plan id in view state so the deleted band disappears.
            get_all();


            }



            }
            catch (Exception ex)
            {
                // The success panel is hidden so an earlier delete message is not shown alongside
                // the error.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();

            }

        }


    }
}
