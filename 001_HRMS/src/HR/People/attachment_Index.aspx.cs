/*
 * Lists one person's attachments and sends the user on to add, edit or delete them. The grid is
 * filled by SP_GET_ATTACHMENTS for the person decrypted from p_id, with '%' in the attachment ID
 * slot. Edit passes the row's ID encrypted to attachment.aspx; delete calls SP_DML_hr_attachments
 * with the D action and then reloads the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace HRMS.HR.People
{
    public partial class attachment_Index : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] sp_Param;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Missing either session key sends the user to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // Page_Load has no try block, so an error thrown in getall, such as one from a
                // missing p_id, does not reach lbl_err_msg.
                getall();               
                ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");
            }
        }

        private void getall()
        {
            db_obj = new Database();
            ds = new DataSet();

            sp_Param = new SqlParameter[2];
            sp_Param[0] = db_obj.dbParameter("@att_id", "%", "String", "In");
            // p_id must be in the query string; it is decrypted and sent as a string.
            sp_Param[1] = db_obj.dbParameter("@PERSON_ID", Global.Decrypt(Request.QueryString["p_id"].ToString()), "String", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GET_ATTACHMENTS", sp_Param);
            // Both branches bind the same table, so an empty result still rebinds and clears rows
            // left over from before a delete.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
            else
            {
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
            }
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Both commands come from LinkButtons, whose naming container is their grid row.
                GridViewRow gRow2 = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                if (e.CommandName == "gEdit")
                {
                    // The first column of the grid must hold the attachment ID.
                    string id = gRow2.Cells[0].Text.ToString();
                    Response.Redirect("attachment.aspx?id=" + Global.Encrypt(id) + "&p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"]);
                }
                else if (e.CommandName == "gDelete")
                {
                    string id = gRow2.Cells[0].Text.ToString();

                    db_obj = new Database();
                    sp_Param = new SqlParameter[13];
                    // Only the ID and @DML_TYPE carry data; the other slots fill the procedure's
                    // remaining parameters.
                    sp_Param[0] = db_obj.dbParameter("@att_id", id, "Int32", "In");
                    sp_Param[1] = db_obj.dbParameter("@att_type", "", "String", "In");
                    sp_Param[2] = db_obj.dbParameter("@att_name", "", "String", "In");
                    sp_Param[3] = db_obj.dbParameter("@att_physical_file_path", "", "String", "In");
                    sp_Param[4] = db_obj.dbParameter("@person_id", "0", "Int32", "In");
                    sp_Param[5] = db_obj.dbParameter("@tag_name", "", "String", "In");
                    sp_Param[6] = db_obj.dbParameter("@ref_id", "", "String", "In");
                    sp_Param[7] = db_obj.dbParameter("@is_current_profile", "", "String", "In");
                    sp_Param[8] = db_obj.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
                    sp_Param[9] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    sp_Param[10] = db_obj.dbParameter("@CREATED_BY", "0", "Int32", "In");
                    sp_Param[11] = db_obj.dbParameter("@DML_TYPE", "D", "String", "In");
                    // @POUT is declared as an output here, but the value returned below is
                    // discarded.
                    sp_Param[12] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");

                    db_obj.ExecuteSP_GetReturnStringVal("SP_DML_hr_attachments", sp_Param, 0);

                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    // Rebinds so the deleted attachment disappears.
                    getall();
                }
            }
            catch (Exception eObj)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = eObj.Message;
            }
        }
        protected void bck_to_person_Click(object sender, EventArgs e)
        {
            // Back to the person page with p_id still encrypted as received.
            Response.Redirect("PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"]);
        }
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the edit link, no id is passed on.
                Response.Redirect("attachment.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"] + "");
            }
            catch (Exception eObj)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = eObj.Message;
            }
        }
    }
}
