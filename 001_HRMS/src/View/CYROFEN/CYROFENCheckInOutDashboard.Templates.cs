namespace HRMS.View.CYROFEN
{
    public partial class CYROFENCheckInOutDashboard
    {
        // The row template CYROFENCheckInOutDashboard.Layout names: the page's own row (CYROFENCheckInOutDashboard.CheckDataRow).
        private class CheckDataRowTemplate
        {
            public CYROFENCheckInOutDashboard root;
            public object LoadDataTemplate() => root.LoadDataTemplate().CreateContent();
        }
    }
}
