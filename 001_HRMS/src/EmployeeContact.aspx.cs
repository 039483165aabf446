/*
 * Renders and saves one contact or relationship record for an employee on a Web Forms page. On
 * first load it checks the session and reads the contact id and employee name from the query
 * string. It then fills the four lookup dropdowns and, when an id is present, loads the stored
 * record into the controls. Save sends every field to one stored procedure as an insert or an
 * update, chosen by whether the hidden contact id is empty. The returned id is written back into
 * that hidden field. The page-level database object, parameter array and dataset are shared by all
 * methods and replaced on each call.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;

using System.Web.Security;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls.Expressions;
using System.Web.Configuration;
using System.Net.Mail;

namespace HRMS
{
    public partial class EmployeeContact : System.Web.UI.Page
    {
        /// <summary>
        /// Reassigned at the start of every data method, so no value carries over between calls or
        /// requests.
        /// </summary>
        Database Obj_db;
        SqlParameter[] SpPrams;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are needed, because DML later reads them for the audit parameters;
            // the one-argument Response.Redirect ends the request.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            // Runs only on the first GET, so on postback the dropdowns and text boxes keep the
            // user's edits through view state instead of being reloaded.
            if (!IsPostBack)
            {

                if (Request.QueryString["id"] != null)
                {
                    // The hidden field holds the contact id for the page's lifetime;
                    // btn_save_Click uses its emptiness to choose between insert and update.
                    hid_contact.Value = Global.Decrypt(Request.QueryString["id"] ?? "");
                }

                emp_name.Text = Global.Decrypt(Request.QueryString["emp"] ?? "");

                // The lists must be bound before GetAll, because SetSelected can only pick a value
                // that is already an item.
                bind_per_title();
                bind_Gender();
                bind_ContactType();
                bind_Relationship();

                if (Request.QueryString["id"] != null)
                {
                    GetAll();
                }
            }
        }
        /// <summary>
        /// Reads the contact whose id is in hid_contact and copies its columns into the controls;
        /// when no row comes back, the controls keep their defaults and placeholders.
        /// </summary>
        private void GetAll()
        {
            Obj_db = new Database();
            SpPrams = new SqlParameter[1];
            ds = new DataSet();

            SpPrams[0] = Obj_db.dbParameter("@CONTACT_RELATIONSHIP_ID", hid_contact.Value, "String", "In");
            ds = Obj_db.Local_GetDataSetSP("SP_GET_PER_CONTACT_RELATIONSHIPS", SpPrams);

            // Only the first row is used, even if the procedure returns more.
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_first_name.Text = ds.Tables[0].Rows[0]["FIRST_NAME"].ToString();
                SetSelected(ddl_title, ds.Tables[0].Rows[0]["TITLE"].ToString());
                txt_mid_name.Text = ds.Tables[0].Rows[0]["MIDDLE_NAMES"].ToString();
                txt_lst_name.Text = ds.Tables[0].Rows[0]["LAST_NAME"].ToString();
                // Dates are shown exactly as the column's ToString gives them; only the save path
                // converts between day-month-year and year-month-day.
                txt_dob.Text = ds.Tables[0].Rows[0]["DATE_OF_BIRTH"].ToString();
                txt_mob.Text = ds.Tables[0].Rows[0]["MOBILE_NO"].ToString();
                txt_age.Text = ds.Tables[0].Rows[0]["AGE"].ToString();
                SetSelected(ddl_gender, ds.Tables[0].Rows[0]["GENDER"].ToString());
                SetSelected(ddl_type, ds.Tables[0].Rows[0]["CONTACT_TYPE"].ToString());
                // The relationship list is matched on CONTACT_PERSON_ID, the same column DML
                // writes from ddl_rel, so a saved choice reloads into the same item.
                SetSelected(ddl_rel, ds.Tables[0].Rows[0]["CONTACT_PERSON_ID"].ToString());
                // Flags are stored as "Y"/"N". Any other value, including a null column, leaves
                // the box unchecked.
                chk_prim_cont.Checked = ds.Tables[0].Rows[0]["PRIMARY_CONTACT_FLAG"].ToString() == "Y" ? true : false;
                chk_pr.Checked = ds.Tables[0].Rows[0]["PERSONAL_FLAG"].ToString() == "Y" ? true : false;
                chk_benf.Checked = ds.Tables[0].Rows[0]["BENEFICIARY_FLAG"].ToString() == "Y" ? true : false;
                chk_dep.Checked = ds.Tables[0].Rows[0]["DEPENDENT_FLAG"].ToString() == "Y" ? true : false;
                txt_strt_date.Text = ds.Tables[0].Rows[0]["DATE_START"].ToString();
                txt_end_date.Text = ds.Tables[0].Rows[0]["DATE_END"].ToString();
            }
        }
        /// <summary>
        /// Selects the value only when it exists among the items; otherwise the current selection,
        /// normally the placeholder, stays as it is.
        /// </summary>
        private void SetSelected(DropDownList ddl, string value)
        {
            if (ddl.Items.FindByValue(value) != null)
            {
                ddl.SelectedValue = value;
            }
        }
        /// <summary>
        /// Fills the title list from the PER_TITLE lookup, binding the "id" column as value and
        /// "desc" as text. The pattern is shared by the three binders below.
        /// </summary>
        private void bind_per_title()
        {
            try
            {
                Obj_db = new Database();
                SpPrams = new SqlParameter[1];
                SpPrams[0] = Obj_db.dbParameter("@LOOKUP_TYPE", "PER_TITLE", "String", "In");
                ds = Obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", SpPrams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_title.DataValueField = "id";
                    ddl_title.DataTextField = "desc";
                    ddl_title.DataSource = ds.Tables[0];
                    ddl_title.DataBind();
                    // The placeholder is inserted after DataBind so binding doesn't clear it; its
                    // empty value means an untouched list posts an empty SelectedValue.
                    ListItem select = new ListItem("---- Select ----", "");
                    ddl_title.Items.Insert(0, select);
                }
                else
                {
                    // With no lookup rows, this is the list's only item, and it also has an empty
                    // value.
                    ListItem nt_found = new ListItem("No Data Found.", "");
                    ddl_title.Items.Insert(0, nt_found);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown on the page rather than thrown, so one failed lookup doesn't
                // stop the remaining lists from binding or the record from loading.
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message.ToString();
            }
        }
        /// <summary>
        /// Same as bind_per_title, using the GENDER lookup.
        /// </summary>
        private void bind_Gender()
        {
            try
            {
                Obj_db = new Database();
                SpPrams = new SqlParameter[1];
                SpPrams[0] = Obj_db.dbParameter("@LOOKUP_TYPE", "GENDER", "String", "In");
                ds = Obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", SpPrams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_gender.DataValueField = "id";
                    ddl_gender.DataTextField = "desc";
                    ddl_gender.DataSource = ds.Tables[0];
                    ddl_gender.DataBind();
                    ListItem select = new ListItem("---- Select ----", "");
                    ddl_gender.Items.Insert(0, select);
                }
                else
                {
                    ListItem nt_found = new ListItem("No Data Found.", "");
                    ddl_gender.Items.Insert(0, nt_found);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message.ToString();
            }
        }
        private void bind_Relationship()
        {
            try
            {
                Obj_db = new Database();
                SpPrams = new SqlParameter[1];
                SpPrams[0] = Obj_db.dbParameter("@LOOKUP_TYPE", "RELATIONSHIP", "String", "In");
                ds = Obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", SpPrams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_rel.DataValueField = "id";
                    ddl_rel.DataTextField = "desc";
                    ddl_rel.DataSource = ds.Tables[0];
                    ddl_rel.DataBind();
                    ListItem select = new ListItem("---- Select ----", "");
                    ddl_rel.Items.Insert(0, select);
                }
                else
                {
                    ListItem nt_found = new ListItem("No Data Found.", "");
                    ddl_rel.Items.Insert(0, nt_found);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message.ToString();
            }
        }
        /// <summary>
        /// Same as bind_per_title, using the CONTACT_TYPE lookup.
        /// </summary>
        private void bind_ContactType()
        {
            try
            {
                Obj_db = new Database();
                SpPrams = new SqlParameter[1];
                SpPrams[0] = Obj_db.dbParameter("@LOOKUP_TYPE", "CONTACT_TYPE", "String", "In");
                ds = Obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", SpPrams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_type.DataValueField = "id";
                    ddl_type.DataTextField = "desc";
                    ddl_type.DataSource = ds.Tables[0];
                    ddl_type.DataBind();
                    ListItem select = new ListItem("---- Select ----", "");
                    ddl_type.Items.Insert(0, select);
                }
                else
                {
                    ListItem nt_found = new ListItem("No Data Found.", "");
                    ddl_type.Items.Insert(0, nt_found);
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message.ToString();
            }
        }
        /// <summary>
        /// Sends the whole form to SP_DML_PER_CONTACT_RELATIONSHIPS with dml_type "I" or "U" and
        /// stores the id it returns. The three date boxes are rewritten in place to year-month-day
        /// first, so the caller must convert them back for display.
        /// </summary>
        private void DML(string dml_type)
        {
            txt_dob.Text = Global.DMYtoYMD(txt_dob.Text);
            txt_strt_date.Text = Global.DMYtoYMD(txt_strt_date.Text);
            txt_end_date.Text = Global.DMYtoYMD(txt_end_date.Text);

            Obj_db = new Database();
            // Every slot from 0 to 37 is assigned exactly once, though 28 to 32 are filled after
            // 33 to 37. Index 32 is the output parameter whose value is returned.
            SpPrams = new SqlParameter[38];
            // On an insert the hidden field is still empty at this point.
            SpPrams[0] = Obj_db.dbParameter("@CONTACT_RELATIONSHIP_ID", hid_contact.Value, "Int32", "In");
            // Business group and person ids come from the encrypted query string on every save,
            // not from view state.
            SpPrams[1] = Obj_db.dbParameter("@BUSINESS_GROUP_ID", Global.Decrypt(Request.QueryString["bg_id"] ?? ""), "Int32", "In");
            SpPrams[2] = Obj_db.dbParameter("@PERSON_ID", Global.Decrypt(Request.QueryString["p_id"] ?? ""), "Int32", "In");
            SpPrams[3] = Obj_db.dbParameter("@CONTACT_PERSON_ID", ddl_rel.SelectedValue, "Int32", "In");
            // Columns this form doesn't edit are sent with DBNull's string form, or as empty
            // strings for the text columns below.
            SpPrams[4] = Obj_db.dbParameter("@MIRROR_PERSON_ID", Convert.DBNull.ToString(), "Int32", "In");
            SpPrams[5] = Obj_db.dbParameter("@MIRROR_CONTACT_PERSON_ID", Convert.DBNull.ToString(), "Int32", "In");
            SpPrams[6] = Obj_db.dbParameter("@TITLE", ddl_title.SelectedValue, "String", "In");
            SpPrams[7] = Obj_db.dbParameter("@FIRST_NAME", txt_first_name.Text, "String", "In");
            SpPrams[8] = Obj_db.dbParameter("@MIDDLE_NAMES", txt_mid_name.Text, "String", "In");
            SpPrams[9] = Obj_db.dbParameter("@LAST_NAME", txt_lst_name.Text, "String", "In");
            SpPrams[10] = Obj_db.dbParameter("@CONTACT_TYPE", ddl_type.SelectedValue, "String", "In");
            SpPrams[11] = Obj_db.dbParameter("@CONTACT_TYPE_DESC", "", "String", "In");
            SpPrams[12] = Obj_db.dbParameter("@COMMENTS", "", "String", "In");
            SpPrams[13] = Obj_db.dbParameter("@DEPENDENT_FLAG", chk_dep.Checked ? "Y" : "N", "String", "In");
            SpPrams[14] = Obj_db.dbParameter("@BENEFICIARY_FLAG", chk_benf.Checked ? "Y" : "N", "String", "In");
            SpPrams[15] = Obj_db.dbParameter("@THIRD_PARTY_PAY_FLAG", "", "String", "In");
            SpPrams[16] = Obj_db.dbParameter("@BONDHOLDER_FLAG", "", "String", "In");
            SpPrams[17] = Obj_db.dbParameter("@PRIMARY_CONTACT_FLAG", chk_prim_cont.Checked ? "Y" : "N", "String", "In");
            SpPrams[18] = Obj_db.dbParameter("@DATE_START", txt_strt_date.Text, "DateTime", "In");
            SpPrams[19] = Obj_db.dbParameter("@DATE_END", txt_end_date.Text, "DateTime", "In");
            SpPrams[20] = Obj_db.dbParameter("@RLTD_PER_RSDS_W_DSGNTR_FLAG", chk_shared_resd.Checked ? "Y" : "N", "String", "In");
            SpPrams[21] = Obj_db.dbParameter("@PERSONAL_FLAG", chk_pr.Checked ? "Y" : "N", "String", "In");
            SpPrams[22] = Obj_db.dbParameter("@SEQUENCE_NUMBER", Convert.DBNull.ToString(), "Int32", "In");
            SpPrams[23] = Obj_db.dbParameter("@CONT_ATTRIBUTE1", "", "String", "In");
            SpPrams[24] = Obj_db.dbParameter("@CONT_ATTRIBUTE2", "", "String", "In");
            SpPrams[25] = Obj_db.dbParameter("@CONT_ATTRIBUTE3", "", "String", "In");
            SpPrams[26] = Obj_db.dbParameter("@CONT_ATTRIBUTE4", "", "String", "In");
            SpPrams[27] = Obj_db.dbParameter("@CONT_ATTRIBUTE5", "", "String", "In");
            SpPrams[33] = Obj_db.dbParameter("@MOBILE_NO", txt_mob.Text, "String", "In");
            SpPrams[34] = Obj_db.dbParameter("@PHONE_NO", "", "String", "In");
            SpPrams[35] = Obj_db.dbParameter("@GENDER", ddl_gender.SelectedValue, "String", "In");
            SpPrams[36] = Obj_db.dbParameter("@DATE_OF_BIRTH", txt_dob.Text, "DateTime", "In");
            SpPrams[37] = Obj_db.dbParameter("@AGE", txt_age.Text, "Int32", "In");
            // Audit columns come from the session; the user id fills both last-updated-by and
            // created-by.
            SpPrams[28] = Obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpPrams[29] = Obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            SpPrams[30] = Obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpPrams[31] = Obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            SpPrams[32] = Obj_db.dbParameter("@POUT", Convert.DBNull.ToString(), "Int32", "Out");
            // Keeping the returned id in hid_contact means that, when it comes back non-empty, a
            // second Save on the same page goes through the update branch.
            hid_contact.Value = Obj_db.ExecuteSP_GetReturnStringVal("SP_DML_PER_CONTACT_RELATIONSHIPS", SpPrams, 32);
        }
        /// <summary>
        /// Runs DML as an insert or an update, shows the matching message, then restores the date
        /// boxes to display format.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hidden id means a new record ("I"); any other value updates that record
            // ("U").
            if (hid_contact.Value == "")
            {
                DML("I");
                // These lines run only after DML returns; an exception from DML is not caught
                // here, so the success panel is not shown.
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_contact.Value != "")
            {
                DML("U");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
            // Runs after either branch to turn the year-month-day text left by DML back into
            // day-month-year for the user.
            txt_dob.Text = Global.YMDtoDMY(txt_dob.Text);
            txt_end_date.Text = Global.YMDtoDMY(txt_end_date.Text);
            txt_strt_date.Text = Global.YMDtoDMY(txt_strt_date.Text);
        }
        /// <summary>
        /// Returns to the contact list for the same employee.
        /// </summary>
        protected void btn_bck_Click(object sender, EventArgs e)
        {
            // The query values are passed on unchanged and still encrypted, so the list page gets
            // the same tokens this page received.
            Response.Redirect("contactIndex.aspx?&p_id=" + Request.QueryString["p_id"] + "&bg_id=" + Request.QueryString["bg_id"] + "&emp=" + Request.QueryString["emp"] + "");
        }
    }
}
