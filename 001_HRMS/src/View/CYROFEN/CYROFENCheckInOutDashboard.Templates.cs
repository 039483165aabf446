namespace HRMS.View.CYROFEN
{
    public partial class CYROFENCheckInOutDashboard
    {
        // The row template CYROFENCheckInOutDashboard.cs names: the page's own row (CYROFENCheckInOutDashboard.3).
        private class CheckDataRowTemplate
        {
            public CYROFENCheckInOutDashboard root;
            public object LoadDataTemplate() => root.LoadDataTemplate().CreateContent();
        }
    }
}
