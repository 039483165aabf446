using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>GL journals, vouchers and reports, jobs 91 to 104: batches and journals entered, posted, reversed and reported.</summary>
    public class GlJournalTests
    {
        static (Browser, Page) Open(string url)
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            var link = Regex.Match(home.Html, "href='(" + Regex.Escape(url) + "[^']*)'");
            Assert.True(link.Success, "no GL menu link to " + url);
            return (browser, browser.Get(link.Groups[1].Value));
        }

        /// <summary>Posts the row command (lnk_edit ...) of the grid row that holds text.</summary>
        static Page RowCommand(Browser b, Page page, string text, string command)
        {
            string row = Regex.Match(page.Html, "<tr>(?:(?!</tr>).)*>" + Regex.Escape(text) + "<.*?</tr>", RegexOptions.Singleline).Value;
            return b.Post(page, Regex.Match(row, "id=\"([^\"]*" + command + "[^\"]*)\"").Groups[1].Value);
        }

        static string Unique(string prefix) => prefix + System.DateTime.Now.ToString("HHmmssfff");

        [Fact]
        public void Job91_journal_batch_is_saved_edited_and_listed()
        {
            var (b, index) = Open("/GL/Journal_Batches/Index.aspx");
            string name = Unique("BT");
            var edit = b.Get("/GL/Journal_Batches/JournalBatch.aspx");
            var saved = b.Post(edit, "btn_sv", ("txt_btch", name), ("txt_desc", "first"), ("ddl_pr", "Mar-26"), ("txt_created_dt", "01-03-2026"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Contains("successfully updated", b.Post(saved, "btn_sv", ("txt_desc", "second")).Text);
            var list = b.Get(index.Path);
            Assert.Matches(name + "</td><td>second</td><td>Mar-26</td><td>01-03-2026", list.Html);
            Assert.Equal("second", RowCommand(b, list, name, "lnk_edit").Value("txt_desc"));
        }
    }
}
