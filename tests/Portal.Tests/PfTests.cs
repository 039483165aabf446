using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>Jobs 159 to 169: PF accounts, opening balances, contributions, PF loans, investments and their profit, PF reports.</summary>
    public class PfTests
    {
        static readonly string Run = DateTime.Now.ToString("HHmmssfff");

        /// <summary>Admin's browser on the index page the PF menu links to.</summary>
        static (Browser, Page) Open(string path)
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            var link = Regex.Match(home.Html, "<li><a href='(" + Regex.Escape(path) + "[^']*)'>");
            Assert.True(link.Success, "no PF menu link to " + path);
            return (browser, browser.Get(link.Groups[1].Value));
        }

        /// <summary>The client id of a grid row's link (edit, delete ...) in the row that shows text.</summary>
        static string RowLink(Page page, string text, string link)
        {
            foreach (Match row in Regex.Matches(page.Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(">" + text + "<"))
                    return Regex.Match(row.Value, "id=\"([^\"]*" + link + "[^\"]*)\"").Groups[1].Value;
            throw new InvalidOperationException("no row " + text + " on " + page.Url);
        }

        /// <summary>Opens a PF account for a person through the account page and returns the index page.</summary>
        static Page OpenAccount(Browser browser, Page index, string code, string person, string contribution)
        {
            var add = browser.Post(index, "btn_addnew");
            var saved = browser.Post(add, "btn_save", ("ddl_employee", person), ("txt_account_code", code),
                ("txt_emp_cont", contribution), ("txt_employeer_cont", contribution), ("txt_strt_date", "01-01-2000"));
            Assert.Contains("successfully saved", saved.Text);
            return browser.Post(saved, "btn_cancel");
        }

        [Fact]
        public void Pf_account_is_opened_edited_and_listed()
        {
            var (browser, index) = Open("/PF_account_opening_Index.aspx");
            string code = "PF-T159-" + Run;
            index = OpenAccount(browser, index, code, "3", "700");
            Assert.Contains(code, index.Text);
            var edit = browser.Post(index, RowLink(index, code, "lnk_edit"));
            Assert.Equal("700", edit.Value("txt_emp_cont"));
            Assert.Equal("01-01-2000", edit.Value("txt_strt_date"));
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_emp_cont", "750")).Text);
            // no employee chosen: the database refuses the account
            var add = browser.Post(browser.Post(edit, "btn_cancel"), "btn_addnew");
            Assert.Contains("employee_id", browser.Post(add, "btn_save", ("txt_account_code", code + "X")).Text);
        }
    }
}
