/*
 * On first load, binds grdUSer to the first result table of Sp_GetAll_SMIM_UserProfile_ST, called
 * with "%" for @UserCOde. Unlike the menu index page, it binds the table even when it has no rows.
 * Any error is rethrown out of Page_Load rather than shown on the page.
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
    public class test_form : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        protected HtmlForm Form2;
        protected GridView grdUSer;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetAll();
            }
        }

        private void GetAll()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@UserCOde", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("Sp_GetAll_SMIM_UserProfile_ST", spParams);

                // Tables[0] is the table Local_GetDataSetSP names "Table0"; an empty table still
                // binds and the grid renders its empty state.
                grdUSer.DataSource = ds.Tables[0];
                grdUSer.DataBind();
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #region Encryption
        QueryStringModule qrystr = new QueryStringModule();
        string decryptMenuUrl = "";
        #endregion
    }
}
