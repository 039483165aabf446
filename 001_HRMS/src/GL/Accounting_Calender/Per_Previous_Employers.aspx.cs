/*
 * Lets a user create or edit one previous-employer record for a person and manage the previous
 * jobs listed under it. On first load it fills the country, type and subtype lists, then, if an
 * encrypted id arrives in the query string, decrypts it into a hidden field and loads that record
 * and its job grid. The hidden field is the state the methods share: while it is empty a save
 * inserts, otherwise a save updates, and after an insert it holds the id handed back by the stored
 * procedure. Saving first turns the two dates into year, month and day counts, then writes every
 * field in one procedure call.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.GL.Accounting_Calender
{
    public partial class Per_Previous_Employers : System.Web.UI.Page
    {
        #region Global Declaration

        /// <summary>
        /// Page-level fields reused by every method; each method creates its own Database and
        /// parameter array, so no call depends on values left here by another.
        /// </summary>
        Database db_obj;
        System.Data.SqlClient.SqlParameter[] spParam;
        System.Data.DataSet ds;
        /// <summary>
        /// Server date, used only to prefill the start date on the first visit.
        /// </summary>
        DateTime dt;

        #endregion

        #region Pageload

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are needed later, because dml sends u_id and s_id as the audit
            // parameters.
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                Response.Redirect("/Login1.aspx");
            }

            // This runs on every request, postbacks included, and ParseExact throws unless
            // Global.GetSysDate returns exactly yyyy-MM-dd.
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

            if (!IsPostBack)
            {
                // Day-first, the order the date boxes hold between requests; btn_save_Click
                // restores this order after each save.
                txt_strt_date.Text = dt.ToString("dd-MM-yyyy");

                // The lists must be filled before getall runs, so that its SelectedValue
                // assignments find matching items.
                bind_type();
                sub_type();
                get_all_country();
                try
                {
                    #region Editmode

                    if (Request.QueryString["id"] != null)
                    {
                        // Kept in a hidden field so the id survives postbacks and decides whether
                        // btn_save_Click inserts or updates.
                        hid_Previous_employer_id.Value = Global.Decrypt(Request.QueryString["id"]);

                        getall();

                    }

                    #endregion

                    #region cancel

                    // p_id and bg_id are copied exactly as received, still encrypted, so the index
                    // page can decrypt them itself.
                    string url1 = "Per_previous_employer_Index.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"];

                    // JavaScriptStringEncode escapes the URL so it can sit inside the
                    // single-quoted script string.
                    btn_cancel.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(url1) + "'");

                    #endregion
                }
                catch (Exception ex)
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = ex.Message;
                }
                string url;

                // These links are set up outside the try, so they work even when loading the
                // record failed.
                url = "PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"];

                ppl.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "'");

                ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");

            }

        }

        #endregion

        #region Methods

        /// <summary>
        /// The country name is both value and text, so the stored EMPLOYER_COUNTRY must match a
        /// name exactly. Unlike the type lists, the placeholder here has an empty value, and it is
        /// added only when the table has rows.
        /// </summary>
        private void get_all_country()
        {
            db_obj = new Database();
            ds = new System.Data.DataSet();

            ds = db_obj.Local_GetDataSet("select COUNTRY_NAME AS id, COUNTRY_NAME as [desc] from SLC_COUNTRY");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_cntry.DataTextField = "desc";
                ddl_cntry.DataValueField = "id";
                ddl_cntry.DataSource = ds.Tables[0];
                ddl_cntry.DataBind();

                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem("--- Select ---", "");
                ddl_cntry.Items.Insert(0, li);
            }
        }

        /// <summary>
        /// Looks up one record by the hidden-field id and the decrypted person id, fills the
        /// controls from the first row only, then loads the jobs grid. When no row comes back the
        /// controls keep their defaults and the grid is not bound. Any exception, including a
        /// SelectedValue with no matching list item, ends up in the error panel.
        /// </summary>
        private void getall()
        {
            try
            {
                db_obj = new Database();
                ds = new System.Data.DataSet();

                spParam = new System.Data.SqlClient.SqlParameter[2];
                spParam[0] = db_obj.dbParameter("@P_PREVIOUS_EMPLOYER_ID", hid_Previous_employer_id.Value, "String", "In");
                spParam[1] = db_obj.dbParameter("@PERSON_ID", Global.Decrypt(Request.QueryString["p_id"]).ToString(), "String", "In");

                ds = db_obj.Local_GetDataSetSP("SP_GET_PER_PREVIOUS_EMPLOYEER", spParam);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_employer_name.Text = ds.Tables[0].Rows[0]["EMPLOYER_NAME"].ToString();
                    txt_address.Text = ds.Tables[0].Rows[0]["EMPLOYER_ADDRESS"].ToString();
                    ddl_cntry.SelectedValue = ds.Tables[0].Rows[0]["EMPLOYER_COUNTRY"].ToString();
                    ddl_type.SelectedValue = ds.Tables[0].Rows[0]["EMPLOYER_TYPE"].ToString();
                    ddl_subtype.SelectedValue = ds.Tables[0].Rows[0]["EMPLOYER_SUBTYPE"].ToString();
                    txt_description.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    // START_DATE is shown as the procedure returns it, without the day-first
                    // conversion used elsewhere.
                    txt_strt_date.Text = ds.Tables[0].Rows[0]["START_DATE"].ToString();
                    txt_end_date.Text = ds.Tables[0].Rows[0]["END_DATE"].ToString();
                    txt_year.Text = ds.Tables[0].Rows[0]["PERIOD_YEARS"].ToString();
                    txt_month.Text = ds.Tables[0].Rows[0]["PERIOD_MONTHS"].ToString();
                    txt_days.Text = ds.Tables[0].Rows[0]["PERIOD_DAYS"].ToString();
                    // Only "Y" checks the box; any other value, null included, leaves it
                    // unchecked.
                    chkbox_assignment.Checked = (ds.Tables[0].Rows[0]["ALL_ASSIGNMENTS"].ToString() == "Y" ? true : false);

                    getall_dtl();

                }

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }


        }

        /// <summary>
        /// Fills the employer type list from the shared lookup procedure using the PRE_EMPR_TYPE
        /// key, with a "0" placeholder.
        /// </summary>
        private void bind_type()
        {
            db_obj = new Database();

            spParam = new System.Data.SqlClient.SqlParameter[1];
            spParam[0] = db_obj.dbParameter("@LOOKUP_TYPE", "PRE_EMPR_TYPE", "String", "In");

            ds = db_obj.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataValueField = "id";
                ddl_type.DataTextField = "desc";
                ddl_type.DataSource = ds.Tables[0];
                ddl_type.DataBind();

                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem("---- Select ----", "0");
                ddl_type.Items.Insert(0, li);

            }

        }

        /// <summary>
        /// Same as bind_type, but for subtypes via the PRE_EMPR_STYPE key.
        /// </summary>
        private void sub_type()
        {
            db_obj = new Database();

            spParam = new System.Data.SqlClient.SqlParameter[1];
            spParam[0] = db_obj.dbParameter("@LOOKUP_TYPE", "PRE_EMPR_STYPE", "String", "In");

            ds = db_obj.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_subtype.DataValueField = "id";
                ddl_subtype.DataTextField = "desc";
                ddl_subtype.DataSource = ds.Tables[0];
                ddl_subtype.DataBind();

                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem("---- Select ----", "0");
                ddl_subtype.Items.Insert(0, li);

            }

        }

        /// <summary>
        /// Loads the jobs recorded under the employer in the hidden field and binds them to the
        /// grid only when at least one row comes back.
        /// </summary>
        private void getall_dtl()
        {
            try
            {
                db_obj = new Database();

                spParam = new System.Data.SqlClient.SqlParameter[2];
                ds = new System.Data.DataSet();

                // "%" is passed in place of a single job id; only the employer id narrows the
                // query.
                spParam[0] = db_obj.dbParameter("@P_PREVIOUS_JOB_ID", "%", "String", "In");
                spParam[1] = db_obj.dbParameter("@P_PREVIOUS_EMPLOYER", hid_Previous_employer_id.Value, "String", "In");

                ds = db_obj.Local_GetDataSetSP("SP_GET_PER_PRIVIOUS_JOB", spParam);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds.Tables[0];
                    GridView1.DataBind();

                }

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        /// <summary>
        /// Writes the whole record in one procedure call, where dml_type is "I" for insert or "U"
        /// for update. Every value goes in as a string tagged with its type name, and the date
        /// boxes must already hold year-first text, which set_date_diff provides. The same session
        /// user is sent as both creator and last updater.
        /// </summary>
        private void dml(string dml_type)
        {
            try
            {
                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[23];

                spParam[0] = db_obj.dbParameter("@P_PREVIOUS_EMPLOYER_ID", hid_Previous_employer_id.Value, "Int32", "In");
                // bg_id and p_id must both be present and decryptable, or the call fails before
                // reaching the database.
                spParam[1] = db_obj.dbParameter("@P_BUSINESS_GROUP_ID", Global.Decrypt(Request.QueryString["bg_id"]), "Int32", "In");
                spParam[2] = db_obj.dbParameter("@P_PERSON_ID", Global.Decrypt(Request.QueryString["p_id"]), "Int32", "In");
                spParam[3] = db_obj.dbParameter("@P_PARTY_ID", "0", "Int32", "In");
                spParam[4] = db_obj.dbParameter("@P_START_DATE", txt_strt_date.Text, "DateTime", "In");
                spParam[5] = db_obj.dbParameter("@P_END_DATE", txt_end_date.Text, "DateTime", "In");
                spParam[6] = db_obj.dbParameter("@P_PERIOD_YEARS", txt_year.Text, "Int32", "In");
                spParam[7] = db_obj.dbParameter("@P_PERIOD_DAYS", txt_days.Text, "Int32", "In");
                spParam[8] = db_obj.dbParameter("@P_EMPLOYER_NAME", txt_employer_name.Text, "String", "In");
                spParam[9] = db_obj.dbParameter("@P_EMPLOYER_COUNTRY", ddl_cntry.SelectedValue, "String", "In");
                spParam[10] = db_obj.dbParameter("@P_EMPLOYER_ADDRESS", txt_address.Text, "String", "In");
                spParam[11] = db_obj.dbParameter("@P_EMPLOYER_TYPE", ddl_type.SelectedValue, "String", "In");
                spParam[12] = db_obj.dbParameter("@P_EMPLOYER_SUBTYPE", ddl_subtype.SelectedValue, "String", "In");
                spParam[13] = db_obj.dbParameter("@P_DESCRIPTION", txt_description.Text, "String", "In");
                spParam[14] = db_obj.dbParameter("@P_PEM_ATTRIBUTE_CATEGORY", "", "String", "In");
                spParam[15] = db_obj.dbParameter("@P_OBJECT_VERSION_NUMBER", "0", "Int32", "In");
                spParam[16] = db_obj.dbParameter("@P_LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[17] = db_obj.dbParameter("@P_LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParam[18] = db_obj.dbParameter("@P_CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParam[19] = db_obj.dbParameter("@P_ALL_ASSIGNMENTS", (chkbox_assignment.Checked ? "Y" : "N"), "String", "In");
                spParam[20] = db_obj.dbParameter("@P_PERIOD_MONTHS", txt_month.Text, "Int32", "In");
                spParam[21] = db_obj.dbParameter("@P_NEWID", "0", "Int32", "Out");
                spParam[22] = db_obj.dbParameter("@P_DML", dml_type, "String", "In");


                // The returned value replaces the hidden-field id, so after a first insert the
                // page holds the new id and the next save takes the update branch.
                hid_Previous_employer_id.Value = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PER_PREVIOUS_EMPLOYERS", spParam, 21); //21 indicates NEW ID


            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                // Rethrown so btn_save_Click skips its success message and runs its own catch,
                // which turns the date boxes back to day-first order.
                throw;
            }


        }

        #endregion

        #region Button

        /// <summary>
        /// The order matters: set_date_diff converts the date boxes to year-first and fills the
        /// period boxes, dml sends those values, and then both dates are turned back to day-first.
        /// The failure path converts them back too, so the user sees the order they typed.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                if (hid_Previous_employer_id.Value == "")
                {
                    set_date_diff();
                    dml("I");
                    divmessage.Visible = true;

                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_Previous_employer_id.Value != "")
                {
                    set_date_diff();
                    dml("U");
                    divmessage.Visible = true;

                    lbl_msg.Text = Global.update_msg;
                }
                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);

                txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
                txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
                txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
            }
        }

        #endregion
        /// <summary>
        /// Opens the job editor for this employer, re-encrypting the id from the hidden field and
        /// forwarding p_id and bg_id unchanged.
        /// </summary>
        protected void btn_addnew_dtl_Click(object sender, EventArgs e)
        {

            try
            {
                Response.Redirect("Per_previous_jobs.aspx?p_id=" + Request.QueryString["p_id"] + "&id=" + Global.Encrypt(hid_Previous_employer_id.Value) + "&bg_id=" + Request.QueryString["bg_id"]);

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Grid commands must come from LinkButtons, and the row's first cell must hold the job id.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;

                if (e.CommandName == "gEdit")
                {
                    String g_id = gvr.Cells[0].Text.ToString();

                    // id is forwarded as received, already encrypted; only the job id is encrypted
                    // here.
                    Response.Redirect("Per_previous_jobs.aspx?d_id=" + Global.Encrypt(g_id) + "&id=" + Request.QueryString["id"] + "&bg_id=" + Request.QueryString["bg_id"] + "&p_id=" + Request.QueryString["p_id"]);


                }
                else if (e.CommandName == "gDelete")
                {
                    // Deletion goes through the jobs write procedure with "D". Only the job id
                    // carries meaning; the other parameters are filled with zeros or empty strings
                    // to match its signature. The grid is reloaded afterwards.
                    db_obj = new Database();
                    spParam = new System.Data.SqlClient.SqlParameter[22];
                    String g_id = gvr.Cells[0].Text.ToString();

                    spParam[0] = db_obj.dbParameter("@P_PREVIOUS_JOB_ID", g_id, "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@P_PREVIOUS_EMPLOYER_ID", "0", "Int32", "In");
                    spParam[2] = db_obj.dbParameter("@P_START_DATE", "", "DateTime", "In");
                    spParam[3] = db_obj.dbParameter("@P_END_DATE", "", "DateTime", "In");
                    spParam[4] = db_obj.dbParameter("@P_PERIOD_YEARS", "0", "Int32", "In");
                    spParam[5] = db_obj.dbParameter("@P_PERIOD_DAYS", "0", "Int32", "In");
                    spParam[6] = db_obj.dbParameter("@P_PERIOD_MONTHS", "0", "Int32", "In");
                    spParam[7] = db_obj.dbParameter("@P_JOB_NAME", "", "String", "In");
                    spParam[8] = db_obj.dbParameter("@P_EMPLOYMENT_CATEGORY", "", "String", "In");
                    spParam[9] = db_obj.dbParameter("@P_DESCRIPTION", "", "String", "In");
                    spParam[10] = db_obj.dbParameter("@P_ALL_ASSIGNMENTS", "", "String", "In");
                    spParam[11] = db_obj.dbParameter("@P_OBJECT_VERSION_NUMBER", "0", "Int32", "In");
                    spParam[12] = db_obj.dbParameter("@P_LAST_UPDATED_BY", "0", "Int32", "In");
                    spParam[13] = db_obj.dbParameter("@P_LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    spParam[14] = db_obj.dbParameter("@P_CREATED_BY", "0", "Int32", "In");
                    spParam[15] = db_obj.dbParameter("@P_ATTRIBUTE1", "", "String", "In");
                    spParam[16] = db_obj.dbParameter("@P_ATTRIBUTE2", "", "String", "In");
                    spParam[17] = db_obj.dbParameter("@P_ATTRIBUTE3", "", "String", "In");
                    spParam[18] = db_obj.dbParameter("@P_ATTRIBUTE4", "", "String", "In");
                    spParam[19] = db_obj.dbParameter("@P_ATTRIBUTE5", "", "String", "In");
                    spParam[20] = db_obj.dbParameter("@P_NEWID", "0", "Int32", "Out");
                    spParam[21] = db_obj.dbParameter("@P_DML", "D", "String", "In");

                    g_id = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PER_PREVIOUS_JOBS", spParam, 0);

                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;

                    getall_dtl();

                }
            }

            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }

        /// <summary>
        /// Expects both date boxes in day-first order and rewrites them in place as year-first,
        /// then fills the period boxes with the years, months and days from SP_GET_AGE. Errors are
        /// shown but not rethrown, so btn_save_Click still goes on to dml with whatever the boxes
        /// hold.
        /// </summary>
        private void set_date_diff()
        {

            try
            {


                txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);

                txt_end_date.Text = Global.DMYtoYMD(txt_end_date.Text);

                ds = new System.Data.DataSet();
                db_obj = new Database();
                spParam = new System.Data.SqlClient.SqlParameter[2];

                spParam[0] = db_obj.dbParameter("@startDate", txt_strt_date.Text, "DateTime", "In");
                spParam[1] = db_obj.dbParameter("@end_date", txt_end_date.Text, "DateTime", "In");


                ds = db_obj.Local_GetDataSetSP("SP_GET_AGE", spParam);


                // Reads the first row only; if the procedure returns no row, the exception is
                // caught below.
                txt_year.Text = ds.Tables[0].Rows[0]["years"].ToString();

                txt_month.Text = ds.Tables[0].Rows[0]["months"].ToString();

                txt_days.Text = ds.Tables[0].Rows[0]["days"].ToString();


            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }


    }
}
