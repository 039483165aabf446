/*
 * Lists payment format rows in grd and edits one at a time. On the first request GetAll binds
 * every format, and a "gEdit" row command copies that row's ID, code and name into the form.
 * btn_save_Click sends them to SP_DML_SYS_IBY_FORMATS_B, as an insert when hid_format is empty and
 * an update otherwise, then rebinds the grid. hid_format carries the current format ID between
 * postbacks and is replaced by the ID the procedure returns.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class Format : System.Web.UI.Page
    {
        /// <summary>
        /// Each method reuses and replaces these three fields; as page fields they last only for
        /// one request.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Either missing key redirects to login. The single-argument Redirect ends the
            // response, and both keys feed the audit parameters in DML.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                GetAll();
            }

        }


        /// <summary>
        /// Binds the formats to grd only when rows come back; with no rows the grid keeps what it
        /// showed before.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParam = new SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@FORMAT_ID", "%", DbType.String.ToString(), "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_IBY_FORMATS_B", spParam);

            if (ds.Tables[0].Rows.Count > 0)
            {

                grd.DataSource = ds;
                grd.DataBind();
             

            }
        }

        /// <summary>
        /// Builds the 29 parameters from hid_format, txt_code and txt_name, with audit IDs from
        /// Session and every other column sent empty.
        /// </summary>
        private void DML(string dml_type)
        {
            obj_db = new Database();
            spParam = new SqlParameter[29];
            spParam[0] = obj_db.dbParameter("@FORMAT_ID", hid_format.Value, DbType.Int32.ToString(), "In");
            spParam[1] = obj_db.dbParameter("@FORMAT_CODE", txt_code.Text, DbType.String.ToString(), "In");
            // The text of txt_name is sent as FORMAT_TYPE_CODE.
            spParam[2] = obj_db.dbParameter("@FORMAT_TYPE_CODE", txt_name.Text, DbType.String.ToString(), "In");
            spParam[3] = obj_db.dbParameter("@FORMAT_TEMPLATE_CODE", "", DbType.String.ToString(), "In");
            spParam[4] = obj_db.dbParameter("@EXTRACT_ID", System.DBNull.Value.ToString(), DbType.Int32.ToString(), "In");          
            spParam[5] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), DbType.Int32.ToString(), "In");
            spParam[6] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), DbType.Int32.ToString(), "In");
            spParam[7] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), DbType.Int32.ToString(), "In");
            spParam[8] = obj_db.dbParameter("@OBJECT_VERSION_NUMBER", System.DBNull.Value.ToString(), DbType.Int32.ToString(), "In");
            spParam[9] = obj_db.dbParameter("@REFERENCE_FORMAT_CODE", "", DbType.String.ToString(), "In");
            spParam[10] = obj_db.dbParameter("@ATTRIBUTE_CATEGORY", "", DbType.String.ToString(), "In");
            spParam[11] = obj_db.dbParameter("@ATTRIBUTE1", "", DbType.String.ToString(), "In");
            spParam[12] = obj_db.dbParameter("@ATTRIBUTE2", "", DbType.String.ToString(), "In");
            spParam[13] = obj_db.dbParameter("@ATTRIBUTE3", "", DbType.String.ToString(), "In");
            spParam[14] = obj_db.dbParameter("@ATTRIBUTE4", "", DbType.String.ToString(), "In");
            spParam[15] = obj_db.dbParameter("@ATTRIBUTE5", "", DbType.String.ToString(), "In");
            spParam[16] = obj_db.dbParameter("@ATTRIBUTE6", "", DbType.String.ToString(), "In");
            spParam[17] = obj_db.dbParameter("@ATTRIBUTE7", "", DbType.String.ToString(), "In");
            spParam[18] = obj_db.dbParameter("@ATTRIBUTE8", "", DbType.String.ToString(), "In");
            spParam[19] = obj_db.dbParameter("@ATTRIBUTE9", "", DbType.String.ToString(), "In");
            spParam[20] = obj_db.dbParameter("@ATTRIBUTE10", "", DbType.String.ToString(), "In");
            spParam[21] = obj_db.dbParameter("@ATTRIBUTE11", "", DbType.String.ToString(), "In");
            spParam[22] = obj_db.dbParameter("@ATTRIBUTE12", "", DbType.String.ToString(), "In");
            spParam[23] = obj_db.dbParameter("@ATTRIBUTE13", "", DbType.String.ToString(), "In");
            spParam[24] = obj_db.dbParameter("@ATTRIBUTE14", "", DbType.String.ToString(), "In");
            spParam[25] = obj_db.dbParameter("@ATTRIBUTE15", "", DbType.String.ToString(), "In");
            spParam[26] = obj_db.dbParameter("@SEEDED_FLAG", "", DbType.String.ToString(), "In");
            spParam[27] = obj_db.dbParameter("@P_OUT", System.DBNull.Value.ToString(), DbType.Int32.ToString(), "Out");
            spParam[28] = obj_db.dbParameter("@DML", dml_type, DbType.String.ToString(), "In");
           
            // 27 is the position of @P_OUT in spParam. The returned value becomes hid_format, so
            // saving the same entry again is an update.
            hid_format.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_IBY_FORMATS_B", spParam, 27);
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hid_format means no format has been picked or saved yet, so the form is
            // inserted as a new row.
            if (hid_format.Value == "")
            {
                DML("I");
                GetAll();
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;

            }
            else if (hid_format.Value != "")
            {
                DML("U");
                GetAll();
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
        }
        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The LinkButton's NamingContainer is its grid row, which gives access to the row's
            // cells.
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "gEdit")
            {
                // Bound cells hold HTML-encoded text, and an empty cell renders as "&nbsp;".
                // Stripping that before HtmlDecode turns an empty cell into "", while "A&amp;B"
                // decodes to "A&B". The ID must be in column 0, the code in 1 and the name in 2.
                hid_format.Value = Server.HtmlDecode(row.Cells[0].Text.Replace("&nbsp;", ""));
                txt_code.Text = Server.HtmlDecode(row.Cells[1].Text.Replace("&nbsp;", ""));
                txt_name.Text = Server.HtmlDecode(row.Cells[2].Text.Replace("&nbsp;", ""));
            }

        }
    }
}
