/*
 * Page whose load handler does nothing, so no code here fills its grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Theme
{
    public partial class WebForm2 : System.Web.UI.Page
        
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
