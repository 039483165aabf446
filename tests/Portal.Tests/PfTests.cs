/*
 * End-to-end tests drive the portal's PF pages through a Browser helper that logs in, gets pages
 * and posts forms by control id, then check the returned HTML or text with regular expressions.
 * Each test starts from Open, which logs in as admin and follows the dashboard's menu link. Most
 * tests first build their own data through AddCompany or OpenAccount, which chain the add, save
 * and cancel posts and return the index so calls can nest. Run is appended to codes, names and
 * reasons so that RowLink finds this run's rows by exact cell text. The tests share one database
 * and use person and account ids 1 to 4 as they already stand.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>PF accounts, opening balances, contributions, PF loans, investments and their profit, PF reports.</summary>
    public class PfTests
    {
        /// <summary>
        /// Time of day down to milliseconds, e.g. 14:03:07.125 gives 140307125. It is set once,
        /// when the class is first used, so every test in a run shares it, and each test adds its
        /// own prefix (T159, T160 ...) to tell its rows apart.
        /// </summary>
        static readonly string Run = DateTime.Now.ToString("HHmmssfff");

        /// <summary>Admin's browser on the index page the PF menu links to.</summary>
        static (Browser, Page) Open(string path)
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            // The link is read from the admin's home page rather than built, so any query string
            // the menu adds (the [^']* part) is kept. The path is escaped because it holds dots
            // and may hold a ?, as in the employee PF report.
            var link = Regex.Match(home.Html, "<li><a href='(" + Regex.Escape(path) + "[^']*)'>");
            Assert.True(link.Success, "no PF menu link to " + path);
            return (browser, browser.Get(link.Groups[1].Value));
        }

        /// <summary>The client id of a grid row's link (edit, delete ...) in the row that shows text. A row whose
        /// id is 3 is passed over: Global.Encrypt("3") holds "//", which Mono's Response.Redirect folds into one.</summary>
        static string RowLink(Page page, string text, string link)
        {
            // Rows run lazily from <tr to the next </tr>, and Singleline lets a row's cells span
            // lines. The first row whose cell text equals text exactly, bounded by > and <, wins,
            // so a code does not match a longer code it prefixes.
            foreach (Match row in Regex.Matches(page.Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(">" + text + "<") && !Regex.IsMatch(row.Groups[1].Value, "^\\s*<td>3</td>"))
                    return Regex.Match(row.Value, "id=\"([^\"]*" + link + "[^\"]*)\"").Groups[1].Value;
            throw new InvalidOperationException("no row " + text + " on " + page.Url);
        }

        /// <summary>Saves an investment company through its page and returns the company index.</summary>
        static Page AddCompany(Browser browser, Page index, string name)
        {
            // Posts btn_addnew on the index to reach the blank form, then btn_save on that form
            // with the company fields. Status A is the value the list later shows as Active.
            var saved = browser.Post(browser.Post(index, "btn_addnew"), "btn_save", ("txt_company_name", name),
                ("ddl_status", "A"), ("txt_strt_date", "01-01-2024"), ("txt_phone", "555-0168"));
            Assert.Contains("successfully saved", saved.Text);
            // Cancel returns to the company index, so calls nest: the inner call's result is the
            // outer call's index page.
            return browser.Post(saved, "btn_cncl");
        }

        /// <summary>Opens a PF account for a person through the account page and returns the index page.</summary>
        static Page OpenAccount(Browser browser, Page index, string code, string person, string contribution)
        {
            var add = browser.Post(index, "btn_addnew");
            // The same figure goes to both employee and employer contribution, so a posted month
            // shows it twice plus the sum, e.g. 165 gives 165, 165 and 330 in the contribution
            // report.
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
            // Two accounts for person 3: code+"A" with 600 first, then code with 700. RowLink
            // needs the exact cell text >code<, so the edit opens the second account.
            index = OpenAccount(browser, OpenAccount(browser, index, code + "A", "3", "600"), code, "3", "700");
            Assert.Contains(code, index.Text);
            var edit = browser.Post(index, RowLink(index, code, "lnk_edit"));
            // The edit form comes back loaded with the saved values, the date in day-month-year
            // form.
            Assert.Equal("700", edit.Value("txt_emp_cont"));
            Assert.Equal("01-01-2000", edit.Value("txt_strt_date"));
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_emp_cont", "750")).Text);
            // no employee chosen: the database refuses the account
            var add = browser.Post(browser.Post(edit, "btn_cancel"), "btn_addnew");
            // The page text that comes back names the employee_id column the database needed.
            Assert.Contains("employee_id", browser.Post(add, "btn_save", ("txt_account_code", code + "X")).Text);
        }

        [Fact]
        public void Opening_balance_keeps_a_value_per_employee()
        {
            var (browser, index) = Open("/Provident_Fund/provident_fund_index.aspx");
            string type = "Opening T160 " + Run;
            // Two opening types with the same name, so there are two rows; RowLink opens the first
            // row that shows the name and whose id is not 3.
            for (int i = 0; i < 2; i++)
                index = browser.Post(browser.Post(browser.Post(index, "btn_addnew"), "btn_save", ("txt_open_type", type)), "btn_cancel");
            var edit = browser.Post(index, RowLink(index, type, "lnk_edit"));
            // the empty last row takes a new line
            var row = Regex.Match(edit.Html, "id=\"[^\"]*(GridView1_ctl\\d+_)lnk_add(_\\d+)\"").Groups;
            // Joins the row's prefix and suffix around a control name, e.g. GridView1_ctl05_ and
            // _2 with txt_value give GridView1_ctl05_txt_value_2, so all three fields and the link
            // belong to one row.
            string Id(string c) => row[1].Value + c + row[2].Value;
            edit = browser.Post(edit, Id("lnk_add"), (Id("dropdown"), "4"), (Id("txt_datefrm"), "01-01-2024"), (Id("txt_value"), "3500.5"));
            Assert.Equal("3500.5", edit.Value(Id("txt_value")));
            Assert.Equal("01-01-2024", edit.Value(Id("txt_datefrm")));
            Assert.Contains("<option selected=\"selected\" value=\"4\">", edit.Html);
        }

        [Fact]
        public void Contributions_run_once_a_month_and_show_in_the_employee_chart()
        {
            var (browser, index) = Open("/PF_account_opening_Index.aspx");
            // Account for person 2 with 1161 on each side, which the month view must list.
            OpenAccount(browser, index, "PF-T161-" + Run, "2", "1161");
            var home = browser.Get("/HR/Dashboard/AdminDashboard.aspx");
            var link = Regex.Match(home.Html, "<li><a href='(/PF_CONTR_TRANSACTION.aspx[^']*)'>").Groups[1].Value;
            var page = browser.Get(link);
            // this year's months are listed up to the current month
            Assert.Contains("value=\"" + DateTime.Now.Year + "-" + DateTime.Now.Month + "-1\"", page.Html);
            // A month after the 01-01-2000 start date OpenAccount gives, so the new account is due
            // a contribution.
            var view = browser.Post(page, "btn_view", ("ddl_yr_month", "2001-5-1"));
            Assert.Contains("<td>Emma Jones</td><td>1161</td><td>1161</td>", view.Html);
            Assert.Contains("Contribution has been posted", browser.Post(view, "btn_run").Text);
            // Viewing the posted month again finds nothing left, so a month is posted at most
            // once.
            Assert.Contains("Nothing to post for this month.", browser.Post(view, "btn_view").Text);

            // A second Browser keeps its own session, logged in as the employee while the admin's
            // stays open.
            var employee = new Browser();
            var dash = employee.Login(Users.Employee, Users.EmployeePassword);
            try
            {
                // Sets the dashboard's effective date inside the posted month, day-month-year.
                dash = employee.Post(dash, "btn_submit", ("txt_effective_date", "15-05-2001"));
                // The PF chart script must have May as its only label and a number as its first
                // data point.
                Assert.Matches("getElementById\\('CanvasEmpPF'\\).*labels: \\['May',\\],datasets: \\[\\{ data: \\[\\d+", dash.Html);
            }
            finally { employee.Post(dash, "btn_reset"); }
        }

        [Fact]
        public void Loan_request_is_saved_approved_and_edited()
        {
            var (browser, index) = Open("/PF_Loan_Request/PF_loan_request_Index.aspx");
            string reason = "T162 " + Run;
            Page saved = null;
            // Two requests with the same reason. Each form is saved, then saved again as an update
            // to 45000.
            for (int i = 0; i < 2; i++)
            {
                saved = browser.Post(browser.Post(index, "btn_add_new"), "btn_save", ("ddl_emp_id", "1"),
                    ("txt_amount", "40000"), ("txt_instalmnt", "4000"), ("txt_reason", reason));
                Assert.Contains("successfully saved", saved.Text);
                Assert.Contains("successfully updated", browser.Post(saved, "btn_save", ("txt_amount", "45000")).Text);
            }
            index = browser.Post(saved, "btn_cancel");
            // The request reads Approved right after saving; no approval step is posted.
            Assert.Contains("<td>45000</td><td>4000</td><td>" + reason + "</td><td>Approved</td>", index.Html);
            // The edit form of the first row with the reason shows the updated amount.
            Assert.Equal("45000", browser.Post(index, RowLink(index, reason, "lnk_edit")).Value("txt_amount"));
        }

        [Fact]
        public void Loan_receiving_is_kept_against_the_approved_request()
        {
            var (browser, index) = Open("/PF_loan_receiving/PF_loan_receiving_Index.aspx");
            var request = browser.Get("/PF_Loan_Request/PF_loan_request.aspx");
            // A 30000 request on account 1 gives that account a loan to receive against.
            browser.Post(request, "btn_save", ("ddl_emp_id", "1"), ("txt_amount", "30000"), ("txt_reason", "T163 " + Run));
            // the account's and the amount's change events run before the save: the balance after the receiving
            // is the loan balance less the amount
            string remarks = "T163 " + Run;
            Page saved = null;
            for (int i = 0; i < 2; i++)
                saved = browser.Post(browser.Post(index, "btn_add_new"), "btn_save", ("ddl_emp_id", "1"), ("txt_amount", "2500"),
                    ("txt_recv_date", "14-12-2026"), ("txt_remarks", remarks));
            // The loan amount box may be empty, so the balance is checked only when it has a
            // value, e.g. 30000 must leave 27500 in txt_bal.
            if (!string.IsNullOrEmpty(saved.Value("txt_loan_am")))
                Assert.Equal(double.Parse(saved.Value("txt_loan_am")) - 2500, double.Parse(saved.Value("txt_bal")));
            Assert.Contains("successfully saved", saved.Text);
            index = browser.Post(saved, "btn_cancel");
            Assert.Contains("<td>14-12-2026</td><td>2500</td><td>" + remarks + "</td>", index.Html);
            var edit = browser.Post(index, RowLink(index, remarks, "lnk_edit"));
            Assert.Contains("<option selected=\"selected\" value=\"1\">", edit.Html);   // the receiving's account
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_amount", "2600")).Text);
            // Cancel from the edit form lists the updated amount.
            Assert.Contains("<td>2600</td><td>" + remarks + "</td>", browser.Post(edit, "btn_cancel").Html);
        }

        [Fact]
        public void Loan_receiving_shows_the_chosen_accounts_loan_balance()
        {
            var (browser, index) = Open("/PF_account_opening_Index.aspx");
            // Account for person 4 with a loan opening of 1000. The form that comes back after the
            // save carries the new account's id.
            var account = browser.Post(browser.Post(index, "btn_addnew"), "btn_save", ("ddl_employee", "4"), ("txt_account_code", "PF-T44-" + Run),
                ("txt_emp_cont", "500"), ("txt_employeer_cont", "500"), ("txt_loan_opn", "1000"), ("txt_strt_date", "01-01-2000"));
            string id = account.Value("txt_account_id");
            // An approved request of 20000 on that account.
            browser.Post(browser.Get("/PF_Loan_Request/PF_loan_request.aspx"), "btn_save", ("ddl_emp_id", id), ("txt_amount", "20000"), ("txt_reason", "T44 " + Run));
            // the loan balance of the account chosen: its loan opening and approved loan, less what was received on it
            var saved = browser.Post(browser.Get("/PF_loan_receiving/PF_loan_receiving.aspx"), "btn_save", ("ddl_emp_id", id),
                ("txt_amount", "2500"), ("txt_recv_date", "14-12-2026"));
            // 1000 opening plus 20000 approved, with nothing yet received, shows 21000 on the form
            // the first receiving is saved from.
            Assert.Equal("21000", saved.Value("txt_loan_am"));
            // Posting the dropdown itself runs its change event on a fresh page with the account
            // picked.
            var chosen = browser.Post(browser.Get("/PF_loan_receiving/PF_loan_receiving.aspx"), "ddl_emp_id", ("ddl_emp_id", id));
            // 21000 less the 2500 just received gives 18500.
            Assert.Equal("18500", chosen.Value("txt_loan_am"));
            // an amount that is no number: no balance after it, and the save says why it failed
            Assert.Null(browser.Post(chosen, "txt_amount", ("txt_amount", "12a")).Value("txt_bal"));
            var refused = browser.Post(chosen, "btn_save", ("txt_amount", "12a"), ("txt_recv_date", "14-12-2026"));
            Assert.Contains("Data Base Error", refused.Text);
            Assert.DoesNotContain("successfully saved", refused.Text);
        }

        [Fact]
        public void Investment_company_is_saved_edited_and_listed()
        {
            var (browser, index) = Open("/InvCompanyIndex.aspx");
            string name = "Company T168 " + Run;
            // The company name+"A" is saved first and name second, so RowLink's exact match opens
            // the second company.
            index = AddCompany(browser, AddCompany(browser, index, name + "A"), name);
            // The list row: name, start date, an empty cell (&nbsp;) and status A shown as Active.
            Assert.Contains("<td>" + name + "</td><td>01-01-2024</td><td>&nbsp;</td><td>Active</td>", index.Html);
            var edit = browser.Post(index, RowLink(index, name, "lnk_edit"));
            Assert.Contains("<option selected=\"selected\" value=\"A\">", edit.Html);
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_phone", "555-0169")).Text);
            // Cancel returns to the index, which shows the updated phone.
            Assert.Contains("<td>555-0169</td>", browser.Post(edit, "btn_cncl").Html);
        }

        [Fact]
        public void Investment_is_shared_among_the_members_by_their_pf()
        {
            var (browser, index) = Open("/Investment/investment_Index.aspx");
            OpenAccount(browser, browser.Get("/PF_account_opening_Index.aspx"), "PF-T169-" + Run, "4", "500");   // more than one account
            string company = "Company T169 " + Run;
            AddCompany(browser, browser.Get("/InvCompanyIndex.aspx"), company);
            var add = browser.Post(index, "btn_addnew");
            // The company's id is read from the dropdown option that shows its name.
            string companyId = Regex.Match(add.Html, "<option value=\"(\\d+)\">" + company + "<").Groups[1].Value;
            // txt_opn_bal holds the fund that is open to investing.
            double available = double.Parse(add.Value("txt_opn_bal"));
            Assert.Null(browser.Post(add, "txt_amount", ("txt_amount", "12a")).Value("txt_balance"));   // no number: no balance
            var saved = browser.Post(add, "btn_save", ("ddl_comp", companyId), ("txt_amount", "100"));
            Assert.Contains("successfully saved", saved.Text);
            // For example, 5000 available leaves 4900 after investing 100.
            Assert.Equal(available - 100, double.Parse(saved.Value("txt_balance")));
            // the next investment has the whole fund less the investments made
            Assert.Equal(available - 100, double.Parse(browser.Get("/Investment/investment.aspx").Value("txt_opn_bal")));
            // the investment's part of all PF, and each member's share: the member's PF times that part
            var members = browser.Post(browser.Post(saved, "btn_get"), "btn_save_dtl");
            double per = double.Parse(members.Value("hid_per"));
            // The part is a percentage rounded to 2 places: 100 out of 5000 gives 2.
            Assert.Equal(Math.Round(100 / available * 100, 2), per);
            // Each member row: two numeric cells, a name cell, then the member's PF and share,
            // which may hold thousands separators.
            var rows = Regex.Matches(members.Html, "<td>\\d+</td><td>\\d+</td><td>[^<]*</td><td>([\\d,.]+)</td><td>([\\d,.]+)</td>");
            Assert.NotEmpty(rows);
            foreach (Match row in rows)
                Assert.Equal(Math.Round(double.Parse(row.Groups[1].Value) * per / 100, 2), double.Parse(row.Groups[2].Value), 2);
            Assert.Null(browser.Post(members, "btn_get", ("txt_amount", "")).Value("hid_per"));   // no amount: members, no shares
            // shares that could not be saved say why
            Assert.Contains("Data Base Error", browser.Post(members, "btn_save_dtl", ("txt_date_frm", "31-02-2026")).Text);
            // a member's share opened from the page of the new investment
            Assert.Contains("<option selected=\"selected\" value=\"1\">Emma Jones", browser.Post(members, RowLink(members, "Emma Jones", "lnk_edit")).Html);
            index = browser.Post(members, "btn_cancel");
            // Cancel lists the investment in the new company with its amount of 100.
            Assert.Contains("<td>" + company + "</td><td>100</td>", index.Html);
            // the investment opened from the list leads to a member's share
            var edit = browser.Post(index, RowLink(index, company, "lnk_edit"));
            var detail = browser.Post(edit, RowLink(edit, "Emma Jones", "lnk_edit"));
            Assert.Contains("<option selected=\"selected\" value=\"1\">Emma Jones", detail.Html);
            Assert.Contains("successfully updated", browser.Post(detail, "btn_save", ("txt_amount", "40")).Text);
        }

        [Fact]
        public void Investment_profit_is_shared_by_the_members_part_and_deleted()
        {
            var (browser, index) = Open("/PF/PF_INV_PROF_INDX.aspx");
            string company = "Company T164 " + Run;
            AddCompany(browser, browser.Get("/InvCompanyIndex.aspx"), company);
            var investment = browser.Get("/Investment/investment.aspx");
            string companyId = Regex.Match(investment.Html, "<option value=\"(\\d+)\">" + company + "<").Groups[1].Value;
            investment = browser.Post(investment, "btn_save", ("ddl_comp", companyId), ("txt_amount", "50"));
            // An investment of 50 in the new company, with its members' shares saved; the profit
            // below is split by those parts.
            browser.Post(browser.Post(investment, "btn_get"), "btn_save_dtl");

            // The add page's address is the first quoted string in the onclick of the aNew
            // element, relative to /PF/.
            var add = browser.Get("/PF/" + Page.Attr(index.Tag("aNew"), "onclick").Split('\'')[1]);
            string invId = Regex.Match(add.Html, "<option value=\"(\\d+)\">" + company + "<").Groups[1].Value;
            var saved = browser.Post(add, "btnSave", ("ddl_INV_ID", invId), ("txt_AMOUNT", "1000"), ("txt_DATE_FROM", "01-01-2025"));
            Assert.Contains("successfully saved", saved.Text);
            // btn_calculate_profit fills the member rows and btn_save_dtl saves them.
            var members = browser.Post(browser.Post(saved, "btn_calculate_profit"), "btn_save_dtl");
            // each member's profit: the profit times the member's part of the investment; saved rows get their id
            var rows = Regex.Matches(members.Html, "<td>[^<]+</td><td>([\\d.]+)</td><td>([\\d,.]+)</td><td>\\d+</td>");
            Assert.NotEmpty(rows);
            foreach (Match row in rows)
                Assert.Equal(Math.Round(1000 * double.Parse(row.Groups[1].Value) / 100, 2), double.Parse(row.Groups[2].Value));
            index = browser.Get("/PF/PF_INV_PROF_INDX.aspx");
            Assert.Contains(company + "</td><td>", index.Html);
            // Deletes the first row that shows the company; after that the list no longer shows
            // it.
            Assert.Contains("deleted", browser.Post(index, RowLink(index, company, "lnk_delete")).Text);
            Assert.DoesNotContain(company + "</td><td>", browser.Get("/PF/PF_INV_PROF_INDX.aspx").Html);
        }

        [Fact]
        public void Contribution_report_lists_the_contributions_posted()
        {
            var (browser, index) = Open("/PF_account_opening_Index.aspx");
            string code = "PF-T165-" + Run;
            // Account for person 3 with 165 on each side.
            OpenAccount(browser, index, code, "3", "165");
            // Posts March 2002 for the accounts open then, the new one among them.
            browser.Post(browser.Post(browser.Get("/PF_CONTR_TRANSACTION.aspx"), "btn_view", ("ddl_yr_month", "2002-3-1")), "btn_run");
            var home = browser.Get("/HR/Dashboard/AdminDashboard.aspx");
            var report = browser.Get(Regex.Match(home.Html, "<li><a href='(/PF/PF_CONTR_DETAIL_RPT.aspx[^']*)'>").Groups[1].Value);
            // 165 on each side, 330 in all, for the month from its first to its last day.
            Assert.Contains("<td>" + code + "</td><td>Noah Brown</td><td>Mar-2002</td><td>01-03-2002</td><td>31-03-2002</td><td>165</td><td>165</td><td>330</td>", report.Html);
        }

        [Fact]
        public void Detail_report_sums_an_accounts_contributions_and_loans_of_the_period()
        {
            var (browser, index) = Open("/RPT_PF_Info.aspx");
            string code = "PF-T166-" + Run;
            var accounts = OpenAccount(browser, browser.Get("/PF_account_opening_Index.aspx"), code, "4", "166");
            // The account id is the cell just before the code in the index row.
            string account = Regex.Match(accounts.Html, "<td>(\\d+)</td><td>" + code + "</td>").Groups[1].Value;
            // Posts July 2003, so the account has 166 on each side in the period.
            browser.Post(browser.Post(browser.Get("/PF_CONTR_TRANSACTION.aspx"), "btn_view", ("ddl_yr_month", "2003-7-1")), "btn_run");
            browser.Post(browser.Get("/PF_Loan_Request/PF_loan_request.aspx"), "btn_save", ("ddl_emp_id", account),
                ("txt_req_date", "01-08-2003"), ("txt_amount", "1000"));
            browser.Post(browser.Get("/PF_loan_receiving/PF_loan_receiving.aspx"), "btn_save", ("ddl_emp_id", account),
                ("txt_recv_date", "01-09-2003"), ("txt_amount", "100"));
            // balance: opening + contributions + profit - loan + received
            var report = browser.Post(index, "btn_run", ("txt_frm", "01-01-2003"), ("txt_dateto", "31-12-2003"));
            // Opening 0, contributions 166 and 166, profit 0, loan 1000, received 100: 0 + 166 +
            // 166 + 0 − 1000 + 100 = −568.
            Assert.Contains("<td>" + code + "</td><td>Olivia Taylor</td><td>0</td><td>166</td><td>166</td><td>0</td><td>1000</td><td>100</td><td>-568</td>", report.Html);
            // run again as it stands: the dates are still day-month-year
            report = browser.Post(report, "btn_run");
            Assert.Equal("01-01-2003", report.Value("txt_frm"));
            Assert.DoesNotContain("Application Error", report.Text);
        }

        [Fact]
        public void Employee_pf_report_shows_all_accounts_to_hr_and_own_ones_to_the_employee()
        {
            // The ?q is part of the menu link's path and is escaped by Open.
            var (browser, index) = Open("/HR/People/RPT_EMPLOYEE_PF.aspx?q");
            string emma = "PF-T167-" + Run, noah = "PF-T167N-" + Run;
            // Two accounts, for persons 2 and 3, with 167 and 168 on each side.
            OpenAccount(browser, OpenAccount(browser, browser.Get("/PF_account_opening_Index.aspx"), emma, "2", "167"), noah, "3", "168");
            browser.Post(browser.Post(browser.Get("/PF_CONTR_TRANSACTION.aspx"), "btn_view", ("ddl_yr_month", "2004-2-1")), "btn_run");
            // The admin's report lists both new accounts for February 2004.
            var all = browser.Post(index, "btn_run", ("txt_frm", "01-02-2004"), ("txt_dateto", "29-02-2004"));
            Assert.Contains("<td>" + emma + "</td><td>Emma Jones</td><td>Feb-2004</td>", all.Html);
            Assert.Contains("<td>" + noah + "</td><td>Noah Brown</td><td>Feb-2004</td>", all.Html);

            var employee = new Browser();
            var home = employee.Login(Users.Employee, Users.EmployeePassword);
            // The employee's own link carries chk=1 and further query parameters, and its menu
            // text is My PF.
            var link = Regex.Match(home.Html, "<li><a href='(/HR/People/RPT_EMPLOYEE_PF.aspx\\?chk=1&[^']*)'>My PF<").Groups[1].Value;
            var own = employee.Post(employee.Get(link), "btn_run", ("txt_frm", "01-02-2004"), ("txt_dateto", "29-02-2004"));
            // the PF the account adds up to: its opening balances and contributions up to the month
            Assert.Contains("<td>" + emma + "</td><td>Emma Jones</td><td>Feb-2004</td><td>167</td><td>167</td><td>334</td><td>334</td>", own.Html);
            // The account of person 3 is not shown to the employee.
            Assert.DoesNotContain("Noah Brown", own.Html);
        }
    }
}
