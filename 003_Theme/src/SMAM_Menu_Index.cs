/*
 * Lists menu records in grdMenu and handles its edit and delete row commands. Navigation goes
 * through qrystr: the decrypted parameters of the current URL are re-encrypted into the New link.
 * For Edit, those parameters are cut down to the user and group values before redirecting to
 * Menu.aspx with the row's menu code as uid. A message query value of 1 or 2 shows a saved or
 * updated notice. Delete calls Sp_DML_SMAM_MenuMST_ST with DML type "D" and then rebinds the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;

namespace Theme
{
    public class SMAM_Menu_Index : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected HtmlAnchor aNew;
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected GridView grdMenu;
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                #region Encryption
                // Stored in decryptMenuUrl so the New link built below can carry the same
                // parameters.
                decryptMenuUrl = qrystr.getDecryptParams(HttpContext.Current.Request.Url.ToString());
                #endregion
                GetAll();

                if (Request.QueryString["message"] != null)
                {
                    diverrorMessage.Visible = false;
                    divMessage.Visible = true;
                    if (Request.QueryString["message"].ToString() == "1")
                        lblMessage.Text = "Object successfully saved.";
                    if (Request.QueryString["message"].ToString() == "2")
                        lblMessage.Text = "Object successfully updated.";
                }
                else
                {
                    divMessage.Visible = false;
                    lblMessage.Text = "";
                }
                #region Encrypt
                // uid=0 is appended after the encrypted part, so it travels as a plain query
                // value.
                string cbu = "Menu.aspx" + qrystr.Encrypt(decryptMenuUrl) + "&uid=" + "0";
                #endregion
                aNew.Attributes.Add("onclick", "return document.location.href='" + cbu + "'");
            }
        }

        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@MenuCode", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("Sp_GetAll_SMAM_MenuMst_ST", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grdMenu.DataSource = ds.Tables[0];
                    grdMenu.DataBind();
                }
                else
                {
                    // Binding null when no rows come back clears any rows shown earlier, so after
                    // the last menu is deleted the grid shows its empty state.
                    grdMenu.DataSource = null;
                    grdMenu.DataBind();
                }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                // throw; keeps the original stack trace. Called from Page_Load the error is not
                // handled on this page, while the RowCommand handler catches it and shows it in
                // lblerrorMessage.
                throw;
            }
        }
        protected void grdUserAccessPolicy_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The LinkButton that raised the command lives inside a GridViewRow, its
                // NamingContainer, which supplies the row index. The menu code is then read from
                // the first cell's text, so that column must display it.
                GridViewRow clickedRow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                int rowindex = clickedRow.RowIndex;
                string MenuCode = grdMenu.Rows[rowindex].Cells[0].Text;
                if (e.CommandName == "gEdit")
                {
                    #region Encrypt
                    // Recomputed because the value set on first load is not kept across postbacks;
                    // each request gets a new page object.
                    decryptMenuUrl = qrystr.getDecryptParams(HttpContext.Current.Request.Url.ToString());
                    // Expects the decrypted string to begin with two key=value pairs, so
                    // "user=a&group=b&x=c" yields "user=a&group=b". Fewer pairs throw
                    // IndexOutOfRangeException, which the catch below displays.
                    string qid = "user=" + decryptMenuUrl.Split('&')[0].Split('=')[1].ToString() + "&group=" + decryptMenuUrl.Split('&')[1].Split('=')[1].ToString();
                    qid = qrystr.Encrypt(qid) + "&uid=" + MenuCode;
                    #endregion
                    Response.Redirect("~/SMAM/Menu/Menu.aspx" + qid);
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    spParams = new SqlParameter[8];
                    // Only MenuCode and DML_Type carry data for a delete; the rest are empty
                    // strings, and @MenuSeq, being Int32, goes as NULL.
                    spParams[0] = obj_db.dbParameter("@MenuCode", MenuCode, "String", "In");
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
                    // Rebinding on the same postback removes the deleted row from the grid
                    // straight away.
                    GetAll();
                    obj_db = null;
                    spParams = null;
                }
            }
            catch (Exception ex)
            {
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }

        }
        #region Encryption
        QueryStringModule qrystr = new QueryStringModule();
        string decryptMenuUrl = "";
        #endregion
    }
}
