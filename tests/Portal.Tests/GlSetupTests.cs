/*
 * Browser-level tests for the GL set-up pages, run against a live site. Each test logs in as the
 * admin user and opens its page from a link on the home menu. It then drives add, save, update,
 * duplicate and list round trips by posting named controls with field values. Every post returns
 * the next page, and the test posts its next command from that page, so the session and page order
 * carry through the whole test. Names get a time-of-day suffix so that runs do not collide with
 * records from earlier runs.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>GL set-up: each page opened from the GL menu, records entered, edited and listed.</summary>
    public class GlSetupTests
    {
        /// <summary>
        /// Logs in, then finds a single-quoted href on the home page that starts with url, keeping
        /// any query string up to the closing quote. It asserts that the link exists and follows
        /// it. The browser is returned with the page so that later posts stay in the same logged-in
        /// session.
        /// </summary>
        static (Browser, Page) Open(string url)
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            var link = Regex.Match(home.Html, "href='(" + Regex.Escape(url) + "[^']*)'");
            Assert.True(link.Success, "no GL menu link to " + url);
            return (browser, browser.Get(link.Groups[1].Value));
        }

        /// <summary>The value of the option with the text given in the select whose id ends with id.</summary>
        static string Option(Page page, string id, string text) =>
            Regex.Match(Regex.Match(page.Html, "<select[^>]*id=\"[^\"]*" + id + "\".*?</select>", RegexOptions.Singleline).Value,
                "<option[^>]*value=\"([^\"]*)\">" + Regex.Escape(text) + "<").Groups[1].Value;

        /// <summary>Posts the row command (lnk_edit, lnk_delete) of the grid row that holds text.</summary>
        static Page RowCommand(Browser b, Page page, string text, string command)
        {
            // The `(?:(?!</tr>).)*` part stops the match from crossing a row end before it reaches
            // the cell. Without it, a match could start at an earlier row and end in a later one.
            // The cell must hold exactly text between `>` and `<`, so "LE1" does not match a cell
            // holding "LE12". The lazy `.*?` ends the row at its own `</tr>`.
            string row = Regex.Match(page.Html, "<tr>(?:(?!</tr>).)*>" + Regex.Escape(text) + "<.*?</tr>", RegexOptions.Singleline).Value;
            // Takes the first id in that row that contains command, such as "grid_lnk_edit_3", and
            // posts it. If no row or id matched, the id passed is an empty string.
            return b.Post(page, Regex.Match(row, "id=\"([^\"]*" + command + "[^\"]*)\"").Groups[1].Value);
        }

        /// <summary>The row number of the grid's blank row: the first text box of that id with no value.</summary>
        static string BlankRow(Page page, string id) =>
            Regex.Match(page.Html, "<input(?![^>]*value=)[^>]*id=\"[^\"]*" + id + "_(\\d+)\"").Groups[1].Value;

        /// <summary>
        /// Appends the time of day down to milliseconds: at 14:03:05.123, Unique("LE") gives
        /// "LE140305123". Values are distinct only across calls at least a millisecond apart on the
        /// same day.
        /// </summary>
        static string Unique(string prefix) => prefix + System.DateTime.Now.ToString("HHmmssfff");

        /// <summary>
        /// Legal entity round trip: add, save, save again as an update, then cancel back to the
        /// list.
        /// </summary>
        [Fact]
        public void Legal_entity_is_saved_edited_and_listed()
        {
            var (b, index) = Open("/GL_LEGAL_ENTITY/gl_legal_entity_index.aspx");
            string name = Unique("LE");
            var edit = b.Post(index, "btn_addnew");
            var saved = b.Post(edit, "btn_save", ("txt_lgl_name", name), ("ddl_business_grp", "1"), ("ddl_lgl_teritory", "PK"),
                ("txt_reg_no", "7701"), ("txt_est_name", name + " Main"), ("hid_lgl_add", "1"), ("txt_lgl_add", "HO"));
            // The first save on the new form inserts the record.
            Assert.Contains("successfully saved", saved.Text);
            // Saving again from the page the first save returned updates that record rather than
            // inserting a second one. Only the changed name and the end date are sent this time.
            var again = b.Post(saved, "btn_save", ("txt_lgl_name", name + "X"), ("txt_end_date", "31-12-2030"));
            Assert.Contains("successfully updated", again.Text);
            var list = b.Post(again, "btn_cancel");
            // The `\s*` allows padding after the name in its cell. The next cells must hold the
            // territory and registration number sent on the first save, so those survive the
            // update.
            Assert.Matches(name + "X\\s*</td><td>PK</td><td>7701", list.Html);
        }

        /// <summary>
        /// Ledger set-up: a second save from the saved page must update the row and not add
        /// another.
        /// </summary>
        [Fact]
        public void Ledger_second_save_updates_the_same_row()
        {
            var (b, index) = Open("/GL_LEGAL_ENTITY/gl_accounting_setup_index.aspx");
            string name = Unique("LED");
            var edit = b.Post(index, "btn_addnew");
            var saved = b.Post(edit, "btn_save", ("txt_led_name", name), ("txt_led_desc", "first"), ("ddl_curr", "PKR"),
                ("hid_def_pr_endrr_typ", "Corporate"), ("txt_def_pr_endrr_typ", "Corporate exchange rate"));
            Assert.Contains("successfully saved", saved.Text);
            // This is the second save, and only the description is sent with it.
            Assert.Contains("successfully updated", b.Post(saved, "btn_save", ("txt_led_desc", "second")).Text);
            // Cancel is posted from the page of the first save.
            var list = b.Post(saved, "btn_cancel");
            // The unique name occurs once in the list HTML, so the two saves left one row.
            Assert.Single(Regex.Matches(list.Html, name));
            var again = RowCommand(b, list, name, "lnk_edit");
            Assert.Equal("second", again.Value("txt_led_desc"));
            // The hidden/text pair for the default rate type is still there after an update that
            // did not send it.
            Assert.Equal("Corporate exchange rate", again.Value("txt_def_pr_endrr_typ"));
        }

        /// <summary>
        /// Currency: insert, refuse the same code on a fresh insert form, then edit.
        /// </summary>
        [Fact]
        public void Currency_is_added_refused_twice_and_edited()
        {
            var (b, index) = Open("/GL/Accounting_Calender/Fnd_Index.aspx");
            string code = Unique("C");
            var edit = b.Post(index, "btn_addnew");
            // Add-new on the index leads to a separate currency form page.
            Assert.EndsWith("/Fnd_Curruncies.aspx", edit.Path);
            var saved = b.Post(edit, "btn_save", ("txt_currency_code", code), ("txt_name", "Test money"), ("txt_desc", "first"),
                ("txt_precision", "2"), ("chkbox_enable", "on"));
            Assert.Contains("successfully saved", saved.Text);
            // A fresh insert form, reached by its `action=insert` query, with only the code filled
            // in triggers the duplicate check.
            Assert.Contains("Duplicate not Allowed!", b.Post(b.Get(edit.Path + "?action=insert"), "btn_save", ("txt_currency_code", code)).Text);
            var list = b.Get("/GL/Accounting_Calender/Fnd_Index.aspx");
            var open = RowCommand(b, list, code, "lnk_edit");
            // The enabled flag saved as "on" comes back rendered as a checked box.
            Assert.Contains("checked", open.Tag("chkbox_enable"));
            var updated = b.Post(open, "btn_save", ("txt_desc", "second"));
            Assert.Contains("successfully updated", updated.Text);
            // The list cells show code, name and the updated description, in that order.
            Assert.Matches(code + "</td><td>Test money</td><td>second</td>", b.Post(updated, "btn_cncl").Html);
        }

        /// <summary>
        /// Period types are entered straight into a grid with an empty row, not on a separate form.
        /// </summary>
        [Fact]
        public void Period_types_are_entered_in_the_grid_and_edited()
        {
            var (b, index) = Open("/GL/Accounting_Calender/GL_Period_Types_Index.aspx");
            string name = Unique("PT");
            var grid = b.Post(index, "btn_addnew");
            // BlankRow picks the row number whose type box has no value. If rows 0 and 1 have
            // values and row 2 is empty, it returns "2", and every field name below gets that
            // suffix.
            string row = BlankRow(grid, "txt_pr_type");
            var saved = b.Post(grid, "btn_save", ("txt_pr_type_" + row, name), ("txt_pr_year_" + row, "4"), ("ddl_type_" + row, "F"),
                ("txt_desc_" + row, "first"));
            Assert.Contains("successfully saved", saved.Text);
            // After a save, the row's fields are rendered disabled.
            Assert.Contains("disabled", saved.Tag("txt_desc_" + row));
            // The row's own edit link enables the fields again before the update.
            var open = b.Post(saved, "lnk_edit_" + row);
            Assert.DoesNotContain("disabled", open.Tag("txt_desc_" + row));
            Assert.Contains("successfully updated", b.Post(open, "btn_save", ("txt_desc_" + row, "second")).Text);
            // The list shows the "F" type option by its label, "Fiscal".
            Assert.Matches(name + "</td><td>4</td><td>Fiscal</td><td>second</td>", b.Get(index.Path).Html);
        }

        /// <summary>
        /// Calendar: the set is saved first, then periods are added in its grid by row number.
        /// </summary>
        [Fact]
        public void Calendar_holds_its_periods()
        {
            var (b, index) = Open("/GL_Period_Set_Index.aspx");
            string name = Unique("CAL");
            // Add-new is posted and its form is saved in one chain.
            var set = b.Post(b.Post(index, "btn_addnew"), "btn_save", ("txt_cal", name), ("txt_desc", "calendar"));
            Assert.Contains("successfully saved", set.Text);
            // lnk_add_0 saves grid row 0 with the fields sent alongside it.
            var added = b.Post(set, "lnk_add_0", ("txt_namee_0", "Jan-" + name), ("ddl_type_0", "1"), ("txt_year_0", "2026"),
                ("txt_quat_0", "1"), ("txt_num_0", "1"), ("txt_frm_date_0", "01-01-2026"), ("txt_to_date_0", "31-01-2026"), ("ddl_status_0", "O"));
            Assert.Equal("Jan-" + name, added.Value("txt_namee_0"));
            Assert.Contains("disabled", added.Tag("txt_namee_0"));
            // The edit link of row 0 unlocks it, and lnk_add_0 then saves it again as an update.
            var edited = b.Post(b.Post(added, "lnk_edit_0"), "lnk_add_0", ("txt_to_date_0", "30-01-2026"));
            Assert.Contains("successfully updated", edited.Text);
            Assert.Equal("30-01-2026", edited.Value("txt_to_date_0"));
            // No value is expected for row 1, so the update changed row 0 and added no second
            // period.
            Assert.Null(edited.Value("txt_namee_1"));
            // Cancel returns to the list, where the new calendar's name appears.
            Assert.Contains(name, b.Post(edited, "btn_cancel").Text);
        }

        /// <summary>
        /// Builds its own ledger and calendar, opens periods up to a target, then closes one.
        /// </summary>
        [Fact]
        public void Periods_up_to_the_target_open_and_one_closes()
        {
            var (b, _) = Open("/GL/Accounting_Calender/OpenClose.aspx");
            string name = Unique("OC");
            // The ledger and calendar forms are fetched by path and saved directly, without going
            // through their index pages.
            b.Post(b.Get("/GL_LEGAL_ENTITY/gl_accounting_setup.aspx"), "btn_save", ("txt_led_name", name), ("txt_led_desc", "ledger"));
            var set = b.Post(b.Get("/GL_Periods_Set.aspx"), "btn_save", ("txt_cal", name), ("txt_desc", "calendar"));
            // Each pass adds grid row m-1 with period number m and status "F". With m = 1, the
            // name is "1-" plus the base name, and from and to are both day "01" of the same
            // month, so each period covers one day. The "0" + m prefix gives a two-digit day only
            // while m is below 10.
            for (int m = 1; m <= 2; m++)
                set = b.Post(set, "lnk_add_" + (m - 1), ("txt_namee_" + (m - 1), m + "-" + name), ("txt_year_" + (m - 1), "2031"),
                    ("txt_num_" + (m - 1), m.ToString()), ("txt_frm_date_" + (m - 1), "0" + m + "-01-2031"),
                    ("txt_to_date_" + (m - 1), "0" + m + "-01-2031"), ("ddl_status_" + (m - 1), "F"));
            var page = b.Get("/GL/Accounting_Calender/OpenClose.aspx");
            // Option values for the new ledger and periods are not known ahead of time, so they
            // are looked up by their visible text.
            string ledger = Option(page, "ddl_ledg", name), first = Option(page, "ddl_period", "1-" + name);
            // Finding by the second period lists it in row 0.
            var found = b.Post(page, "btn_find", ("ddl_ledg", ledger), ("ddl_period", Option(page, "ddl_period", "2-" + name)));
            Assert.Equal("2-" + name, found.Value("txt_name_0"));
            // Opening is done against a target and must report success.
            var opened = b.Post(found, "btn_opn", ("ddl_trgt", "2031-01-02"));
            Assert.Contains("Periods Successfully Opened", opened.Text);
            // Searching again from the first period, the latest-opened field names the second
            // period. That shows the open step reached the target.
            found = b.Post(opened, "btn_find", ("ddl_period", first));
            Assert.Equal("2-" + name, found.Value("txt_ltst"));
            // Row 0's status select has "O" (open) selected. The select is cut out first so that
            // the search stays within that one control.
            Assert.Contains("selected=\"selected\" value=\"O\"", Regex.Match(found.Html, "<select[^>]*ddl_status_0.*?</select>", RegexOptions.Singleline).Value);
            // Saving row 0 with status "C" closes that period, and the page then shows "C"
            // selected.
            var closed = b.Post(found, "lnk_add_0", ("ddl_status_0", "C"));
            Assert.Contains("successfully updated", closed.Text);
            Assert.Contains("selected=\"selected\" value=\"C\"", Regex.Match(closed.Html, "<select[^>]*ddl_status_0.*?</select>", RegexOptions.Singleline).Value);
        }

        /// <summary>
        /// Chart-of-accounts chain: structure, then a value set under it, then a value under that
        /// set.
        /// </summary>
        [Fact]
        public void Structure_value_set_and_values()
        {
            var (b, index) = Open("/GL/ChartOfAccount/FND_FLEX_VALUES_Index.aspx");
            string code = Unique("S");
            var coa = b.Post(b.Post(index, "btn_addnew"), "btn_save", ("ddl_status", "A"), ("txt_str_code", code), ("txt_desc", "structure"));
            Assert.Contains("successfully saved", coa.Text);
            // btn_add_dtl on the saved structure page opens the value set form.
            var set = b.Post(b.Post(coa, "btn_add_dtl"), "btn_save", ("txt_name", code + "VS"), ("txt_desc", "values"));
            Assert.Contains("successfully saved", set.Text);
            // btn_add_detail on the saved set opens the value form. The account type "A" is shown
            // as "Asset" in the list.
            var value = b.Post(b.Post(set, "btn_add_detail"), "btn_save", ("txt_val", "1000"), ("txt_flx_val_mean", "Cash"),
                ("txt_desc", "Cash"), ("ddl_acc_type", "A"));
            Assert.Contains("successfully saved", value.Text);
            // Reloading the value form by its own path and query gives a fresh form for the same
            // set. The same value "1000" must then be refused.
            Assert.Contains("already exist", b.Post(b.Get(new System.Uri(value.Url).PathAndQuery), "btn_save", ("txt_val", "1000"), ("txt_flx_val_mean", "x"), ("txt_desc", "x")).Text);
            var values = b.Post(value, "btn_cancel");
            // The last cell shows "No" because the summary flag was not sent.
            Assert.Contains("<td>1000</td><td>Cash</td><td>Cash</td><td>Asset</td><td>No</td>", values.Html);
            // Row 0 is edited, and sending the summary flag turns that last cell to "Yes".
            var edited = b.Post(b.Post(values, "lnk_edit_0"), "btn_save", ("txt_desc", "Cash in hand"), ("chk_sum_flg", "on"));
            Assert.Contains("successfully updated", edited.Text);
            Assert.Contains("<td>Cash in hand</td><td>Asset</td><td>Yes</td>", b.Post(edited, "btn_cancel").Html);
            // Cancelling from the values list leads back to the value set list, and from there to
            // the structure index.
            Assert.Contains(code + "VS", b.Post(values, "btn_cancel").Text);
            Assert.Contains(code, b.Get(index.Path).Text);
        }

        /// <summary>
        /// Segment set-up: a new structure and value set are made, and a segment is defined that
        /// uses the set.
        /// </summary>
        [Fact]
        public void Gl_segment_is_added_edited_and_deleted_from_the_value_set()
        {
            var (b, index) = Open("/GL/ChartOfAccount/FND_FLEX_VALUES_Index.aspx");
            string name = Unique("SEG");
            var coa = b.Post(b.Post(index, "btn_addnew"), "btn_save", ("ddl_status", "A"), ("txt_str_code", name), ("txt_desc", "structure"));
            var set = b.Post(b.Post(coa, "btn_add_dtl"), "btn_save", ("txt_name", name), ("txt_desc", "values"));
            // From the set's list, row 0 is taken as the new set, and its segment button leads to
            // the segment index.
            var segments = b.Post(b.Post(b.Post(set, "btn_cancel"), "lnk_edit_0"), "btn_seg");
            Assert.EndsWith("/SYS/Segment/GL_Index.aspx", segments.Path);
            string add = Regex.Match(System.Net.WebUtility.HtmlDecode(segments.Tag("aNew")), "href='([^']*)'").Groups[1].Value.Replace("\\u0026", "&");
            // This page's save control is named Button1. The value set is chosen by the set name,
            // which is also the segment name here.
            var saved = b.Post(b.Get("/SYS/Segment/" + add), "Button1", ("txt_SEG_CODE", "9"), ("txt_SEG_NAME", name), ("txt_SEG_PROMPT", "Test"),
                ("ddl_SEG_COLUMN", "SEGMENT9"), ("ddl_SEG_VALUE_SET", name), ("chk_enable", "on"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Contains("Natural account", saved.Text);
            // The list is reloaded with a query string, and the row must show the column, name and
            // the two flags.
            var list = b.Get(segments.Path + "?id=x&d_id=y");
            Assert.Contains("<td>SEGMENT9</td><td>" + name + "</td><td>Y</td><td>N</td>", list.Html);
            var edit = RowCommand(b, list, name, "lnk_edit");
            Assert.Contains("successfully updated", b.Post(edit, "Button1", ("txt_SEG_PROMPT", "Tested")).Text);
            list = b.Get(list.Path + "?id=x&d_id=y");
            Assert.Contains("<td>" + name + "</td><td>Tested</td>", list.Html);
            // Deleting by the row's delete link leaves the name nowhere on the returned page.
            Assert.DoesNotContain(name, RowCommand(b, list, name, "lnk_delete").Text);
        }

        /// <summary>
        /// An account is built from segment values, saved once, refused a second time, then
        /// renamed.
        /// </summary>
        [Fact]
        public void Account_is_made_from_segment_values_once()
        {
            var (b, index) = Open("/GL/GL_Code_Combination/GL_Accounts_Index.aspx");
            // The prefix "7" keeps the value all digits, such as "7140305123".
            string value = Unique("7");
            // The new value is added to the ACCOUNT set of the COA structure, so the account page
            // can offer it.
            var coa = RowCommand(b, b.Get("/GL/ChartOfAccount/FND_FLEX_VALUES_Index.aspx"), "COA", "lnk_edit");
            var set = RowCommand(b, coa, "ACCOUNT", "lnk_edit");
            b.Post(b.Post(set, "btn_add_detail"), "btn_save", ("txt_val", value), ("txt_flx_val_mean", "Test"), ("txt_desc", "Test account"));
            var page = b.Post(index, "btn_addnew");
            // Loading the picks fills the account code and description, each joined with "-" in
            // segment order.
            var made = b.Post(page, "btn_rpt_load", ("ddl_r_value_0", "01"), ("ddl_r_value_1", value));
            Assert.Equal("01-" + value, made.Value("txt_acc"));
            Assert.Equal("Head Office-Test account", made.Value("txt_desc"));
            // The account is saved from the page that the load returned.
            Assert.Contains("successfully saved", b.Post(made, "btn_save").Text);
            // A fresh form with the same two values must be refused when saved.
            made = b.Post(b.Get(page.Path), "btn_rpt_load", ("ddl_r_value_0", "01"), ("ddl_r_value_1", value));
            Assert.Contains("Account ID can not be Duplicated...", b.Post(made, "btn_save").Text);
            var edit = RowCommand(b, b.Get(index.Path), "01-" + value, "lnk_edit");
            // The edit page has the new value selected in its segment list.
            Assert.Contains("selected=\"selected\" value=\"" + value + "\"", edit.Html);
            Assert.Contains("successfully updated", b.Post(edit, "btn_save", ("txt_desc", "Renamed")).Text);
            Assert.Contains("01-" + value + "</td><td>Renamed</td>", b.Get(index.Path).Html);
        }

        /// <summary>
        /// An account whose value has type "E" is posted in a journal and read back from two
        /// reports.
        /// </summary>
        [Fact]
        public void Account_made_on_the_page_is_reported_by_its_values_type()
        {
            var (b, index) = Open("/GL/GL_Code_Combination/GL_Accounts_Index.aspx");
            string value = Unique("6");
            var set = RowCommand(b, RowCommand(b, b.Get("/GL/ChartOfAccount/FND_FLEX_VALUES_Index.aspx"), "COA", "lnk_edit"), "ACCOUNT", "lnk_edit");
            // Type "E" is shown as "Expense" in the profit and loss row.
            b.Post(b.Post(set, "btn_add_detail"), "btn_save", ("txt_val", value), ("txt_flx_val_mean", "Travel"), ("txt_desc", "Travel"), ("ddl_acc_type", "E"));
            var made = b.Post(b.Post(index, "btn_addnew"), "btn_rpt_load", ("ddl_r_value_0", "01"), ("ddl_r_value_1", value));
            Assert.Contains("successfully saved", b.Post(made, "btn_save").Text);
            // Two journal lines of 230 are entered, on the new account and on "01-1000". The
            // amount sits in a different field position on each line.
            var journal = GlJournalTests.EnterJournal(b, b.Get("/Journal.aspx"), value, "27-10-2026", "Oct-26", ("01-" + value, "230", ""), ("01-1000", "", "230"));
            Assert.Contains("Transaction Posted Successfully", b.Post(journal, "btn_post").Text);
            var range = new[] { ("txt_date_frm", "27-10-2026"), ("txt_date_to", "27-10-2026") };
            // The profit and loss row holds the type, account, description and amount.
            Assert.Equal(new[] { "Expense", "01-" + value, "Head Office-Travel", "230" },
                GlJournalTests.ReportRow(b, "/GL/Reports/RPT_Profit_and_Loss.aspx", "01-" + value, range));
            Assert.Equal("230", GlJournalTests.ReportRow(b, "/GL/RPT_Expense/RPT_Expense.aspx", value + " line 0", range)[5]);
        }

        [Fact]
        public void Alias_names_an_account()
        {
            var (b, index) = Open("/GL/Alias/Aliases_Index.aspx");
            string name = Unique("AL");
            // the alias is made of every key-flex segment, the GL's and the costing key's: the first value of each
            var form = b.Post(index, "btn_addnew");
            // (a segment that another test left without values adds an empty part)
            var picks = Regex.Matches(form.Html, "<select[^>]*id=\"[^\"]*(ddl_r_value_\\d+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline)
                .Select(m => (m.Groups[1].Value, Regex.Match(m.Groups[2].Value, "<option value=\"([^\"]+)\"").Groups[1].Value)).ToArray();
            // The expected account code joins the first option value of each select with "-", in
            // page order.
            string account = string.Join("-", picks.Select(p => p.Item2));
            // The same (id, value) pairs are posted as the fields, so the page builds the code
            // from the same picks.
            var made = b.Post(form, "btn_rpt_load", picks);
            Assert.Equal(account, made.Value("txt_temp"));
            Assert.Contains("successfully saved", b.Post(made, "btn_save", ("txt_alias", name)).Text);
            var edit = RowCommand(b, b.Get(index.Path), name, "lnk_edit");
            // The last non-empty pick is expected to be selected on the edit page.
            Assert.Contains("selected=\"selected\" value=\"" + picks.Last(p => p.Item2 != "").Item2 + "\"", edit.Html);
            Assert.Contains("successfully updated", b.Post(edit, "btn_save", ("txt_desc", "Petty cash")).Text);
            // The list shows alias, joined account and the new description.
            Assert.Contains(name + "</td><td>" + account + "</td><td>Petty cash</td>", b.Get(index.Path).Html);
        }

        /// <summary>
        /// Journal categories are entered in an empty grid row and updated by that row's own add
        /// link.
        /// </summary>
        [Fact]
        public void Journal_category_is_added_and_edited_in_the_grid()
        {
            var (b, page) = Open("/GL/Category/Category.aspx");
            string name = Unique("CAT"), row = BlankRow(page, "txt_cat");
            // lnk_add_ of the blank row saves it as a new category.
            var saved = b.Post(page, "lnk_add_" + row, ("txt_cat_" + row, name), ("txt_cat_key_" + row, "K"), ("txt_desc_" + row, "first"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Equal(name, saved.Value("txt_cat_" + row));
            // Posting the same link again on that row updates it rather than adding a new one.
            var edited = b.Post(saved, "lnk_add_" + row, ("txt_desc_" + row, "second"));
            Assert.Contains("successfully updated", edited.Text);
            // A plain reload shows the stored description in the same row number.
            Assert.Equal("second", b.Get(page.Path).Value("txt_desc_" + row));
        }

        /// <summary>
        /// Journal source flags are saved per row and kept across an update.
        /// </summary>
        [Fact]
        public void Journal_source_keeps_its_flags()
        {
            var (b, page) = Open("/GL/Source/Source.aspx");
            string name = Unique("SRC"), row = BlankRow(page, "txt_source");
            var saved = b.Post(page, "lnk_add_" + row, ("txt_source_" + row, name), ("txt_src_key_" + row, "K"),
                ("txt_desc_" + row, "first"), ("chk_req_journal_app_" + row, "on"));
            Assert.Contains("successfully saved", saved.Text);
            // Only the approval flag was sent, so only that box comes back checked.
            Assert.Contains("checked", saved.Tag("chk_req_journal_app_" + row));
            Assert.DoesNotContain("checked", saved.Tag("chk_imp_using_key_" + row));
            // The update sends the second flag, which must then show as checked after a reload.
            var edited = b.Post(saved, "lnk_add_" + row, ("txt_desc_" + row, "second"), ("chk_imp_using_key_" + row, "on"));
            Assert.Contains("successfully updated", edited.Text);
            var again = b.Get(page.Path);
            Assert.Equal("second", again.Value("txt_desc_" + row));
            Assert.Contains("checked", again.Tag("chk_imp_using_key_" + row));
        }

        /// <summary>
        /// Conversion rate type: the saved record is given a numeric id, duplicates are refused,
        /// and it is then edited.
        /// </summary>
        [Fact]
        public void Conversion_type_gets_a_number_and_is_edited()
        {
            var (b, index) = Open("/GL/Conversion_Rate_Types/GL_ConversionRateType_index.aspx");
            string name = Unique("CT");
            // On the index, the control named btn_save is the one that opens the form page.
            var edit = b.Post(index, "btn_save");
            Assert.EndsWith("/GL_ConversionRateTypes.aspx", edit.Path);
            var saved = b.Post(edit, "btn_save", ("txtuserconvType", name), ("txtdesc", "first"));
            Assert.Contains("successfully saved", saved.Text);
            // The hidden field holds the number given on save, digits only.
            Assert.Matches("^\\d+$", saved.Value("hid_conv_type"));
            // A fresh load of the form with the same name must be refused.
            Assert.Contains("Duplicate not Allowed!", b.Post(b.Get(edit.Path), "btn_save", ("txtuserconvType", name), ("txtdesc", "x")).Text);
            var open = RowCommand(b, b.Get(index.Path), name, "lnk_edit");
            Assert.Contains("successfully updated", b.Post(open, "btn_save", ("txtdesc", "second"), ("chk_enablesecurity", "on")).Text);
            // The list row starts with that number and ends with "Y" for the security flag.
            Assert.Contains(saved.Value("hid_conv_type") + "</td><td>" + name + "</td><td>second</td><td>Y</td>", b.Get(index.Path).Html);
        }

        /// <summary>
        /// Conversion rates: one save stores both directions, and date-wise entry adds rows for
        /// each day in a range.
        /// </summary>
        [Fact]
        public void Rates_are_kept_both_ways_and_day_by_day()
        {
            var (b, index) = Open("/GL/Conversion_Rate/Conversion_Rate_Index.aspx");
            string rate = "3." + System.DateTime.Now.ToString("HHmmssfff") + "1";   // a last 0 would not be shown (the grid shows the longest scale stored)
            var page = b.Post(index, "btn_addnew");
            // The rate and its inverse are sent as separate fields for one currency pair and type.
            var saved = b.Post(page, "btn_save", ("ddl_from", "USD"), ("ddl_to", "AED"), ("ddl_type", "Corporate"),
                ("txt_show_convo_rate", rate), ("txt_show_inv_convo_rate", "0.27"), ("txt_from_date", "01-06-2031"), ("txt_to_date", "30-06-2031"));
            Assert.Contains("successfully saved", saved.Text);
            // The forward row carries the inverse and the rate. The `\d*` allows trailing digits
            // that the stored scale adds.
            Assert.Matches("<td>USD</td><td>AED</td><td>01-06-2031</td><td>Corporate</td><td>Corporate</td><td>0.27\\d*</td><td>" + rate, saved.Html);
            // The reverse pair is stored with the two rates swapped.
            Assert.Matches("<td>AED</td><td>USD</td><td>01-06-2031</td><td>Corporate</td><td>Corporate</td><td>" + rate + "\\d*</td><td>0.27", saved.Html);
            // The row is found by the rate text, which is unique for this run.
            var edit = RowCommand(b, b.Get(page.Path), rate, "lnk_edit");
            Assert.StartsWith(rate, edit.Value("txt_show_convo_rate"));
            Assert.Equal("30-06-2031", edit.Value("txt_to_date"));   // the row's end date is kept by its update
            Assert.Equal("30-06-2031", RowCommand(b, b.Get(index.Path), rate, "lnk_edit").Value("txt_to_date"));   // opened from the list too
            var updated = b.Post(edit, "btn_save", ("txt_show_convo_rate", "0.28"));
            Assert.Contains("successfully updated", updated.Text);
            // The update changes only the rate in the forward row.
            Assert.Matches("<td>USD</td><td>AED</td><td>01-06-2031</td><td>Corporate</td><td>Corporate</td><td>0.27\\d*</td><td>0.28", updated.Html);
            // The date-wise rate gets its own time-based value, again ending in 1.
            string day = "4." + System.DateTime.Now.ToString("HHmmssfff") + "1";
            var days = b.Post(b.Get(page.Path), "btn_save_datewise", ("ddl_d_frm", "USD"), ("ddl_d_to", "PKR"), ("txt_d_frm", day),
                ("txt_d_to", "0.2"), ("txt_d_frmdate", "01-07-2031"), ("txt_d_todate", "02-07-2031"), ("ddl_d_type", "Spot"));
            Assert.DoesNotContain("alert alert-danger", days.Html);
            // Four cells start with the day rate, which the test reads as two days, each stored in
            // both directions. The dot in the rate is escaped for the regex.
            Assert.Equal(4, Regex.Matches(days.Html, "<td>" + Regex.Escape(day)).Count);
        }
    }
}
