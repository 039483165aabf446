/*
 * Edits one detail row of a data group, linking the group to a business group and a location with
 * effective start and end dates. The page requires the parent group code in dg_id and redirects to
 * the group index without it. An optional id picks an existing detail to load. Both drop-downs are
 * filled before any record is loaded, so get_all can select the stored ids. On save, the date
 * boxes pass through Global.DMYtoYMD before the procedure call and through Global.YMDtoDMY
 * afterwards. The detail code the procedure returns is kept in hid_DGD_CODE, which switches later
 * saves from insert to update.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class DataGroupDtl : System.Web.UI.Page
    {
        /// <summary>
        /// Replaced by a new Database in each method before use, so no connection state carries
        /// across methods.
        /// </summary>
        Database obj_db = new Database();
        private string PageName = "DataGroupDtl.aspx";
        SqlParameter[] spParams;
        DataSet ds;
        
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
                    // Binding must come before get_all, because get_all assigns SelectedValue from
                    // the stored ids, and those ids must match items already in the lists.
                    bind_location();
                    bind_businessGroup();
                    // The encrypted dg_id is passed back unchanged, so DataGroup.aspx reopens the
                    // same group. JavaScriptStringEncode escapes it for the single-quoted literal
                    // in the handler.
                    string id_cancel = "DataGroup.aspx?id=" + Request.QueryString["dg_id"];
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(id_cancel) + "'");

                    // A detail cannot be saved without its parent group, so a request without
                    // dg_id leaves for the group index.
                    if (Request.QueryString["dg_id"] != null)
                    {
                        hid_dg_code.Value = Global.Decrypt(Request.QueryString["dg_id"].ToString());
                    }
                    else if (Request.QueryString["dg_id"] == null)
                    {
                        Response.Redirect("~/SYS/Data Group/Index.aspx");
                    }

                    // With an id the page edits that detail. Without one, hid_DGD_CODE stays empty
                    // and the first save inserts.
                    if (Request.QueryString["id"] != null)
                    {
                        hid_DGD_CODE.Value = Global.Decrypt(Request.QueryString["id"].ToString());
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
                // An empty hid_DGD_CODE selects insert. After DML stores the returned code, later
                // saves on this page update.
                if (string.IsNullOrEmpty(hid_DGD_CODE.Value))
                {
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_DGD_CODE.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }
                // DML rewrote both boxes in place with Global.DMYtoYMD; these calls reverse that,
                // so the user sees the entered form again.
                txt_EFF_START_DATE.Text = Global.YMDtoDMY(txt_EFF_START_DATE.Text);
                txt_EFF_END_DATE.Text = Global.YMDtoDMY(txt_EFF_END_DATE.Text);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // DML rethrows after it has already converted the boxes, so the reverse conversion
                // is repeated here; otherwise a failed save would leave the boxes converted.
                txt_EFF_START_DATE.Text = Global.YMDtoDMY(txt_EFF_START_DATE.Text);
                txt_EFF_END_DATE.Text = Global.YMDtoDMY(txt_EFF_END_DATE.Text);
            }
        }

        private void DML(string DML_Type)
        {
            try
            {
                // The conversion is done in place in the text boxes, so the converted strings are
                // what get sent as @EFF_START_DATE and @EFF_END_DATE. Every caller must convert
                // them back.
                txt_EFF_START_DATE.Text = Global.DMYtoYMD(txt_EFF_START_DATE.Text);
                txt_EFF_END_DATE.Text = Global.DMYtoYMD(txt_EFF_END_DATE.Text);
                obj_db = new Database();

                // Thirteen slots, with @DG_CODE in slot 12 although it is set second. The output
                // @POUT is slot 11, and that index is passed to ExecuteSP_GetReturnStringVal.
                spParams = new SqlParameter[13];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@DGD_CODE", hid_DGD_CODE.Value.ToString(), "String", "In");
                spParams[12] = obj_db.dbParameter("@DG_CODE", hid_dg_code.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", ddl_BUSINESS_GROUP_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@LOCATION_ID", ddl_LOCATION_ID.SelectedValue.ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@EFF_START_DATE", txt_EFF_START_DATE.Text, "DateTime", "In");
                spParams[4] = obj_db.dbParameter("@EFF_END_DATE", txt_EFF_END_DATE.Text, "DateTime", "In");
                spParams[5] = obj_db.dbParameter("@DATE_FROM", "", "DateTime", "In");
                spParams[6] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[11] = obj_db.dbParameter("@POUT", "0", "String", "Out");

                // The returned detail code is stored, so the next save on this page takes the
                // update branch.
                hid_DGD_CODE.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_SYS_DATAGROUP_DTL", spParams, 11);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Rethrows so btnSave_Click skips the success message and restores the date boxes
                // in its own catch.
                throw;
            }
        }

      

        private string get_rptr_field_value(string field)
        {
            try
            {
                string value = "";

                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        value = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return value;
                    }
                }

                return value;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();

                spParams = new SqlParameter[2];
                ds = new DataSet();

                // The detail code and the group code together pick the row to load, and only the
                // first returned row is used.
                spParams[0] = obj_db.dbParameter("@DGD_CODE", hid_DGD_CODE.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@DG_CODE", hid_dg_code.Value, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_DATAGROUP_DTL", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Each value must equal an item value loaded by bind_businessGroup or
                    // bind_location, which is why those run first in Page_Load.
                    ddl_BUSINESS_GROUP_ID.SelectedValue= ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                    ddl_LOCATION_ID.SelectedValue= ds.Tables[0].Rows[0]["LOCATION_ID"].ToString();

                    // The column values are written as their ToString text. They are not passed
                    // through Global.YMDtoDMY here.
                    txt_EFF_START_DATE.Text = ds.Tables[0].Rows[0]["EFF_START_DATE"].ToString();
                    txt_EFF_END_DATE.Text = ds.Tables[0].Rows[0]["EFF_END_DATE"].ToString();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void bind_location()
        {
            try
            {
                obj_db = new Database();

                // The id and desc column aliases are the names DataValueField and DataTextField
                // refer to below.
                string sql = "select location_id [id] , description [desc] from hr_locations";
                
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_LOCATION_ID.DataValueField = "id";
                    ddl_LOCATION_ID.DataTextField = "desc";
                    ddl_LOCATION_ID.DataSource = ds.Tables[0];
                    ddl_LOCATION_ID.DataBind();

                    // Inserted after DataBind so binding does not remove it. As item 0 with an
                    // empty value, it is selected by default.
                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_LOCATION_ID.Items.Insert(0, item);
                }
                else
                {
                    // With no locations, the list holds only this item, and its value is an empty
                    // string.
                    ListItem item = new ListItem("No Data Found.", "");
                    ddl_LOCATION_ID.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
        /// <summary>
        /// Same pattern as bind_location, for business groups: aliased id and desc columns, then a
        /// placeholder with an empty value at index 0.
        /// </summary>
        private void bind_businessGroup()
        {
            try
            {
                obj_db = new Database();

                string sql = "select business_group_id [id] , business_group_name [desc] from HR_BUSINESS_GROUP";
                
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_BUSINESS_GROUP_ID.DataValueField = "id";
                    ddl_BUSINESS_GROUP_ID.DataTextField = "desc";
                    ddl_BUSINESS_GROUP_ID.DataSource = ds.Tables[0];
                    ddl_BUSINESS_GROUP_ID.DataBind();

                    ListItem item = new ListItem("---- Select ----", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, item);
                }
                else
                {
                    ListItem item = new ListItem("No Data Found.", "");
                    ddl_BUSINESS_GROUP_ID.Items.Insert(0, item);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
    }
}
