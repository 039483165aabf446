/*
 * Checks the web portal's dashboards, hierarchy pages and pick-list pop-up through the Browser
 * helper, which logs in, fetches pages, posts controls and calls page methods. The dashboards are
 * checked by the Chart.js scripts they render and by the chart type after a link postback. The
 * hierarchy pages are checked by the JSON their GetChartData method returns. The pick-list is
 * checked for a redirect when not logged in and for its empty message.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>The dashboards, the hierarchy charts and the pick-list pop-up.</summary>
    public class DashboardTests
    {
        [Fact]
        public void Admin_dashboard_draws_its_charts_and_switches_chart_type()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            // Each of the three canvases must get its own Chart constructor in the page script.
            foreach (var canvas in new[] { "myCanvas", "CanvasEmpDept", "CanvasLoc" })
                Assert.Contains("new Chart(document.getElementById('" + canvas + "')", home.Html);
            Assert.Contains("/node_modules/chart.js/dist/Chart.min.js", home.Html);
            // Posting the bar link re-renders the page with the department chart built as type
            // bar.
            var bar = browser.Post(home, "lnk_bar");
            Assert.Contains("new Chart(document.getElementById('CanvasEmpDept'), {type: 'bar'", bar.Html);
        }

        [Fact]
        public void Employee_dashboard_shows_own_attendance_and_department()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Employee, Users.EmployeePassword);
            Assert.Contains("new Chart(document.getElementById('CanvasEmpatt')", home.Html);
            // Any id prefix before GridView1 is accepted, since only the id's ending is fixed.
            Assert.Matches("<table[^>]*id=\"[^\"]*GridView1\"", home.Html);
            var line = browser.Post(home, "lnk_line");
            Assert.Contains("{type: 'line'", line.Html);
        }

        [Fact]
        public void Hr_dashboard_renders_its_reports()
        {
            var browser = new Browser();
            browser.Login(Users.Admin, Users.AdminPassword);
            var page = browser.Get("/HR/Dashboard/Hr_Dashboard.aspx");
            // The danger-alert markup appears only when the page shows an error banner.
            Assert.DoesNotContain("alert alert-danger\"><span", page.Html);
            Assert.True(Regex.Matches(page.Html, "<table").Count >= 2, "no report table on the HR dashboard");
        }

        [Fact]
        public void Hierarchy_pages_serve_their_chart_data()
        {
            var browser = new Browser();
            browser.Login(Users.Admin, Users.AdminPassword);
            foreach (var path in new[] { "/EmployeeHierarcy.aspx", "/HR/DashBoard/hierarchy.aspx" })
            {
                Assert.Contains("orgchart", browser.Get(path).Html);
                // Page-method replies are wrapped in "d". The data starts with rows of a number
                // and a quoted name.
                Assert.Matches("\\{\"d\":\\[\\[\\d+,\"[^\"]+\",", browser.PageMethod(path, "GetChartData"));
                // Rows link each person to the PER_ALL_PEOPLE page by id.
                Assert.Contains("PER_ALL_PEOPLE.aspx?id=", browser.PageMethod(path, "GetChartData"));
            }
            foreach (var path in new[] { "/HR/DashBoard/Position_hierarchy.aspx", "/Organization_Hierarchy.aspx" })
            {
                Assert.Contains("orgchart", browser.Get(path).Html);
                // rows are [id, name, parent id]: at least one child under a parent
                Assert.Matches("\\[\\d+,\"[^\"]+\",\\d+\\]", browser.PageMethod(path, "GetChartData"));
            }
        }

        [Fact]
        public void Pick_list_without_a_list_in_the_session_says_so()
        {
            var browser = new Browser();
            // Before login, the pick-list redirects to the login page. After login, the session
            // holds no list, so it shows its empty message.
            Assert.Equal("/Login1.aspx", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Path);
            browser.Login(Users.Admin, Users.AdminPassword);
            Assert.Contains("No Data found.", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);
        }
    }
}
