/*
 * Handles the folders page, which does no server-side work when it loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.Purcahsing
{
public partial class Folders : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
}
