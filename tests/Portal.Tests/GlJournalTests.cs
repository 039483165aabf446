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

        /// <summary>Enters a journal on the journal page: lines of (account, debit, credit), each added with the row's add
        /// link (which finds the account), then saved. Returns the saved page.</summary>
        static Page EnterJournal(Browser b, Page journal, string name, string date, string period, params (string acc, string dr, string cr)[] lines)
        {
            var page = journal;
            for (int i = 0; i < lines.Length; i++)
                page = b.Post(page, "lnk_add_" + i, ("txt_acc_" + i, lines[i].acc), ("txt_debit_" + i, lines[i].dr),
                    ("txt_credit_" + i, lines[i].cr), ("txt_a_desc_" + i, name + " line " + i));
            return b.Post(page, "btn_save", ("txt_journal", name), ("ddl_ledger", "1"), ("txt_period", period),
                ("txt_effective_date", date), ("ddl_cat", "1"), ("ddl_source", ""), ("txt_desc", name));
        }

        [Fact]
        public void Job92_journal_is_entered_listed_and_posted()
        {
            var (b, index) = Open("/Journal_Index.aspx");
            string name = Unique("JV");
            var saved = EnterJournal(b, b.Post(index, "btn_addnew"), name, "10-02-2026", "Feb-26", ("01-5000", "1500", ""), ("01-2000", "", "1500"));
            Assert.Contains("successfully saved", saved.Text);
            var list = b.Post(b.Get(index.Path), "btn", ("txt_frm", "10-02-2026"), ("txt_to", "10-02-2026"));
            Assert.Matches(name + "</td><td>" + name + "</td><td>Feb-26</td><td>1,500.00</td><td>1,500.00</td><td>Unposted", list.Html);
            var open = RowCommand(b, list, name, "lnk_edit");
            Assert.Equal("01-2000", open.Value("txt_acc_1"));
            var posted = b.Post(open, "btn_post");
            Assert.Contains("Transaction Posted Successfully", posted.Text);
            Assert.Contains("Posted", b.Post(b.Get(index.Path), "btn", ("txt_frm", "10-02-2026"), ("txt_to", "10-02-2026")).Text);
        }
    }
}
