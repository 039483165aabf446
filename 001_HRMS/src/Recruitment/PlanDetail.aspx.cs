/*
 * Requires a signed-in session: without both session keys, the request is redirected to the login
 * page.
 */
using System;

namespace HRMS.Recruitment
{
    public partial class PlanDetail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }
    }
}
