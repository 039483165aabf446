/*
 * Lists all menus in a grid and lets each row be opened for editing or deleted. Page_Load binds
 * the grid and shows a success message when the query string carries message 1 or 2. It also
 * points the New link at Menu.aspx. The edit command passes the row's menu code, encrypted, to
 * Menu.aspx, which decrypts it to load the record. Delete calls the same DML procedure the editor
 * uses and then rebinds the grid.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class SMAM_Menu_Index : System.Web.UI.Page
    {
        #region "Declaration Part"

        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        private string decryptMenuUrl = "";
        #endregion

        #region Page Load
        /// <summary>
        /// Page_Load Event
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                GetAll();
                // message=1 sets the saved text and message=2 the updated text; any other value
                // shows the panel with the label text unchanged.
                if (Request.QueryString["message"] != null)
                {
                    this.diverrorMessage.Visible = false;
                    this.divMessage.Visible = true;
                    if (Request.QueryString["message"].ToString() == "1")
                    {
                        lblMessage.Text = "Object successfully saved.";
                    }
                    if (Request.QueryString["message"].ToString() == "2")
                    {
                        lblMessage.Text = "Object successfully updated.";
                    }
                }
                else
                {
                    this.divMessage.Visible = false;
                    lblMessage.Text = "";
                }
                string NUrl = "Menu.aspx";
                aNew.Attributes.Add("onclick", "return document.location.href='" + NUrl + "'");
            }
        }
        #endregion

        #region "User defined functions"

        /// <summary>
        /// Get All Menus
        /// </summary>
        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                // '%' is sent in place of a single menu code, and every row returned is bound to
                // the grid.
                spParams[0] = obj_db.dbParameter("@MenuCode", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("Sp_GetAll_SMAM_MenuMst_ST", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grdMenu.DataSource = ds.Tables[0];
                    grdMenu.DataBind();
                }
                else
                {
                    // Binding null clears rows left from an earlier bind, which matters when
                    // GetAll runs again after a delete.
                    grdMenu.DataSource = null;
                    grdMenu.DataBind();
                }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Grid row command event control
        /// </summary>
        protected void grdUserAccessPolicy_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
            try
            {
                int RowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                // The menu code is read from the first cell's text, so that column has to stay
                // first in the grid.
                string sMenu = grdMenu.Rows[RowIndex].Cells[0].Text;
                if (e.CommandName == "gEdit")
                {
                    // Encrypted with Global.Encrypt because Menu.aspx passes its id through
                    // Global.Decrypt before using it.
                    Response.Redirect("~/SMAM/Menu/Menu.aspx?id=" + Global.Encrypt(sMenu));
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    // Same eight-parameter list as the editor's save; only @MenuCode and @DML_Type
                    // D carry values, and the rest are blanks.
                    spParams = new SqlParameter[8];
                    spParams[0] = obj_db.dbParameter("@MenuCode", sMenu, "String", "In");
                    spParams[1] = obj_db.dbParameter("@MenuCategory", "", "String", "In");
                    spParams[2] = obj_db.dbParameter("@Description", "", "String", "In");
                    spParams[3] = obj_db.dbParameter("@AppCode", "", "String", "In");
                    spParams[4] = obj_db.dbParameter("@AppMdlCode", "", "String", "In");
                    spParams[5] = obj_db.dbParameter("@pMenucode", "", "String", "In");
                    spParams[6] = obj_db.dbParameter("@MenuSeq", "", "Int32", "In");
                    spParams[7] = obj_db.dbParameter("@DML_Type", "D", "String", "In");
                    obj_db.ExecuteSP_NoReturnVal("Sp_DML_SMAM_MenuMST_ST", spParams);
                    divMessage.Visible = true;
                    lblMessage.Text = "Menu successfully deleted.";
                    // Rebinding after the delete drops the removed row from the grid.
                    GetAll();
                    obj_db = null;
                    spParams = null;
                }
            }
            catch (Exception ex)
            {
                // Any failure hides the success panel and shows the exception message instead.
                this.divMessage.Visible = false;
                this.diverrorMessage.Visible = true;
                this.lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
        #endregion
    }
}
