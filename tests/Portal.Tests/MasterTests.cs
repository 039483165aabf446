/*
 * Drives the master page through a logged-in admin session. Each test starts its own Browser, logs
 * in, then reads the rendered HTML or text with regular expressions and posts back named controls.
 * The menu test follows a leaf link and then logs out. The working-date test sets a date, checks
 * that another page sees it, then resets it. The notification test opens the first bell entry,
 * then checks that it is marked and that it is listed on the see-all page.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>The master page Site1: menu, breadcrumb, log out; working date; notifications.</summary>
    public class MasterTests
    {
        [Fact]
        public void Menu_lists_the_module_nodes_and_log_out_ends_the_session()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            foreach (var node in new[] { "HR", "Payroll", "Leave", "GL", "Payables", "Purchasing", "Recruitment" })
                Assert.Matches("<span>" + node + "</span>", home.Html);
            // a leaf page of the menu: the link carries the encrypted user, the page shows its breadcrumb
            var leaf = Regex.Match(home.Html, "<li><a href='(/See_all_notification.aspx[^']*)'>");
            Assert.True(leaf.Success, "no menu link to See_all_notification");
            var page = browser.Get(leaf.Groups[1].Value);
            Assert.Contains("class='label label-primary'", page.Html);

            var bye = browser.Post(home, "btn_log_out");
            Assert.Equal("/Login1.aspx", bye.Path);
            // Redirects holds the whole chain, so this proves the log-out passed through the t=O
            // address rather than reaching the login page some other way.
            Assert.Contains("/Login1.aspx?t=O", bye.Redirects);
            // After log-out, a protected dashboard lands on the login page, so the session no
            // longer admits the user.
            Assert.Equal("/Login1.aspx", browser.Get("/HR/Dashboard/AdminDashboard.aspx").Path);
        }

        [Fact]
        public void Working_date_is_set_and_reset_from_the_master()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            // The default is the local date in the same dd-MM-yyyy format that the page renders.
            string today = DateTime.Now.ToString("dd-MM-yyyy");
            Assert.Equal(today, home.Value("txt_todays_date"));
            var set = browser.Post(home, "btn_submit", ("txt_effective_date", "01-01-2025"));
            Assert.Equal("01-01-2025", set.Value("txt_effective_date"));
            // A fresh GET of a different page shows the date that was set, so the working date
            // outlives the post that set it.
            Assert.Equal("01-01-2025", browser.Get("/See_all_notification.aspx").Value("txt_effective_date"));
            var reset = browser.Post(set, "btn_reset");
            Assert.Equal(today, reset.Value("txt_effective_date"));
        }

        [Fact]
        public void Notifications_show_in_the_bell_open_their_page_and_list_on_see_all()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            Assert.Matches("You have \\d+ new notifications", home.Text);
            // Group 1 is the id of the first element whose id contains both Rpt_notification and
            // _LinkButton1. Group 2 is that link's text up to the next tag, which is kept as the
            // subject.
            var first = Regex.Match(home.Html, "id=\"([^\"]*Rpt_notification[^\"]*_LinkButton1[^\"]*)\"[^>]*>([^<]+)<");
            Assert.True(first.Success, "no notification in the bell");
            string subject = first.Groups[2].Value;

            var opened = browser.Post(home, first.Groups[1].Value);
            // Redirects[0] is the first hop. Opening a notification must send the id, sq and sb
            // query parameters in that order.
            Assert.Matches("\\?id=[^&]+&sq=[^&]+&sb=", opened.Redirects[0]);

            var again = browser.Get("/HR/Dashboard/AdminDashboard.aspx");
            // Singleline lets .*? cross lines. The lazy match takes only the first notify-item
            // block, up to its closing div and li, and once opened that block must carry the check
            // icon.
            Assert.Contains("fa fa-check", Regex.Match(again.Html, "<div[^>]*notify-item.*?</div>\\s*</li>", RegexOptions.Singleline).Value);
            var all = browser.Get("/See_all_notification.aspx");
            Assert.Contains(subject, all.Text);
        }
    }
}
