/*
 * Serves a page whose first request calls GetAll, which only sets the three shared data fields to
 * null; its catch rethrows any exception unchanged, so the error reaches the normal page error
 * handling.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public class WebForm2 : System.Web.UI.Page
    {
        Database obj_db; SqlParameter[] spParams; DataSet ds;

        protected HtmlForm form1;
        protected HtmlAnchor aNew;

        QueryStringModule qrystr = new QueryStringModule();
        private String decryptMenuUrl = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {

                GetAll();
            }
        }

        private void GetAll()
        {
            try
            {
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
