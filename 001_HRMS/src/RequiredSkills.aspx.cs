/*
 * Sends any request whose session lacks the s_id or u_id value to the login page.
 */
using System;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class RequiredSkills : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null) { Response.Redirect("/Login1.aspx"); }
        }

    }
}
