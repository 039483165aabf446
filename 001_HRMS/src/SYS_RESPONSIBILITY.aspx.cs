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
using System.Data.Sql;
using System.Data.OleDb;

namespace HRMS
{
    public partial class SYS_RESPONSIBILITY : System.Web.UI.Page
    {
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        string PageName = "SYS_RESPONSIBILITY.aspx";
        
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
                    // The dropdowns must be bound first. get_all assigns SelectedValue, and a
                    // DropDownList throws when that value is not among its items.
                    bind_menu();
                    bind_datagroup();
                    String Script = "Index.aspx";
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + Script + "'");
                    // Without an id, hid_RESP_ID stays empty and the page starts as a new
                    // responsibility.
                    if (Request.QueryString["id"] != null)
                    {
                        hid_RESP_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }

        #region [PROCEDURES]

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                diverrorMessage.Visible = false;
                if (string.IsNullOrEmpty(hid_RESP_ID.Value))
                {
                    DML("I");
                    // DML catches its own errors and shows diverrorMessage, so the success panel
                    // is set to the opposite of that flag. The message text is set either way but
                    // stays hidden on failure.
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_RESP_ID.Value))
                {
                    DML("U");
                    divMessage.Visible = !diverrorMessage.Visible;
                    lblMessage.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }

        private void DML(String DML_Type)
        {
            try
            {
                obj_db = new Database();
                // Builds the 12 parameters of Sp_DML_SYS_RESPONSIBILITY. @DATE_FROM takes
                // Global.sysdate on every save, updates included, and @DATE_TO is sent empty.
                spParams = new SqlParameter[12];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@RESP_ID", hid_RESP_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@RESP_NAME", txt_RESP_NAME.Text, "String", "In");
                spParams[2] = obj_db.dbParameter("@DESCRIPTION", txt_DESCRIPTION.Text, "String", "In");
                spParams[3] = obj_db.dbParameter("@DATE_FROM", Global.sysdate, "DateTime", "In");
                spParams[4] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                spParams[5] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@MENUCODE", ddl_MENUCODE.SelectedValue.ToString(), "String", "In");
                spParams[9] = obj_db.dbParameter("@DG_CODE", ddl_DG_CODE.SelectedValue.ToString(), "String", "In");
                spParams[10] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                spParams[11] = obj_db.dbParameter("@POUT", "0", "int", "Out");
                // The value read back from @POUT, at index 11, replaces hid_RESP_ID. Once it is
                // non-empty, the next save takes the update branch for the same row.
                hid_RESP_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_SYS_RESPONSIBILITY", spParams, 11);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }

        #endregion

        #region [FUNCTIONS]

        /// <summary>
        /// Returns the text box value of the add_info row whose hidden field name matches field. It
        /// returns an empty string when no row matches, or null after an exception.
        /// </summary>
        String get_rptr_field_value(String field)
        {
            try
            {

                string str = "";
                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value.ToString() == field)
                    {
                        str = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return str;
                    }
                }
                return str;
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
                spParams = new SqlParameter[1];
                ds = new DataSet();
                // Reads the first row returned for hid_RESP_ID. With no row, the form keeps its
                // current values.
                spParams[0] = obj_db.dbParameter("@RESP_ID", hid_RESP_ID.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_RESPONSIBILITY", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_RESP_NAME.Text = ds.Tables[0].Rows[0]["RESP_NAME"].ToString();
                    txt_DESCRIPTION.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    // The stored codes are selected in the lists bound by bind_menu and
                    // bind_datagroup. A code missing from its list throws here, and the catch
                    // shows the message.
                    ddl_MENUCODE.SelectedValue = ds.Tables[0].Rows[0]["MENUCODE"].ToString();
                    ddl_DG_CODE.SelectedValue = ds.Tables[0].Rows[0]["DG_CODE"].ToString();
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message.ToString();
            }
        }

        private void bind_menu()
        {
            try
            {
                obj_db = new Database();
                // Only menus whose pMenuCode is NULL or empty are offered, meaning menus with no
                // parent.
                string str = "select menucode [id] , description [desc] from smam_menumst_st where isnull(pMenuCode,'') = ''";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(str);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_MENUCODE.DataValueField = "id";
                    ddl_MENUCODE.DataTextField = "desc";
                    ddl_MENUCODE.DataSource = ds.Tables[0];
                    ddl_MENUCODE.DataBind();
                    // The empty-valued placeholder is inserted after DataBind, because binding
                    // replaces the list items. At index 0 it is the default selection.
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_MENUCODE.Items.Insert(0, li);
                }
                else
                {
                    // With no rows, this single empty-valued item is the whole list, so a save
                    // sends an empty MENUCODE.
                    ListItem li = new ListItem("No Date Found.", "");
                    ddl_MENUCODE.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        private void bind_datagroup()
        {
            try
            {
                obj_db = new Database();
                // Unlike the menu list, every data group is offered, with the same id and desc
                // columns and the same placeholder handling.
                string str = "select dg_code [id] , dg_name [desc] from SYS_DATAGROUP_MST";
                ds = new DataSet();
                ds = obj_db.Local_GetDataSet(str);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_DG_CODE.DataValueField = "id";
                    ddl_DG_CODE.DataTextField = "desc";
                    ddl_DG_CODE.DataSource = ds.Tables[0];
                    ddl_DG_CODE.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl_DG_CODE.Items.Insert(0, li);
                }
                else
                {
                    ListItem li = new ListItem("No Date Found.", "");
                    ddl_DG_CODE.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        #endregion
    }
}
