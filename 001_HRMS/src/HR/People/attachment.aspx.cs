/*
 * Edits one attachment record for the person whose encrypted id arrives as p_id. On first load, an
 * encrypted id in the query string is decrypted into hid_att and the record is read back into the
 * text boxes. hid_att then decides whether btn_save inserts or updates through
 * SP_DML_hr_attachments, and it also holds the value the procedure returns. Cancel and the
 * breadcrumb link go back to the person's pages, passing p_id on still encrypted.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace HRMS.HR.People
{
    public partial class attachment : System.Web.UI.Page
    {
        Database db_obj;
        System.Data.SqlClient.SqlParameter[] spParam;
        System.Data.DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    // hid_att carries the record id between postbacks: empty means a new record,
                    // and any other value an existing one.
                    hid_att.Value = Global.Decrypt(Request.QueryString["id"]);
                    getall();
                }
                string a = "PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"];
                // p_id goes into the URL unchanged, and the whole URL is escaped with
                // JavaScriptStringEncode so it can sit inside the single-quoted script string.
                ppl.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(a) + "'");
                ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");
            }
        }

        private void ATT_DML(string dml_type_att)
        {
            db_obj = new Database();
            spParam = new System.Data.SqlClient.SqlParameter[13];
            ds = new System.Data.DataSet();

            // Parameters are positional. Index 12 is the output value, and its position must match
            // the 12 passed to ExecuteSP_GetReturnStringVal below.
            spParam[0] = db_obj.dbParameter("@att_id", hid_att.Value, "Int32", "In");
            spParam[1] = db_obj.dbParameter("@att_type", att_type.Text, "String", "In");
            spParam[2] = db_obj.dbParameter("@att_name", att_name.Text, "String", "In");
            spParam[3] = db_obj.dbParameter("@att_physical_file_path", "", "String", "In");
            spParam[4] = db_obj.dbParameter("@person_id", Global.Decrypt(Request.QueryString["p_id"]), "Int32", "In");
            // The tag is always sent as QUALIFICATION; the att_tag box is filled by getall but not
            // read here.
            spParam[5] = db_obj.dbParameter("@tag_name", "QUALIFICATION", "String", "In");
            spParam[6] = db_obj.dbParameter("@ref_id", "", "String", "In");


            spParam[7] = db_obj.dbParameter("@is_current_profile", "", "String", "In");
            spParam[8] = db_obj.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[9] = db_obj.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[10] = db_obj.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[11] = db_obj.dbParameter("@DML_TYPE", dml_type_att, "String", "In");
            spParam[12] = db_obj.dbParameter("@POUT", "0", "Int32", "Out");

            // The returned value replaces hid_att, so when it is non-empty, a second save on the
            // same page takes the update path instead of inserting again.
            hid_att.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_hr_attachments", spParam, 12);


        }

        private void getall()
        {
            try
            {

                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[2];
                ds = new System.Data.DataSet();

                spParam[0] = db_obj.dbParameter("@att_id", hid_att.Value, "String", "In");
                // p_id is read with ToString and no null check, so a request without p_id throws
                // here and the catch shows the message.
                spParam[1] = db_obj.dbParameter("@PERSON_ID", Global.Decrypt(Request.QueryString["p_id"].ToString()), "String", "In");

                ds = db_obj.Local_GetDataSetSP("SP_GET_ATTACHMENTS", spParam);

                // Only the first returned row is used to fill the boxes.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    att_type.Text = ds.Tables[0].Rows[0]["att_type"].ToString();
                    att_name.Text = ds.Tables[0].Rows[0]["att_name"].ToString();
                    att_tag.Text = ds.Tables[0].Rows[0]["tag_name"].ToString();

                }



            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }


        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // ATT_DML has no try/catch, so a failing save throws before the success message is
            // set.
            if (hid_att.Value == "")
            {
                ATT_DML("I");
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_att.Value != "")
            {
                ATT_DML("U");
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("attachment_Index.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"]);
        }
    }
}
