/*
 * Lists the addresses of one person, identified by the encrypted p_id query value, in a grid, and
 * lets the user edit, delete or add addresses or go back to the person page. Page_Load checks the
 * session and, on first load only, calls getall to bind the grid and wires two client-side
 * navigation buttons. Row commands either redirect to address.aspx with the row's encrypted
 * address id or run the address DML procedure in delete mode, then call getall again. Every
 * handler that catches shows the exception message in the error panel rather than letting it
 * escape.
 */
using System;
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
    public partial class address_Index : System.Web.UI.Page
    {
        /// <summary>
        /// db_obj and spParam are replaced with new instances each time getall or the delete branch
        /// runs, so no state carries over between calls.
        /// </summary>
        Database db_obj;
        SqlParameter[] spParam;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Missing either session value sends the user to the login page before any data is
                // loaded.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                // Binding and the onclick wiring happen only on the first request; postbacks rely
                // on view state to keep the grid.
                if (!IsPostBack)
                {
                    getall();
                    // p_id is forwarded exactly as received, still encrypted, and
                    // JavaScriptStringEncode escapes it so it stays inside the single-quoted
                    // JavaScript string.
                    string url = "PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"];
                    ppl.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "'");
                    ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");
                }
            }
            catch (Exception eObj)
            {
                // Any failure, including one from getall, is reported through the error panel
                // instead of an error page.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = eObj.Message;
            }
        }

        private void getall()
        {
            try
            {
                db_obj = new Database();
                spParam = new SqlParameter[2];
                DataSet ds_add = new DataSet();
                spParam[0] = db_obj.dbParameter("@address_id", "%", "String", "In");
                // A missing p_id becomes an empty string before Global.Decrypt runs, so Decrypt is
                // never handed null here.
                spParam[1] = db_obj.dbParameter("@person_id", Global.Decrypt(Request.QueryString["p_id"] ?? ""), "String", "In");
                ds_add = db_obj.Local_GetDataSetSP("SP_GET_PER_ADDRESS", spParam);
                // The grid is bound only when the procedure returns at least one table, and only
                // the first table is used.
                if (ds_add.Tables.Count > 0)
                {
                    GridView1.DataSource = ds_add.Tables[0];
                    GridView1.DataBind();
                }
            }
            catch (Exception eObj)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = eObj.Message;
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The command source must be a LinkButton; its naming container is the row, whose
                // cells supply the id.
                GridViewRow gRow2 = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                if (e.CommandName == "gEdit")
                {
                    // The first cell's text is taken as the address id and encrypted into a_id,
                    // while p_id and bg_id are forwarded unchanged.
                    string id = gRow2.Cells[0].Text.ToString();
                    Response.Redirect("address.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"] + "&a_id=" + Global.Encrypt(id));
                }
                else if (e.CommandName == "gDelete")
                {
                    string id = gRow2.Cells[0].Text.ToString();

                    db_obj = new Database();
                    // Delete reuses the full 34-parameter DML procedure: only ADDRESS_ID and DML =
                    // "D" carry real values, and every other parameter gets an empty or "0" filler
                    // so the parameter list is complete.
                    spParam = new SqlParameter[34];
                    spParam[0] = db_obj.dbParameter("@ADDRESS_ID", id, "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                    spParam[2] = db_obj.dbParameter("@PERSON_ID", "0", "Int32", "In");
                    spParam[3] = db_obj.dbParameter("@DATE_FROM", "", "DateTime", "In");
                    spParam[4] = db_obj.dbParameter("@DATE_TO", "", "DateTime", "In");
                    spParam[5] = db_obj.dbParameter("@PRIMARY_FLAG", "", "String", "In");
                    spParam[6] = db_obj.dbParameter("@STYLE", "", "String", "In");
                    spParam[7] = db_obj.dbParameter("@D_STYLE", "", "String", "In");
                    spParam[8] = db_obj.dbParameter("@ADDRESS_LINE1", "", "String", "In");
                    spParam[9] = db_obj.dbParameter("@ADDRESS_LINE2", "", "String", "In");
                    spParam[10] = db_obj.dbParameter("@ADDRESS_LINE3", "", "String", "In");
                    spParam[11] = db_obj.dbParameter("@ADDRESS_TYPE", "", "String", "In");
                    spParam[12] = db_obj.dbParameter("@D_ADDRESS_TYPE", "", "String", "In");
                    spParam[13] = db_obj.dbParameter("@COMMENTS", "", "String", "In");
                    spParam[14] = db_obj.dbParameter("@COUNTRY", "", "String", "In");
                    spParam[15] = db_obj.dbParameter("@D_COUNTRY", "", "String", "In");
                    spParam[16] = db_obj.dbParameter("@POSTAL_CODE", "", "String", "In");
                    spParam[17] = db_obj.dbParameter("@REGION_1", "", "String", "In");
                    spParam[18] = db_obj.dbParameter("@REGION_2", "", "String", "In");
                    spParam[19] = db_obj.dbParameter("@REGION_3", "", "String", "In");
                    spParam[20] = db_obj.dbParameter("@TELEPHONE_NUMBER_1", "", "String", "In");
                    spParam[21] = db_obj.dbParameter("@TELEPHONE_NUMBER_2", "", "String", "In");
                    spParam[22] = db_obj.dbParameter("@TELEPHONE_NUMBER_3", "", "String", "In");
                    spParam[23] = db_obj.dbParameter("@TOWN_OR_CITY", "", "String", "In");
                    spParam[24] = db_obj.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                    spParam[25] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    spParam[26] = db_obj.dbParameter("@CREATED_BY", "0", "Int32", "In");
                    spParam[27] = db_obj.dbParameter("@ATTRIBUTE1", "", "String", "In");
                    spParam[28] = db_obj.dbParameter("@ATTRIBUTE2", "", "String", "In");
                    spParam[29] = db_obj.dbParameter("@ATTRIBUTE3", "", "String", "In");
                    spParam[30] = db_obj.dbParameter("@ATTRIBUTE4", "", "String", "In");
                    spParam[31] = db_obj.dbParameter("@ATTRIBUTE5", "", "String", "In");
                    spParam[32] = db_obj.dbParameter("@POUT", "0", "Int32", "In");
                    spParam[33] = db_obj.dbParameter("@DML", "D", "String", "In");
                    // The returned string is not checked; a failure is seen only if the call
                    // throws.
                    db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PER_ADDRESS", spParam, 0);

                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    // The grid is rebound after the delete so the removed row no longer shows.
                    getall();
                }
            }
            catch (Exception eObj)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = eObj.Message;
            }
        }

        protected void btn_bck_to_person_Click(object sender, EventArgs e)
        {
            // The server-side back button builds the same person URL as the client-side ppl
            // button.
            Response.Redirect("PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"]);
        }

        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            // No a_id is passed, so address.aspx receives only the person and business group
            // values.
            Response.Redirect("address.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"] + "");
        }
    }
}
