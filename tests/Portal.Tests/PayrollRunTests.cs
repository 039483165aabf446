/*
 * xUnit tests that drive the web portal's payroll screens the way a user would. Each test logs in
 * through a Browser helper, posts form fields and button names, and checks the returned HTML or
 * text with regular expressions. Open reaches a page through its menu link. Period fills the
 * period pick-list's hidden fields. Process and Rollback wrap taxing, processing and undoing a
 * run, and the Row helpers locate an employee's grid row and its control ids. Tests that process
 * E413 each choose a different number of months back, so their runs fall in separate periods, and
 * most of them roll their run back or delete what they saved.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>The monthly payroll run, tax slabs, loans, the payroll reports. The run is over the
    /// seeded employee E413 (basic 120000, house rent 30000) in a period of the seeded monthly payroll.</summary>
    public class PayrollRunTests
    {
        /// <summary>
        /// Time-of-day stamp added to the names this class creates, so a later run of the tests
        /// never meets rows saved by an earlier run under the same name.
        /// </summary>
        static readonly string Run = DateTime.Now.ToString("HHmmssfff");

        /// <summary>A user's (admin's) browser on the page the Payroll menu links to.</summary>
        static (Browser, Page) Open(string path, string user = Users.Admin, string password = Users.AdminPassword)
        {
            var browser = new Browser();
            var home = browser.Login(user, password);
            // The href must start with the path but may carry a query string after it, which the
            // capture keeps, so the page opens exactly as the menu would open it.
            var link = Regex.Match(home.Html, "<li><a href='(" + Regex.Escape(path) + "[^']*)'>");
            // Failing here means the logged-in user's menu has no entry for the page, which is
            // itself part of what the tests check.
            Assert.True(link.Success, "no Payroll menu link to " + path);
            return (browser, browser.Get(link.Groups[1].Value));
        }

        /// <summary>The process grid's row of an employee, run results included.</summary>
        static string Row(Page page, string employee)
        {
            // Matches the employee code only as the whole text between two tags, so searching for
            // E413 cannot land on E4130.
            int at = page.Html.IndexOf(">" + employee + "<");
            Assert.True(at > 0, "no row " + employee + " on " + page.Url);
            // The row starts at the last `<tr` before the code and runs up to, but not including,
            // the row's Add Element link, which comes after the run results.
            int start = page.Html.LastIndexOf("<tr", at);
            return page.Html.Substring(start, page.Html.IndexOf("Add Element</a>", at) - start);
        }

        /// <summary>
        /// Returns the first element id in the row that contains the fragment, which is the
        /// server-generated id of that row's checkbox or link.
        /// </summary>
        static string RowControl(Page page, string employee, string id) =>
            Regex.Match(Row(page, employee), "id=\"([^\"]*" + id + "[^\"]*)\"").Groups[1].Value;

        /// <summary>
        /// Tags become spaces and whitespace runs collapse to one space, so a label and amount in
        /// separate cells read as one phrase, for example "Basic Salary (Earnings): 120000".
        /// </summary>
        static string RowText(Page page, string employee) => Regex.Replace(Regex.Replace(Row(page, employee), "<[^>]+>", " "), "\\s+", " ");

        /// <summary>The period months before this one as the period pick-list gives it back to the page.</summary>
        static (string, string)[] Period(Browser browser, Page page, int monthsBack)
        {
            // The pick-list only serves its data after the page's picker button has opened it in
            // this session, so the button is posted first.
            Assert.Contains("window.open('/Lov/lov.aspx", browser.Post(page, "btn_lov_period").Html);
            // Invariant culture keeps the English month abbreviation in the name whatever the
            // machine's culture is.
            string name = "Monthly Payroll - " + DateTime.Today.AddMonths(-monthsBack).ToString("MMM-yyyy", CultureInfo.InvariantCulture);
            // Captures the period id and its start and end dates from the pick-list row whose name
            // cell matches exactly.
            var m = Regex.Match(browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo").Html,
                "<td>(\\d+)</td><td>" + name + "</td><td>([-\\d]+)</td><td>([-\\d]+)</td>");
            Assert.True(m.Success, "no period " + name);
            // These are the hidden fields the picker would fill on the page. The payroll id is
            // fixed at 1, the seeded monthly payroll.
            return new[] { ("hid_payroll_id", "1"), ("hid_period_id", m.Groups[1].Value), ("txt_period_name", name),
                ("hid_period_start_date", m.Groups[2].Value), ("hid_period_end_date", m.Groups[3].Value) };
        }

        /// <summary>Lists the payroll of the period months back, taxes and processes the employees given (each first
        /// rolled back if a broken run left it processed) and returns the processed list.</summary>
        static Page Process(Browser browser, int monthsBack, params string[] employees)
        {
            var page = browser.Get("/monthly_pay_process.aspx");
            // Posting the period lists every employee of that payroll period, with each one's
            // state and results.
            var list = browser.Post(page, "btn_run", Period(browser, page, monthsBack));
            // A run left processed by an earlier failure would block taxing and processing again,
            // so it is rolled back first.
            foreach (var e in employees)
                if (RowText(list, e).Contains("Processed"))
                    list = browser.Post(list, RowControl(list, e, "lnk_roll"));
            // Every employee's checkbox is sent as "on", and the same set goes to both the tax and
            // the process buttons.
            var chk = Array.ConvertAll(employees, e => (RowControl(list, e, "chk_payroll"), "on"));
            // Tax is calculated before the process is posted. Both posts go from the same listing
            // page, so the processed run carries the income tax deduction.
            Assert.Contains("Income Tax has been Calculated", browser.Post(list, "btn_tax", chk).Text);
            var done = browser.Post(list, "btn_run_payroll_process", chk);
            Assert.Contains("Payroll Process Has Been Compeleted", done.Text);
            return done;
        }

        static Page Rollback(Browser browser, Page done, params string[] employees)
        {
            foreach (var e in employees)
            {
                // Each rollback posts from the page the previous one returned, so the next
                // employee's link is read from current state.
                done = browser.Post(done, RowControl(done, e, "lnk_roll"));
                Assert.Contains("Rollback Process has been successfully done", done.Text);
                // After a rollback the row must read Open again, showing the period can be
                // processed anew.
                Assert.Contains("Open", RowText(done, e));
            }
            return done;
        }

        [Fact]
        public void Payroll_is_taxed_processed_and_rolled_back()
        {
            var (browser, _) = Open("/monthly_pay_process.aspx");
            // Three months back is this test's own period, kept apart from the periods the other
            // E413 tests use.
            var done = Process(browser, 3, "E413");
            // yearly 1,800,000 falls in the seeded slab from 1,200,000: 15,000 + 12.5% of 600,000, a twelfth a month
            string row = RowText(done, "E413");
            Assert.Contains("Processed", row);
            Assert.Contains("Basic Salary (Earnings): 120000", row);
            Assert.Contains("House Rent (Earnings): 30000", row);
            Assert.Contains("Income Tax (Deductions): 7500", row);
            // Rolling back leaves the period open for the next run of the tests.
            Rollback(browser, done, "E413");
        }

        [Fact]
        public void Processed_payroll_goes_to_GL_and_is_kept()
        {
            var (browser, page) = Open("/monthly_pay_process.aspx");
            // an earning linked on the link page with its costing left empty (a key without segments, as the transfer may
            // read last), with a pay value, paid to E413 in the month: neither debited nor in the payable
            string bonus = "Bonus " + Run;
            // Creates a new earning element type with a unique name, classification 1, processed
            // in the run.
            var type = browser.Post(browser.Get("/PAYROLL/Element Type/PAY_ELEMENT_TYPES.aspx"), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"),
                ("txt_ELEMENT_NAME", bonus), ("txt_DESCRIPTION", bonus), ("ddl_CLASSIFICATION_ID", "1"), ("chk_PROCESS_IN_RUN_FLAG", "on"), ("txt_EFFECTIVE_START_DATE", "01-01-2025"));
            // The input-values page address is the part of the save button's onclick script after
            // Index_InputValues. The element gets a money (M) Pay Value.
            browser.Post(browser.Get("/PAYROLL/Element Type/PAY_INPUT_VALUES" + Regex.Match(Page.Attr(type.Tag("btn_input_value"), "onclick"), "Index_InputValues([^']*)").Groups[1].Value),
                "btnSave", ("txt_NAME", "Pay Value"), ("ddl_UOM", "M"), ("txt_DISPLAY_SEQUENCE", "1"), ("txt_EFFECTIVE_START_DATE", "01-01-2000"));
            var link = browser.Get("/PAYROLL/Element Link/PAY_ELEMENT_LINKS.aspx");
            // The new element's id is read from the link page's element drop-down by its exact
            // name.
            string bonusType = Regex.Match(link.Html, "<option value=\"(\\d+)\">" + bonus + "<").Groups[1].Value;
            // The element is linked to all payrolls, and the saved page is kept so the link id can
            // be read from its hidden field later.
            link = browser.Post(link, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("chk_LINK_TO_ALL_PAYROLLS_FLAG", "on"), ("ddl_ELEMENT_TYPE_ID", bonusType));
            // Six months back is the period this test transfers to GL. Once transferred it stays
            // processed, so later runs of the test skip entering the bonus.
            var period = Period(browser, page, 6);
            var list = browser.Post(page, "btn_run", period);
            var chk = (RowControl(list, "E413", "chk_payroll"), "on");
            if (RowText(list, "E413").Contains("Open"))   // a later run of the tests finds the period transferred
            {
                // entered from the run's Add Element on a working date in the month, whose value the page then shows
                var working = browser.Post(browser.Get("/HR/Dashboard/AdminDashboard.aspx"), "btn_submit", ("txt_effective_date", DateTime.Today.AddMonths(-6).ToString("01-MM-yyyy")));
                // The Add Element link answers with a window.open script, and the entry page is
                // fetched from the address in it.
                var entry = browser.Get(Regex.Match(browser.Post(list, RowControl(list, "E413", "lnk_elem")).Html, "window.open\\('([^']*)'").Groups[1].Value);
                // Taken from the period fields, period[3] and period[4] are the start and end
                // dates, so the entry spans exactly the period.
                entry = browser.Post(entry, "btn_save", ("ddl_elemnt_name", bonusType), ("hid_elm_lnk", link.Value("hid_ELEMENT_LINK_ID")),
                    ("txt_date_frm", period[3].Item2), ("txt_date_to", period[4].Item2));
                // The first input value row of the entry is its Pay Value, set to 5000.
                browser.Post(entry, "btn_save_inputvalues", ("rpt_inputEntries_ctl00_txt_SCREEN_ENTRY_VALUE_0", "5000"));
                // Resets the working date, so later pages use the normal date again.
                browser.Post(working, "btn_reset");
                browser.Post(list, "btn_tax", chk);
                list = browser.Post(list, "btn_run_payroll_process", chk);
                // The processed row must show the bonus with the amount entered.
                Assert.Contains(bonus + " (Earnings): 5000", RowText(list, "E413"));
            }
            // The GL transfer button posts from whichever listing holds E413, processed either
            // just now or by an earlier run of the test.
            var gl = browser.Post(list, "btn_tr_gl");
            // The Already branch covers a later run of the test, which finds the period already
            // transferred.
            Assert.Matches("GL Transfer (Successfully|Already) Processed of Payroll Monthly Payroll", gl.Text);
            Assert.DoesNotContain("Error", gl.Text);
            // A transferred run must refuse to roll back.
            Assert.Contains("because GL Transfer has been Processed", browser.Post(gl, RowControl(gl, "E413", "lnk_roll")).Text);
            // the journal balances (earnings and tax debited, tax and the payable credited) and posts from the journal page
            string month = DateTime.Today.AddMonths(-6).ToString("MMM-yy", CultureInfo.InvariantCulture), name = "Salary Payable " + month;
            var journals = browser.Post(browser.Get("/Journal_Index.aspx"), "btn", ("txt_frm", "01-01-2000"), ("txt_to", DateTime.Today.ToString("dd-MM-yyyy")));
            // The journal's debit and credit totals must both be 157,500.00, the 150,000 earned
            // plus the 7,500 tax, with no share of the 5,000 bonus.
            Assert.Matches(name + "</td><td>[^<]*</td><td>" + month + "</td><td>157,500.00</td><td>157,500.00</td>", journals.Html);
            // Singleline lets the pattern span line breaks. The lookahead keeps the match inside
            // one row, ending at the first `</tr>` after the journal name.
            string row = Regex.Match(journals.Html, "<tr>(?:(?!</tr>).)*>" + name + "<.*?</tr>", RegexOptions.Singleline).Value;
            var journal = browser.Post(journals, Regex.Match(row, "id=\"([^\"]*lnk_edit[^\"]*)\"").Groups[1].Value);
            Assert.Contains("Transaction Posted Successfully", browser.Post(journal, "btn_post").Text);
        }

        [Fact]
        public void Payslips_are_mailed_to_the_processed_employees()
        {
            var (browser, _) = Open("/monthly_pay_process.aspx");
            // Seven months back gives this test its own period.
            var done = Process(browser, 7, "E413");
            // The payslip goes only to the checked, processed employees, sent with the sender's
            // mail address and password fields.
            var sent = browser.Post(done, "btneml", (RowControl(done, "E413", "chk_payroll"), "on"),
                ("txt_eml", "hr.director@quaretec.example"), ("txt_ps", "secret"));
            Assert.Contains("Email Has Been Sent", sent.Text);
            // the mail sink keeps the message in the run folder's maildir, the payslip attached
            var box = new System.IO.DirectoryInfo(System.IO.Path.Combine(Environment.GetEnvironmentVariable("HRMS_RUN_DIR") ?? "/tmp/hrms-run", "mail", "new"));
            // The newest file by write time is taken as the message just sent.
            string mail = System.IO.File.ReadAllText(box.GetFiles().OrderBy(f => f.LastWriteTimeUtc).Last().FullName);
            Assert.Contains("To: sara.malik@hrms.example", mail);
            // The subject carries the year of the processed period, which differs from this year
            // when seven months back crosses January.
            Assert.Contains("Subject: PAYSLIP - " + DateTime.Today.AddMonths(-7).Year, mail);
            Assert.Matches("application/pdf|\\.pdf", mail);
            Rollback(browser, sent, "E413");
        }

        [Fact]
        public void Tax_reports_show_the_tax_of_the_runs()
        {
            var (browser, mine) = Open("/RPT_EmpTax.aspx");
            // Both employees are processed for the period four months back, so each report has a
            // row to show.
            var done = Process(browser, 4, "E001", "E413");
            var month = DateTime.Today.AddMonths(-4);
            // The range runs from the first to the last day of that month. Adding a month and
            // subtracting the day lands on the last day; from the 20th of a 30-day month, the 20th
            // of the next month less 20 days gives the 30th.
            var dates = new[] { ("txt_frm", month.ToString("01-MM-yyyy")), ("txt_dateto", month.AddMonths(1).AddDays(-month.Day).ToString("dd-MM-yyyy")) };
            string name = month.ToString("MMM-yyyy", CultureInfo.InvariantCulture);
            // admin is E001 (basic 150000): his own tax only; the HR report has every taxed employee
            string own = browser.Post(mine, "btn_run", dates).Text;
            Assert.Matches("E001\\s+Adam Smith\\s+" + name + "\\s+[-\\d]+\\s+[-\\d]+\\s+150000\\s+7500", own);
            Assert.DoesNotContain("E413", own);
            var all = browser.Get("/HR/People/RPT_Emp_Tax.aspx");
            string report = browser.Post(all, "btn_run", dates).Text;
            // E413's 150000 is basic plus house rent, taxed the same 7500 as the admin.
            Assert.Matches("E413\\s+Sara Malik\\s+" + name + "\\s+[-\\d]+\\s+[-\\d]+\\s+150000\\s+7500", report);
            Rollback(browser, done, "E001", "E413");
            // Once both runs are rolled back the period has no tax, showing the report reads only
            // processed runs.
            Assert.Contains("No Data Found", browser.Post(all, "btn_run", dates).Text);
        }

        /// <summary>The client id of the n-th control named id on the page (the rows of an entry grid).</summary>
        static string Nth(Page page, string id, int n) =>
            Regex.Matches(page.Html, "id=\"([^\"]*_" + id + "(?:_\\d+)?)\"")[n].Groups[1].Value;

        [Fact]
        public void Tax_setup_keeps_its_slabs()
        {
            var (browser, index) = Open("/Tax_Setup/TAX_index.aspx");
            // The unique name lets the test find and delete its own setup among earlier ones.
            string name = "Tax T58 " + Run;
            // Add New opens an empty form, and the save posts the header with city 1.
            var saved = browser.Post(browser.Post(index, "btn_addnew"), "btn_save", ("txt_name", name), ("txt_desc", "Test slabs"),
                ("txt_strt_date", "01-07-1990"), ("txt_to_date", "30-06-1991"), ("ddl_city", "1"));
            Assert.Contains("successfully saved", saved.Text);
            // The start date must come back in the same dd-MM-yyyy form it was entered in.
            Assert.Equal("01-07-1990", saved.Value("txt_strt_date"));
            // Two slabs are posted in the grid's first two rows. The second has thousands
            // separators in its amounts.
            var slabs = browser.Post(saved, "btn_save_dtl", (Nth(saved, "txt_frm_amt", 0), "0"), (Nth(saved, "txt_to_amt", 0), "500000"),
                (Nth(saved, "txt_per", 0), "0"), (Nth(saved, "txt_fix_amt", 0), "0"), (Nth(saved, "txt_frm_amt", 1), "500001"),
                (Nth(saved, "txt_to_amt", 1), "9,000,000"), (Nth(saved, "txt_per", 1), "5"), (Nth(saved, "txt_fix_amt", 1), "1,000"));
            // The separators are stripped when saving, so "9,000,000" reads back as 9000000 and
            // "1,000" as 1000.
            Assert.Equal("9000000", slabs.Value(Nth(slabs, "txt_to_amt", 1)));
            Assert.Equal("1000", slabs.Value(Nth(slabs, "txt_fix_amt", 1)));
            // Deleting the first slab moves the second up to row 0, which is why its from-amount
            // 500001 is read at index 0.
            var dropped = browser.Post(slabs, Nth(slabs, "lnk_dlt", 0));
            Assert.Contains("successfully deleted", dropped.Text);
            Assert.Equal("500001", dropped.Value(Nth(dropped, "txt_frm_amt", 0)));
            index = browser.Post(dropped, "btn_cancel");
            Assert.Contains(name, index.Text);
            // Reopening from the index must show the saved name, with city 1 selected in the
            // drop-down.
            var edit = browser.Post(index, RowLink(index, name, "lnk_edit"));
            Assert.Equal(name, edit.Value("txt_name"));
            Assert.Contains("selected=\"selected\" value=\"1\">Karachi", edit.Html);
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_desc", "Edited")).Text);
            // The delete link is taken from the earlier index and posted against a freshly loaded
            // index. The result must no longer list the setup.
            Assert.DoesNotContain(name, browser.Post(browser.Get("/Tax_Setup/TAX_index.aspx"), RowLink(index, name, "lnk_delete")).Text);
        }

        /// <summary>Saves a loan of 60000 in 6 installments through the loan page (the person and assignment as the
        /// employee pick-list gives them back), starting a month before the first payment, months back.</summary>
        static Page SaveLoan(Browser browser, string person, string name, int monthsBack, string desc)
        {
            // The person and assignment hidden fields get the same id, as the pick-list returns
            // them for the seeded employees.
            var form = browser.Post(browser.Get("/LoanIndex.aspx"), "btn_addnew");
            // 60000 in 6 installments makes the installment 10000. The start date is the first of
            // the month before the first payment.
            var saved = browser.Post(form, "btn_save", ("hid_per", person), ("hid_assignment", person), ("txt_emp", name),
                ("ddl_adjst", "1"), ("txt_amount", "60000"), ("txt_no_inst", "6"), ("txt_ints_amt", "10000"),
                ("txt_pay_frst_date", DateTime.Today.AddMonths(-monthsBack).ToString("01-MM-yyyy")),
                ("txt_strt_date", DateTime.Today.AddMonths(-monthsBack - 1).ToString("01-MM-yyyy")), ("ddl_loan_type", "1"), ("txt_desc", desc));
            // The saved page is returned because its receipt grid is where the installments are
            // added.
            Assert.Contains("successfully saved", saved.Text);
            return saved;
        }

        [Fact]
        public void Loan_over_the_salary_is_refused_without_the_allow_box()
        {
            var (browser, index) = Open("/LoanIndex.aspx");
            string desc = "Loan over salary " + Run;
            // the person, assignment and salary (twice the basic, 160,000.00 for Olivia Taylor) as the employee pick-list gives them back
            var refused = browser.Post(browser.Post(index, "btn_addnew"), "btn_save", ("hid_per", "4"), ("hid_assignment", "4"),
                ("txt_emp", "Olivia Taylor"), ("hid_sal", "160,000.00"), ("ddl_adjst", "1"), ("txt_amount", "200000"), ("txt_no_inst", "10"),
                ("txt_ints_amt", "20000"), ("txt_pay_frst_date", "01-01-2031"), ("txt_strt_date", "01-12-2030"), ("ddl_loan_type", "1"), ("txt_desc", desc));
            Assert.Contains("Loan Amount should be Less than your Salary", refused.Text);
            // A refused loan must not reach the index.
            Assert.DoesNotContain(desc, browser.Get("/LoanIndex.aspx").Html);
        }

        [Fact]
        public void Loan_is_paid_back_by_installments_and_the_payroll()
        {
            var (browser, index) = Open("/LoanIndex.aspx");
            // The employee pick-list must offer the loan's borrowers once the form's picker button
            // has opened it.
            Assert.Contains("window.open('/Lov/lov.aspx", browser.Post(browser.Post(index, "btn_addnew"), "btn_lov_emp").Html);
            Assert.Contains("Olivia Taylor", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo").Text);
            // first is "01-MM-yyyy" for the month of the first payment, two months back.
            string desc = "Loan T59 " + Run, first = DateTime.Today.AddMonths(-2).ToString("01-MM-yyyy");
            var saved = SaveLoan(browser, "414", "Bilal Ahmed", 2, desc);
            // Substring(3) keeps "MM-yyyy", so the receipt is dated the 5th of the first payment's
            // month.
            var paid = browser.Post(saved, Nth(saved, "lnk_add", 0), (Nth(saved, "txt_rcv_date", 0), "05-" + first.Substring(3)),
                (Nth(saved, "txt_rcv_amount", 0), "5000"), (Nth(saved, "ddl_pay_mode", 0), "1"));
            // The 60000 loan less the 5000 receipt leaves 55000 due.
            Assert.Contains("Amount Received 5,000.00 and Dues 55,000.00", paid.Text);
            // the payroll of the first payment's month deducts an installment and records it against the loan
            var (run, page) = Open("/monthly_pay_process.aspx");
            var list = run.Post(page, "btn_run", Period(run, page, 2));
            // Processing E414 for the period two months back deducts the month's installment.
            var done = run.Post(list, "btn_run_payroll_process", (RowControl(list, "E414", "chk_payroll"), "on"));
            Assert.Contains("Loan Deduction (Deductions): 10000", RowText(done, "E414"));
            index = browser.Get("/LoanIndex.aspx");
            // The payroll's 10000 joins the 5000 receipt, making 15000 received and 45000 due.
            Assert.Contains("Amount Received 15,000.00 and Dues 45,000.00", browser.Post(index, RowLink(index, desc, "lnk_edit")).Text);
            // Rolling back the run removes its installment from the loan, leaving only the manual
            // 5000.
            run.Post(done, RowControl(done, "E414", "lnk_roll"));
            Assert.Contains("Amount Received 5,000.00", browser.Post(index, RowLink(index, desc, "lnk_edit")).Text);
            // Deleting the loan cleans up, and the index must no longer show it.
            Assert.DoesNotContain(desc, browser.Post(index, RowLink(index, desc, "lnk_delete")).Text);
        }

        [Fact]
        public void Employee_reads_the_payslip_of_a_run()
        {
            // The payslip page is opened as the employee user, not the admin.
            var (browser, page) = Open("/PAYROLL/Report/PaySlip/RPT_PAYSLIP_EMP.aspx", Users.Employee, Users.EmployeePassword);
            Assert.Contains("window.open('/Lov/lov.aspx", browser.Post(page, "btn_lov_period").Html);
            string month = DateTime.Today.ToString("MMM-yyyy", CultureInfo.InvariantCulture);
            // The employee's period list is matched for this month's Monthly Payroll row,
            // capturing its id and start date.
            var m = Regex.Match(browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo").Html,
                "<td>(\\d+)</td><td>" + month + "</td><td>Monthly Payroll</td><td>([-\\d]+)</td>");
            Assert.True(m.Success, "no run of " + month + " in the employee's periods");
            // the seeded run of this month paid Emma Jones (E002) a basic salary of 90000
            var slip = browser.Post(page, "btn_run", ("hid_period_id", m.Groups[1].Value), ("txt_period_name", month),
                ("hid_period_start_date", m.Groups[2].Value)).Text;
            // The slip row must carry the employee, department, month, the basic salary line and
            // its figures.
            Assert.Matches("E002\\s+Emma Jones\\s+Human Resources\\s+" + month + "\\s+Basic Salary\\s+90000\\s+90000\\s+0\\s+90000", slip);
        }

        [Fact]
        public void Payroll_matrix_lists_the_runs_of_the_dates()
        {
            // The range covers the current month, from its first to its last day.
            string from = DateTime.Today.ToString("01-MM-yyyy"), to = DateTime.Today.AddMonths(1).AddDays(-DateTime.Today.Day).ToString("dd-MM-yyyy");
            string month = DateTime.Today.ToString("MMM-yyyy", CultureInfo.InvariantCulture);
            // Both matrix report pages get the same dates and must give the same content.
            foreach (var path in new[] { "/PAYROLL/Payroll/RPT_PAYROLL_MATRIX.aspx", "/PAYROLL/Report/PayrollMatrixReport/PAYROLL_MATRIX_REPORT.aspx" })
            {
                var (browser, page) = Open(path);
                var report = browser.Post(page, "btn", ("txt_strt_date", from), ("txt_end_date", to));
                Assert.Matches(month + "\\s+E001\\s+Adam Smith\\s+Human Resources\\s+Basic Salary\\s+Earnings\\s+150000", report.Text);
                // The previous month's name must be absent, showing the range limits the runs
                // listed.
                Assert.DoesNotContain(DateTime.Today.AddMonths(-1).ToString("MMM-yyyy", CultureInfo.InvariantCulture), report.Text);
            }
        }

        [Fact]
        public void Settlement_pays_gratuity_for_the_years_of_service()
        {
            var (browser, page) = Open("/RPT_EndSettlement.aspx");
            // The person pick-list must list the leaver once the page's picker button has opened
            // it.
            Assert.Contains("window.open('/Lov/lov.aspx", browser.Post(page, "btn_lov_person").Html);
            // E415 joined on 01-03-2018 and leaves in a month: a month's basic salary (100000) a completed year
            var m = Regex.Match(browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo").Html,
                "<td>E415</td><td>Usman Raza</td>");
            Assert.True(m.Success, "the leaver is not in the pick-list");
            // The leaving date is 30 days from today.
            var end = DateTime.Today.AddDays(30);
            // A year counts only once the 1 March anniversary is reached. A leaving date in
            // February of year Y gives Y − 2018 − 1.
            int years = end.Year - 2018 - (end < new DateTime(end.Year, 3, 1) ? 1 : 0);
            string report = browser.Post(page, "btn_run", ("txt_emp_name", "Usman Raza"), ("hid_effe_startdate", "2018-03-01"),
                ("hid_effe_end_date", end.ToString("yyyy-MM-dd")), ("hid_assignment", "415")).Text;
            // The full-rate gratuity is one basic salary (100000) per completed year, so 5 years
            // would pay 500000.
            Assert.Matches("E415\\s+Usman Raza\\s+01-03-2018\\s+" + end.ToString("dd-MM-yyyy") + "\\s+" + years +
                "\\s+Gratuity\\s+100000\\s+Full\\s+" + years * 100000 + "\\b", report);
            // three years in, the half rate
            report = browser.Post(page, "btn_run", ("txt_emp_name", "Usman Raza"), ("hid_effe_startdate", "2018-03-01"),
                ("hid_effe_end_date", "2021-05-31"), ("hid_assignment", "415")).Text;
            // Leaving on 31-05-2021 completes 3 years, paid at half rate: 3 × 100000 ÷ 2 = 150000.
            Assert.Matches("\\s3\\s+Gratuity\\s+100000\\s+Half\\s+150000\\b", report);
        }

        [Fact]
        public void Loan_reports_show_amount_received_and_due()
        {
            var (browser, page) = Open("/RPT_Loan.aspx");
            // start is the first of the month six months back, before both loans start, so the
            // report range includes them.
            string desc = "Loan T64 " + Run, start = DateTime.Today.AddMonths(-6).ToString("01-MM-yyyy");
            // The loan's first payment is five months back, so it starts six months back, on
            // start.
            var loan = SaveLoan(browser, "414", "Bilal Ahmed", 5, desc);
            // One receipt of 10000 with pay mode 2 is added to the loan's first grid row.
            browser.Post(loan, Nth(loan, "lnk_add", 0), (Nth(loan, "txt_rcv_date", 0), DateTime.Today.AddMonths(-5).ToString("01-MM-yyyy")),
                (Nth(loan, "txt_rcv_amount", 0), "10000"), (Nth(loan, "ddl_pay_mode", 0), "2"));
            // A second loan for the admin tests that the employee report and the own-loans report
            // each keep to one person.
            SaveLoan(browser, "1", "Adam Smith", 5, desc + " own");
            Assert.Contains("window.open('/Lov/lov.aspx", browser.Post(page, "btn_lov_emp").Html);
            Assert.Contains("Bilal Ahmed", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);
            string report = browser.Post(page, "btn_run", ("hid_per", "414"), ("txt_emp", "Bilal Ahmed"), ("txt_date_frm", start)).Text;
            // The report row shows the 60000 loan, its 10000 installment, the 10000 received and
            // 50000 due. The installment may carry .00.
            Assert.Matches("E414\\s+Bilal Ahmed\\s+\\d+\\s+Personal Loan\\s+" + desc + "\\s+[-\\d]+\\s+60000\\s+10000(\\.00)?\\s+10000\\s+50000", report);
            Assert.DoesNotContain(desc + " own", report);
            // admin (E001) sees his own loans only
            var (own, mine) = Open("/RPT_Loan_Userwise.aspx");
            report = own.Post(mine, "btn_run", ("txt_date_frm", start)).Text;
            // The admin's loan has no receipts, so 0 received and the whole 60000 due.
            Assert.Matches("E001\\s+Adam Smith\\s+\\d+\\s+Personal Loan\\s+" + desc + " own\\s+[-\\d]+\\s+60000\\s+10000(\\.00)?\\s+0\\s+60000", report);
            Assert.DoesNotContain("E414", report);
            var index = browser.Get("/LoanIndex.aspx");
            // Both loans are deleted from the index to clean up, the second from the page the
            // first delete returns.
            index = browser.Post(index, RowLink(index, desc, "lnk_delete"));
            Assert.DoesNotContain(desc, browser.Post(index, RowLink(index, desc + " own", "lnk_delete")).Text);
        }

        [Fact]
        public void Bank_report_transfers_the_net_pay_of_the_last_run()
        {
            var (browser, page) = Open("/HR/RPT_bank_report.aspx");
            string month = DateTime.Today.ToString("MMM-yyyy", CultureInfo.InvariantCulture);
            // The report opens already showing this month's seeded run, with no post needed.
            Assert.Matches("E002\\s+Emma Jones\\s+National Bank\\s+Main Branch\\s+0100-2002-0002\\s+Emma Jones\\s+" + month + "\\s+90000", page.Text);
            // E413's run: 150000 earned less 7500 tax
            var done = Process(browser, 5, "E413");
            // The report is loaded fresh so it includes the run just processed.
            Assert.Matches("E413\\s+Sara Malik\\s+National Bank\\s+Main Branch\\s+0100-2413-0413\\s+Sara Malik\\s+" +
                DateTime.Today.AddMonths(-5).ToString("MMM-yyyy", CultureInfo.InvariantCulture) + "\\s+142500", browser.Get("/HR/RPT_bank_report.aspx").Text);
            Rollback(browser, done, "E413");
        }

        [Fact]
        public void Leave_balance_is_carried_forward_to_an_element_entry()
        {
            var (browser, page) = Open("/Other_Process.aspx");
            // working date tomorrow: the process carries the balance up to today into an entry from tomorrow
            var dashboard = browser.Post(browser.Get("/HR/Dashboard/AdminDashboard.aspx"), "btn_submit",
                ("txt_effective_date", DateTime.Today.AddDays(1).ToString("dd-MM-yyyy")));
            // Picking category 1 lists its employees.
            var list = browser.Post(page, "ddl_cat", ("ddl_cat", "1"));
            // Only the admin's row is checked, whose checkbox id is found through the row showing
            // the name.
            var done = browser.Post(list, "btn_process", (RowLink(list, "Adam Smith", "chk_emp"), "on"));
            Assert.Contains("Carry Over Successfully Processed for selected Employee(s)", done.Text);
            const string One = "pYT4cQdUUtIGVIcIOAwL6w==";   // assignment 1 (admin, E001) as the assignment page opens it
            // The encoded id is passed unchanged for every query parameter of the element entries
            // page.
            var entries = browser.Get("/HR/People/Index_Element_Entry.aspx?a_id=" + One + "&prl_id=" + One + "&p_id=" + One + "&bg_id=" + One);
            // The carried amount is the first input value on the carry-forward entry's edit page.
            string carried = browser.Post(entries, RowLink(entries, "Leave Carry Forward", "lnkEdit")).Value("rpt_inputEntries_ctl00_txt_SCREEN_ENTRY_VALUE_0");
            // The entry is deleted and the working date reset before the asserts, so a failing
            // check still leaves no entry behind.
            browser.Post(entries, RowLink(entries, "Leave Carry Forward", "lnkDelete"));
            browser.Post(dashboard, "btn_reset");
            // the leave module's balances of today: accrued days less the days taken, over the plans the assignment is enrolled in
            decimal net = 0;
            // Each accrual row has a day count and Add or Subtract. Add rows count plus, Subtract
            // rows minus, so 20 added and 5 taken give 15.
            foreach (Match m in Regex.Matches(browser.Get("/HR/People/emp_accrual_plan.aspx").Html, "<td>[-\\d]+</td><td>([-\\d.]+)</td><td>(Add|Subtract)</td>"))
                net += (m.Groups[2].Value == "Add" ? 1 : -1) * decimal.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.True(net > 0, "no accrual balance");
            // NumberStyles.Number accepts separators and decimals in the carried value, which must
            // equal the computed balance.
            Assert.Equal(net, decimal.Parse(carried, NumberStyles.Number, CultureInfo.InvariantCulture));
        }

        /// <summary>The client id of a link in the index grid's row that shows text.</summary>
        static string RowLink(Page page, string text, string link)
        {
            // Rows are scanned in page order, and the first row whose cell text is exactly the
            // given text wins.
            foreach (Match row in Regex.Matches(page.Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(">" + text + "<"))
                    return Regex.Match(row.Value, "id=\"([^\"]*" + link + "[^\"]*)\"").Groups[1].Value;
            // Throws with the page address when no row shows the text, instead of returning an
            // empty id.
            throw new InvalidOperationException("no row " + text + " on " + page.Url);
        }
    }
}
