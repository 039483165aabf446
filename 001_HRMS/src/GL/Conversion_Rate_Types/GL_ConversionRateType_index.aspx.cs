/*
 * Lists every daily conversion rate type in a grid and handles the edit and delete actions from
 * it. Page_Load sends users without both session ids to the login page, fills the grid only on the
 * first request, and wires the save button to the entry form. RowCommand reads the type code from
 * the row's first cell. Edit passes that code encrypted in the query string. Delete calls the DML
 * procedure with type "D" and then rebinds through get_all so the removed row disappears. Failures
 * while loading or deleting are shown in the error panel instead of propagating.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace HRMS.GL.Conversion_Rate_Types
{
    public partial class GL_ConversionRateType_index : System.Web.UI.Page
    {
        Database db_obj;
        System.Data.DataSet ds = new System.Data.DataSet();
        System.Data.SqlClient.SqlParameter[] spParam;
        protected void Page_Load(object sender, EventArgs e)
        {


            // Both session keys must be set; if either is missing, the request goes to the login
            // page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                get_all();
            }

            // The handler is attached on every request, postbacks included, so the click is routed
            // to btn_save_Click when the event is raised later in the page cycle.
            btn_save.Click += new EventHandler(btn_save_Click);
        }


        void btn_save_Click(object sender, EventArgs e)
        {
            Response.Redirect("GL_ConversionRateTypes.aspx");
        }

        /// <summary>
        /// Binds what SP_GETDATA_GL_DAILY_CONVERSION_TYPES returns for the filter value "%". A
        /// DataSet bound to a GridView shows its first table. Any exception is caught and its
        /// message is shown, so the grid keeps whatever it displayed before.
        /// </summary>
        private void get_all()
        {
            try
            {
                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[1];

                ds = new System.Data.DataSet();
                spParam[0] = db_obj.dbParameter("@CONVERSION_TYPE", "%", "String", "In");

                ds = db_obj.Local_GetDataSetSP("SP_GETDATA_GL_DAILY_CONVERSION_TYPES", spParam);

                GridView1.DataSource = ds;
                GridView1.DataBind();


            }
            catch (Exception x)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = x.Message;
            }
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Both commands come from a LinkButton whose naming container is the grid row, so the
            // row's cells can be read directly. Any other control raising a command would fail
            // this cast.
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "edit")
            {
                // Cell 0 holds the conversion type code. It is encrypted with Global.Encrypt
                // before being sent as the id query value to GL_ConversionRateTypes.aspx.
                string id = row.Cells[0].Text;
                Response.Redirect("GL_ConversionRateTypes.aspx?id=" + Global.Encrypt(id));
            }

            if (e.CommandName == "idelete")
            {
                try
                {
                    db_obj = new Database();
                    string id = row.Cells[0].Text;
                    // For a delete, only the type code and @dml_type "D" carry data. The other
                    // inputs are empty strings, except @fem_timeframe, which is "0", and @p_out is
                    // the one output slot.
                    spParam = new System.Data.SqlClient.SqlParameter[29];
                    spParam[0] = db_obj.dbParameter("@CONVERSION_TYPE", id, "String", "In");
                    spParam[1] = db_obj.dbParameter("@USER_CONVERSION_TYPE", "", "String", "In");
                    spParam[2] = db_obj.dbParameter("@last_updated_by", "", "Int32", "In");
                    spParam[3] = db_obj.dbParameter("@created_by", "", "Int32", "In");
                    spParam[4] = db_obj.dbParameter("@last_update_login", "", "Int32", "In");
                    spParam[5] = db_obj.dbParameter("@description", "", "String", "In");
                    spParam[6] = db_obj.dbParameter("@attribute1", "", "String", "In");
                    spParam[7] = db_obj.dbParameter("@attribute2", "", "String", "In");
                    spParam[8] = db_obj.dbParameter("@attribute3", "", "String", "In");
                    spParam[9] = db_obj.dbParameter("@attribute4", "", "String", "In");
                    spParam[10] = db_obj.dbParameter("@attribute5", "", "String", "In");
                    spParam[11] = db_obj.dbParameter("@attribute6", "", "String", "In");
                    spParam[12] = db_obj.dbParameter("@attribute7", "", "String", "In");
                    spParam[13] = db_obj.dbParameter("@attribute8", "", "String", "In");
                    spParam[14] = db_obj.dbParameter("@attribute9", "", "String", "In");
                    spParam[15] = db_obj.dbParameter("@attribute10", "", "String", "In");
                    spParam[16] = db_obj.dbParameter("@attribute11", "", "String", "In");
                    spParam[17] = db_obj.dbParameter("@attribute12", "", "String", "In");
                    spParam[18] = db_obj.dbParameter("@attribute13", "", "String", "In");
                    spParam[19] = db_obj.dbParameter("@attribute14", "", "String", "In");
                    spParam[20] = db_obj.dbParameter("@attribute15", "", "String", "In");
                    spParam[21] = db_obj.dbParameter("@security_flag", "", "String", "In");
                    spParam[22] = db_obj.dbParameter("@fem_enabled_flag", "", "String", "In");
                    spParam[23] = db_obj.dbParameter("@fem_scenerio", "", "String", "In");
                    spParam[24] = db_obj.dbParameter("@fem_rate_type", "", "String", "In");
                    spParam[25] = db_obj.dbParameter("@fem_timeframe", "0", "Int32", "In");
                    spParam[26] = db_obj.dbParameter("@context", "", "String", "In");
                    spParam[27] = db_obj.dbParameter("@p_out", "0", "String", "Out");
                    spParam[28] = db_obj.dbParameter("@dml_type", "D", "String", "In");


                    // The string this call returns is not read; success is assumed unless an
                    // exception reaches the catch below.
                    db_obj.ExecuteSP_GetReturnStringVal("SP_GL_DAILY_CONVERSION_TYPES", spParam, 0);

                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    // Rebinding after the delete refreshes the list, while the success message set
                    // just before stays visible.
                    get_all();
                }
                catch (Exception x)
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = x.Message;
                }
            }
        }
    }
}
