/*
 * Adds or updates one accounting period that belongs to a period set. The set id arrives encrypted
 * as query value "id" and the period id, for an edit, as "d_id"; the decrypted period id is kept
 * in hid_period across postbacks. btn_save_Click chooses insert or update from whether hid_period
 * is empty, calls dml, and reads the shared dml_failed flag to decide whether to show the success
 * message. After each save, the value returned by the stored procedure replaces hid_period, so a
 * later save of the same form goes down the update path.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Globalization;

namespace HRMS.GL.Accounting_Calender
{
    public partial class GL_Periods : System.Web.UI.Page
    {
       
        Database obj_db;
        System.Data.SqlClient.SqlParameter[] spParam;
        DataSet ds;
        /// <summary>
        /// Today's date from Global.GetSysDate, used only to prefill the start date on first load.
        /// </summary>
        DateTime dt;
        /// <summary>
        /// Set by dml and read by btn_save_Click right after the call; dml swallows its own errors,
        /// so this flag is the only sign of failure the caller gets.
        /// </summary>
        bool dml_failed;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                if (!(IsPostBack))
                {
                    txt_from.Text = dt.ToString("dd-MM-yyyy");
                    // Bound before any period data is loaded so that the stored type value can be
                    // selected in the list.
                    get_type();

                    // With no "d_id" the form opens empty and hid_period stays empty, so the first
                    // save inserts.
                    if (Request.QueryString["d_id"] != null)
                    {
                        hid_period.Value = Global.Decrypt(Request.QueryString["d_id"]);
                        getdata_GL_periods();
                    }
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /*****************************User_User_Defined_Fun****************************/

        private void getdata_GL_periods()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParam = new System.Data.SqlClient.SqlParameter[2];
                // Both keys are needed: the set id decrypted from the "id" query value and the
                // period id held in hid_period.
                spParam[0] = obj_db.dbParameter("@period_set_id", Global.Decrypt(Request.QueryString["id"] as string), "String", "In");
                spParam[1] = obj_db.dbParameter("@period_id", hid_period.Value, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_GL_PERIODS", spParam);

               

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_type.SelectedValue = ds.Tables[0].Rows[0]["PERIOD_TYPE"].ToString();
                    txt_year.Text = ds.Tables[0].Rows[0]["PERIOD_YEAR"].ToString();
                    txt_period_name.Text = ds.Tables[0].Rows[0]["PERIOD_NAME"].ToString();
                    txt_qtr.Text = ds.Tables[0].Rows[0]["QUARTER_NUM"].ToString();
                    txt_period_num.Text = ds.Tables[0].Rows[0]["PERIOD_NUM"].ToString();
                    txt_from.Text = ds.Tables[0].Rows[0]["START_DATE"].ToString();
                    txt_to.Text = ds.Tables[0].Rows[0]["END_DATE"].ToString();
                    // The box is ticked only when the stored flag is exactly "Y", the same value
                    // dml writes.
                    chkbox_adjsmnt_period_flg.Checked = ds.Tables[0].Rows[0]["ADJUSTMENT_PERIOD_FLAG"].ToString() == "Y" ? true : false;
                    get_type();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

    private void dml(String dml_type)
        {
            // Reset on every call so a failure from an earlier save does not suppress the message
            // for this one.
            dml_failed = false;
            try
            {
                // Converts the date boxes in place to year-month-day; btn_save_Click turns them
                // back whether or not the call succeeds.
                txt_from.Text = Global.DMYtoYMD(txt_from.Text);
                txt_to.Text = Global.DMYtoYMD(txt_to.Text);

                obj_db = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[27];
                // The set id is decrypted from the query string on every save; if "id" is absent,
                // ToString throws and the catch marks the save as failed.
                spParam[0]  = obj_db.dbParameter("@PERIOD_SET_ID", Global.Decrypt(Request.QueryString["id"].ToString()), "Int32", "In");
                spParam[1]  = obj_db.dbParameter("@PERIOD_NAME",txt_period_name.Text, "String", "In");
                spParam[2]  = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[3]  = obj_db.dbParameter("@START_DATE", txt_from.Text, "DateTime", "In");
                spParam[4]  = obj_db.dbParameter("@END_DATE", txt_to.Text, "DateTime", "In");
                // The year and quarter start dates, the description and all attribute fields are
                // always sent empty from this form.
                spParam[5]  = obj_db.dbParameter("@YEAR_START_DATE", "", "DateTime", "In");
                spParam[6]  = obj_db.dbParameter("@QUARTER_START_DATE", "", "DateTime", "In");
                spParam[7]  = obj_db.dbParameter("@PERIOD_TYPE", ddl_type.SelectedValue, "Double", "In");
                spParam[8]  = obj_db.dbParameter("@PERIOD_YEAR", txt_year.Text, "Int32", "In");
                spParam[9]  = obj_db.dbParameter("@PERIOD_NUM", txt_period_num.Text, "Int32", "In");
                spParam[10] = obj_db.dbParameter("@QUARTER_NUM", txt_qtr.Text , "Int32", "In");
                spParam[11] = obj_db.dbParameter("@ADJUSTMENT_PERIOD_FLAG", chkbox_adjsmnt_period_flg.Checked ? "Y" : "N", "String", "In");
                spParam[12] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[13] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[14] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
                spParam[15] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
                spParam[16] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
                spParam[17] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
                spParam[18] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
                spParam[19] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
                spParam[20] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
                spParam[21] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
                spParam[22] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
                spParam[23] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
                spParam[24] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");               
                spParam[25] = obj_db.dbParameter("@POUT", "0", "Int32", "In");
                spParam[26] = obj_db.dbParameter("@PERIOD_ID", hid_period.Value, "Int32", "In");
                // The string the helper returns for parameter index 25 (@POUT) replaces
                // hid_period; a non-empty result means the next save from this page is an update.
                hid_period.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_PERIODS", spParam, 25);
            }
            catch (Exception ex)
            {
                // Errors are not rethrown: the flag and the error label are the only signal, and
                // the caller still restores the dates.
                dml_failed = true;
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }
         
        private void get_type()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();

                // Loads every period type; on rows the list gets a "----Select----" entry with
                // value "0" at the top, and on no rows it is left as it was.
                ds = obj_db.Local_GetDataSet("select PERIOD_TYPE_ID, PERIOD_TYPE  from GL_PERIOD_TYPES");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_type.DataValueField = "PERIOD_TYPE_ID";
                    ddl_type.DataTextField = "PERIOD_TYPE";
                    ddl_type.DataSource = ds.Tables[0];
                    ddl_type.DataBind();
                    ListItem li = new ListItem("----Select----", "0");
                    ddl_type.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        /****************************Control_Event_User_Defined_fun**********************/

        protected void btn_save_Click(object sender, EventArgs e)
        {

            try
            {
                // An empty hid_period means no period has been loaded or saved yet, so the row is
                // inserted; any value means update.
                if (hid_period.Value == "")
                {
                    dml("I");
                    if (!dml_failed)
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    // Runs whether or not dml failed, because dml always converted the date boxes
                    // first.
                    txt_from.Text = Global.YMDtoDMY(txt_from.Text);
                    txt_to.Text = Global.YMDtoDMY(txt_to.Text);
                }
                else if (hid_period.Value != "")
                {
                    dml("U");
                    if (!dml_failed)
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    txt_from.Text = Global.YMDtoDMY(txt_from.Text);
                    txt_to.Text = Global.YMDtoDMY(txt_to.Text);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }



        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns to the period set page, passing the set's encrypted id through
                // unchanged.
                Response.Redirect("GL_Periods_Set.aspx?id=" + Request.QueryString["id"]);
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;

            }
        }

        public void txt_Period_set_name_TextChanged(object sender, EventArgs e)
        {
        }
    }
}
