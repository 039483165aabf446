/*
 * Drives the portal's HR pages end to end through a logged-in Browser: tests post forms as a user
 * would and check the returned HTML with string and regex matches. Many of them first create a
 * fresh employee whose number and names carry the per-run Run suffix, so rows from earlier runs
 * never match. Href, Person and InRow find the address an onclick opens, a person's page from the
 * people list, and the client id of a control in a grid row. NewPerson and Hired build the
 * starting records. Other tests rely on records the database already holds, such as E001 Adam
 * Smith, E004 and Noah Brown's attendance.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>People, what hangs on a person, the employee reports and attendance.</summary>
    public class HrPeopleTests
    {
        /// <summary>
        /// Six hex characters of a new Guid, set once when the class loads, so every test in one
        /// run shares the same suffix. It is appended to employee numbers, names and texts so that
        /// a regex for one run's rows cannot match another run's.
        /// </summary>
        static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>Logs the admin in and opens a page the HR menu links to.</summary>
        static (Browser, Page) FromMenu(string url)
        {
            // A new Browser per call, so each test gets its own login session.
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            // Fails unless the home page links to the page, so the test also proves the menu
            // offers it before going there.
            Assert.Contains("<a href='" + url, home.Html);
            return (browser, browser.Get(url));
        }

        /// <summary>The address an anchor's onclick sends the browser to, from the page it sits on.</summary>
        static string Href(Page page, string anchor) =>
            new Uri(new Uri(page.Url), WebUtility.HtmlDecode(Regex.Match(Page.Attr(page.Tag(anchor), "onclick"), "href='([^']*)'").Groups[1].Value)).PathAndQuery;

        /// <summary>The client id of a control in the grid row that shows text.</summary>
        static string InRow(Page page, string text, string control)
        {
            // Finds the first row whose cell holds exactly the text, since the text must sit
            // between '>' and '<'. The tempered `(?:(?!</tr>).)*` parts stop the match from
            // running into a later row, and Singleline lets '.' cross line breaks inside a row.
            var row = Regex.Match(page.Html, "<tr[^>]*>(?:(?!</tr>).)*>" + Regex.Escape(text) + "<(?:(?!</tr>).)*</tr>", RegexOptions.Singleline);
            Assert.True(row.Success, text + " not listed on " + page.Url);
            // Takes the first id in that row ending in "_" plus the control name, optionally
            // followed by "_" and digits, a suffix some grids add to a bound row's ids. When no
            // control matches, the result is an empty string.
            return Regex.Match(row.Value, "id=\"([^\"]*_" + control + "(?:_\\d+)?)\"").Groups[1].Value;
        }

        /// <summary>A new employee entered on the person page; returns the saved page.</summary>
        static Page NewPerson(Browser browser, string number, string first)
        {
            // The form for a new person is reached by following the onclick address of the list's
            // aNew anchor, not a fixed URL.
            var form = browser.Get(Href(browser.Get("/HR/People/Index.aspx"), "aNew"));
            // Dates go in as dd-MM-yyyy, the format the list later shows (01-03-2024). The values
            // 1 for business group and person type are the ones the list later shows as Employee.
            var saved = browser.Post(form, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("ddl_PERSON_TYPE_ID", "1"),
                ("txt_EMPLOYEE_NUMBER", number), ("ddl_TITLE", "MR"), ("txt_FIRST_NAME", first), ("txt_LAST_NAME", "Tester"),
                ("ddl_gender", "M"), ("txt_DATE_OF_BIRTH", "15-06-1990"), ("txt_START_DATE", "01-03-2024"));
            // A save that shows no success message fails here, so callers can rely on the person
            // existing.
            Assert.Contains("successfully saved", saved.Text);
            return saved;
        }

        /// <summary>The person page of an employee, opened from the people list.</summary>
        static Page Person(Browser browser, string number) => browser.Get("/HR/People/" +
            WebUtility.HtmlDecode(Regex.Match(browser.Get("/HR/People/Index.aspx").Html, number + "<.*?href='([^']*)'").Groups[1].Value));

        /// <summary>
        /// A person is saved, found in the list, corrected in place and given a picture, and each
        /// change is read back.
        /// </summary>
        [Fact]
        public void Person_is_entered_corrected_and_given_a_picture()
        {
            var (browser, index) = FromMenu("/HR/People/Index.aspx");
            NewPerson(browser, "P" + Run, "Pat" + Run);
            var list = browser.Get("/HR/People/Index.aspx");
            // " +" accepts one or more spaces between first and last name in the list cell.
            Assert.Matches("P" + Run + "</td><td>Pat" + Run + " +Tester</td><td>Employee</td><td>M</td><td>01-03-2024", list.Html);
            var edit = Person(browser, "P" + Run);
            Assert.Equal("Pat" + Run, edit.Value("txt_FIRST_NAME"));
            // The age field is filled from the birth date, so the test only checks that it holds
            // digits.
            Assert.Matches("^\\d+$", edit.Value("txt_age"));
            Assert.Contains("successfully updated", browser.Post(edit, "btn_correct", ("txt_OFFICE_NUMBER", "B-12")).Text);
            // The upload is queued on the browser and goes with the next post, the picture save
            // below.
            browser.Files.Add(("FileUpload1", "me.png", new byte[] { 0x89, 0x50, 0x4E, 0x47 }));
            var pic = browser.Post(edit, "btnSave_pic", ("txt_filename", "me"));
            string src = Page.Attr(pic.Tag("img_profile"), "src");
            // The picture is stored under a folder named for the employee, emp- followed by
            // digits.
            Assert.Matches("^/Images/emp-\\d+/me.png$", src);
            // Fetching the src proves the file was written where the page points.
            Assert.Equal(200, browser.Get(src).Status);
            // Reloads the edit page by its path and query to show the office number correction was
            // stored, not just echoed back.
            Assert.Equal("B-12", browser.Get(new Uri(edit.Url).PathAndQuery).Value("txt_OFFICE_NUMBER"));
        }

        /// <summary>
        /// Update at a future working date starts a new row from that date and closes the earlier
        /// row the day before.
        /// </summary>
        [Fact]
        public void Person_updated_at_a_later_working_date_keeps_the_earlier_row()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            var person = NewPerson(browser, "H" + Run, "Hal" + Run);
            // The correction posts office "Old", and on the page it returns the working date is
            // moved to 01-01-2031.
            browser.Post(browser.Post(person, "btn_correct", ("txt_OFFICE_NUMBER", "Old")), "btn_submit", ("txt_effective_date", "01-01-2031"));
            try
            {
                // Update at working date 01-01-2031 makes a new row, unlike btn_correct, which
                // changes the current one.
                Assert.Contains("successfully updated", browser.Post(Person(browser, "H" + Run), "btn_update", ("txt_OFFICE_NUMBER", "New")).Text);
                var later = Person(browser, "H" + Run);
                Assert.Equal(("New", "01-01-2031"), (later.Value("txt_OFFICE_NUMBER"), later.Value("txt_EFFECTIVE_START_DATE")));
                browser.Post(later, "btn_reset");   // back to today, where the earlier row holds
                var earlier = Person(browser, "H" + Run);
                // The earlier row ends on 2030-12-31, the day before the new row starts; the end
                // date field shows yyyy-MM-dd, unlike the dd-MM-yyyy inputs.
                Assert.Equal(("Old", "2030-12-31"), (earlier.Value("txt_OFFICE_NUMBER"), earlier.Value("txt_EFFECTIVE_END_DATE")));
            }
            finally { browser.Post(browser.Get("/HR/People/Index.aspx"), "btn_reset"); }
        }

        /// <summary>
        /// The assignment is saved with a supervisor picked through the list of values, then
        /// corrected and updated.
        /// </summary>
        [Fact]
        public void Assignment_is_entered_with_a_supervisor_then_corrected()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            var person = NewPerson(browser, "A" + Run, "Asa" + Run);
            var form = browser.Get(Href(person, "btn_assignment"));
            // Posting the LOV button returns a page whose script opens the lookup window; the test
            // checks that script, then loads the lookup URL itself as the window would.
            var lov = browser.Post(form, "btn_lov_SUP");
            Assert.Contains("window.open('/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo'", lov.Html);
            Assert.Contains(">E001<", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info&hinfo=lov_rtn_hinfo").Html);
            // The supervisor fields carry what the lookup would return: name, worker number E001
            // and hidden person id 1.
            var saved = browser.Post(lov, "btnSave", ("ddl_ORGANIZATION_ID", "2"), ("ddl_JOB_ID", "2"), ("ddl_POSITION_ID", "12"),
                ("ddl_GRADE_ID", "1"), ("ddl_LOCATION_ID", "1"), ("ddl_PAYROLL_ID", "1"), ("ddl_ASSIGNMENT_STATUS_TYPE_ID", "1"),
                ("txt_ASSIGNMENT_NUMBER", "A" + Run), ("txt_SupervisorName", "Adam Smith"), ("txt_sup_workerno", "E001"),
                ("hid_sup_person_id", "1"), ("chk_PRIMARY_FLAG", "on"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.DoesNotContain("Error", saved.Text);   // the basic pay entry of grade 1 was made too

            var edit = browser.Get(Href(Person(browser, "A" + Run), "btn_assignment"));
            Assert.Equal("A" + Run, edit.Value("txt_ASSIGNMENT_NUMBER"));
            Assert.Equal("E001", edit.Value("txt_sup_workerno"));
            Assert.Contains("successfully updated", browser.Post(edit, "btn_correct", ("ddl_ORGANIZATION_ID", "3")).Text);
            // After the correction, organization 3 shows selected as Finance on a fresh load.
            Assert.Contains("<option selected=\"selected\" value=\"3\">Finance", browser.Get(new Uri(edit.Url).PathAndQuery).Html);
            // a new grade by Update: the page also looks up the accrual plan (the one plan) to end and make again its entry
            var updated = browser.Post(browser.Get(new Uri(edit.Url).PathAndQuery), "btn_update", ("ddl_GRADE_ID", "2"));
            Assert.Contains("successfully updated", updated.Text);
            Assert.DoesNotContain("Error", updated.Text);
        }

        /// <summary>
        /// An address is saved with a country and city, shown in the person's address list, edited
        /// and kept apart from other people's addresses.
        /// </summary>
        [Fact]
        public void Address_is_entered_with_country_and_city_then_edited()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            NewPerson(browser, "D" + Run, "Dee" + Run);
            var index = browser.Post(Person(browser, "D" + Run), "btn_address");
            // Posting ddl_cntry with value 1 is the dropdown's own postback, which fills the city
            // list before city 2 is chosen.
            var form = browser.Post(browser.Post(index, "btn_addnew"), "ddl_cntry", ("ddl_cntry", "1"));
            string line = Run + " Canal Road";
            var saved = browser.Post(form, "btn_save", ("txt_d_address_type", "Home"), ("txt_add_line1", line), ("ddl_city", "2"),
                ("chk_primary_flag", "on"));
            Assert.Contains("successfully saved", saved.Text);
            var list = browser.Post(saved, "btn_cancel");
            // The list shows country 1 as Pakistan and city 2 as Lahore.
            Assert.Matches("Dee" + Run + " +Tester</td><td>Home</td><td>" + line + "</td><td>Lahore</td><td>Pakistan</td>", list.Html);
            var edit = browser.Post(list, InRow(list, line, "lnk_edit"));
            Assert.Contains("<option selected=\"selected\" value=\"2\">Lahore", edit.Html);
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_postal_code", "54000")).Text);
            // The edit link's id was taken from the earlier list and is used again on the list
            // after cancel, so it relies on row ids staying the same.
            Assert.Equal("54000", browser.Post(browser.Post(edit, "btn_cancel"), InRow(list, line, "lnk_edit")).Value("txt_postal_code"));
            Assert.DoesNotContain(line, browser.Post(Person(browser, "E001"), "btn_address").Html);   // not listed under another person
        }

        /// <summary>
        /// The address button on the page NewPerson returns works at once, with no reload of the
        /// person page.
        /// </summary>
        [Fact]
        public void Address_is_entered_right_after_the_person_is_saved()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            var index = browser.Post(NewPerson(browser, "N" + Run, "Ned" + Run), "btn_address");
            var form = browser.Post(browser.Post(index, "btn_addnew"), "ddl_cntry", ("ddl_cntry", "1"));
            string line = Run + " Mall Road";
            var saved = browser.Post(form, "btn_save", ("txt_d_address_type", "Home"), ("txt_add_line1", line), ("ddl_city", "2"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Matches("Ned" + Run + " +Tester</td><td>Home</td><td>" + line + "</td>", browser.Post(saved, "btn_cancel").Html);
        }

        /// <summary>
        /// A contact is saved with a birth date 30 years before today, so the list shows age 30;
        /// then the mobile number is edited.
        /// </summary>
        [Fact]
        public void Contact_is_entered_for_a_person_with_its_age_from_the_birth_date()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            NewPerson(browser, "C" + Run, "Cal" + Run);
            var form = browser.Post(browser.Get(Href(Person(browser, "C" + Run), "acontact")), "btn_addnew");
            // The add form is filled with the person's own name, spaces between names allowed.
            Assert.Matches("^Cal" + Run + " +Tester$", form.Value("emp_name"));
            var saved = browser.Post(form, "btn_save", ("ddl_rel", "3"), ("ddl_type", "E"), ("ddl_title", "MS"), ("txt_first_name", "Kim" + Run),
                ("txt_lst_name", "Tester"), ("ddl_gender", "F"), ("txt_dob", DateTime.Today.AddYears(-30).ToString("dd-MM-yyyy")),
                ("txt_mob", "0300-1"), ("txt_strt_date", "01-01-2020"));
            Assert.Contains("successfully saved", saved.Text);
            var list = browser.Post(saved, "btn_bck");
            // Relation 3 shows as Spouse and type E as Emergency; the contact's name here has one
            // space only.
            Assert.Matches("Kim" + Run + " Tester</td><td>Spouse</td><td>Emergency</td><td>0300-1</td><td>30</td>", list.Html);
            var edit = browser.Post(list, InRow(list, "Kim" + Run + " Tester", "lnk_edit"));
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_mob", "0300-2")).Text);
            // Going back from the edit page shows the new mobile number, so the update was stored.
            Assert.Contains("Kim" + Run + " Tester</td><td>Spouse</td><td>Emergency</td><td>0300-2", browser.Post(edit, "btn_bck").Html);
            Assert.DoesNotContain("Kim" + Run, browser.Get(Href(Person(browser, "E001"), "acontact")).Html);   // not listed under another person
        }

        /// <summary>
        /// An attachment is saved, renamed, opened for edit and deleted from the person's
        /// attachment list.
        /// </summary>
        [Fact]
        public void Attachment_is_entered_renamed_and_deleted()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            NewPerson(browser, "T" + Run, "Tia" + Run);
            var form = browser.Post(browser.Get(Href(Person(browser, "T" + Run), "att")), "btn_addnew");
            var saved = browser.Post(form, "btn_save", ("att_type", "CV"), ("att_name", "Resume " + Run));
            Assert.Contains("successfully saved", saved.Text);
            // Posting save again on the page the first save returned updates the same record
            // rather than adding another.
            Assert.Contains("successfully updated", browser.Post(saved, "btn_save", ("att_name", "Resume 2 " + Run)).Text);
            var list = browser.Post(saved, "btn_cancel");
            Assert.Contains("<td>CV</td><td>Resume 2 " + Run + "</td><td>QUALIFICATION</td>", list.Html);
            Assert.Equal("Resume 2 " + Run, browser.Post(list, InRow(list, "Resume 2 " + Run, "lnk_edit")).Value("att_name"));
            Assert.Contains("deleted", browser.Post(list, InRow(list, "Resume 2 " + Run, "lnk_delete")).Text);
            // A fresh GET of the list confirms the delete was stored, not just hidden in the
            // response.
            Assert.DoesNotContain("Resume 2 " + Run, browser.Get(new Uri(list.Url).PathAndQuery).Html);
        }

        /// <summary>
        /// A qualification is saved, then a document is uploaded for it into the employee's image
        /// folder and fetched back.
        /// </summary>
        [Fact]
        public void Qualification_is_entered_with_a_document_in_the_persons_folder()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            var form = browser.Post(browser.Get(Href(NewPerson(browser, "Q" + Run, "Quin" + Run), "aQual")), "addnew");
            var saved = browser.Post(form, "btn_save", ("txt_title", "BSc " + Run), ("txt_grade", "A"), ("txt_awarding_body", "PU"),
                ("txt_awarded_date", "01-06-2012"));
            Assert.Contains("successfully saved", saved.Text);
            // The file content holds Run so the downloads below can be told apart from files of
            // other runs.
            browser.Files.Add(("att_file", "degree.pdf", System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 " + Run)));
            var docs = browser.Post(saved, "btn_att_save", ("txtatt_name", "Degree"));
            // The link is taken from the page, and both a plain GET of it and the grid's download
            // button must return the uploaded content.
            string link = Regex.Match(docs.Html, "<a href='(/Images/emp-\\d+/degree.pdf)'>Degree").Groups[1].Value;
            Assert.Contains(Run, browser.Get(link).Html);
            Assert.Contains(Run, browser.Post(docs, InRow(docs, "Degree", "lnk_download")).Html);
            var list = browser.Post(saved, "btn_cancel");
            Assert.Contains("BSc " + Run + "</td><td>A</td><td>PU</td><td>01-06-2012", list.Html);
            // The qualification's edit page shows the same document link.
            Assert.Contains(link, browser.Post(list, InRow(list, "BSc " + Run, "lnk_edit")).Html);
        }

        /// <summary>
        /// Deleting the only qualification must leave the list in the very response of the delete.
        /// </summary>
        [Fact]
        public void Last_qualification_deleted_leaves_the_list_at_once()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            var form = browser.Post(browser.Get(Href(NewPerson(browser, "K" + Run, "Kia" + Run), "aQual")), "addnew");
            var saved = browser.Post(form, "btn_save", ("txt_title", "MSc " + Run), ("txt_grade", "B"), ("txt_awarding_body", "PU"),
                ("txt_awarded_date", "01-06-2014"));
            Assert.Contains("successfully saved", saved.Text);
            var list = browser.Post(saved, "btn_cancel");
            var deleted = browser.Post(list, InRow(list, "MSc " + Run, "lnk_delete"));
            Assert.Contains("deleted", deleted.Text);
            Assert.DoesNotContain("MSc " + Run, deleted.Html);
        }

        /// <summary>
        /// A previous employer and a job there are saved, and each period is shown as years, months
        /// and days.
        /// </summary>
        [Fact]
        public void Previous_employer_and_job_are_entered_with_their_periods()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            NewPerson(browser, "E" + Run, "Eve" + Run);
            var form = browser.Post(browser.Get(Href(Person(browser, "E" + Run), "aPreEmp")), "btn_addnew");
            var saved = browser.Post(form, "btn_save", ("txt_employer_name", "Acme " + Run), ("ddl_cntry", "Pakistan"), ("ddl_type", "PRV"),
                ("txt_strt_date", "01-01-2015"), ("txt_end_date", "15-03-2018"));
            Assert.Contains("successfully saved", saved.Text);
            // 01-01-2015 to 15-03-2018: three years bring 01-01-2018, two months 01-03-2018, and
            // 14 days 15-03-2018, hence 3, 2 and 14.
            Assert.Equal(("3", "2", "14"), (saved.Value("txt_year"), saved.Value("txt_month"), saved.Value("txt_days")));
            var job = browser.Post(browser.Post(saved, "btn_addnew_dtl"), "btn_save", ("txt_jobname", "Clerk " + Run),
                ("txt_emp_category", "Permanent"), ("txt_strt_date", "01-01-2015"), ("txt_end_date", "31-12-2016"));
            Assert.Contains("successfully saved", job.Text);
            // 01-01-2015 to 31-12-2016 gives 1y to 01-01-2016, 11m to 01-12-2016, and 30d to
            // 31-12-2016.
            Assert.Contains("Clerk " + Run + "</td><td>Permanent</td><td>01-01-2015</td><td>31-12-2016</td><td>1y 11m 30d", browser.Post(job, "btn_cancel").Html);
            // The employer's list shows type PRV as Private and the same 3y 2m 14d as the form.
            Assert.Contains("Acme " + Run + "</td><td>Pakistan</td><td>Private</td><td>01-01-2015</td><td>15-03-2018</td><td>3y 2m 14d",
                browser.Get(Href(Person(browser, "E" + Run), "aPreEmp")).Html);
        }

        /// <summary>
        /// A payment method is added to the seeded employee E004's assignment, then its type is
        /// changed.
        /// </summary>
        [Fact]
        public void Bank_account_is_entered_from_the_assignment_then_edited()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            // btn_other on the assignment page opens the list of payment methods.
            var index = browser.Post(browser.Get(Href(Person(browser, "E004"), "btn_assignment")), "btn_other");
            // The bank dropdown posts back first so the branch list is filled before branch 1 is
            // sent.
            var form = browser.Post(browser.Post(index, "btn_addnew"), "ddl_bnk", ("ddl_bnk", "1"));
            var saved = browser.Post(form, "btn_save", ("txt_org_pay_name", "Salary " + Run), ("ddl_type", "BT"), ("txt_priority", "1"),
                ("ddl_pay_curr", "PKR"), ("ddl_bnk_branch", "1"), ("txt_acc_no", "AC-" + Run), ("ddl_acc_type", "2"), ("ddl_paye_type", "1"));
            Assert.Contains("successfully saved", saved.Text);
            var list = browser.Post(saved, "btn_cancel");
            // Type BT shows as Bank transfer, bank 1 as National Bank and branch 1 as Main Branch.
            Assert.Contains("Salary " + Run + "</td><td>Bank transfer</td><td>National Bank</td><td>Main Branch</td><td>AC-" + Run, list.Html);
            var edit = browser.Post(list, InRow(list, "Salary " + Run, "lnk_edit"));
            Assert.Contains("<option selected=\"selected\" value=\"1\">Main Branch", edit.Html);
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("ddl_type", "CHQ")).Text);
            Assert.Contains("Salary " + Run + "</td><td>Cheque</td>", browser.Post(edit, "btn_cancel").Html);
        }

        /// <summary>
        /// Amount and percentage survive a save and a reload of the edit page.
        /// </summary>
        [Fact]
        public void Bank_account_keeps_the_amount_and_percentage_entered()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            var index = browser.Post(browser.Get(Href(Person(browser, "E004"), "btn_assignment")), "btn_other");
            var form = browser.Post(browser.Post(index, "btn_addnew"), "ddl_bnk", ("ddl_bnk", "1"));
            var saved = browser.Post(form, "btn_save", ("txt_org_pay_name", "Bonus " + Run), ("ddl_type", "BT"), ("txt_priority", "2"),
                ("txt_d_amount", "1500.50"), ("txt_d_percentage", "25"),
                ("ddl_pay_curr", "PKR"), ("ddl_bnk_branch", "1"), ("txt_acc_no", "AB-" + Run), ("ddl_acc_type", "2"), ("ddl_paye_type", "1"));
            Assert.Contains("successfully saved", saved.Text);
            var list = browser.Post(saved, "btn_cancel");
            var edit = browser.Post(list, InRow(list, "Bonus " + Run, "lnk_edit"));
            // Parsing with the invariant culture and comparing decimals accepts the amount
            // whatever trailing zeros the field shows; 1500.5000 equals 1500.50m.
            Assert.Equal(1500.50m, decimal.Parse(edit.Value("txt_d_amount"), System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(25m, decimal.Parse(edit.Value("txt_d_percentage"), System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The employee gets an assignment, then a project with dates and a share, which is then
        /// changed from 60 to 40.
        /// </summary>
        [Fact]
        public void Project_is_picked_for_an_employee_then_its_share_changed()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            var person = NewPerson(browser, "J" + Run, "Jo" + Run);
            var asg = browser.Post(browser.Get(Href(person, "btn_assignment")), "btnSave", ("ddl_ORGANIZATION_ID", "2"), ("ddl_JOB_ID", "2"),
                ("ddl_POSITION_ID", "12"), ("ddl_GRADE_ID", "1"), ("ddl_LOCATION_ID", "1"), ("ddl_ASSIGNMENT_STATUS_TYPE_ID", "1"));
            var form = browser.Get(Href(asg, "apro"));
            Assert.Matches("Project Assign to Jo" + Run, form.Text);
            // the first grid row's controls (Mono numbers a bound row's ids)
            string Id(Page page, string control) => Regex.Match(page.Html, "id=\"[^\"]*_(ctl02_" + control + "(?:_0)?)\"").Groups[1].Value;
            Assert.Contains("window.open('/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info'", browser.Post(form, Id(form, "btn_lov")).Html);
            Assert.Contains(">Project Alpha<", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Html);
            // Field names are the first row's ids, so the values land in that grid row.
            var saved = browser.Post(form, "btnSave", (Id(form, "txt_pro"), "01.100"), (Id(form, "txt_date_frm"), "01-01-2024"),
                (Id(form, "txt_date_to"), "31-12-2024"), (Id(form, "txt_per"), "60"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Equal(("01.100", "01-01-2024", "60"), (saved.Value(Id(saved, "txt_pro")), saved.Value(Id(saved, "txt_date_frm")), saved.Value(Id(saved, "txt_per"))));
            Assert.Contains("successfully updated", browser.Post(saved, "btnSave", (Id(saved, "txt_per"), "40")).Text);
            // A fresh load of the page shows 40, so the change was stored.
            var again = browser.Get(new Uri(saved.Url).PathAndQuery);
            Assert.Equal("40", again.Value(Id(again, "txt_per")));
        }

        /// <summary>A new employee with an assignment; returns the saved assignment page.</summary>
        static Page Hired(Browser browser, string number, string first) =>
            browser.Post(browser.Get(Href(NewPerson(browser, number, first), "btn_assignment")), "btnSave", ("ddl_ORGANIZATION_ID", "3"),
                ("ddl_JOB_ID", "2"), ("ddl_POSITION_ID", "13"), ("ddl_GRADE_ID", "1"), ("ddl_LOCATION_ID", "2"), ("ddl_ASSIGNMENT_STATUS_TYPE_ID", "1"),
                ("txt_EFFECTIVE_START_DATE", "01-03-2024"));

        /// <summary>
        /// Employment ended yesterday is recorded, drops the employee from the current list, and
        /// comes back when reversed.
        /// </summary>
        [Fact]
        public void Employment_is_ended_then_the_termination_reversed()
        {
            var (browser, _) = FromMenu("/HR/People/Index.aspx");
            var form = browser.Get(Href(Hired(browser, "X" + Run, "Xia" + Run), "btn_end_emp"));
            Assert.Equal("Xia" + Run + " Tester", form.Value("txt_emp_name"));
            string yesterday = DateTime.Today.AddDays(-1).ToString("dd-MM-yyyy");
            // The accepting person is E001 Adam Smith by id, name and number; the end date is
            // yesterday so the assignment is already over today.
            var saved = browser.Post(form, "btn_trm", ("txt_reason", "Resigned " + Run), ("txt_actual", yesterday),
                ("hid_per_id", "1"), ("txt_acc_name", "Adam Smith"), ("txt_acc_num", "E001"));
            Assert.Contains("successfully saved", saved.Text);
            // The end button is disabled after a save, so the same form cannot end the employment
            // twice.
            Assert.Contains("disabled", saved.Tag("btn_trm"));
            Assert.DoesNotContain("X" + Run + "<", browser.Get("/HR/People/employee_information.aspx").Html);   // the assignment ended
            var list = browser.Get("/HR/People/End_Employeement_Index.aspx");
            Assert.Matches("X" + Run + "</td><td>Xia" + Run + " +Tester</td><td>", list.Html);
            Assert.Contains("</td><td>" + yesterday + "</td><td>Resigned " + Run + "</td><td>Adam Smith</td>", list.Html);
            // Reversing takes the row off the ended list and puts the employee back on the
            // information page.
            Assert.Contains("Termination has been Reversed", browser.Post(list, InRow(list, "Resigned " + Run, "lnk_reverse")).Text);
            Assert.DoesNotContain("Resigned " + Run, browser.Get("/HR/People/End_Employeement_Index.aspx").Html);
            Assert.Contains("X" + Run + "<", browser.Get("/HR/People/employee_information.aspx").Html);
        }

        /// <summary>
        /// A hire shows with organization Finance, job Officer, position Accountant, Grade 1 and
        /// location BO.
        /// </summary>
        [Fact]
        public void Employee_information_lists_a_new_hire_where_he_works()
        {
            var (browser, _) = FromMenu("/HR/People/employee_information.aspx");
            Hired(browser, "I" + Run, "Ian" + Run);
            Assert.Matches("I" + Run + "</td><td>Ian" + Run + " +Tester</td><td>Finance</td><td>Officer</td><td>Accountant</td><td>Grade 1</td><td>BO</td>",
                browser.Get("/HR/People/employee_information.aspx").Html);
        }

        /// <summary>
        /// Both employee reports list the new hire, and the department filter removes him.
        /// </summary>
        [Fact]
        public void Employee_list_reports_show_a_new_hire()
        {
            var (browser, _) = FromMenu("/HR/People/Rpt_Employee_list.aspx");
            Hired(browser, "L" + Run, "Lee" + Run);
            string row = "L" + Run + "</td><td>Lee" + Run + " +Tester</td><td>M</td><td>15-06-1990</td><td>01-03-2024</td><td>Main Business Group</td><td>Finance</td>";
            Assert.Matches(row, browser.Get("/HR/People/Rpt_Employee_list.aspx").Html);
            // Posting the business group dropdown fills the department list, in which Finance must
            // appear.
            var filters = browser.Post(browser.Get("/HR/People/Employee_report.aspx"), "ddl_busines_g", ("ddl_busines_g", "1"));
            Assert.Contains(">Finance</option>", filters.Html);
            // Run with no department chosen, the report includes the new hire's row.
            Assert.Matches(row, browser.Post(filters, "btn_run").Html);
            var payroll = browser.Post(filters, "btn_run", ("ddl_dept", "413"));   // the department chosen: Payroll Accounts
            Assert.Contains("E413</td><td>Sara Malik</td>", payroll.Html);
            Assert.DoesNotMatch(row, payroll.Html);
        }

        /// <summary>
        /// Department 3 with position 13, as set by Hired, finds the hire; job 1 does not, as Hired
        /// uses job 2.
        /// </summary>
        [Fact]
        public void Employee_detail_report_filters_by_department_and_job()
        {
            var (browser, form) = FromMenu("/HR/People/RPT_employee_detail.aspx");
            Hired(browser, "R" + Run, "Rae" + Run);
            string row = "R" + Run + "</td><td>Rae" + Run + " +Tester</td><td>M</td><td>15-06-1990</td>";
            Assert.Matches(row + ".*?<td>Finance</td><td>Officer</td><td>Accountant</td><td>Grade 1</td><td>BO</td>",
                browser.Post(form, "btn_run", ("ddl_dept", "3"), ("ddl_position", "13")).Html);
            Assert.DoesNotMatch(row, browser.Post(form, "btn_run", ("ddl_job", "1")).Html);
        }

        /// <summary>
        /// The termination report lists an end with a future date, after a column of some date in
        /// dd-MM-yyyy.
        /// </summary>
        [Fact]
        public void Termination_report_lists_an_ended_employment()
        {
            var (browser, report) = FromMenu("/HR/People/RPT_Termination.aspx");
            var form = browser.Get(Href(Hired(browser, "Z" + Run, "Zed" + Run), "btn_end_emp"));
            browser.Post(form, "btn_trm", ("txt_reason", "Retired " + Run), ("txt_actual", "30-06-2031"));
            Assert.Matches("Z" + Run + "</td><td>Zed" + Run + " +Tester</td><td>\\d\\d-\\d\\d-\\d{4}</td><td>Retired " + Run + "</td>.*?<td>30-06-2031</td>",
                browser.Post(report, "btn_run").Html);
        }

        /// <summary>
        /// Set once when the class loads, in the dd-MM-yyyy form the attendance inputs and lists
        /// use.
        /// </summary>
        static readonly string Today = DateTime.Today.ToString("dd-MM-yyyy");

        /// <summary>
        /// An employee records a manual punch-out and sees it on his own dashboard.
        /// </summary>
        [Fact]
        public void Employee_punches_out_by_hand_and_sees_it_on_the_dashboard()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Employee, Users.EmployeePassword);
            Assert.Contains("<a href='/HR/Attendance/Attendance_Setup.aspx", home.Html);
            var form = browser.Get("/HR/Attendance/Attendance_Setup.aspx");
            Assert.Equal("Emma Jones", form.Value("txt_emp_name"));
            // After the out punch at 23:59:00 the save button comes back disabled.
            Assert.Contains("disabled", browser.Post(form, "btn_save", ("ddl_type", "O"), ("txt_in_out", "23:59:00")).Tag("btn_save"));
            // The dashboard row for today has a word column, an in time of digits and colons, and
            // the out time without seconds.
            Assert.Matches(Today + "</td><td>\\w+</td><td>[0-9:]+</td><td>23:59</td>", browser.Get("/HR/Dashboard/EmployeeDashboard.aspx").Html);
        }

        /// <summary>
        /// The late list for today shows Noah Brown at 09:25 against 09:00, and a verify with a
        /// reason is kept.
        /// </summary>
        [Fact]
        public void Late_arrival_is_listed_then_verified_with_a_reason()
        {
            var (browser, form) = FromMenu("/HR/Attendance/ATTENDANCE_LATE_EMPLOYEE.aspx");
            var list = browser.Post(form, "btn_get", ("txt_strt_date", Today), ("txt_date_to", Today));
            // The row starts with employee 103 and shows the date as yyyy-MM-dd, though the
            // filters take dd-MM-yyyy.
            Assert.Contains("103</td><td>Noah Brown</td><td>" + DateTime.Today.ToString("yyyy-MM-dd") + "</td><td>09:25</td><td>09:00</td>", list.Html);
            Assert.DoesNotContain("<td>101</td>", list.Html);   // E001 came at 09:00 sharp
            // The check box and reason are sent by their client ids in Noah Brown's row, so only
            // that row is verified.
            var done = browser.Post(list, "btn_updt", (InRow(list, "Noah Brown", "chk"), "on"), (InRow(list, "Noah Brown", "txt_reason"), "Traffic " + Run));
            Assert.Contains("Attendance Verified Successfully", done.Text);
            // Re-running the same filter shows the row still checked and holding the reason.
            var again = browser.Post(form, "btn_get", ("txt_strt_date", Today), ("txt_date_to", Today));
            Assert.Contains("checked", again.Tag(InRow(again, "Noah Brown", "chk")));
            Assert.Equal("Traffic " + Run, again.Value(InRow(again, "Noah Brown", "txt_reason")));
        }

        /// <summary>
        /// The chosen report file is passed as the dropdown value, and the page keeps the dates
        /// entered.
        /// </summary>
        [Fact]
        public void Attendance_report_runs_the_report_chosen_for_the_dates()
        {
            var (browser, form) = FromMenu("/Report/Attendance/attendance_all_employees.aspx");
            var report = browser.Post(form, "btn_run", ("ddl_att", "~/Report/Attendance/RPT_Attendance_Register.rdlc"), ("txt_frm", Today), ("txt_dateto", Today));
            Assert.Contains("RPT_Attendance_Register", report.Text);
            // In this report Noah Brown is E003, in the Human Resources department, arriving at
            // 09:25.
            Assert.Contains("E003</td><td>Noah Brown</td><td>Human Resources</td><td>" + Today + "</td><td>09:25</td>", report.Html);
            Assert.Equal(Today, report.Value("txt_frm"));
        }
    }
}
