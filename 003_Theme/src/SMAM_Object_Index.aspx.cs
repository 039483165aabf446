/*
 * Lists every object in a grid and turns the grid's row commands into one of two actions: a
 * redirect to the edit page, or a stored-procedure delete followed by a reload of the list.
 * Page_Load acts only on the first request. It binds the grid through GetAll, shows a success
 * banner chosen by the plain message query value, and wires the New link to the edit page with
 * uid=0. decryptMenuUrl holds the decrypted query of the current URL. A postback gets a fresh page
 * object with the field empty again, so the row handler decrypts the URL again before use.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Theme
{
    public partial class SMAM_Object_Index : System.Web.UI.Page
    {
        private Database obj_db;
        private SqlParameter[] spParams;
        private DataSet ds;
        QueryStringModule qrystr = new QueryStringModule();
        string decryptMenuUrl = "";
        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET binds the grid and sets the banner; on a postback the work is
            // done by the row handler, which rebinds after a delete.
            if (!IsPostBack)
            {
                decryptMenuUrl = qrystr.getDecryptParams(System.Web.HttpContext.Current.Request.Url.ToString());
                GetAll();
                if (Request.QueryString["message"] != null)
                {
                    diverrorMessage.Visible = false;
                    divMessage.Visible = true;
                    // message=1 and message=2 pick the saved or updated text; any other value
                    // still shows divMessage with whatever text lblMessage already holds.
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
                // The decrypted query is re-encrypted unchanged and uid=0 is appended after the
                // encrypted part, in plain text.
                string userurl = "Objects.aspx" + qrystr.Encrypt(decryptMenuUrl) + "&uid=0";

                aNew.Attributes.Add("onclick", "return document.location.href='" + userurl + "'");

            }
        }
        #endregion

        #region Functions
        private void GetAll()
        {
            try
            {
                #region "Object Details"
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();

                // GetAll always passes "%" as @ObjectId rather than one id, and binds the first
                // result table without checking its row count.
                spParams[0] = obj_db.dbParameter("@ObjectId", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GetAll_SMAM_ObjectMst_ST", spParams);

                grdObjects.DataSource = ds.Tables[0];

                grdObjects.DataBind();

                obj_db = null;
                ds = null;
                spParams = null;
                #endregion
            }
            catch (Exception)
            {
                // Rethrows with the stack intact, so a failure here escapes Page_Load, while a
                // failure during the row handler lands in that handler's catch.
                throw;
            }
        }
        #endregion

        protected void grdUserAccessPolicy_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The clicked LinkButton's naming container is its GridViewRow; the row index then
                // picks the row in grdObjects, whose first cell supplies the id.
                GridViewRow attrbRow = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                int index = attrbRow.RowIndex;
                string cuserId = this.grdObjects.Rows[index].Cells[0].Text;

                if (e.CommandName == "gEdit")
                {
                    decryptMenuUrl = qrystr.getDecryptParams(System.Web.HttpContext.Current.Request.Url.ToString());
                    // Rebuilds the query from the values of the first two &-separated pairs,
                    // whatever their keys; decrypted "user=5&group=2" with id 17 gives
                    // Encrypt("user=5&group=2") + "&uid=17". Fewer than two pairs throws, and the
                    // catch below reports it.
                    string queryString = qrystr.Encrypt("user=" + decryptMenuUrl.Split('&')[0].Split('=')[1].ToString() + "&group=" + decryptMenuUrl.Split('&')[1].Split('=')[1].ToString()) + "&uid=" + cuserId;

                    Response.Redirect("~/SMAM/Objects/Objects.aspx" + queryString);
                }
                else if (e.CommandName == "gDelete")
                {
                    obj_db = new Database();
                    spParams = new SqlParameter[7];

                    // The delete still supplies every parameter: blanks for the text fields and
                    // DMLType "D". @pOutput sits at index 6, the index handed to
                    // ExecuteSP_GetReturnStringVal, and the string that call returns is not used.
                    spParams[0] = obj_db.dbParameter("@ObjectId", cuserId, "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@Description", "", "String", "In");
                    spParams[2] = obj_db.dbParameter("@ObjectName", "", "String", "In");
                    spParams[3] = obj_db.dbParameter("@AppCode", "", "String", "In");
                    spParams[4] = obj_db.dbParameter("@MdlCOde", "", "String", "In");
                    spParams[5] = obj_db.dbParameter("@DMLType", "D", "String", "In");
                    spParams[6] = obj_db.dbParameter("@pOutput", "0", "", "Out");

                    obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SMAM_ObjectMst_ST", spParams, 6);

                    divMessage.Visible = true;
                    lblMessage.Text = "Object successfully deleted.";

                    // Rebinding after the delete drops the removed row from the grid.
                    GetAll();

                    obj_db = null;
                    spParams = null;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a bad cast of the command source or a database error, hides
                // the success banner and shows the exception message in the error banner.
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    }
}
