namespace Theme
{
    public partial class WebForm2
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.WebControls.GridView GridViewExample;
    }
}
