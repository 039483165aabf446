/*
 * Drives the web portal's payroll set-up screens end to end through a scripted browser, signing in
 * as the admin and posting forms the way the pages' buttons would. Open, RowLink, Follow and
 * Option pull menu links, grid control ids and option values out of the returned HTML, so each
 * test moves from page to page without knowing the ids of the records it creates. NewElement and
 * NewLinkedElement build the element type, input value and element link that the entry,
 * pay-process and overtime tests need first. Every record name ends in Tag so that runs don't
 * collide, and tests that move the working date set it back before they finish.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>Payroll set-up: element types, input values, links, entries, payrolls, banks, rates.</summary>
    public class PayrollSetupTests
    {
        /// <summary>
        /// Evaluated once, when the class is first used, so every test in one run shares the same
        /// suffix and the name prefixes keep their records apart. At 09:05:03.042 it gives
        /// "090503042": nine digits that repeat only at the same millisecond on another day.
        /// </summary>
        static readonly string Tag = DateTime.Now.ToString("HHmmssfff");
        // the query the assignment page (HR people) opens an assignment's entries with: assignment, payroll, person, group 1
        const string One = "pYT4cQdUUtIGVIcIOAwL6w==", Assignment1 = "?a_id=" + One + "&prl_id=" + One + "&p_id=" + One + "&bg_id=" + One;
        /// <summary>
        /// Built like Assignment1, but with Four as the assignment and person values while payroll
        /// and group stay One. The pay-process test writes through "/add_element.aspx?id=" + Four
        /// and then reads the result back with this query.
        /// </summary>
        const string Four = "8bCQpn8VVGsW5wce1delRw==", Assignment4 = "?a_id=" + Four + "&prl_id=" + One + "&p_id=" + Four + "&bg_id=" + One;

        /// <summary>Signs in as admin and opens the Payroll menu's page at url (its link carries the user).</summary>
        static (Browser, Page) Open(string url)
        {
            // Each call makes a new browser, so every test that opens a page has its own sign-in.
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            // The menu URL is escaped so that its spaces and dots match literally. The [^']* takes
            // the rest of the href, so the captured link keeps whatever query the menu appends to
            // it.
            var link = Regex.Match(home.Html, "<a href='(" + Regex.Escape(url) + "[^']*)'>");
            Assert.True(link.Success, "no menu link to " + url);
            // The browser is returned as well, because every later request has to go through the
            // same signed-in browser.
            return (browser, browser.Get(link.Groups[1].Value));
        }

        /// <summary>The client id of the grid link named link in the row that shows text.</summary>
        static string RowLink(Page page, string text, string link)
        {
            // Singleline lets .*? run across the line breaks inside a row, and the lazy match
            // stops at the first </tr>, so each match is exactly one row. The first row whose text
            // contains the given text wins, which means a name that is part of a longer name also
            // matches.
            foreach (Match row in Regex.Matches(page.Html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(text))
                    return Regex.Match(row.Value, "id=\"([^\"]*" + link + "[^\"]*)\"").Groups[1].Value;
            // Reached only when no row contains the text, so a missing record fails the test here
            // and the message names it.
            throw new InvalidOperationException("no row with " + text);
        }

        /// <summary>The page that the control's onclick script (document.location.href='...') opens, from page's folder.</summary>
        static Page Follow(Browser browser, Page page, string control)
        {
            // The href inside the onclick script is taken as written, and it is usually relative.
            // If Attr gives null, the ?? "" leaves nothing to match, so url is empty.
            string url = Regex.Match(Page.Attr(page.Tag(control), "onclick") ?? "", "href='([^']*)'").Groups[1].Value;
            // The href is resolved against the current page's full URL, so "X.aspx?id=3" on a page
            // in "/PAYROLL/Payroll/" becomes "/PAYROLL/Payroll/X.aspx?id=3". An empty url resolves
            // to the page itself. PathAndQuery drops the scheme and host before the path goes to
            // Get.
            return browser.Get(new Uri(new Uri(page.Url), url).PathAndQuery);
        }

        /// <summary>The value of the option that shows text in the list select.</summary>
        static string Option(Page page, string select, string text) =>
            Regex.Match(Regex.Match(page.Html, "id=\"[^\"]*" + select + "\".*?</select>", RegexOptions.Singleline).Value,
                "<option[^>]*value=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "<").Groups[1].Value;

        /// <summary>A new element type of the given name, entered on its page; returns the page after the save.</summary>
        static Page NewElement(Browser browser, string name) =>
            browser.Post(browser.Get("/PAYROLL/Element Type/PAY_ELEMENT_TYPES.aspx"), "btnSave",
                ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_ELEMENT_NAME", name), ("txt_DESCRIPTION", name), ("txt_EFFECTIVE_START_DATE", "01-01-2025"));

        /// <summary>A new element of the given name linked to all payrolls; returns its type and link ids.</summary>
        static (string type, string link) NewLinkedElement(Browser browser, string name)
        {
            // Read from the inside out: the saved element page's btn_input_value opens its input
            // value list, that list's aNew opens a blank input value form, and this post saves an
            // input value named Pay Value with unit "M". The entry tests later fill in this value.
            browser.Post(Follow(browser, Follow(browser, NewElement(browser, name), "btn_input_value"), "aNew"), "btnSave",
                ("txt_NAME", "Pay Value"), ("ddl_UOM", "M"), ("txt_DISPLAY_SEQUENCE", "1"), ("txt_EFFECTIVE_START_DATE", "01-01-2000"));
            // The link form is fetched only after the element exists, so its element drop-down
            // already lists the new name.
            var form = browser.Get("/PAYROLL/Element Link/PAY_ELEMENT_LINKS.aspx");
            // The element's id is read from that drop-down, since the server assigns it and the
            // test cannot know it in advance.
            string type = Option(form, "ddl_ELEMENT_TYPE_ID", name);
            // With the all-payrolls box ticked, no payroll or organization is posted, unlike the
            // link test further down.
            var saved = browser.Post(form, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("ddl_ELEMENT_TYPE_ID", type), ("chk_LINK_TO_ALL_PAYROLLS_FLAG", "on"));
            // The new link's id comes from the hidden field on the saved page. The entry forms
            // post the type and link pair in their own hidden fields.
            return (type, saved.Value("hid_ELEMENT_LINK_ID"));
        }

        /// <summary>
        /// Runs an element type through a full round: it is saved, found by name in the list,
        /// renamed through its edit form and deleted from the list.
        /// </summary>
        [Fact]
        public void Element_types_are_added_edited_and_deleted()
        {
            var (browser, index) = Open("/PAYROLL/Element Type/Index.aspx");
            var form = browser.Get("/PAYROLL/Element Type/PAY_ELEMENT_TYPES.aspx");
            var saved = browser.Post(form, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_ELEMENT_NAME", "Rent " + Tag),
                ("txt_DESCRIPTION", "Rent allowance"), ("ddl_CLASSIFICATION_ID", "1"), ("txt_EFFECTIVE_START_DATE", "01-01-2025"));
            Assert.Contains("successfully saved", saved.Text);
            // C# evaluates arguments left to right, so index holds the freshly fetched list before
            // RowLink reads it. The list has to be fetched again because the new row appears only
            // on a list loaded after the save.
            var edit = browser.Post(index = browser.Get("/PAYROLL/Element Type/Index.aspx"), RowLink(index, "Rent " + Tag, "lnkEdit"));
            // The edit form must show the start date that was saved. On failure, the message
            // carries the URL and the last 1500 characters of the page text.
            Assert.True(edit.Value("txt_EFFECTIVE_START_DATE") == "01-01-2025", edit.Url + edit.Text.Substring(edit.Text.Length - 1500));
            // Only the name is posted; the other fields keep the values the edit form loaded.
            Assert.Contains("successfully updated", browser.Post(edit, "btnSave", ("txt_ELEMENT_NAME", "House Rent " + Tag)).Text);
            index = browser.Get("/PAYROLL/Element Type/Index.aspx");
            Assert.Contains("House Rent " + Tag, index.Text);
            // The delete link is posted on the list itself, and the list that comes back must no
            // longer show the name.
            var deleted = browser.Post(index, RowLink(index, "House Rent " + Tag, "lnkDelete"));
            Assert.DoesNotContain("House Rent " + Tag, deleted.Text);
        }
    
        /// <summary>
        /// Adds an input value to a new element type, renames it, and checks the element's list of
        /// input values.
        /// </summary>
        [Fact]
        public void Input_values_are_added_to_an_element_type_and_edited()
        {
            var (browser, index) = Open("/PAYROLL/Element Type/Index.aspx");
            // Follows the same chain as the start of NewLinkedElement, here for an hours value
            // with unit "H".
            var form = Follow(browser, Follow(browser, NewElement(browser, "Overtime " + Tag), "btn_input_value"), "aNew");
            var saved = browser.Post(form, "btnSave", ("txt_NAME", "Hours " + Tag), ("ddl_UOM", "H"), ("txt_DISPLAY_SEQUENCE", "1"),
                ("txt_EFFECTIVE_START_DATE", "01-01-2025"));
            Assert.Contains("successfully saved", saved.Text);
            // Posting the saved page again updates that same input value instead of adding a
            // second one.
            Assert.Contains("successfully updated", browser.Post(saved, "btnSave", ("txt_NAME", "Hours worked " + Tag)).Text);
            // aCancel leads back to the element's list of input values.
            var list = Follow(browser, saved, "aCancel");
            // The \s* allows padding after the name before the next cell, which must show the unit
            // H.
            Assert.Matches("Hours worked " + Tag + "\\s*</td><td>H</td>", list.Html);
        }
    
        /// <summary>
        /// Makes a link for one payroll and one organization, adds an eligibility calculation row,
        /// and checks both in the list and on reopening.
        /// </summary>
        [Fact]
        public void Element_links_are_saved_with_an_eligibility_calculation()
        {
            var (browser, index) = Open("/PAYROLL/Element Link/Index.aspx");
            // Only the element type is created here; the link is built below by hand rather than
            // through NewLinkedElement.
            NewElement(browser, "Bonus " + Tag);
            var form = browser.Get("/PAYROLL/Element Link/PAY_ELEMENT_LINKS.aspx");
            string element = Option(form, "ddl_ELEMENT_TYPE_ID", "Bonus " + Tag);
            var saved = browser.Post(form, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("ddl_ELEMENT_TYPE_ID", element),
                ("ddl_PAYROLL_ID", "1"), ("ddl_ORGANIZATION_ID", "2"));
            Assert.Contains("successfully saved", saved.Text);
            // The grdObject_ctl02 controls belong to the grid's first row. Posting its lnkAdd adds
            // a calculation with element type 1 and the value 15.
            var calc = browser.Post(saved, "grdObject_ctl02_lnkAdd_0", ("grdObject_ctl02_ddl_CALC_ELEMENT_TYPE_ID_0", "1"),
                ("grdObject_ctl02_txt_CALCULATION_VALUE_0", "15"), ("grdObject_ctl02_txt_EFFECTIVE_START_DATE_0", "01-01-2025"));
            // The page returned after the add shows the value back in that row.
            Assert.Equal("15", calc.Value("grdObject_ctl02_txt_CALCULATION_VALUE_0"));
            var list = browser.Get("/PAYROLL/Element Link/Pay_Element_link_Index.aspx");
            // Payroll 1 and organization 2 appear by name in the columns after the element.
            Assert.Matches("Bonus " + Tag + "</td><td>Monthly Payroll</td><td>Human Resources</td>", list.Html);
            var edit = browser.Post(list, RowLink(list, "Bonus " + Tag, "lnkEdit"));
            // Reopening the link from the list must load the stored calculation again.
            Assert.Equal("15", edit.Value("grdObject_ctl02_txt_CALCULATION_VALUE_0"));
        }
    
        /// <summary>
        /// The detail page for a link's calculation must show the value added on the link page and
        /// save a change to it.
        /// </summary>
        [Fact]
        public void Eligibility_calculation_page_opened_for_a_link_shows_and_saves_its_calculation()
        {
            // The page Open returns is not needed; the call serves only to sign in.
            var (browser, _) = Open("/PAYROLL/Element Link/Index.aspx");
            // The returned ids are not used, because the link is found again by name in the list.
            NewLinkedElement(browser, "Commission " + Tag);
            var list = browser.Get("/PAYROLL/Element Link/Pay_Element_link_Index.aspx");
            var link = browser.Post(list, RowLink(list, "Commission " + Tag, "lnkEdit"));
            browser.Post(link, "grdObject_ctl02_lnkAdd_0", ("grdObject_ctl02_ddl_CALC_ELEMENT_TYPE_ID_0", "1"),
                ("grdObject_ctl02_txt_CALCULATION_VALUE_0", "7.5"), ("grdObject_ctl02_txt_EFFECTIVE_START_DATE_0", "01-01-2025"));
            // The detail page gets the link page's own query string, so it opens on the same link.
            var calc = browser.Get("/PAYROLL/Element Link/HR_CALC_ELIGIBIILTY_DTL.aspx" + new Uri(link.Url).Query);
            // The page's single value field shows the 7.5 that was added in the grid.
            Assert.Equal("7.5", calc.Value("txt_CALCULATION_VALUE"));
            Assert.Contains("successfully updated", browser.Post(calc, "btnSave", ("txt_CALCULATION_VALUE", "8.5")).Text);
            // A fresh GET of the same URL shows that 8.5 was stored, not just echoed back in the
            // reply.
            Assert.Equal("8.5", browser.Get(new Uri(calc.Url).PathAndQuery).Value("txt_CALCULATION_VALUE"));
        }

        /// <summary>
        /// Creates an element entry through the pick-list, corrects and updates its value, reads it
        /// at an earlier working date, then deletes it.
        /// </summary>
        [Fact]
        public void Element_entries_keep_their_values_by_date()
        {
            // Signs in directly, because no menu page is needed here.
            var browser = new Browser();
            browser.Login(Users.Admin, Users.AdminPassword);
            NewLinkedElement(browser, "Allowance " + Tag);
            // the entries are opened from the assignment page, and the element is picked from the pick-list that "..." opens
            var index = Follow(browser, browser.Get("/HR/People/PER_ALL_ASSIGNMENTS.aspx?p_id=" + One + "&bg_id=" + One + "&a_id=" + One), "btn_entries");
            // The "..." button posts back, and the reply carries a window.open script for the
            // pick-list page.
            var form = browser.Post(Follow(browser, index, "aNew"), "btn_lov_Element_Type");
            // The pick-list URL is taken from that script as written and fetched like any other
            // path.
            var lov = browser.Get(Regex.Match(form.Html, "window.open\\('([^']*)'").Groups[1].Value);
            // The pick-list page holds its rows as brace-delimited key/value objects. [^{}]* keeps
            // the match inside the one object that contains the element's quoted name.
            string row = Regex.Match(lov.Html, "\\{[^{}]*\"Allowance " + Tag + "\"[^{}]*\\}").Value;
            // A key may carry any prefix that ends in "_", so "hid_ELEMENT_TYPE_ID" also matches a
            // longer key ending in it. The value captured is the text between the next pair of
            // quotes.
            string Picked(string id) => Regex.Match(row, "\"(?:[^\"]*_)?" + id + "\":\"([^\"]*)\"").Groups[1].Value;
            // These three picked values are the ones the pick-list would have written into the
            // form.
            var saved = browser.Post(form, "btnSave", ("hid_ELEMENT_TYPE_ID", Picked("hid_ELEMENT_TYPE_ID")), ("hid_ELEMENT_LINK_ID", Picked("hid_ELEMENT_LINK_ID")),
                ("txt_ELEMENT_TYPE_Name", Picked("txt_ELEMENT_TYPE_Name")), ("txt_EFFECTIVE_START_DATE", "01-01-2025"));
            Assert.Contains("successfully saved", saved.Text);
            // The textbox of the first input value in the entry's repeater; the same id is used
            // for every read and write below.
            string value = "rpt_inputEntries_ctl00_txt_SCREEN_ENTRY_VALUE_0";
            // The correction's reply is not checked; the lines below read the value again from the
            // list.
            browser.Post(saved, "btn_correct", (value, "1500"));
            // The entry list is opened with the query the assignment page uses, so the new entry
            // appears in it.
            index = browser.Get("/HR/People/Index_Element_Entry.aspx" + Assignment1);
            var entry = browser.Post(index, RowLink(index, "Allowance " + Tag, "lnkEdit"));
            // Values come back with a thousands separator and two decimals, so 1500 reads as
            // 1,500.00.
            Assert.Equal("1,500.00", entry.Value(value));
            // an update starts a new value from the working date; the old one stays for the dates before
            var updated = browser.Post(entry, "btn_update", (value, "1750"));
            // The form returned by the update shows the new value.
            Assert.Equal("1,750.00", updated.Value(value));
            // Moves the working date to a day before the update took effect.
            var earlier = browser.Post(browser.Get("/HR/Dashboard/AdminDashboard.aspx"), "btn_submit", ("txt_effective_date", "01-02-2025"));
            // The list and the edit page are fetched again so they are read at the moved date,
            // where the corrected 1,500.00 must still show.
            Assert.Equal("1,500.00", browser.Post(index = browser.Get("/HR/People/Index_Element_Entry.aspx" + Assignment1),
                RowLink(index, "Allowance " + Tag, "lnkEdit")).Value(value));
            // btn_reset is posted on the dashboard page that set the date, so the lookup and
            // delete below run at the restored working date.
            browser.Post(earlier, "btn_reset");
            index = browser.Get("/HR/People/Index_Element_Entry.aspx" + Assignment1);
            // The list returned after the delete must no longer name the element.
            Assert.DoesNotContain("Allowance " + Tag, browser.Post(index, RowLink(index, "Allowance " + Tag, "lnkDelete")).Text);
        }

        /// <summary>
        /// Two corrections in a row must neither fail nor move the entry's start date, and the last
        /// value must be the one that stays.
        /// </summary>
        [Fact]
        public void Element_entry_values_are_corrected_twice_in_a_row()
        {
            var browser = new Browser();
            browser.Login(Users.Admin, Users.AdminPassword);
            // The type and link ids go straight into the hidden fields here, without the
            // pick-list.
            var (type, link) = NewLinkedElement(browser, "Twice " + Tag);
            var index = browser.Get("/HR/People/Index_Element_Entry.aspx" + Assignment1);
            var saved = browser.Post(Follow(browser, index, "aNew"), "btnSave", ("hid_ELEMENT_TYPE_ID", type), ("hid_ELEMENT_LINK_ID", link),
                ("txt_ELEMENT_TYPE_Name", "Twice " + Tag), ("txt_EFFECTIVE_START_DATE", "01-01-2025"));
            Assert.Contains("successfully saved", saved.Text);
            string value = "rpt_inputEntries_ctl00_txt_SCREEN_ENTRY_VALUE_0";
            // The second correction posts the page that the first one returned, back to back.
            var twice = browser.Post(browser.Post(saved, "btn_correct", (value, "100")), "btn_correct", (value, "200"));
            Assert.DoesNotContain("Application Error", twice.Text);
            // The start date is unchanged after two corrections, so a correction overwrites the
            // value instead of starting a new dated one.
            Assert.Equal("01-01-2025", twice.Value("txt_EFFECTIVE_START_DATE"));
            index = browser.Get("/HR/People/Index_Element_Entry.aspx" + Assignment1);
            // Only the last correction, 200 shown as 200.00, remains.
            Assert.Equal("200.00", browser.Post(index, RowLink(index, "Twice " + Tag, "lnkEdit")).Value(value));
            Assert.DoesNotContain("Twice " + Tag, browser.Post(index, RowLink(index, "Twice " + Tag, "lnkDelete")).Text);
        }
    
        /// <summary>
        /// An element added through the pay process for assignment Four must show up as an entry on
        /// that assignment's entries page.
        /// </summary>
        [Fact]
        public void Elements_added_from_the_pay_process_become_entries_of_the_employee()
        {
            var browser = new Browser();
            browser.Login(Users.Admin, Users.AdminPassword);
            // The returned type and link are posted as the drop-down and hidden link values,
            // standing for the pick the page would make.
            var (type, link) = NewLinkedElement(browser, "Arrears " + Tag);
            // the pay process opens /add_element.aspx?id= with the employee's assignment; picking the element fills its link
            var saved = browser.Post(browser.Get("/add_element.aspx?id=" + Four), "btn_save", ("ddl_elemnt_name", type), ("hid_elm_lnk", link),
                ("txt_date_frm", DateTime.Today.ToString("01-MM-yyyy")));
            // The date posted is the first day of the current month, in dd-MM-yyyy form.
            Assert.Contains("successfully saved", saved.Text);
            // The saved page then takes the element's first input value, 2500.
            var values = browser.Post(saved, "btn_save_inputvalues", ("rpt_inputEntries_ctl00_txt_SCREEN_ENTRY_VALUE_0", "2500"));
            // The reply must list the element in a row that begins with a numeric cell.
            Assert.Matches("<td>\\d+</td><td>Arrears " + Tag + "</td>", values.Html);
            // Assignment4 opens the entries page for the same assignment the pay process wrote to.
            var index = browser.Get("/HR/People/Index_Element_Entry.aspx" + Assignment4);
            var entry = browser.Post(index, RowLink(index, "Arrears " + Tag, "lnkEdit"));
            // The 2500 entered through the pay process reads back as 2,500.00.
            Assert.Equal("2,500.00", entry.Value("rpt_inputEntries_ctl00_txt_SCREEN_ENTRY_VALUE_0"));
            Assert.DoesNotContain("Arrears " + Tag, browser.Post(index, RowLink(index, "Arrears " + Tag, "lnkDelete")).Text);
        }
    
        /// <summary>
        /// Saving a calendar-month payroll for one year builds twelve periods, and one period's
        /// description and status can be edited.
        /// </summary>
        [Fact]
        public void A_payroll_gets_its_monthly_time_periods_and_a_period_is_edited()
        {
            var (browser, index) = Open("/PAYROLL/Payroll/Index.aspx");
            // Calendar-month periods for one year, with a pay date offset of 2 and a cut-off
            // offset of 5.
            var saved = browser.Post(Follow(browser, index, "aNew"), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_PAYROLL_NAME", "Payroll " + Tag),
                ("ddl_PERIOD_TYPE", "Calendar Month"), ("txt_FIRST_PERIOD_END_DATE", "31-01-2026"), ("txt_NUMBER_OF_YEARS", "1"), ("txt_PAY_DATE_OFFSET", "2"),
                ("txt_DIRECT_DEPOSIT_DATE_OFFSET", "0"), ("txt_CUT_OFF_DATE_OFFSET", "5"), ("txt_EFFECTIVE_START_DATE", "01-01-2026"));
            Assert.Contains("successfully saved", saved.Text);
            // \w+ matches a month name, so there must be exactly 12 "Month 2026" cells, one for
            // each month of the single year.
            Assert.Equal(12, Regex.Matches(saved.Html, "<td>\\w+ 2026</td>").Count);
            // a period ends on the month's last day and is paid the offset days before it
            Assert.Contains("<td>December 2026</td><td>01-12-2026</td><td>31-12-2026</td><td>29-12-2026</td><td>O</td>", saved.Html);
            // Each period row carries its own edit link, found by the period's name.
            var period = browser.Post(saved, RowLink(saved, "December 2026", "lnkEdit"));
            // Along with the description, the status changes from O to C.
            var edited = browser.Post(period, "btnSave", ("txt_DESCRIPTION", "Year end " + Tag), ("ddl_STATUS", "C"));
            Assert.Contains("successfully updated", edited.Text);
            // aCancel returns to the payroll's own page, which must still show the payroll's name.
            var payroll = Follow(browser, edited, "aCancel");
            Assert.Equal("Payroll " + Tag, payroll.Value("txt_PAYROLL_NAME"));
            // The December row now shows C, and its dates are unchanged.
            Assert.Contains("<td>December 2026</td><td>01-12-2026</td><td>31-12-2026</td><td>29-12-2026</td><td>C</td>", payroll.Html);
            Assert.Contains("Payroll " + Tag, browser.Get("/PAYROLL/Payroll/Index.aspx").Text);
        }
    
        /// <summary>
        /// A payroll refused because the year count has a fraction must save once only that field
        /// is corrected.
        /// </summary>
        [Fact]
        public void A_payroll_refused_for_a_mistyped_number_is_saved_once_it_is_put_right()
        {
            var (browser, index) = Open("/PAYROLL/Payroll/Index.aspx");
            // The number of years is posted as 1.5, which is not a whole number.
            var refused = browser.Post(Follow(browser, index, "aNew"), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_PAYROLL_NAME", "Retry " + Tag),
                ("ddl_PERIOD_TYPE", "Calendar Month"), ("txt_FIRST_PERIOD_END_DATE", "31-01-2026"), ("txt_NUMBER_OF_YEARS", "1.5"), ("txt_PAY_DATE_OFFSET", "2"),
                ("txt_DIRECT_DEPOSIT_DATE_OFFSET", "0"), ("txt_CUT_OFF_DATE_OFFSET", "5"), ("txt_EFFECTIVE_START_DATE", "01-01-2026"));
            // The refusal shows up as the application's error text on the returned page.
            Assert.Contains("Application Error", refused.Text);
            // The refused page still holds what was entered, such as the first period end date.
            Assert.Equal("31-01-2026", refused.Value("txt_FIRST_PERIOD_END_DATE"));
            // Only the corrected year count is posted; the other fields come from the refused
            // page.
            var saved = browser.Post(refused, "btnSave", ("txt_NUMBER_OF_YEARS", "1"));
            Assert.Contains("successfully saved", saved.Text);
            // The retry builds the same 12 periods that a clean save does.
            Assert.Equal(12, Regex.Matches(saved.Html, "<td>\\w+ 2026</td>").Count);
        }
    
        /// <summary>
        /// A consolidation set is saved, edited and deleted, and while it exists the payroll form
        /// offers it.
        /// </summary>
        [Fact]
        public void Consolidation_sets_are_kept_and_offered_to_payrolls()
        {
            var (browser, index) = Open("/PAYROLL/Consolidation Set/Index.aspx");
            var saved = browser.Post(Follow(browser, index, "aNew"), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"),
                ("txt_CONSOLIDATION_SET_NAME", "Set " + Tag), ("txt_COMMENTS", "monthly"));
            Assert.Contains("successfully saved", saved.Text);
            index = browser.Get("/PAYROLL/Consolidation Set/Index.aspx");
            var edit = browser.Post(index, RowLink(index, "Set " + Tag, "lnkEdit"));
            Assert.Equal("monthly", edit.Value("txt_COMMENTS"));
            browser.Post(edit, "btnSave", ("txt_CONSOLIDATION_SET_NAME", "Head office set " + Tag));
            // The payroll form offers the renamed set as an option, by its new name.
            Assert.Contains(">Head office set " + Tag + "</option>", browser.Get("/PAYROLL/Payroll/PAY_PAYROLLS.aspx").Html);
            index = browser.Get("/PAYROLL/Consolidation Set/Index.aspx");
            // The delete reply must report success before the list is read again.
            Assert.Contains("successfully deleted", browser.Post(index, RowLink(index, "Head office set " + Tag, "lnkDelete")).Text);
            // (the list keeps its last rows when none is left, so it is read anew)
            Assert.DoesNotContain(Tag, browser.Get("/PAYROLL/Consolidation Set/Index.aspx").Text);
        }
    
        /// <summary>
        /// A payment method tied to a bank and account shows in the list, takes a changed payment
        /// type, and is offered on the payroll form.
        /// </summary>
        [Fact]
        public void Payment_methods_name_a_bank_account_and_are_offered_to_payrolls()
        {
            var (browser, index) = Open("/PAYROLL/Payment Method/Index.aspx");
            var saved = browser.Post(Follow(browser, index, "aNew"), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"),
                ("txt_ORG_PAYMENT_METHOD_NAME", "Transfer " + Tag), ("ddl_PAYMENT_TYPE_ID", "1"), ("ddl_CURRENCY_CODE", "PKR"), ("ddl_BANK_ID", "1"),
                ("txt_ACCOUNT_NAME", "Salaries"), ("txt_ACCOUNT_NUMBER", "AC-" + Tag), ("txt_EFFECTIVE_START_DATE", "01-01-2025"));
            Assert.Contains("successfully saved", saved.Text);
            index = browser.Get("/PAYROLL/Payment Method/Index.aspx");
            // The list row shows the name, payment type 1 and bank 1 by name, and then the account
            // number.
            Assert.Contains("Transfer " + Tag + "</td><td>Bank Transfer</td><td>National Bank</td><td>AC-" + Tag, index.Html);
            var edit = browser.Post(index, RowLink(index, "Transfer " + Tag, "lnkEdit"));
            Assert.Equal("01-01-2025", edit.Value("txt_EFFECTIVE_START_DATE"));
            // Only the payment type is changed, to 2.
            Assert.Contains("successfully updated", browser.Post(edit, "btnSave", ("ddl_PAYMENT_TYPE_ID", "2")).Text);
            // The list now shows type 2 by name.
            Assert.Contains("Transfer " + Tag + "</td><td>Cheque</td>", browser.Get("/PAYROLL/Payment Method/Index.aspx").Html);
            Assert.Contains(">Transfer " + Tag + "</option>", browser.Get("/PAYROLL/Payroll/PAY_PAYROLLS.aspx").Html);
        }
    
        [Fact]
        public void Pay_bases_are_added_and_edited()
        {
            var (browser, index) = Open("/PAYROLL/Pay Basis/Index.aspx");
            // Annualized hours and the annualization factor are both posted as 2080.
            var saved = browser.Post(Follow(browser, index, "aNew"), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_NAME", "Hourly " + Tag),
                ("txt_PAY_BASIS", "HOURLY"), ("txt_ANNUALIZED_HOURS", "2080"), ("txt_PAY_ANNUALIZATION_FACTOR", "2080"));
            Assert.Contains("successfully saved", saved.Text);
            index = browser.Get("/PAYROLL/Pay Basis/Index.aspx");
            var edit = browser.Post(index, RowLink(index, "Hourly " + Tag, "lnkEdit"));
            Assert.Equal("2080", edit.Value("txt_ANNUALIZED_HOURS"));
            Assert.Contains("successfully updated", browser.Post(edit, "btnSave", ("txt_ANNUALIZED_HOURS", "1950")).Text);
            // The list row shows the name, the basis, an empty cell (&nbsp;) and then the updated
            // 1950.
            Assert.Contains("Hourly " + Tag + "</td><td>HOURLY</td><td>&nbsp;</td><td>1950</td>", browser.Get("/PAYROLL/Pay Basis/Index.aspx").Html);
        }
    
        /// <summary>
        /// A bank is saved for a country, and its branch form offers only the cities of that
        /// country.
        /// </summary>
        [Fact]
        public void Banks_get_branches_in_the_cities_of_their_country()
        {
            var (browser, index) = Open("/PAYROLL/Bank Branch/Index.aspx");
            // Country 1 is posted with the enabled box ticked.
            var saved = browser.Post(Follow(browser, index, "aNew"), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_BANK_NAME", "Bank " + Tag),
                ("ddl_COUNTRY", "1"), ("chk_ENABLED", "on"), ("txt_DATE_START", "01-01-2025"));
            Assert.Contains("successfully saved", saved.Text);
            index = browser.Get("/PAYROLL/Bank Branch/Index.aspx");
            // The list shows the country's name, the start date, and Y for the enabled box.
            Assert.Contains("Bank " + Tag + "</td><td>Pakistan</td><td>01-01-2025</td><td>Y</td>", index.Html);
            var bank = browser.Post(index, RowLink(index, "Bank " + Tag, "lnkEdit"));
            // aNewDtl on the bank page opens a blank branch form for this bank.
            var branch = Follow(browser, bank, "aNewDtl");
            // The city list is limited to the bank's country: one of its cities is offered, and a
            // city of another country is not.
            Assert.Contains(">Karachi</option>", branch.Html);
            Assert.DoesNotContain(">Dubai</option>", branch.Html);
            // City 1 is the city that the branch grid is checked for below.
            Assert.Contains("successfully saved", browser.Post(branch, "btnSave", ("txt_BRANCH_NAME", "Saddar " + Tag), ("ddl_CITY", "1"),
                ("txt_ADDRESS_LINE_1", "Main Road"), ("txt_DATE_START", "01-01-2025")).Text);
            // aCancel returns to the bank page, whose branch grid lists the new branch with its
            // city and first address line.
            bank = Follow(browser, branch, "aCancel");
            Assert.Contains("Saddar " + Tag + "</td><td>Karachi</td><td>Main Road</td>", bank.Html);
            // Editing from the branch grid loads the branch's name back into its form.
            Assert.Equal("Saddar " + Tag, browser.Post(bank, RowLink(bank, "Saddar " + Tag, "lnkEdit")).Value("txt_BRANCH_NAME"));
        }
    
        /// <summary>
        /// An end-of-service element keeps its two year counts and its calculation lines when
        /// reopened.
        /// </summary>
        [Fact]
        public void End_of_service_elements_keep_their_years_and_lines()
        {
            var (browser, index) = Open("/PAYROLL/End Settlement Elements/EndSett_Index.aspx");
            NewElement(browser, "Gratuity " + Tag);
            // btn_addnew is posted from the index page, not followed through a script.
            var form = browser.Post(index, "btn_addnew");
            // picking the element names the settlement element after it
            var saved = browser.Post(form, "btn_save", ("ddl_elem", Option(form, "ddl_elem", "Gratuity " + Tag)), ("txt_hlf", "3"), ("txt_full", "5"),
                ("txt_date_frm", "01-01-2025"));
            Assert.Contains("successfully saved", saved.Text);
            // Adds a first grid line with element 2 and calculation element 1.
            var line = browser.Post(saved, "GridView2_ctl02_lnkAdd_0", ("GridView2_ctl02_ddl_elem_0", "2"), ("GridView2_ctl02_ddl_cal_elem_0", "1"),
                ("GridView2_ctl02_txt_date_frm_0", "01-01-2025"));
            Assert.Equal("01-01-2025", line.Value("GridView2_ctl02_txt_date_frm_0"));
            index = browser.Get("/PAYROLL/End Settlement Elements/EndSett_Index.aspx");
            // The index row shows the element name twice, then the 3 and 5 posted as txt_hlf and
            // txt_full, then the start date.
            Assert.Contains("Gratuity " + Tag + "</td><td>Gratuity " + Tag + "</td><td>3</td><td>5</td><td>01-01-2025</td>", index.Html);
            var edit = browser.Post(index, RowLink(index, "Gratuity " + Tag, "lnkEdit"));
            Assert.Equal("5", edit.Value("txt_full"));
            // Newlines are replaced so that '.', without Singleline, can run across lines. The
            // first selected option after the line's calculation drop-down must be value 1, the
            // one that was posted.
            Assert.Matches("GridView2_ctl02_ddl_cal_elem_0.*?<option selected=\"selected\" value=\"1\">", edit.Html.Replace("\n", " "));
        }
    
        /// <summary>
        /// An overtime rate update ends the old rate the day before the working date and starts the
        /// new rate on it.
        /// </summary>
        [Fact]
        public void An_overtime_rate_update_starts_a_new_rate_from_the_working_date()
        {
            var (browser, page) = Open("/HR/OverTimeRate_Setup/OverTimeRateSetup.aspx");
            // A rate of 150 for group 1.
            var saved = browser.Post(page, "btn_save", ("ddl_bg", "1"), ("ddl_grp", "1"), ("txt_rate", "150"), ("txt_desc", "Rate " + Tag),
                ("txt_datefrm", "01-01-2025"));
            Assert.Contains("successfully saved", saved.Text);
            // The saved page already lists the rate, together with its edit link.
            var edit = browser.Post(saved, RowLink(saved, "Rate " + Tag, "lnkEdit"));
            Assert.Equal("150", edit.Value("txt_rate"));
            Assert.Contains("successfully updated", browser.Post(edit, "btn_update", ("txt_rate", "175")).Text);
            // The test relies on the working date being today's date here: the old rate ends
            // yesterday and the new one starts today.
            string today = DateTime.Today.ToString("dd-MM-yyyy"), yesterday = DateTime.Today.AddDays(-1).ToString("dd-MM-yyyy");
            var list = browser.Get("/HR/OverTimeRate_Setup/OverTimeRateSetup.aspx").Html;
            // The old row keeps its start date and now ends yesterday.
            Assert.Contains("<td>150</td><td>Rate " + Tag + "</td><td>01-01-2025</td><td>" + yesterday + "</td>", list);
            // The new row, 175, starts today and has an empty end cell, so it is open-ended.
            Assert.Contains("<td>175</td><td>Rate " + Tag + "</td><td>" + today + "</td><td>&nbsp;</td>", list);
        }
    
        /// <summary>
        /// Processing a bulk increment adds the grade's slab amount to a listed employee's salary.
        /// </summary>
        [Fact]
        public void Bulk_increment_raises_the_basic_salary_by_the_grade_slab_from_the_anniversary()
        {
            // the working date is set before the page is opened, as the page lists on load the joiners of the working date's
            // month (another month's joiner whose grade has several slabs would fail its SQL)
            var (browser, home) = Open("/HR/Dashboard/AdminDashboard.aspx");
            // the seeded E401 joined in July on grade G1 (increment 1500): listed when the working date is in July
            var july = browser.Post(home, "btn_submit", ("txt_effective_date", "01-07-2025"));
            // The pattern pins the seeded employee's other cells as they are listed at that
            // working date and captures the one numeric cell the increment changes.
            var row = new Regex("<td>E401</td><td>Tariq Khan</td><td>Grade 1</td><td>01-07-2019</td><td>09-03-1985</td><td>1</td><td>1</td><td>(\\d+)</td><td>01-07-2020</td>");
            var list = browser.Get("/EmployeeListForBulkInc.aspx");
            // The value read before processing; it must parse, so the row has to be on the list.
            decimal before = decimal.Parse(row.Match(list.Html).Groups[1].Value);
            // The process reply is not checked; the list is read again below.
            browser.Post(list, "btn_proces");
            // The increment is 1500, so, for example, 30000 before must read 31500 after.
            Assert.Equal(before + 1500, decimal.Parse(row.Match(browser.Get("/EmployeeListForBulkInc.aspx").Html).Groups[1].Value));
            // Puts the working date back, posting from the page that set it.
            browser.Post(july, "btn_reset");
        }
    
        /// <summary>An .xlsx workbook of one sheet with the rows given (numbers as numbers, the rest as text).</summary>
        static byte[] Workbook(params object[][] rows)
        {
            // Rows are written as plain <row> elements without cell references, so the cells fill
            // in order from the first column.
            var sheet = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            foreach (var row in rows)
            {
                sheet.Append("<row>");
                foreach (var v in row)
                    sheet.Append(v is string t ? "<c t=\"inlineStr\"><is><t>" + t + "</t></is></c>" : "<c><v>" + v + "</v></c>");
                sheet.Append("</row>");
            }
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            // The package's five parts: content types, root relationships pointing at the
            // workbook, the workbook with one sheet named Overtime, the workbook's relationships
            // pointing at the sheet, and the sheet itself.
            var files = new (string, string)[] {
                ("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>"),
                ("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"r1\" Type=\"" + rel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>"),
                ("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"" + rel + "\"><sheets><sheet name=\"Overtime\" sheetId=\"1\" r:id=\"r1\"/></sheets></workbook>"),
                ("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"r1\" Type=\"" + rel + "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>"),
                ("xl/worksheets/sheet1.xml", sheet + "</sheetData></worksheet>") };
            var zip = new MemoryStream();
            // leaveOpen true keeps the MemoryStream usable after the archive is disposed. Disposal
            // at the end of the using writes the zip's central directory, so ToArray has to come
            // after it.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                foreach (var (name, text) in files)
                    using (var w = new StreamWriter(archive.CreateEntry(name).Open())) w.Write(text);
            return zip.ToArray();
        }

        /// <summary>
        /// Overtime hours uploaded from a workbook become element entries at the employee group's
        /// hourly rate.
        /// </summary>
        [Fact]
        public void Overtime_hours_uploaded_from_excel_become_element_entries_at_the_group_rate()
        {
            var (browser, page) = Open("/HR/OverTimeRate_Setup/UploadAtt.aspx");
            // The element is created after the upload page has opened.
            var (type, link) = NewLinkedElement(browser, "Overtime " + Tag);
            // The upload page is fetched again so the upload posts from a fresh form.
            page = browser.Get("/HR/OverTimeRate_Setup/UploadAtt.aspx");
            // the seeded E401 (assignment 401) is in people group 2, whose seeded rate is 200 an hour
            browser.Files.Add(("FileUpload1", "overtime.xlsx",
                Workbook(new object[] { "ASSIGNMENT_ID", "NAME", "HOURS" }, new object[] { 401, "Tariq Khan", 7 }, new object[] { 2, "Emma Jones", 3 })));
            // The workbook added to Files goes up with this post as the FileUpload1 file.
            var uploaded = browser.Post(page, "btn_upld");
            // The uploaded sheet comes back as a grid showing assignment, name and hours.
            Assert.Contains("<td>401</td><td>Tariq Khan</td><td>7</td>", uploaded.Html);
            // the element pick-list fills the element's hidden type and link
            browser.Post(uploaded, "btn_save", ("grd_ctl02_chk_0", "on"), ("hid_elem_id", type), ("hid_elem_lnk_id", link),
                ("txt_elem_name", "Overtime " + Tag), ("txt_dt_frm", DateTime.Today.ToString("01-MM-yyyy")), ("txt_dt_to", DateTime.Today.ToString("dd-MM-yyyy")));
            // 7 hours at 200 on E401's entries page (assignment 401 as the assignment page opens it)
            var entries = browser.Get("/HR/People/Index_Element_Entry.aspx?a_id=gfbdaofZTijh49qt0OdW8w==&prl_id=" + One + "&p_id=" + One + "&bg_id=" + One);
            // Only the first grid row (ctl02) is ticked in the save, so the entry checked here is
            // the one for assignment 401.
            var entry = browser.Post(entries, RowLink(entries, "Overtime " + Tag, "lnkEdit"));
            // 7 hours at 200 an hour is 1400, shown as 1,400.00.
            Assert.Equal("1,400.00", entry.Value("rpt_inputEntries_ctl00_txt_SCREEN_ENTRY_VALUE_0"));
        }

        [Fact]
        public void Overtime_upload_takes_fractional_hours()
        {
            // Same flow as the test above, with one row and a fractional hour count.
            var (browser, page) = Open("/HR/OverTimeRate_Setup/UploadAtt.aspx");
            // A separate element name keeps this entry apart from the one the previous test
            // created.
            var (type, link) = NewLinkedElement(browser, "Half hours " + Tag);
            page = browser.Get("/HR/OverTimeRate_Setup/UploadAtt.aspx");
            browser.Files.Add(("FileUpload1", "overtime.xlsx",
                Workbook(new object[] { "ASSIGNMENT_ID", "NAME", "HOURS" }, new object[] { 401, "Tariq Khan", 7.5 })));
            var uploaded = browser.Post(page, "btn_upld");
            // As before, only the first row is ticked, with the element's type and link in the
            // hidden fields.
            browser.Post(uploaded, "btn_save", ("grd_ctl02_chk_0", "on"), ("hid_elem_id", type), ("hid_elem_lnk_id", link),
                ("txt_elem_name", "Half hours " + Tag), ("txt_dt_frm", DateTime.Today.ToString("01-MM-yyyy")), ("txt_dt_to", DateTime.Today.ToString("dd-MM-yyyy")));
            // 7.5 hours at 200
            var entries = browser.Get("/HR/People/Index_Element_Entry.aspx?a_id=gfbdaofZTijh49qt0OdW8w==&prl_id=" + One + "&p_id=" + One + "&bg_id=" + One);
            // The entry is opened on assignment 401's entries page, which is reached with the same
            // query as in the test above.
            var entry = browser.Post(entries, RowLink(entries, "Half hours " + Tag, "lnkEdit"));
            // 7.5 times 200 gives 1500. Hours rounded down to 7 would give 1400, and hours rounded
            // up to 8 would give 1600.
            Assert.Equal("1,500.00", entry.Value("rpt_inputEntries_ctl00_txt_SCREEN_ENTRY_VALUE_0"));
        }
    }
}
