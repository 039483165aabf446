/*
 * End-to-end tests drive the web application's recruitment pages through Browser sessions, one per
 * user, posting forms and asserting on the returned markup. The helpers chain into a pipeline:
 * Raise creates a requisition as the employee, and Approve accepts it as the admin from the
 * notification bell. Criterion and Plan set up marking and a plan, Apply submits a candidate from
 * an anonymous session, and Decide moves a candidate through each action stage. Records are told
 * apart by appending Tag, and rows, repeater items and control ids are found by regex in the
 * markup. Each step therefore depends on data that earlier steps saved through the application.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>Requisitions and their approval, recruitment set-up, the public job portal, screening,
    /// interviews, marks and hiring.</summary>
    public class RecruitmentTests
    {
        /// <summary>
        /// The format gives hours, minutes, seconds and milliseconds, so a run starting at
        /// 14:03:07.250 gives "140307250". Because the field is static readonly, it is computed
        /// once and shared by every test of the run. That is why each test also puts its own word
        /// before it, such as "Clerks " or "Plan ", to tell its records apart.
        /// </summary>
        static readonly string Tag = DateTime.Now.ToString("HHmmssfff");

        /// <summary>Opens the page of the menu whose link starts with url.</summary>
        static Page Menu(Browser browser, Page home, string url)
        {
            // The capture takes the whole href, including any query string after the given prefix,
            // so "/Venue.aspx" also matches "/Venue.aspx?id=3". Regex.Escape keeps the dots and
            // spaces of the path literal.
            var link = Regex.Match(home.Html, "<li><a href='(" + Regex.Escape(url) + "[^']*)'>");
            // The assertion fails when the signed-in user's menu has no link to the page, so it
            // also checks that the page is on that user's menu.
            Assert.True(link.Success, "no menu link to " + url);
            // The href is passed to Get as it is written in the markup.
            return browser.Get(link.Groups[1].Value);
        }

        /// <summary>The client id of control id in the grid row that shows text.</summary>
        static string InRow(Page page, string text, string id)
        {
            // Singleline lets the dot cross newlines, and the lazy match ends each row at its
            // first </tr>. Rows are tried in page order and the first one containing text wins, so
            // the text must be unique on the page. Inside the row, the id must end in an
            // underscore plus id, optionally followed by an underscore and digits. So "lnk_edit"
            // matches "GridView1_lnk_edit_3" but not "x_lnk_edit2".
            foreach (Match row in Regex.Matches(page.Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(text))
                    return Regex.Match(row.Value, "id=\"([^\"]*_" + id + "(?:_\\d+)?)\"").Groups[1].Value;
            // This is reached only when no row contains text.
            throw new InvalidOperationException("no row " + text + " on " + page.Url);
        }

        /// <summary>Follows the link of control id.</summary>
        static Page Follow(Browser browser, Page page, string id) =>
            browser.Get(new Uri(new Uri(page.Url), Page.Attr(page.Tag(id), "href")).PathAndQuery);

        /// <summary>The employee raises a requisition for vacancies of a position and sends it for approval; returns
        /// the requisition page.</summary>
        static Page Raise(Browser employee, string note, string vacancies = "2")
        {
            // The employee goes from the dashboard menu to the requisition index, then posts
            // btn_addnew to get an empty requisition form.
            var form = employee.Post(Menu(employee, employee.Get("/HR/Dashboard/EmployeeDashboard.aspx"),
                "/Recruitment/Recruitment Requisition/RequisitionIndex.aspx"), "btn_addnew");
            // The master record is saved first, with business group, requesting user and a date
            // range. The line is added on the page this save returns.
            var saved = employee.Post(form, "btn_save", ("ddl_busgroup", "1"), ("txt_req_date", "01-06-2026"),
                ("hid_req_by_user", "2"), ("txt_req_by_user", "employee"), ("txt_coment", note), ("txt_date_frm", "01-06-2026"),
                ("txt_due_date", "30-06-2026"));
            // Asserting here stops the helper at the failed step instead of failing later on a
            // page without the line.
            Assert.Contains("successfully saved", saved.Text);
            // One line is added for position 12, which the returned page shows as HR Officer, with
            // the vacancy count. The apply-before date is later checked on the portal's job
            // detail.
            var line = employee.Post(saved, "lnk_add_0", ("ddl_position_0", "12"), ("ddl_jobtitle_0", "2"),
                ("txt_vacancy_0", vacancies), ("ddl_careerlvl_0", "1"), ("txt_applybefore_0", "31-12-2099"),
                ("ddl_qual_0", "BA"), ("ddl_shift_0", "1"));
            // The returned page carries hid_requisition, which Pipeline reads as the requisition
            // id. It also carries the line's lnk_location_0 and lnk_skills_0 links.
            return employee.Post(line, "lnk_add_0");   // saved again: sent for approval
        }

        /// <summary>
        /// Covers the required-field check, the sent requisition, one location and one published
        /// skill on its line, and the Initiated status on the index.
        /// </summary>
        [Fact]
        public void Employee_raises_a_requisition_with_a_location_and_a_skill()
        {
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            var form = employee.Post(Menu(employee, employee.Get("/HR/Dashboard/EmployeeDashboard.aspx"),
                "/Recruitment/Recruitment Requisition/RequisitionIndex.aspx"), "btn_addnew");
            // A save with only a comment and no business group must come back with the
            // required-information message.
            Assert.Contains("Indicate required information", employee.Post(form, "btn_save", ("txt_coment", "No group")).Text);
            // Tag makes the note unique so the index assertion finds this run's requisition.
            string note = "Clerks " + Tag;
            var sent = Raise(employee, note);
            // The message is "updated" rather than "saved" because Raise's last post saves an
            // existing record again.
            Assert.Contains("successfully updated", sent.Text);
            // Position 12 stays selected after the second save.
            Assert.Contains("<option selected=\"selected\" value=\"12\">HR Officer</option>", sent.Html);
            // Follows the line's location link to a child page for that position.
            var places = Follow(employee, sent, "lnk_location_0");
            Assert.Equal("HR Officer", places.Value("txt_pos_name_0"));
            // Adds location 1 with 2 vacancies, the same count the line was raised with.
            var placed = employee.Post(places, "lnk_add_0", ("ddl_location_0", "1"), ("txt_vaccancies_0", "2"),
                ("ddl_city_0", "1"));
            Assert.Contains("successfully saved", placed.Text);
            Assert.Equal("2", placed.Value("txt_vaccancies_0"));
            // The skill is marked for publishing, with 10 total and 5 minimum marks. The portal
            // test expects a published skill on the job page.
            var skills = employee.Post(Follow(employee, sent, "lnk_skills_0"), "lnk_add_0", ("ddl_request_0", "SKILL"),
                ("txt_desc_0", "Typing " + Tag), ("txt_totalscore_0", "10"), ("txt_minscore_0", "5"),
                ("txt_sequence_0", "1"), ("chk_publish_0", "on"));
            Assert.Contains("successfully saved", skills.Text);
            Assert.Equal("Typing " + Tag, skills.Value("txt_desc_0"));
            var index = employee.Get("/Recruitment/Recruitment Requisition/RequisitionIndex.aspx");
            // All whitespace, newlines included, collapses to single spaces. This lets the lazy
            // pattern, which does not cross newlines without Singleline, run from the note's cell
            // to the status cell of the same row.
            Assert.Matches(note + "</td>.*?<td>Initiated</td>", Regex.Replace(index.Html, "\\s+", " "));
        }
    
        /// <summary>Opens the newest notification of the bell whose subject starts with subject.</summary>
        static Page OpenBell(Browser browser, Page home, string subject)
        {
            // The link button's id must contain both Rpt_notification and _LinkButton1, and the
            // subject must follow the tag's closing bracket directly. The subject goes into the
            // pattern unescaped. Regex.Match takes the first such link in markup order.
            var link = Regex.Match(home.Html, "id=\"([^\"]*Rpt_notification[^\"]*_LinkButton1[^\"]*)\"[^>]*>" + subject);
            Assert.True(link.Success, "no notification " + subject);
            // Posting back through the link button's id, on the page that showed it, opens the
            // notification's target page.
            return browser.Post(home, link.Groups[1].Value);
        }

        /// <summary>
        /// The requisition goes from the employee to the admin's bell and is accepted there. It
        /// then comes back to the employee as an approval notification and as the Approved status
        /// on the index.
        /// </summary>
        [Fact]
        public void Supervisor_approves_a_requisition_from_the_bell_and_the_employee_sees_it_approved()
        {
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            string note = "Approve " + Tag;
            Raise(employee, note);
            var admin = new Browser();
            // Login returns the landing page, so its bell is searched without another request.
            var request = OpenBell(admin, admin.Login(Users.Admin, Users.AdminPassword), "Required HR Officer");
            // The path is unescaped because the folder name contains a space, which the URL
            // carries encoded.
            Assert.Equal("/Recruitment/Recruitment Requisition/Recruitment_Requisition_ReadOnly.aspx", Uri.UnescapeDataString(request.Path));
            Assert.Equal(note, request.Value("txt_coment"));
            // The read-only line shows the position, the job title and the vacancy count 2 that
            // Raise uses by default.
            Assert.Contains("<td>HR Officer</td><td>Officer</td><td>2</td>", request.Html);
            Assert.Contains("Request has been Accepted", admin.Post(request, "btn_apr").Text);
            // The employee session opened before the approval is reused, and loading its dashboard
            // again picks up the new notification.
            var status = OpenBell(employee, employee.Get("/HR/Dashboard/EmployeeDashboard.aspx"), "Your Request Against " + note + " has been Approved");
            Assert.Equal(note, status.Value("txt_coment"));
            Assert.Matches(note + "</td>.*?<td>Approved</td>", Regex.Replace(employee.Get("/Recruitment/Recruitment Requisition/RequisitionIndex.aspx").Html, "\\s+", " "));
        }
    
        /// <summary>The admin approves the newest requisition from the bell; returns the admin's browser.</summary>
        static Browser Approve(string note)
        {
            // Each call signs the admin in on a new session.
            var admin = new Browser();
            var request = OpenBell(admin, admin.Login(Users.Admin, Users.AdminPassword), "Required HR Officer");
            // Checking the comment makes the helper fail when the first matching notification
            // belongs to another requisition, rather than approve the wrong one.
            Assert.Equal(note, request.Value("txt_coment"));
            // The response is not checked here; the supervisor test checks the acceptance message.
            admin.Post(request, "btn_apr");
            return admin;
        }

        /// <summary>A requisition raised by the employee and approved by the admin; returns the admin's browser.</summary>
        static Browser Approved(string note)
        {
            // Raise needs a signed-in employee, so a fresh session is opened.
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            Raise(employee, note);
            // Returns the admin's browser so callers go on acting as the admin.
            return Approve(note);
        }

        /// <summary>A candidate applies on the public portal (no login) for the newest vacancy of HR Officer with a CV.</summary>
        static Page Apply(string first, string last, string cvName = "cv.pdf")
        {
            // The visitor never signs in, so the portal pages must serve an anonymous session.
            var visitor = new Browser();
            // Searches by position 12, then opens the first title in the results.
            var jobs = visitor.Post(visitor.Get("/Portal/ViewJobs.aspx"), "btn_search", ("ddl_job", "12"));
            var job = visitor.Post(jobs, "lnk_title_0");
            // The file's content is text that starts with a PDF header and names the candidate.
            // The CV tests compare the served file to this exact text.
            visitor.Files.Add(("FileUpload1", cvName, System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 CV of " + first)));
            // The email is built from the first name. The mobile, salaries and notice period are
            // the values the screening list is asserted to show.
            return visitor.Post(job, "btn_save", ("txt_fname", first), ("txt_lname", last), ("txt_dob", "1990-05-01"), ("txt_mob", "0300-1234567"),
                ("txt_email", first + "@mail.example"), ("txt_curr_sal", "50000"), ("txt_exp_sal", "70000"), ("txt_notice_pr", "30"));
        }

        /// <summary>
        /// Checks that a vacancy reaches the public portal only once approved and shows its
        /// description and published skill there. It also checks that an anonymous visitor and a
        /// signed-in user can both apply.
        /// </summary>
        [Fact]
        public void Approved_vacancy_shows_on_the_public_portal_and_a_candidate_applies_with_a_cv()
        {
            string note = "Portal " + Tag;
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            // The requisition gets a published skill through its line's skills page before
            // approval.
            employee.Post(Follow(employee, Raise(employee, note), "lnk_skills_0"), "lnk_add_0", ("ddl_request_0", "SKILL"),
                ("txt_desc_0", "Filing " + Tag), ("txt_totalscore_0", "10"), ("txt_minscore_0", "5"), ("txt_sequence_0", "1"), ("chk_publish_0", "on"));
            var visitor = new Browser();
            var jobs = visitor.Post(visitor.Get("/Portal/ViewJobs.aspx"), "btn_search", ("ddl_job", "12"));
            // The search may return no title at all before approval; a title's page is checked
            // only when one exists.
            if (jobs.Tag("lnk_title_0") != null) Assert.DoesNotContain(note, visitor.Post(jobs, "lnk_title_0").Html);   // not yet approved
            // The admin browser that Approve returns is not needed here.
            Approve(note);
            var list = visitor.Get("/Portal/ViewJob.aspx");
            Assert.Contains(">HR Officer</a>", list.Html);
            // lbDetail_0 is the first job in the list.
            var detail = visitor.Post(list, "lbDetail_0");
            Assert.Contains("id=\"lbl_JobCategory\">HR Officer<", detail.Html);
            Assert.Contains("31-12-2099", detail.Html);
            // After approval a new search is made; its first title must now be this requisition's,
            // since the description must equal note.
            var job = visitor.Post(visitor.Post(visitor.Get("/Portal/ViewJobs.aspx"), "btn_search", ("ddl_job", "12")), "lnk_title_0");
            Assert.Equal(note, Regex.Match(job.Html, "id=\"lbl_desc\">([^<]*)<").Groups[1].Value);
            Assert.Contains("<li>Filing " + Tag + "</li>", job.Html);   // the published skill
            var sent = Apply("Sara" + Tag, "Malik");
            // After a successful submission the save button is rendered disabled.
            Assert.Contains("disabled", sent.Tag("btn_save"));
            // signed in, the same vacancy is applied for on its own page
            var admin = new Browser();
            admin.Login(Users.Admin, Users.AdminPassword);
            // Search, first title, then btn_apply take a signed-in user to a separate application
            // form.
            var form = admin.Post(admin.Post(admin.Post(admin.Get("/Portal/ViewJobs.aspx"), "btn_search", ("ddl_job", "12")), "lnk_title_0"), "btn_apply");
            Assert.Contains("Apply For HR Officer", form.Text);
            // The upload has a .docx name; its content is not checked afterwards.
            admin.Files.Add(("FileUpload1", "cv.docx", new byte[] { 80, 75, 3, 4 }));
            // This form names its fields differently from the anonymous one, for example
            // txt_frst_name rather than txt_fname.
            var applied = admin.Post(form, "btn_apply", ("txt_frst_name", "Omar" + Tag),
                ("txt_lst_name", "Butt"), ("txt_dob", "1992-02-02"), ("txt_email", "omar@mail.example"), ("txt_current_sal", "40000"), ("txt_exp_salary", "60000"));
            Assert.Contains("Your Application has been Submited Successfully", applied.Text);
        }
    
        /// <summary>
        /// An anonymous visitor saves a profile, then adds one work row and one education row,
        /// edits the education row and sees the work row listed.
        /// </summary>
        [Fact]
        public void Candidate_registers_on_the_public_portal_with_experience_and_education()
        {
            var visitor = new Browser();
            var form = visitor.Get("/Portal/OpenJobPortal.aspx");
            // The location drop-down must be filled for an anonymous visitor.
            Assert.Contains(">Head Office</option>", form.Html);
            var saved = visitor.Post(form, "btn_sv", ("txt_fname", "Hina " + Tag), ("txt_email", "hina@mail.example"), ("txt_mob", "0300-7654321"),
                ("ddl_loc", "1"));
            Assert.Contains("successfully saved", saved.Text);
            // The field names are given as the page renders them: some carry the GridView2_ctl02
            // prefix and some do not.
            var work = visitor.Post(saved, "GridView2_ctl02_lnk_save_0", ("GridView2_ctl02_txt_job_title_0", "Clerk"), ("txt_cmp_nm_0", "Acme " + Tag),
                ("txt_city_0", "Lahore"), ("GridView2_ctl02_txt_frm_dt_0", "2015-01-01"), ("GridView2_ctl02_txt_to_dt_0", "2019-12-31"), ("txt_desc_0", "Filing"));
            Assert.Contains("successfully saved", work.Text);
            var school = visitor.Post(work, "grd_edu_ctl02_lnk_save_0", ("txt_lvl_of_edu_0", "Bachelor"), ("txt_fld_of_stdy_0", "Commerce"),
                ("txt_schol_0", "Punjab University"), ("grd_edu_ctl02_txt_frm_dt_0", "2010-09-01"), ("grd_edu_ctl02_txt_to_dt_0", "2014-06-30"));
            // Both grids keep their saved values after the second save.
            Assert.Equal("Acme " + Tag, school.Value("txt_cmp_nm_0"));
            Assert.Equal("2019-12-31", school.Value("GridView2_ctl02_txt_to_dt_0"));
            Assert.Equal("Punjab University", school.Value("txt_schol_0"));
            // Posting the same row link again updates the existing education row instead of adding
            // one.
            var edited = visitor.Post(school, "grd_edu_ctl02_lnk_save_0", ("txt_fld_of_stdy_0", "Accounting"));
            Assert.Contains("successfully updated", edited.Text);
            Assert.Equal("Accounting", edited.Value("txt_fld_of_stdy_0"));
            // lnk_add shows the work row as job title followed by company.
            Assert.Contains("Clerk Acme " + Tag, visitor.Post(edited, "lnk_add").Text);
        }
    
        /// <summary>
        /// Recruitment actions: a save without a description is refused, then add, edit and delete
        /// are each checked on the row that shows the title.
        /// </summary>
        [Fact]
        public void Recruitment_actions_are_added_edited_and_deleted()
        {
            var admin = new Browser();
            var page = Menu(admin, admin.Login(Users.Admin, Users.AdminPassword), "/Actions.aspx");
            // With no description, the response must carry no success message.
            Assert.DoesNotContain("successfully", admin.Post(page, "btn_save", ("ddl_Busunit", "1"), ("txt_title", "No description")).Text);
            string title = "Group discussion " + Tag;
            var saved = admin.Post(page, "btn_save", ("ddl_Busunit", "1"), ("txt_title", title), ("txt_desc", "Six at a table"));
            Assert.Contains("successfully saved", saved.Text);
            // InRow finds the edit link in the row that shows title.
            var edit = admin.Post(saved, InRow(saved, title, "lnk_edit"));
            Assert.Equal("Six at a table", edit.Value("txt_desc"));
            var updated = admin.Post(edit, "btn_save", ("txt_desc", "Eight at a table"));
            // The title and the new description as adjacent cells show that the update reached
            // this row.
            Assert.Contains("<td>" + title + "</td><td>Eight at a table</td>", updated.Html);
            var gone = admin.Post(updated, InRow(updated, title, "lnk_delete"));
            Assert.Contains("successfully deleted", gone.Text);
            // The title cell must be gone after deletion.
            Assert.DoesNotContain("<td>" + title + "</td>", gone.Html);
        }
    
        /// <summary>
        /// Evaluation factors: a save without a description is refused, then a factor is saved and
        /// its description edited.
        /// </summary>
        [Fact]
        public void Evaluation_factors_are_added_and_edited()
        {
            var admin = new Browser();
            var page = Menu(admin, admin.Login(Users.Admin, Users.AdminPassword), "/Recruitment/Factors.aspx");
            // The later save posts the original empty page again, so nothing from this failed
            // attempt carries over.
            var refused = admin.Post(page, "btn_save", ("ddl_busgroup", "1"), ("txt_title", "No description"));
            Assert.NotNull(refused.Tag("diverrmessage"));   // the red box shows (its text goes to the hidden green one)
            Assert.DoesNotContain("<td>No description</td>", refused.Html);
            string title = "Teamwork " + Tag;
            var saved = admin.Post(page, "btn_save", ("ddl_busgroup", "1"), ("txt_title", title), ("txt_desc", "Works with others"), ("txt_infodtl", "Ask for examples"));
            Assert.Contains("successfully saved", saved.Text);
            var edit = admin.Post(saved, InRow(saved, title, "lnk_edit"));
            Assert.Equal("Ask for examples", edit.Value("txt_infodtl"));
            // Only the description is posted; the detail text stays as the edit page held it.
            var updated = admin.Post(edit, "btn_save", ("txt_desc", "Shares the work"));
            Assert.Contains("<td>" + title + "</td><td>Shares the work</td><td>Ask for examples</td>", updated.Html);
        }
    
        /// <summary>
        /// Career levels are saved, renamed, offered on the requisition form and then deleted.
        /// </summary>
        [Fact]
        public void Career_levels_are_added_edited_and_offered_on_a_requisition()
        {
            var admin = new Browser();
            var page = Menu(admin, admin.Login(Users.Admin, Users.AdminPassword), "/Recruitment/Career_Level.aspx");
            string name = "Senior " + Tag;
            var saved = admin.Post(page, "btn_save", ("ddl_Busunit", "1"), ("txt_desc", name));
            Assert.Contains("successfully saved", saved.Text);
            var edit = admin.Post(saved, InRow(saved, name, "lnk_edit"));
            var updated = admin.Post(edit, "btn_save", ("txt_desc", name + " manager"));
            Assert.Contains("<td>" + name + " manager</td>", updated.Html);
            // A career level saved here becomes an option on the requisition form.
            Assert.Contains(">" + name + " manager</option>", admin.Get("/Recruitment/Recruitment Requisition/Recruitment_requisition.aspx").Html);
            // Deletion is checked last, on the page that showed the updated row.
            Assert.Contains("successfully deleted", admin.Post(updated, InRow(updated, name, "lnk_delete")).Text);
        }
    
        /// <summary>
        /// Venues are saved with a from date, listed, and updated with a new address and a to date.
        /// </summary>
        [Fact]
        public void Interview_venues_are_added_and_edited()
        {
            var admin = new Browser();
            var page = Menu(admin, admin.Login(Users.Admin, Users.AdminPassword), "/Venue.aspx");
            string name = "Board room " + Tag;
            // City 2 is listed as Lahore, and the from date comes back unchanged.
            var saved = admin.Post(page, "btn_save", ("txt_name", name), ("txt_address", "2 Mall Road"), ("ddl_city", "2"), ("txt_dt_frm", "01-01-2026"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Equal("01-01-2026", saved.Value("txt_dt_frm"));
            // The list is reloaded so that the row is checked on the list page rather than on the
            // save response.
            page = admin.Get("/Venue.aspx");
            Assert.Contains("<td>" + name + "</td><td>2 Mall Road</td><td>Lahore</td><td>2</td><td>01-01-2026</td>", page.Html);
            var edit = admin.Post(page, InRow(page, name, "lnk_edit"));
            Assert.Equal("2 Mall Road", edit.Value("txt_address"));
            // The update adds a to date, which then appears as the last cell of the row.
            Assert.Contains("successfully updated", admin.Post(edit, "btn_save", ("txt_address", "3 Mall Road"), ("txt_dt_to", "31-12-2026")).Text);
            Assert.Contains("<td>" + name + "</td><td>3 Mall Road</td><td>Lahore</td><td>2</td><td>01-01-2026</td><td>31-12-2026</td>", admin.Get("/Venue.aspx").Html);
        }

        /// <summary>
        /// An ampersand in the address must come back exactly as typed in the edit form.
        /// </summary>
        [Fact]
        public void Saved_venue_is_listed_and_opens_with_its_address_as_entered()
        {
            var admin = new Browser();
            var page = Menu(admin, admin.Login(Users.Admin, Users.AdminPassword), "/Venue.aspx");
            string name = "Hall " + Tag;
            var saved = admin.Post(page, "btn_save", ("txt_name", name), ("txt_address", "Smith & Sons, Mall Road"), ("ddl_city", "2"), ("txt_dt_frm", "01-01-2026"));
            Assert.Equal("Smith & Sons, Mall Road", admin.Post(saved, InRow(saved, name, "lnk_edit")).Value("txt_address"));
        }
    
        /// <summary>
        /// A criterion's master must be saved before its lines; then a factor line is saved, and
        /// both reopen from the index.
        /// </summary>
        [Fact]
        public void Evaluation_criteria_of_an_action_list_their_factors()
        {
            var admin = new Browser();
            var index = Menu(admin, admin.Login(Users.Admin, Users.AdminPassword), "/Recruitment/EvalationCeriteriaIndex.aspx");
            var form = admin.Post(index, "btn_addnew");
            // A line cannot be added before the master criterion is saved.
            Assert.Contains("Please Insert Master Record First", admin.Post(form, "lnk_add_0").Text);
            string note = "Interview marks " + Tag;
            // Action 5 is the interview action that Criterion and Pipeline also use.
            var saved = admin.Post(form, "btn_save", ("ddl_Busunit", "1"), ("hid_Actionid", "5"), ("txt_title", "An interview by a panel"),
                ("txt_FromDt", "01-01-2026"), ("txt_Desc", note));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Equal("01-01-2026", saved.Value("txt_FromDt"));
            // Factor 1 is added with type M, which the page shows as Marks after the save.
            var line = admin.Post(saved, "lnk_add_0", ("hid_Factor_0", "1"), ("txt_Factor_0", "Speaks and writes clearly"), ("ddl_Type_0", "M"),
                ("txt_efffrom_0", "01-01-2026"));
            Assert.Contains("successfully saved", line.Text);
            Assert.Equal("Speaks and writes clearly", line.Value("txt_Factor_0"));
            Assert.Contains("<option selected=\"selected\" value=\"M\">Marks</option>", line.Html);
            // The index is requested again at its own path and query so that it lists the new
            // criterion.
            index = admin.Get(new Uri(index.Url).PathAndQuery);
            var edit = admin.Post(index, InRow(index, note, "lnk_edit"));
            Assert.Equal("An interview by a panel", edit.Value("txt_title"));
            // The edit page reloads both the master title and the line's effective date.
            Assert.Equal("01-01-2026", edit.Value("txt_efffrom_0"));
        }
    
        /// <summary>
        /// The from date names a day past the end of February. The save must still return a normal
        /// page (status 200) with no success message and with the typed value kept.
        /// </summary>
        [Fact]
        public void Evaluation_criterion_with_a_from_date_that_is_no_date_is_not_reported_saved()
        {
            var admin = new Browser();
            var index = Menu(admin, admin.Login(Users.Admin, Users.AdminPassword), "/Recruitment/EvalationCeriteriaIndex.aspx");
            var form = admin.Post(index, "btn_addnew");
            var failed = admin.Post(form, "btn_save", ("ddl_Busunit", "1"), ("hid_Actionid", "5"), ("txt_title", "An interview by a panel"),
                ("txt_FromDt", "31-02-2026"), ("txt_Desc", "Bad date " + Tag));
            Assert.Equal(200, failed.Status);
            Assert.DoesNotContain("successfully saved", failed.Text);
            Assert.Equal("31-02-2026", failed.Value("txt_FromDt"));
            // The master was not saved, so adding a line is still refused.
            Assert.Contains("Please Insert Master Record First", admin.Post(failed, "lnk_add_0").Text);
        }
    
        /// <summary>
        /// The download of candidates by position is a workbook that holds the candidate's full
        /// name.
        /// </summary>
        [Fact]
        public void Candidates_of_a_position_download_as_a_workbook()
        {
            // A new approved requisition and an application give the workbook at least one known
            // candidate.
            Approved("Excel " + Tag);
            Apply("Zara" + Tag, "Excel");
            var admin = new Browser();
            var page = Menu(admin, admin.Login(Users.Admin, Users.AdminPassword), "/Recruitment/DownloadCandidateInfoInExcel.aspx");
            // Position 12 is the one that Raise and Apply use.
            var book = admin.Post(page, "btn_dwnld", ("ddl_pos", "12"));
            Assert.StartsWith("PK", book.Html);   // an .xlsx (zip) workbook
            // The test reads the application's export folder directly, by a path relative to the
            // test build output, and takes the newest .xlsx by write time. The test and the web
            // application must therefore share a file system.
            string newest = System.Linq.Enumerable.First(System.Linq.Enumerable.OrderByDescending(
                new System.IO.DirectoryInfo(System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../../001_HRMS/src/App_Data/Exports")).GetFiles("*.xlsx"), f => f.LastWriteTime)).FullName;
            using var zip = System.IO.Compression.ZipFile.OpenRead(newest);
            // In an .xlsx, text cells are kept in the shared strings part, so the candidate's full
            // name is searched there.
            using var strings = new System.IO.StreamReader(zip.GetEntry("xl/sharedStrings.xml").Open());
            Assert.Contains("Zara" + Tag + " Excel", strings.ReadToEnd());
        }
    
        /// <summary>An evaluation criterion of action 5 (interview) marking factor 1; returns its id.</summary>
        static string Criterion(Browser admin, string note)
        {
            // The criterion form is opened directly rather than through the index, and the master
            // is saved for action 5.
            var saved = admin.Post(admin.Get("/Recruitment/EvalationCeriteria.aspx"), "btn_save", ("ddl_Busunit", "1"), ("hid_Actionid", "5"),
                ("txt_title", "An interview by a panel"), ("txt_FromDt", "01-01-2026"), ("txt_Desc", note));
            // Adds factor 1 as type M. Pages that list this factor later show it as Communication,
            // not as the typed text.
            admin.Post(saved, "lnk_add_0", ("hid_Factor_0", "1"), ("txt_Factor_0", "Speaks and writes clearly"), ("ddl_Type_0", "M"));
            // hid_Evmst is read from the page returned by the master save; the line's response is
            // not used.
            return saved.Value("hid_Evmst");
        }

        /// <summary>A plan of the admin's with one line for position 12 in city 1 of requisition req; returns the plan page.</summary>
        static Page Plan(Browser admin, string name, string req)
        {
            // The admin goes from the dashboard menu to the plan index, then posts btn_addnew for
            // an empty plan.
            var form = admin.Post(Menu(admin, admin.Get("/HR/Dashboard/AdminDashboard.aspx"), "/Recruitment/RecruitmentPlan_Index.aspx"), "btn_addnew");
            var saved = admin.Post(form, "btn_save", ("ddl_Busunit", "1"), ("txt_pln_name", name), ("txt_PlanDate", "01-06-2026"),
                ("txt_estimated", "01-07-2026"), ("txt_estienddate", "31-08-2026"));
            Assert.Contains("successfully saved", saved.Text);
            // Adds one line with requisition id req, position 12 and city 1. The salary range is
            // typed with thousands separators, and the plan test expects it back as 40000.
            return admin.Post(saved, "GridView1_ctl02_lnk_add_0", ("hid_requestID_0", req), ("GridView1_ctl02_txt_ReqId_0", name),
                ("GridView1_ctl02_hid_PosiID_0", "12"), ("hid_CityID_0", "1"), ("GridView1_ctl02_txt_Pos_0", "HR Officer"),
                ("txt_ESTIMATEDStart_0", "01-07-2026"), ("txt_salary_rng_frm_0", "40,000"), ("txt_salary_rng_to_0", "60,000"));
        }

        /// <summary>
        /// A plan line goes through an action that uses the criterion, and the action's total caps
        /// that criterion's factor marks.
        /// </summary>
        [Fact]
        public void Recruitment_plan_line_goes_through_actions_whose_factor_marks_stay_within_the_action()
        {
            var admin = new Browser();
            admin.Login(Users.Admin, Users.AdminPassword);
            string name = "Plan " + Tag;
            // The criterion comes first, because the action line needs its id.
            string criterion = Criterion(admin, "Plan panel " + Tag);
            // The requisition id "1" is used as given.
            var plan = Plan(admin, name, "1");
            Assert.Contains("successfully saved", plan.Text);
            Assert.Equal("40000", plan.Value("txt_salary_rng_frm_0"));
            var actions = Follow(admin, plan, "lnk_actions_0");
            Assert.Equal("HR Officer", actions.Value("txt_Pos_0"));
            // Action 5 gets the criterion, 100 total and 50 passing marks, and is followed by
            // action 6.
            var saved = admin.Post(actions, "lnk_add_0", ("hid_evelID_Action_0", criterion), ("hid_Acion_ID_0", "5"), ("txt_Totalmarks_0", "100"),
                ("txt_PassingMarks_0", "50"), ("txt_DATE_FROM_0", "01-07-2026"), ("ddl_NextAction_0", "6"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Contains("<option selected=\"selected\" value=\"6\">", saved.Html);
            // Following the action's factors link shows the criterion's factor on this action.
            var factors = Follow(admin, saved, "lnk_factors_0");
            Assert.Contains("<td>Communication</td>", factors.Html);   // the criterion's factor, put on the action
            // 150 exceeds the action's total of 100, so the factor is refused with the
            // less-or-equal message.
            Assert.Contains("less then OR equal", admin.Post(factors, "lnk_add_0", ("txt_Totalmarks_0", "150")).Text);
            // This is posted on the same factors page as before, since the refused post changed
            // nothing. 60 of 100 is accepted, and because the factor row already exists the save
            // reports an update.
            var marked = admin.Post(factors, "lnk_add_0", ("txt_Totalmarks_0", "60"), ("txt_PassingMarks_0", "30"));
            Assert.Contains("successfully updated", marked.Text);
            Assert.Equal("60", marked.Value("txt_Totalmarks_0"));
            var index = admin.Get("/Recruitment/RecruitmentPlan_Index.aspx");
            // The plan reopens with its dates and its line's position.
            var edit = admin.Post(index, InRow(index, name, "lnk_edit"));
            Assert.Equal("01-07-2026", edit.Value("txt_estimated"));
            Assert.Equal("HR Officer", edit.Value("GridView1_ctl02_txt_Pos_0"));
        }
    
        /// <summary>The client id of control id in the repeater item (a candidate) that shows text.</summary>
        static string InItem(Page page, string text, string id)
        {
            // Splitting on the item's opening div gives one chunk per candidate, plus a first
            // chunk holding the markup before the first item. The first chunk that contains text
            // wins, so text must not also appear earlier in the page. The id rule is the same as
            // in InRow.
            foreach (string item in page.Html.Split("<div class=\"well well-sm\">"))
                if (item.Contains(text))
                    return Regex.Match(item, "id=\"([^\"]*_" + id + "(?:_\\d+)?)\"").Groups[1].Value;
            // This is reached when no chunk contains text.
            throw new InvalidOperationException("no candidate " + text + " on " + page.Url);
        }

        /// <summary>An approved requisition for HR Officer with a plan: CV filtration (4), then an interview (5) marking
        /// Communication out of 60, then the final process (6); a candidate applies for it. Returns the admin's browser.</summary>
        static Browser Pipeline(string candidate)
        {
            // Each call raises and approves its own requisition and ties the plan line to it by
            // id.
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            string note = "Hire " + candidate;
            // hid_requisition from the page that Raise returns ties the plan line to this
            // requisition.
            string req = Raise(employee, note).Value("hid_requisition");
            // Approve signs the admin in, and the same browser is used for the rest of the set-up
            // and returned.
            var admin = Approve(note);
            string criterion = Criterion(admin, "Panel " + candidate);
            var actions = Follow(admin, Plan(admin, "Plan " + candidate, req), "lnk_actions_0");
            actions = admin.Post(actions, "lnk_add_0", ("hid_Acion_ID_0", "4"), ("txt_Totalmarks_0", "10"), ("ddl_NextAction_0", "5"));
            actions = admin.Post(actions, "lnk_add_1", ("hid_evelID_Action_1", criterion), ("hid_Acion_ID_1", "5"), ("txt_Totalmarks_1", "100"),
                ("ddl_NextAction_1", "6"));
            // The interview's factor gets 60 total and 30 passing marks; the tests then mark it
            // 45, 50 or 25.
            admin.Post(Follow(admin, actions, "lnk_factors_1"), "lnk_add_0", ("txt_Totalmarks_0", "60"), ("txt_PassingMarks_0", "30"));
            // The candidate applies last, once the vacancy is approved and planned.
            Apply(candidate, "Malik");
            return admin;
        }

        /// <summary>The admin takes candidate on at action (4 CV filtration, 5 interview, 6 final process) of the candidates page.</summary>
        static Page Decide(Browser admin, string candidate, string action, string decision, string button, params (string, string)[] marks)
        {
            // Posting ddl_action with the action number reloads the list for that stage.
            var page = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", action));
            // The marks come first, then the candidate's status and comment. Decision is "A" or
            // "R" in these tests.
            var fields = new System.Collections.Generic.List<(string, string)>(marks) { (InItem(page, candidate, "ddl_status"), decision),
                (InItem(page, candidate, "txt_comment"), "Seen " + candidate) };
            // The button is taken from the candidate's own item. Ids come from this freshly loaded
            // page, so mark ids built from an earlier load must match it.
            return admin.Post(page, InItem(page, candidate, button), fields.ToArray());
        }

        /// <summary>
        /// Screening passes accepted candidates on to the interview. A second plan, whose CV
        /// filtration carries a factor, requires that mark before passing its candidate on.
        /// </summary>
        [Fact]
        public void Screening_passes_an_accepted_candidate_on_to_the_interview_and_not_a_rejected_one()
        {
            string kept = "Asma" + Tag, dropped = "Bilal" + Tag;
            var admin = Pipeline(kept);
            Apply(dropped, "Malik");
            // Action 4 is the CV filtration stage.
            var screening = admin.Post(Menu(admin, admin.Get("/HR/Dashboard/AdminDashboard.aspx"), "/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "4"));
            Assert.Contains("Short-listing of the CVs received", screening.Text);
            // The contact cells are the values that Apply submits.
            Assert.Contains("<td>" + kept + "@mail.example</td><td>0300-1234567</td><td>50000</td><td>70000</td><td>30</td>", screening.Html);
            var after = Decide(admin, kept, "4", "A", "btn_save_vac_dtl");
            Decide(admin, dropped, "4", "R", "btn_save_vac_dtl");
            // After acceptance the kept candidate leaves the screening list.
            Assert.DoesNotContain(kept, after.Html);
            var interview = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "5"));
            Assert.Contains(kept + " Malik", interview.Html);
            // The rejected candidate never reaches the interview list.
            Assert.DoesNotContain(dropped, interview.Html);
            // The interview stage shows the factor that Pipeline set on it.
            Assert.Contains("Communication", interview.Text);

            // another requisition whose plan marks its CV filtration on a factor: its candidate's screening takes that mark,
            // a candidate of the first requisition has none to give
            string waiting = "Dina" + Tag, marked = "Cara" + Tag;
            Apply(waiting, "Malik");
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            // A second requisition, this time with a plan whose CV filtration uses a criterion.
            string req = Raise(employee, "Hire " + marked).Value("hid_requisition");
            Approve("Hire " + marked);
            var actions = Follow(admin, Plan(admin, "Plan " + marked, req), "lnk_actions_0");
            // The criterion is created inline; its factor then gets 10 total and 5 passing marks
            // on this action.
            actions = admin.Post(actions, "lnk_add_0", ("hid_evelID_Action_0", Criterion(admin, "Screen " + marked)), ("hid_Acion_ID_0", "4"),
                ("txt_Totalmarks_0", "10"), ("ddl_NextAction_0", "5"));
            admin.Post(Follow(admin, actions, "lnk_factors_0"), "lnk_add_0", ("txt_Totalmarks_0", "10"), ("txt_PassingMarks_0", "5"));
            Apply(marked, "Malik");
            screening = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "4"));
            // Marks with an empty mark is used here only to count the boxes.
            Assert.Empty(Marks(screening, waiting, ""));
            Assert.Single(Marks(screening, marked, ""));
            Assert.Contains("All Fields are Required", Decide(admin, marked, "4", "A", "btn_save_vac_dtl").Text);   // the mark left empty
            screening = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "4"));
            Assert.Contains(marked + " Malik", screening.Html);   // not passed on without its mark
            // Mark 8 lies within the factor's 10, so the decision is saved and the candidate
            // leaves screening.
            Assert.DoesNotContain(marked, Decide(admin, marked, "4", "A", "btn_save_vac_dtl", Marks(screening, marked, "8")).Html);
            interview = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "5"));
            Assert.Contains(marked + " Malik", interview.Html);   // listed, though the plan puts no factor on the interview
        }
    
        /// <summary>
        /// Screening's CV link serves the file the candidate uploaded.
        /// </summary>
        [Fact]
        public void Screening_opens_the_cv_the_candidate_uploaded()
        {
            string candidate = "Cyra" + Tag;
            var admin = Approved("CV " + Tag);
            Apply(candidate, "Malik");
            var screening = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "4"));
            // InItem gives the link's client id, and Follow requests its href.
            var cv = Follow(admin, screening, InItem(screening, candidate, "lnk_cv"));
            // The served body must equal the uploaded bytes read as text.
            Assert.Equal("%PDF-1.4 CV of " + candidate, cv.Html);
        }
    
        /// <summary>
        /// The CV link is tried on a session that has not signed in.
        /// </summary>
        [Fact]
        public void Cv_link_does_not_open_the_cv_without_a_login()
        {
            string candidate = "Rida" + Tag;
            var admin = Approved("No login " + Tag);
            Apply(candidate, "Malik");
            var screening = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "4"));
            // The href is read from the admin's page but requested on a new session without a
            // login.
            var link = Page.Attr(screening.Tag(InItem(screening, candidate, "lnk_cv")), "href");
            Assert.DoesNotContain("CV of " + candidate, new Browser().Get(new Uri(new Uri(screening.Url), link).PathAndQuery).Html);
        }
    
        /// <summary>
        /// The same check as the CV test, with the file name's extension in capitals.
        /// </summary>
        [Fact]
        public void Screening_opens_a_cv_uploaded_with_its_extension_in_capitals()
        {
            string candidate = "Zara" + Tag;
            var admin = Approved("Caps " + Tag);
            Apply(candidate, "Malik", "CV.PDF");
            var screening = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "4"));
            var cv = Follow(admin, screening, InItem(screening, candidate, "lnk_cv"));
            Assert.Equal("%PDF-1.4 CV of " + candidate, cv.Html);
        }

        /// <summary>
        /// An interview time past noon survives the save and a second save.
        /// </summary>
        [Fact]
        public void An_afternoon_interview_keeps_its_hour_when_listed_and_saved_again()
        {
            string candidate = "Noor" + Tag;
            var admin = Pipeline(candidate);
            Decide(admin, candidate, "4", "A", "btn_save_vac_dtl");
            var page = Menu(admin, admin.Get("/HR/Dashboard/AdminDashboard.aspx"), "/InterviewSchedule.aspx");
            var saved = admin.Post(page, InRow(page, candidate, "lnk_add"), (InRow(page, candidate, "ddl_venue"), "1"),
                (InRow(page, candidate, "txt_datetime"), "05-07-2026 15:45"));
            Assert.Equal("05-07-2026 15:45", saved.Value(InRow(saved, candidate, "txt_datetime")));
            // Posting the row link again with no fields saves the shown values again; this must
            // report an update and keep the hour.
            var again = admin.Post(saved, InRow(saved, candidate, "lnk_add"));
            Assert.Contains("successfully updated", again.Text);
            Assert.Equal("05-07-2026 15:45", again.Value(InRow(again, candidate, "txt_datetime")));
        }

        /// <summary>
        /// An accepted candidate gets a venue and a time, and the row then shows Schedule.
        /// </summary>
        [Fact]
        public void Accepted_candidate_is_scheduled_for_an_interview_at_a_venue()
        {
            string candidate = "Dua" + Tag;
            var admin = Pipeline(candidate);
            // The candidate is accepted at screening first, as in the other scheduling test.
            Decide(admin, candidate, "4", "A", "btn_save_vac_dtl");
            var page = Menu(admin, admin.Get("/HR/Dashboard/AdminDashboard.aspx"), "/InterviewSchedule.aspx");
            var saved = admin.Post(page, InRow(page, candidate, "lnk_add"), (InRow(page, candidate, "ddl_venue"), "1"),
                (InRow(page, candidate, "txt_datetime"), "05-07-2026 10:30"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Equal("05-07-2026 10:30", saved.Value(InRow(saved, candidate, "txt_datetime")));
            // Venue 1 is shown as Head Office hall and the row status as Schedule.
            Assert.Matches(candidate + " Malik</td>.*?<option selected=\"selected\" value=\"1\">Head Office hall</option>.*?<td>Schedule</td>",
                Regex.Replace(saved.Html, "\\s+", " "));
        }
    
        /// <summary>
        /// Interview marks are entered by a new panel user. An empty mark is refused, and an
        /// accepted mark reaches the final stage.
        /// </summary>
        [Fact]
        public void Interview_marks_of_a_candidate_add_up_and_pass_the_candidate_on_to_the_final_process()
        {
            string candidate = "Eman" + Tag;
            var admin = Pipeline(candidate);
            Decide(admin, candidate, "4", "A", "btn_save_vac_dtl");
            var remarks = Menu(admin, admin.Get("/HR/Dashboard/AdminDashboard.aspx"), "/Interview_Remarks.aspx");
            // The remarks page shows the factor with the 60 total and 30 passing marks that
            // Pipeline set.
            Assert.Matches(candidate + " Malik</b>.*?<td>Communication</td><td>60</td><td>30</td>", Regex.Replace(remarks.Html, "\\s+", " "));
            // the interview is taken by another HR user, a panel member
            var users = Menu(admin, admin.Get("/HR/Dashboard/AdminDashboard.aspx"), "/SMIM/User Profile/Index.aspx");
            // The aNew tag's markup is HTML-decoded before its href is read, so encoded characters
            // such as &amp; in the query become literal.
            var form = admin.Get(new Uri(new Uri(users.Url), Regex.Match(System.Net.WebUtility.HtmlDecode(users.Tag("aNew")), "href='([^']*)'").Groups[1].Value).PathAndQuery);
            Assert.Contains("User successfully saved", admin.Post(form, "btnSave", ("txtUserName", "p" + Tag), ("txtPassword", "Pass@" + Tag),
                ("ddlPolicy", "1"), ("txtFAQ1", "a"), ("txtFAQ2", "b")).Text);
            // A separate session for the new panel user.
            var panel = new Browser();
            panel.Login("p" + Tag, "Pass@" + Tag);
            var interview = panel.Post(panel.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "5"));
            // Decide loads its own page; the interview page above is used only to read mark box
            // ids.
            Assert.Contains("All Fields are Required", Decide(panel, candidate, "5", "A", "btn_save_vac_dtl_for_Intv").Text);   // the mark left empty
            interview = panel.Post(panel.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "5"));
            Assert.Contains(candidate + " Malik", interview.Html);   // not passed on without its mark
            Assert.Single(Marks(interview, candidate, ""));   // its one factor once, not once for each plan with a CV filtration
            // 45 is within the total of 60 and above the passing 30.
            Decide(panel, candidate, "5", "A", "btn_save_vac_dtl_for_Intv", (InItem(interview, candidate, "txt_mrk_obt"), "45"));
            var final = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "6"));
            // The final stage lists the interview row: the criterion title, total 100, an empty
            // cell and the 45 given.
            Assert.Matches(candidate + " Malik</b>.*?<td>An interview by a panel</td><td>100</td><td>&nbsp;</td><td>45</td>", Regex.Replace(final.Html, "\\s+", " "));
            Assert.Equal(2, Marks(final, candidate, "").Length);   // the plan's CV filtration and interview, once each
        }
    
        /// <summary>Every mark box of the repeater item (a candidate) that shows text, filled with mark.</summary>
        static (string, string)[] Marks(Page page, string text, string mark)
        {
            // Unlike InItem, every chunk that contains text is searched, and every mark box in it
            // is collected rather than only the first.
            var marks = new System.Collections.Generic.List<(string, string)>();
            foreach (string item in page.Html.Split("<div class=\"well well-sm\">"))
                if (item.Contains(text))
                    foreach (Match box in Regex.Matches(item, "id=\"([^\"]*_txt_mrk_obt(?:_\\d+)?)\""))
                        marks.Add((box.Groups[1].Value, mark));
            // Each pair is a box's client id and a mark, ready to post as form fields; an empty
            // array means the candidate has no mark box.
            return marks.ToArray();
        }

        /// <summary>
        /// A decimal mark saved at action 5 on the application page appears unrounded in the
        /// panel-wise report.
        /// </summary>
        [Fact]
        public void Screening_mark_with_a_decimal_is_saved_and_reported()
        {
            string candidate = "Iqra" + Tag;
            var admin = Pipeline(candidate);
            var page = admin.Get("/CandidateApplication.aspx");
            // The requisition option's label starts with its note followed by a hyphen, and the
            // captured number is its value.
            string req = Regex.Match(page.Html, "<option value=\"(\\d+)\">Hire " + candidate + "-").Groups[1].Value;
            // The requisition and then action 5 are chosen on this page, each by posting its
            // drop-down.
            page = admin.Post(admin.Post(page, "ddl_req", ("ddl_req", req)), "ddl_action", ("ddl_action", "5"));
            string name = candidate + " Malik";   // the requisition list names the candidate too
            var marks = new System.Collections.Generic.List<(string, string)>(Marks(page, name, "7.5")) {
                (InItem(page, name, "ddl_status"), "A"), (InItem(page, name, "txt_comment"), "Seen " + candidate) };
            // The form is posted directly rather than through Decide, since this page is not
            // Candidate_Applied.aspx.
            admin.Post(page, InItem(page, name, "btn_save_vac_dtl"), marks.ToArray());
            var report = Menu(admin, admin.Get("/HR/Dashboard/AdminDashboard.aspx"), "/Recruitment/Reports/CandidateMrksPanelWise.aspx");
            // The replacement removes only whitespace next to tags. So "<td> X Malik </td>"
            // becomes "<td>X Malik</td>", and the space inside the name stays.
            Assert.Matches(candidate + " Malik</td>.*?<td>Communication</td><td>7.5</td>", Regex.Replace(report.Html, "\\s+(?=<)|(?<=>)\\s+", ""));
        }

        /// <summary>
        /// Marks of the final stage are stored once per factor, and the report's totals match the
        /// stored count.
        /// </summary>
        [Fact]
        public void Final_marks_are_stored_once_for_each_factor_of_the_final_process()
        {
            string candidate = "Hafsa" + Tag;
            var admin = Pipeline(candidate);
            // A criterion for action 6 gets two factors, 1 and 2, each added on the page the
            // previous save returned.
            var criterion = admin.Post(admin.Get("/Recruitment/EvalationCeriteria.aspx"), "btn_save", ("ddl_Busunit", "1"), ("hid_Actionid", "6"),
                ("txt_title", "Final panel"), ("txt_FromDt", "01-01-2026"), ("txt_Desc", "Final " + candidate));
            criterion = admin.Post(criterion, "lnk_add_0", ("hid_Factor_0", "1"), ("txt_Factor_0", "Speaks and writes clearly"), ("ddl_Type_0", "M"));
            admin.Post(criterion, "lnk_add_1", ("hid_Factor_1", "2"), ("txt_Factor_1", "Knows the work of the position"), ("ddl_Type_1", "M"));
            Decide(admin, candidate, "4", "A", "btn_save_vac_dtl");
            var interview = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "5"));
            Decide(admin, candidate, "5", "A", "btn_save_vac_dtl_for_Intv", (InItem(interview, candidate, "txt_mrk_obt"), "45"));
            var final = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "6"));
            // Every mark box of the final stage gets 20.
            var marks = Marks(final, candidate, "20");
            Decide(admin, candidate, "6", "A", "btn_save_vac_dtl_for_final", marks);
            string report = Regex.Replace(Menu(admin, admin.Get("/HR/Dashboard/AdminDashboard.aspx"), "/Recruitment/Reports/CandidateMrksPanelWise.aspx").Html,
                "\\s+(?=<)|(?<=>)\\s+", "");
            // every factor of the final criteria (this test's two, and those of earlier runs) once, not once per grid row
            int stored = Regex.Matches(report, candidate + " Malik</td><td>HR Officer</td><td>Offer to the selected</td>").Count;
            // The stored rows are at least this test's two factors and at most one per mark box.
            Assert.InRange(stored, 2, marks.Length);
            // The total column must equal 20 per stored row; with 2 rows it is 40.
            Assert.Matches("<td>Communication</td><td>20(\\.0+)?</td><td>" + 20 * stored + "(\\.0+)?</td>", report);   // a decimal mark elsewhere gives the column its decimals
            Assert.Matches("<td>Knowledge</td><td>20(\\.0+)?</td><td>" + 20 * stored + "(\\.0+)?</td>", report);
        }

        /// <summary>
        /// The final candidate is offered, given a letter and hired, then appears in the employee
        /// picker.
        /// </summary>
        [Fact]
        public void Final_candidate_gets_an_offer_letter_and_is_hired_as_a_person_of_hr()
        {
            string candidate = "Fiza" + Tag;
            var admin = Pipeline(candidate);
            Decide(admin, candidate, "4", "A", "btn_save_vac_dtl");
            var interview = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "5"));
            Decide(admin, candidate, "5", "A", "btn_save_vac_dtl_for_Intv", (InItem(interview, candidate, "txt_mrk_obt"), "50"));
            Decide(admin, candidate, "6", "A", "btn_save_vac_dtl_for_final");
            var page = Menu(admin, admin.Get("/HR/Dashboard/AdminDashboard.aspx"), "/FinalCandidates.aspx");
            // The candidate's row gets an offer date, an acceptance date and a joining date.
            var offered = admin.Post(page, InRow(page, candidate, "lnk_add"), (InRow(page, candidate, "txt_ofr_date"), "01-08-2026"),
                (InRow(page, candidate, "txt_ofr_acp_date"), "03-08-2026"), (InRow(page, candidate, "txt_doj"), "01-09-2026"));
            Assert.Contains("successfully saved", offered.Text);
            Assert.Matches(candidate + " Malik</span>.*?value=\"01-09-2026\".*?<td>Offered</td>", Regex.Replace(offered.Html, "\\s+", " "));
            // The print button returns a PDF body.
            var letter = admin.Post(offered, InRow(offered, candidate, "btn_prnt_ofr_ltr"));
            Assert.StartsWith("%PDF", letter.Html);
            // btn_cr_emp is posted on the offered page, not on the letter response.
            var hired = admin.Post(offered, InRow(offered, candidate, "btn_cr_emp"));
            Assert.Contains("Employee has been created", hired.Text);
            Assert.Matches(candidate + " Malik</span>.*?<td>Hired</td>", Regex.Replace(hired.Html, "\\s+", " "));
            // the new person is offered where the HR module's people are picked (the plan's panel member list)
            var plan = admin.Post(admin.Get("/Recruitment/RecruitmentPlan.aspx"), "btn_save", ("ddl_Busunit", "1"), ("txt_pln_name", "Pick " + Tag),
                ("txt_PlanDate", "01-06-2026"), ("txt_estimated", "01-07-2026"));
            // The picker button is posted first; the lov page is then requested in the same
            // session and must list the new person.
            admin.Post(plan, "btn_lov_Employee_0");
            Assert.Contains(candidate + " Malik", admin.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);
        }
    
        /// <summary>
        /// The marks reports show the admin's marks in both the panel-wise and the user-wise view,
        /// but not to the employee.
        /// </summary>
        [Fact]
        public void Marks_reports_show_the_marks_each_panel_member_gave()
        {
            string candidate = "Gul" + Tag;
            var admin = Pipeline(candidate);
            Decide(admin, candidate, "4", "A", "btn_save_vac_dtl");
            var interview = admin.Post(admin.Get("/Candidate_Applied.aspx"), "ddl_action", ("ddl_action", "5"));
            // The candidate is rejected at the interview with 25 marks.
            Decide(admin, candidate, "5", "R", "btn_save_vac_dtl_for_Intv", (InItem(interview, candidate, "txt_mrk_obt"), "25"));
            var employee = new Browser();
            employee.Login(Users.Employee, Users.EmployeePassword);
            // The employee's user-wise report must not show the admin's marks.
            Assert.DoesNotContain(candidate + " Malik</td>", employee.Get("/Recruitment/Reports/CandidateMrksUserWise.aspx").Html);   // the admin's marks are not the employee's
            // The expected row holds the candidate, the position, the criterion, the panel member,
            // the factor, 25 twice and the Rejected status.
            string row = "<td>" + candidate + " Malik</td><td>HR Officer</td><td>An interview by a panel</td><td>Adam Smith</td><td>Communication</td><td>25</td><td>25</td><td>Rejected</td>";
            var home = admin.Get("/HR/Dashboard/AdminDashboard.aspx");
            // Both reports are normalised the same way and must hold the same row.
            Assert.Contains(row, Regex.Replace(Menu(admin, home, "/Recruitment/Reports/CandidateMrksPanelWise.aspx").Html, "\\s+(?=<)|(?<=>)\\s+", ""));
            Assert.Contains(row, Regex.Replace(Menu(admin, home, "/Recruitment/Reports/CandidateMrksUserWise.aspx").Html, "\\s+(?=<)|(?<=>)\\s+", ""));
        }
    }
}
