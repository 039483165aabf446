/*
 * Edits one calculation eligibility detail of an element link, whose id arrives encrypted in the
 * query string. get_all loads the stored row into the form and disables the calculation element
 * type list. btnSave_Click later reads that Enabled flag to choose between insert and update, so
 * the list's state carries the page mode across postbacks. DML sends the form to the stored
 * procedure after turning the dates into year-month-day form. btnSave_Click then turns them back
 * into day-month-year form so the text boxes show the user's format again. Each step catches its
 * own errors and shows them in the error panel.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class HR_CALC_ELIGIBIILTY_DTL : System.Web.UI.Page
    {


        /// <summary>
        /// Every method assigns a fresh Database to this field before using it.
        /// </summary>
        Database obj_db = new Database();

        SqlParameter[] spParams;
        DataSet ds;
        string PageName = "HR_CALC_ELIGIBIILTY_DTL.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }

                if (!IsPostBack)
                {
                    string abc = "Index.aspx";
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + abc + "'");

                    // Without an id nothing is loaded, so the list stays enabled and a save
                    // inserts.
                    if (Request.QueryString["id"] != null)
                    {
                        // The decrypted link id is kept in a hidden field so that DML and get_all
                        // can still read it on postbacks.
                        hid_ELEMENT_LINK_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }



                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The error panel is hidden first so that only DML's catch can show it. The next
                // lines then tell success from failure by its visibility.
                diverrorMessage.Visible = false;
                if (ddl_CALC_ELEMENT_TYPE_ID.Enabled == true)
                {
                    DML("I");
                    // DML catches its own exceptions and shows the error panel, so this makes the
                    // success panel visible only when the error panel stayed hidden.
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.save_msg;
                }
                else if (ddl_CALC_ELEMENT_TYPE_ID.Enabled == false)
                {
                    DML("U");
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.update_msg;
                }

                // DML rewrote both text boxes into year-month-day form. Converting back here
                // restores day-month-year form, so this step must come after DML.
                txt_EFFECTIVE_START_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.YMDtoDMY(txt_EFFECTIVE_END_DATE.Text);

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void DML(string DML_Type)
        {
            try
            {
                // The dates are converted in place in the text boxes, which is why btnSave_Click
                // converts them back after this call.
                txt_EFFECTIVE_START_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_START_DATE.Text);
                txt_EFFECTIVE_END_DATE.Text = Global.DMYtoYMD(txt_EFFECTIVE_END_DATE.Text);
                obj_db = new Database();
                spParams = new SqlParameter[11];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@BUSINESS_GROUP_ID", hid_BUSINESS_GROUP_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@ELEMENT_LINK_ID", hid_ELEMENT_LINK_ID.Value.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@ELEMENT_TYPE_ID", hid_ELEMENT_TYPE_ID.Value.ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@CALC_ELEMENT_TYPE_ID", ddl_CALC_ELEMENT_TYPE_ID.SelectedValue.ToString(), "Int32", "In");
                // The calculation value is sent as Double, so a value with a fractional part keeps it.
                spParams[4] = obj_db.dbParameter("@CALCULATION_VALUE", txt_CALCULATION_VALUE.Text, "Double", "In");
                spParams[5] = obj_db.dbParameter("@EFFECTIVE_START_DATE", txt_EFFECTIVE_START_DATE.Text, "DateTime", "In");
                spParams[6] = obj_db.dbParameter("@EFFECTIVE_END_DATE", txt_EFFECTIVE_END_DATE.Text, "DateTime", "In");

                // The audit fields take the session user as both updater and creator and the
                // session id as the login, whatever DML type is sent.
                spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");

                // The DML type is "I" or "U", as btnSave_Click chose from the list's Enabled
                // state.
                spParams[10] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");

                obj_db.ExecuteSP_NoReturnVal("Sp_DML_HR_CALC_ELIGIBIILTY_DTL", spParams);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }

        }

        /// <summary>
        /// Uses the first row of SP_GETALL_HR_CALC_ELIGIBIILTY_DTL for the element link of the
        /// query string id.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@ELEMENT_LINK_ID", hid_ELEMENT_LINK_ID.Value, "String", "In");
                String proc = "SP_GETALL_HR_CALC_ELIGIBIILTY_DTL";
                ds = obj_db.Local_GetDataSetSP(proc, spParams);

                // When no row comes back, the form stays empty and the list enabled, so the next
                // save becomes an insert.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The stored type id is added as its own list item, used as both text and
                    // value, so that setting SelectedValue on the next line finds it.
                    ddl_CALC_ELEMENT_TYPE_ID.Items.Add(ds.Tables[0].Rows[0]["CALC_ELEMENT_TYPE_ID"].ToString());
                    ddl_CALC_ELEMENT_TYPE_ID.SelectedValue = ds.Tables[0].Rows[0]["CALC_ELEMENT_TYPE_ID"].ToString();
                    // Disabling the list marks the page as editing an existing row: btnSave_Click
                    // sends "U" while the list stays disabled.
                    ddl_CALC_ELEMENT_TYPE_ID.Enabled = false;
                    txt_CALCULATION_VALUE.Text = ds.Tables[0].Rows[0]["CALCULATION_VALUE"].ToString();
                    txt_EFFECTIVE_START_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_START_DATE"].ToString();
                    txt_EFFECTIVE_END_DATE.Text = ds.Tables[0].Rows[0]["EFFECTIVE_END_DATE"].ToString();
                }




            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

    }
}
