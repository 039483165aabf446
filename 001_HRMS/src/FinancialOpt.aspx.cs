/*
 * Page code-behind whose load handler is empty, so the page runs no server logic.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS
{
    public partial class FinancialOpt : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
