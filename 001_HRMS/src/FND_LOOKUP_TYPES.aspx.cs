using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;


namespace HRMS
{
    public partial class FND_LOOKUP_TYPES : System.Web.UI.Page
    {
        /// <summary>
        /// Shared scratch objects: every data method assigns new instances before its call, so no
        /// value carries over from one method to the next.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        string PageName = "FND_LOOKUP_TYPES.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both s_id and u_id are read later as the audit parameters LAST_UPDATE_LOGIN,
                // CREATED_BY and LAST_UPDATED_BY, so a request missing either is sent to the login
                // page.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                // Defaults and the application list are set only on the first request; on
                // postbacks the controls keep their posted and view-state values.
                if (!IsPostBack)
                {
                    rdo_acc_lvl.SelectedValue = "E";
                    // Must run before get_all, which sets ddl_APPLICATION_ID.SelectedValue; a
                    // stored value other than the two items added here makes that setter throw,
                    // and get_all then shows the error instead of the record.
                    bind_applications();
                    string newStr = "Index.aspx";
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + @newStr + "'");
                    if (Request.QueryString["id"] != null)
                    {
                        txt_LOOKUP_TYPE.Text = Global.Decrypt(Request.QueryString["id"].ToString());
                        // Locking the box marks the record as existing: btnSave_Click treats a
                        // disabled box as update and an enabled one as insert.
                        txt_LOOKUP_TYPE.Enabled = false;
                        get_all();
                        get_all_dtl();
                    }
                }

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// After an insert the box is disabled, so a second click on the same page updates the new
        /// row instead of inserting it again. DML rethrows its errors, so on failure the success
        /// message lines after it are skipped and this catch shows the error.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (txt_LOOKUP_TYPE.Enabled == true)
                {
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                    txt_LOOKUP_TYPE.Enabled = false;
                }
                else if (txt_LOOKUP_TYPE.Enabled == false)
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }
            }

            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// The clicked LinkButton's NamingContainer is its GridViewRow, whose index picks the row;
        /// the text of that row's first cell is taken as the lookup code.
        /// </summary>
        protected void grd_dtl_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            LinkButton lnkbuttonPCSContent = (LinkButton)e.CommandSource;
            int RowIndex;
            RowIndex = ((GridViewRow)lnkbuttonPCSContent.NamingContainer).RowIndex;
            string id = grd_dtl.Rows[RowIndex].Cells[0].Text;

            if (e.CommandName == "gEdit")
            {
                // Both the type and the code travel encrypted, the same way this page expects its
                // own id.
                Response.Redirect("~/SYS/Lookup/FND_LOOKUP_VALUES.aspx?lk_id=" + Global.Encrypt(txt_LOOKUP_TYPE.Text) + "&id=" + Global.Encrypt(id));
            }
            else if (e.CommandName == "gDelete")
            {
                // Delete passes the type and code with the D flag; the user and session ids fill
                // the audit parameters the procedure takes.
                obj_db = new Database();
                spParams = new SqlParameter[6];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", txt_LOOKUP_TYPE.Text, "String", "In");
                spParams[1] = obj_db.dbParameter("@LOOKUP_CODE", id, "String", "In");
                spParams[2] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[3] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[4] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[5] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");

                obj_db.ExecuteSP_NoReturnVal("Sp_DML_FND_LOOKUP_VALUES", spParams);
                divMessage.Visible = true;
                lblMessage.Text = "The record has been successfully deleted...";
                // Only the values grid is reloaded; the header fields stay as they were.
                get_all_dtl();
                obj_db = null;
                spParams = null;


            }
        }
        private void DML(string DML_Type)
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[9];
                spParams[0] = obj_db.dbParameter("@APPLICATION_ID", "1", "Int32", "In");
                spParams[1] = obj_db.dbParameter("@LOOKUP_TYPE", txt_LOOKUP_TYPE.Text.ToUpper().ToString(), "String", "In");
                spParams[2] = obj_db.dbParameter("@CUSTOMIZATION_LEVEL", rdo_acc_lvl.SelectedValue.ToString(), "String", "In");
                spParams[3] = obj_db.dbParameter("@MEANING", txt_MEANING.Text, "String", "In");
                spParams[4] = obj_db.dbParameter("@DESCRIPTION", txt_DESCRIPTION.Text, "String", "In");
                spParams[5] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[6] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[7] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");

                obj_db.ExecuteSP_NoReturnVal("Sp_DML_FND_LOOKUP_TYPES", spParams);
                // Reloading after the write shows the stored values and, through get_all, gives
                // aNew its link once the header exists.
                get_all();
                get_all_dtl();

            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Rethrowing lets btnSave_Click skip its success message and report the failure
                // through its own catch.
                throw;
            }
        }

        /// <summary>
        /// Reads the header for the text in txt_LOOKUP_TYPE; only the first row is used. With no
        /// row the form keeps its current values and aNew gets no link.
        /// </summary>
        private void get_all()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", txt_LOOKUP_TYPE.Text, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_FND_LOOKUP_TYPES", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_APPLICATION_ID.SelectedValue = ds.Tables[0].Rows[0]["APPLICATION_ID"].ToString();
                    txt_MEANING.Text = ds.Tables[0].Rows[0]["MEANING"].ToString();
                    txt_DESCRIPTION.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    rdo_acc_lvl.SelectedValue = ds.Tables[0].Rows[0]["CUSTOMIZATION_LEVEL"].ToString();
                    // aNew opens the values page for this type with no value id, using the same
                    // encryption as the grid's edit link.
                    string newStr = "FND_LOOKUP_VALUES.aspx?lk_id=" + Global.Encrypt(txt_LOOKUP_TYPE.Text);
                    aNew.Attributes.Add("onclick", "return document.location.href='" + @newStr + "'");
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }
        /// <summary>
        /// The '%' code asks for all values of the type. With none returned, dtl_div is hidden and
        /// the grid is not rebound, so earlier rows stay in the grid but are not shown.
        /// </summary>
        private void get_all_dtl()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[2];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@LOOKUP_TYPE", txt_LOOKUP_TYPE.Text, "String", "In");
                spParams[1] = obj_db.dbParameter("@LOOKUP_CODE", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GET_FND_LOOKUP_VALUES", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd_dtl.DataSource = ds.Tables[0];
                    grd_dtl.DataBind();
                    this.dtl_div.Visible = true;
                }
                else
                {
                    this.dtl_div.Visible = false;
                }
                obj_db = null;
                ds = null;
                spParams = null;

            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Builds the application list by hand: a placeholder with an empty value at index 0 and
        /// HRMS with value 1 at index 1.
        /// </summary>
        private void bind_applications()
        {
            try
            {
                ListItem n = new ListItem("---- Select ----", "");
                ddl_APPLICATION_ID.Items.Insert(0, n);
                ListItem x = new ListItem("HRMS", "1");
                ddl_APPLICATION_ID.Items.Insert(1, x);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }
    }
}
