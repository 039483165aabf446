/*
 * Drives the HR set-up pages of the portal end to end as the admin. Each test logs in through
 * FromMenu, which also checks that the home menu links to the page. It then opens the entry form
 * through the list's aNew link via Href, posts the form with field values, and checks the success
 * text and the list row. Rows are found again by a value unique to the run, and InRow turns that
 * value into the client id of the row's edit or delete control, which is then posted. Names carry
 * Run so that repeated runs against one database do not collide with earlier rows.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>The HR organisation set-up, entered through its pages from the menu.</summary>
    public class HrSetupTests
    {
        /// <summary>
        /// Six hex characters from a new GUID, fixed for the whole class because the field is
        /// static; tests append it to names and codes, e.g. "Org 3f9a1c", so their rows can be told
        /// apart from rows left by earlier runs.
        /// </summary>
        static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>Logs the admin in and opens a page the HR menu links to.</summary>
        static (Browser, Page) FromMenu(string url)
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            // Fails early if the admin's home page has no anchor starting with this url, so a page
            // dropped from the menu is caught even though the page itself is then fetched
            // directly.
            Assert.Contains("<a href='" + url, home.Html);
            return (browser, browser.Get(url));
        }

        /// <summary>The client id of a control in the grid row that shows text.</summary>
        static string InRow(Page page, string text, string control)
        {
            // Singleline lets . cross line breaks, and the tempered token (?:(?!</tr>).)* keeps
            // the match inside one row, so the first row with a cell reading exactly >text< is
            // taken; for "Org 3f9a1c" a row showing "Org 3f9a1c2" does not match, because a < must
            // follow the text.
            var row = Regex.Match(page.Html, "<tr[^>]*>(?:(?!</tr>).)*>" + Regex.Escape(text) + "<(?:(?!</tr>).)*</tr>", RegexOptions.Singleline);
            Assert.True(row.Success, text + " not listed on " + page.Url);
            // Within that row takes the first id ending in _control, optionally followed by an
            // index such as _0, e.g. ctl00_Main_gv_ctl03_lnk_edit; the leading _ in the pattern is
            // there because ASP.NET client ids join naming containers with underscores.
            return Regex.Match(row.Value, "id=\"([^\"]*_" + control + "(?:_\\d+)?)\"").Groups[1].Value;
        }

        /// <summary>The address an anchor's onclick sends the browser to.</summary>
        static string Href(Page page, string anchor) =>
            new Uri(new Uri(page.Url), Regex.Match(Page.Attr(page.Tag(anchor), "onclick"), "href='([^']*)'").Groups[1].Value).PathAndQuery;

        /// <summary>
        /// Creates an organisation with a location picked through the list-of-values pop-up and
        /// with cost segments, then reopens it from the list and changes one segment.
        /// </summary>
        [Fact]
        public void Organization_is_entered_with_its_location_and_costing_then_edited()
        {
            var (browser, index) = FromMenu("/HR/Organization/Index.aspx");
            var form = browser.Get(Href(index, "aNew"));
            // Posting btn_lov_loc returns a page whose script opens the pop-up; the test fetches
            // that pop-up address itself instead of running the script, and later posts from this
            // returned page so the form state after the postback is used.
            var lov = browser.Post(form, "btn_lov_loc");
            Assert.Contains("window.open('/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info'", lov.Html);
            Assert.Contains(">BO<", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Html);
            string name = "Org " + Run;
            // hid_location_id carries the location chosen in the pop-up, 2, which the list later
            // shows as BO; the ctlNN_ddl_r_value_N fields are repeated segment drop-downs whose
            // prefix and suffix both follow the row index.
            var saved = browser.Post(lov, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_NAME", name), ("ddl_TYPE", "3"),
                ("hid_location_id", "2"), ("ddl_INTERNAL_EXTERNAL_FLAG", "INT"), ("Txtfdate", "01-02-2024"),
                ("ctl00_ddl_r_value_0", "02"), ("ctl01_ddl_r_value_1", "200"), ("ctl00_ddl_br_value_0", "01"));
            Assert.Contains("successfully saved", saved.Text);

            var list = browser.Get("/HR/Organization/Index.aspx");
            // The list joins the two r_value segments with a dot, so 02 and 200 show as 02.200;
            // the name is escaped because Assert.Matches takes a pattern.
            Assert.Matches(Regex.Escape(name) + "</td><td>Department</td><td>Main Business Group</td><td>BO</td><td>02.200</td>", list.Html);
            // Posting the row's lnk_edit id opens the edit form filled from the saved record.
            var edit = browser.Post(list, InRow(list, name, "lnk_edit"));
            Assert.Equal(name, edit.Value("txt_NAME"));
            Assert.Matches("<option selected=\"selected\" value=\"200\">", edit.Html);
            Assert.Matches("<option selected=\"selected\" value=\"01\">Main company", edit.Html);   // the balance company kept
            // Only the changed fields are posted and the rest keep the values loaded into the edit
            // page, so 02 stays and 100 replaces 200, giving 02.100 in the list.
            var updated = browser.Post(edit, "btnSave", ("ctl01_ddl_r_value_1", "100"), ("txt_COMMENTS", "moved"));
            Assert.Contains("successfully updated", updated.Text);
            Assert.Contains("02.100", browser.Get("/HR/Organization/Index.aspx").Html);
        }

        [Fact]
        public void Location_is_entered_with_country_and_city_then_edited()
        {
            var (browser, index) = FromMenu("/HR/Location/Index.aspx");
            var form = browser.Get(Href(index, "aNew"));
            // The city list depends on the country: posting ddl_country as the event source with
            // country 1 refreshes the form with that country's cities, Lahore among them, before
            // the location is saved.
            var country = browser.Post(form, "ddl_country", ("ddl_country", "1"));
            Assert.Contains(">Lahore</option>", country.Html);
            string code = "L" + Run;
            var saved = browser.Post(country, "btnSave", ("txt_LOCATION_CODE", code), ("txt_DESCRIPTION", "Depot"), ("ddl_scope", "L"),
                ("ddl_city", "2"), ("txt_ADDRESS_LINE_1", "1 Mall Road"), ("txt_INACTIVE_DATE", "31-12-2030"));
            Assert.Contains("successfully saved", saved.Text);
            // After the first save the page stays on the new record, so a second btnSave from it
            // updates that record rather than adding another; the postal code set here is read
            // back in the edit form below.
            Assert.Contains("successfully updated", browser.Post(saved, "btnSave", ("txt_POSTAL_CODE", "54000")).Text);

            var list = browser.Get("/HR/Location/Index.aspx");
            // The list shows city and country by name for ddl_city 2 and country 1, and the
            // inactive date in the dd-MM-yyyy form in which it was entered.
            Assert.Contains(code + "</td><td>Depot</td><td>Lahore</td><td>Pakistan</td><td>31-12-2030", list.Html);
            var edit = browser.Post(list, InRow(list, code, "lnk_edit"));
            Assert.Equal("54000", edit.Value("txt_POSTAL_CODE"));
            Assert.Contains("<option selected=\"selected\" value=\"2\">Lahore", edit.Html);
        }

        /// <summary>
        /// Saves only code, description and scope, then checks that the edit form selects the
        /// stored scope L, shown as Local.
        /// </summary>
        [Fact]
        public void Location_opens_with_its_scope()
        {
            var (browser, index) = FromMenu("/HR/Location/Index.aspx");
            string code = "S" + Run;
            Assert.Contains("successfully saved", browser.Post(browser.Get(Href(index, "aNew")), "btnSave", ("txt_LOCATION_CODE", code), ("txt_DESCRIPTION", "Store"), ("ddl_scope", "L")).Text);
            var list = browser.Get("/HR/Location/Index.aspx");
            Assert.Contains("<option selected=\"selected\" value=\"L\">Local", browser.Post(list, InRow(list, code, "lnk_edit")).Html);
        }
        [Fact]
        public void Job_is_entered_in_its_group_then_edited()
        {
            var (browser, index) = FromMenu("/HR/Job/Index.aspx");
            var form = browser.Get(Href(index, "aNew"));
            string name = "Job " + Run;
            // Job group 2 is listed as Staff and business group 1 as Main Business Group;
            // chk_benchmark_job set to on must come back checked on the edit page.
            var saved = browser.Post(form, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_NAME", name), ("ddl_job_group", "2"),
                ("Txtfdate", "01-03-2024"), ("chk_benchmark_job", "on"));
            Assert.Contains("successfully saved", saved.Text);
            var list = browser.Get("/HR/Job/Index.aspx");
            Assert.Contains(name + "</td><td>Staff</td><td>Main Business Group</td><td>01-03-2024", list.Html);
            var edit = browser.Post(list, InRow(list, name, "lnk_edit"));
            // Tag returns the checkbox's markup, which carries checked only if the flag was
            // stored.
            Assert.Contains("checked", edit.Tag("chk_benchmark_job"));
            // Switches to group 1 and adds an end date, after which the list row shows Management
            // and both dates.
            var updated = browser.Post(edit, "btnSave", ("ddl_job_group", "1"), ("Txttdate", "31-12-2030"));
            Assert.Contains("successfully updated", updated.Text);
            Assert.Contains(name + "</td><td>Management</td><td>Main Business Group</td><td>01-03-2024</td><td>31-12-2030", browser.Get("/HR/Job/Index.aspx").Html);
        }
        [Fact]
        public void Position_is_entered_in_an_organization_with_a_successor_then_edited()
        {
            var (browser, index) = FromMenu("/HR/Position/Index.aspx");
            var form = browser.Get(Href(index, "aNew"));
            string name = "Pos " + Run;
            // The successor, position 12, is listed as HR Officer; probation is 3 with unit M,
            // which the edit page reads back as Months.
            var saved = browser.Post(form, "btnSave", ("txt_NAME", name), ("ddl_SUCCESSOR_POSITION_ID", "12"), ("ddl_status", "A"),
                ("ddl_BUSINESS_GROUP_ID", "1"), ("ddl_ORGANIZATION_ID", "3"), ("ddl_LOCATION_ID", "2"), ("ddl_JOB_ID", "2"),
                ("txt_PROBATION_PERIOD", "3"), ("ddl_probation_uom", "M"), ("chk_permanent", "on"));
            Assert.Contains("successfully saved", saved.Text);
            var list = browser.Get("/HR/Position/Index.aspx");
            Assert.Contains(name + "</td><td>Officer</td><td>Finance</td><td>BO</td><td>HR Officer</td>", list.Html);
            var edit = browser.Post(list, InRow(list, name, "lnk_edit"));
            Assert.Equal("3", edit.Value("txt_PROBATION_PERIOD"));
            Assert.Contains("<option selected=\"selected\" value=\"M\">Months", edit.Html);
            // Moving the position to organisation 2 changes the third cell of its row from Finance
            // to Human Resources.
            Assert.Contains("successfully updated", browser.Post(edit, "btnSave", ("ddl_ORGANIZATION_ID", "2")).Text);
            Assert.Contains(name + "</td><td>Officer</td><td>Human Resources</td>", browser.Get("/HR/Position/Index.aspx").Html);
        }
        [Fact]
        public void Grade_is_entered_then_edited()
        {
            var (browser, index) = FromMenu("/HR/Grade/Index.aspx");
            // Href resolves the onclick target against the page URL and keeps only path and query,
            // so a relative link comes out as a rooted path that Get can fetch.
            Assert.Equal("/HR/Grade/HR_GRADES.aspx", Href(index, "aNew"));
            var form = browser.Get(Href(index, "aNew"));
            string name = "Grade " + Run;
            var saved = browser.Post(form, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_NAME", name), ("txt_SHORT_NAME", "G" + Run),
                ("Txtfdate", "01-01-2024"));
            Assert.Contains("successfully saved", saved.Text);
            var list = browser.Get("/HR/Grade/Index.aspx");
            // The short name is G plus Run, so it too is unique per run and appears beside the
            // name.
            Assert.Contains(name + "</td><td>G" + Run + "</td><td>Main Business Group</td><td>01-01-2024", list.Html);
            var edit = browser.Post(list, InRow(list, name, "lnk_edit"));
            Assert.Equal("G" + Run, edit.Value("txt_SHORT_NAME"));
            Assert.Contains("successfully updated", browser.Post(edit, "btnSave", ("Txttdate", "31-12-2029")).Text);
            // The update only adds the end date; the start date posted at creation stays, so the
            // row shows both.
            Assert.Contains("01-01-2024</td><td>31-12-2029", browser.Get("/HR/Grade/Index.aspx").Html);
        }
        [Fact]
        public void Grade_with_a_to_date_that_is_no_date_is_not_reported_saved()
        {
            var (browser, index) = FromMenu("/HR/Grade/Index.aspx");
            var form = browser.Get(Href(index, "aNew"));
            string name = "Grade bad date " + Run;
            // Month 13 makes 31-13-2029 no date in dd-MM-yyyy; the from date is valid, so only the
            // to date fails.
            var failed = browser.Post(form, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_NAME", name), ("txt_SHORT_NAME", "B" + Run),
                ("Txtfdate", "01-01-2024"), ("Txttdate", "31-13-2029"));
            // The failure comes back as an ordinary page with status 200 and an error text, not as
            // an HTTP error, so the text has to be read to tell that it failed.
            Assert.Equal(200, failed.Status);
            Assert.Contains("Application Error", failed.Text);
            Assert.DoesNotContain("successfully saved", failed.Text);
            // The form is returned with the values entered, so the valid from date is still in
            // Txtfdate.
            Assert.Equal("01-01-2024", failed.Value("Txtfdate"));
            // Checking the list as well shows that nothing was stored, not only that the message
            // was missing.
            Assert.DoesNotContain(name, browser.Get("/HR/Grade/Index.aspx").Html);
        }
        [Fact]
        public void Person_type_is_entered_on_a_system_type_then_edited()
        {
            var (browser, index) = FromMenu("/HR/Person Type/Index.aspx");
            var form = browser.Get(Href(index, "aNew"));
            string name = "Type " + Run;
            var saved = browser.Post(form, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_USER_PERSON_TYPE", name),
                ("ddl_SYSTEM_PERSON_TYPE", "1"), ("chk_Active", "on"));
            Assert.Contains("successfully saved", saved.Text);
            var list = browser.Get("/HR/Person Type/Index.aspx");
            // System type 1 is listed as Employee; of the two flag cells the first is Y from
            // chk_Active and the second N, because chk_Default was not posted.
            Assert.Contains(name + "</td><td>Employee</td><td>Main Business Group</td><td>Y</td><td>N</td>", list.Html);
            var edit = browser.Post(list, InRow(list, name, "lnk_edit"));
            // Posting chk_Default on turns the second flag to Y, and system type 2 shows as
            // Applicant.
            Assert.Contains("successfully updated", browser.Post(edit, "btnSave", ("ddl_SYSTEM_PERSON_TYPE", "2"), ("chk_Default", "on")).Text);
            Assert.Contains(name + "</td><td>Applicant</td><td>Main Business Group</td><td>Y</td><td>Y</td>", browser.Get("/HR/Person Type/Index.aspx").Html);
        }
        [Fact]
        public void Salary_slab_of_a_grade_is_corrected_in_place_or_updated_with_history()
        {
            var (browser, index) = FromMenu("/HR/Salary Slabs/SlabIndex.aspx");
            // The new form is reached by a postback of btn_new on the index, not by an aNew link.
            var form = browser.Post(index, "btn_new");
            // The lower bound also serves as the row's key in the list, so it is derived from Run:
            // |hash| mod 90000 plus 10000 lies in 10000..99999; e.g. a hash of -123456 gives 33456
            // + 10000 = 43456, and only its value within one run matters.
            string from = (Math.Abs(Run.GetHashCode()) % 90000 + 10000).ToString();
            var saved = browser.Post(form, "btn_save", ("ddl_bg", "1"), ("ddl_grd", "2"), ("txt_rng_frm", from), ("txt_rng_to", "200000"),
                ("txt_inc", "2500"), ("txt_date_frm", "01-01-2024"));
            Assert.Contains("successfully saved", saved.Text);
            var list = browser.Get("/HR/Salary Slabs/SlabIndex.aspx");
            var edit = browser.Post(list, InRow(list, from, "lnk_edit"));
            Assert.Equal("2500", edit.Value("txt_inc"));
            // btn_correct changes the slab in place: the increment becomes 3000 while the row
            // keeps its start date and still has no end date, the &nbsp; cell.
            var corrected = browser.Post(edit, "btn_correct", ("txt_inc", "3000"));
            Assert.Contains("successfully updated", corrected.Text);
            Assert.Contains(from + "</td><td>200000</td><td>3000</td><td>01-01-2024</td><td>&nbsp;</td>", browser.Get("/HR/Salary Slabs/SlabIndex.aspx").Html);

            // Update ends the slab on the working date and carries the new range on from the next day
            browser.Post(corrected, "btn_update", ("txt_rng_to", "250000"));
            var history = browser.Get("/HR/Salary Slabs/SlabIndex.aspx").Html;
            // The dates the update writes depend on the working date, so only their dd-MM-yyyy
            // shape is checked: the 200000 range now has an end date, and the 250000 range has a
            // start date and none.
            Assert.Matches(from + "</td><td>200000</td><td>3000</td><td>01-01-2024</td><td>\\d\\d-\\d\\d-\\d{4}</td>", history);
            Assert.Matches(from + "</td><td>250000</td><td>3000</td><td>\\d\\d-\\d\\d-\\d{4}</td><td>&nbsp;</td>", history);
        }
        [Fact]
        public void Organization_hierarchy_gets_a_parent_and_a_dated_child()
        {
            var (browser, index) = FromMenu("/HR/Organization_Hierarchy/HR_Organization_Hierarchy_Index.aspx");
            // btn_addnew opens the master form, and saving it with ddl_org 1 creates the parent;
            // the detail form is then reached from the saved master page.
            var master = browser.Post(browser.Post(index, "btn_addnew"), "btn_save", ("ddl_org", "1"));
            Assert.Contains("successfully saved", master.Text);
            var detail = browser.Post(master, "btn_add_detail");
            // The child drop-down offers Finance but not Head Office, the organisation the index
            // shows on master rows.
            Assert.Contains(">Finance</option>", detail.Html);
            Assert.DoesNotContain(">Head Office</option>", detail.Html);
            Assert.Contains("successfully saved", browser.Post(detail, "btn_save", ("ddl_org", "3"), ("txt_start_date", "01-01-2024")).Text);

            // btn_cancel on the detail page returns to the master's list of children, where the
            // Finance row is found by its name.
            var children = browser.Post(detail, "btn_cancel");
            var edit = browser.Post(children, InRow(children, "Finance", "lnk_edit"));
            Assert.Equal("01-01-2024", edit.Value("txt_start_date"));
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_end_date", "31-12-2030")).Text);
            Assert.Contains("Finance</td><td>01-01-2024</td><td>31-12-2030</td>", browser.Post(edit, "btn_cancel").Html);

            var list = browser.Get("/HR/Organization_Hierarchy/HR_Organization_Hierarchy_Index.aspx");
            // Earlier runs leave Head Office master rows too, so every id is collected and the
            // last row is taken as the one just made.
            var rows = Regex.Matches(list.Html, "<td>(\\d+)</td><td>Head Office</td><td>1</td>");
            Assert.NotEmpty(rows);
            // Joining the id with the next cell gives text such as 17</td><td>Head Office, which
            // InRow wraps as >17</td><td>Head Office<, so only that row is found.
            string mine = rows[rows.Count - 1].Groups[1].Value + "</td><td>Head Office";
            var deleted = browser.Post(list, InRow(list, mine, "lnk_delete"));
            Assert.Contains("successfully deleted", deleted.Text);
            // The delete response is the refreshed list, and the same text must no longer occur in
            // it.
            Assert.DoesNotContain(">" + mine, deleted.Html);
        }
        [Fact]
        public void Position_hierarchy_gets_a_parent_and_a_dated_child()
        {
            var (browser, index) = FromMenu("/HR/Position_Hierarchy/HR_Position_Hierarchy_Index.aspx");
            var master = browser.Post(browser.Post(index, "btn_addnew"), "btn_save", ("ddl_position", "12"));
            Assert.Contains("successfully saved", master.Text);
            var detail = browser.Post(master, "btn_add_detail");
            var saved = browser.Post(detail, "btn_save", ("ddl_position", "13"), ("txt_start_date", "01-01-2024"));
            browser.Post(saved, "btn_save", ("txt_end_date", "31-12-2030"));   // the second save updates the same child
            var children = browser.Post(saved, "btn_cancel");
            Assert.Matches("<td>\\d+</td><td>Accountant</td><td>01-01-2024</td><td>31-12-2030</td>", children.Html);
            // Exactly one Accountant cell shows that the second save changed the child instead of
            // adding a second one.
            Assert.Single(Regex.Matches(children.Html, "<td>Accountant</td>"));
            // The children page keeps the parent, position 12, selected.
            Assert.Contains("<option selected=\"selected\" value=\"12\">HR Officer", children.Html);
            Assert.Matches("<td>HR Officer</td><td>1</td>", browser.Get("/HR/Position_Hierarchy/HR_Position_Hierarchy_Index.aspx").Html);
        }
        [Fact]
        public void Organization_manager_is_assigned_then_edited()
        {
            var (browser, index) = FromMenu("/HR/Organization_Manager/Organization_manager_Index.aspx");
            var form = browser.Post(index, "btn_addnew");
            var saved = browser.Post(form, "btn_save", ("ddl_org", "3"), ("ddl_person", "4"), ("txt_strt_date", "01-02-2024"));
            Assert.Contains("successfully saved", saved.Text);
            var list = browser.Post(saved, "btn_cancel");
            // Captures the id of each Finance row for Olivia Taylor with this start and no end
            // date; rows from earlier runs match too, so the last one is used.
            var ids = Regex.Matches(list.Html, "<td>(\\d+)</td><td>Finance</td><td>Olivia Taylor</td><td>01-02-2024</td><td>&nbsp;</td>");
            Assert.NotEmpty(ids);
            // Appending "</td><td>Finance" to the id pins InRow to that one row.
            var edit = browser.Post(list, InRow(list, ids[ids.Count - 1].Groups[1].Value + "</td><td>Finance", "lnk_edit"));
            Assert.Contains("<option selected=\"selected\" value=\"4\">Olivia Taylor", edit.Html);
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("ddl_person", "1"), ("txt_end_date", "31-12-2030")).Text);
            // The same id now shows the new person and the end date, so the edit changed that row
            // rather than adding one.
            Assert.Contains("<td>" + ids[ids.Count - 1].Groups[1].Value + "</td><td>Finance</td><td>Adam Smith</td><td>01-02-2024</td><td>31-12-2030</td>",
                browser.Get("/HR/Organization_Manager/Organization_manager_Index.aspx").Html);
        }
        [Fact]
        public void Special_information_type_is_entered_with_its_segments()
        {
            var (browser, index) = FromMenu("/SYS/Sit Setup/Index.aspx");
            var form = browser.Get(Href(index, "aNew"));
            string name = "SIT " + Run;
            var saved = browser.Post(form, "btnSave", ("txt_SIT_NAME", name), ("ddl_WORKFLOW_ID", "1"), ("txt_DATE_FROM", "01-01-2024"));
            Assert.Contains("successfully saved", saved.Text);
            // On the saved master page aNew leads to the segment form; each segment is posted from
            // a fresh GET of that address so both are added to this type.
            string segments = Href(saved, "aNew");
            Assert.Contains("successfully saved", browser.Post(browser.Get(segments), "btnSave", ("txt_SEQ_NO", "1"), ("ddl_SEGMENT_NAME", "SEGMENT1"),
                ("txt_PROMPT", "Passport no"), ("ddl_FIELD_TYPE", "T"), ("chk_IS_REQUIRED", "on")).Text);
            Assert.Contains("successfully saved", browser.Post(browser.Get(segments), "btnSave", ("txt_SEQ_NO", "2"), ("ddl_SEGMENT_NAME", "SEGMENT2"),
                ("txt_PROMPT", "Gender"), ("ddl_FIELD_TYPE", "D"), ("ddl_LOOKUP_TYPE", "GENDER")).Text);

            var list = browser.Get("/SYS/Sit Setup/Index.aspx");
            var master = browser.Post(list, InRow(list, name, "lnk_edit"));
            // The master's edit page lists its segments; the empty cell is where SEGMENT2 later
            // shows GENDER, and Y comes from the posted chk_IS_REQUIRED.
            Assert.Contains("SEGMENT1</td><td>Passport no</td><td>T</td><td>&nbsp;</td><td>Y</td>", master.Html);
            // The Gender segment is found by its prompt, so InRow is applied to the master page,
            // not to the list.
            var segment = browser.Post(master, InRow(master, "Gender", "lnk_edit"));
            Assert.Contains("<option selected=\"selected\" value=\"GENDER\">", segment.Html);
            Assert.Contains("successfully updated", browser.Post(segment, "btnSave", ("txt_PROMPT", "Sex")).Text);
            // Posting the edit link of the earlier list page again loads the master afresh, and
            // its row now shows the new prompt.
            Assert.Contains("SEGMENT2</td><td>Sex</td><td>D</td><td>GENDER</td>", browser.Post(list, InRow(list, name, "lnk_edit")).Html);
        }
        [Fact]
        public void Special_information_is_entered_for_a_type_and_listed_by_its_prompts()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            // The type is found by its menu entry rather than by id; HtmlDecode turns the &amp;
            // between the query parameters of the captured href into &.
            string url = WebUtility.HtmlDecode(Regex.Match(home.Html, "<a href='(/SYS/Sit Setup/FND_SIT_TRANSACTION_IND.aspx\\?sit_id=\\d+&[^']*)'>Passport Details").Groups[1].Value);
            var index = browser.Get(url);
            Assert.Contains("Passport", index.Text);
            var form = browser.Get(Href(index, "aNew"));
            // The form already offers Female, so the drop-down segment of this type is filled from
            // its lookup.
            Assert.Contains(">Female</option>", form.Html);
            string passport = "P" + Run;
            // Segment fields are named by row, with the ctlNN prefix and the _N suffix counting
            // the same index, so 0, 1 and 2 are the first three segments.
            var saved = browser.Post(form, "btnSave", ("ctl00_txt_r_value_0", "E002"), ("ctl01_txt_r_value_1", passport), ("ctl02_ddl_r_value_2", "F"));
            Assert.Contains("successfully saved", saved.Text);

            var list = browser.Get(url);
            // The list's column headings are the segment prompts.
            Assert.Contains("<th scope=\"col\">Passport number</th>", list.Html);
            Assert.Contains("<td>E002</td><td>" + passport + "</td><td>Female</td>", list.Html);
            var edit = browser.Post(list, InRow(list, passport, "lnk_edit"));
            Assert.Contains("<option selected=\"selected\" value=\"F\">Female", edit.Html);
            Assert.Contains("successfully updated", browser.Post(edit, "btnSave", ("ctl02_ddl_r_value_2", "M")).Text);
            Assert.Contains("<td>" + passport + "</td><td>Male</td>", browser.Get(url).Html);
        }
        [Fact]
        public void Special_information_edited_shows_its_entered_value_not_the_segment_default()
        {
            var (browser, index) = FromMenu("/SYS/Sit Setup/Index.aspx");
            string name = "SIT default " + Run;
            var saved = browser.Post(browser.Get(Href(index, "aNew")), "btnSave", ("txt_SIT_NAME", name), ("ddl_WORKFLOW_ID", "1"), ("txt_DATE_FROM", "01-01-2024"));
            Assert.Contains("successfully saved", browser.Post(browser.Get(Href(saved, "aNew")), "btnSave", ("txt_SEQ_NO", "1"), ("ddl_SEGMENT_NAME", "SEGMENT1"),
                ("txt_PROMPT", "Country"), ("ddl_FIELD_TYPE", "T"), ("txt_DEFAULT_VALUE", "'IN'")).Text);
            // The transaction index is addressed by the new type's id, read from the cell before
            // its name in the set-up list.
            string url = "/SYS/Sit Setup/FND_SIT_TRANSACTION_IND.aspx?sit_id=" + Regex.Match(browser.Get("/SYS/Sit Setup/Index.aspx").Html, "<td>(\\d+)</td><td>" + name + "</td>").Groups[1].Value;
            var form = browser.Get(Href(browser.Get(url), "aNew"));
            Assert.Equal("IN", form.Value("ctl00_txt_r_value_0"));
            Assert.Contains("successfully saved", browser.Post(form, "btnSave", ("ctl00_txt_r_value_0", "FR " + Run)).Text);
            var list = browser.Get(url);
            // The edit form must show the value that was saved, FR plus Run, not the default IN.
            Assert.Equal("FR " + Run, browser.Post(list, InRow(list, "FR " + Run, "lnk_edit")).Value("ctl00_txt_r_value_0"));
        }
    }
}
