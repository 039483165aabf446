/*
 * Lists every previous employer of one person in a grid and offers edit, delete and add-new
 * actions. The person id arrives encrypted as p_id and is decrypted only for the query; p_id and
 * bg_id are passed on unchanged to the editor page, which decrypts them itself. Deleting a row
 * calls the employer write procedure in delete mode and then reloads the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.GL.Accounting_Calender
{
    public partial class Per_previous_employer_Index : System.Web.UI.Page
    {
        /// <summary>
        /// Page-level fields; each method replaces them before use.
        /// </summary>
        Database db_obj;
        System.Data.DataSet ds;
        System.Data.SqlClient.SqlParameter[] spParam;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without both session keys the user is sent to the login page before anything is
            // queried.
            if ((Session["s_id"] == null) || (Session["u_id"] == null))
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                try
                {
                    // The grid is loaded only on the first request; after a postback it comes back
                    // from view state unless a delete reloads it.
                    getall();

                }
                catch (Exception ex)
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = ex.Message;
                }

                string url;

                url = "PER_ALL_PEOPLE.aspx?id=" + Request.QueryString["p_id"];

                // JavaScriptStringEncode escapes the URL for the single-quoted script string.
                aback_to_person.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "'");

                ppl_index.Attributes.Add("onclick", "return document.location.href='Index.aspx'");

            }
        }


        #region Methods

        /// <summary>
        /// Passes "%" as the employer id so only the person id narrows the query. The grid is bound
        /// whenever a table comes back, even an empty one, so it empties once the last employer is
        /// deleted.
        /// </summary>
        private void getall()
        {
            try
            {
                db_obj = new Database();
                ds = new System.Data.DataSet();

                spParam = new System.Data.SqlClient.SqlParameter[2];
                spParam[0] = db_obj.Parameter("@P_PREVIOUS_EMPLOYER_ID", "%", "String", "In");
                spParam[1] = db_obj.Parameter("@PERSON_ID", Global.Decrypt(Request.QueryString["p_id"]).ToString(), "String", "In");

                ds = db_obj.Local_GetDataSetSP("SP_GET_PER_PREVIOUS_EMPLOYEER", spParam);

                if (ds.Tables.Count > 0)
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


        #endregion

        #region Button

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Commands must come from LinkButtons, and the row's first cell must hold the
                // employer id.
                GridViewRow gvr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;

                if (e.CommandName == "gEdit")
                {
                    String g_id = gvr.Cells[0].Text.ToString();

                    // The editor decrypts this id into its hidden field, so it opens in update
                    // mode.
                    Response.Redirect("Per_Previous_Employers.aspx?id=" + Global.Encrypt(g_id) + "&p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"]);


                }
                else if (e.CommandName == "gDelete")
                {
                    String g_id = gvr.Cells[0].Text.ToString();

                    db_obj = new Database();
                    // Only the employer id and the "D" flag carry meaning; the other parameters
                    // are filled with zeros or empty strings so the call matches the same
                    // 23-parameter signature the editor uses for inserts and updates.
                    spParam = new System.Data.SqlClient.SqlParameter[23];

                    spParam[0] = db_obj.dbParameter("@P_PREVIOUS_EMPLOYER_ID", g_id, "Int32", "In");
                    spParam[1] = db_obj.dbParameter("@P_BUSINESS_GROUP_ID", "0", "Int32", "In");
                    spParam[2] = db_obj.dbParameter("@P_PERSON_ID", "0", "Int32", "In");
                    spParam[3] = db_obj.dbParameter("@P_PARTY_ID", "0", "Int32", "In");
                    spParam[4] = db_obj.dbParameter("@P_START_DATE", "", "DateTime", "In");
                    spParam[5] = db_obj.dbParameter("@P_END_DATE", "", "DateTime", "In");
                    spParam[6] = db_obj.dbParameter("@P_PERIOD_YEARS", "0", "Int32", "In");
                    spParam[7] = db_obj.dbParameter("@P_PERIOD_DAYS", "", "Int32", "In");
                    spParam[8] = db_obj.dbParameter("@P_EMPLOYER_NAME", "", "String", "In");
                    spParam[9] = db_obj.dbParameter("@P_EMPLOYER_COUNTRY", "", "String", "In");
                    spParam[10] = db_obj.dbParameter("@P_EMPLOYER_ADDRESS", "", "String", "In");
                    spParam[11] = db_obj.dbParameter("@P_EMPLOYER_TYPE", "", "String", "In");
                    spParam[12] = db_obj.dbParameter("@P_EMPLOYER_SUBTYPE", "", "String", "In");
                    spParam[13] = db_obj.dbParameter("@P_DESCRIPTION", "", "String", "In");
                    spParam[14] = db_obj.dbParameter("@P_PEM_ATTRIBUTE_CATEGORY", "", "String", "In");
                    spParam[15] = db_obj.dbParameter("@P_OBJECT_VERSION_NUMBER", "0", "Int32", "In");
                    spParam[16] = db_obj.dbParameter("@P_LAST_UPDATED_BY", "0", "Int32", "In");
                    spParam[17] = db_obj.dbParameter("@P_LAST_UPDATE_LOGIN", "0", "Int32", "In");
                    spParam[18] = db_obj.dbParameter("@P_CREATED_BY", "0", "Int32", "In");
                    spParam[19] = db_obj.dbParameter("@P_ALL_ASSIGNMENTS", "0", "String", "In");
                    spParam[20] = db_obj.dbParameter("@P_PERIOD_MONTHS", "0", "Int32", "In");
                    spParam[21] = db_obj.dbParameter("@P_NEWID", "0", "Int32", "Out");
                    spParam[22] = db_obj.dbParameter("@P_DML", "D", "String", "In");


                    g_id = db_obj.ExecuteSP_GetReturnStringVal("SP_DML_PER_PREVIOUS_EMPLOYERS", spParam, 0);

                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;

                    // Rebinds the grid so the deleted row disappears.
                    getall();

                }
            }

            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }



        #endregion
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            try
            {
                // No id is passed, so the editor opens with an empty hidden field and its first
                // save inserts.
                Response.Redirect("Per_Previous_Employers.aspx?p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"]);

            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }


    }
}
