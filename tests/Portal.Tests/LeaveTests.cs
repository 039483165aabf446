/*
 * Drives the leave module end to end through the Browser helper with two accounts: the admin for
 * set-up, HR absences, approvals and dashboards, and the employee for self-service requests. Names
 * and comments carry Tag, the time at which the class was loaded, so that rows of this run can be
 * found in lists. Apply gives each request its own three-day span. OpenBell follows a notification
 * link from a home or dashboard page, which is how a request passes from the employee to the
 * approver and how the answer comes back. Accrual plans a test creates are removed again through
 * DeletePlan.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>Leave set-up, absences, self-service leave and its approval, balances, reports, workflow set-up.</summary>
    public class LeaveTests
    {
        /// <summary>
        /// Hours, minutes, seconds and milliseconds at class load, e.g. 143005123 at 14:30:05.123;
        /// static, so every test of the class shares it.
        /// </summary>
        static readonly string Tag = DateTime.Now.ToString("HHmmssfff");
        /// <summary>
        /// Counts the Apply calls that get no day of their own, so each one moves four days further
        /// on.
        /// </summary>
        static int slot;

        /// <summary>Opens the page of the menu whose link starts with url.</summary>
        static Page Menu(Browser browser, Page home, string url)
        {
            // Regex.Escape keeps the spaces and dots of the url literal, and [^']* takes along
            // anything after the prefix, such as a query string.
            var link = Regex.Match(home.Html, "<li><a href='(" + Regex.Escape(url) + "[^']*)'>");
            Assert.True(link.Success, "no menu link to " + url);
            return browser.Get(link.Groups[1].Value);
        }

        /// <summary>The client id of control id in the grid row that shows text.</summary>
        static string InRow(Page page, string text, string id)
        {
            // The lazy .*? with Singleline stops each match at the first </tr>, so rows are tested
            // one at a time in page order, and the first with >text< as a whole cell text wins.
            foreach (Match row in Regex.Matches(page.Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(">" + text + "<"))
                    return Regex.Match(row.Value, "id=\"([^\"]*_" + id + "(?:_\\d+)?)\"").Groups[1].Value;
            // A missing row stops the test here with the page URL in the message.
            throw new InvalidOperationException("no row " + text + " on " + page.Url);
        }

        [Fact]
        public void Absence_types_are_added_edited_and_deleted()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            var index = Menu(browser, home, "/Leave/Absence Type/Index.aspx");
            string name = "Study " + Tag;
            // Menu only checks that the index link exists; the entry form is opened by its fixed
            // address.
            var form = browser.Get("/Leave/Absence Type/PER_ABS_ATTENDANCE_TYPES.aspx");
            var saved = browser.Post(form, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_NAME", name),
                ("ddl_ABSENCE_CATEGORY", "3"), ("txt_EFFECTIVE_START_DATE", "01-01-2026"));
            Assert.Contains("successfully saved", saved.Text);
            // Re-fetching the index by its own path shows the saved type next to the seeded Casual
            // one.
            index = browser.Get(new Uri(index.Url).PathAndQuery);
            Assert.Contains(">Casual<", index.Html);
            var edit = browser.Post(index, InRow(index, name, "lnk_edit"));
            Assert.Equal(name, edit.Value("txt_NAME"));
            Assert.Equal("01-01-2026", edit.Value("txt_EFFECTIVE_START_DATE"));
            // The index is fetched again so that the delete postback is made from a list page, not
            // from the edit form.
            index = browser.Get(new Uri(index.Url).PathAndQuery);
            var gone = browser.Post(index, InRow(index, name, "lnk_delete"));
            Assert.Contains("successfully deleted", gone.Text);
            // The delete response is the list again, now without the name.
            Assert.DoesNotContain(name, gone.Html);
        }

        [Fact]
        public void Accrual_plan_is_saved_with_its_element_and_listed()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            var index = Menu(browser, home, "/Leave/Accrual Plan/Index.aspx");
            string name = "PTO " + Tag;
            var saved = browser.Post(browser.Get("/Leave/Accrual Plan/PAY_ACCRUAL_PLANS.aspx"), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"),
                ("txt_ACCRUAL_PLAN_NAME", name), ("txt_DESCRIPTION", "Annual PTO"), ("txt_date", "01-01-2026"), ("ddl_PTO_INPUT_VALUE_ID", "2"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.NotEqual("", saved.Value("hid_elem"));   // the plan's element type
            // The bands button's markup already links to the band list with the new plan's ap_id.
            Assert.Contains("Accural_band_Index.aspx?ap_id=", saved.Tag("btn_accural_bands"));
            index = browser.Get(new Uri(index.Url).PathAndQuery);
            var edit = browser.Post(index, InRow(index, name, "lnk_edit"));
            Assert.Equal("Annual PTO", edit.Value("txt_DESCRIPTION"));
            // The edit page shows the same element that the save produced, so reopening the plan
            // does not make a new one.
            Assert.Equal(saved.Value("hid_elem"), edit.Value("hid_elem"));
            DeletePlan(browser, name);
        }

        /// <summary>Saves an accrual plan and returns its page (with the links to its bands and rules).</summary>
        static Page NewPlan(Browser browser, string name) =>
            browser.Post(browser.Get("/Leave/Accrual Plan/PAY_ACCRUAL_PLANS.aspx"), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"),
                ("txt_ACCRUAL_PLAN_NAME", name), ("txt_DESCRIPTION", "Annual PTO"), ("txt_date", "01-01-2026"), ("ddl_PTO_INPUT_VALUE_ID", "2"));

        /// <summary>Deletes the plan from the plans' list: the assignment page's grade update reads the one seeded plan.</summary>
        static void DeletePlan(Browser browser, string name)
        {
            var plans = browser.Get("/Leave/Accrual Plan/Index.aspx");
            // The delete postback answers with the list, so the name's absence there shows that
            // the row went.
            Assert.DoesNotContain(name, browser.Post(plans, InRow(plans, name, "lnk_delete")).Html);
        }

        /// <summary>Follows the page-relative link that control id opens on click.</summary>
        static Page Follow(Browser browser, Page page, string id)
        {
            // The tag is decoded first, so that an encoded quote such as &#39; becomes ' and
            // href='...' can match; the captured address is decoded again, so &amp; in its query
            // becomes &.
            string href = System.Net.WebUtility.HtmlDecode(Regex.Match(System.Net.WebUtility.HtmlDecode(page.Tag(id)), "href='([^']*)'").Groups[1].Value);
            // Relative addresses resolve against the page's own URL, and only path and query are
            // passed to Get.
            return browser.Get(new Uri(new Uri(page.Url), href).PathAndQuery);
        }

        [Fact]
        public void Accrual_bands_are_listed_by_years_of_service_and_edited()
        {
            var browser = new Browser();
            browser.Login(Users.Admin, Users.AdminPassword);
            var plan = NewPlan(browser, "Bands " + Tag);
            var bands = Follow(browser, plan, "btn_accural_bands");
            // The 5 to 99 band is saved before the 0 to 5 band, each from a fresh form reached
            // through the list's aNew.
            browser.Post(Follow(browser, bands, "aNew"), "btnSave", ("txt_LOWER_LIMIT", "5"), ("txt_UPPER_LIMIT", "99"), ("txt_ANNUAL_RATE", "25"));
            var saved = browser.Post(Follow(browser, bands, "aNew"), "btnSave", ("txt_LOWER_LIMIT", "0"), ("txt_UPPER_LIMIT", "5"), ("txt_ANNUAL_RATE", "20"));
            Assert.Contains("successfully saved", saved.Text);
            bands = browser.Get(new Uri(bands.Url).PathAndQuery);
            // Whitespace is stripped so cells match across line breaks; the 0 to 5 row must come
            // first, so the list orders bands by lower limit, not by order of entry.
            Assert.Matches("<td>0</td><td>5</td><td>20</td>.*<td>5</td><td>99</td><td>25</td>", Regex.Replace(bands.Html, "\\s+", ""));
            // The band is found by the cell >99<, which only its upper limit shows.
            var edit = browser.Post(bands, InRow(bands, "99", "lnk_edit"));
            Assert.Equal("25", edit.Value("txt_ANNUAL_RATE"));
            Assert.Contains("successfully updated", browser.Post(edit, "btnSave", ("txt_ANNUAL_RATE", "26")).Text);
            DeletePlan(browser, "Bands " + Tag);
        }

        [Fact]
        public void Net_calculation_rule_subtracts_an_element_from_the_plan()
        {
            var browser = new Browser();
            browser.Login(Users.Admin, Users.AdminPassword);
            string name = "Rules " + Tag;
            var plan = NewPlan(browser, name);
            var rules = Follow(browser, plan, "btn_calc_rule");
            // The rule's absence type takes the plan's element id read from hid_elem on the plan
            // page; Subtract with input value 1 makes it a deduction.
            var saved = browser.Post(Follow(browser, rules, "aNew"), "btnSave", ("ddl_ABSENCE_ATTENDANCE_TYPE_ID", plan.Value("hid_elem")),
                ("ddl_ADD_OR_SUBTRACT", "Subtract"), ("ddl_INPUT_VALUE_ID", "1"));
            Assert.Contains("successfully saved", saved.Text);
            rules = browser.Get(new Uri(rules.Url).PathAndQuery);
            // The rule row is found by the plan's name, which the rules list shows.
            var edit = browser.Post(rules, InRow(rules, name, "lnk_edit"));
            Assert.Matches("<option selected=\"selected\" value=\"Subtract\">", edit.Html);
            DeletePlan(browser, name);
        }

        [Fact]
        public void Hr_records_an_absence_that_counts_its_days()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            var index = Menu(browser, home, "/Leave/Absence Detail/Index.aspx");
            string note = "Absence " + Tag;
            var form = browser.Get("/Leave/Absence Detail/PER_ABSENCE_ATTENDANCES.aspx");
            Assert.Contains("Olivia Taylor", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);   // the employee pick-list
            var saved = browser.Post(form, "btnSave", ("txt_PERSON_ID", "4"), ("hid_assign", "4"), ("hid_ABSENCE_ATTENDANCE_TYPE_ID", "2"),
                ("txt_EFFECTIVE_START_DATE", "02-03-2026"), ("txt_EFFECTIVE_END_DATE", "04-03-2026"), ("txt_COMMENTS", note));
            Assert.Contains("successfully saved", saved.Text);
            // The page counts days inclusively: 02-03 to 04-03 covers the 2nd, 3rd and 4th, so 3.
            Assert.Equal("3", saved.Value("txt_ABSENCE_DAYS"));
            index = browser.Get(new Uri(index.Url).PathAndQuery);
            string row = InRow(index, "02-03-2026", "lnk_edit");
            var edit = browser.Post(index, row);
            // Comments sit in a textarea, whose text is its content rather than a value attribute,
            // so a regex reads it.
            Assert.Equal(note, Regex.Match(edit.Html, "<textarea[^>]*txt_COMMENTS\"[^>]*>\\s*([^<]*)<").Groups[1].Value);
            // The type field shows the name Sick Leave for id 2, posted in
            // hid_ABSENCE_ATTENDANCE_TYPE_ID.
            Assert.Equal("Sick Leave", edit.Value("txt_ABSENCE_ATTENDANCE_TYPE_ID"));
            // This reads the index fetched before the edit, whose status cells include Approved.
            Assert.Contains(">Approved<", index.Html);
        }

        /// <summary>The employee applies for three days of annual leave from a day of this run's own; returns the answer page.</summary>
        static Page Apply(Browser employee, string note, out string from, DateTime? on = null, string button = "btn_save")
        {
            // Without on, the start is 01-01-2030 plus four days per second since midnight, plus
            // four more per earlier call, e.g. 144000 days on at 10:00:00 with slot 0; time never
            // goes back and slot grows, so spans of day to day+2 from one run never overlap.
            var day = on ?? new DateTime(2030, 1, 1).AddDays((int)DateTime.Now.TimeOfDay.TotalSeconds * 4 + 4 * slot++);
            // from is the start date in the dd-MM-yyyy form that the form expects and the lists
            // show.
            from = day.ToString("dd-MM-yyyy");
            var form = employee.Get("/ESS/Leave.aspx");
            // button chooses between sending for approval, btn_save, and saving for later,
            // btn_save_ltr.
            return employee.Post(form, button, ("ddl_absence_type", "1"), ("txtstartdate", from),
                ("txtenddate", day.AddDays(2).ToString("dd-MM-yyyy")), ("txtcommentbox", note));
        }

        /// <summary>Opens the newest notification of the bell.</summary>
        static Page OpenBell(Browser browser, Page home, string subject)
        {
            // Matches the notification link by its client id, which contains Rpt_notification and
            // LinkButton1, and by text beginning with subject; the first such link in the page is
            // taken.
            var link = Regex.Match(home.Html, "id=\"([^\"]*Rpt_notification[^\"]*_LinkButton1[^\"]*)\"[^>]*>" + subject);
            Assert.True(link.Success, "no notification " + subject);
            // Posting that id follows the link and opens the page the notification points to.
            return browser.Post(home, link.Groups[1].Value);
        }

        [Fact]
        public void Employee_applies_for_leave_and_sees_it_in_process()
        {
            var employee = new Browser();
            var home = employee.Login(Users.Employee, Users.EmployeePassword);
            var mine = Menu(employee, home, "/ESS/leave_status_index.aspx");
            // btn_addnew on My requests lands on the application form, checked by its path.
            Assert.Equal("/ESS/Leave.aspx", employee.Post(mine, "btn_addnew").Path);
            string note = "Wedding " + Tag;
            var sent = Apply(employee, note, out string from);
            Assert.Contains("Your application has been sent for approval", sent.Text);
            // The total follows "Total days:" in the answer; its first word is the count, 3 for a
            // span from day to day+2.
            Assert.Equal("3", sent.Text.Split("Total days:")[1].Trim().Split(' ')[0]);
            mine = employee.Get("/ESS/leave_status_index.aspx");
            // With whitespace removed, the status cell must read InProcess.
            Assert.Matches("<td>" + from + "</td>.*?<td>3</td><td>InProcess</td>", Regex.Replace(mine.Html, "\\s+", ""));
            // the same days again: refused
            Assert.Contains("You have Already got leave", Apply(employee, note, out _, DateTime.ParseExact(from, "dd-MM-yyyy", null)).Text);
        }

        [Fact]
        public void Leave_overlapping_a_request_from_the_day_before_is_refused()
        {
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            Apply(employee, "Overlap " + Tag, out string from);
            // A start one day earlier covers from-1 to from+1, overlapping the first request's
            // span of from to from+2.
            Assert.Contains("You have Already got leave", Apply(employee, "Overlap " + Tag, out _, DateTime.ParseExact(from, "dd-MM-yyyy", null).AddDays(-1)).Text);
        }

        [Fact]
        public void Leave_the_database_refuses_is_not_sent_for_approval()
        {
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            // a mistyped year: storing the request fails, the page says so, starts no approval and keeps the dates
            var refused = Apply(employee, "Typo " + Tag, out string from, new DateTime(1026, 12, 14));
            Assert.Contains("Data Base Error", refused.Text);
            Assert.DoesNotContain("sent for approval", refused.Text);
            // from was set by Apply before posting, here 14-12-1026, so it can be compared with
            // the start field the page returns.
            Assert.Equal(from, refused.Value("txtstartdate"));
        }

        [Fact]
        public void Request_saved_for_later_is_applied_from_my_requests()
        {
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            // btn_save_ltr stores the request without starting approval, so it appears in My
            // requests with an edit link.
            Assert.Contains("successfully saved", Apply(employee, "Later " + Tag, out string from, null, "btn_save_ltr").Text);
            var mine = employee.Get("/ESS/leave_status_index.aspx");
            // Opening the request by its start date and posting btn_save sends it, and it turns
            // InProcess like a direct application.
            Assert.Contains("Your application has been sent for approval", employee.Post(employee.Post(mine, InRow(mine, from, "lnk_edit")), "btn_save").Text);
            Assert.Matches("<td>" + from + "</td>.*?<td>3</td><td>InProcess</td>", Regex.Replace(employee.Get("/ESS/leave_status_index.aspx").Html, "\\s+", ""));
        }

        [Fact]
        public void Supervisor_approves_from_the_bell_and_the_employee_sees_it_approved()
        {
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            string note = "Approve me " + Tag;
            Apply(employee, note, out _);
            var admin = new Browser();
            // The bell on the admin's home page carries the request of Emma Jones applied for just
            // above.
            var request = OpenBell(admin, admin.Login(Users.Admin, Users.AdminPassword), "Leave Approval Notification From Emma Jones");
            // The approver sees a read-only copy whose fields carry the comment and absence
            // category of the request.
            Assert.Equal("/ESS/Leave_ReadOnly.aspx", request.Path);
            Assert.Equal(note, request.Value("txtcomment"));
            Assert.Equal("Annual", request.Value("txtabs_catgory"));
            // The reason typed by the approver travels back and is read on the employee's status
            // page.
            Assert.Contains("Request has been Accepted", admin.Post(request, "Btnapprove", ("txtreason", "Enjoy " + Tag)).Text);
            // The employee's bell is read from the employee dashboard, not from the login answer.
            var status = OpenBell(employee, employee.Get("/HR/Dashboard/EmployeeDashboard.aspx"), "Your Application has been Approved");
            Assert.Equal("/Ess/Leave_status.aspx", status.Path);
            Assert.Equal(note, status.Value("txtcomment"));
            Assert.Contains(">Approved<", status.Html);
            Assert.Equal("Enjoy " + Tag, status.Value("txtreason"));
        }

        [Fact]
        public void Rejected_request_is_marked_rejected_and_the_employee_is_told()
        {
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            string note = "Reject me " + Tag;
            Apply(employee, note, out string from);
            var admin = new Browser();
            var request = OpenBell(admin, admin.Login(Users.Admin, Users.AdminPassword), "Leave Approval Notification From Emma Jones");
            Assert.Equal(note, request.Value("txtcomment"));
            Assert.Contains("Request has been Rejected", admin.Post(request, "btn_reject", ("txtreason", "Busy month")).Text);
            // A rejection reaches the employee through a bell with its own subject, and the
            // request row in My requests turns Rejected.
            var status = OpenBell(employee, employee.Get("/HR/Dashboard/EmployeeDashboard.aspx"), "Your Application has been Rejected");
            Assert.Contains(">Rejected<", status.Html);
            Assert.Matches("<td>" + from + "</td>.*?<td>Rejected</td>", Regex.Replace(employee.Get("/ESS/leave_status_index.aspx").Html, "\\s+", ""));
        }

        [Fact]
        public void Balance_accrues_by_band_and_an_approved_absence_is_subtracted()
        {
            var employee = new Browser();
            var home = employee.Login(Users.Employee, Users.EmployeePassword);
            var before = Menu(employee, home, "/HR/People/emp_accrual_plan.aspx");
            Assert.Equal("Annual Leave Plan", before.Value("txt_name"));
            // Emma joined on 01-03-2021: the band of 5 years and more gives 25 days a year, pro rata
            var today = DateTime.Today;
            // Pro rata to today: 25 days times day of year over days in the year, rounded to two
            // places; e.g. on 1 March of a non-leap year 25 × 60 / 365 = 4.1096, shown as 4.11.
            double accrued = Math.Round(25.0 * (today.DayOfYear) / (DateTime.IsLeapYear(today.Year) ? 366 : 365), 2);
            Assert.Contains("<td>Accrued</td><td>" + today.ToString("dd-MM-yyyy") + "</td><td>" + accrued.ToString("0.00") + "</td><td>Add</td>", before.Html);
            // net is the plan's net entitlement as the page shows it.
            decimal net = decimal.Parse(before.Value("txt_net_ent"));
            // the plan's accrued days less its taken days
            decimal taken = decimal.Parse(Regex.Match(before.Html, "<td>Annual Leave Plan</td><td>Annual Leave Plan</td><td>[^<]*</td><td>([\\d.]+)</td><td>Subtract</td>").Groups[1].Value);
            Assert.Equal((decimal)accrued - taken, net);
            var hr = new Browser();
            hr.Login(Users.Admin, Users.AdminPassword);
            string jan1 = new DateTime(today.Year, 1, 1).ToString("dd-MM-yyyy");
            // HR records a one-day absence on 1 January for person 2 with type 1; for the balance
            // to drop, person 2 has to be the logged-in employee and type 1 a type the plan
            // subtracts.
            hr.Post(hr.Get("/Leave/Absence Detail/PER_ABSENCE_ATTENDANCES.aspx"), "btnSave", ("txt_PERSON_ID", "2"), ("hid_assign", "2"),
                ("hid_ABSENCE_ATTENDANCE_TYPE_ID", "1"), ("txt_EFFECTIVE_START_DATE", jan1), ("txt_EFFECTIVE_END_DATE", jan1), ("txt_COMMENTS", "Balance " + Tag));
            // One day taken lowers the net entitlement by exactly 1.
            Assert.Equal(net - 1, decimal.Parse(employee.Get("/HR/People/emp_accrual_plan.aspx").Value("txt_net_ent")));
        }

        [Fact]
        public void Leave_status_report_lists_own_requests_by_status()
        {
            var employee = new Browser();
            var home = employee.Login(Users.Employee, Users.EmployeePassword);
            string note = "Report " + Tag;
            Apply(employee, note, out string from);
            var report = Menu(employee, home, "/ESS/RPT_leave_status.aspx");
            // btn runs the report with the status and leave type filters; its rows show start
            // date, status and comment.
            var inProcess = employee.Post(report, "btn", ("ddl_status", "In Process"), ("ddl_leave_type", "1"));
            Assert.Matches("<td>" + from + "</td>.*?<td>In Process</td><td>" + note + "</td>", inProcess.Html);
            // Filtering on Approved leaves out the fresh request, which is still In Process.
            Assert.DoesNotContain(note, employee.Post(report, "btn", ("ddl_status", "Approved")).Html);
        }

        [Fact]
        public void Dashboard_shows_requests_in_process_and_counts_approved_days_by_department()
        {
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            Apply(employee, "Dashboard " + Tag, out string from);
            var admin = new Browser();
            var home = admin.Login(Users.Admin, Users.AdminPassword);
            var dashboard = Menu(admin, home, "/Leave/Dashboard/Leave_in_process.aspx");
            // Whitespace is stripped, so names read EmmaJones and AdamSmith; the row must show
            // this request's start date and 3 days.
            Assert.Matches("<td>EmmaJones</td><td>HumanResources</td><td>AnnualLeave</td><td>" + from + "</td>.*?<td>3</td><td>AdamSmith</td>",
                Regex.Replace(dashboard.Html, "\\s+", ""));
            // approved sick days of Finance in January: HR records two more for Olivia
            string row = "<td>Finance</td><td>1</td><td>January</td><td>Sick Leave</td><td>(\\d+)</td><td>(\\d+)</td>";
            // stats reopens the management dashboard each time and reads the two numbers of
            // Finance's January Sick Leave row, or (0, 0) when no such row exists yet.
            Func<(int, int)> stats = () =>
            {
                var m = Regex.Match(Menu(admin, home, "/Leave/Dashboard/leave_management_dashboard.aspx").Html, row);
                return m.Success ? (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)) : (0, 0);
            };
            var before = stats();
            // jan is 01-01 of this year, and "02" + jan.Substring(2) replaces the day, e.g.
            // 01-01-2026 becomes 02-01-2026, so the absence spans two days.
            string jan = new DateTime(DateTime.Today.Year, 1, 1).ToString("dd-MM-yyyy");
            admin.Post(admin.Get("/Leave/Absence Detail/PER_ABSENCE_ATTENDANCES.aspx"), "btnSave", ("txt_PERSON_ID", "4"), ("hid_assign", "4"),
                ("hid_ABSENCE_ATTENDANCE_TYPE_ID", "2"), ("txt_EFFECTIVE_START_DATE", jan), ("txt_EFFECTIVE_END_DATE", "02" + jan.Substring(2)));
            // One more absence and two more days for Finance in January.
            Assert.Equal((before.Item1 + 1, before.Item2 + 2), stats());
        }

        [Fact]
        public void Workflow_set_up_gets_an_approval_line_that_is_edited_and_removed()
        {
            var admin = new Browser();
            var home = admin.Login(Users.Admin, Users.AdminPassword);
            var index = Menu(admin, home, "/Work_Flow/WF_SETUP_index.aspx");
            // an inactive set-up of the leave process: the live approval stays as it is
            var header = admin.Post(admin.Post(index, "btn_addnew"), "Btnsave", ("ddlformfuncname", "lv_prc_1"), ("ddlactive", "N"));
            Assert.Contains("successfully saved", header.Text);
            var line = admin.Post(header, "btndetail");
            Assert.Equal("/Work_Flow/WF_.aspx", line.Path);
            // The line's URL carries Tag, so its row is unique to the run and can be found by
            // InRow.
            string url = "/ESS/Leave_ReadOnly.aspx?t=" + Tag;
            Assert.Contains("successfully saved", admin.Post(line, "Btnsave", ("txtsequence", "1"), ("ddluser", "1"), ("txturl", url)).Text);
            var lines = admin.Post(line, "btn_cancel");
            // User 1 is listed as admin beside the URL.
            Assert.Contains("<td>admin</td><td>" + url + "</td>", lines.Html);
            var edit = admin.Post(lines, InRow(lines, url, "lnk_edit"));
            Assert.Equal(url, edit.Value("txturl"));
            Assert.Matches("<option selected=\"selected\" value=\"1\">admin", edit.Html);
            // Cancel from the edit returns to the lines, from whose delete link the row is
            // removed.
            lines = admin.Post(edit, "btn_cancel");
            // The delete response no longer contains the URL.
            Assert.DoesNotContain(url, admin.Post(lines, InRow(lines, url, "lnk_delete")).Html);
        }
    }
}
