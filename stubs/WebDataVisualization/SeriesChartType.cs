// Stands in for System.Web.DataVisualization (ASP.NET chart controls), absent from Mono:
// only the chart-type list that Hr_Dashboard enumerates for its chart-type choice.
namespace System.Web.UI.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Point, Line, Spline, Bar, StackedBar, Column, StackedColumn, Area, Pie, Doughnut
    }
}
