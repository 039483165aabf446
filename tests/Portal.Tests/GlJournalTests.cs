/*
 * Exercises the GL pages of the portal through Browser, signed in as the admin user. Each test
 * opens its page through Open, which follows the matching menu link. It then posts forms and
 * checks text, grid rows or field values read back with Regex. Journals are made with
 * EnterJournal: one postback per line on the page the previous post returned, then a save. Most
 * names come from Unique, so repeated runs add new rows instead of meeting old ones. Reports are
 * read through ReportRow, and totals are compared before and after a posting because other tests
 * post into the same months.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>GL journals, vouchers and reports: batches and journals entered, posted, reversed and reported.</summary>
    public class GlJournalTests
    {
        /// <summary>
        /// Signs in as the admin on a new Browser, so every test has its own session. It then finds
        /// a link in the home page whose single-quoted href starts with url, keeping the rest of
        /// the href such as a query string. The test fails if the menu has no such link.
        /// </summary>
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
            // Picks the first tr where some element's whole text equals text, sitting between the
            // > and < around it; the lookahead keeps the match inside one row. The control posted
            // is the first id in that row that contains command, so lnk_edit clicks that row's
            // edit link.
            string row = Regex.Match(page.Html, "<tr>(?:(?!</tr>).)*>" + Regex.Escape(text) + "<.*?</tr>", RegexOptions.Singleline).Value;
            return b.Post(page, Regex.Match(row, "id=\"([^\"]*" + command + "[^\"]*)\"").Groups[1].Value);
        }

        /// <summary>
        /// Appends the time to the millisecond: at 14:03:07.125, Unique("JV") gives JV140307125.
        /// </summary>
        static string Unique(string prefix) => prefix + System.DateTime.Now.ToString("HHmmssfff");

        [Fact]
        public void Journal_batch_is_saved_edited_and_listed()
        {
            var (b, index) = Open("/GL/Journal_Batches/Index.aspx");
            string name = Unique("BT");
            var edit = b.Get("/GL/Journal_Batches/JournalBatch.aspx");
            // The batch is saved first. The returned page is then posted again with only the
            // description changed, which the page answers as an update of the same batch.
            var saved = b.Post(edit, "btn_sv", ("txt_btch", name), ("txt_desc", "first"), ("ddl_pr", "Mar-26"), ("txt_created_dt", "01-03-2026"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Contains("successfully updated", b.Post(saved, "btn_sv", ("txt_desc", "second")).Text);
            var list = b.Get(index.Path);
            // Assert.Matches takes a regex; the name holds only letters and digits, so it needs no
            // escaping.
            Assert.Matches(name + "</td><td>second</td><td>Mar-26</td><td>01-03-2026", list.Html);
            Assert.Equal("second", RowCommand(b, list, name, "lnk_edit").Value("txt_desc"));
        }

        /// <summary>Enters a journal on the journal page: lines of (account, debit, credit), each added with the row's add
        /// link (which finds the account), then saved. Returns the saved page.</summary>
        internal static Page EnterJournal(Browser b, Page journal, string name, string date, string period, params (string acc, string dr, string cr)[] lines)
        {
            // Each line is posted with its own add link, starting from the page the previous post
            // returned, so the lines already entered are sent back with it.
            var page = journal;
            for (int i = 0; i < lines.Length; i++)
                page = b.Post(page, "lnk_add_" + i, ("txt_acc_" + i, lines[i].acc), ("txt_debit_" + i, lines[i].dr),
                    ("txt_credit_" + i, lines[i].cr), ("txt_a_desc_" + i, name + " line " + i));
            // The header fields go with the save: ddl_ledger and ddl_cat are set to 1 and the
            // source is left empty.
            return b.Post(page, "btn_save", ("txt_journal", name), ("ddl_ledger", "1"), ("txt_period", period),
                ("txt_effective_date", date), ("ddl_cat", "1"), ("ddl_source", ""), ("txt_desc", name));
        }

        [Fact]
        public void Journal_is_entered_listed_and_posted()
        {
            var (b, index) = Open("/Journal_Index.aspx");
            string name = Unique("JV");
            // btn_addnew opens an empty journal page. The journal gets one debit and one credit
            // line of 1500 on two accounts.
            var saved = EnterJournal(b, b.Post(index, "btn_addnew"), name, "10-02-2026", "Feb-26", ("01-5000", "1500", ""), ("01-2000", "", "1500"));
            Assert.Contains("successfully saved", saved.Text);
            // The list is filtered to the journal's date so its row is among those shown.
            var list = b.Post(b.Get(index.Path), "btn", ("txt_frm", "10-02-2026"), ("txt_to", "10-02-2026"));
            Assert.Matches(name + "</td><td>" + name + "</td><td>Feb-26</td><td>1,500.00</td><td>1,500.00</td><td>Unposted", list.Html);
            var open = RowCommand(b, list, name, "lnk_edit");
            // Opening the row reloads the saved lines, with the credit account on line index 1.
            Assert.Equal("01-2000", open.Value("txt_acc_1"));
            var posted = b.Post(open, "btn_post");
            Assert.Contains("Transaction Posted Successfully", posted.Text);
            Assert.Contains("Posted", b.Post(b.Get(index.Path), "btn", ("txt_frm", "10-02-2026"), ("txt_to", "10-02-2026")).Text);
        }

        /// <summary>The id of the control named id in the grid row that holds text.</summary>
        static string InRow(Page page, string text, string id) =>
            Regex.Match(Regex.Match(page.Html, "<tr>(?:(?!</tr>).)*>" + Regex.Escape(text) + "<.*?</tr>", RegexOptions.Singleline).Value,
                "id=\"[^\"]*(" + id + "_\\d+)\"").Groups[1].Value;

        /// <summary>The value of the option with the text given in the select whose id ends with id.</summary>
        static string Option(Page page, string id, string text) =>
            Regex.Match(Regex.Match(page.Html, "<select[^>]*id=\"[^\"]*" + id + "\".*?</select>", RegexOptions.Singleline).Value,
                "<option[^>]*value=\"([^\"]*)\">" + Regex.Escape(text) + "<").Groups[1].Value;

        /// <summary>
        /// Builds a balanced two-line journal: amount debited to 01-5000 and credited to 01-1000,
        /// entered on /Journal.aspx.
        /// </summary>
        static Page NewJournal(Browser b, string name, string date, string period, string amount) =>
            EnterJournal(b, b.Get("/Journal.aspx"), name, date, period, ("01-5000", amount, ""), ("01-1000", "", amount));

        [Fact]
        public void Ticked_journals_are_posted()
        {
            var (b, page) = Open("/GL/TransPosting/TransPosting.aspx");
            string name = Unique("TP");
            Assert.Contains("successfully saved", NewJournal(b, name, "11-04-2026", "Apr-26", "700").Text);
            // The posting list shows amounts unformatted (700), unlike the journal index
            // (1,500.00).
            var list = b.Post(page, "btn_get", ("txt_frm_date", "11-04-2026"), ("txt_todate", "11-04-2026"));
            Assert.Matches(name + "</td><td>700</td><td>700</td><td>Unposted", list.Html);
            // InRow gives the checkbox id in the journal's row, of the form chk_post_ followed by
            // digits. Sending on for it ticks that journal, and Tag matches it as the end of the
            // client id.
            var posted = b.Post(list, "btn_save", (InRow(list, name, "chk_post"), "on"));
            Assert.Contains("Transaction Posted Successfully", posted.Text);
            Assert.Matches(name + "</td><td>700</td><td>700</td><td>Posted", posted.Html);
        }

        [Fact]
        public void Journal_in_a_closed_period_is_posted()
        {
            var (b, page) = Open("/GL/Accounting_Calender/OpenClose.aspx");
            // Ledger and period are chosen by the option values read from the page. The first row
            // of the result is then set to status C with its add link.
            var found = b.Post(page, "btn_find", ("ddl_ledg", Option(page, "ddl_ledg", "Main Ledger")), ("ddl_period", Option(page, "ddl_period", "Nov-26")));
            Assert.Contains("successfully", b.Post(found, "lnk_add_0", ("ddl_status_0", "C")).Text);
            string name = Unique("CL");
            // One journal, named with a trailing J, is posted from the journal page in the closed
            // period. Another is saved and posted from the posting list, and both must show
            // Posted. InRow needs the whole cell text, so the J journal is not the row it picks
            // for name.
            Assert.Contains("Transaction Posted Successfully", b.Post(NewJournal(b, name + "J", "12-11-2026", "Nov-26", "300"), "btn_post").Text);
            NewJournal(b, name, "12-11-2026", "Nov-26", "300");
            var list = b.Post(b.Get("/GL/TransPosting/TransPosting.aspx"), "btn_get", ("txt_frm_date", "12-11-2026"), ("txt_todate", "12-11-2026"));
            var posted = b.Post(list, "btn_save", (InRow(list, name, "chk_post"), "on"));
            Assert.Matches(name + "</td><td>300</td><td>300</td><td>Posted", posted.Html);
            Assert.Matches(name + "J</td><td>300</td><td>300</td><td>Posted", posted.Html);
        }

        [Fact]
        public void Line_detail_adds_a_line_to_the_saved_journal()
        {
            var (b, _) = Open("/Journal_Index.aspx");
            string name = Unique("LD");
            // btn_detail on the saved journal leads to journal_detail.aspx.
            var detail = b.Post(NewJournal(b, name, "16-03-2026", "Mar-26", "250"), "btn_detail");
            Assert.EndsWith("/journal_detail.aspx", detail.Path);
            // the account as the pick-list fills it: the hidden code combination and the account shown
            b.Post(detail, "btn_lov");
            // Posting btn_lov and then reading lov.aspx gives the pick-list text. The regex takes
            // the hid_allias number that goes with account 01-5000.
            var pick = Regex.Match(b.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Html, "hid_allias\":\"(\\d+)\",\"[^\"]*txt_account\":\"01-5000\"");
            Assert.True(pick.Success, "no 01-5000 in the account pick-list");
            var saved = b.Post(detail, "btn_save", ("hid_allias", pick.Groups[1].Value), ("txt_account", "01-5000"), ("txt_debit", "40.50"), ("txt_dtl_desc", name + " detail"));   // paisas too
            Assert.Contains("successfully saved", saved.Text);
            var journal = b.Post(saved, "btn_bck");   // Back returns to the journal, its lines listed
            // Rows 0 and 1 came from NewJournal, so the detail line is the third, at index 2.
            Assert.Equal(new[] { name + " line 1", name + " detail" }, new[] { journal.Value("txt_a_desc_1"), journal.Value("txt_a_desc_2") });
            Assert.Equal(("01-5000", "40.50"), (journal.Value("txt_acc_2"), journal.Value("txt_debit_2")));
        }

        [Fact]
        public void Ticked_unposted_journal_is_reversed()
        {
            var (b, page) = Open("/Halfday.aspx");
            string name = Unique("RV");
            NewJournal(b, name, "13-05-2026", "May-26", "450.50");   // paisas are reversed too
            // The reversal page lists journals by date; the ticked one is reversed and drops off
            // that list.
            var list = b.Post(page, "btn_get", ("txt_frm_date", "13-05-2026"), ("txt_todate", "13-05-2026"));
            var reversed = b.Post(list, "btn_rev", (InRow(list, name, "chk"), "on"));
            Assert.Contains("successfully saved", reversed.Text);
            Assert.DoesNotContain(name, reversed.Text);
            // The empty to-date leaves the range open at the end. The reversal journal is named
            // RE: followed by the original name.
            var journals = b.Post(b.Get("/Journal_Index.aspx"), "btn", ("txt_frm", "13-05-2026"), ("txt_to", ""));
            var rev = RowCommand(b, journals, "RE: " + name, "lnk_edit");
            // The reversal swaps sides: the 450.50 debited to 01-5000 now stands as a credit. The
            // debit field gives null, meaning it has no value attribute or is not there.
            Assert.Equal("01-5000", rev.Value("txt_acc_0"));
            Assert.Equal("450.50", rev.Value("txt_credit_0"));
            Assert.Null(rev.Value("txt_debit_0"));
        }

        [Fact]
        public void Voucher_prints_the_journal_lines()
        {
            var (b, index) = Open("/Journal_Index.aspx");
            string name = Unique("PV");
            NewJournal(b, name, "14-06-2026", "Jun-26", "820");
            var list = b.Post(index, "btn", ("txt_frm", "14-06-2026"), ("txt_to", "14-06-2026"));
            string row = Regex.Match(list.Html, "<tr>(?:(?!</tr>).)*>" + name + "<.*?</tr>", RegexOptions.Singleline).Value;
            // The voucher link is single-quoted and relative. HtmlDecode turns &amp; in its query
            // back into &, and the leading / makes it a path from the site root.
            var voucher = b.Get("/" + System.Net.WebUtility.HtmlDecode(Regex.Match(row, "href='(Vouchers.aspx[^']*)'").Groups[1].Value));
            Assert.Matches("01-5000</td><td>Head Office-Salaries</td><td>" + name + " line 0</td><td>820", voucher.Html);
            Assert.Contains("14-06-2026", voucher.Text);
        }

        /// <summary>Enters a journal of the two lines given, and posts it from the journal page.</summary>
        static void PostJournal(Browser b, string name, string date, params (string acc, string dr, string cr)[] lines)
        {
            // The period is always Jul-26, so callers pass July dates.
            var saved = EnterJournal(b, b.Get("/Journal.aspx"), name, date, "Jul-26", lines);
            Assert.Contains("Transaction Posted Successfully", b.Post(saved, "btn_post").Text);
        }

        /// <summary>Runs the report opened from the menu with the fields given; the cells of its row that holds text.</summary>
        internal static string[] ReportRow(Browser b, string url, string text, params (string, string)[] fields)
        {
            // Loads the report page fresh and runs it with the fields. It keeps the first row
            // having a td whose whole text is text; cells are taken from plain td elements without
            // attributes. When no row matches, the result is an empty array, which callers check
            // with Length.
            var report = b.Post(b.Get(url), "btn_run", fields);
            string row = Regex.Match(report.Html, "<tr>(?:(?!</tr>).)*<td>" + Regex.Escape(text) + "</td>.*?</tr>", RegexOptions.Singleline).Value;
            var cells = new System.Collections.Generic.List<string>();
            foreach (Match m in Regex.Matches(row, "<td>(.*?)</td>")) cells.Add(m.Groups[1].Value);
            return cells.ToArray();
        }

        /// <summary>
        /// An empty cell counts as 0. en-GB parsing accepts the grouping comma, so 1,500.00 gives
        /// 1500.00.
        /// </summary>
        static decimal Num(string text) => text == "" ? 0 : decimal.Parse(text, System.Globalization.CultureInfo.GetCultureInfo("en-GB"));

        [Fact]
        public void Date_wise_vouchers_list_each_voucher_line()
        {
            var (b, _) = Open("/RPT_Voucher.aspx");
            string name = Unique("DW");
            NewJournal(b, name, "21-07-2026", "Jul-26", "640");
            var row = ReportRow(b, "/RPT_Voucher.aspx", name + " line 1", ("txt_date_frm", "21-07-2026"), ("txt_date_to", "21-07-2026"));
            Assert.Equal(new[] { "21-07-2026", name, "01-1000", "Head Office-Cash", name + " line 1", "0", "640", "Unposted" }, row[1..]);
        }

        [Fact]
        public void Trial_balance_moves_by_the_posted_journal_only()
        {
            var (b, _) = Open("/GL/RPT_Trial_Balance/RPT_trial_balance.aspx");
            const string url = "/GL/RPT_Trial_Balance/RPT_trial_balance.aspx";
            var range = new[] { ("txt_date_frm", "01-07-2026"), ("txt_date_to", "31-07-2026") };
            // before is empty when 01-2000 has no row yet, and Num then counts its cells as 0.
            var before = ReportRow(b, url, "01-2000", range);
            // A posted 250 credit to 01-2000 and an unposted journal; the row is expected to move
            // by the posted 250 alone, cell 5 up and cell 6 down.
            PostJournal(b, Unique("TB"), "22-07-2026", ("01-5000", "250", ""), ("01-2000", "", "250"));
            NewJournal(b, Unique("TBU"), "22-07-2026", "Jul-26", "999");
            var after = ReportRow(b, url, "01-2000", range);
            Assert.Equal("Head Office-Payables", after[1]);
            Assert.Equal(250m, Num(after[5]) - Num(before.Length > 0 ? before[5] : ""));
            Assert.Equal(-250m, Num(after[6]) - Num(before.Length > 0 ? before[6] : ""));
        }

        [Fact]
        public void Profit_and_loss_nets_revenue_against_expense()
        {
            var (b, _) = Open("/GL/Reports/RPT_Profit_and_Loss.aspx");
            const string url = "/GL/Reports/RPT_Profit_and_Loss.aspx";
            var range = new[] { ("txt_date_frm", "01-07-2026"), ("txt_date_to", "31-07-2026") };
            // Net income is read first because other tests post into July too.
            decimal net = Num(ReportRow(b, url, "Net Income", range)[3]);
            PostJournal(b, Unique("PL"), "23-07-2026", ("01-1000", "900", ""), ("01-4000", "", "900"));
            PostJournal(b, Unique("PL"), "23-07-2026", ("01-5000", "300", ""), ("01-1000", "", "300"));
            // Revenue of 900 credited to 01-4000 and expense of 300 debited to 01-5000 give 900 -
            // 300 = 600 more net income.
            Assert.Equal(net + 600, Num(ReportRow(b, url, "Net Income", range)[3]));
        }

        [Fact]
        public void Account_analysis_lists_posted_lines_with_the_running_balance()
        {
            var (b, _) = Open("/GL/RPT_Account_Analysis/RPT_Account_Analysis.aspx");
            string name = Unique("AA");
            PostJournal(b, name, "24-07-2026", ("01-4000", "75", ""), ("01-2000", "", "75"));
            // The range fields limit the report to that day and to account 01-4000 alone.
            var row = ReportRow(b, "/GL/RPT_Account_Analysis/RPT_Account_Analysis.aspx", name + " line 0", ("txt_date_frm", "24-07-2026"),
                ("txt_date_to", "24-07-2026"), ("ddl_rng_frm", "01-4000"), ("ddl_rng_to", "01-4000"));
            Assert.Equal(new[] { "01-4000", "Head Office-Sales" }, row[..2]);
            // Cell 2 is skipped. Cells 3 to 6 are the date, the description, debit 75 and credit
            // 0.
            Assert.Equal(new[] { "24-07-2026", name + " line 0", "75", "0" }, row[3..7]);
        }

        [Fact]
        public void Account_analysis_of_an_empty_range_runs_again_with_the_same_dates()
        {
            var (b, page) = Open("/GL/RPT_Account_Analysis/RPT_Account_Analysis.aspx");
            // A 2019 month with no postings; the page must still keep both dates in its fields.
            var empty = b.Post(page, "btn_run", ("txt_date_frm", "01-01-2019"), ("txt_date_to", "31-01-2019"),
                ("ddl_rng_frm", "01-4000"), ("ddl_rng_to", "01-4000"));
            Assert.Equal(("01-01-2019", "31-01-2019"), (empty.Value("txt_date_frm"), empty.Value("txt_date_to")));
            // Posting with no fields sends back the dates the empty result carried, so the second
            // run uses the same range.
            var again = b.Post(empty, "btn_run");
            Assert.Equal(("01-01-2019", "31-01-2019"), (again.Value("txt_date_frm"), again.Value("txt_date_to")));
        }

        [Fact]
        public void Ledger_opens_with_the_earlier_balance()
        {
            var (b, page) = Open("/RPT_ledger.aspx");
            // The account is chosen by the option value behind its name.
            string acc = Option(page, "ddl_acc", "Head Office-Payables"), name = Unique("GL");
            PostJournal(b, name, "25-07-2026", ("01-5000", "40", ""), ("01-2000", "", "40"));
            var range = new[] { ("ddl_acc", acc), ("txt_date_frm", "25-07-2026"), ("txt_date_to", "25-07-2026") };
            decimal opening = Num(ReportRow(b, "/RPT_ledger.aspx", "Opening balance", range)[5]);
            var row = ReportRow(b, "/RPT_ledger.aspx", name + " line 1", range);
            Assert.Equal(new[] { "0", "40" }, row[3..5]);
            Assert.True(Num(row[5]) <= opening - 40);
        }

        [Fact]
        public void Expenses_and_expenditure_follow_posted_expense_lines()
        {
            var (b, _) = Open("/GL/RPT_Expense/RPT_Expense.aspx");
            var range = new[] { ("txt_date_frm", "26-07-2026"), ("txt_date_to", "26-07-2026") };
            // Expenditure for 01-5000 that day, or 0 when the report has no row for it.
            decimal spent = Num(ReportRow(b, "/RPT_Expenditure.aspx", "01-5000", range) is var r && r.Length > 0 ? r[2] : "");
            string name = Unique("EX");
            PostJournal(b, name, "26-07-2026", ("01-5000", "125", ""), ("01-1000", "", "125"));
            var row = ReportRow(b, "/GL/RPT_Expense/RPT_Expense.aspx", name + " line 0", range);
            // Cell 1 is left out of the comparison.
            Assert.Equal(new[] { "26-07-2026", "01-5000", "Head Office-Salaries", name + " line 0", "125" }, new[] { row[0], row[2], row[3], row[4], row[5] });
            // Expenditure must rise by exactly the 125 just posted.
            Assert.Equal(spent + 125, Num(ReportRow(b, "/RPT_Expenditure.aspx", "01-5000", range)[2]));
        }

        [Fact]
        public void Voucher_template_is_saved_with_its_lines()
        {
            var (b, index) = Open("/V_Template_Index.aspx");
            var seeded = RowCommand(b, index, "Salaries paid in cash", "lnk_edit");
            // The hidden combination values of the seeded template's two lines are reused, so the
            // new lines need no account lookup.
            string salaries = seeded.Value("hid_comb_0"), cash = seeded.Value("hid_comb_1"), title = Unique("VT");
            // The template header is saved before any line is added.
            var saved = b.Post(b.Post(index, "btn_addnew"), "btn_save", ("ddl_type", "CRV"), ("txt_title", title), ("txt_desc", "first"));
            Assert.Contains("successfully saved", saved.Text);
            var line = b.Post(saved, "lnk_add_0", ("hid_acc_0", cash), ("txt_acc_0", "01-1000"), ("txt_debit_0", "200"), ("txt_a_desc_0", "cash in"));
            line = b.Post(line, "lnk_add_1", ("hid_acc_1", salaries), ("txt_acc_1", "01-5000"), ("txt_credit_1", "200"), ("txt_a_desc_1", "refund"));
            Assert.Equal("refund", line.Value("txt_a_desc_1"));
            // The credit comes back formatted with two decimals.
            Assert.Equal("200.00", line.Value("txt_credit_1"));
            Assert.Contains("successfully updated", b.Post(line, "btn_save", ("txt_desc", "second")).Text);
            Assert.Matches("Cash Receipt Voucher</td><td>" + title + "</td><td>second<", b.Get(index.Path).Html);
        }

        [Fact]
        public void Voucher_from_a_template_is_saved_posted_and_printed()
        {
            var (b, page) = Open("/Voucher.aspx");
            // Choosing a template is posted as the select's own postback, with ddl_vch as the
            // control, which fills the lines with 1,000.00 debit on the first.
            var filled = b.Post(page, "ddl_vch", ("ddl_vch", Option(page, "ddl_vch", "Salaries paid in cash")));
            Assert.Equal("1,000.00", filled.Value("txt_debit_0"));
            string name = Unique("VC");
            var saved = b.Post(filled, "btn_save", ("txt_journal", name), ("txt_period", "Aug-26"), ("txt_effective_date", "17-08-2026"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Equal("Cash paid", saved.Value("txt_a_desc_1"));
            Assert.Contains("Transaction Posted Successfully", b.Post(saved, "btn_post").Text);
            var list = b.Post(b.Get("/Journal_Index.aspx"), "btn", ("txt_frm", "17-08-2026"), ("txt_to", "17-08-2026"));
            Assert.Matches(name + "</td><td>Salaries paid in cash</td><td>Aug-26</td><td>1,000.00</td><td>1,000.00</td><td>Posted", list.Html);
            // Browser reads the print answer as text; a PDF starts with %PDF.
            var pdf = b.Post(saved, "btn_prnt");
            Assert.StartsWith("%PDF", pdf.Html);
        }

        [Fact]
        public void Voucher_with_cents_is_saved_and_its_period_gives_the_date_as_the_page_takes_it()
        {
            var (b, page) = Open("/Voucher.aspx");
            var filled = b.Post(page, "ddl_vch", ("ddl_vch", Option(page, "ddl_vch", "Salaries paid in cash")));
            // The period button's answer refers to the LOV page, which then lists Aug-26 with
            // 01-08-2026.
            Assert.Contains("/Lov/lov.aspx", b.Post(filled, "btn_lov_per").Html);
            Assert.Contains("<td>Aug-26</td><td>01-08-2026</td>", b.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Html);
            // Both sides carry 1000.50, so the voucher stays balanced with cents.
            var saved = b.Post(filled, "btn_save", ("txt_journal", Unique("VC")), ("txt_period", "Aug-26"), ("txt_effective_date", "01-08-2026"),
                ("txt_debit_0", "1000.50"), ("txt_credit_1", "1000.50"));
            Assert.Contains("successfully saved", saved.Text);
        }

        [Fact]
        public void Voucher_template_line_with_a_mistyped_debit_is_refused_until_put_right()
        {
            var (b, index) = Open("/V_Template_Index.aspx");
            string cash = RowCommand(b, index, "Salaries paid in cash", "lnk_edit").Value("hid_comb_1");
            var saved = b.Post(b.Post(index, "btn_addnew"), "btn_save", ("ddl_type", "CRV"), ("txt_title", Unique("VM")), ("txt_desc", "mistyped"));
            // Posting with the debit box itself as the control gives its change postback, and 12a
            // is refused.
            var typed = b.Post(saved, "txt_debit_0", ("hid_acc_0", cash), ("txt_acc_0", "01-1000"), ("txt_debit_0", "12a"), ("txt_a_desc_0", "cash in"));
            Assert.Contains("Debit and credit must be numbers", typed.Text);
            // The add link on the refused page still sends 12a, so it is refused again; with 200
            // the line is taken and shown as 200.00.
            Assert.Contains("Debit and credit must be numbers", b.Post(typed, "lnk_add_0").Text);
            Assert.Equal("200.00", b.Post(typed, "lnk_add_0", ("txt_debit_0", "200")).Value("txt_debit_0"));
        }

        [Fact]
        public void Unbalanced_journal_is_saved_but_not_posted()
        {
            var (b, _) = Open("/Journal_Index.aspx");
            string name = Unique("UB");
            // Debit 500 against credit 400: saving is allowed, but posting is refused on the
            // journal page and on the posting list, each with its own message.
            var saved = EnterJournal(b, b.Get("/Journal.aspx"), name, "18-09-2026", "Sep-26", ("01-5000", "500", ""), ("01-1000", "", "400"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Contains("Credit Balance must be Equal to Debit Balance", b.Post(saved, "btn_post").Text);
            var list = b.Post(b.Get("/GL/TransPosting/TransPosting.aspx"), "btn_get", ("txt_frm_date", "18-09-2026"), ("txt_todate", "18-09-2026"));
            Assert.Contains("Debit Amount must be equal to Credit Amount", b.Post(list, "btn_save", (InRow(list, name, "chk_post"), "on")).Text);
        }
    }
}
